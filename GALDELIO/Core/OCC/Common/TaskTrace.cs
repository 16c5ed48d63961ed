namespace GALDELIO.Core.OCC.Common
{
  /// <summary>
  /// Writes the trace of the machine tasks to the program's trace listeners.
  /// </summary>
  public static class TaskTrace
  {
    public static void WriteLine(string theMessage)
    {
      System.Diagnostics.Trace.WriteLine(theMessage);
    }
  }
}
