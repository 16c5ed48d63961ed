namespace GALDELIO.Core.UI.View3D
{
  /// <summary>
  /// How the selector picks objects: by clicks, or inside a polygon drawn with clicks.
  /// </summary>
  public enum SelectionMode
  {
    Normal,
    Polygon,
    SubShape,
    Point = Normal
  }
}
