using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.ATE
{
    /// <summary>A text of the editor's resources, translated for the asking object.</summary>
    internal static class ResourceUtil
    {
        internal static string GetString(string theKey, object theContext)
        {
            return TranslationController.tr(Strings.ResourceManager.GetString(theKey), theContext);
        }
    }
}
