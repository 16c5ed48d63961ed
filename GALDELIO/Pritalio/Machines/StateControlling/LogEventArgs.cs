/*
 * Carries one text message as event data; it is set by the constructor and can be read or replaced
 * later through Message.
 */
using System;
namespace GALDELIO.Pritalio.Machines.StateControlling
{
  /// <summary>
  /// Encapsulates log information
  /// </summary>
  [System.Runtime.InteropServices.ComVisible(false)]
  public class LogEventArgs : EventArgs
  {
    private string m_Message;

    public string Message
    {
      get { return m_Message; }
      set { m_Message = value; }
    }


    /// <summary>
    /// The message is stored as given, with no check for null or empty text.
    /// </summary>
    public LogEventArgs(string theMessage)
    {
      m_Message = theMessage;
    }
  }
}
