namespace GALDELIO.Pritalio.Machines.Properties {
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
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GALDELIO.Pritalio.Machines.Properties.Resources", typeof(Resources).Assembly);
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
        
        internal static string MachineSetUpController_executeLoadCountersFromFile_wrong_file_format_detected {
            get {
                return ResourceManager.GetString("MachineSetUpController_executeLoadCountersFromFile_wrong_file_format_detected", resourceCulture);
            }
        }
        
        internal static string N8_CANNOT_INSTANTIATE {
            get {
                return ResourceManager.GetString("N8_CANNOT_INSTANTIATE", resourceCulture);
            }
        }
        
        internal static string N8_THE_REGISTERED_PROGID {
            get {
                return ResourceManager.GetString("N8_THE_REGISTERED_PROGID", resourceCulture);
            }
        }
        
        internal static string T0002095 {
            get {
                return ResourceManager.GetString("T0002095", resourceCulture);
            }
        }
        
        internal static string T0003029 {
            get {
                return ResourceManager.GetString("T0003029", resourceCulture);
            }
        }
        
        internal static string T0003116 {
            get {
                return ResourceManager.GetString("T0003116", resourceCulture);
            }
        }
        
        internal static string T0003320 {
            get {
                return ResourceManager.GetString("T0003320", resourceCulture);
            }
        }
        
        internal static string T0003321 {
            get {
                return ResourceManager.GetString("T0003321", resourceCulture);
            }
        }
        
        internal static string T0003422 {
            get {
                return ResourceManager.GetString("T0003422", resourceCulture);
            }
        }
        
        internal static string T0003423 {
            get {
                return ResourceManager.GetString("T0003423", resourceCulture);
            }
        }
        
        internal static string UI_Cancel {
            get {
                return ResourceManager.GetString("UI_Cancel", resourceCulture);
            }
        }
        
        internal static string UI_DefaultCameraSettings {
            get {
                return ResourceManager.GetString("UI_DefaultCameraSettings", resourceCulture);
            }
        }
        
        internal static string UI_EnterSuffix {
            get {
                return ResourceManager.GetString("UI_EnterSuffix", resourceCulture);
            }
        }
        
        internal static string UI_FibreLightLineFinderParameterSet {
            get {
                return ResourceManager.GetString("UI_FibreLightLineFinderParameterSet", resourceCulture);
            }
        }
        
        internal static string UI_FiducialParameterSet {
            get {
                return ResourceManager.GetString("UI_FiducialParameterSet", resourceCulture);
            }
        }
        
        internal static string UI_Save {
            get {
                return ResourceManager.GetString("UI_Save", resourceCulture);
            }
        }
        
        internal static string UI_SaveCameraParameterSet {
            get {
                return ResourceManager.GetString("UI_SaveCameraParameterSet", resourceCulture);
            }
        }
        
        internal static string UI_StandardCameraParameterSet {
            get {
                return ResourceManager.GetString("UI_StandardCameraParameterSet", resourceCulture);
            }
        }
        
        internal static string UI_ToolHolderParameterSet {
            get {
                return ResourceManager.GetString("UI_ToolHolderParameterSet", resourceCulture);
            }
        }
        
        internal static System.Drawing.Bitmap Adjuster_Head_Top {
            get {
                object obj = ResourceManager.GetObject("Adjuster_Head_Top", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static System.Drawing.Bitmap schraege_b {
            get {
                object obj = ResourceManager.GetObject("schraege_b", resourceCulture);
                return ((System.Drawing.Bitmap)(obj));
            }
        }
        
        internal static string Angle {
            get {
                return ResourceManager.GetString("Angle", resourceCulture);
            }
        }
        
        internal static string CalibrationBackupFolder {
            get {
                return ResourceManager.GetString("CalibrationBackupFolder", resourceCulture);
            }
        }
        
        internal static string CalibrationCheckFilePrefix {
            get {
                return ResourceManager.GetString("CalibrationCheckFilePrefix", resourceCulture);
            }
        }
        
        internal static string CalibrationCreation_TryOpenNotAllowed {
            get {
                return ResourceManager.GetString("CalibrationCreation_TryOpenNotAllowed", resourceCulture);
            }
        }
        
        internal static string CalibrationCreation_TryOpenNotAllowed_Caption {
            get {
                return ResourceManager.GetString("CalibrationCreation_TryOpenNotAllowed_Caption", resourceCulture);
            }
        }
        
        internal static string CalibrationCreation_UnknownError {
            get {
                return ResourceManager.GetString("CalibrationCreation_UnknownError", resourceCulture);
            }
        }
        
        internal static string Coordinate {
            get {
                return ResourceManager.GetString("Coordinate", resourceCulture);
            }
        }
        
        internal static string CopySourceToDestFormat {
            get {
                return ResourceManager.GetString("CopySourceToDestFormat", resourceCulture);
            }
        }
        
        internal static string CopySourceToDestFormatDateTimeFormat {
            get {
                return ResourceManager.GetString("CopySourceToDestFormatDateTimeFormat", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_AdjustReferenceGMCalibration_Caption {
            get {
                return ResourceManager.GetString("CreateCalibrationData_AdjustReferenceGMCalibration_Caption", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_AdjustReferenceGMCalibration_Question {
            get {
                return ResourceManager.GetString("CreateCalibrationData_AdjustReferenceGMCalibration_Question", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_CalibDataNotLoadable_Caption {
            get {
                return ResourceManager.GetString("CreateCalibrationData_CalibDataNotLoadable_Caption", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_CalibDataNotLoadable_Part1 {
            get {
                return ResourceManager.GetString("CreateCalibrationData_CalibDataNotLoadable_Part1", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_CalibDataNotLoadable_Part2 {
            get {
                return ResourceManager.GetString("CreateCalibrationData_CalibDataNotLoadable_Part2", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_CorrectionNotActive {
            get {
                return ResourceManager.GetString("CreateCalibrationData_CorrectionNotActive", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_CorrectionNotActive_Caption {
            get {
                return ResourceManager.GetString("CreateCalibrationData_CorrectionNotActive_Caption", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_CustomFormatFailed {
            get {
                return ResourceManager.GetString("CreateCalibrationData_CustomFormatFailed", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_InputDataNotLoadable {
            get {
                return ResourceManager.GetString("CreateCalibrationData_InputDataNotLoadable", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_OutputIsCurrentCalibration {
            get {
                return ResourceManager.GetString("CreateCalibrationData_OutputIsCurrentCalibration", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_SaveFailed {
            get {
                return ResourceManager.GetString("CreateCalibrationData_SaveFailed", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_SaveFailed_Caption {
            get {
                return ResourceManager.GetString("CreateCalibrationData_SaveFailed_Caption", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_Succeeded {
            get {
                return ResourceManager.GetString("CreateCalibrationData_Succeeded", resourceCulture);
            }
        }
        
        internal static string CreateCalibrationData_Succeeded_Caption {
            get {
                return ResourceManager.GetString("CreateCalibrationData_Succeeded_Caption", resourceCulture);
            }
        }
        
        internal static string CreateSpindleData_Question {
            get {
                return ResourceManager.GetString("CreateSpindleData_Question", resourceCulture);
            }
        }
        
        internal static string CreateSpindleData_Question_Alt {
            get {
                return ResourceManager.GetString("CreateSpindleData_Question_Alt", resourceCulture);
            }
        }
        
        internal static string CreateSpindleData_Question_Caption {
            get {
                return ResourceManager.GetString("CreateSpindleData_Question_Caption", resourceCulture);
            }
        }
        
        internal static string DefaultAdjustedCorrectionFileFormat {
            get {
                return ResourceManager.GetString("DefaultAdjustedCorrectionFileFormat", resourceCulture);
            }
        }
        
        internal static string DefaultCalibrationCheckFileFormat {
            get {
                return ResourceManager.GetString("DefaultCalibrationCheckFileFormat", resourceCulture);
            }
        }
        
        internal static string DefaultCameraCalibrationFileFormat {
            get {
                return ResourceManager.GetString("DefaultCameraCalibrationFileFormat", resourceCulture);
            }
        }
        
        internal static string DefaultDateTimeFormat_Minutes {
            get {
                return ResourceManager.GetString("DefaultDateTimeFormat_Minutes", resourceCulture);
            }
        }
        
        internal static string DefaultLaserOffsetGridFileFormat {
            get {
                return ResourceManager.GetString("DefaultLaserOffsetGridFileFormat", resourceCulture);
            }
        }
        
        internal static string DefaultMeasureCameraOffsetGridFileFormat {
            get {
                return ResourceManager.GetString("DefaultMeasureCameraOffsetGridFileFormat", resourceCulture);
            }
        }
        
        internal static string DefaultPreviousCalibrationFileFormat {
            get {
                return ResourceManager.GetString("DefaultPreviousCalibrationFileFormat", resourceCulture);
            }
        }
        
        internal static string DefaultSpindleXFileFormat {
            get {
                return ResourceManager.GetString("DefaultSpindleXFileFormat", resourceCulture);
            }
        }
        
        internal static string DefaultSpindleYFileFormat {
            get {
                return ResourceManager.GetString("DefaultSpindleYFileFormat", resourceCulture);
            }
        }
        
        internal static string Defocus {
            get {
                return ResourceManager.GetString("Defocus", resourceCulture);
            }
        }
        
        internal static string ERROR_ILLEGAL_TRANSACTIONID {
            get {
                return ResourceManager.GetString("ERROR_ILLEGAL_TRANSACTIONID", resourceCulture);
            }
        }
        
        internal static string Error {
            get {
                return ResourceManager.GetString("Error", resourceCulture);
            }
        }
        
        internal static string FinetuneFileSuffix {
            get {
                return ResourceManager.GetString("FinetuneFileSuffix", resourceCulture);
            }
        }
        
        internal static string H103_SHORTNAME {
            get {
                return ResourceManager.GetString("H103_SHORTNAME", resourceCulture);
            }
        }
        
        internal static string InterpolatedFileSuffix {
            get {
                return ResourceManager.GetString("InterpolatedFileSuffix", resourceCulture);
            }
        }
        
        internal static string MSG_UNKNOWN_ACTION {
            get {
                return ResourceManager.GetString("MSG_UNKNOWN_ACTION", resourceCulture);
            }
        }
        
        internal static string MachineCalibError {
            get {
                return ResourceManager.GetString("MachineCalibError", resourceCulture);
            }
        }
        
        internal static string MachineMoveError {
            get {
                return ResourceManager.GetString("MachineMoveError", resourceCulture);
            }
        }
        
        internal static string Messages {
            get {
                return ResourceManager.GetString("Messages", resourceCulture);
            }
        }
        
        internal static string MillingDepthAdjusterResources {
            get {
                return ResourceManager.GetString("MillingDepthAdjusterResources", resourceCulture);
            }
        }
        
        internal static string Operation_Failed {
            get {
                return ResourceManager.GetString("Operation_Failed", resourceCulture);
            }
        }
        
        internal static string Operation_Failed_Arguments {
            get {
                return ResourceManager.GetString("Operation_Failed_Arguments", resourceCulture);
            }
        }
        
        internal static string PathPrefix_PreviousCalibrationFile {
            get {
                return ResourceManager.GetString("PathPrefix_PreviousCalibrationFile", resourceCulture);
            }
        }
        
        internal static string ProtoLaseSettings {
            get {
                return ResourceManager.GetString("ProtoLaseSettings", resourceCulture);
            }
        }
        
        internal static string ResourceErrorCommon {
            get {
                return ResourceManager.GetString("ResourceErrorCommon", resourceCulture);
            }
        }
        
        internal static string Separator {
            get {
                return ResourceManager.GetString("Separator", resourceCulture);
            }
        }
        
        internal static string SpecialErrorMessageFormatIdentifAndParam {
            get {
                return ResourceManager.GetString("SpecialErrorMessageFormatIdentifAndParam", resourceCulture);
            }
        }
        
        internal static string Speed {
            get {
                return ResourceManager.GetString("Speed", resourceCulture);
            }
        }
        
        internal static string StartMarkPointConfiguration {
            get {
                return ResourceManager.GetString("StartMarkPointConfiguration", resourceCulture);
            }
        }
        
        internal static string TransformationCalculationError {
            get {
                return ResourceManager.GetString("TransformationCalculationError", resourceCulture);
            }
        }
        
        internal static string UnaccessibleCorrectionData {
            get {
                return ResourceManager.GetString("UnaccessibleCorrectionData", resourceCulture);
            }
        }
        
        internal static string UnaccessibleCorrectionDataCaption {
            get {
                return ResourceManager.GetString("UnaccessibleCorrectionDataCaption", resourceCulture);
            }
        }
        
        internal static string ADJUSTMENT {
            get {
                return ResourceManager.GetString("ADJUSTMENT", resourceCulture);
            }
        }
        
        internal static string AuxClamp {
            get {
                return ResourceManager.GetString("AuxClamp", resourceCulture);
            }
        }
        
        internal static string CIDs {
            get {
                return ResourceManager.GetString("CIDs", resourceCulture);
            }
        }
        
        internal static string CommandSpindleWarmUpError {
            get {
                return ResourceManager.GetString("CommandSpindleWarmUpError", resourceCulture);
            }
        }
        
        internal static string CoolingLiquid {
            get {
                return ResourceManager.GetString("CoolingLiquid", resourceCulture);
            }
        }
        
        internal static string DIMENSION_Z {
            get {
                return ResourceManager.GetString("DIMENSION_Z", resourceCulture);
            }
        }
        
        internal static string ERR_TEACH_LFH_ZAXIS_WRONG {
            get {
                return ResourceManager.GetString("ERR_TEACH_LFH_ZAXIS_WRONG", resourceCulture);
            }
        }
        
        internal static string ExchangeOffsetDrillingTool {
            get {
                return ResourceManager.GetString("ExchangeOffsetDrillingTool", resourceCulture);
            }
        }
        
        internal static string ExchangeOffsetToolWithReferenceHole {
            get {
                return ResourceManager.GetString("ExchangeOffsetToolWithReferenceHole", resourceCulture);
            }
        }
        
        internal static string Hmi_INTERPOLATE {
            get {
                return ResourceManager.GetString("Hmi_INTERPOLATE", resourceCulture);
            }
        }
        
        internal static string INF_TEACH_LFH_BEFORESAVE {
            get {
                return ResourceManager.GetString("INF_TEACH_LFH_BEFORESAVE", resourceCulture);
            }
        }
        
        internal static string INF_TEACH_LFH_BEGIN {
            get {
                return ResourceManager.GetString("INF_TEACH_LFH_BEGIN", resourceCulture);
            }
        }
        
        internal static string INF_TEACH_LFH_END {
            get {
                return ResourceManager.GetString("INF_TEACH_LFH_END", resourceCulture);
            }
        }
        
        internal static string INF_TEACH_LFH_INIT {
            get {
                return ResourceManager.GetString("INF_TEACH_LFH_INIT", resourceCulture);
            }
        }
        
        internal static string INF_TEACH_LFH_LASER {
            get {
                return ResourceManager.GetString("INF_TEACH_LFH_LASER", resourceCulture);
            }
        }
        
        internal static string INF_TEACH_LFH_ZAXIS_ANALYZE {
            get {
                return ResourceManager.GetString("INF_TEACH_LFH_ZAXIS_ANALYZE", resourceCulture);
            }
        }
        
        internal static string INF_TEACH_LFH_ZAXIS_MAX {
            get {
                return ResourceManager.GetString("INF_TEACH_LFH_ZAXIS_MAX", resourceCulture);
            }
        }
        
        internal static string INF_TEACH_LFH_ZAXIS_MIN {
            get {
                return ResourceManager.GetString("INF_TEACH_LFH_ZAXIS_MIN", resourceCulture);
            }
        }
        
        internal static string LIFETIME_DATA_ELLIPSIS {
            get {
                return ResourceManager.GetString("LIFETIME_DATA_ELLIPSIS", resourceCulture);
            }
        }
        
        internal static string LifeTimeCounting_FormText {
            get {
                return ResourceManager.GetString("LifeTimeCounting_FormText", resourceCulture);
            }
        }
        
        internal static string LogFileFailureMessage {
            get {
                return ResourceManager.GetString("LogFileFailureMessage", resourceCulture);
            }
        }
        
        internal static string MACHINE_SETUP_ELLIPSIS {
            get {
                return ResourceManager.GetString("MACHINE_SETUP_ELLIPSIS", resourceCulture);
            }
        }
        
        internal static string MILLING_WIDTH_ADJUSTER_ELLIPSIS {
            get {
                return ResourceManager.GetString("MILLING_WIDTH_ADJUSTER_ELLIPSIS", resourceCulture);
            }
        }
        
        internal static string MSR_DATA_LOGGER {
            get {
                return ResourceManager.GetString("MSR_DATA_LOGGER", resourceCulture);
            }
        }
        
        internal static string DEBUG_CONSOLE_ELLIPSIS {
            get {
                return ResourceManager.GetString("DEBUG_CONSOLE_ELLIPSIS", resourceCulture);
            }
        }
        
        internal static string LASER_CONFIGURATION_ELLIPSIS {
            get {
                return ResourceManager.GetString("LASER_CONFIGURATION_ELLIPSIS", resourceCulture);
            }
        }
        
        internal static string MachineDynDimensions {
            get {
                return ResourceManager.GetString("MachineDynDimensions", resourceCulture);
            }
        }
        
        internal static string NormClamp {
            get {
                return ResourceManager.GetString("NormClamp", resourceCulture);
            }
        }
        
        internal static string OPERATION {
            get {
                return ResourceManager.GetString("OPERATION", resourceCulture);
            }
        }
        
        internal static string OfSensorZ {
            get {
                return ResourceManager.GetString("OfSensorZ", resourceCulture);
            }
        }
        
        internal static string OfTheDrillingToolCriticalOverlap {
            get {
                return ResourceManager.GetString("OfTheDrillingToolCriticalOverlap", resourceCulture);
            }
        }
        
        internal static string OfTheRefToolCriticalOverlap {
            get {
                return ResourceManager.GetString("OfTheRefToolCriticalOverlap", resourceCulture);
            }
        }
        
        internal static string OpticalDepthSensor {
            get {
                return ResourceManager.GetString("OpticalDepthSensor", resourceCulture);
            }
        }
        
        internal static string OpticalRetroWindow {
            get {
                return ResourceManager.GetString("OpticalRetroWindow", resourceCulture);
            }
        }
        
        internal static string Pritalio {
            get {
                return ResourceManager.GetString("Pritalio", resourceCulture);
            }
        }
        
        internal static string PritalioController_HARDWARE_START {
            get {
                return ResourceManager.GetString("PritalioController_HARDWARE_START", resourceCulture);
            }
        }
        
        internal static string PritalioController_WAKEUP_NO_CONNECTION {
            get {
                return ResourceManager.GetString("PritalioController_WAKEUP_NO_CONNECTION", resourceCulture);
            }
        }
        
        internal static string RegistrationAdjustment {
            get {
                return ResourceManager.GetString("RegistrationAdjustment", resourceCulture);
            }
        }
        
        internal static string RetriesForClampOperations {
            get {
                return ResourceManager.GetString("RetriesForClampOperations", resourceCulture);
            }
        }
        
        internal static string SETTINGS_ELLIPSIS {
            get {
                return ResourceManager.GetString("SETTINGS_ELLIPSIS", resourceCulture);
            }
        }
        
        internal static string TITLE_GENERAL {
            get {
                return ResourceManager.GetString("TITLE_GENERAL", resourceCulture);
            }
        }
        
        internal static string TOOL_CHANGE_ELLIPSIS {
            get {
                return ResourceManager.GetString("TOOL_CHANGE_ELLIPSIS", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerTeachZPritalio70Headline {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerTeachZPritalio70Headline", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerTeachZPritalio70Infotext {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerTeachZPritalio70Infotext", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerTeachZPritalioHeadline {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerTeachZPritalioHeadline", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerTeachZPritalioInfotext {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerTeachZPritalioInfotext", resourceCulture);
            }
        }
        
        internal static string ToolDepthSensor {
            get {
                return ResourceManager.GetString("ToolDepthSensor", resourceCulture);
            }
        }
        
        internal static string ToolMagazine {
            get {
                return ResourceManager.GetString("ToolMagazine", resourceCulture);
            }
        }
        
        internal static string ToolMagazineOutwardMovement_mm {
            get {
                return ResourceManager.GetString("ToolMagazineOutwardMovement_mm", resourceCulture);
            }
        }
        
        internal static string ToolSelection_DRIVE_TO_POSITION {
            get {
                return ResourceManager.GetString("ToolSelection_DRIVE_TO_POSITION", resourceCulture);
            }
        }
        
        internal static string ToolSelection_SET_POSITION_AS_CURRENT {
            get {
                return ResourceManager.GetString("ToolSelection_SET_POSITION_AS_CURRENT", resourceCulture);
            }
        }
        
        internal static string Tools2 {
            get {
                return ResourceManager.GetString("Tools2", resourceCulture);
            }
        }
        
        internal static string WithCamera {
            get {
                return ResourceManager.GetString("WithCamera", resourceCulture);
            }
        }
        
        internal static string WithPartslControl {
            get {
                return ResourceManager.GetString("WithPartslControl", resourceCulture);
            }
        }
        
        internal static string in0EZHIWK4 {
            get {
                return ResourceManager.GetString("in0EZHIWK4", resourceCulture);
            }
        }
        
        internal static string strPritalioS42 {
            get {
                return ResourceManager.GetString("strPritalioS42", resourceCulture);
            }
        }
        
        internal static string strPritalioS4ExtensionBoard {
            get {
                return ResourceManager.GetString("strPritalioS4ExtensionBoard", resourceCulture);
            }
        }
        
        internal static string Header_WriteToMachine {
            get {
                return ResourceManager.GetString("Header_WriteToMachine", resourceCulture);
            }
        }
        
        internal static string Message_MachineParameters_WriteToFlash_Success {
            get {
                return ResourceManager.GetString("Message_MachineParameters_WriteToFlash_Success", resourceCulture);
            }
        }
        
        internal static string Message_WriteToMachine_UserQuestion {
            get {
                return ResourceManager.GetString("Message_WriteToMachine_UserQuestion", resourceCulture);
            }
        }
        
        internal static string T_CLEANING_TOOL_NEEDED {
            get {
                return ResourceManager.GetString("T_CLEANING_TOOL_NEEDED", resourceCulture);
            }
        }
        
        internal static string T_INSERT_PE_SYSTEM {
            get {
                return ResourceManager.GetString("T_INSERT_PE_SYSTEM", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_1st_IS_OUT_OF_RANGE {
            get {
                return ResourceManager.GetString("T_REF_HOLES_1st_IS_OUT_OF_RANGE", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_2nd_IS_OUT_OF_RANGE {
            get {
                return ResourceManager.GetString("T_REF_HOLES_2nd_IS_OUT_OF_RANGE", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_ERROR_1st {
            get {
                return ResourceManager.GetString("T_REF_HOLES_ERROR_1st", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_ERROR_2nd {
            get {
                return ResourceManager.GetString("T_REF_HOLES_ERROR_2nd", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_ERROR_MESSAGE {
            get {
                return ResourceManager.GetString("T_REF_HOLES_ERROR_MESSAGE", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_OP {
            get {
                return ResourceManager.GetString("T_REF_HOLES_OP", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_REMOVE_MATERIAL_UNDERLAY {
            get {
                return ResourceManager.GetString("T_REF_HOLES_REMOVE_MATERIAL_UNDERLAY", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_REMOVE_MDL {
            get {
                return ResourceManager.GetString("T_REF_HOLES_REMOVE_MDL", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_REMOVE_UNDERLAY_NOSTRIP {
            get {
                return ResourceManager.GetString("T_REF_HOLES_REMOVE_UNDERLAY_NOSTRIP", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_TOOL_PICKUP_ERROR {
            get {
                return ResourceManager.GetString("T_REF_HOLES_TOOL_PICKUP_ERROR", resourceCulture);
            }
        }
        
        internal static string T_REF_HOLES_WRONG_TOOL {
            get {
                return ResourceManager.GetString("T_REF_HOLES_WRONG_TOOL", resourceCulture);
            }
        }
        
        internal static string ERROR_CAPTION_NEEDADJUSTMENT {
            get {
                return ResourceManager.GetString("ERROR_CAPTION_NEEDADJUSTMENT", resourceCulture);
            }
        }
        
        internal static string ERROR_LAST_CALIBRATION_DRILLING_CANCELLED {
            get {
                return ResourceManager.GetString("ERROR_LAST_CALIBRATION_DRILLING_CANCELLED", resourceCulture);
            }
        }
        
        internal static string ERROR_NEEDADJUSTMENT {
            get {
                return ResourceManager.GetString("ERROR_NEEDADJUSTMENT", resourceCulture);
            }
        }
        
        internal static string LABEL_ATTENTION {
            get {
                return ResourceManager.GetString("LABEL_ATTENTION", resourceCulture);
            }
        }
        
        internal static string LABEL_CIRCLE_TEST {
            get {
                return ResourceManager.GetString("LABEL_CIRCLE_TEST", resourceCulture);
            }
        }
        
        internal static string LABEL_CORRECTION {
            get {
                return ResourceManager.GetString("LABEL_CORRECTION", resourceCulture);
            }
        }
        
        internal static string LABEL_ERROR {
            get {
                return ResourceManager.GetString("LABEL_ERROR", resourceCulture);
            }
        }
        
        internal static string LCKM_OFFSET_CAUSE_CALIBRATION_MSG {
            get {
                return ResourceManager.GetString("LCKM_OFFSET_CAUSE_CALIBRATION_MSG", resourceCulture);
            }
        }
        
        internal static string MESSAGE_DEVICE_NOT_READY_TOOL_EXCHANGE {
            get {
                return ResourceManager.GetString("MESSAGE_DEVICE_NOT_READY_TOOL_EXCHANGE", resourceCulture);
            }
        }
        
        internal static string MESSAGE_NOT_POSSIBLE_TO_CREATE_ADJUSTED_CORRECTION_WHEN_USING_CORRECTION_WITH_MIRRORING {
            get {
                return ResourceManager.GetString("MESSAGE_NOT_POSSIBLE_TO_CREATE_ADJUSTED_CORRECTION_WHEN_USING_CORRECTION_WITH_MIRRORING", resourceCulture);
            }
        }
        
        internal static string MESSAGE_REFERENCE_HOLE_DRILLING_PART1 {
            get {
                return ResourceManager.GetString("MESSAGE_REFERENCE_HOLE_DRILLING_PART1", resourceCulture);
            }
        }
        
        internal static string MESSAGE_REFERENCE_HOLE_DRILLING_PART2 {
            get {
                return ResourceManager.GetString("MESSAGE_REFERENCE_HOLE_DRILLING_PART2", resourceCulture);
            }
        }
        
        internal static string MESSAGE_REFERENCE_HOLE_DRILLING_PART3 {
            get {
                return ResourceManager.GetString("MESSAGE_REFERENCE_HOLE_DRILLING_PART3", resourceCulture);
            }
        }
        
        internal static string MESSAGE_START_CIRCLE_TEST_MEASUREMENT {
            get {
                return ResourceManager.GetString("MESSAGE_START_CIRCLE_TEST_MEASUREMENT", resourceCulture);
            }
        }
        
        internal static string TEXT_PRITALIO_FRENCH_DEU {
            get {
                return ResourceManager.GetString("TEXT_PRITALIO_FRENCH_DEU", resourceCulture);
            }
        }
        
        internal static string g_strResSequencing2DNoPositionForHoleMeasurementSetBySystem {
            get {
                return ResourceManager.GetString("g_strResSequencing2DNoPositionForHoleMeasurementSetBySystem", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DHasFSFailed {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DHasFSFailed", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DHasFSSuccess {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DHasFSSuccess", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DInvalidSettingSetByTMC {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DInvalidSettingSetByTMC", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetBeamviewTryOnTable {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetBeamviewTryOnTable", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetPenUp {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetPenUp", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetPenUpFailed {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetPenUpFailed", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetPenUpSuccess {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetPenUpSuccess", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetPortForClampError {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetPortForClampError", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetPortForDoorControl {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetPortForDoorControl", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetPortForReferenceControl {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetPortForReferenceControl", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetSoftFrameFailed {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetSoftFrameFailed", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetSoftFrameSuccess {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetSoftFrameSuccess", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetSubstrate {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetSubstrate", resourceCulture);
            }
        }
        
        internal static string g_strResSequencingMach2DSetWorkingPartByOperator {
            get {
                return ResourceManager.GetString("g_strResSequencingMach2DSetWorkingPartByOperator", resourceCulture);
            }
        }
        
        internal static string ErrorPowerHead {
            get {
                return ResourceManager.GetString("ErrorPowerHead", resourceCulture);
            }
        }
        
        internal static string PowerOnSystem {
            get {
                return ResourceManager.GetString("PowerOnSystem", resourceCulture);
            }
        }
        
        internal static string msgCompleteInitSteps_part1 {
            get {
                return ResourceManager.GetString("msgCompleteInitSteps_part1", resourceCulture);
            }
        }
        
        internal static string msgCompleteInitSteps_part2 {
            get {
                return ResourceManager.GetString("msgCompleteInitSteps_part2", resourceCulture);
            }
        }
        
        internal static string msgCompleteInitSteps_title {
            get {
                return ResourceManager.GetString("msgCompleteInitSteps_title", resourceCulture);
            }
        }
        
        internal static string COMMAND_GIVE_START_STATE {
            get {
                return ResourceManager.GetString("COMMAND_GIVE_START_STATE", resourceCulture);
            }
        }
        
        internal static string E33MachineType {
            get {
                return ResourceManager.GetString("E33MachineType", resourceCulture);
            }
        }
        
        internal static string SHORT_NAME_PW104 {
            get {
                return ResourceManager.GetString("SHORT_NAME_PW104", resourceCulture);
            }
        }
        
        internal static string CommunicationError_InvalidValue {
            get {
                return ResourceManager.GetString("CommunicationError_InvalidValue", resourceCulture);
            }
        }
        
        internal static string strtL000033 {
            get {
                return ResourceManager.GetString("strtL000033", resourceCulture);
            }
        }
        
        internal static string strtM000091 {
            get {
                return ResourceManager.GetString("strtM000091", resourceCulture);
            }
        }
        
        internal static string TXT_MACHINE_SETTINGS_CHANGED {
            get {
                return ResourceManager.GetString("TXT_MACHINE_SETTINGS_CHANGED", resourceCulture);
            }
        }
        
        internal static string COMMPORT {
            get {
                return ResourceManager.GetString("COMMPORT", resourceCulture);
            }
        }
        
        internal static string INTERFACE {
            get {
                return ResourceManager.GetString("INTERFACE", resourceCulture);
            }
        }
        
        internal static string INTERFACEFLAG1 {
            get {
                return ResourceManager.GetString("INTERFACEFLAG1", resourceCulture);
            }
        }
        
        internal static string INTERFACEFLAG2 {
            get {
                return ResourceManager.GetString("INTERFACEFLAG2", resourceCulture);
            }
        }
        
        internal static string INTERFACEMODE {
            get {
                return ResourceManager.GetString("INTERFACEMODE", resourceCulture);
            }
        }
        
        internal static string INTERFACEMODE_VALUE {
            get {
                return ResourceManager.GetString("INTERFACEMODE_VALUE", resourceCulture);
            }
        }
        
        internal static string INTERFACERELOADTIMEOUT {
            get {
                return ResourceManager.GetString("INTERFACERELOADTIMEOUT", resourceCulture);
            }
        }
        
        internal static string INTERFACETIMEOUT {
            get {
                return ResourceManager.GetString("INTERFACETIMEOUT", resourceCulture);
            }
        }
        
        internal static string INTERFACETYPE {
            get {
                return ResourceManager.GetString("INTERFACETYPE", resourceCulture);
            }
        }
        
        internal static string INTERFACETYPE_VALUE_SERIAL {
            get {
                return ResourceManager.GetString("INTERFACETYPE_VALUE_SERIAL", resourceCulture);
            }
        }
        
        internal static string INTERFACETYPE_VALUE_USB {
            get {
                return ResourceManager.GetString("INTERFACETYPE_VALUE_USB", resourceCulture);
            }
        }
        
        internal static string INTERFACETYPE_VALUE_VIRTUAL {
            get {
                return ResourceManager.GetString("INTERFACETYPE_VALUE_VIRTUAL", resourceCulture);
            }
        }
        
        internal static string MULTIMACHINE {
            get {
                return ResourceManager.GetString("MULTIMACHINE", resourceCulture);
            }
        }
        
        internal static string SYSTEMTYPE {
            get {
                return ResourceManager.GetString("SYSTEMTYPE", resourceCulture);
            }
        }
        
        internal static string SYSTEMTYPEID {
            get {
                return ResourceManager.GetString("SYSTEMTYPEID", resourceCulture);
            }
        }
        
        internal static string cFirmwareVersionMinZSpeedChange {
            get {
                return ResourceManager.GetString("cFirmwareVersionMinZSpeedChange", resourceCulture);
            }
        }
        
        internal static string Rotation {
            get {
                return ResourceManager.GetString("Rotation", resourceCulture);
            }
        }
        
        internal static string MovedZAsFarAsQuickstop {
            get {
                return ResourceManager.GetString("MovedZAsFarAsQuickstop", resourceCulture);
            }
        }
        
        internal static string LOGTEXT_EXCEPTION_INNER {
            get {
                return ResourceManager.GetString("LOGTEXT_EXCEPTION_INNER", resourceCulture);
            }
        }
        
        internal static string LOGTEXT_EXCEPTION_ON_LOADING_PREFERENCE_CONTROLLER_SETTINGS {
            get {
                return ResourceManager.GetString("LOGTEXT_EXCEPTION_ON_LOADING_PREFERENCE_CONTROLLER_SETTINGS", resourceCulture);
            }
        }
        
        internal static string LOGTEXT_EXCEPTION_ON_LOADING_SETTINGS {
            get {
                return ResourceManager.GetString("LOGTEXT_EXCEPTION_ON_LOADING_SETTINGS", resourceCulture);
            }
        }
        
        internal static string QUESTION_INITIALIZE_CONFIGURATION {
            get {
                return ResourceManager.GetString("QUESTION_INITIALIZE_CONFIGURATION", resourceCulture);
            }
        }
        
        internal static string Pos_X_Limit_Reached {
            get {
                return ResourceManager.GetString("Pos_X_Limit_Reached", resourceCulture);
            }
        }
        
        internal static string Pos_Y_Limit_Reached {
            get {
                return ResourceManager.GetString("Pos_Y_Limit_Reached", resourceCulture);
            }
        }
        
        internal static string Pos_Z1_Limit_Reached {
            get {
                return ResourceManager.GetString("Pos_Z1_Limit_Reached", resourceCulture);
            }
        }
        
        internal static string Pos_Z2_Limit_Reached {
            get {
                return ResourceManager.GetString("Pos_Z2_Limit_Reached", resourceCulture);
            }
        }
        
        internal static string FastStop {
            get {
                return ResourceManager.GetString("FastStop", resourceCulture);
            }
        }
        internal static string ToolChangeRequestMessageText {
            get {
                return ResourceManager.GetString("ToolChangeRequestMessageText", resourceCulture);
            }
        }
        
        internal static string ToolChangeRequestTitle {
            get {
                return ResourceManager.GetString("ToolChangeRequestTitle", resourceCulture);
            }
        }
        
        internal static string LightSourceSwitchOffFailedText {
            get {
                return ResourceManager.GetString("LightSourceSwitchOffFailedText", resourceCulture);
            }
        }
        
        internal static string NO_BOARD_OUTLINE_MESSAGE {
            get {
                return ResourceManager.GetString("NO_BOARD_OUTLINE_MESSAGE", resourceCulture);
            }
        }
        
        internal static string OUTPUT_HINT_EJECT_TOOLBOX_TITLE {
            get {
                return ResourceManager.GetString("OUTPUT_HINT_EJECT_TOOLBOX_TITLE", resourceCulture);
            }
        }
        
        internal static string ERR_CANT_START_TOOLBOX_PROCESSING {
            get {
                return ResourceManager.GetString("ERR_CANT_START_TOOLBOX_PROCESSING", resourceCulture);
            }
        }
        
        internal static string SCANNER_IRRELEVANT {
            get {
                return ResourceManager.GetString("SCANNER_IRRELEVANT", resourceCulture);
            }
        }
        
        internal static string SCANNER_IRRELEVANT_TITLE {
            get {
                return ResourceManager.GetString("SCANNER_IRRELEVANT_TITLE", resourceCulture);
            }
        }
        
        internal static string EXHAUST_NOT_RUNNING_START_WITHOUT_MONITORING {
            get {
                return ResourceManager.GetString("EXHAUST_NOT_RUNNING_START_WITHOUT_MONITORING", resourceCulture);
            }
        }
        
        internal static string CircleBasedMeasurements_FileName {
            get {
                return ResourceManager.GetString("CircleBasedMeasurements_FileName", resourceCulture);
            }
        }
        
        internal static string CalibrationText {
            get {
                return ResourceManager.GetString("CalibrationText", resourceCulture);
            }
        }
        
        internal static string TestMeasure_XSpindleFileName {
            get {
                return ResourceManager.GetString("TestMeasure_XSpindleFileName", resourceCulture);
            }
        }
        
        internal static string SpindleXMeasurementsFolder {
            get {
                return ResourceManager.GetString("SpindleXMeasurementsFolder", resourceCulture);
            }
        }
        
        internal static string TestMeasure_YSpindleFileName {
            get {
                return ResourceManager.GetString("TestMeasure_YSpindleFileName", resourceCulture);
            }
        }
        
        internal static string SpindleYMeasurementsFolder {
            get {
                return ResourceManager.GetString("SpindleYMeasurementsFolder", resourceCulture);
            }
        }
        
        internal static string CameraOffsetMeasurementsFolder {
            get {
                return ResourceManager.GetString("CameraOffsetMeasurementsFolder", resourceCulture);
            }
        }
        
        internal static string MeasurementsFolder {
            get {
                return ResourceManager.GetString("MeasurementsFolder", resourceCulture);
            }
        }
        
        internal static string LogFileDateFormat {
            get {
                return ResourceManager.GetString("LogFileDateFormat", resourceCulture);
            }
        }
        
        internal static string LogFileNameFormat {
            get {
                return ResourceManager.GetString("LogFileNameFormat", resourceCulture);
            }
        }
        
        internal static string U9001_0401_ERROR_IN_R0_T0_MIRRORING_STATE {
            get {
                return ResourceManager.GetString("U9001_0401_ERROR_IN_R0_T0_MIRRORING_STATE", resourceCulture);
            }
        }
        
        internal static string ERROR_SAVE_CALIBRATION_CONFIG_MESSAGE {
            get {
                return ResourceManager.GetString("ERROR_SAVE_CALIBRATION_CONFIG_MESSAGE", resourceCulture);
            }
        }
        
        internal static string ERROR_LOAD_CALIBRATION_CONFIG_MESSAGE {
            get {
                return ResourceManager.GetString("ERROR_LOAD_CALIBRATION_CONFIG_MESSAGE", resourceCulture);
            }
        }
        
        internal static string CTRL_STOP_SCENARIO {
            get {
                return ResourceManager.GetString("CTRL_STOP_SCENARIO", resourceCulture);
            }
        }
        
        internal static string CTRL_START_SCENARIO {
            get {
                return ResourceManager.GetString("CTRL_START_SCENARIO", resourceCulture);
            }
        }
        
        internal static string AngleCheckInformation {
            get {
                return ResourceManager.GetString("AngleCheckInformation", resourceCulture);
            }
        }
        
        internal static string AngleCheckInformationFailed {
            get {
                return ResourceManager.GetString("AngleCheckInformationFailed", resourceCulture);
            }
        }
        
        internal static string AngleCheckInformationFailed_search {
            get {
                return ResourceManager.GetString("AngleCheckInformationFailed_search", resourceCulture);
            }
        }
        
        internal static string AngleCheckInformation_distance_angle {
            get {
                return ResourceManager.GetString("AngleCheckInformation_distance_angle", resourceCulture);
            }
        }
        
        internal static string AngleCheckInformation_distance_angle_big {
            get {
                return ResourceManager.GetString("AngleCheckInformation_distance_angle_big", resourceCulture);
            }
        }
        
        internal static string AngleCheckInformation_distance_angle_big_title {
            get {
                return ResourceManager.GetString("AngleCheckInformation_distance_angle_big_title", resourceCulture);
            }
        }
        
        internal static string AngleCheckInformation_distance_angle_title {
            get {
                return ResourceManager.GetString("AngleCheckInformation_distance_angle_title", resourceCulture);
            }
        }
        
        internal static string AngleCheckInformation_title {
            get {
                return ResourceManager.GetString("AngleCheckInformation_title", resourceCulture);
            }
        }
        
        internal static string CalibrateCameraSetUpStepHeaderZ {
            get {
                return ResourceManager.GetString("CalibrateCameraSetUpStepHeaderZ", resourceCulture);
            }
        }
        
        internal static string CalibrateCameraSettingsQuestionMessageZ {
            get {
                return ResourceManager.GetString("CalibrateCameraSettingsQuestionMessageZ", resourceCulture);
            }
        }
        
        internal static string LASER_HEAD_DISTANCE_TEACH_INFORMATION {
            get {
                return ResourceManager.GetString("LASER_HEAD_DISTANCE_TEACH_INFORMATION", resourceCulture);
            }
        }
        
        internal static string LblCameraTeachAutoFocusDone {
            get {
                return ResourceManager.GetString("LblCameraTeachAutoFocusDone", resourceCulture);
            }
        }
        
        internal static string LblCameraTeachAutoFocusFailed {
            get {
                return ResourceManager.GetString("LblCameraTeachAutoFocusFailed", resourceCulture);
            }
        }
        
        internal static string LblCameraTeachAutoFocusFailedStatus {
            get {
                return ResourceManager.GetString("LblCameraTeachAutoFocusFailedStatus", resourceCulture);
            }
        }
        
        internal static string LblCameraTeachMoveCameraToTop {
            get {
                return ResourceManager.GetString("LblCameraTeachMoveCameraToTop", resourceCulture);
            }
        }
        
        internal static string LblCameraTeachUnknownMeasureStep {
            get {
                return ResourceManager.GetString("LblCameraTeachUnknownMeasureStep", resourceCulture);
            }
        }
        
        internal static string LblCameraTeachValueChanged {
            get {
                return ResourceManager.GetString("LblCameraTeachValueChanged", resourceCulture);
            }
        }
        
        internal static string LblCameraTeachValueChangedMessage {
            get {
                return ResourceManager.GetString("LblCameraTeachValueChangedMessage", resourceCulture);
            }
        }
        
        internal static string MsgDrillAreaExcided {
            get {
                return ResourceManager.GetString("MsgDrillAreaExcided", resourceCulture);
            }
        }
        
        internal static string MsgDrillAreaExcided_title {
            get {
                return ResourceManager.GetString("MsgDrillAreaExcided_title", resourceCulture);
            }
        }
        
        internal static string MsgHeadPositionFailed {
            get {
                return ResourceManager.GetString("MsgHeadPositionFailed", resourceCulture);
            }
        }
        
        internal static string MsgHeadPositionFailed_title {
            get {
                return ResourceManager.GetString("MsgHeadPositionFailed_title", resourceCulture);
            }
        }
        
        internal static string MsgOffsetAccepted {
            get {
                return ResourceManager.GetString("MsgOffsetAccepted", resourceCulture);
            }
        }
        
        internal static string MsgOffsetAccepted_value {
            get {
                return ResourceManager.GetString("MsgOffsetAccepted_value", resourceCulture);
            }
        }
        
        internal static string Msg_AngleCheckDrillingFailed {
            get {
                return ResourceManager.GetString("Msg_AngleCheckDrillingFailed", resourceCulture);
            }
        }
        
        internal static string TEACH_SAVE_NEW_FILE_NAME_STRING {
            get {
                return ResourceManager.GetString("TEACH_SAVE_NEW_FILE_NAME_STRING", resourceCulture);
            }
        }
        
        internal static string TEACH_WIZARD_CAMERA_SETTINGS__DATA {
            get {
                return ResourceManager.GetString("TEACH_WIZARD_CAMERA_SETTINGS__DATA", resourceCulture);
            }
        }
        
        internal static string TEACH_WIZARD_CAMERA_SETTINGS__OFFSET_FOUND {
            get {
                return ResourceManager.GetString("TEACH_WIZARD_CAMERA_SETTINGS__OFFSET_FOUND", resourceCulture);
            }
        }
        
        internal static string TEACH_WIZARD_CAMERA_SETTINGS__OFFSET_TO_DANGLING_POINT {
            get {
                return ResourceManager.GetString("TEACH_WIZARD_CAMERA_SETTINGS__OFFSET_TO_DANGLING_POINT", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerCloseCoverHeadline {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerCloseCoverHeadline", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerCloseCoverInfotext {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerCloseCoverInfotext", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerInvalidPositionError {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerInvalidPositionError", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerTeachEndHeadline {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerTeachEndHeadline", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerTeachEndInfotext {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerTeachEndInfotext", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerTeachEndPritalio70Headline {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerTeachEndPritalio70Headline", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsControllerTeachEndPritalio70Infotext {
            get {
                return ResourceManager.GetString("TeachCameraSettingsControllerTeachEndPritalio70Infotext", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsTeachZOffsetManualHeadlineText {
            get {
                return ResourceManager.GetString("TeachCameraSettingsTeachZOffsetManualHeadlineText", resourceCulture);
            }
        }
        
        internal static string TeachCameraSettingsTeachZOffsetManualInfoText {
            get {
                return ResourceManager.GetString("TeachCameraSettingsTeachZOffsetManualInfoText", resourceCulture);
            }
        }
        
        internal static string Head_ActivateHead {
            get {
                return ResourceManager.GetString("Head_ActivateHead", resourceCulture);
            }
        }
        
        internal static string LASER_ON_1 {
            get {
                return ResourceManager.GetString("LASER_ON_1", resourceCulture);
            }
        }
        
        internal static string LASER_TEMPERATURE_SETPOINT_INTERPOLATION_EXCEPTION {
            get {
                return ResourceManager.GetString("LASER_TEMPERATURE_SETPOINT_INTERPOLATION_EXCEPTION", resourceCulture);
            }
        }
        
        internal static string Title_AngleCheckDrillingFailed {
            get {
                return ResourceManager.GetString("Title_AngleCheckDrillingFailed", resourceCulture);
            }
        }
        
        internal static string MSG_MOVE_TO_DRILL_FIRST_AREA {
            get {
                return ResourceManager.GetString("MSG_MOVE_TO_DRILL_FIRST_AREA", resourceCulture);
            }
        }
        
        internal static string MSG_MOVE_TO_DISPENSE_FIRST {
            get {
                return ResourceManager.GetString("MSG_MOVE_TO_DISPENSE_FIRST", resourceCulture);
            }
        }
    }
}
