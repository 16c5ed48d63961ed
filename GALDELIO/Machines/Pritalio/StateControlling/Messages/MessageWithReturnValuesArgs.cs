using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GALDELIO.Machines.Pritalio.StateControlling.Messages
{
  /// <summary>
  /// A message type to be send with additional parameter and return values.
  /// </summary>
  [ComVisible(false)]
  public class MessageWithReturnValuesArgs : MessageWithDataParent
  {
    #region Attributes in order of anywhere usage
    /// <summary>
    /// Backing attribute for public property.
    /// </summary>
    private object[] m_ReturnValues;
    /// <summary>
    /// Message subtypes.
    /// </summary>
    private Type m_MessageType;
    /// <summary>
    /// Values returned from callposition or whatever else.
    /// </summary>
    public object[] ReturnValues
    {
      get { return this.m_ReturnValues; }
      set { this.m_ReturnValues = value; } 
    }
    public Type MessageType
    {
      get { return this.m_MessageType; }
      set { this.m_MessageType = value; }
    }
    /// <summary>
    /// Carries data both ways: Parameters go to the handler and ReturnValues come back.
    /// </summary>
    public MessageWithReturnValuesArgs( Control theControlToInvoke, IWin32Window theMessageOwner, InfoType theInfoType,
                                                                     MessageBoxButtons theButtonTypes, 
                                                                     Type theMessageType, params object[] theParameters )
      : base( theControlToInvoke, theMessageOwner, theInfoType, theButtonTypes, theParameters )
    {
      // The nested Type enum is used here, not System.Type.
      this.m_MessageType = theMessageType;
      // ReturnValues stays null until a handler fills it, so readers must check for null.
      this.m_ReturnValues = null;
    }
    /// <summary>
    /// Available message types.
    /// </summary>
    public enum Type
    { 
      ConnectionFailed_AskHowToProceed,
      CameraPicking,
      AskForMountedDispenseTool,
    }
    #endregion
  }
}
