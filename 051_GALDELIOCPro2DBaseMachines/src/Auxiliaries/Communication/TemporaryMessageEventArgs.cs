using System;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication
{
    /// <summary>
    /// Event data for temporary wait messages, holding which operation is running, its stage and
    /// the dialog result.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TemporaryMessageEventArgs : Core.IContracts.EventArgs.EventArgs
    {
        // PRIVATE
        private Type m_MessageType;
        private Status m_State;
        private DialogResult m_MessageResult;

        // PUBLIC
        public Type MessageType
        {
            get { return this.m_MessageType; }
            set { this.m_MessageType = value; }
        }

        public Status State
        {
            get { return this.m_State; }
            set { this.m_State = value; }
        }

        public DialogResult MessageResult
        {
            get { return this.m_MessageResult; }
            set { this.m_MessageResult = value; }
        }

        public TemporaryMessageEventArgs(Type theType, Status theMessageState)
        {
            m_State = theMessageState;
            m_MessageType = theType;
            // Abort is the result until a handler sets another one, so a message nobody answers
            // reads as aborted.
            m_MessageResult = DialogResult.Abort;
        }

        /// <summary>
        /// Starting opens a wait message, and Succeeded or Failed reports how the same operation
        /// ended.
        /// </summary>
        public enum Status
        {
            Starting,
            Succeeded,
            Failed,
            Abort,
            Activate,
            AfterExecute,
            Appeared,
            BeforeExecute,
            Canceled,
            Completed,
            Deactivate,
            Disappeared,
            END,
            ERROR,
            End,
            ExecutionFailed,
            Finished,
            Hide,
            MachineProcessFailed,
            MachineProcessFinished,
            MachineProcessRunning,
            Ok,
            On,
            Processing,
            START,
            Show,
            Start,
            Started,
            Sucess,
            Warning,
        }

        /// <summary>
        /// Each value names the operation a wait or status message belongs to; handlers may switch
        /// on these names, so renaming one affects them.
        /// </summary>
        public enum Type
        {
            WaitWhileConfigurationRead,
            WaitWhileConfigurationWrittenToMachine,
            WaitWhileStartup,
            WaitWhileLayDownTool,
            WaitWhilePickUpTool,
            WaitWhileEnteringSafeState,
            WaitWhileAdjustTool,
            WaitWhileLookingForConnectedMachines,
            WaitWhileConnectingDevice,
            WaitWhileConnectingCamera,
            WaitWhileDisconnectingCamera,
            WaitWhileAutoFocus,
            CheckDeviceState,
            SynchonizingSettings,
            CheckDeviceBeforeReferencing,
            ReferencingMachine,
            MovingToStartupDonePosition,
            AdjustDepth,
            CalibrateFocus,
            CalibrateVacuum,
            ChangeMaterial,
            ChangingTool,
            CheckingDevice,
            Complex,
            Connecting,
            Dialog,
            ErrorReset,
            FOCUSSING,
            InitFirstLaserCut,
            InitFirstLaserCut2,
            InitFirstLaserCut3,
            InitJobOperation,
            InitJobOperation2,
            InitPrototypingMachine,
            Initialization,
            LaserCalibration,
            LongDepthAdjustingInProgress,
            MILLING_DEPTH_ADJUSTMENT,
            Machine,
            MachineDimension,
            MachinePath,
            MachineProcessStarted,
            MachineReset,
            MachineSerialNumber,
            MachineSettingsApplicationVersion,
            MachineSettingsParametersVersion,
            MachineType,
            MachineVersion,
            Normal,
            PenDown,
            PenUp,
            PersonalizeStandardMachine,
            PersonalizeTurnkeySolution,
            PritalioState,
            PulseBurst,
            ReceiveJob,
            Recovery,
            SearchingDevices,
            SendVersion,
            StartConnect,
            StopOperation,
            SynchronizingSettings,
            ToolExchange,
            ToolLayDown,
            TransferJob,
            TransferMachineInfo,
            WARMUP,
            WriteSettingsToMachine,
        }
    }
}
