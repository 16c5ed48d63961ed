namespace GALDELIO.Pritalio.Machines.Machine {
    using System;
    using System.IO;

    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.IContracts;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.ID;
    using GALDELIO.Core.Utility;

    using GALDELIO.Core.Utility.UI;
    using GALDELIO.Core.MotionIO;
    using GALDELIO.CPro2DBase.Machines.Controller;

    using GALDELIO.Pritalio.Machines.Common;
    using GALDELIO.Pritalio.Machines.ToolControlling;
    using GALDELIO.Pritalio.Machines.StateControlling;
    using GALDELIO.Pritalio.Machines.StateControlling.Messages;
    using GALDELIO.Pritalio.Machines.StateControlling.TransactionHandling;
    using GALDELIO.Pritalio.Machines.SettingsManagement;
    using GALDELIO.Pritalio.Machines.UI;
    using GALDELIO.Pritalio.Machines.Calibration;
    using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
    using DeviceError;

    using System.Windows.Forms;
    using GALDELIO.CPro2DBase.Machines.Common;

    public abstract partial class PritalioController : Machine2D {

        #region Inherited Methods for Initialization

        protected Result initMachineComponent_ToolController() {
            Result result;

            m_ToolController = new ToolController(this);

            // The ToolController instance exists even when no tool controller is available, and in
            // that case the result is Success without loading the magazine.
            if (!this.HasAutoToolExchange) {
                return Result.Success;
            }

            if (string.IsNullOrEmpty(this.PritalioSettings.TLSFile)) {
                // Without a stored tool library file the machine's default file is set.
                this.PritalioSettings.TLSFile = this.DefaultTlsFileName;
            }

            result = m_ToolController.LoadToolHolderMagazineSettings();

            return result;
        }

        #endregion

        #region Inhertied Methods

        protected virtual string DefaultTlsFileName {
            get {
                // The machine's short name gives the default tool library file.
                return this.ShortMachineName + ".tls";
            }
        }

        /// <summary>
        /// Gets or sets the MachineSetUpController. Contains all need vor machine calibration.
        /// </summary>
        public MachineSetUpController MachineSetUpController {
            get {
                // The controller is created lazily. Because it is set back to null when
                // SetUpControllerDone fires, the next access creates a new one.
                if (m_MachineSetUpController == null) {
                    createMachineSetUpController();
                }

                return m_MachineSetUpController;
            }
        }

        private void createMachineSetUpController() {
            Form invokeableForm = this.InvokableForm;

            // Creation is marshalled to the thread that owns the form when the caller is on
            // another thread. Without a form, it runs on the calling thread.
            if (invokeableForm != null && invokeableForm.InvokeRequired) {
                ThreadSafeAccess.ParameterlessVoidFunctionDelegate createMachineSetupController = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(executeCreateMachineSetUpController);
                invokeableForm.Invoke(createMachineSetupController);
            } else {
                this.executeCreateMachineSetUpController();
            }
        }

        internal Form InvokableForm {
            get {
                // The application main form is preferred. If it is not a Form, the OCX hosting
                // form is used, which may be null.
                if (m_ApplicationMainForm is Form) {
                    return (Form)m_ApplicationMainForm;
                } else {
                    return m_OcxHostingForm;
                }
            }
        }
        protected override void setMainApplicationForm(Form theForm) {
            this.ApplicationMainForm = (IWin32Window)theForm;
        }

        private void executeCreateMachineSetUpController() {
            m_MachineSetUpController = new MachineSetUpController(this);
            m_MachineSetUpController.SetUpControllerDone += new EventHandler<EventArgs>(this.MachineSetUpController_SetUpControllerDone);
        }

        private void MachineSetUpController_SetUpControllerDone(object theSender, EventArgs theEventArgs) {
            m_MachineSetUpController = null;
        }

        /// <summary>
        /// Gets the EventsAndMessages - Object.
        /// </summary>
        public EventsAndMessages EventsAndMessages {
            get {
                return m_CommunicationController as EventsAndMessages;
            }
        }

        protected override Result initMachineComponent_Communication() {
            // The existing communication controller is kept if it is already an EventsAndMessages.
            if (EventsAndMessages == null) {
                m_CommunicationController = new EventsAndMessages(this);
            }

            return Result.Success;
        }

        protected void motionIO_GALDELIOMotionIO_PositionChanged(object theSender, PositionChangedEventArgs theEventArgs) {
            // The position mask is a bit set: bit 0 is X, bit 1 is Y, bit 2 is Z and bit 3 is Z1;
            // the modulo tests read single bits. Coordinates come in µm and are stored in mm.
            if (m_Movement.CurrentPosition_mm == null)
                m_Movement.CurrentPosition_mm = new Point3D();

            if (theEventArgs.PositionMask % 2 == 1)
                m_Movement.CurrentPosition_mm.X = theEventArgs.X / 1000.0;
            if (theEventArgs.PositionMask % 4 >= 2)
                m_Movement.CurrentPosition_mm.Y = theEventArgs.Y / 1000.0;

            // Z and Z1 share the Z field; only the channel of the active Z axis is taken.
            if (theEventArgs.PositionMask % 8 >= 4 && m_ZAxis.ZAxisCode == AxisID.Z)
                m_Movement.CurrentPosition_mm.Z = theEventArgs.Z / 1000.0;
            if (theEventArgs.PositionMask % 16 >= 8 && m_ZAxis.ZAxisCode == AxisID.Z1)
                m_Movement.CurrentPosition_mm.Z = theEventArgs.Z1 / 1000.0;

            // The warning is sent when Z has moved below -1.0 mm.
            if (m_Movement.CurrentPosition_mm.Z < -1.0)
                this.EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs((GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID)130000, 0, DateTime.Now.ToString(), GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Warning, 1, Properties.Resources.MovedZAsFarAsQuickstop));

            // The listeners read the stored position when told it changed.
            this.EventsAndMessages.firePritalioControllerInfo(this, GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Movement, PritalioInfoCodes.PositionChanged, string.Empty);
        }

        protected void motionIO_GALDELIOMotionIO_TransactionFinished(object theSender, TransactionFinishedEventArgs theEventArgs) {
            bool definedMessage;
            uint messageCode;

            Transactions.handleTransactionFinished(theEventArgs.TransactionId, out definedMessage, out messageCode);
            if (definedMessage) {
                this.EventsAndMessages.fireTransactionFinishedEvent(this, messageCode);
            }
        }

        protected void motionIO_GALDELIOMotionIO_EventTriggered(object theSender, InfoEventArgs theEventArgs) {
            // Only the low 16 bits are the event code used for classification; the full value is
            // passed on so that handlers can see the upper bits.
            int code = theEventArgs.InfoCode & UInt16.MaxValue;

            // A machine class can consume an event completely by returning true; the generic
            // error and warning handling below then does not run.
            if (this.handleMotionIOEvent(theEventArgs.InfoType, code, theEventArgs.InfoCode)) {
                return;
            }

            // Codes below 2000 (except 0) are errors: they mark the initialisation as failed, set
            // the uncleared error and refresh the status light. Higher codes are warnings.
            ErrorEventArgs.ErrorTypes type = ErrorEventArgs.ErrorTypes.Warning;
            if (code < 2000 && code != 0) {
                m_Startup.HasErrorOccuredWhileInitializing = true;
                type = ErrorEventArgs.ErrorTypes.Error;
                HasUnclearedError = true;
                m_StatusLight.UpdateStatusLight();
            }
            this.EventsAndMessages.fireErrorEvent(this, theEventArgs.InfoType, theEventArgs.InfoCode, code, type);
        }

        protected void handleConnectionLost() {
            // The connection is dropped before the camera is closed.
            this.m_Connection.SetToDisconnectedState();

            if (this.m_Camera != null) {
                m_Camera.CloseCamera();
            }
        }

        protected override void connectToMotionIOEvents() {
            m_MotionIO.OnPositionChanged += new EventHandler<PositionChangedEventArgs>(this.motionIO_GALDELIOMotionIO_PositionChanged);
            m_MotionIO.OnTransactionFinished += new EventHandler<TransactionFinishedEventArgs>(this.motionIO_GALDELIOMotionIO_TransactionFinished);
            m_MotionIO.OnMotionIOInfo += new EventHandler<InfoEventArgs>(this.motionIO_GALDELIOMotionIO_EventTriggered);
        }
        #endregion

        #region Machine controlling methods
        public event EventHandler<AbortExecutionEventArgs> AbortExecutionCalled {
            // The handlers are added and removed under a lock on this instance, so concurrent
            // subscriptions do not lose handlers.
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                m_AbortExecutionEventHandler += value;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                m_AbortExecutionEventHandler -= value;
            }
        }

        public Result AbortExecution(AbortReason theReason) {
            Result returnValue, execMotionStopReturn;

            // This re-entrancy guard makes a nested or repeated call return MessageAbortRunning
            // without raising the event a second time.
            if (m_IsAbortExecutionRunning) {
                return Result.MessageAbortRunning;
            }

            m_IsAbortExecutionRunning = true;
            try {
                AbortExecutionEventArgs abortArgs = new AbortExecutionEventArgs(theReason, Result.Success);

                if (m_AbortExecutionEventHandler != null) {
                    // Subscribers can veto the abort. Any Result other than Success is returned at
                    // once and the motion stop is skipped, although the finally block still
                    // updates the status light.
                    m_AbortExecutionEventHandler(this, abortArgs);

                    if (abortArgs.ReturnValue != Result.Success) {
                        return abortArgs.ReturnValue;
                    }
                }

                // For a safety circuit or machine fault, no motion stop is issued here, and the
                // result is Success.
                if (theReason == AbortReason.SafetyCircuit) {
                    returnValue = Result.Success;
                } else if (theReason == AbortReason.MachineFault) {
                    returnValue = Result.Success;
                } else {
                    execMotionStopReturn = m_MotionIO.ExecuteMotionStop();

                    if (execMotionStopReturn == Result.Success) {
                        returnValue = execMotionStopReturn;
                    } else {
                        // A failed motion stop is reported as MessageInfoClosingPritalioSoftware
                        // rather than as the stop's own Result.
                        returnValue = Result.MessageInfoClosingPritalioSoftware;
                    }
                }
            } finally {
                // This runs even when a handler throws or vetoes the abort, so the guard flag is
                // always cleared afterwards.
                m_StatusLight.UpdateStatusLight();
                m_IsAbortExecutionRunning = false;
            }
            return returnValue;
        }
        #endregion

        #region ServiceMode
        public void ShowServiceModeOperationsDialog() {
            // A single dialog instance is reused until it is disposed, and FormClosed is hooked up
            // only once, when the dialog is created.
            if (m_ServiceModeDialog == null || m_ServiceModeDialog.IsDisposed) {
                m_ServiceModeDialog = new ServiceModeOperations(this);
                m_ServiceModeDialog.FormClosed += new FormClosedEventHandler(this.ServiceModeDialog_FormClosed);
            }

            // The dialog is modal and owned by the application main form, so this call blocks
            // until it is closed.
            m_ServiceModeDialog.ShowDialog(ApplicationMainForm);
        }
        #endregion //ServiceMode

    }
}
