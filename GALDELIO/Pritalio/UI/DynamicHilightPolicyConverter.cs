using System.ComponentModel;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Converter for the toolpath highlighting in 3D view. Displays a list
    /// if applicable item
    /// </summary>
    class DynamicHilightPolicyConverter : StringConverter
    {
        #region Members

        /// <summary>
        /// The added items
        /// </summary>
        private static string[] myValues = new string[3] { TranslationController.tr("MSG_OFF", "GALDELIO.Pritalio.UI.DynamicHilightPolicyConverter"),
                                                           TranslationController.tr("MSG_ALWAYS", "GALDELIO.Pritalio.UI.DynamicHilightPolicyConverter"),
                                                           TranslationController.tr("MSG_SHIFT_PRESSED", "GALDELIO.Pritalio.UI.DynamicHilightPolicyConverter")};

        #endregion

        #region Methods

        /// <summary>
        /// Gets whether this converter supports a list of standard values.
        /// </summary>
        /// <param name="theContext">Additional context</param>
        /// <returns>Always true</returns>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
        {
            return true;
        }
        /// <summary>
        /// Gets a collection of standard values
        /// </summary>
        /// <param name="theContext">Additional context</param>
        /// <returns>The values to display</returns>
        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
        {
            // The order of the three entries is the mapping used by GetEnumValue and
            // GetStringValue; changing it changes which policy each text means.
            return new TypeConverter.StandardValuesCollection(myValues);
        }
        /// <summary>
        /// Gets whether the list for this converter is exclusive
        /// </summary>
        /// <param name="theContext">Additional context</param>
        /// <returns>Always true</returns>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext theContext)
        {
            // Exclusive means only these three entries can be chosen, not free text.
            return true;
        }
        /// <summary>
        /// Translates the readable value into a an enum.
        /// </summary>
        /// <param name="theValue">The readable value.</param>
        /// <returns>The enum</returns>
        public static DynamicHilightPolicy GetEnumValue(string theValue)
        {
            // Comparison is against the translated texts, so a value stored under another language
            // matches nothing.
            if (theValue == myValues[0])
            {
                return DynamicHilightPolicy.Off;
            }
            else if (theValue == myValues[1])
            {
                return DynamicHilightPolicy.Always;
            }
            else if (theValue == myValues[2])
            {
                return DynamicHilightPolicy.ShiftPressed;
            }
                
            // Any unknown or null text maps to Off.
            return DynamicHilightPolicy.Off;
        }
        /// <summary>
        /// Translates the enum into a readable string.
        /// </summary>
        /// <param name="theValue">The enum value.</param>
        /// <returns>The readable version</returns>
        public static string GetStringValue(DynamicHilightPolicy theValue)
        {
            if (theValue == DynamicHilightPolicy.Off)
            {
                return myValues[0];
            }
            else if (theValue == DynamicHilightPolicy.Always)
            {
                return myValues[1];
            }
            else if (theValue == DynamicHilightPolicy.ShiftPressed)
            {
                return myValues[2];
            }
            // An enum value outside the three known ones is shown as the Off text.
            return myValues[0];
        }

        #endregion
    }
}
