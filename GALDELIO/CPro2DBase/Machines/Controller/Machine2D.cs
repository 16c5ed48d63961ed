using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Beam;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Connecting;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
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

        protected Transaction2DBase m_Transactor;

        protected ZAxis2DBase m_ZAxis;

        protected ZAxis2DBase m_ZAxis1;

        protected Movement2DMachines m_Movement;

        public ZAxis2DBase ZAxis
        {
            get { return m_ZAxis; }
        }

        public ZAxis2DBase ZAxis1
        {
            get { return m_ZAxis1; }
        }

        public Movement2DMachines Movement
        {
            get { return m_Movement; }
        }

        protected CameraController m_Camera;

        protected Beam_Base m_Laser;

        protected GALDELIO.CPro2DBase.Machines.Auxiliaries.Scanner.Scanner m_Scanner;

        /// <summary>The machine's laser scanner (Scanner_None without one).</summary>
        public GALDELIO.CPro2DBase.Machines.Auxiliaries.Scanner.Scanner Scanner
        {
            get { return m_Scanner; }
        }

        protected Vacuum m_VacuumCleaner;

        protected CameraLight m_CameraLight;

        public CameraLight CameraLight
        {
            get { return m_CameraLight; }
        }

        public Vacuum VacuumCleaner
        {
            get { return m_VacuumCleaner; }
        }

        public CameraController Camera
        {
            get { return m_Camera; }
        }

        public Beam_Base Laser
        {
            get { return m_Laser; }
        }

        /// <summary>
        /// Numbers the machine and its files exchange are written and read culture-independent.
        /// </summary>
        public static IFormatProvider FormatProvider
        {
            get { return CultureInfo.InvariantCulture; }
        }

        protected HostApplication m_Host;

        public HostApplication Host
        {
            get { return m_Host; }
            set { m_Host = value; }
        }

        public ApplicationMode ApplicationMode { get; set; }

        private HashSet<ActiveOperation> m_ActiveOperations = new HashSet<ActiveOperation>();

        /// <summary>
        /// The operations running on the machine; assigning null yields an empty set.
        /// </summary>
        public HashSet<ActiveOperation> ActiveOperations
        {
            get { return m_ActiveOperations; }
            set { m_ActiveOperations = value ?? new HashSet<ActiveOperation>(); }
        }

        protected Form m_MainApplicationForm;

        /// <summary>
        /// The form that hosts the motion control.
        /// </summary>
        protected Form m_OcxHostingForm;

        public Form MainApplicationForm
        {
            get { return m_MainApplicationForm; }
        }

        /// <summary>
        /// Folders of the machine's configuration data and of its controller's.
        /// </summary>
        protected string m_ConfigurationDataPath = string.Empty;

        protected string m_SmcuConfigurationDataPath = string.Empty;

        public void AddPathInformation(ref String theFilename)
        {
            AddPathInformation(ref theFilename, string.Empty);
        }

        /// <summary>
        /// A rooted name is returned unchanged. Otherwise the directory is taken from the explicit path
        /// info, then the configuration path, then the folder of the settings file, and finally the
        /// start-up directory when the settings file has no folder. A backslash is added only if
        /// neither part already has one.
        /// </summary>
        public void AddPathInformation(ref String theFilename, string thePathInfo)
        {
            string aFilenameWithoutPathInfo = theFilename.TrimEnd(null).TrimStart(new Char[] { '\\' });
            if (Path.IsPathRooted(aFilenameWithoutPathInfo))
                return;

            String aPathToExtend;
            if (!string.IsNullOrEmpty(thePathInfo))
                aPathToExtend = thePathInfo;
            else if (!string.IsNullOrEmpty(m_ConfigurationDataPath))
                aPathToExtend = m_ConfigurationDataPath;
            else
            {
                string aSettingsFile = (getSettingsFilename() ?? string.Empty).TrimEnd(null).TrimStart(new Char[] { '\\' });
                aPathToExtend = aSettingsFile.Contains("\\") ? Path.GetDirectoryName(aSettingsFile) : Application.StartupPath;
            }
            if (!string.IsNullOrEmpty(aPathToExtend))
            {
                string aPathSeperator = (!aPathToExtend.EndsWith(@"\") && !theFilename.StartsWith(@"\")) ? @"\" : string.Empty;
                theFilename = string.Format("{0}{1}{2}", aPathToExtend, aPathSeperator, theFilename);
            }
        }

        public Transaction2DBase BaseTransactionController
        {
            get { return m_Transactor; }
        }

        /// <summary>
        /// The machine's transactions come from its own createTransactions.
        /// </summary>
        protected Machine2D()
        {
            m_Transactor = createTransactions();
        }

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

        public CommunicationController BaseCommunicationController
        {
            get { return m_CommunicationController; }
        }

        public Cover2DBase BaseCoverController
        {
            get { return m_Cover; }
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
        /// The motion controller of the machine; null while no device is attached.
        /// </summary>
        protected GALDELIOMotionIO m_MotionIO;

        public GALDELIOMotionIO MotionIO
        {
            get { return m_MotionIO; }
        }

        public const int INFINITE = Int32.MaxValue;

        /// <summary>
        /// Waits until the machine has executed the queued commands.
        /// </summary>
        public Result SynchronizeMachine()
        {
            return this.SynchronizeMachine(-1, -1);
        }

        public Result SynchronizeMachine(int theWaitTime_ms, int theInterval_ms)
        {
            int Timeout_ms = 0;
            if (!this.IsConnected)
                return Result.CONNECTION_FAILED;
            // With no motion component the result is PEN_DOWN, not a connection error, so callers that
            // check the code should be aware of this.
            if (m_MotionIO == null)
                return Result.PEN_DOWN;
            // A negative wait time with no positive interval means one unbounded wait. If that single
            // wait still reports -3, the method returns TIMEOUT instead of looping.
            Boolean infiniteWaitingPeriodExpected = ((theWaitTime_ms < 0) && (!(theInterval_ms > 0)));

            while (true)
            {
                // Each pass waits for one segment, capped at the interval and at the time left, and
                // never less than 1 ms.
                int aSegmentTimeout = theWaitTime_ms - Timeout_ms;
                if (theInterval_ms > 0)
                {
                    if (theWaitTime_ms >= 0)
                        aSegmentTimeout = Math.Max(1, Math.Min(theWaitTime_ms - Timeout_ms, theInterval_ms));
                    else
                        aSegmentTimeout = theInterval_ms;
                }

                if (infiniteWaitingPeriodExpected)
                    aSegmentTimeout = INFINITE;

                int aResultOfWaitExecutionFinished = (int)m_MotionIO.WaitExecutionFinished(aSegmentTimeout);

                // Only the value -3 means the segment ran out of time. Any other negative value ends the
                // wait at once as a failure, and zero or above means execution has finished.
                if ((aResultOfWaitExecutionFinished < 0) && (aResultOfWaitExecutionFinished != -3))
                    return Result.NOT_SUCCEEDED;
                if (aResultOfWaitExecutionFinished >= 0)
                    return Result.NO_ERROR;

                Timeout_ms += aSegmentTimeout;
                if (infiniteWaitingPeriodExpected || (Timeout_ms > theWaitTime_ms && theWaitTime_ms >= 0))
                    return Result.TIMEOUT;

                // Between segments the message loop keeps running, so the UI stays responsive while the
                // machine finishes.
                System.Windows.Forms.Application.DoEvents();
            }
        }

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

        protected GALDELIO.CPro2DBase.Machines.Auxiliaries.HeadController m_BaseHeadController;

        /// <summary>The machine's head (its soft frame gives the working area).</summary>
        public GALDELIO.CPro2DBase.Machines.Auxiliaries.HeadController BaseHeadController
        {
            get { return m_BaseHeadController; }
        }

        protected GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary m_ToolLibrary;

        protected bool m_IsInitialized;

        /// <summary>The tool library the host hands in with InitClient.</summary>
        public GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary ToolLibrary
        {
            get { return m_ToolLibrary; }
        }

        /// <summary>
        /// Called by the host to initialise the client: the main form, the folder for the
        /// configuration files (created if missing), the tool library, then the machine's own
        /// initialisation (settings and components). Already initialised with another path, the call
        /// does nothing; with the same path the client is exited and initialised again.
        /// </summary>
        public Result InitClient(Form theMainForm, string theConfigPath, GALDELIO.Core.ToolLibrary.GALDELIOToolLibrary theToolLibrary)
        {
            if (m_IsInitialized)
            {
                if (string.Compare(theConfigPath, m_ConfigurationDataPath, true) != 0)
                    return Result.NoError;
                Result anExitResult = ExitClient();
                if (anExitResult != Result.NoError)
                    return anExitResult;
            }
            m_MainApplicationForm = theMainForm;
            setMainApplicationForm(theMainForm);
            m_ConfigurationDataPath = theConfigPath;
            if (!string.IsNullOrEmpty(theConfigPath))
            {
                if (!Directory.Exists(theConfigPath))
                    Directory.CreateDirectory(theConfigPath);
                if (!Directory.Exists(theConfigPath))
                    return Result.Failed;
            }
            m_ToolLibrary = theToolLibrary;
            Result aResult = internalInit();
            m_IsInitialized = aResult == Result.NoError;
            return aResult;
        }

        /// <summary>Called by the host to shut the client down.</summary>
        public Result ExitClient()
        {
            Result aResult = internalExitClient();
            if (aResult == Result.NoError)
                m_IsInitialized = false;
            return aResult;
        }

        /// <summary>
        /// Whether the connected controller's firmware is newer than theVersion (the camera light
        /// asks before it dims); a machine that knows no firmware cannot say.
        /// </summary>
        public virtual Result CheckFirmwareNewerThan(string theVersion, out bool isNewer)
        {
            isNewer = false;
            return Result.FUNCTION_NOT_AVAILABLE;
        }
    }
}
