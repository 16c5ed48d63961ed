namespace GALDELIO.Core.Client
{
    /// <summary>
    /// A strongly-typed resource class for looking up localized strings.
    /// </summary>
    internal class CoreResources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    resourceMan = new global::System.Resources.ResourceManager("GALDELIO.Core.Client.CoreResources", typeof(CoreResources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string Clear => ResourceManager.GetString("Clear", Culture);

        internal static string Connect => ResourceManager.GetString("Connect", Culture);

        internal static string Disconnect => ResourceManager.GetString("Disconnect", Culture);

        internal static string Get => ResourceManager.GetString("Get", Culture);

        internal static string Set => ResourceManager.GetString("Set", Culture);

        internal static string strCPIOLaserGetCurrentErrorFormat => ResourceManager.GetString("strCPIOLaserGetCurrentErrorFormat", Culture);

        internal static string strCPIOLaserGetFrequencyErrorFormat => ResourceManager.GetString("strCPIOLaserGetFrequencyErrorFormat", Culture);

        internal static string strCPIOLaserGetMaxFrequencyErrorFormat => ResourceManager.GetString("strCPIOLaserGetMaxFrequencyErrorFormat", Culture);

        internal static string strCPIOLaserGetMaxPowerControlInput => ResourceManager.GetString("strCPIOLaserGetMaxPowerControlInput", Culture);

        internal static string strCPIOLaserGetMinCurrent => ResourceManager.GetString("strCPIOLaserGetMinCurrent", Culture);

        internal static string strCPIOLaserGetMinFrequencyErrorFormat => ResourceManager.GetString("strCPIOLaserGetMinFrequencyErrorFormat", Culture);

        internal static string strCPIOLaserGetPulseModeErrorFormat => ResourceManager.GetString("strCPIOLaserGetPulseModeErrorFormat", Culture);

        internal static string strCPIOLaserGetTemperatureErrorFormat => ResourceManager.GetString("strCPIOLaserGetTemperatureErrorFormat", Culture);

        internal static string strCPIOLaserIsLaserEnabledErrorFormat => ResourceManager.GetString("strCPIOLaserIsLaserEnabledErrorFormat", Culture);

        internal static string strCPIOLaserSetFrequencyErrorFormat => ResourceManager.GetString("strCPIOLaserSetFrequencyErrorFormat", Culture);

        internal static string strCPIOLaserSetPulseModeErrorFormat => ResourceManager.GetString("strCPIOLaserSetPulseModeErrorFormat", Culture);

        internal static string Messages_Error => ResourceManager.GetString("Messages_Error", Culture);

        internal static string GenericSendCameraData_InformDisassemble => ResourceManager.GetString("GenericSendCameraData_InformDisassemble", Culture);

        internal static string GenericSendCameraDataFocus_WrongTool => ResourceManager.GetString("GenericSendCameraDataFocus_WrongTool", Culture);

        internal static string Messages_ContinueFocussing_Question => ResourceManager.GetString("Messages_ContinueFocussing_Question", Culture);

        internal static string GenericSendCameraDataFocus_SafeFocus => ResourceManager.GetString("GenericSendCameraDataFocus_SafeFocus", Culture);

        internal static string Messages_MessageBoxCameraChange => ResourceManager.GetString("Messages_MessageBoxCameraChange", Culture);

        internal static string Messages_MessageBox_DoesOldFocusFit => ResourceManager.GetString("Messages_MessageBox_DoesOldFocusFit", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0001 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0001", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0002 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0002", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0003 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0003", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0004 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0004", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0005 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0005", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0006 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0006", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0007 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0007", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0008 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0008", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0009 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0009", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0010 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0010", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0011 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0011", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0012 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0012", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0013 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0013", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0014 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0014", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0015 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0015", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0016 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0016", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0017 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0017", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0018 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0018", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0019 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0019", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0020 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0020", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0021 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0021", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0022 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0022", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0023 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0023", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0024 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0024", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0025 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0025", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0026 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0026", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0027 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0027", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0028 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0028", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0029 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0029", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0030 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0030", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0031 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0031", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0032 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0032", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0033 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0033", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0034 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0034", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0035 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0035", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0036 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0036", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0037 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0037", Culture);

        internal static string CLIENT_CLIENTDEVICEPLC_0038 => ResourceManager.GetString("CLIENT_CLIENTDEVICEPLC_0038", Culture);

        internal static string ERROR_MESSAGE => ResourceManager.GetString("ERROR_MESSAGE", Culture);

        internal static string EXCEPTION_MESSAGE => ResourceManager.GetString("EXCEPTION_MESSAGE", Culture);
    }
}
