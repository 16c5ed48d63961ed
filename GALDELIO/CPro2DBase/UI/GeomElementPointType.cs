namespace GALDELIO.CPro2DBase.UI
{
  /// <summary>
  /// Undefined is -1, so it does not clash with the real point indices 0 to 2.
  /// </summary>
  public enum GeomElementPointType
  {
    /// <summary>
    /// Point unknown.
    /// </summary>
    Undefined = -1,
    /// <summary>
    /// First point of element or command.
    /// </summary>
    FirstPoint = 0,
    /// <summary>
    /// End point of element valid for poly elements and polygon points.
    /// </summary>
    EndPoint = 1,
    /// <summary>
    /// Point within arc element.
    /// </summary>
    MiddlePoint = 2,
  }

}
