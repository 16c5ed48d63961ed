namespace GALDELIO.Core.OCC.Common
{
  using System.IO;
  using System.Text.RegularExpressions;

  /// <summary>
  /// Names of the custom data files inside a document's zip container.
  /// </summary>
  public static class OccCustomFileDescriptions
  {
    private const string Prefix = "CustomData_";

    /// <summary>
    /// Gets the container file name of a custom data file; its extension is kept.
    /// </summary>
    public static string getCustomDataFileName(int theCustomDataID, string theFilePath)
    {
      return Prefix + theCustomDataID + Path.GetExtension(theFilePath);
    }

    /// <summary>
    /// Gets the custom data ID of a container file; -1 for a file that is no custom data.
    /// </summary>
    public static int getCustomDataID(string theFilePath)
    {
      Match match = Regex.Match(Path.GetFileName(theFilePath), "^" + Prefix + "([0-9]+)");
      return match.Success ? int.Parse(match.Groups[1].Value) : -1;
    }
  }
}
