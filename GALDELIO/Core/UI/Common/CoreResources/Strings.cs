using System.Resources;

namespace GALDELIO.Core.UI.Common.CoreResources
{
    /// <summary>Texts of the kit, read from Strings.resx (a text is its key).</summary>
    public static class Strings
    {
        private static ResourceManager ourResourceManager;

        public static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.Core.UI.Common.CoreResources.Strings", typeof(Strings).Assembly)); }
        }

        public static string AppButtonText_OK { get { return ResourceManager.GetString("AppButtonText_OK"); } }
        public static string ActionFailed_1 { get { return ResourceManager.GetString("ActionFailed_1"); } }
        public static string ActualSelectGroup { get { return ResourceManager.GetString("ActualSelectGroup"); } }
        public static string BLA_USER_ACTION { get { return ResourceManager.GetString("BLA_USER_ACTION"); } }
        public static string Cancel { get { return ResourceManager.GetString("Cancel"); } }
        public static string ClosingCover { get { return ResourceManager.GetString("ClosingCover"); } }
        public static string CommonCancel { get { return ResourceManager.GetString("CommonCancel"); } }
        public static string CommonMeasurementModes { get { return ResourceManager.GetString("CommonMeasurementModes"); } }
        public static string DiscardToolCaption { get { return ResourceManager.GetString("DiscardToolCaption"); } }
        public static string DiscardToolMessage { get { return ResourceManager.GetString("DiscardToolMessage"); } }
        public static string ErrorDlgHeaderOperationFailed { get { return ResourceManager.GetString("ErrorDlgHeaderOperationFailed"); } }
        public static string External_and_inner_contour { get { return ResourceManager.GetString("External_and_inner_contour"); } }
        public static string External_contour { get { return ResourceManager.GetString("External_contour"); } }
        public static string FDI_CUT_DIRECTION_IN { get { return ResourceManager.GetString("FDI_CUT_DIRECTION_IN"); } }
        public static string FDI_CUT_DIRECTION_OUT { get { return ResourceManager.GetString("FDI_CUT_DIRECTION_OUT"); } }
        public static string FileDialogFilterXml { get { return ResourceManager.GetString("FileDialogFilterXml"); } }
        public static string Filling { get { return ResourceManager.GetString("Filling"); } }
        public static string IDS_mes_CAA_Key_Not_Allowed { get { return ResourceManager.GetString("IDS_mes_CAA_Key_Not_Allowed"); } }
        public static string IDS_mes_CheckMachineConnection { get { return ResourceManager.GetString("IDS_mes_CheckMachineConnection"); } }
        public static string IDS_mes_ErrorOccured { get { return ResourceManager.GetString("IDS_mes_ErrorOccured"); } }
        public static string IDS_mes_StartUp_Failure { get { return ResourceManager.GetString("IDS_mes_StartUp_Failure"); } }
        public static string IDS_mes_connection_failed { get { return ResourceManager.GetString("IDS_mes_connection_failed"); } }
        public static string Import_Exception_FIOReadFailed { get { return ResourceManager.GetString("Import_Exception_FIOReadFailed"); } }
        public static string Import_FileBinary { get { return ResourceManager.GetString("Import_FileBinary"); } }
        public static string Information { get { return ResourceManager.GetString("Information"); } }
        public static string KeyFragmentTooltip { get { return ResourceManager.GetString("KeyFragmentTooltip"); } }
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
        public static string MSG_USED_SHORTCUT_X { get { return ResourceManager.GetString("MSG_USED_SHORTCUT_X"); } }
        public static string MachineNotReady { get { return ResourceManager.GetString("MachineNotReady"); } }
        public static string MachineTool_OffText { get { return ResourceManager.GetString("MachineTool_OffText"); } }
        public static string MachineTool_OnText { get { return ResourceManager.GetString("MachineTool_OnText"); } }
        public static string MaterialParametersTitle { get { return ResourceManager.GetString("MaterialParametersTitle"); } }
        public static string MeasurementModeMessage { get { return ResourceManager.GetString("MeasurementModeMessage"); } }
        public static string Ok { get { return ResourceManager.GetString("Ok"); } }
        public static string PrefixMenuItem { get { return ResourceManager.GetString("PrefixMenuItem"); } }
        public static string QUEST_DELETE_LAYOUT { get { return ResourceManager.GetString("QUEST_DELETE_LAYOUT"); } }
        public static string QuestionAskForResetLifetimeData { get { return ResourceManager.GetString("QuestionAskForResetLifetimeData"); } }
        public static string QuestionMoveToPackingPosition { get { return ResourceManager.GetString("QuestionMoveToPackingPosition"); } }
        public static string ReplaceToolsFunctionAborted { get { return ResourceManager.GetString("ReplaceToolsFunctionAborted"); } }
        public static string ReplaceToolsFunctionAbortedCaption { get { return ResourceManager.GetString("ReplaceToolsFunctionAbortedCaption"); } }
        public static string ReplaceToolsMagazinFunctionAborted { get { return ResourceManager.GetString("ReplaceToolsMagazinFunctionAborted"); } }
        public static string ReplaceToolsMagazinFunctionAbortedCaption { get { return ResourceManager.GetString("ReplaceToolsMagazinFunctionAbortedCaption"); } }
        public static string SwitchOffAllCorrections { get { return ResourceManager.GetString("SwitchOffAllCorrections"); } }
        public static string SwitchOffCameraCorrection { get { return ResourceManager.GetString("SwitchOffCameraCorrection"); } }
        public static string SwitchOffHeightCorrection { get { return ResourceManager.GetString("SwitchOffHeightCorrection"); } }
        public static string SwitchOffHeightCorrectionCompletely { get { return ResourceManager.GetString("SwitchOffHeightCorrectionCompletely"); } }
        public static string SwitchOffHeightMapOnly { get { return ResourceManager.GetString("SwitchOffHeightMapOnly"); } }
        public static string SwitchOffWorkingAreaCorrection { get { return ResourceManager.GetString("SwitchOffWorkingAreaCorrection"); } }
        public static string TXT_FORMMATCHUPLAYERS_LBL_ANCHOR_1 { get { return ResourceManager.GetString("TXT_FORMMATCHUPLAYERS_LBL_ANCHOR_1"); } }
        public static string TXT_FORMMATCHUPLAYERS_LBL_ANCHOR_2 { get { return ResourceManager.GetString("TXT_FORMMATCHUPLAYERS_LBL_ANCHOR_2"); } }
        public static string TXT_FORMMATCHUPLAYERS_MATCHUPLAYERS_CAPTION { get { return ResourceManager.GetString("TXT_FORMMATCHUPLAYERS_MATCHUPLAYERS_CAPTION"); } }
        public static string ToolLibraryXMLNameMachineID { get { return ResourceManager.GetString("ToolLibraryXMLNameMachineID"); } }
        public static string ToolLibraryXMLNameToolInstance { get { return ResourceManager.GetString("ToolLibraryXMLNameToolInstance"); } }
        public static string ToolLibraryXMLNameToolInstanceDescription { get { return ResourceManager.GetString("ToolLibraryXMLNameToolInstanceDescription"); } }
        public static string ToolLibraryXMLNameToolInstanceGuid { get { return ResourceManager.GetString("ToolLibraryXMLNameToolInstanceGuid"); } }
        public static string ToolLibraryXMLNameToolInstanceLifeCycle { get { return ResourceManager.GetString("ToolLibraryXMLNameToolInstanceLifeCycle"); } }
        public static string ToolLibraryXMLNameToolInstanceOffsetOnRamp { get { return ResourceManager.GetString("ToolLibraryXMLNameToolInstanceOffsetOnRamp"); } }
        public static string ToolPositionNotValid { get { return ResourceManager.GetString("ToolPositionNotValid"); } }
        public static string ToolPositionNotValidHeadline { get { return ResourceManager.GetString("ToolPositionNotValidHeadline"); } }
        public static string ToolTableDlgQuestion { get { return ResourceManager.GetString("ToolTableDlgQuestion"); } }
        public static string UnknownConfigurationCommand { get { return ResourceManager.GetString("UnknownConfigurationCommand"); } }
        public static string Warning { get { return ResourceManager.GetString("Warning"); } }
        public static string _BtnNext { get { return ResourceManager.GetString("_BtnNext"); } }
        public static string _Msg0070 { get { return ResourceManager.GetString("_Msg0070"); } }
        public static string stringsColumnIconHeader { get { return ResourceManager.GetString("stringsColumnIconHeader"); } }
        public static string FormMillingParameter_UserInforMsg { get { return ResourceManager.GetString("FormMillingParameter_UserInforMsg"); } }
        public static string LayerView_DockId { get { return ResourceManager.GetString("LayerView_DockId"); } }
        public static string id_itm_LayerViewTools { get { return ResourceManager.GetString("id_itm_LayerViewTools"); } }
        public static string ttt_layer_new { get { return ResourceManager.GetString("ttt_layer_new"); } }
        public static string ttt_del_marked_layers { get { return ResourceManager.GetString("ttt_del_marked_layers"); } }
        public static string ttt_layerviewOrderbyZ { get { return ResourceManager.GetString("ttt_layerviewOrderbyZ"); } }
        public static string ttt_layerup { get { return ResourceManager.GetString("ttt_layerup"); } }
        public static string ttt_layerdwon { get { return ResourceManager.GetString("ttt_layerdwon"); } }
        public static string idmShowHide { get { return ResourceManager.GetString("idmShowHide"); } }
        public static string idmUnshow { get { return ResourceManager.GetString("idmUnshow"); } }
        public static string idmShow { get { return ResourceManager.GetString("idmShow"); } }
        public static string selectiondatatype_is_invalid { get { return ResourceManager.GetString("selectiondatatype_is_invalid"); } }
        public static string theType { get { return ResourceManager.GetString("theType"); } }

        /// <summary>Keys of the main window and its document, as the shell's operations translate them.</summary>
        public static class Main
        {
            public const string MSG_DOC_NAME_UNTITLED = "MSG_DOC_NAME_UNTITLED";
            public const string MSG_DOC_NAME_TITLE = "MSG_DOC_NAME_TITLE";
            public const string FRM_OP_RUNNING = "FRM_OP_RUNNING";
            public const string MSG_OP_RUNNING = "MSG_OP_RUNNING";
        }
    }
}
