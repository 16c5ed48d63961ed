/*
 * Displays a category whose text comes from TranslationController.tr, looked up with the stored
 * localization key and context; the key is also passed to the base attribute.
 */
using GALDELIO.Core.Client;
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility
{
	public class LocalizedCategoryAttribute : CategoryAttribute
	{
		public LocalizedCategoryAttribute(string theLocalizationKey, string theContext) : base(theLocalizationKey)
		{
			myLocalizationKey = theLocalizationKey;
			myContext = theContext;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override string GetLocalizedString(string theValue)
		{
			// The incoming value is ignored, so only the key and context fields decide the text
			// shown.
			return TranslationController.tr(this.myLocalizationKey, this.myContext);
		}

		public string myContext;

		public string myLocalizationKey;
	}
}
