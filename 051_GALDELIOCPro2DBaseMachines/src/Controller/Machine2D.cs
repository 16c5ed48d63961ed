using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Connecting;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Pritalio.Machines.Calibration;

namespace GALDELIO.CPro2DBase.Machines.Controller
{
    /// <summary>
    /// Base of the 2D machine controllers: holds the machine's components (connection, start-up,
    /// cover, status light, events and messages) and its state.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Machine2D
    {
        protected Connection2DBase m_Connection;

        protected Startup2DBase m_Startup;

        protected Cover2DBase m_Cover;

        protected StatusLight m_StatusLight;

        protected CommunicationController m_CommunicationController;

        private bool m_HasUnclearedError;

        public Cover2DBase Cover
        {
            get { return m_Cover; }
        }

        public Startup2DBase Startup
        {
            get { return m_Startup; }
        }

        public StatusLight StatusLight
        {
            get { return m_StatusLight; }
        }

        public CommunicationController CommunicationController
        {
            get { return m_CommunicationController; }
        }

        /// <summary>
        /// Whether the connection to the machine is established.
        /// </summary>
        public bool IsConnected
        {
            get { return m_Connection != null && m_Connection.IsConnected; }
        }

        /// <summary>
        /// An error the machine reported that was not cleared yet.
        /// </summary>
        public bool HasUnclearedError
        {
            get { return m_HasUnclearedError; }
            internal set { m_HasUnclearedError = value; }
        }

        /// <summary>
        /// Whether commands wait for the machine (synchronous) or are only queued.
        /// </summary>
        public ProcessingMode ProcessingMode { get; set; }

        /// <summary>
        /// Waits until the machine has executed the queued commands.
        /// </summary>
        public abstract Result SynchronizeMachine();

        public abstract Result GetIOPort(MotionIOConstants.DigitalPorts thePortId, out int thePortValue);

        public abstract Result SetIOPort(MotionIOConstants.DigitalPorts thePortId, int thePortValue);

        public abstract OptionState DefaultCameraAvailability { get; }
        public abstract CameraType DefaultCameraType { get; }
        public abstract OptionState DefaultLaserAvailability { get; }
        public abstract OptionState DefaultMillDrillAvailability { get; }
        public abstract OptionState DefaultPowerSensorAvailability { get; }
        internal abstract bool HasAxis(AxisID theAxis);
        public abstract AxisID InvertedAxis { get; }
        public abstract bool IsVirtual { get; }
        public abstract double MaxMaterialThickness2D_mm { get; }
        public abstract double MaxSurfaceThickness2D_mm { get; }
        public abstract MirroringAxisType MirroringAxis { get; }
        public abstract Point3D PackingPosition_mm { get; }
        public abstract bool RequiresCalibrationWithKey { get; }
        public abstract void SetDepthLimiterMounted(TripleState tripleState);
        public abstract Result SetMotionIOConfig();
        public abstract MachineSettings Settings2D { get; }
        public abstract bool SupportsRemovingDepthLimiter { get; }
        public abstract bool SupportsStandby { get; }
        public abstract MotionIOConstants.SystemType SystemType { get; }
        protected abstract void connectToMotionIOEvents();
        protected abstract Transaction2DBase createTransactions();
        protected abstract String getSettingsFilename();
        internal abstract void initCameraDialog();
        protected abstract Result initMachineComponent_Camera();
        protected abstract Result initMachineComponent_CameraLight();
        protected abstract Result initMachineComponent_Communication();
        protected abstract Result initMachineComponent_Connection();
        protected abstract Result initMachineComponent_Cover();
        protected abstract Result initMachineComponent_LaserBeam();
        protected abstract Result initMachineComponent_Movement();
        protected abstract Result initMachineComponent_Scanner();
        protected abstract Result initMachineComponent_Startup();
        protected abstract Result initMachineComponent_StatusLight();
        protected abstract Result initMachineComponent_VacuumCleaner();
        protected abstract Result initMachineComponent_ZAxis();
        protected abstract Result internalExitClient();
        protected abstract Result internalInit();
        protected abstract void setMainApplicationForm(Form theForm);
    }
}
