using System.Resources;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Texts of the kit's device panels, read from CoreStrings.resx (a text is its key).</summary>
    public static class CoreStrings
    {
        private static ResourceManager ourResourceManager;

        public static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Common.CoreResources.CoreStrings", typeof(CoreStrings).Assembly)); }
        }

        public static string ErrorDlgHeaderOperationFailed { get { return ResourceManager.GetString("ErrorDlgHeaderOperationFailed"); } }
        public static string Import_Exception_FIOReadFailed { get { return ResourceManager.GetString("Import_Exception_FIOReadFailed"); } }
        public static string Import_FileBinary { get { return ResourceManager.GetString("Import_FileBinary"); } }
        public static string L_AUTOREFRESHCAMERAIMG_TXT { get { return ResourceManager.GetString("L_AUTOREFRESHCAMERAIMG_TXT"); } }
        public static string L_BRIGHTNESS_TXT { get { return ResourceManager.GetString("L_BRIGHTNESS_TXT"); } }
        public static string L_CAMERAIMAGEFIRSTROW_TXT { get { return ResourceManager.GetString("L_CAMERAIMAGEFIRSTROW_TXT"); } }
        public static string L_COMMAND_TXT { get { return ResourceManager.GetString("L_COMMAND_TXT"); } }
        public static string L_EXPOSURE_TXT { get { return ResourceManager.GetString("L_EXPOSURE_TXT"); } }
        public static string L_GAIN_TXT { get { return ResourceManager.GetString("L_GAIN_TXT"); } }
        public static string L_LIGHTCONTROL_TXT { get { return ResourceManager.GetString("L_LIGHTCONTROL_TXT"); } }
        public static string L_LIGHT_TXT { get { return ResourceManager.GetString("L_LIGHT_TXT"); } }
        public static string L_LOADCONFIG_BTN { get { return ResourceManager.GetString("L_LOADCONFIG_BTN"); } }
        public static string L_PANELCAMERAIMAGECORRECT_TXT { get { return ResourceManager.GetString("L_PANELCAMERAIMAGECORRECT_TXT"); } }
        public static string L_PANELCONTROL_TXT { get { return ResourceManager.GetString("L_PANELCONTROL_TXT"); } }
        public static string L_PANELDL_BTN { get { return ResourceManager.GetString("L_PANELDL_BTN"); } }
        public static string L_PANELEL0_BTN { get { return ResourceManager.GetString("L_PANELEL0_BTN"); } }
        public static string L_PANELEL1_BTN { get { return ResourceManager.GetString("L_PANELEL1_BTN"); } }
        public static string L_PANELLASERPOWER_BTN { get { return ResourceManager.GetString("L_PANELLASERPOWER_BTN"); } }
        public static string L_PANELLDO0_BTN { get { return ResourceManager.GetString("L_PANELLDO0_BTN"); } }
        public static string L_PANELLDO1_BTN { get { return ResourceManager.GetString("L_PANELLDO1_BTN"); } }
        public static string L_PANELLP0_BTN { get { return ResourceManager.GetString("L_PANELLP0_BTN"); } }
        public static string L_PANELLP1_BTN { get { return ResourceManager.GetString("L_PANELLP1_BTN"); } }
        public static string L_PANELPANELCAMWARMUP_BTN { get { return ResourceManager.GetString("L_PANELPANELCAMWARMUP_BTN"); } }
        public static string L_PANELPRITALIOIMAGE_TXT { get { return ResourceManager.GetString("L_PANELPRITALIOIMAGE_TXT"); } }
        public static string L_PANELQUICKREFRESHCAM_BTN { get { return ResourceManager.GetString("L_PANELQUICKREFRESHCAM_BTN"); } }
        public static string L_PANELSENDCOMMAND_BTN { get { return ResourceManager.GetString("L_PANELSENDCOMMAND_BTN"); } }
        public static string L_PARAMETERFINDER_TXT { get { return ResourceManager.GetString("L_PARAMETERFINDER_TXT"); } }
        public static string L_SCANCAMERAIMG_TXT { get { return ResourceManager.GetString("L_SCANCAMERAIMG_TXT"); } }
        public static string L_SHOWCAMERASTATUS_BTN { get { return ResourceManager.GetString("L_SHOWCAMERASTATUS_BTN"); } }
        public static string L_SHUTTER_TXT { get { return ResourceManager.GetString("L_SHUTTER_TXT"); } }
        public static string L_STARTPARAMETERFINDER_BTN { get { return ResourceManager.GetString("L_STARTPARAMETERFINDER_BTN"); } }
        public static string L_STOPPARAMETERFINDER_BTN { get { return ResourceManager.GetString("L_STOPPARAMETERFINDER_BTN"); } }
        public static string L_TRACKCAMTEMP_BTN { get { return ResourceManager.GetString("L_TRACKCAMTEMP_BTN"); } }
        public static string QuestionAskForResetLifetimeData { get { return ResourceManager.GetString("QuestionAskForResetLifetimeData"); } }
        public static string QuestionMoveToPackingPosition { get { return ResourceManager.GetString("QuestionMoveToPackingPosition"); } }
        public static string SwitchOffAllCorrections { get { return ResourceManager.GetString("SwitchOffAllCorrections"); } }
        public static string SwitchOffCameraCorrection { get { return ResourceManager.GetString("SwitchOffCameraCorrection"); } }
        public static string SwitchOffHeightCorrection { get { return ResourceManager.GetString("SwitchOffHeightCorrection"); } }
        public static string SwitchOffHeightCorrectionCompletely { get { return ResourceManager.GetString("SwitchOffHeightCorrectionCompletely"); } }
        public static string SwitchOffHeightMapOnly { get { return ResourceManager.GetString("SwitchOffHeightMapOnly"); } }
        public static string SwitchOffWorkingAreaCorrection { get { return ResourceManager.GetString("SwitchOffWorkingAreaCorrection"); } }
        public static string ToolTableDlgQuestion { get { return ResourceManager.GetString("ToolTableDlgQuestion"); } }
        public static string UnknownConfigurationCommand { get { return ResourceManager.GetString("UnknownConfigurationCommand"); } }
    }
}
