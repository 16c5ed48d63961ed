/*
 * Gives a string property a closed list of four translated quality levels and converts between
 * that text and PerformanceQualitySettings. GetStandardValues translates each key of myValues in
 * array order. GetEnumValue and GetStringValue translate the same keys with the same context
 * string, so the editor's text and the enum round-trip. Translation runs on every call, so each
 * result follows whatever TranslationController returns at that moment.
 */
using System.ComponentModel;

using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;


namespace GALDELIO.CPro2DBase.UI
{
	internal class PerformanceQualitySettingsConverter : StringConverter
	{
		/// <summary>
		/// Position decides the enum: 0 is SPEED, 1 BALANCED, 2 QUALITY and 3 ACCURATE, so adding a
		/// level means extending this array and both if-chains together.
		/// </summary>
		private static object[] myValues = new string[] { "SPEED", "BALANCED", "QUALITY", "ACCURATE" };

		public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
		{
			string[] standardValues;

			standardValues = new string[myValues.Length];
			for (int i = 0; i < myValues.Length; i++)
				standardValues[i] = TranslationController.tr((string)myValues[i], "GALDELIO.CPro2DBase.UI.PerformanceQualitySettingsConverter");

			return new StandardValuesCollection(standardValues);
		}

		/// <summary>
		/// Returning true restricts the editor to the listed strings rather than free text.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext theContext)
		{
			return true;
		}

        public static PerformanceQualitySettings GetEnumValue(object theValue)
        {
            // Each branch translates its key again. For example, the translated "QUALITY" text
            // fails the first two tests and returns QUALITY on the third. Unmatched or null input
            // falls through to SPEED, and a non-string object throws InvalidCastException.
            if ((string)theValue == TranslationController.tr((string)myValues[0], "GALDELIO.CPro2DBase.UI.PerformanceQualitySettingsConverter"))
                return PerformanceQualitySettings.SPEED;
            else if ((string)theValue == TranslationController.tr((string)myValues[1], "GALDELIO.CPro2DBase.UI.PerformanceQualitySettingsConverter"))
                return PerformanceQualitySettings.BALANCED;
            else if ((string)theValue == TranslationController.tr((string)myValues[2], "GALDELIO.CPro2DBase.UI.PerformanceQualitySettingsConverter"))
                return PerformanceQualitySettings.QUALITY;
            else if ((string)theValue == TranslationController.tr((string)myValues[3], "GALDELIO.CPro2DBase.UI.PerformanceQualitySettingsConverter"))
                return PerformanceQualitySettings.ACCURATE;
            else // default value
                return PerformanceQualitySettings.SPEED;
        }

        public static string GetStringValue(PerformanceQualitySettings theValue)
        {
            // An enum value outside the four handled members is shown with SPEED's text, matching
            // the fallback in GetEnumValue.
            if (theValue == PerformanceQualitySettings.SPEED)
                return TranslationController.tr((string)myValues[0], "GALDELIO.CPro2DBase.UI.PerformanceQualitySettingsConverter");
            else if (theValue == PerformanceQualitySettings.BALANCED)
                return TranslationController.tr((string)myValues[1], "GALDELIO.CPro2DBase.UI.PerformanceQualitySettingsConverter");
            else if (theValue == PerformanceQualitySettings.QUALITY)
                return TranslationController.tr((string)myValues[2], "GALDELIO.CPro2DBase.UI.PerformanceQualitySettingsConverter");
            else if (theValue == PerformanceQualitySettings.ACCURATE)
                return TranslationController.tr((string)myValues[3], "GALDELIO.CPro2DBase.UI.PerformanceQualitySettingsConverter");
            else // default value
                return TranslationController.tr((string)myValues[0], "GALDELIO.CPro2DBase.UI.PerformanceQualitySettingsConverter");
        }
    }
}
