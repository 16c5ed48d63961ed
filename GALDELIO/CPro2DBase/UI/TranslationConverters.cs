using System.ComponentModel;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// TypeConverter for handling the different possibilities of Coordinate Systems: Absolute or Absolute and Translated
	/// </summary>
	class CoordAbsoluteTranslated : StringConverter
	{
		/// <summary>
		/// Both converters use this context, so their entries share one set of translations.
		/// </summary>
		private const string TranslationContext = "GALDELIO.CPro2DBase.UI.SettingsMeasurement";
		static private object[] myValues = null;
		/// <summary>
		/// Sets up the untranslated values once
		/// </summary>
		static CoordAbsoluteTranslated()
		{
			// A static constructor runs only once per type, so this check never finds a value
			// already set.
			if (myValues == null)
			{
				// The order is significant: index 1 is the entry that StringToInt and IntToString
				// compare against, so reordering swaps the meanings.
				string[] tmpStrings = new string[2];
				tmpStrings[0] = "Absolute";
				tmpStrings[1] = "Absolute and Translated";

				myValues = tmpStrings;
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public CoordAbsoluteTranslated()
		{
		}
		/// <summary>
		/// Translates a string to an int value
		/// </summary>
		/// <param name="theValue">The object that contains the original string value</param>
		/// <returns>int value</returns>
		public static int StringToInt(object theValue)
		{
			// The match is against the translated text, so the stored value must have been
			// produced under the same language; any text that does not match, including null,
			// falls back to Absolute.
			if ((string)theValue == TranslationController.tr((string)myValues[1], TranslationContext))
			{
				return (int)CoordinateSystem.AbsoluteAndTranslated;
			}
			else
			{
				// Absolute is the default for every value other than the translated second entry.
				return (int)CoordinateSystem.Absolute;
			}
		}
		/// <summary>
		/// Translates an int value into a string value
		/// </summary>
		/// <param name="theValue"></param>
		/// <returns>string translated</returns>
		public static string IntToString(int theValue)
		{
			// Any int other than AbsoluteAndTranslated, even one outside the enum, is shown as the
			// first entry.
			if (theValue == (int)CoordinateSystem.AbsoluteAndTranslated)
			{
				return TranslationController.tr((string)myValues[1], TranslationContext);
			}
			else
			{
				return TranslationController.tr((string)myValues[0], TranslationContext);
			}
		}
		/// <summary>
		/// Returns whether this object supports a standard set of values that can be picked from a list.
		/// </summary>
		/// <param name="theContext">An ITypeDescriptorContext that provides a format context.</param>
		/// <returns>true or false</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
		{
			return true;
		}
		/// <summary>
		/// Returns a collection of standard values for the data type this validator is designed for when provided with the format context.
		/// </summary>
		/// <param name="theContext">An ITypeDescriptorContext that provides a format context that can be used to extract additional information about the environment from which this converter is invoked</param>
		/// <returns>A StandardValuesCollection that holds a standard set of valid values, or null if the data type does not support a standard set of values.</returns>
		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
		{
			// Translation happens on every call, so the list follows the current language instead
			// of the one active when the type was first used.
			string[] tmpStrings = new string[myValues.Length];
			for (int i = 0; i < myValues.Length; ++i)
			{
				tmpStrings[i] = TranslationController.tr((string)myValues[i], TranslationContext);
			}
			// The grid shows exactly these translated strings, and the selected one is later
			// passed to StringToInt.
			TypeConverter.StandardValuesCollection tmpStandardValues = new TypeConverter.StandardValuesCollection(tmpStrings);
			return tmpStandardValues;
		}
	}
	/// <summary>
	/// TypeConverter for handling the different possibilities of Coordinate Systems: Absolute or Absolute and Translated
	/// </summary>
	class CoordCartesianTranslated : StringConverter
	{
		private const string TranslationContext = "GALDELIO.CPro2DBase.UI.SettingsMeasurement";
		static private object[] myValues = null;
		/// <summary>
		/// Sets up the untranslated values once
		/// </summary>
		static CoordCartesianTranslated()
		{
			if (myValues == null)
			{
				string[] tmpStrings = new string[2];
				tmpStrings[0] = "Absolute";
				tmpStrings[1] = "Absolute and Translated";

				myValues = tmpStrings;
			}
		}
		/// <summary>
		/// Constructor
		/// </summary>
		public CoordCartesianTranslated()
		{
		}
		/// <summary>
		/// Translates a string to an int value
		/// </summary>
		/// <param name="theValue">The object that contains the original string value</param>
		/// <returns>int value</returns>
		public static int StringToInt(object theValue)
		{
			// Like the absolute converter, this compares translated text, so a value saved in one
			// language does not match after the language changes and reads as Absolute.
			if ((string)theValue == TranslationController.tr((string)myValues[1], TranslationContext))
			{
				return (int)CoordinateSystemCartesian.AbsoluteAndTranslated;
			}
			else
			{
				return (int)CoordinateSystemCartesian.Absolute;
			}
		}
		/// <summary>
		/// Translates an int value into a string value
		/// </summary>
		/// <param name="theValue"></param>
		/// <returns>string translated</returns>
		public static string IntToString(int theValue)
		{
			// The values come from CoordinateSystemCartesian, not CoordinateSystem, though the
			// displayed strings are identical.
			if (theValue == (int)CoordinateSystemCartesian.AbsoluteAndTranslated)
			{
				return TranslationController.tr((string)myValues[1], TranslationContext);
			}
			else
			{
				return TranslationController.tr((string)myValues[0], TranslationContext);
			}
		}
		/// <summary>
		/// Returns whether this object supports a standard set of values that can be picked from a list.
		/// </summary>
		/// <param name="theContext">An ITypeDescriptorContext that provides a format context.</param>
		/// <returns>true or false</returns>
		public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
		{
			return true;
		}
		/// <summary>
		/// Returns a collection of standard values for the data type this validator is designed for when provided with the format context.
		/// </summary>
		/// <param name="theContext">An ITypeDescriptorContext that provides a format context that can be used to extract additional information about the environment from which this converter is invoked</param>
		/// <returns>A StandardValuesCollection that holds a standard set of valid values, or null if the data type does not support a standard set of values.</returns>
		public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
		{
			string[] tmpStrings = new string[myValues.Length];
			for (int i = 0; i < myValues.Length; ++i)
			{
				tmpStrings[i] = TranslationController.tr((string)myValues[i], TranslationContext);
			}
			TypeConverter.StandardValuesCollection tmpStandardValues = new TypeConverter.StandardValuesCollection(tmpStrings);
			return tmpStandardValues;
		}
	}
}
