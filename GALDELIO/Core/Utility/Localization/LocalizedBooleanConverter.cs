using System;
using System.Drawing.Design;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.CompilerServices;


namespace GALDELIO.Core.Utility.Localization
{
    /// <summary>
    /// Provides a type converter to convert boolean objects to and from various other representations.
    /// </summary>
    public class LocalizedBooleanConverter : BooleanConverter
    {
        /// <summary>
        /// Return the translated value for true.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private string getTrue(ITypeDescriptorContext theContext)
        {
            Type myContextType = null;

            if (theContext != null)
            {
                // Dereferences Instance without a null check, so a context with no instance throws
                // here rather than falling back to the converter's own translation.
                myContextType = theContext.Instance.GetType();
                if (theContext.Instance is ILocalizedFilterTypeConverter)
                {
                    // When the edited object is a localization filter wrapper, the wrapped
                    // object's type chooses the translation, so the text matches what that
                    // object's own panel shows.
                    myContextType = (theContext.Instance as ILocalizedFilterTypeConverter).getObject().GetType();
                    return TranslationController.tr("true", myContextType);
                }
            }

            // Without a context, or when the instance is not a filter wrapper, the translation is
            // looked up by this converter instead of the edited object's type.
            return TranslationController.tr("true", this);
        }

        /// <summary>
        /// Return the translated value for false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        private string getFalse(ITypeDescriptorContext theContext)
        {
            Type myContextType = null;

            if (theContext != null)
            {
                myContextType = theContext.Instance.GetType();
                if (theContext.Instance is ILocalizedFilterTypeConverter)
                {
                    myContextType = (theContext.Instance as ILocalizedFilterTypeConverter).getObject().GetType();
                    return TranslationController.tr("false", myContextType);
                }
            }

            return TranslationController.tr("false", this);
        }

        /// <summary>
        /// Determines if this converter can convert an object in the given source 
        /// type to the native type of the converter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public override bool CanConvertFrom(ITypeDescriptorContext theContext, Type theSourceType)
        {
            if (theSourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(theContext, theSourceType);
        }

        /// <summary>
        /// Converts the given object to a boolean using the arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public override object ConvertFrom(ITypeDescriptorContext theContext, CultureInfo theCulture, object theValue)
        {
            String myString = theValue as String;
            if (myString != null)
            {
                // Matching is an exact, case-sensitive comparison with the translation from the
                // same context, so text produced by ConvertTo round-trips but other spellings do
                // not.
                if (myString == getTrue(theContext))
                {
                    return true;
                }

                else if (myString == getFalse(theContext))
                {
                    return false;
                }
            }

            // Strings matching neither translation, and non-string values, go to BooleanConverter,
            // which can still parse invariant forms such as "True" or "false".
            return base.ConvertFrom(theContext, theCulture, theValue);
        }

        /// <summary>
        /// Converts the given value object to the specified destination type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)] 
        public override object ConvertTo(ITypeDescriptorContext theContext, 
            CultureInfo theCulture, object theValue, Type theDestinationType)
        {
            // Only bool to string is translated; every other pair keeps the base behaviour.
            if (theDestinationType == typeof(string) && theValue is bool)
            {
                if ((bool)theValue == true)
                {
                    return (getTrue(theContext));
                }
                else
                {
                    return (getFalse(theContext));
                }
            }

            return base.ConvertTo(theContext, theCulture, theValue, theDestinationType);
        }

        /// <summary>
        /// Retrieves a collection containing a set of standard values for the data type this converter is designed for.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override StandardValuesCollection GetStandardValues(
            ITypeDescriptorContext theContext)
        {
            // The list holds bools rather than text; the grid shows each entry through ConvertTo,
            // so the user sees the translated words.
            bool[] myValues = {true, false};

            return new StandardValuesCollection(myValues);
        }

        /// <summary>
        /// Determines if this object supports a standard set of values that can be picked from a 
        /// list, using the specified context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
        {
            return true;
        }

        /// <summary>
        /// Determines if the list of standard values returned from 
        /// GetStandardValues() is an exclusive list of possible values, using the specified 
        /// context.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext theContext)
        {
            // Exclusive means the grid offers a fixed drop-down and no free typing, so ConvertFrom
            // normally sees only the two translated strings.
            return true;
        }
    }

}
