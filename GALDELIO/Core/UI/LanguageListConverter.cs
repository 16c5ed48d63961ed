/*
 * Offers a fixed dropdown of culture values from TranslationController.GetCultureList for a string
 * property, but only while the object being edited is a SettingsGeneral.
 */
using System.Collections;
using System.ComponentModel;
using System.Resources;

using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
	internal class LanguageListConverter : StringConverter
	{
		#region overridden methods

		public override bool GetStandardValuesSupported(ITypeDescriptorContext theContext)
		{
      // A null context or instance gives false, so no list is offered.
      return ((theContext != null) && (theContext.Instance != null) && (theContext.Instance is SettingsGeneral));
		}
		public override bool GetStandardValuesExclusive(ITypeDescriptorContext theContext)
		{
      // True limits the property to the listed values.
      return true;
		}
		public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext theContext)
		{
      // The cast throws InvalidCastException if GetCultureList's result is not an ICollection.
      return new StandardValuesCollection((ICollection)TranslationController.GetCultureList());
		}

		#endregion
	}
}
