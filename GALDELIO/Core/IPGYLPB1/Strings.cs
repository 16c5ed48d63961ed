namespace GALDELIO.Core.IPGYLPB1
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings. The laser's message texts (by property, and by name through GetResString).
    /// </summary>
    internal class Strings
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Core.IPGYLPB1.Strings", typeof(Strings).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string GetResString(string theName) => ResourceManager.GetString(theName, Culture);

        internal static string CouldNotDetermine => ResourceManager.GetString("CouldNotDetermine", Culture);

        internal static string MsgAbortDueToEsc => ResourceManager.GetString("MsgAbortDueToEsc", Culture);

        internal static string MsgAttemptToCheckCommunication => ResourceManager.GetString("MsgAttemptToCheckCommunication", Culture);

        internal static string MsgCheckCommunicationRetry => ResourceManager.GetString("MsgCheckCommunicationRetry", Culture);

        internal static string MsgCouldNotReadPRRRange => ResourceManager.GetString("MsgCouldNotReadPRRRange", Culture);

        internal static string MsgErrorWithCommand => ResourceManager.GetString("MsgErrorWithCommand", Culture);

        internal static string SimulatedDeviceFirmware => ResourceManager.GetString("SimulatedDeviceFirmware", Culture);

        internal static string SimulatedDeviceSerial => ResourceManager.GetString("SimulatedDeviceSerial", Culture);

        internal static string SourceIPG => ResourceManager.GetString("SourceIPG", Culture);

        internal static string TitleCheckCommunication => ResourceManager.GetString("TitleCheckCommunication", Culture);
    }
}
