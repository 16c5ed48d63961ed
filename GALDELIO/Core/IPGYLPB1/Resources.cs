namespace GALDELIO.Core.IPGYLPB1
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings. The laser's resources: the status bit, configuration and error texts.
    /// </summary>
    internal class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Core.IPGYLPB1.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string IPGLaserDeviceID => ResourceManager.GetString("IPGLaserDeviceID", Culture);

        internal static string PluginName => ResourceManager.GetString("PluginName", Culture);

        internal static string STR_ERROR_CAPTION => ResourceManager.GetString("STR_ERROR_CAPTION", Culture);

        internal static string STR_EXCEPTION => ResourceManager.GetString("STR_EXCEPTION", Culture);

        internal static string STR_IPG_YLP_B1_0000_0001 => ResourceManager.GetString("STR_IPG_YLP_B1_0000_0001", Culture);

        internal static string STR_IPG_YLP_B1_0000_0010 => ResourceManager.GetString("STR_IPG_YLP_B1_0000_0010", Culture);

        internal static string STR_IPG_YLP_B1_0000_0100 => ResourceManager.GetString("STR_IPG_YLP_B1_0000_0100", Culture);

        internal static string STR_IPG_YLP_B1_0000_1000 => ResourceManager.GetString("STR_IPG_YLP_B1_0000_1000", Culture);

        internal static string STR_IPG_YLP_B1_0001_0000 => ResourceManager.GetString("STR_IPG_YLP_B1_0001_0000", Culture);

        internal static string STR_IPG_YLP_B1_0010_0000 => ResourceManager.GetString("STR_IPG_YLP_B1_0010_0000", Culture);

        internal static string STR_IPG_YLP_B1_0100_0000 => ResourceManager.GetString("STR_IPG_YLP_B1_0100_0000", Culture);

        internal static string STR_IPG_YLP_B1_1000_0000 => ResourceManager.GetString("STR_IPG_YLP_B1_1000_0000", Culture);

        internal static string STR_IPG_YLP_B1_1000_0000_0000 => ResourceManager.GetString("STR_IPG_YLP_B1_1000_0000_0000", Culture);

        internal static string STR_IPG_YLP_B1_100_0000_0000 => ResourceManager.GetString("STR_IPG_YLP_B1_100_0000_0000", Culture);

        internal static string STR_IPG_YLP_B1_10_0000_0000 => ResourceManager.GetString("STR_IPG_YLP_B1_10_0000_0000", Culture);

        internal static string STR_IPG_YLP_B1_1_0000_0000 => ResourceManager.GetString("STR_IPG_YLP_B1_1_0000_0000", Culture);

        internal static string YLPB1_Config_10WOutput => ResourceManager.GetString("YLPB1_Config_10WOutput", Culture);

        internal static string YLPB1_Config_10WOutput_NotSet => ResourceManager.GetString("YLPB1_Config_10WOutput_NotSet", Culture);

        internal static string YLPB1_Config_20WOutput => ResourceManager.GetString("YLPB1_Config_20WOutput", Culture);

        internal static string YLPB1_Config_20WOutput_NotSet => ResourceManager.GetString("YLPB1_Config_20WOutput_NotSet", Culture);

        internal static string YLPB1_Config_BeamExpansionTelescope => ResourceManager.GetString("YLPB1_Config_BeamExpansionTelescope", Culture);

        internal static string YLPB1_Config_BeamExpansionTelescope_NotSet => ResourceManager.GetString("YLPB1_Config_BeamExpansionTelescope_NotSet", Culture);

        internal static string YLPB1_Config_Cw => ResourceManager.GetString("YLPB1_Config_Cw", Culture);

        internal static string YLPB1_Config_CwPm => ResourceManager.GetString("YLPB1_Config_CwPm", Culture);

        internal static string YLPB1_Config_CwPm_NotSet => ResourceManager.GetString("YLPB1_Config_CwPm_NotSet", Culture);

        internal static string YLPB1_Config_Cw_NotSet => ResourceManager.GetString("YLPB1_Config_Cw_NotSet", Culture);

        internal static string YLPB1_Config_FieldbusInterface => ResourceManager.GetString("YLPB1_Config_FieldbusInterface", Culture);

        internal static string YLPB1_Config_FieldbusInterface_NotSet => ResourceManager.GetString("YLPB1_Config_FieldbusInterface_NotSet", Culture);

        internal static string YLPB1_Config_HalfWaveLength => ResourceManager.GetString("YLPB1_Config_HalfWaveLength", Culture);

        internal static string YLPB1_Config_HalfWaveLength_NotSet => ResourceManager.GetString("YLPB1_Config_HalfWaveLength_NotSet", Culture);

        internal static string YLPB1_Config_NoOutput => ResourceManager.GetString("YLPB1_Config_NoOutput", Culture);

        internal static string YLPB1_Config_NoOutput_NotSet => ResourceManager.GetString("YLPB1_Config_NoOutput_NotSet", Culture);

        internal static string YLPB1_Config_PulsePickerBuildAndSoftwareControlled => ResourceManager.GetString("YLPB1_Config_PulsePickerBuildAndSoftwareControlled", Culture);

        internal static string YLPB1_Config_PulsePickerBuildAndSoftwareControlled_NotSet => ResourceManager.GetString("YLPB1_Config_PulsePickerBuildAndSoftwareControlled_NotSet", Culture);

        internal static string YLPB1_Config_PulsePickerWithCommand => ResourceManager.GetString("YLPB1_Config_PulsePickerWithCommand", Culture);

        internal static string YLPB1_Config_PulsePickerWithCommand_NotSet => ResourceManager.GetString("YLPB1_Config_PulsePickerWithCommand_NotSet", Culture);

        internal static string YLPB1_Config_SinglePulse => ResourceManager.GetString("YLPB1_Config_SinglePulse", Culture);

        internal static string YLPB1_Config_SinglePulse_NotSet => ResourceManager.GetString("YLPB1_Config_SinglePulse_NotSet", Culture);
    }
}
