namespace GALDELIO.Pritalio.Machines.Auxiliaries.PressureController.Properties
{
    /// <summary>
    /// The pressure controllers' user settings.
    /// </summary>
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("False")]
        public bool AirSealing
        {
            get { return ((bool)(this["AirSealing"])); }
            set { this["AirSealing"] = value; }
        }
    }
}
