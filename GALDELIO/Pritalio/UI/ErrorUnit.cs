namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Error unit enumeration
  /// </summary>
  public enum ErrorUnit
  {
    /// <summary>
    /// Interrupt command
    /// </summary>
    Interrupt,
    /// <summary>
    /// Move X/Y command
    /// </summary>
    MoveXY,
    /// <summary>
    /// Move Arc command
    /// </summary>
    MoveArc,
    /// <summary>
    /// Move Z Axis command
    /// </summary>
    MoveZ,
    /// <summary>
    /// Move Pen command
    /// </summary>
    MovePen,
    /// <summary>
    /// Move Home command
    /// </summary>
    MoveHome,
    /// <summary>
    /// Pause command
    /// </summary>
    MovePause,
    /// <summary>
    /// Go to zero point command
    /// </summary>
    MoveZero,
    /// <summary>
    /// Spindle command
    /// </summary>
    Spindle,
    /// <summary>
    /// Vacuum command
    /// </summary>
    Vacuum,
    /// <summary>
    /// Update tool command
    /// </summary>
    ToolUpdate,
    /// <summary>
    /// Abort execution command
    /// </summary>
    AbortExcecution,
    /// <summary>
    /// Reset command
    /// </summary>
    Reset,
    /// <summary>
    /// Connect command
    /// </summary>
    Connect,
    /// <summary>
    /// Read fiducials command
    /// </summary>
    ReadFiducials,
    /// <summary>
    /// Camera command
    /// </summary>
    Camera
  }
}
