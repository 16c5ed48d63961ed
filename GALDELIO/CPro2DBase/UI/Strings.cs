using System.Resources;

namespace GALDELIO.CPro2DBase.UI
{
    /// <summary>Texts of this layer, read from Strings.resx.</summary>
    internal static class Strings
    {
        private static ResourceManager ourResourceManager;

        internal static ResourceManager ResourceManager
        {
            get { return ourResourceManager ?? (ourResourceManager = new ResourceManager("GALDELIO.CPro2DBase.UI.Strings", typeof(Strings).Assembly)); }
        }

        internal static string Back { get { return ResourceManager.GetString("Back"); } }
        internal static string Controls_ControlExportConfigPanel_FormatWarning { get { return ResourceManager.GetString("Controls_ControlExportConfigPanel_FormatWarning"); } }
        internal static string Controls_ControlExportConfigPanel_Layer { get { return ResourceManager.GetString("Controls_ControlExportConfigPanel_Layer"); } }
        internal static string Controls_ControlExportConfigPanel_Phase { get { return ResourceManager.GetString("Controls_ControlExportConfigPanel_Phase"); } }
        internal static string Controls_ControlExportConfigPanel_Selection { get { return ResourceManager.GetString("Controls_ControlExportConfigPanel_Selection"); } }
        internal static string Controls_ControlExportConfigPanel_SourceWarning { get { return ResourceManager.GetString("Controls_ControlExportConfigPanel_SourceWarning"); } }
        internal static string FMT { get { return ResourceManager.GetString("FMT"); } }
        internal static string FMT_3D { get { return ResourceManager.GetString("FMT_3D"); } }
        internal static string FMT_CIRCUITPRO { get { return ResourceManager.GetString("FMT_CIRCUITPRO"); } }
        internal static string FMT_EXCELLON { get { return ResourceManager.GetString("FMT_EXCELLON"); } }
        internal static string FMT_GERBER { get { return ResourceManager.GetString("FMT_GERBER"); } }
        internal static string FMT_GERBER_X2 { get { return ResourceManager.GetString("FMT_GERBER_X2"); } }
        internal static string FMT_ODB { get { return ResourceManager.GetString("FMT_ODB"); } }
        internal static string FOLDER_NOT_CREATED { get { return ResourceManager.GetString("FOLDER_NOT_CREATED"); } }
        internal static string IdAmbtableFileNotAvailable { get { return ResourceManager.GetString("IdAmbtableFileNotAvailable"); } }
        internal static string IdApertureListNotRemoved { get { return ResourceManager.GetString("IdApertureListNotRemoved"); } }
        internal static string IdApertureListPartlyRemoved { get { return ResourceManager.GetString("IdApertureListPartlyRemoved"); } }
        internal static string IdAperturesNotRemoved { get { return ResourceManager.GetString("IdAperturesNotRemoved"); } }
        internal static string IdCopyToDocumentNewName { get { return ResourceManager.GetString("IdCopyToDocumentNewName"); } }
        internal static string IdCopyToLibraryNewName { get { return ResourceManager.GetString("IdCopyToLibraryNewName"); } }
        internal static string IdCouldNotOpenFile { get { return ResourceManager.GetString("IdCouldNotOpenFile"); } }
        internal static string IdCouldNotSaveToLibraryFile { get { return ResourceManager.GetString("IdCouldNotSaveToLibraryFile"); } }
        internal static string IdNoLibraryFileName { get { return ResourceManager.GetString("IdNoLibraryFileName"); } }
        internal static string IdNotAssigned { get { return ResourceManager.GetString("IdNotAssigned"); } }
        internal static string IdTraceStackParam { get { return ResourceManager.GetString("IdTraceStackParam"); } }
        internal static string OperationMillAndVisualize { get { return ResourceManager.GetString("OperationMillAndVisualize"); } }
        internal static string CannotImportFromTPG { get { return ResourceManager.GetString("CannotImportFromTPG"); } }
        internal static string FileNotImportableWarning { get { return ResourceManager.GetString("FileNotImportableWarning"); } }
        internal static string Loading3 { get { return ResourceManager.GetString("Loading3"); } }
        internal static string NotAllToolsAreEditableWarning { get { return ResourceManager.GetString("NotAllToolsAreEditableWarning"); } }
        internal static string ToolInfo { get { return ResourceManager.GetString("ToolInfo"); } }
            internal static string extProFile { get { return ResourceManager.GetString("extProFile"); } }
        internal static string extPCBFile { get { return ResourceManager.GetString("extPCBFile"); } }
        internal static string extTemplate { get { return ResourceManager.GetString("extTemplate"); } }
        internal static string extProperty { get { return ResourceManager.GetString("extProperty"); } }
        internal static string extText { get { return ResourceManager.GetString("extText"); } }
        internal static string extPNL { get { return ResourceManager.GetString("extPNL"); } }
        internal static string extApertureList { get { return ResourceManager.GetString("extApertureList"); } }
        internal static string extDeviceCL { get { return ResourceManager.GetString("extDeviceCL"); } }
        internal static string extExcellon { get { return ResourceManager.GetString("extExcellon"); } }
        internal static string extStepRepeat { get { return ResourceManager.GetString("extStepRepeat"); } }
        internal static string extAltiumGerber { get { return ResourceManager.GetString("extAltiumGerber"); } }
        internal static string extPCBDoc { get { return ResourceManager.GetString("extPCBDoc"); } }
        internal static string extAltiumIL { get { return ResourceManager.GetString("extAltiumIL"); } }
            internal static string OutOfMemory { get { return ResourceManager.GetString("OutOfMemory"); } }
        internal static string FailedImportingPicture { get { return ResourceManager.GetString("FailedImportingPicture"); } }
        internal static string PreviewImportDuration { get { return ResourceManager.GetString("PreviewImportDuration"); } }
        internal static string sMessageOP_BoardNotFound { get { return ResourceManager.GetString("sMessageOP_BoardNotFound"); } }
        internal static string sMessageOP_NoPrimaryTool { get { return ResourceManager.GetString("sMessageOP_NoPrimaryTool"); } }
        internal static string sMessageOP_INVALID_TOOL { get { return ResourceManager.GetString("sMessageOP_INVALID_TOOL"); } }
        internal static string tbMessageOP_NoSourceObject { get { return ResourceManager.GetString("tbMessageOP_NoSourceObject"); } }
        internal static string sWarningOP_WrongRuboutLayer { get { return ResourceManager.GetString("sWarningOP_WrongRuboutLayer"); } }
        internal static string sMessageOP_NoIsolationTool { get { return ResourceManager.GetString("sMessageOP_NoIsolationTool"); } }
        internal static string sMessageOP_ToolTooWide { get { return ResourceManager.GetString("sMessageOP_ToolTooWide"); } }
        internal static string sMessageOP_InsulationFailed { get { return ResourceManager.GetString("sMessageOP_InsulationFailed"); } }
        internal static string sLogOP_InsulationException { get { return ResourceManager.GetString("sLogOP_InsulationException"); } }
        internal static string sWarningOP_ZeroWidthObjects { get { return ResourceManager.GetString("sWarningOP_ZeroWidthObjects"); } }
    }
}
