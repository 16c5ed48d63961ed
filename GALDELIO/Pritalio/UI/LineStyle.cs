namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Line style enumeration
  /// </summary>
  internal enum LineStyle
  {
    /// <summary>
    /// Solid line style
    /// </summary>
    Solid = 0x00000,
    /// <summary>
    /// Dashed line style
    /// </summary>
    Dashed = 0x00003
  }
}
