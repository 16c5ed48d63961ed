namespace GALDELIO.Core.UI;

internal enum HelpSystem
{
    AIR = 0,
    PDF = 1,
}

public enum SynchronizePolicy
{
    NoSynchronization = 0,
    CopyDefaultTools = 1,
    FullSynchronization = 2,
    None = NoSynchronization,
}

/// <summary>
/// Values are used as integers elsewhere, for example in macro selections. Value 10 is unused, so
/// the numbering is not contiguous; keep existing values stable.
/// </summary>
public enum OperationID
{
    Stack = 0,
    ApplicationExit = 1,
    NewDocument = 2,
    NewDefaultDocument = 3,
    Macro = 4,
    ProfilerView = 5,
    Load = 6,
    RecentFiles = 7,
    Import = 8,
    Export = 9,
    Save = 11,
    SaveAs = 12,
    SaveAsTemplate = 13,
    Display2D = 14,
    Display3D = 15,
    Hide2D = 16,
    Hide3D = 17,
    Undo = 18,
    Redo = 19,
    Delete = 20,
    VisualProps = 21,
    Options = 22,
    SetCustomLayout = 23,
    Cut = 24,
    Copy = 25,
    Paste = 26,
    ToolLibrary = 27,
    SaveMessages = 28,
    ClearMessages = 29,
    Print = 30,
    PrintPreview = 31,
    ExportToImage = 32,
    UICustomization = 33,
    ShowView = 34,
    CustomLayouts = 35,
    SelectByPolygon = 36,
    About = 37,
    Layers = 38,
    AssignTool = 39,
    SystemInfo = 40,
    Transform = 41,
    Help = 42,
    DisplayPose = 43,
    HidePose = 44,
    ShowToolbar = 45,
    Import3D = 46,
    Reimport = 47,
    CLOSE_DOCUMENT = 48,
    OBJPROPS = 49,
    SHOW_VIEWDIALOG = 50,
    SHOW_ALL = 51,
    HIDE_VIEW = 52,
    HIDE_ALL = 53,
    BACKPROFILERSTEP = 54,
    NEXTPROFILERSTEP = 55,
    ZOOM_BEST_FIT = 56,
    EXPORT_3D_OUTLINE = 57,
    SET_OUTLINELAYER = 58,
    HIDELOWTHRESHHOLD = 59,
    AutoSave = 60,
    SetManualCreate = 61,
}

public enum DisplayMode
{
    OnePage = 0,
    TwoPages = 1,
    ThreePages = 2,
    FourPages = 3,
    SixPages = 4,
}

public enum TypeOfTransformDialog
{
    OnlyFor2DObjects = 0,
    OnlyFor3DObjects = 1,
}
