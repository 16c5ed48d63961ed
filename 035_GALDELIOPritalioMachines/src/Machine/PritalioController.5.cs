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
            // that case the result is Success without calling Create.
            if (!this.IsToolControllerAvailable) {
                return Result.Success;
            }

            if (this.PritalioSettings.PositionController.EnableToolController) {
                // When the tool controller is enabled, the tool library path is always replaced
                // with the default file in the driver path.
                this.PritalioSettings.ToolLibraryFileName = this.DefaultTlsFileName;
            }

            result = m_ToolController.Create();

            return result;
        }

        #endregion

        #region Inhertied Methods

        protected virtual string DefaultTlsFileName {
            get {
                // DriverPath is concatenated as is, so it must already end with a path separator.
                return this.DriverPath + "tools.tls";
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
            // All Position tests use modulo by powers of two, so each one reads a single bit
            // without any shifting or masking.
            unchecked {
                // The low bit of Position gates the whole update: when it is clear, the event is
                // ignored unless the active Z axis is Z1.
                if (theEventArgs.Position % 2 != 1 && m_ZAxis.ZAxisCode != AxisID.Z1)
                    return;

                if (this.WorkingPlane != null) 
                    this.WorkingPlane.ZCoordinate = -(theEventArgs.Value / 1000.0);
                
                if (m_ZAxis.ZAxisCode == AxisID.Z) {
                    if (m_SpindleMotor is SpindleMotor_SMCU2_HX)
                        this.m_SpindleMotor.ActualSpindleSpeed = theEventArgs.SpindleSpeed;
                } else if (this.Plotter != null)
                    this.Plotter.Z1Shift = -(theEventArgs.Value / 1000.0);
                
                if (m_ZAxis1.ZAxisCode == AxisID.Z) {
                    this.Plotter.Z1Shift = theEventArgs.Value / 1000.0;
                } else if (m_ZAxis.ZAxisCode == AxisID.Z1) {
                    this.Plotter.ZBasis = theEventArgs.Value / 1000.0;

                }

                // Runs the initialization handling only when bit 2 of Position is set and bits 1
                // and 4 are both clear. For example, a Position of 4 qualifies, while 6 and 20 do
                // not.
                if (theEventArgs.Position % 8 >= 4 && !(theEventArgs.Position % 4 >= 2 || theEventArgs.Position % 32 >= 16)) {
                    this.handleInitializationMove();
                }

                // The warning is sent only when bit 3 of Position is set and Z1Shift has moved
                // below -1.0.
                if (theEventArgs.Position % 16 >= 8 && this.Plotter != null && this.Plotter.Z1Shift < -1.0)
                    this.EventsAndMessages.InformMessage(this, new InfoEventArgs((GALDELIO.Core.Client.IContracts.Enumerations.ID.ModuleID)130000, 0, CoreResources.Resources.MovedZAsFarAsQuickstop.ToString(), (global::GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType)InfoType.Warning, 1));
            }
        }

        protected void motionIO_GALDELIOMotionIO_TransactionFinished(object theSender, TransactionFinishedEventArgs theEventArgs) {
            bool definedMessage;
            uint messageCode;

            Transactions.handleTransactionFinished(theEventArgs, out definedMessage, out messageCode);
            if (definedMessage) {
                this.EventsAndMessages.InformMessage(this, messageCode);
            }
        }

        protected void motionIO_GALDELIOMotionIO_EventTriggered(object theSender, InfoEventArgs theEventArgs) {
            int code;
            ErrorEventArgs.ErrorTypes type;
            InfoType infoType;

            // Only the low 16 bits identify the Fid. For example, 0x00010005 gives a code of 5.
            // The full Id is passed on separately.
            code = (theEventArgs.Fid & UInt16.MaxValue);
            infoType = (theEventArgs.Type);

            if (infoType == InfoType.MachineStateChanged) {
                this.m_Startup = true;
            }

            // Info messages that handleInfoMessages consumes end the processing here, so they are
            // never logged as a Fid.
            if (this.handleInfoMessages(theEventArgs.Type, code, (int)theEventArgs.Id)) {
                return;
            }

            if (Enum.IsDefined(typeof(Fid), code)) {
                if (code == (int)Fid.QuickstopDrivesTimeout) {
                    //Do not log it to avoid endless loop
                    return;
                }

                if (code == (int)Fid.QuickstopDrives) {
                    // If the machine is in a state it cannot recover from, the quickstop is
                    // treated as a lost connection instead of being reported as an error.
                    if (NonRecoverMachineStates.Contains(m_Connection.MotionIO.GetState())) {
                        handleConnectionLost();
                        return;
                    }

                    type = ErrorEventArgs.ErrorTypes.Error;
                    
                } else {
                    type = ErrorEventArgs.ErrorTypes.Warning;
                    // Warnings also refresh the status light from the current state grouping
                    // before the message is sent.
                    this.m_StatusLight.StatusLightState = StateGroupMapping.GetStatusLightState();
                }
                this.EventsAndMessages.NotifyMessage(this, theEventArgs.Type, (int)theEventArgs.Id, code, type);
            } else if (infoType == InfoType.InitializationStop || infoType == InfoType.QuickstopOccured) {
                handleConnectionLost();
            }
        }

        protected void handleConnectionLost() {
            // The connection is dropped before the camera is closed and before the stored offsets
            // are reset.
            this.m_Connection.DropConnection();

            if (this.m_Camera != null) {
                m_Camera.CloseCameraSafe();
            }

            // MinValue marks the last measuring or offset date as unset, and stored position
            // offsets are cleared as well, so they are taken up again after reconnecting.
            this.PritalioSettings.PositionController.OldLastMeasuringOrControllerVeeOffsetDate = DateTime.MinValue;
            
            this.PritalioSettings.ClearPositionOffsets();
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
                cr += value;
            }
            [global::System.Runtime.CompilerServices.MethodImpl(global::System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                cr -= value;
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

                if (cr != null) {
                    // Subscribers can veto the abort. Any Result other than Success is returned at
                    // once and the motion stop is skipped, although the finally block still
                    // updates the status light.
                    cr(this, abortArgs);

                    if (abortArgs.Result != Result.Success) {
                        return abortArgs.Result;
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
                m_StatusLight.Update();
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
