using System;

namespace GALDELIO.CPro2DBase.UI
{
  /// <summary>
  /// Defines the auto import assignment
  /// </summary>
  public class ImportAssignmentDescriptor
  {
    #region Fields

    /// <summary>
    /// File pattern
    /// </summary>
    public String FilePattern;
    /// <summary>
    /// File format
    /// </summary>
    public String Format;
    /// <summary>
    /// Layer to assign the data to
    /// </summary>
    public String LayerOrTemplate;
    /// <summary>
    /// Tools to load
    /// </summary>
    public String ApertureList;
    /// <summary>
    /// Use Tools, update tool list
    /// </summary>
    public Boolean IsApertureList;

    #endregion

    /// <summary>
    /// ToString()
    /// </summary>
    /// <returns>String with object data</returns>
    public override string ToString()
    {
      // The "#Tools" entry shows YES or NO from IsApertureList, and the tool list is printed
      // whichever value it has.
      return ("<" +
        "Pattern: " + FilePattern + "; " +
        "Format: " + Format + "; " +
        "#Tools: " + ((IsApertureList) ? "YES; Layer/Tmplt.: " : "NO; Layer/Tmplt.: ") +
        LayerOrTemplate + "; " +
        "Tools: " + ApertureList +
        ">");
    }
  }
}
