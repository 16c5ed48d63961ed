namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// Export units values enumeration
  /// </summary>
  internal enum ExportUnitsValues
  {
    /// <summary>
    /// Millimeters value
    /// </summary>
    Millimeters = 0x00000,
    /// <summary>
    /// Inches value
    /// </summary>
    Inches = 0x00003
  }
}
