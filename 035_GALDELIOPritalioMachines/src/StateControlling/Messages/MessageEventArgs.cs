using System.Runtime.InteropServices;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;

namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
  /// <summary>
  /// Message arguments carrying a message type, hidden from COM.
  /// </summary>
  [ComVisible(false)]
  public class MessageEventArgs : MessageArgsBase
  {
    //! get or set the message type
    public MessageEventType MessageType
    {
      get { return m_MessageType; }
      set { m_MessageType = value; }
    }
  }
}
