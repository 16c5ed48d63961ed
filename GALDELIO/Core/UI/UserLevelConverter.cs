/*
 * Two string type converters for properties edited on a SettingsGeneral instance, which they reach
 * through the descriptor context's Instance. UserLevelConverter maps stored user-level keys to
 * translated display texts and back, pairing UserLevelKeys and UserLevelValues by index and
 * offering the keys as the only allowed choices. DecimalSeparatorConverter only supplies
 * DecimalSeparatorValues as a closed list of choices. When UserLevelConverter's context is not a
 * SettingsGeneral, values pass through unchanged and no list is offered.
 */
using System;

using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// The stored value is a key, and its display text is the translated entry at the same index in
    /// the values array.
    /// </summary>
    public class UserLevelConverter : StringConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean CanConvertTo(ITypeDescriptorContext theContext, Type theDestType)
        {
            return (theDestType == typeof(String));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Object ConvertTo(ITypeDescriptorContext theContext, CultureInfo theCulture, Object theValue, Type theDestType)
        {
            // Translates a key to its display text: a key found at index i in UserLevelKeys yields
            // tr(UserLevelValues[i]). For example, with keys {"A","B"} and values {"x","y"}, the
            // value "B" gives the translation of "y". A null or empty value, arrays of unequal
            // length, an unknown key or a context without SettingsGeneral all return the input
            // unchanged.
            if (theContext != null)
            {
                SettingsGeneral aSettings = theContext.Instance as SettingsGeneral;

                if (aSettings != null)
                {
                    String[] aKeys = aSettings.UserLevelKeys;
                    String aUserLevel = Convert.ToString(theValue);

                    if (!String.IsNullOrEmpty(aUserLevel))
                    {
                        String[] aValues = aSettings.UserLevelValues;

                        // Index pairing only holds when both arrays have the same length, so no
                        // mapping is attempted otherwise.
                        if (aValues.Length == aKeys.Length)
                        {
                            Int32 i = Array.IndexOf(aKeys, aUserLevel);

                            if (i >= 0)
                            {
                                return (TranslationController.tr(aValues[i], this));
                            }
                        }
                    }
                }
            }
            return (theValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean CanConvertFrom(ITypeDescriptorContext theContext, Type theSrcType)
        {
            return (theSrcType == typeof(String));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Object ConvertFrom(ITypeDescriptorContext theContext, CultureInfo theCulture, Object theValue)
        {
            // Reverses ConvertTo by translating each value in order and returning the key of the
            // first one whose translation equals the input. If two values translate to the same
            // text, the lowest index wins. When nothing matches, the input text is returned as is.
            if (theContext != null)
            {
                SettingsGeneral aSettings = theContext.Instance as SettingsGeneral;

                if (aSettings != null)
                {
                    String anUserLevel = Convert.ToString(theValue);

                    if (!String.IsNullOrEmpty(anUserLevel))
                    {
                        String[] aKeys = aSettings.UserLevelKeys;
                        String[] aValues = aSettings.UserLevelValues;

                        if (aKeys.Length == aValues.Length)
                        {
                            for (Int32 i = 0; i < aValues.Length; i++)
                            {
                                // The comparison is ordinal string equality, so any difference in
                                // case or whitespace produces no match.
                                if (TranslationController.tr(aValues[i], this) == anUserLevel)
                                {
                                    return (aKeys[i]);
                                }
                            }
                        }
                    }
                }
            }
            return (theValue);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean GetStandardValuesSupported(ITypeDescriptorContext theContext)
        {
            // A list is offered only when a SettingsGeneral is being edited, matching the null
            // that GetStandardValues returns otherwise.
            return (theContext != null && theContext.Instance != null && theContext.Instance is SettingsGeneral);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
        {
            if (theContext != null)
            {
                SettingsGeneral aSettings = theContext.Instance as SettingsGeneral;

                if (aSettings != null)
                {
                    // The list holds raw keys, not display texts; ConvertTo turns each key into
                    // readable text when it is shown as a string.
                    return (new TypeConverter.StandardValuesCollection(aSettings.UserLevelKeys));
                }
            }
            return (null);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext theContext)
        {
            // Exclusive means only the listed keys are accepted and free text is not.
            return (true);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public UserLevelConverter() : base()
        {
        }
    }

    /// <summary>
    /// Offers SettingsGeneral's DecimalSeparatorValues as a closed list, while the values
    /// themselves pass through StringConverter unchanged.
    /// </summary>
    public class DecimalSeparatorConverter : StringConverter
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean GetStandardValuesSupported(ITypeDescriptorContext theContext)
        {
            return (theContext != null && theContext.Instance != null && theContext.Instance is SettingsGeneral);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
        {
            return (new TypeConverter.StandardValuesCollection((theContext.Instance as SettingsGeneral).DecimalSeparatorValues));
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext theContext)
        {
            return (true);
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        public DecimalSeparatorConverter() : base()
        {
        }
    }
}
