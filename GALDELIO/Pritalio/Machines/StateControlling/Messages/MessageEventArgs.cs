/*
 * Message event data for the machine state layer. It adds a mutable message type to the base
 * message arguments. The control given is passed to the base constructor for both of its first two
 * arguments.
 */
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;

namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
  [ComVisible(false)]
  public class MessageEventArgs : MessageArgsBase
  {
    private MessageEventType m_MessageType;

    public MessageEventArgs(Control theControlToInvoke, MessageEventType theEventType, InfoType theInfoType, MessageBoxButtons theButtonTypes)
      : base(theControlToInvoke, theControlToInvoke, theInfoType, theButtonTypes)
    {
      m_MessageType = theEventType;
    }

    //! get or set the message type
    public MessageEventType MessageType
    {
      get { return m_MessageType; }
      // The type can be changed after construction.
      set { m_MessageType = value; }
    }
  }
}
