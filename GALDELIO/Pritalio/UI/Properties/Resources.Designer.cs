namespace GALDELIO.Pritalio.UI.Properties {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class Resources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal Resources() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.UI.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        internal static System.Drawing.Bitmap VX_800_SV_3518_small {
            get {
                object obj = ResourceManager.GetObject("VX_800_SV_3518_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap VX_800_SV_3519_small {
            get {
                object obj = ResourceManager.GetObject("VX_800_SV_3519_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap µEye_XS_B3M35025_small {
            get {
                object obj = ResourceManager.GetObject("µEye_XS_B3M35025_small", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string STATUS_AUTOMATIC_TOOL_CHANGE {
            get {
                return ResourceManager.GetString("STATUS_AUTOMATIC_TOOL_CHANGE", resourceCulture);
            }
        }
        
        internal static string STATUS_USER_ABORT {
            get {
                return ResourceManager.GetString("STATUS_USER_ABORT", resourceCulture);
            }
        }
        
        internal static string STATUS_USER_CONTINUE {
            get {
                return ResourceManager.GetString("STATUS_USER_CONTINUE", resourceCulture);
            }
        }
        
        internal static string STATUS_WAITING_FOR_USER {
            get {
                return ResourceManager.GetString("STATUS_WAITING_FOR_USER", resourceCulture);
            }
        }
        internal static System.Drawing.Bitmap Q2mm {
            get {
                object obj = ResourceManager.GetObject("Q2mm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Q1mm {
            get {
                object obj = ResourceManager.GetObject("Q1mm", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap QPartial {
            get {
                object obj = ResourceManager.GetObject("QPartial", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap QComplete {
            get {
                object obj = ResourceManager.GetObject("QComplete", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Contour {
            get {
                object obj = ResourceManager.GetObject("Contour", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ContourAndCut {
            get {
                object obj = ResourceManager.GetObject("ContourAndCut", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CutOnly {
            get {
                object obj = ResourceManager.GetObject("CutOnly", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ContourTabs {
            get {
                object obj = ResourceManager.GetObject("ContourTabs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap ContourAndCutTabs {
            get {
                object obj = ResourceManager.GetObject("ContourAndCutTabs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap CutOnlyTabs {
            get {
                object obj = ResourceManager.GetObject("CutOnlyTabs", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string MessageBox_MillingToolIsMounted {
            get {
                return ResourceManager.GetString("MessageBox_MillingToolIsMounted", resourceCulture);
            }
        }
        
        internal static string MessageBox_MillingToolIsMounted_Caption {
            get {
                return ResourceManager.GetString("MessageBox_MillingToolIsMounted_Caption", resourceCulture);
            }
        }
        
        internal static string MessageBox_WorkingHeightToolIsMounted {
            get {
                return ResourceManager.GetString("MessageBox_WorkingHeightToolIsMounted", resourceCulture);
            }
        }
        
        internal static string MessageBox_WorkingHeightToolIsMounted_Caption {
            get {
                return ResourceManager.GetString("MessageBox_WorkingHeightToolIsMounted_Caption", resourceCulture);
            }
        }
        
        internal static string Message_NoDispenserToolFound {
            get {
                return ResourceManager.GetString("Message_NoDispenserToolFound", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon DocumentWizard {
            get {
                object obj = ResourceManager.GetObject("DocumentWizard", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string MsgIDS_APP_OPERATION_02351 {
            get {
                return ResourceManager.GetString("MsgIDS_APP_OPERATION_02351", resourceCulture);
            }
        }
        
        internal static string STRID_UDF_NEW_OBJECT {
            get {
                return ResourceManager.GetString("STRID_UDF_NEW_OBJECT", resourceCulture);
            }
        }
        
        internal static string DEF_O_FIDUCIAL_LASER_PHASE {
            get {
                return ResourceManager.GetString("DEF_O_FIDUCIAL_LASER_PHASE", resourceCulture);
            }
        }
        
        internal static string STRID_MACHININGFORM_11160 {
            get {
                return ResourceManager.GetString("STRID_MACHININGFORM_11160", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon Rotate90 {
            get {
                object obj = ResourceManager.GetObject("Rotate90", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Rotate180 {
            get {
                object obj = ResourceManager.GetObject("Rotate180", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Rotate270 {
            get {
                object obj = ResourceManager.GetObject("Rotate270", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string ADD_PARAM_DESC {
            get {
                return ResourceManager.GetString("ADD_PARAM_DESC", resourceCulture);
            }
        }
        
        internal static string DELETE_PARAM_DESC {
            get {
                return ResourceManager.GetString("DELETE_PARAM_DESC", resourceCulture);
            }
        }
        
        internal static string DISPENSING_DESC {
            get {
                return ResourceManager.GetString("DISPENSING_DESC", resourceCulture);
            }
        }
        
        internal static string DISPENSING_HELP {
            get {
                return ResourceManager.GetString("DISPENSING_HELP", resourceCulture);
            }
        }
        
        internal static string DISPENSING_TITLE {
            get {
                return ResourceManager.GetString("DISPENSING_TITLE", resourceCulture);
            }
        }
        
        internal static string EDIT_PARAM_DESC {
            get {
                return ResourceManager.GetString("EDIT_PARAM_DESC", resourceCulture);
            }
        }
        
        internal static string FILL_STRATEGY_DESC {
            get {
                return ResourceManager.GetString("FILL_STRATEGY_DESC", resourceCulture);
            }
        }
        
        internal static string LABEL_ACTIVE {
            get {
                return ResourceManager.GetString("LABEL_ACTIVE", resourceCulture);
            }
        }
        
        internal static string LABEL_ACTIVE_TP {
            get {
                return ResourceManager.GetString("LABEL_ACTIVE_TP", resourceCulture);
            }
        }
        
        internal static string LABEL_ADD {
            get {
                return ResourceManager.GetString("LABEL_ADD", resourceCulture);
            }
        }
        
        internal static string LABEL_ANGLE {
            get {
                return ResourceManager.GetString("LABEL_ANGLE", resourceCulture);
            }
        }
        
        internal static string LABEL_ANGLE_TP {
            get {
                return ResourceManager.GetString("LABEL_ANGLE_TP", resourceCulture);
            }
        }
        
        internal static string LABEL_CADDATA {
            get {
                return ResourceManager.GetString("LABEL_CADDATA", resourceCulture);
            }
        }
        
        internal static string LABEL_CHANNELWAYS {
            get {
                return ResourceManager.GetString("LABEL_CHANNELWAYS", resourceCulture);
            }
        }
        
        internal static string LABEL_DELETE {
            get {
                return ResourceManager.GetString("LABEL_DELETE", resourceCulture);
            }
        }
        
        internal static string LABEL_DISTANCE {
            get {
                return ResourceManager.GetString("LABEL_DISTANCE", resourceCulture);
            }
        }
        
        internal static string LABEL_DISTANCE_TP {
            get {
                return ResourceManager.GetString("LABEL_DISTANCE_TP", resourceCulture);
            }
        }
        
        internal static string LABEL_EDIT {
            get {
                return ResourceManager.GetString("LABEL_EDIT", resourceCulture);
            }
        }
        
        internal static string LABEL_FILL_STRATEGY {
            get {
                return ResourceManager.GetString("LABEL_FILL_STRATEGY", resourceCulture);
            }
        }
        
        internal static string LABEL_MARGIN {
            get {
                return ResourceManager.GetString("LABEL_MARGIN", resourceCulture);
            }
        }
        
        internal static string LABEL_MARGIN_TP {
            get {
                return ResourceManager.GetString("LABEL_MARGIN_TP", resourceCulture);
            }
        }
        
        internal static string LABEL_OPTIONS {
            get {
                return ResourceManager.GetString("LABEL_OPTIONS", resourceCulture);
            }
        }
        
        internal static string LABEL_PROCESSDIRECTION {
            get {
                return ResourceManager.GetString("LABEL_PROCESSDIRECTION", resourceCulture);
            }
        }
        
        internal static string LABEL_REPLACE {
            get {
                return ResourceManager.GetString("LABEL_REPLACE", resourceCulture);
            }
        }
        
        internal static string LABEL_SIZE {
            get {
                return ResourceManager.GetString("LABEL_SIZE", resourceCulture);
            }
        }
        
        internal static string LABEL_SIZE_TP {
            get {
                return ResourceManager.GetString("LABEL_SIZE_TP", resourceCulture);
            }
        }
        
        internal static string LABEL_SMOOTH {
            get {
                return ResourceManager.GetString("LABEL_SMOOTH", resourceCulture);
            }
        }
        
        internal static string LABEL_SOURCE {
            get {
                return ResourceManager.GetString("LABEL_SOURCE", resourceCulture);
            }
        }
        
        internal static string LABEL_TOLERANCE {
            get {
                return ResourceManager.GetString("LABEL_TOLERANCE", resourceCulture);
            }
        }
        
        internal static string LABEL_TOOL {
            get {
                return ResourceManager.GetString("LABEL_TOOL", resourceCulture);
            }
        }
        
        internal static string LABEL_TOOL_TP {
            get {
                return ResourceManager.GetString("LABEL_TOOL_TP", resourceCulture);
            }
        }
        
        internal static string OPTIONS_DESC {
            get {
                return ResourceManager.GetString("OPTIONS_DESC", resourceCulture);
            }
        }
        
        internal static string PROCESSDIRECTION_DESC {
            get {
                return ResourceManager.GetString("PROCESSDIRECTION_DESC", resourceCulture);
            }
        }
        
        internal static string REPLACE_DESC {
            get {
                return ResourceManager.GetString("REPLACE_DESC", resourceCulture);
            }
        }
        
        internal static string SMOOTH_DESC {
            get {
                return ResourceManager.GetString("SMOOTH_DESC", resourceCulture);
            }
        }
        
        internal static string SOURCE_DESC {
            get {
                return ResourceManager.GetString("SOURCE_DESC", resourceCulture);
            }
        }
        
            internal static System.Drawing.Icon Icon_FormResultError {
            get {
                object obj = ResourceManager.GetObject("Icon_FormResultError", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Icon_FormResultClearance {
            get {
                object obj = ResourceManager.GetObject("Icon_FormResultClearance", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Icon Icon_FormResultWarn {
            get {
                object obj = ResourceManager.GetObject("Icon_FormResultWarn", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icon_Tools {
            get {
                object obj = ResourceManager.GetObject("Icon_Tools", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap Icon_Machines {
            get {
                object obj = ResourceManager.GetObject("Icon_Machines", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Icon Icon_ToolMagazin {
            get {
                object obj = ResourceManager.GetObject("Icon_ToolMagazin", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
            internal static string FRAME_TOOL_GUID {
            get {
                return ResourceManager.GetString("FRAME_TOOL_GUID", resourceCulture);
            }
        }
        
        internal static string TOOL_UNAVAILABLE {
            get {
                return ResourceManager.GetString("TOOL_UNAVAILABLE", resourceCulture);
            }
        }
        
        internal static string TOOL_NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("TOOL_NOT_AVAILABLE", resourceCulture);
            }
        }
        
        internal static string MAT_NOT_CONFIGURED {
            get {
                return ResourceManager.GetString("MAT_NOT_CONFIGURED", resourceCulture);
            }
        }
        
        internal static string NOT_CONNECTED {
            get {
                return ResourceManager.GetString("NOT_CONNECTED", resourceCulture);
            }
        }
        
        internal static System.Drawing.Icon TechDialogIcon {
            get {
                object obj = ResourceManager.GetObject("TechDialogIcon", resourceCulture);
                return ((System.Drawing.Icon)(obj));
            }
        }
        
        internal static string TOLERANCE_DESC {
            get {
                return ResourceManager.GetString("TOLERANCE_DESC", resourceCulture);
            }
        }
        
        internal static string GrindingBitCaption {
            get {
                return ResourceManager.GetString("GrindingBitCaption", resourceCulture);
            }
        }
        
        internal static string GrindingStartMessage {
            get {
                return ResourceManager.GetString("GrindingStartMessage", resourceCulture);
            }
        }
        
        internal static string ButtonOk {
            get {
                return ResourceManager.GetString("ButtonOk", resourceCulture);
            }
        }
        
        internal static string ButtonCancel {
            get {
                return ResourceManager.GetString("ButtonCancel", resourceCulture);
            }
        }
        
        internal static string GrindingFinishedMessage {
            get {
                return ResourceManager.GetString("GrindingFinishedMessage", resourceCulture);
            }
        }
        
        internal static string GrindingFaildMessage {
            get {
                return ResourceManager.GetString("GrindingFaildMessage", resourceCulture);
            }
        }
        
        internal static string rid_ID_LOGIC_ERROR_NOMACHINEVIEW {
            get {
                return ResourceManager.GetString("rid_ID_LOGIC_ERROR_NOMACHINEVIEW", resourceCulture);
            }
        }
        
        internal static string rid_ID_LOGIC_ERROR_CANNOTDEFINEAREAROTATION {
            get {
                return ResourceManager.GetString("rid_ID_LOGIC_ERROR_CANNOTDEFINEAREAROTATION", resourceCulture);
            }
        }
        
        internal static string rid_ID_LOGIC_ERROR_AREAROTATION_HEADER {
            get {
                return ResourceManager.GetString("rid_ID_LOGIC_ERROR_AREAROTATION_HEADER", resourceCulture);
            }
        }
        
        internal static string Strings_AddLayer {
            get {
                return ResourceManager.GetString("Strings_AddLayer", resourceCulture);
            }
        }
        
        internal static string Strings_Exception_message {
            get {
                return ResourceManager.GetString("Strings_Exception_message", resourceCulture);
            }
        }
        
        internal static string Strings_ExchangeObjectCombine2_5D {
            get {
                return ResourceManager.GetString("Strings_ExchangeObjectCombine2_5D", resourceCulture);
            }
        }
        
        internal static string Strings_InvalidSourceLayers {
            get {
                return ResourceManager.GetString("Strings_InvalidSourceLayers", resourceCulture);
            }
        }
        
        internal static string Strings_NoDocOpen {
            get {
                return ResourceManager.GetString("Strings_NoDocOpen", resourceCulture);
            }
        }
        
        internal static string Strings_ObjectConversion {
            get {
                return ResourceManager.GetString("Strings_ObjectConversion", resourceCulture);
            }
        }
        
        internal static string Strings_ObjectsConverted {
            get {
                return ResourceManager.GetString("Strings_ObjectsConverted", resourceCulture);
            }
        }
        
        internal static string Strings_ShowConversionError {
            get {
                return ResourceManager.GetString("Strings_ShowConversionError", resourceCulture);
            }
        }
        
        internal static string Strings_Success {
            get {
                return ResourceManager.GetString("Strings_Success", resourceCulture);
            }
        }
        
        internal static string Strings_UpdateBrepFailed {
            get {
                return ResourceManager.GetString("Strings_UpdateBrepFailed", resourceCulture);
            }
        }
        
        internal static string DoubleSliceImportError {
            get {
                return ResourceManager.GetString("DoubleSliceImportError", resourceCulture);
            }
        }
        
        internal static string ErrorConversionNotPossible {
            get {
                return ResourceManager.GetString("ErrorConversionNotPossible", resourceCulture);
            }
        }
        
        internal static string ErrorMilling25DBottomNoLayersSelected {
            get {
                return ResourceManager.GetString("ErrorMilling25DBottomNoLayersSelected", resourceCulture);
            }
        }
        
        internal static string ErrorMilling25DNoLayers {
            get {
                return ResourceManager.GetString("ErrorMilling25DNoLayers", resourceCulture);
            }
        }
        
        internal static string ErrorMilling25DNoLayersSelected {
            get {
                return ResourceManager.GetString("ErrorMilling25DNoLayersSelected", resourceCulture);
            }
        }
        
        internal static string ErrorNoObjectsOnLayersFound {
            get {
                return ResourceManager.GetString("ErrorNoObjectsOnLayersFound", resourceCulture);
            }
        }
        
        internal static string ErrorNoToolsSelected {
            get {
                return ResourceManager.GetString("ErrorNoToolsSelected", resourceCulture);
            }
        }
        
        internal static string ErrorNoValidToolsSelected {
            get {
                return ResourceManager.GetString("ErrorNoValidToolsSelected", resourceCulture);
            }
        }
        
        internal static string DEBUG_ID_MIL25D {
            get {
                return ResourceManager.GetString("DEBUG_ID_MIL25D", resourceCulture);
            }
        }
        
        internal static string PRO2_S75_12304_FIDUCIAL_CROSS_MISSING {
            get {
                return ResourceManager.GetString("PRO2_S75_12304_FIDUCIAL_CROSS_MISSING", resourceCulture);
            }
        }
        
        internal static string DES5_S60_6828_FIDUCIAL_TOOLS {
            get {
                return ResourceManager.GetString("DES5_S60_6828_FIDUCIAL_TOOLS", resourceCulture);
            }
        }
        
        internal static string PRO2MIL_S7_58_SOURCE_LASER {
            get {
                return ResourceManager.GetString("PRO2MIL_S7_58_SOURCE_LASER", resourceCulture);
            }
        }
        
        internal static string PRO2MIL_S7_55_TOOL_LASER {
            get {
                return ResourceManager.GetString("PRO2MIL_S7_55_TOOL_LASER", resourceCulture);
            }
        }
        
        internal static string PRO2_S7_56_NO_MILLING_PHASE {
            get {
                return ResourceManager.GetString("PRO2_S7_56_NO_MILLING_PHASE", resourceCulture);
            }
        }
        
        internal static string PRO2_S52_13108_All_Visible_Holes {
            get {
                return ResourceManager.GetString("PRO2_S52_13108_All_Visible_Holes", resourceCulture);
            }
        }
        
        internal static string PRO2_S52_13095_Automatic {
            get {
                return ResourceManager.GetString("PRO2_S52_13095_Automatic", resourceCulture);
            }
        }
        
        internal static string PRO2_S52_13110_Tool {
            get {
                return ResourceManager.GetString("PRO2_S52_13110_Tool", resourceCulture);
            }
        }
        
        internal static string PRO2_S52_13096_All_Visible_Objects {
            get {
                return ResourceManager.GetString("PRO2_S52_13096_All_Visible_Objects", resourceCulture);
            }
        }
        
        internal static string DispensingPass {
            get {
                return ResourceManager.GetString("DispensingPass", resourceCulture);
            }
        }
        
        internal static string passnumberchange {
            get {
                return ResourceManager.GetString("passnumberchange", resourceCulture);
            }
        }
        
        internal static string FailTheSafetyChecksPlsConfirmOrAbrt {
            get {
                return ResourceManager.GetString("FailTheSafetyChecksPlsConfirmOrAbrt", resourceCulture);
            }
        }
        
        internal static string ToolPathProcessAndboardAreaNotSimilar {
            get {
                return ResourceManager.GetString("ToolPathProcessAndboardAreaNotSimilar", resourceCulture);
            }
        }
        
        internal static string PritalioClickToDrillTrace {
            get {
                return ResourceManager.GetString("PritalioClickToDrillTrace", resourceCulture);
            }
        }
        
        internal static string PritalioPleaseInsertTool {
            get {
                return ResourceManager.GetString("PritalioPleaseInsertTool", resourceCulture);
            }
        }
        
        internal static string _BtnNext {
            get {
                return ResourceManager.GetString("_BtnNext", resourceCulture);
            }
        }
        
        internal static string _Msg0070 {
            get {
                return ResourceManager.GetString("_Msg0070", resourceCulture);
            }
        }
        
        internal static string _Title_Question {
            get {
                return ResourceManager.GetString("_Title_Question", resourceCulture);
            }
        }
    }
}
