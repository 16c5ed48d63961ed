namespace GALDELIO.Core.Client
{
    /// <summary>
    /// Names of the values a client keeps in its ClientSettings.
    /// </summary>
    public static class Config
    {
        public const string CALLINGASSEMBLY = "CALLINGASSEMBLY";
        public const string CLIENT_STATE = "CLIENT_STATE";
        public const string COMMAND_LINE_CLIENT = "COMMAND_LINE_CLIENT";
        public const string DEVICE_READY = "DEVICE_READY";
        public const string DEVICE_STATE = "DEVICE_STATE";
        public const string ERROR = "ERROR";
        public const string INSTANCE_ID = "INSTANCE_ID";
        public const string ISSTOPPED = "ISSTOPPED";
        public const string LOGICAL_ADDRESS = "LOGICAL_ADDRESS";
        public const string MODULE_ID = "MODULE_ID";
        public const string REMAINING_TIME = "REMAINING_TIME";
        public const string USER_LEVEL = "USER_LEVEL";
    }
}
