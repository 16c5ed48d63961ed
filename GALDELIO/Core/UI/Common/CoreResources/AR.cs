using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Texts of the access rights: a key (an access-right id or an operation name) in the current language.</summary>
    public static class AR
    {
        public static string S(string theKey)
        {
            return TranslationController.tr(theKey);
        }
    }

    /// <summary>Keys of the access-right texts.</summary>
    public static class AccessRightIds
    {
        public const string ACCESS_DENIED = "ACCESS_DENIED";
    }
}
