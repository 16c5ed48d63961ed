using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources.Controls
{
    /// <summary>Translations of the kit's texts; every control of the kit translates its key here.</summary>
    public static class CoreTranslation
    {
        public static string GetTranslation(string theKey, object theContext) { return TranslationController.tr(theKey, theContext); }

        /// <summary>The translation of theKey; where the language file lacks it, the text the form's designer gave stays.</summary>
        public static string GetTranslation(string theKey, object theContext, string theDesignedText)
        {
            string aText = GetTranslation(theKey, theContext);
            return TranslationController.IsTranslated(theKey, aText) || string.IsNullOrEmpty(theDesignedText) ? aText : theDesignedText;
        }

        /// <summary>A text given by its number is a hidden string: the number is returned as text.</summary>
        public static string Get(int theId, params object[] theArgs) { return theId.ToString(); }
    }
}
