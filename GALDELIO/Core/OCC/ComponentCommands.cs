namespace GALDELIO.Core.OCC
{
  /// <summary>
  /// Commands of the OCC component whose availability the user levels set.
  /// </summary>
  public enum ComponentCommands
  {
    Import = 1,
    Export,
    Delete,
    Undo,
    Redo,
    Printing,
    PrintingPreview,
    PrintSetup,
    ShowProfiler,
    ToolLibraryShow,
    ViewFullScreen,
    ViewRestore,
    ViewZoom
  }
}
