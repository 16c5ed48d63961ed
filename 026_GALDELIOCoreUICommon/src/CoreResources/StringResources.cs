using System.Resources;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Texts of the kit looked up by name, read from StringResources.resx (a text is its key).</summary>
    public static class StringResources
    {
        private static ResourceManager ourResourceManager;

        public static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Common.CoreResources.StringResources", typeof(StringResources).Assembly)); }
        }

        public static object GetResource(string theName, object theContext) { return ResourceManager.GetObject(theName); }
    }
}
