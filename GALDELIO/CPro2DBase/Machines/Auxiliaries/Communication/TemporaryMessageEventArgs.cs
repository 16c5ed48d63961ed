/*
 * Event arguments for a machine wait or progress message. They carry which operation it is
 * (MessageType), its phase (State), and a dialog outcome (MessageResult). All three are settable,
 * so a handler can write its answer into MessageResult for the raiser to read afterwards. Both
 * nested enums let several names share one value, so the value alone cannot tell which of those
 * names was used.
 */
using System;
using System.Windows.Forms;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication
{
    /// <summary>
    /// Keeps the type hidden from COM clients even if its assembly is COM visible.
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

        /// <summary>
        /// MessageResult starts as Abort instead of the DialogResult default None, so a raiser that
        /// reads it after no handler answered sees Abort.
        /// </summary>
        public TemporaryMessageEventArgs(Type theType, Status theMessageState)
        {
            m_State = theMessageState;
            m_MessageType = theType;
            m_MessageResult = DialogResult.Abort;
        }

        /// <summary>
        /// Starting, Succeeded and Failed are 0, 1 and 2. Every name set equal to one of them is
        /// the same value, so a switch cannot have both Show and Start as case labels, and ToString
        /// on such a value may return any of its names.
        /// </summary>
        public enum Status
        {
            Starting,
            Succeeded,
            Failed,
            // The names under which the other parts open a wait message, or report it ended well or failed, take Starting,
            // Succeeded or Failed; an abort, a cancel, a warning and a message hidden without an outcome keep their own values.
            Abort = 3,
            Activate = Starting,
            AfterExecute = Succeeded,
            Appeared = Starting,
            BeforeExecute = Starting,
            /// <summary>
            /// Each member with its own number is given its position in the list, counting aliases
            /// too. That leaves values such as 4 to 7 without a name of their own.
            /// </summary>
            Canceled = 8,
            Completed = Succeeded,
            Deactivate = 10,
            Disappeared = 11,
            END = Succeeded,
            ERROR = Failed,
            End = Succeeded,
            ExecutionFailed = Failed,
            Finished = Succeeded,
            Hide = 17,
            MachineProcessFailed = Failed,
            MachineProcessFinished = Succeeded,
            MachineProcessRunning = Starting,
            Ok = Succeeded,
            On = Starting,
            Processing = Starting,
            START = Starting,
            Show = Starting,
            Start = Starting,
            Started = Starting,
            Sucess = Succeeded,
            /// <summary>
            /// Warning is the 30th member, so it gets 29, in line with that counting.
            /// </summary>
            Warning = 29,
        }

        /// <summary>
        /// Inside this class the name Type means this enum, not System.Type, which is why
        /// MessageType and the constructor parameter take it without qualification.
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
            // The names under which the other parts report one of the operations above (where the older copy reports it
            // under its first name) take its value; an operation of its own keeps its own value.
            AdjustDepth = WaitWhileAdjustTool,
            /// <summary>
            /// The first member after the aliases keeps its list position as well: AdjustDepth sits
            /// at position 17, so CalibrateFocus is 18.
            /// </summary>
            CalibrateFocus = 18,
            CalibrateVacuum = 19,
            ChangeMaterial = 20,
            ChangingTool = 21,
            CheckingDevice = CheckDeviceState,
            Complex = 23,
            Connecting = WaitWhileConnectingDevice,
            Dialog = 25,
            ErrorReset = 26,
            FOCUSSING = WaitWhileAutoFocus,
            InitFirstLaserCut = 28,
            InitFirstLaserCut2 = 29,
            InitFirstLaserCut3 = 30,
            InitJobOperation = 31,
            InitJobOperation2 = 32,
            InitPrototypingMachine = 33,
            Initialization = 34,
            LaserCalibration = 35,
            LongDepthAdjustingInProgress = 36,
            MILLING_DEPTH_ADJUSTMENT = 37,
            Machine = 38,
            MachineDimension = 39,
            MachinePath = 40,
            MachineProcessStarted = 41,
            MachineReset = 42,
            MachineSerialNumber = 43,
            MachineSettingsApplicationVersion = 44,
            MachineSettingsParametersVersion = 45,
            MachineType = 46,
            MachineVersion = 47,
            Normal = 48,
            PenDown = 49,
            PenUp = 50,
            PersonalizeStandardMachine = 51,
            PersonalizeTurnkeySolution = 52,
            PritalioState = 53,
            PulseBurst = 54,
            ReceiveJob = 55,
            Recovery = 56,
            SearchingDevices = WaitWhileLookingForConnectedMachines,
            SendVersion = 58,
            StartConnect = 59,
            StopOperation = 60,
            SynchronizingSettings = SynchonizingSettings,
            ToolExchange = 62,
            ToolLayDown = WaitWhileLayDownTool,
            TransferJob = 64,
            TransferMachineInfo = 65,
            WARMUP = 66,
            WriteSettingsToMachine = WaitWhileConfigurationWrittenToMachine,
        }
    }
}
