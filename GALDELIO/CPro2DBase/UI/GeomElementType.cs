namespace GALDELIO.CPro2DBase.UI
{
  /// <summary>
  /// Curve piece kinds; CurveElement defaults to Segment.
  /// </summary>
  public enum GeomElementType
  {
    Arc,
    Segment
  }
}
