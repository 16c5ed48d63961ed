namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// The fixed source entries of the contour routing dialog, as the source IDs the milling
  /// operations' source lookup knows (layers of the technology, all layers, the current selection).
  /// </summary>
  internal static class BreakOutHelperObject
  {
    public const int InsideSourceObject = -5;
    public const int OutsideSourceObject = -2;
    public const int DefinedBySourceObject = -4;
  }
}
