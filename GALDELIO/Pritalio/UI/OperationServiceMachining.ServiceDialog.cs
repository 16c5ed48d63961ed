namespace GALDELIO.Pritalio.UI
{
   using System.Windows.Forms;
   using GALDELIO.Core.Client.IContracts.Enumerations;
   using GALDELIO.Core.IContracts;
   using GALDELIO.Core.UI;
   using GALDELIO.Core.UI.Common;
   using GALDELIO.Core.Utility;
   using GALDELIO.Machines.Pritalio;
   using GALDELIO.Machines.Pritalio.Common;
   using GALDELIO.Machines.Pritalio.Machine;
   using GALDELIO.Machines.Pritalio.UI;

   /// <summary>
   /// Provides the service machining operation.
   /// </summary>
   internal sealed class OperationServiceMachining : OperationController
   {
      #region fields

      /// <summary>
      /// The service mode operations dialog.
      /// </summary>
      private ServiceModeOperations myDialog;

      #endregion

      #region methods
      #region Constructor

      /// <summary>
      /// Initializes a new instance of the <see cref="OperationServiceMachining"/> class.
      /// </summary>
      public OperationServiceMachining()
         : base(OperationIDs.SERVICE_MACHINING)
      {
         initDialog();
      }

      #endregion

      #region public overrides

      /// <summary>
      /// Returns a value indicating whether the current running operation is compatible with a specified operation.
      /// </summary>
      /// <param name="theOtherOperationID">Other operation.</param>
      /// <returns>True if operation is compatible, false otherwise.</returns>
      public override bool IsValid(int theOtherOperationID)
      {
         // Any other operation is accepted while this one runs.
         return true;
      }

      #endregion
      /// <summary>
      /// Initialize all dialogs used by this operation and subscribes to all events.
      /// </summary>
      private void initDialog()
      {
         // Both handlers must be attached to each new dialog instance, since a recreated dialog
         // carries none of the old subscriptions.
         myDialog = new ServiceModeOperations();
         myDialog.ServieOperationCalled += ServieOperationCalledHandler;
         myDialog.FormClosed += Dialog_FormClosed;
      }

      /// <summary>
      /// Updates the machine settings and commits the operation when the dialog is closed.
      /// </summary>
      /// <param name="theSender">Event invoker.</param>
      /// <param name="theEventArgs">Additional event data.</param>
      private void Dialog_FormClosed(object theSender, FormClosedEventArgs theEventArgs)
      {
         // Runs on every close, whatever the close reason, so settings edited in any sub-dialog
         // are picked up before the step completes.
         UILogicController.InstanceRP.MachineController.UpdateMachineSettings();
         // Closing the dialog is the only place this operation completes itself; the stop, commit
         // and abort overrides do nothing.
         Commit();
      }

      /// <summary>
      /// Executes the requested service operation.
      /// </summary>
      /// <param name="theSender">Event invoker.</param>
      /// <param name="theEventArgs">Additional event data.</param>
      private void ServieOperationCalledHandler(object theSender, ServiceOperationEventArgs theEventArgs)
      {
         PritalioController pritalioController = UILogicController.InstanceRP.MachineController.Pritalio;
         // Without a machine controller no service action can run, so every request is ignored
         // rather than failing.
         if (pritalioController == null)
         {
            return;
         }

         Result result;

         switch (theEventArgs.ServiceOperation)
         {
            case (ServiceOperationEventArgs.ServiceOperations.OpenSettingsDialog):
               pritalioController.ShowSettings();
               break;
            case (ServiceOperationEventArgs.ServiceOperations.OpenMachineSetUp):
               pritalioController.MachineSetUpController.Show(UILogicController.MainFrame, true);
               // Called straight after Show, so it takes effect once Show returns; if the setup
               // window is modeless, it reads settings before any edits in it.
               UILogicController.InstanceRP.MachineController.UpdateMachineSettings();
               break;
            case (ServiceOperationEventArgs.ServiceOperations.AdjustZCalibration):
               if (pritalioController.ToolController != null && pritalioController.ToolController.MillingDepthAdjuster != null)
               {
                  pritalioController.ToolController.MillingDepthAdjuster.ShowConfigDialog();
               }

               break;
            case (ServiceOperationEventArgs.ServiceOperations.ToolExchangeForm):
               if (pritalioController.ToolController != null)
               {
                  ToolExchangeForm toolExchangeForm = new ToolExchangeForm(pritalioController.ToolController);
                  // Owned by the service dialog, so it stays above it and is closed together with
                  // it.
                  toolExchangeForm.Show(myDialog);
               }

               break;
            case (ServiceOperationEventArgs.ServiceOperations.LifeTimeCounter):
               // Only ToolController is checked here, yet the lifetime counter is what is used
               // below.
               if (pritalioController.ToolController != null)
               {
                  // A failed temperature read only raises a warning; the counter dialog still
                  // opens with whatever values it holds.
                  result = pritalioController.LifeTimeCounter.ReadAndUpdateTemperatures();
                  if (result != Result.OK)
                  {
                     var c = TranslationController.tr("MSG_UPDATE_TEMPERATURES_FAILED", this);
                     UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, c);
                  }

                  // Shown even when the temperature update failed.
                  pritalioController.LifeTimeCounter.ShowDialog(myDialog, UILogicController.MainFrame);
               }

               break;
            case (ServiceOperationEventArgs.ServiceOperations.CalibrateFixtureDatum):
               // The null test on pritalioController repeats the early return above and always
               // passes here.
               if (pritalioController != null && pritalioController.MachineSetUpController != null)
               {
                  pritalioController.MachineSetUpController.ExecuteCalibrationAdjustment(UILogicController.MainFrame);
               }

               break;
         }
      }

      #region Private methods

      /// <summary>
      /// Start operation.
      /// </summary>
      protected override void startOperation()
      {
         // A closed form is disposed once shown modeless and closed, so a second start after the
         // dialog closed needs a fresh instance; initDialog also rewires the handlers on the new
         // one.
         if (myDialog == null || myDialog.IsDisposed)
         {
            initDialog();
         }

         myDialog.Show(UILogicController.MainFrame);
      }

      /// <summary>
      /// Stop operation.
      /// </summary>
      protected override void stopOperation()
      {
      }

      /// <summary>
      /// Resume operation.
      /// </summary>
      protected override void resumeOperation()
      {
      }

      /// <summary>
      ///  Suspend operation.
      /// </summary>
      protected override void suspendOperation()
      {
      }

      /// <summary>
      /// Commit operation.
      /// </summary>
      protected override void commitOperation()
      {
      }

      /// <summary>
      /// Abort operation.
      /// </summary>
      protected override void abortOperation()
      {
      }

      #endregion
      #endregion
   }
}
