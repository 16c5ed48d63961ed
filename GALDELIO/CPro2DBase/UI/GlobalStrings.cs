namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Names of the shared property and device texts. A name's value is the name itself.</summary>
    public static class GlobalStrings
    {
        public const string COMMON_OPTIONAL = "COMMON_OPTIONAL";
        public const string CopperCircle = "CopperCircle";
        public const string DEVICE_SUBSTRATE_PARAMETERS = "DEVICE_SUBSTRATE_PARAMETERS";
        public const string DEVICE_SUBSTRATE_SURFACE_DETECTION_ON = "DEVICE_SUBSTRATE_SURFACE_DETECTION_ON";
        public const string MaskCircle = "MaskCircle";
        public const string PROPERTY_MACHINE_SURFACE_LEVEL = "PROPERTY_MACHINE_SURFACE_LEVEL";
        public const string PROPERTY_PROJECT_PAN_POSITION = "PROPERTY_PROJECT_PAN_POSITION";
        public const string PROPERTY_VALUE_UNDEFINED = "PROPERTY_VALUE_UNDEFINED";
        public const string IDS_mes_connection_failed = "IDS_mes_connection_failed";
        public const string IDS_mes_CAA_Key_Not_Allowed = "IDS_mes_CAA_Key_Not_Allowed";
        public const string IDS_mes_StartUp_Failure = "IDS_mes_StartUp_Failure";
        public const string IDS_mes_CheckMachineConnection = "IDS_mes_CheckMachineConnection";
        public const string IDS_mes_ErrorOccured = "IDS_mes_ErrorOccured";
    }
}
