/*
 * Lets a property grid edit a PerformanceQualitySettings value as a drop-down of translated
 * labels. The grid gets its list from GetStandardValues, and the static GetEnumValue and
 * GetStringValue convert between a shown label and the enum. All three translate the same keys in
 * myValues on every call. Because nothing is cached, the labels follow the current UI language.
 */
using System.ComponentModel;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// This converter enables to us to translate some settings represented in brackets into the
	/// current language.
	/// </summary>
	internal class PerformanceQualitySettingsConverter : StringConverter
	{
		/// <summary>
		/// Passed with every key so each translation lookup is scoped to this converter.
		/// </summary>
		private const string TranslationContext = "GALDELIO.Pritalio.UI.PerformanceQualitySettingsConverter";

		/// <summary>
		/// Returning true is what makes the grid offer the list from GetStandardValues.
		/// </summary>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
		{
			return true;
		}

		/// <summary>
		/// The array is rebuilt on each call, so a language switch shows up the next time the list
		/// is opened.
		/// </summary>
		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
		{
			// translate the values to the current UI language
			string[] aTranslatedValues = new string[myValues.Length];
			for (int i = 0; i < myValues.Length; i++)
			{
				aTranslatedValues[i] = TranslationController.tr(myValues[i], TranslationContext);
			}

			return new StandardValuesCollection(aTranslatedValues);
		}

		/// <summary>
		/// Exclusive means the user can only pick a listed label, not type free text.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext theContext)
		{
			return true;
		}


		/// <summary>
		/// Matching is an exact string comparison with the current-language translation. A label
		/// produced under another language, or any unmatched text, falls through to
		/// HighPerformance.
		/// </summary>
		public static PerformanceQualitySettings GetEnumValue(string theValue)
		{
			if (theValue == TranslationController.tr(myValues[(int)PerformanceQualitySettings.HighPerformance], TranslationContext))
			{
				return PerformanceQualitySettings.HighPerformance;
			}
			else if (theValue == TranslationController.tr(myValues[(int)PerformanceQualitySettings.Performance], TranslationContext))
			{
				return PerformanceQualitySettings.Performance;
			}
			else if (theValue == TranslationController.tr(myValues[(int)PerformanceQualitySettings.Quality], TranslationContext))
			{
				return PerformanceQualitySettings.Quality;
			}
			else if (theValue == TranslationController.tr(myValues[(int)PerformanceQualitySettings.HighQuality], TranslationContext))
			{
				return PerformanceQualitySettings.HighQuality;
			}
			else return PerformanceQualitySettings.HighPerformance; // Default Value
		}

		/// <summary>
		/// An enum value outside the four cases gets the HighPerformance label, so passing it back
		/// through GetEnumValue yields HighPerformance.
		/// </summary>
		public static string GetStringValue(PerformanceQualitySettings theValue)
		{
			switch (theValue)
			{
				case PerformanceQualitySettings.HighPerformance:
					return TranslationController.tr(myValues[(int)PerformanceQualitySettings.HighPerformance], TranslationContext);
				case PerformanceQualitySettings.Performance:
					return TranslationController.tr(myValues[(int)PerformanceQualitySettings.Performance], TranslationContext);
				case PerformanceQualitySettings.Quality:
					return TranslationController.tr(myValues[(int)PerformanceQualitySettings.Quality], TranslationContext);
				case PerformanceQualitySettings.HighQuality:
					return TranslationController.tr(myValues[(int)PerformanceQualitySettings.HighQuality], TranslationContext);
				default:
					return TranslationController.tr(myValues[(int)PerformanceQualitySettings.HighPerformance], TranslationContext);
			}
		}

		/// <summary>
		/// The methods index this array by casting the enum to int, so its order must match the
		/// enum's integer values.
		/// </summary>
		private static readonly string[] myValues = { "MSG_HIGH_PERFORMANCE",		// PerformanceQualitySettings.HighPerformance
													  "MSG_PERFORMANCE",			// PerformanceQualitySettings.Performance
													  "MSG_QUALITY",				// PerformanceQualitySettings.Quality
													  "MSG_HIGH_QUALITY"};			// PerformanceQualitySettings.HighQuality
	}

}
