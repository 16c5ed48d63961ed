using System.Resources;

namespace GALDELIO.Core.UI.Properties
{
    /// <summary>Texts of the part, read from Properties/Resources.resx (a text is its key).</summary>
    public static partial class Resources
    {
        private static ResourceManager ourResourceManager;

        public static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Properties.Resources", typeof(Resources).Assembly)); }
        }

        public static string Toolbars_label_category { get { return ResourceManager.GetString("Toolbars_label_category"); } }
        public static string Keyboard_category { get { return ResourceManager.GetString("Keyboard_category"); } }
    }
}
