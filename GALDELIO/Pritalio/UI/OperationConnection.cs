using GALDELIO.CPro2DBase.UI;
namespace GALDELIO.Pritalio.UI {
    using System;
    using System.Runtime.CompilerServices;
    using System.Collections.Generic;
    using System.Windows.Forms;

    using GALDELIO.Core;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.IContracts.EventArgs;
    using GALDELIO.Core.UI;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.Utility;
    using GALDELIO.Pritalio.Machines;
    using GALDELIO.Pritalio.Machines.Machine;

    /// <summary>
    /// The operation connection.
    /// </summary>
    internal sealed partial class OperationConnection : OperationController, IParameterizable {
        /// <summary>
        /// The machine type that SetParameter hands in for a connection without the dialog.
        /// </summary>
        private PritalioTypes mySelectedType;

        /// <summary>
        /// Whether the next start connects without showing the dialog.
        /// </summary>
        private bool myQuietMode;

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
        /// Sets the information.
        /// </summary>
        public string Information {
            set {
                FormConnection aLocalForm = this.OperationView as FormConnection;

                // ResumeLayout and Update repaint the form right away, so the text shows even
                // while a long call blocks the UI thread.
                aLocalForm.InfoText = value;
                aLocalForm.ResumeLayout(true);
                aLocalForm.Update();
            }
        }

        /// <summary>
        /// Determines whether the machine type is supported.
        /// </summary>
        /// <param name="theType">
        /// The machine type.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public static bool IsMachineTypeSupported(PritalioTypes theType)
        {
            // Only these types appear in the selection list; any other enum value, including
            // PritalioDebug, is left out.
            switch (theType)
            {
                case PritalioTypes.PritalioC30:
                case PritalioTypes.PritalioC30autoZeroing:
                case PritalioTypes.PritalioE600:
                case PritalioTypes.PritalioE605:
                case PritalioTypes.PritalioE610:
                case PritalioTypes.PritalioE910:
                case PritalioTypes.PritalioS60:
                case PritalioTypes.S62:
                case PritalioTypes.S63:
                case PritalioTypes.PritalioS97:
                case PritalioTypes.PritalioM70:
                // the program's virtual machine, which runs without a machine on the motion library
                case PritalioTypes.VIRTUAL:
                    return true;
            }

            return false;
        }
        /// <summary>
        /// The is valid.
        /// </summary>
        /// <param name="theOtherOperationID">
        /// The the other operation i d.
        /// </param>
        /// <returns>
        /// The System.Boolean.
        /// </returns>
        public override bool IsValid(int theOtherOperationID) {
            switch (theOtherOperationID) {
                // The closing operation may always start while this dialog is active; every other
                // operation is decided by the base rules.
                case (int)GALDELIO.Core.UI.OperationID.ApplicationExit:
                    return true;
                default:
                    return base.IsValid(theOtherOperationID);
            }
        }

        /// <summary>
        /// OK is the dialog's Connect button: its handler closes the dialog once the machine is connected;
        /// otherwise the dialog stays open for another choice.
        /// </summary>
        protected override void onViewOk(object theSender, System.EventArgs theArgs) {
        }

        #region Private Methods

        /// <summary>
        /// The disconnect.
        /// </summary>
        /// <param name="theSender">
        /// The the sender.
        /// </param>
        /// <param name="theEventArguments">
        /// The the event arguments.
        /// </param>
        private void disconnect(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theEventArguments) {
            disconnectAndResetViews();
            this.updateView();
        }

        /// <summary>
        /// The connect.
        /// </summary>
        /// <param name="theSender">
        /// The the sender.
        /// </param>
        /// <param name="theEventArguments">
        /// The the event arguments.
        /// </param>
        private void connect(object theSender, GALDELIO.Core.IContracts.EventArgs.EventArgs theEventArguments) {
            FormConnection aLocalForm = this.OperationView as FormConnection;

            // Picking the debug type does nothing: user actions stay enabled and the view is not
            // refreshed.
            if (aLocalForm.SelectedType == PritalioTypes.PritalioDebug) {
                return;
            }

            // User actions stay blocked for the whole connection attempt and are enabled again
            // only at the end, in both the success and the failure path.
            aLocalForm.AllowUserAction = false;

            MachineLogicController aMachine = UILogicController.InstanceRP.MachineControllerPritalio;

            // A machine of the same type that is already connected is not disconnected;
            // MachineConnectSetViews is still called for it.
            if ((aMachine.Pritalio != null) && aMachine.Pritalio.IsConnected) {
                if (aMachine.Pritalio.MachineType != aLocalForm.SelectedType) {
                    // This text is replaced by the "Connecting" text a few lines later, before any
                    // repaint happens inside this handler.
                    aLocalForm.InfoText = TranslationController.tr("Machine types are not the same.", "connectionerror");
                    disconnectAndResetViews();
                }
            }

            aLocalForm.InfoText = TranslationController.tr("Connecting to machine...", "connectioninfo");

            if (aMachine.MachineConnectSetViews(aLocalForm.SelectedType, true)) {
                aLocalForm.AllowUserAction = true;
                // User actions are enabled before the cancel click, so the close it triggers is
                // not rejected while the form is still locked.
                aLocalForm.CancelButton.PerformClick();
                // First-start checks run only after a successful connection.
                UILogicController.InstanceRP.MachineStartup.CheckAndRunFirstStartup();
            }
            else {
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("loading aborted", this));
                UILogicController.MessageController.AddMessage(MSG_TYPE.INFO, TranslationController.format("connecting to {0}", this, new object[] { aLocalForm.SelectedType }), this, aLocalForm.SelectedType);
            }

            // The text is shown for both success and failure, since the outcome is reported
            // separately through the message controller.
            aLocalForm.InfoText = TranslationController.tr("Connection procedure finished.", "connectioninfo");

            aLocalForm.AllowUserAction = true;

            this.updateView();
        }

        /// <summary>
        /// The disconnect and reset views.
        /// </summary>
        private static void disconnectAndResetViews() {
            UILogicController.InstanceRP.MachineControllerPritalio.MachineDisconnect();

            // The operating flag, the positioning view and the tool info are reset only after the
            // machine has disconnected, so they show the disconnected state.
            UILogicController.InstanceRP.IsMachineOperating = false;

            (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame.IsConnected = false;

            UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolInfo();
        }

        /// <summary>
        /// The start operation.
        /// </summary>
        protected override void startOperation() {
            MachineLogicController aMachine;

            FormConnection aLocalForm = this.OperationView as FormConnection;

            // check if in quiet mode
            if (this.myQuietMode) {
                aMachine = UILogicController.InstanceRP.MachineControllerPritalio;

                aLocalForm.SelectedType = mySelectedType;

                // Quiet mode needs no dialog, but a different machine type that is already
                // attached is still disconnected first, so MachineConnectSetViews is never called
                // while another type stays connected.
                if (aMachine.Pritalio != null && aMachine.Pritalio.IsConnected && aMachine.Pritalio.MachineType != mySelectedType) {
                    disconnectAndResetViews();
                }

                // The result of the connect call is not checked here, so first-start checks run
                // and the operation aborts even when the connection fails; only connect reports a
                // failure as messages.
                // the type handed in (the form's list is not filled in quiet mode, so it cannot hold it)
                aMachine.MachineConnectSetViews(mySelectedType, true);
                UILogicController.InstanceRP.MachineStartup.CheckAndRunFirstStartup();

                aLocalForm.AllowUserAction = true;

                // The operation ends without ShowView ever being called, so in quiet mode the form
                // is never displayed.
                Abort();

                // Quiet mode holds for a single start only; SetParameter has to be called again
                // for the next silent connection.
                this.myQuietMode = false;
                return;
            }

            // fill combobox with available machinetypes
            if (this.OperationView != null) {
                var aConnectorList = new List<PritalioTypes>();

                // Keeps the enum's declaration order and leaves out every type that
                // IsMachineTypeSupported rejects, including PritalioDebug.
                foreach (PritalioTypes aType in Enum.GetValues(typeof(PritalioTypes))) {
                    if (IsMachineTypeSupported(aType))
                        aConnectorList.Add(aType);
                }

                ((FormConnection)this.OperationView).FillMachinesBox(aConnectorList);
            }

            // prepare form
            aMachine = UILogicController.InstanceRP.MachineControllerPritalio;

            // The attached machine's own type is preferred; when no machine object exists, the
            // controller's configured type is preselected.
            if (aMachine.Pritalio != null) {
                ((FormConnection)this.OperationView).SelectedType = aMachine.Pritalio.MachineType;
            } else
            {
                ((FormConnection)this.OperationView).SelectedType = aMachine.MachineType;
            }

            this.updateView();

            // The view is refreshed before it is shown, so the first paint already has the right
            // connection and standby state.
            this.OperationView.ShowView((IWin32Window)UILogicController.MainFrame);
        }

        /// <summary>
        /// The update view.
        /// </summary>
        private void updateView() {
            MachineLogicController aMachine = UILogicController.InstanceRP.MachineControllerPritalio;

            // Update the view:
            // Display whether the machine is connected.
            if (aMachine.Pritalio != null && aMachine.Pritalio.IsConnected)
                ((FormConnection)this.OperationView).IsMachineConnected = true;
            else
                ((FormConnection)this.OperationView).IsMachineConnected = false;

            FormConnection aLocalForm = this.OperationView as FormConnection;

            // With no machine object, the standby flag keeps its previous value.
            if (aMachine.Pritalio != null) {
                // query if machine has standby device
                if (aMachine.Pritalio.SupportsStandby)
                    aLocalForm.IsStandbyDevice = true;
                else
                    aLocalForm.IsStandbyDevice = false;
            }

            // Runs after every state change so that texts changed by the flags are translated
            // again.
            aLocalForm.LocalizeObject();
        }

        /// <summary>
        /// The stop operation.
        /// </summary>
        protected override void stopOperation() {
        }

        /// <summary>
        /// The resume operation.
        /// </summary>
        protected override void resumeOperation() {
        }

        /// <summary>
        /// The suspend operation.
        /// </summary>
        protected override void suspendOperation() {
        }

        /// <summary>
        /// The commit operation.
        /// </summary>
        protected override void commitOperation() {
        }

        /// <summary>
        /// The abort operation.
        /// </summary>
        protected override void abortOperation() {
        }
        #endregion

        #region IParameteririsable Members

        /// <summary>
        /// Sets the parameter.
        /// </summary>
        /// <param name="theParameter">The parameter.</param>
        public void SetParameter(object theParameter) {
            // Throws InvalidCastException when the parameter is null or not a boxed PritalioTypes;
            // a successful call switches the next startOperation to the silent path.
            mySelectedType = (PritalioTypes) theParameter;
            myQuietMode    = true;
        }

        #endregion
    }
}
