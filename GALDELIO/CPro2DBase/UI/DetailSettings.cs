namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>The import preview's detail settings, as the settings designer writes them.</summary>
    internal sealed partial class DetailSettings : global::System.Configuration.ApplicationSettingsBase
    {
        private static DetailSettings defaultInstance = ((DetailSettings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new DetailSettings())));

        public static DetailSettings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool ImportOffsetsElements
        {
            get { return ((bool)(this["ImportOffsetsElements"])); }
            set { this["ImportOffsetsElements"] = value; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("True")]
        public bool DisplayLayerColors
        {
            get { return ((bool)(this["DisplayLayerColors"])); }
            set { this["DisplayLayerColors"] = value; }
        }
    }
}
