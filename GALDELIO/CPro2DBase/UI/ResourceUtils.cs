using System.Resources;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>The texts of this layer, read from ResourceUtils.resx.</summary>
    public static class ResourceUtils
    {
        private static ResourceManager ourResourceManager;

        public static string GetString(string theKey)
        {
            if (ourResourceManager == null)
                ourResourceManager = new ResourceManager("GALDELIO.CPro2DBase.UI.ResourceUtils", typeof(ResourceUtils).Assembly);
            return ourResourceManager.GetString(theKey);
        }
    }
}
