using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.StateControlling.Messages
{
  /// <summary>
  /// Required information for work in a Windows.Forms.Control trought invoking.
  /// </summary>
  [ComVisible(false)]
  public class MessageArgsBase : GALDELIO.Core.IContracts.EventArgs.EventArgs
  {
    #region Attributes AnyFormat
    /// <summary>
    /// Manages private variable for public property.
    /// </summary>
    protected InfoType m_InfoType;
    /// <summary>
    /// To see what happens with the dialog open.
    /// </summary>
    protected DialogResult m_MessageResult;
    /// <summary>
    /// Message box button display type.
    /// </summary>
    protected MessageBoxButtons m_ButtonTypes;
    /// <summary>
    /// A Control changing between UI- and worker thread for invoking.
    /// </summary>
    protected Control m_ControlForInvoking;

    /// <summary>
    /// Window associated for opened message box.
    /// </summary>
    private IWin32Window m_MessageWindowOwner;
    #endregion
    #region Properties AnyFormat
    /// <summary>
    /// For data or control flow.
    /// </summary>
    public InfoType InfoType
    {
      get { return m_InfoType; }
      set { m_InfoType = value; }
    }
    /// <summary>
    /// Set from - to on dlg -  Ok / Cancel etc.
    /// </summary>
    public DialogResult MessageResult
    {
      get { return m_MessageResult; }
      set { m_MessageResult = value; }
    }
    /// <summary>
    /// Set with which to open the message box.
    /// </summary>
    public MessageBoxButtons ButtonTypes
    {
      get { return m_ButtonTypes; }
      set { m_ButtonTypes = value; }
    }
    /// <summary>
    /// To change from worker to UI thread for window open.
    /// </summary>
    public Control ControlForInvoking
    {
      get { return m_ControlForInvoking; }
      set { m_ControlForInvoking = value; }
    }

    /// <summary>
    /// Defines the modal owner window for opening the message box.
    /// </summary>
    public IWin32Window MessageWindowOwner
    {
      get { return m_MessageWindowOwner; }
      set { m_MessageWindowOwner = value; }
    }
    #endregion
    #region Methods AnyFormat
    public MessageArgsBase( Control theControlToInvoke, IWin32Window theMessageOwner, InfoType theInfoType, MessageBoxButtons theButtonTypes )
    {
      // Abort is the default result, so a dialog that never sets MessageResult reads as Abort
      // rather than OK.
      m_MessageResult   = System.Windows.Forms.DialogResult.Abort;
      m_InfoType        = theInfoType;
      m_ButtonTypes     = theButtonTypes;
      // The control passed here is the one later used to switch from the worker thread to the UI
      // thread.
      m_ControlForInvoking = theControlToInvoke;
      // The owner is stored as given; null is not checked here.
      m_MessageWindowOwner = theMessageOwner;
    }
    #endregion
  }
}
