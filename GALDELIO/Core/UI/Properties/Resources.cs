namespace GALDELIO.Core.UI.Properties
{
    /// <summary>The texts of the core UI.</summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Core.UI.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string STR_CORE_UI_LIC_FILE
        {
            get { return ResourceManager.GetString("STR_CORE_UI_LIC_FILE", resourceCulture); }
        }

        internal static string STR_CORE_UI_THIRD_PART
        {
            get { return ResourceManager.GetString("STR_CORE_UI_THIRD_PART", resourceCulture); }
        }

        internal static string STR_INTERFACE_HEADER_COPY_DEMO_WORKDAYS_LEFT
        {
            get { return ResourceManager.GetString("STR_INTERFACE_HEADER_COPY_DEMO_WORKDAYS_LEFT", resourceCulture); }
        }

        internal static string STR_SW_VERSION
        {
            get { return ResourceManager.GetString("STR_SW_VERSION", resourceCulture); }
        }

        internal static string STR_SW_BUILD
        {
            get { return ResourceManager.GetString("STR_SW_BUILD", resourceCulture); }
        }
    

        internal static string Toolbars_label_category
        {
            get { return ResourceManager.GetString("Toolbars_label_category", resourceCulture); }
        }

        internal static string Keyboard_category
        {
            get { return ResourceManager.GetString("Keyboard_category", resourceCulture); }
        }
    }
}
