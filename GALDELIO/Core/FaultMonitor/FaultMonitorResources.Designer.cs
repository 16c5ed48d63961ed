namespace GALDELIO.Core.FaultMonitor
{
    /// <summary>
    /// A strongly-typed resource class for looking up the fault monitor's strings.
    /// </summary>
    internal class FaultMonitorResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Core.FaultMonitor.FaultMonitorResources", typeof(FaultMonitorResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string EXTENTION_INIT_FILE => ResourceManager.GetString("EXTENTION_INIT_FILE", Culture);

        internal static string GROUP_FAULTMONITOR => ResourceManager.GetString("GROUP_FAULTMONITOR", Culture);

        internal static string MSGBOX_FAULTMONITOR_CAPTION => ResourceManager.GetString("MSGBOX_FAULTMONITOR_CAPTION", Culture);

        internal static string MSG_CREATE_FILE_ERROR => ResourceManager.GetString("MSG_CREATE_FILE_ERROR", Culture);

        internal static string SETTING_CONFIG_FILE => ResourceManager.GetString("SETTING_CONFIG_FILE", Culture);

        internal static string SETTING_DATABASE_DIRECTORY => ResourceManager.GetString("SETTING_DATABASE_DIRECTORY", Culture);

        internal static string SETTING_FAULTMONITOR_PRIORITY => ResourceManager.GetString("SETTING_FAULTMONITOR_PRIORITY", Culture);

        internal static string SETTING_LANGUAGE => ResourceManager.GetString("SETTING_LANGUAGE", Culture);

        internal static string SETTING_LOG_FILE => ResourceManager.GetString("SETTING_LOG_FILE", Culture);

        internal static string SETTING_RETRY_COUNT => ResourceManager.GetString("SETTING_RETRY_COUNT", Culture);

        internal static string SETTING_SERIAL_PORT => ResourceManager.GetString("SETTING_SERIAL_PORT", Culture);

        internal static string SETTING_SIMULATION_ERROR => ResourceManager.GetString("SETTING_SIMULATION_ERROR", Culture);

        internal static string SETTING_SIMULATION_ERROR_TEXT => ResourceManager.GetString("SETTING_SIMULATION_ERROR_TEXT", Culture);

        internal static string SETTING_SIMULATION_OPERATION_TIME => ResourceManager.GetString("SETTING_SIMULATION_OPERATION_TIME", Culture);

        internal static string SETTING_SIMULATION_STATUS => ResourceManager.GetString("SETTING_SIMULATION_STATUS", Culture);

        internal static string SETTING_SIMULATION_STATUS_TEXT => ResourceManager.GetString("SETTING_SIMULATION_STATUS_TEXT", Culture);

        internal static string SETTING_SIMULATION_VERSION => ResourceManager.GetString("SETTING_SIMULATION_VERSION", Culture);

        internal static string SETTING_SIMULATION_WARNING => ResourceManager.GetString("SETTING_SIMULATION_WARNING", Culture);

        internal static string SETTING_SIMULATION_WARNING_TEXT => ResourceManager.GetString("SETTING_SIMULATION_WARNING_TEXT", Culture);

        internal static string SETTING_TIME_TO_STABILIZE => ResourceManager.GetString("SETTING_TIME_TO_STABILIZE", Culture);

        internal static string SETTING_USER_LEVEL => ResourceManager.GetString("SETTING_USER_LEVEL", Culture);

        internal static string STRING_MINOR_VERSION_NUM => ResourceManager.GetString("STRING_MINOR_VERSION_NUM", Culture);
    }
}
