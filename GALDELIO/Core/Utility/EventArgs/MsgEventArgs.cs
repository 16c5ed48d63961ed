using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.Utility.EventArgs
{
  /// <summary>
  /// Summary description for MsgEventArgs.
  /// </summary>
  [ComVisible( false )]
  public class MsgEventArgs: GALDELIO.Core.IContracts.EventArgs.EventArgs
  {
    #region Variables

    /// <summary>
    /// Control message String
    /// </summary>
    private string myMessage;
    #endregion

    #region constructor
    /// <summary> 
    /// New Event argument to send string messages by event 
    /// </summary>
    /// <param name="theMessage"> </param>
    public MsgEventArgs ( string theMessage )
    {
      // The text is kept as passed, with no check, so Message may be null or empty. No setter
      // exists, so every handler of one event sees the same message.
      myMessage = theMessage;
    }
    #endregion

    #region Properties
    /// <summary>
    /// Read Property for passed message
    /// </summary>
    public string Message { get{ return myMessage; } }
    #endregion		

  }
}
