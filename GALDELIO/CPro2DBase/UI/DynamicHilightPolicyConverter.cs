/*
 * Supplies a fixed list of three translated strings for a string-typed property, and maps between
 * those strings and DynamicHilightPolicy values. GetStandardValues builds the list the property
 * editor shows. GetEnumValue and GetStringValue translate the same keys with the same context
 * string, so a displayed item maps back to its enum value.
 */
using System.ComponentModel;

using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;


namespace GALDELIO.CPro2DBase.UI
{
	internal class DynamicHilightPolicyConverter : StringConverter
	{
		/// <summary>
		/// The array's order is the mapping: entry 0 pairs with OFF, 1 with GENERATION_VIEW and 2
		/// with SELECTION_VIEW in both static methods.
		/// </summary>
		private static object[] myValues = new string[] { "OFF", "GENERATION_VIEW", "SELECTION_VIEW" };

		public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
		{
			return true;
		}

		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
		{
			string[] standardValues;

			standardValues = new string[myValues.Length];
			for (int i = 0; i < myValues.Length; i++)
				standardValues[i] = TranslationController.tr((string)myValues[i], "GALDELIO.CPro2DBase.UI.DynamicHilightPolicyConverter");

			return new StandardValuesCollection(standardValues);
		}

		/// <summary>
		/// Returning true limits the editor to the listed strings rather than free text.
		/// </summary>
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext theContext)
		{
			return true;
		}

		public static DynamicHilightPolicy GetEnumValue(object theValue)
		{
			// The value is compared against translated text, so text that matches no entry, or a
			// null value, yields OFF, while a non-string object throws on the cast.
			if ((string)theValue == TranslationController.tr((string)myValues[0], "GALDELIO.CPro2DBase.UI.DynamicHilightPolicyConverter"))
				return DynamicHilightPolicy.OFF;
			else if ((string)theValue == TranslationController.tr((string)myValues[1], "GALDELIO.CPro2DBase.UI.DynamicHilightPolicyConverter"))
				return DynamicHilightPolicy.GENERATION_VIEW;
			else if ((string)theValue == TranslationController.tr((string)myValues[2], "GALDELIO.CPro2DBase.UI.DynamicHilightPolicyConverter"))
				return DynamicHilightPolicy.SELECTION_VIEW;
			else  // default value
				return DynamicHilightPolicy.OFF;
		}

		/// <summary>
		/// Any value outside the three handled members is shown with OFF's text.
		/// </summary>
		public static string GetStringValue(DynamicHilightPolicy theValue)
		{
			if ((theValue == DynamicHilightPolicy.OFF))
				return TranslationController.tr((string)myValues[0], "GALDELIO.CPro2DBase.UI.DynamicHilightPolicyConverter");
			else if (theValue == DynamicHilightPolicy.GENERATION_VIEW)
				return TranslationController.tr((string)myValues[1], "GALDELIO.CPro2DBase.UI.DynamicHilightPolicyConverter");
			else if (theValue == DynamicHilightPolicy.SELECTION_VIEW)
				return TranslationController.tr((string)myValues[2], "GALDELIO.CPro2DBase.UI.DynamicHilightPolicyConverter");
			else  // default value
				return TranslationController.tr((string)myValues[0], "GALDELIO.CPro2DBase.UI.DynamicHilightPolicyConverter");
		}
	}
}
