namespace GALDELIO.Core.OCC.Common
{
  /// <summary>
  /// The message driver the document hands to the kernel while it reads and writes files.
  /// </summary>
  public class MessageDriverCallback
  {
  }
}
