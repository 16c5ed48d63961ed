namespace GALDELIO.Pritalio.UI
{
  using System;
  using System.Runtime.CompilerServices;
  using System.Collections.Generic;

  using System.Xml.Schema;
  using System.Windows.Forms;
  using GALDELIO.Core.UI;

  using GALDELIO.Pritalio.OCC.Algo;

  using GALDELIO.Core.Utility;

  using GALDELIO.Core.UI.Common;
  using GALDELIO.Core.ToolLibrary;
  using System.Windows.Forms.VisualStyles;
  using GALDELIO.Machines.Pritalio;
  using GALDELIO.Core.IContracts;

  /// <summary>
  /// Class of connection operation
  /// </summary>
  internal sealed class OperationConnection : OperationController
  {
    /// <summary>
    /// Decides which machine models the connect dialog offers; startOperation lists every enum
    /// value that passes this test, so a model added to PritalioTypes stays hidden until it gets a
    /// case here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public static bool IsMachineTypeSupported(PritalioTypes theType)
    {
      switch (theType)
      {
        case PritalioTypes.S42x:
        case PritalioTypes.S62x:
        case PritalioTypes.S100x:
        case PritalioTypes.E3x:
        case PritalioTypes.I5x:
          return true;
        default:
          return false;
      }
    }

    /// <summary>
    /// Constructs a new instance of OperationConnection
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public OperationConnection(): base((int)OperationID.MachineConnect)
    {
      // The view has to be a FormConnection, because every handler below casts OperationView to it
      // and uses the result without a null check.
      OperationView = new FormConnection();

      (OperationView as FormConnection).Connect +=
        new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(connect);

      (OperationView as FormConnection).Disconnect +=
        new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(disconnect);
    }

    /// <summary>
    /// Write-only; after setting the text it forces a layout pass and a repaint so the message
    /// shows while a long call still blocks the UI thread.
    /// </summary>
    public string Information
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        FormConnection f = OperationView as FormConnection;
        f.InfoText = value;
        f.ResumeLayout(true);
        f.Update();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void disconnect(object sender, GALDELIO.Core.IContracts.EventArgs.EventArgs e)
    {
      disconnectAndResetViews();
      updateView();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void connect(object sender, GALDELIO.Core.IContracts.EventArgs.EventArgs e)
    {
      // Runs on the dialog's Connect event. If no machine type is chosen it returns before user
      // actions are disabled, so the dialog stays usable.
      FormConnection f = OperationView as FormConnection;

      if (f.SelectedType == PritalioTypes.Undefined)
      {
        return;
      }

      // Blocks further clicks in the dialog while the connection attempt runs.
      f.AllowUserAction = false;

      MachineLogicController myMachineController = UILogicController.InstanceRP.MachineController;

      // A connection to a different model is closed first; reconnecting to the same model keeps
      // the existing connection and only calls MachineConnectSetViews again.
      if (myMachineController.Pritalio != null && myMachineController.Pritalio.IsConnected)
      {
        // Check if the same machine type was selected.
        if (myMachineController.Pritalio.MachineType != f.SelectedType)
        {
          // Machine type changed, close current connection and view in order to reconnect soon
          f.InfoText = TranslationController.tr("MSG_DISCONNECTING", "MachineLogicController");
          disconnectAndResetViews();
        }
      }

      f.InfoText = TranslationController.tr("MSG_CONNECTING", "MachineLogicController");
      // On success the dialog closes through its Cancel button. AllowUserAction is switched on
      // before the click so the button can respond.
      if (myMachineController.MachineConnectSetViews(f.SelectedType, true))
      {
        f.AllowUserAction = true;
        f.CancelButton.PerformClick();
      }
      else
      {
        // On failure the dialog stays open; the lines below reset its prompt and re-enable it so
        // the user can try again.
        UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR,
          TranslationController.tr("MSG_CONNECTION_FAILED", this));
      }

      f.InfoText = TranslationController.tr("MSG_SELECT_MACHINE_TO_CONNECT", "MachineLogicController");
      f.AllowUserAction = true;

      updateView();
    }

    /// <summary>
    /// Static because it only works on global controller state. The order matters: the machine
    /// disconnects first, then the operating flag, the positioning view and the tool info are reset
    /// to match.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private static void disconnectAndResetViews()
    {
      UILogicController.InstanceRP.MachineController.MachineDisconnect();
      UILogicController.InstanceRP.IsMachineOperating = false;

      (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame.IsConnected = false;
      UILogicController.InstanceRP.MachineController.UpdateToolInfo();
    }

    /// <summary>
    /// Start the connection operation
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void startOperation()
    {
      // Fill machine types supported by the system
      if (OperationView != null)
      {
        // Filled again on every start, so the list always matches IsMachineTypeSupported.
        List<PritalioTypes> myList = new List<PritalioTypes>();
        foreach (PritalioTypes type in Enum.GetValues(typeof(PritalioTypes)))
        {
          if (IsMachineTypeSupported(type))
          {
            myList.Add(type);
          }
        }
        (OperationView as FormConnection).FillMachinesBox(myList);
      }

      // A live Pritalio object's type takes precedence; otherwise the controller's stored
      // MachineType is preselected.
      MachineLogicController myMachineController = UILogicController.InstanceRP.MachineController;

      // Check if our machine connection object already exists with
      // a valid values, and if so, make the dialog display those values and status.
      if (myMachineController.Pritalio != null)
      {
        (OperationView as FormConnection).SelectedType = myMachineController.Pritalio.MachineType;
      }
      else
      {
        (OperationView as FormConnection).SelectedType = myMachineController.MachineType;
      }

      // The connect/disconnect state must be set before ShowView so the dialog opens in the right
      // state.
      updateView();

      // Fire up the connect dialog and wait for user to connect.
      OperationView.ShowView(UILogicController.MainFrame);
    }

    /// <summary>
    /// The dialog counts as connected only when a Pritalio object exists and reports IsConnected; a
    /// null Pritalio counts as disconnected.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void updateView()
    {
      MachineLogicController myMachineController = UILogicController.InstanceRP.MachineController;

      if (myMachineController.Pritalio == null || !myMachineController.Pritalio.IsConnected)
      {
        (OperationView as FormConnection).IsMachineConnected = false;
      }
      else
      {
        (OperationView as FormConnection).IsMachineConnected = true;
      }
    }    

    /// <summary>
    /// Stop the connection operation
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void stopOperation()
    {
    }

    /// <summary>
    /// Resume the connection operation
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void resumeOperation()
    {
    }

    /// <summary>
    /// Suspend the connection operation
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void suspendOperation()
    {
    }

    /// <summary>
    /// Commit the connection operation
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void commitOperation()
    {
    }

    /// <summary>
    /// Abort the connection operation
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected override void abortOperation()
    {
    }
  }
}
