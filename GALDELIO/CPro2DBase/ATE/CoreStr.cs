using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.ATE
{
    /// <summary>Texts with a placeholder that the editor fills in (TranslateAndReplace).</summary>
    internal static class CoreStr
    {
        internal static string ADD_NEW_TEMPLATE { get { return Strings.ResourceManager.GetString("ADD_NEW_TEMPLATE"); } }

        /// <summary>Translates the text for the asking object and puts the value in place of the token.</summary>
        internal static string TranslateAndReplace(this string theText, string theToken, object theValue, object theContext)
        {
            return TranslationController.tr(theText, theContext).Replace(theToken, theValue.ToString());
        }
    }
}
