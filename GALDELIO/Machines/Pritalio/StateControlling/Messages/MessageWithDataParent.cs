using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GALDELIO.Machines.Pritalio.StateControlling.Messages
{
  /// <summary>
  /// A message type carrying additional parameters.
  /// </summary>
  public class MessageWithDataParent : MessageArgsBase
  {
    /// <summary>
    /// Backing attribute for public property.
    /// </summary>
    private object[] m_Parameters;
    /// <summary>
    /// Additional parameters of the message.
    /// </summary>
    public object[] Parameters
    {
      get { return m_Parameters; }
      set { m_Parameters = value; }
    }
    /// <summary>
    /// Parameters go through params, so a call without extra arguments gives an empty array rather
    /// than null.
    /// </summary>
    public MessageWithDataParent( Control theControlToInvoke, IWin32Window theMessageOwner, InfoType theInfoType,
                                  MessageBoxButtons theButtonTypes, params object[] theParameters )
      : base( theControlToInvoke, theMessageOwner, theInfoType, theButtonTypes )
    {
      // The array reference is kept, not copied, so later changes by the caller are visible here.
      m_Parameters = theParameters;
    }
  }
}
