using System;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;

namespace GALDELIO.Pritalio.UI
{
  /// <summary>
  /// controller to handle any service oprations of the pritalio
  /// </summary>
  internal sealed class OperationServiceMachining : OperationController
  {
      
      /// <summary>
      /// The service mode operations dialog.
      /// </summary>
      private ServiceModeOperations myDialog;

      
            
      /// <summary>
      /// Initializes a new instance of the <see cref="OperationServiceMachining"/> class.
      /// </summary>
      public OperationServiceMachining()
         : base((int)OperationID.ServiceMachining)
      {
         initDialog();
      }
    #region Operation base class overloads

    /// <summary>
    /// just overriden valid to set other conditions to be valid
    /// </summary>
    /// <param name="theOtherOperationID"></param>
    /// <returns></returns>
    public override bool IsValid(int theOtherOperationID)
    {
      // The service window stays open while the user starts other operations, so no operation id
      // is ever refused here.
      return true;  // all commands are allowed during that process
    }

    #endregion Operation base class overloads

    #region Utilities

    /// <summary>
    /// inits the service mode dialog
    /// </summary>
    private void initDialog()
    {
      // A new dialog is built only when none exists or the old one was disposed, so the handlers
      // below are attached once per dialog instance.
      myDialog = new ServiceModeOperations();
      myDialog.ServieOperationCalled += new EventHandler<ServiceOperationEventArgs>(ServieOperationCalledHandler);
      // Closing the dialog is what ends this operation, because the close handler calls Commit.
      myDialog.FormClosed += new System.Windows.Forms.FormClosedEventHandler(Dialog_FormClosed);
    }

    /// <summary>
    /// handler for the close event of the dialog
    /// </summary>
    /// <param name="theSender"></param>
    /// <param name="theEventArgs"></param>
    private void Dialog_FormClosed(System.Object theSender, System.Windows.Forms.FormClosedEventArgs theEventArgs)
    {
      // update settings ... to make them a little more persistent
      UILogicController.InstanceRP.MachineControllerPritalio.UpdateMachineSettings();
      // Settings are saved before Commit, so changes made in the service tools are kept even if
      // the dialog is closed without any other action.
      Commit();
    }

    /// <summary>
    /// handles calls from the managed dialogs via this interface
    /// </summary>
    /// <param name="theSender"></param>
    /// <param name="theEventArgs"></param>
    private void ServieOperationCalledHandler(object theSender, ServiceOperationEventArgs theEventArgs)
    {
      // A null Pritalio is quietly ignored.
      PritalioController pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

      if (pritalio == null)
        return;

      switch (theEventArgs.ServiceOperation)
      {
        case ServiceOperationEventArgs.ServiceOperations.ShowMachineSettings:
          pritalio.ShowSettings();
          break;
        case ServiceOperationEventArgs.ServiceOperations.ShowMillingWidthAdusterSettings:
          // Without a tool controller there is no milling depth adjuster, so the request is
          // dropped without any message.
          if (pritalio.ToolController == null)
            break;
          {
            MillingDepthAdjuster adjuster = pritalio.ToolController.MillingDepthAdjuster;
            if (adjuster != null)
              adjuster.ShowConfigDialog();
          }
          break;
        case ServiceOperationEventArgs.ServiceOperations.ShowMachineSetUpDialog:
          // Settings are updated after Show returns, so any calibration values are saved at the
          // same point as when the dialog closes.
          pritalio.MachineSetUpController.Show(UILogicController.MainFrame, true);
          UILogicController.InstanceRP.MachineControllerPritalio.UpdateMachineSettings();
          break;
        case ServiceOperationEventArgs.ServiceOperations.ShowToolHolderMagazineView:
          if (pritalio.ToolController == null)
            break;
          ToolExchangeForm form = new ToolExchangeForm(pritalio.ToolController);

          // Owned by the service dialog, so it stays above that dialog and is closed together with
          // it.
          form.Show(myDialog);
          break;
        case ServiceOperationEventArgs.ServiceOperations.ShowLifeTimeData:
          if (pritalio.ToolController == null)
            break;
          {
            LifeTimeCounter lifeTimeCounter = pritalio.LifeTimeCounter;
            // A failed temperature read only posts a warning; the lifetime dialog still opens,
            // showing whatever values it already holds.
            GALDELIO.Core.Client.IContracts.Enumerations.Result result = lifeTimeCounter.ReadAndUpdateTemperatures();

            if (result != GALDELIO.Core.Client.IContracts.Enumerations.Result.SUCCEEDED)
            {
              String message = TranslationController.tr("Reading temperature measuring data failed.", this);

              UILogicController.MessageController.AddMessage(GALDELIO.Core.IContracts.MSG_TYPE.MSG_WARNING, message);
            }
            // Both the service dialog and the main frame are passed, the service dialog as owner.
            lifeTimeCounter.ShowDialog(myDialog, UILogicController.MainFrame);
          }
          break;
        case ServiceOperationEventArgs.ServiceOperations.ShowCalibrationAdjustment:
          // This step is skipped without any message when no setup controller exists.
          if (pritalio.MachineSetUpController != null)
            pritalio.MachineSetUpController.ExecuteCalibrationAdjustment(UILogicController.MainFrame);
          break;
        case ServiceOperationEventArgs.ServiceOperations.ShowMSRDataLoggerGUI:
          // A new log window is created on every request, so several can be open at once.
          new FormSyreDex().Show(myDialog);
          break;
        case ServiceOperationEventArgs.ServiceOperations.ShowDebugConsole:
          new FormSMCUIVDEBUGCommand().Show(myDialog);
          break;
        case ServiceOperationEventArgs.ServiceOperations.ShowLaserConfiguration:
          using (var aLaserConfig = new Laser.GALDELIOLaserConfigDlg())
            aLaserConfig.OpenDialog(myDialog);
          break;
      }
    }

    #endregion Utilities

    #region operation controller base class overloads

    /// <summary>
    /// starts the operation controller
    /// </summary>
    protected override void startOperation()
    {
      // A dialog that has been closed is disposed, so reopening service mode needs a fresh
      // instance.
      if ((myDialog == null) || (myDialog.IsDisposed == true))
        initDialog();
      myDialog.Show(UILogicController.MainFrame);
    }

    /// <summary>
    /// stops the controller
    /// </summary>
    protected override void stopOperation()
    {
    }

    /// <summary>
    /// resumes the controller
    /// </summary>
    protected override void resumeOperation()
    {
    }

    /// <summary>
    /// suspends the controller
    /// </summary>
    protected override void suspendOperation()
    {
    }

    /// <summary>
    /// commit the operation
    /// </summary>
    protected override void commitOperation()
    {
    }
    /// <summary>
    /// abort the operation
    /// </summary>
    protected override void abortOperation()
    {
    }
    #endregion operation controller base class overloads
  }
}
