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
    }
}
