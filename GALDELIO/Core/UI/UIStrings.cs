using System.Resources;

namespace GALDELIO.Core.UI
{
    /// <summary>Texts of the core UI, read from UIStrings.resx.</summary>
    internal static class UIStrings
    {
        private static ResourceManager ourResourceManager;

        internal static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.UIStrings", typeof(UIStrings).Assembly)); }
        }

        internal static string SVC_GRAPHIC_RESOURCE_ENOUGH_FAILED { get { return ResourceManager.GetString("SVC_GRAPHIC_RESOURCE_ENOUGH_FAILED"); } }
        internal static string SVC_GRAPHIC_RESOURCE_OPTIMIZATION_FAILED { get { return ResourceManager.GetString("SVC_GRAPHIC_RESOURCE_OPTIMIZATION_FAILED"); } }
    }
}
