using System.ComponentModel;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
	/// <summary>
	/// Shows whether a view or an operation is available for a user level as one of two texts in
	/// the property grid.
	/// </summary>
	public class AvailabilityConverter : StringConverter
	{
		private const string AvailableKey = "Available";

		private const string NotAvailableKey = "Not available";

		public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
		{
			return true;
		}

		public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
		{
			return new TypeConverter.StandardValuesCollection(new string[] { GetAvailableValueString(true), GetAvailableValueString(false) });
		}

		public override bool GetStandardValuesExclusive(ITypeDescriptorContext theContext)
		{
			return true;
		}

		public static string GetAvailableValueString(bool theIsAvailable)
		{
			return TranslationController.tr(theIsAvailable ? AvailableKey : NotAvailableKey);
		}

		/// <summary>
		/// Only the text of "available" (in the current language) counts as available.
		/// </summary>
		public static bool IsAvailable(object theValue)
		{
			return (string)theValue == GetAvailableValueString(true);
		}
	}
}
