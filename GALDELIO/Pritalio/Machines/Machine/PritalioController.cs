using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.PressureController;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling;
using GALDELIO.Pritalio.Machines.Properties;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;



namespace GALDELIO.Pritalio.Machines.Machine
{
    /// <summary>
    /// Lowest Class for dealing with Pritalio 5 or 7  
    /// S103, S104, H100, H103, H60, E44, E34, S100, S42 SMCU1, S42 SMCU3, PW104ProtoWeld, ProtoWeldVirtual
    /// </summary>
    [
        ComVisible(false)
    ]
    public abstract partial class PritalioController : GALDELIO.CPro2DBase.Machines.Controller.Machine2D
    {
        /// <summary>
        /// Z depth in mm, used for 25D with the regular tool sensor and setup plates.
        /// </summary>
        public const double AdjustingDepth25D = 2.1;                                  /* adjusting depth needed for 25D with regular tool sensor & setup plates              */
        /// <summary>
        /// Z depth in mm, used for 25D with the thin tool sensor.
        /// </summary>
        public const double AdjustingDepth25DToolSensor = 5;                          /* adjusting depth needed for 25D with thin tool sensor (used for new S100 and E34)    */
        /// <summary>
        /// In mm; the 25D option depends on this length difference between drilling and milling
        /// tools.
        /// </summary>
        public const double TOOL_LENGTH_DIFFERENCE_DRILLING_MILLING = 2;              /* diff between max drilling & milling tool length, needed for enable 25d option       */

        /// <summary>
        /// 25 * 10 = 250 bytes. The same value is also used as the retry pause in milliseconds in
        /// cleanUpAfterAbortExecution.
        /// </summary>
        protected const int MaxBufferFillSize = 25 * 10;                              /* maximum number of Bytes to be stored in the software buffer  */

        protected DefaultMovementValues m_DefaultMovementValues;
        /// <summary>
        /// Lazily filled by the model's initDefaultMovementValues on first access. An override must
        /// assign m_DefaultMovementValues, otherwise null is returned.
        /// </summary>
        public DefaultMovementValues DefaultMovementValues
        {
            get
            {
                if (m_DefaultMovementValues == null)
                    initDefaultMovementValues();

                return m_DefaultMovementValues;
            }
        }
        protected abstract void initDefaultMovementValues();

        protected abstract void initDefaultSettingsForMachine(Settings theSettings);

        internal abstract Rect3D DefaultSoftFrame_mm { get; }

        protected abstract Result executeCleanUpAfterAbortExecution();

        public abstract void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm);

        public override OptionState DefaultMillDrillAvailability { get { return OptionState.Unknown; } }
        public override OptionState DefaultPowerSensorAvailability { get { return OptionState.Enabled; } }
        public override OptionState DefaultLaserAvailability { get { return OptionState.Enabled; } }
        public override AxisID InvertedAxis { get { return AxisID.NoAxis; } }

        /// <summary>
        /// This function forwarded the flag whether a depth limiter is mounted to the pen instance and raises an event subsequently. 
        /// </summary>
        /// <param name="tripleState"> Triple state Instance whether a depth limetr is mounted to the device or not. </param>
        public override void SetDepthLimiterMounted(TripleState tripleState)   
        {
            // The depth limiter state is stored in the pen first, so that handlers of the event
            // raised below already see the new state.
            m_Pen.IsDepthLimiterMounted = tripleState;

            EventsAndMessages.firePritalioControllerInfo(this, InfoType.CanculcateWorkingHorizon, PritalioInfoCodes.DepthLimiterStateChanged, "");
        }


        /// <summary>
        /// Use this method to clean up after AbortNow
        /// </summary>
        /// <returns>Result of operation</returns>
        public Result CleanUpAfterAbortExecution()
        {
            return cleanUpAfterAbortExecution();
        }

        /// <summary>
        /// Returns the machine to a resting state after an abort; each step that fails ends the
        /// sequence at once and its result is returned, so the later steps are skipped.
        /// </summary>
        protected Result cleanUpAfterAbortExecution()
        {
            m_StatusLight.UpdateStatusLight();

            // The tool exchange state is checked first, before the pen and spindle states change.
            Result theResult = m_ToolController.ToolExchange.CheckToolExchangeState();

            if (theResult != Result.OKT)
                return theResult;

            bool keepTrying = true;

            int numberOfAttempts = 0;

            // On the H103 the air cushion is switched on before the pen is moved into work state.
            if (MachineType == PritalioTypes.H103)
                m_Pressure.SwitchAirCushion(SwitchState.On);

            Result thePenResult = Result.OKT;

            // SetPen is retried at most 20 times while it answers KeepTraying; any other answer
            // ends the loop at once, whether it is OKT or an error.
            while (keepTrying && numberOfAttempts < 20)
            {
                numberOfAttempts++;

                thePenResult = m_Pen.SetPenState(PenState.Work, GALDELIO.Pritalio.Machines.Auxiliaries.PenController.Pen.ForceType.ForceAndSwitchAirCushion);

                if (thePenResult != Result.KeepTraying)
                {
                    keepTrying = false;
                }
                else
                {
                    // DoEvents keeps the Windows Forms message loop responsive during the wait,
                    // because this loop blocks the calling thread.
                    Application.DoEvents();
                    // MaxBufferFillSize doubles as the pause in milliseconds here: 250 ms per
                    // attempt, so 20 attempts wait roughly 5 s in total.
                    Thread.Sleep(MaxBufferFillSize);
                }
            }

            // Any non-OKT pen result, including an error that ended the loop early, is reported as
            // KeepTrayingTimeOut, so the pen's own error code is not passed on.
            if (thePenResult != Result.OKT)
                return Result.KeepTrayingTimeOut;

            if (m_Laser != null)
            {
                // The PW104 switches its laser off; all other models with a laser force it off.
                if (MachineType == PritalioTypes.PW104)
                    PritalioLaser.EnableLaser(false, 0);
                else
                    PritalioLaser.EnableLaser(false, 0, true);
            }

            // The spindle is switched off before its rotation values are reset.
            m_SpindleMotor.SwitchOff(true, true);

            theResult = m_SpindleMotor.setRotationValueAfterAbortExecution();

            if (theResult != Result.OKT)
                return theResult;

            // H103 and PW104 skip re-reading the position; every other model re-reads it before
            // the model-specific cleanup runs.
            if (MachineType != PritalioTypes.H103 &&
                MachineType != PritalioTypes.PW104)
            {
                theResult = Movement.UpdateCurrentPosition();

                if (theResult != Result.OKT)
                    return theResult;
            }

            // The model-specific cleanup runs last, only after all the shared steps have returned
            // OKT.
            return executeCleanUpAfterAbortExecution();
        }



        /// <summary>
        /// A fixed 6 hours, the same for every model.
        /// </summary>
        public double WarmUpNeededTime_h
        {
            get { return 6; }
        }
        protected TimeSpan? m_InitialWarmUpNeededTime;
        /// <summary>
        /// get needed time for the warming up of a machine
        /// </summary>
        public TimeSpan InitialWarmUpNeededTime
        {
            // The value is computed once by getInitialWarmUpNeededTime and cached; later calls
            // return the cached value.
            get
            {
                if (m_InitialWarmUpNeededTime == null)
                    m_InitialWarmUpNeededTime = getInitialWarmUpNeededTime();
                return (TimeSpan) m_InitialWarmUpNeededTime;
            }
        }

        /// <summary>
        /// implemented for protowelds
        /// </summary>
        /// <returns>default</returns>
        protected abstract TimeSpan getInitialWarmUpNeededTime();


        private List<KeyValuePair<double, double>> m_WarmUpDescription;
        /// <summary>
        /// Built on first access by the model's initWarmUpDescription, which is expected to set the
        /// list through the protected setter.
        /// </summary>
        public List<KeyValuePair<double, double>> WarmUpDescription 
        {
            get
            {
                if (m_WarmUpDescription == null)
                    initWarmUpDescription();

                return m_WarmUpDescription;
            } 
            protected set
            {
                m_WarmUpDescription = value;
            }
        }

        private List<KeyValuePair<double, double>> m_InitialWarmUpDescription;
        /// <summary>
        /// The pairs are built once and cached: (600, .2), (300, .5), (120, .8) on real machines,
        /// and shorter first values (20, 10, 5) on virtual ones so that simulations finish quickly.
        /// The meaning of key and value is defined by the consumers.
        /// </summary>
        public List<KeyValuePair<double, double>> InitialWarmUpDescription
        {
            get
            {
                if (m_InitialWarmUpDescription == null)
                {
                    List<KeyValuePair<double, double>> theInitialWarmUpDescription = new List<KeyValuePair<double, double>>();

                    if (this.IsVirtual)
                    {
                        theInitialWarmUpDescription.Add(new KeyValuePair<double, double>(20, .2));
                        theInitialWarmUpDescription.Add(new KeyValuePair<double, double>(10, .5));
                        theInitialWarmUpDescription.Add(new KeyValuePair<double, double>(5, .8));
                    }
                    else
                    {
                        theInitialWarmUpDescription.Add(new KeyValuePair<double, double>(600, .2));
                        theInitialWarmUpDescription.Add(new KeyValuePair<double, double>(300, .5));
                        theInitialWarmUpDescription.Add(new KeyValuePair<double, double>(120, .8));
                    }
                    // Assigning through the property setter stores the list in
                    // m_InitialWarmUpDescription, so the branch above runs only once.
                    InitialWarmUpDescription = theInitialWarmUpDescription;
                }
                return m_InitialWarmUpDescription;
            }
            protected set
            {
                m_InitialWarmUpDescription = value;
            }
        }

        /// <summary>
        /// implemented in every individual pritalio
        /// </summary>
        protected abstract void initWarmUpDescription();

        protected TimeSpan? m_DepthLimiterCheckNeededTime;

        /// <summary>
        /// get needed time for the check of the depth limiter
        /// </summary>
        public TimeSpan DepthLimiterCheckNeededTime
        {
            // Cached after the first call to getDepthLimiterCheckNeededTime.
            get
            {
                if (m_DepthLimiterCheckNeededTime == null)
                    m_DepthLimiterCheckNeededTime = getDepthLimiterCheckNeededTime();
                return (TimeSpan)m_DepthLimiterCheckNeededTime;
            }
        }

        /// <summary>
        /// implemented for protowelds
        /// </summary>
        /// <returns>default</returns>
        protected abstract TimeSpan getDepthLimiterCheckNeededTime();


        protected Dictionary<SetUpSteps, bool> m_PossibleSetUpSteps;

        public Dictionary<SetUpSteps, bool> PossibleSetUpSteps
        {
            get { return m_PossibleSetUpSteps; }
            set { m_PossibleSetUpSteps = value; }
        }

        
        protected ServiceModeOperations m_ServiceModeDialog;

        /// <summary>
        /// initializes Dictionary
        /// </summary>
        protected abstract void initPossibleSetUpSteps();

        /// <summary>
        /// returns for a given setup step wether or not is necessary for this plottertype
        /// </summary>
        /// <param name="theStep"></param>
        /// <returns></returns>
        internal abstract bool IsSetUpStepNecessary(SetUpSteps theStep);
        
        public abstract bool HasReferenceHoleStripes { get; }
        public abstract bool SupportsRefHoleDrillingWithMillingDepthLimiter { get; }
        public abstract double ReferenceHoleDepth_mm { get; }
        public abstract string ShortMachineName { get; }
        public abstract PritalioTypes MachineType { get; }
        public abstract int TypeNumberForSN { get; }
        /// <summary>
        /// returns the Radius of the Head in mm
        /// </summary>
        public abstract double HeadRadius_mm { get; }

        public abstract bool HasAutoToolExchange { get; }

        /// <summary>
        /// checks whether the connected machine is the correct model
        /// </summary>
        /// <returns>Result</returns>
        public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result CheckDeviceType();

        /// <summary>
        /// Adjust settings that were outdated for a newer version
        /// </summary>
        protected abstract void updateOutdatedSettings();

        public abstract ToolExchangeType TypeOfToolExchange { get; }


       /// <summary>
       /// returns the appropriate spindle motor type for the machine
       /// </summary>
        public abstract SpindleType SpindleMotorType { get; }

        /// <summary>
        /// Static, so this flag is shared by all controller instances in the process, not kept per
        /// machine.
        /// </summary>
        private static bool m_IsIniting;
        public static bool IsIniting
        {
            get { return PritalioController.m_IsIniting; }
            set { PritalioController.m_IsIniting = value; }
        }

        private bool m_IsAbortExecutionRunning;

        protected IWin32Window m_ApplicationMainForm;

        /// <summary>
        /// Factory method
        /// </summary>
        /// <param name="theType">PritalioType</param>
        /// <param name="theController">out PritalioController</param>
        /// <returns>Result</returns>
        public static Result CreatePritalioController(PritalioTypes theType, out PritalioController theController, HostApplication theHost)
        {
            // theController is set to null first so that it is null on every early return.
            theController = null;

            // Let's see, what did the user want?
            try
            {
                switch (theType)
                {
                    case (PritalioTypes.S103):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU4.S103Pritalio();
                        break;

                    case (PritalioTypes.S104):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU4.S104Pritalio();
                        break;

                    case (PritalioTypes.PW104):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU4.PW104ProtoWeld();
                        break;

                    case (PritalioTypes.VIRTUALLASER):
                        // The true argument selects the laser variant of the virtual S62.
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU2.S62PritalioVirtual(true);
                        break;

                    case (PritalioTypes.VIRTUAL):
                        {
                            theController = new GALDELIO.Pritalio.Machines.Machine.SMCU2.S62PritalioVirtual();
                            break;
                        }

                    case (PritalioTypes.S43):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU4.S43Pritalio();
                        break;

                    case (PritalioTypes.S62):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU2.S62Pritalio();
                        break;

                    case (PritalioTypes.S63):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU4.S63Pritalio();
                        break;

                    case (PritalioTypes.S42_SMCU3):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU3.S42Pritalio_SMCU3();
                        break;

                    case (PritalioTypes.H100):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU2.H100Pritalio();
                        break;

                    case (PritalioTypes.H103):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU4.H103Pritalio();
                        break;

                    case (PritalioTypes.H60):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU2.H60Pritalio();
                        break;

                    case (PritalioTypes.E33):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU4.E33Pritalio();
                        break;

                    case (PritalioTypes.E34):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU4.E34Pritalio();
                        break;

                    case (PritalioTypes.X60):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU2.X60Pritalio();
                        break;

                    case (PritalioTypes.S100):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU2.S100Pritalio();
                        break;

                    case (PritalioTypes.S42_SMCU1):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU1.S42Pritalio_SMCU1();
                        break;

                    case (PritalioTypes.E44):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU4.E44Pritalio();
                        break;

                    case (PritalioTypes.VIRTUALPROTOWELD):
                        theController = new GALDELIO.Pritalio.Machines.Machine.SMCU2.ProtoWeldVirtual();
                        break;

                    default:
                        return Result.CannotInstantiatePritalioController;
                }

                if (theController != null)
                {
                    theController.m_Host = theHost;

                    // ProtoEngraver and LaserCAMFCU2 hosts run the controller in FCU2 mode; every
                    // other host, including NotSet, gets Default.
                    if (theHost == HostApplication.ProtoEngraver || theHost == HostApplication.LaserCAMFCU2)
                        theController.ApplicationMode = ApplicationMode.FCU2;
                    else
                        theController.ApplicationMode = ApplicationMode.Default;
                }
            }
            catch (Exception e)
            {
                // The exception is shown to the user and turned into a result code; it is not
                // rethrown.
                UIHelper.ServiceExceptionMessage(Resources.N8_CANNOT_INSTANTIATE, e, Resources.N8_THE_REGISTERED_PROGID, theType, theHost);
                return Result.ControllerNotInstantiatedException;
            }

            return Result.OKT;
        }

        internal static Result CreatePritalioController(PritalioTypes theType, out PritalioController theController)
        {
            // Creates a controller with no host set, which therefore runs in Default application
            // mode.
            return CreatePritalioController(theType, out theController, HostApplication.NotSet);
        }

        public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result KeepAliveSwitch(bool theSwitch);

        public abstract Result CleanUpAfterError(int theErrorCode);

        /// <summary>
        /// returns the machine's quiet position
        /// its minimum travel height and valid
        /// task area (safefrane) without penetrating
        /// the machines' origin
        /// </summary>
        internal abstract GALDELIO.Core.Utility.Point4D SafeStateForSwitchingOffPosition { get; }

        protected GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers.AxisRanges m_AxisRanges;
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_AxisRanges();

        protected GALDELIO.Pritalio.Machines.Auxiliaries.PressureController.Pressure m_Pressure;
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_Pressure();

        protected GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers.ToolClamp m_Clamp;
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_ToolClamp();

        protected GALDELIO.Pritalio.Machines.Auxiliaries.PenController.Pen m_Pen;
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_Pen();

        protected GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor.SpindleMotor m_SpindleMotor;
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_SpindleMotor();
        
        protected GALDELIO.Pritalio.Machines.Auxiliaries.Drilling m_Drilling;
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_Drilling();

        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_DeviceInfo();
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_FlashMemory();
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_LifeTimeCounter();
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_Dispenser();
        protected abstract GALDELIO.Core.Client.IContracts.Enumerations.Result initMachineComponent_ToolBox();

        protected abstract string getConfigPath();

        protected abstract bool handleMotionIOEvent(
                                                     GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType theEventType,
                                                     int theEventCode,
                                                     int theOriginalEventCode);

        protected Settings m_Settings;

        private UI.SettingsForm m_SettingsForm;
        
        protected SettingsContainer m_SettingsForPrefController;



        protected GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling.DeviceInfo m_DeviceInfo;

        protected GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.FlashMemory m_FlashMemory;

        protected GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting.LifeTimeCounter m_LifeTimeCounter;
    
        protected GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing.Dispenser m_Dispenser;

        protected GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling.ToolBox m_ToolBox;

        protected GALDELIO.Pritalio.Machines.Auxiliaries.Milling m_Milling;

        protected GALDELIO.Pritalio.Machines.ToolControlling.ToolController m_ToolController;

        private ulong m_ConnectionChecksum;

        // This object takes care of the initialization of the machine components
        private GALDELIO.Pritalio.Machines.Calibration.MachineSetUpController m_MachineSetUpController;


        
        public abstract int MaxToolPositions
        {
            get;
        }

        internal abstract Result setBacklashValues(double theBacklashX_mm, double theBacklashY_mm, double theBacklashZ_mm);

        internal abstract bool IsAccelerationDiversified
        {
            get;
        }

        // ******************************************************************
        // AbortExecutionEvent
        // ******************************************************************
        private EventHandler<AbortExecutionEventArgs> m_AbortExecutionEventHandler;

        /// <summary>
        /// Reads machine parameters of pritalio
        /// </summary>
        /// <param name="theParameterValueId">Id of the value</param>
        /// <param name="theTrimmedResponse">Result of reading</param>
        /// <returns>Result of reading</returns>
        public abstract Result ReadMachineParameterValue(int theParameterValueId, out string theTrimmedResponse);
        public abstract bool SupportsWritingToMachineMemory { get; }
        public abstract bool SupportsUsingExternalSettingsFile { get; }
        public abstract bool SupportsAutoFocus { get; }
        public abstract AxisID ZAxisWithCamera { get; }

        public abstract int Connection_Baudrate { get; }
        public abstract bool SupportsDispenser { get; }

        public abstract bool NeedsSpindleWarmUp { get; }

        /// <summary>
        /// Set by the SMCU controllers when the machine reports a fast stop (event 710), cleared
        /// when the fast stop has been handled.
        /// </summary>
        public bool HasUnclearedFastStop { get; set; }

        /// <summary>
        /// Sends a script command and reads the machine's answer: a blocking round trip that waits
        /// without limit for the execution to finish.
        /// </summary>
        public Result SendAndGetResponse(string theCommand, ref string theResponse)
        {
            theResponse = string.Empty;
            if (m_MotionIO.PutScriptCommand(theCommand) != Result.OK)
                return Result.NOT_SUCCEEDED;
            if ((int)m_MotionIO.WaitExecutionFinished(INFINITE) < 0)
                return Result.NOT_SUCCEEDED;
            if (m_MotionIO.GetScriptResponse(ref theResponse) != Result.OK)
                return Result.NOT_SUCCEEDED;
            return Result.OK;
        }

        /// <summary>
        /// Writes the motion layer's configuration and, the first time, creates the motion layer
        /// and subscribes to its events (ported from 033, where the motion component was made
        /// with the machine's parts).
        /// </summary>
        internal Result reInitMotionIoSettings()
        {
            SetMotionIOConfig();
            if (m_MotionIO == null)
            {
                m_MotionIO = new GALDELIO.Core.MotionIO.GALDELIOMotionIO();
                connectToMotionIOEvents();
            }
            return Result.NO_ERROR;
        }

        /// <summary>
        /// A machine of the laser family (its callers tell it apart from a machine whose laser is available).
        /// </summary>
        public bool IsProtoLaser
        {
            get { return MachineType == PritalioTypes.ProtoLaser || MachineType == PritalioTypes.ProtoLaserU; }
        }

        /// <summary>
        /// Milling (or deep surface milling) is enabled on this machine.
        /// </summary>
        public bool IsMillingOrDeepSurfaceMillingEnabled
        {
            get { return DefaultMillDrillAvailability == OptionState.Enabled; }
        }

        /// <summary>
        /// The machine's device info compares the connected controller's firmware version.
        /// </summary>
        public override Result CheckFirmwareNewerThan(string theVersion, out bool isNewer)
        {
            return m_DeviceInfo.CheckFirmwareNewerThan(theVersion, out isNewer);
        }

        #region timeout the milling depth teaching raises for a rotated tool
        /// <summary>
        /// Holds the timeout (s) that the milling depth teaching raises while a rotated tool mills and
        /// then restores; it is 0 or more, since a saved value below 0 means nothing to restore.
        /// </summary>
        public sealed class TimeoutSetting
        {
            public double Timeout { get; set; }
        }

        public TimeoutSetting LS { get; } = new TimeoutSetting();
        #endregion

        #region motion controller parameter block
        /// <summary>
        /// Hands a parameter block to the motion controller. These machines take their values by
        /// name and by script command and have no parameter block: not available.
        /// </summary>
        public Result SetParameters(ref MC_PARAMS theParameters)
        {
            return Result.CommandNotAvailable;
        }
        #endregion

        #region laser toolpath heights
        /// <summary>
        /// When set, laser toolpath heights are placed at the material thickness plus the focus
        /// height for every job, not only when the material is thicker than the machine maximum.
        /// </summary>
        public static bool AdaptZToMaterialThickness { get; set; }
        #endregion

        #region licensed features
        /// <summary>The machine's licensable features.</summary>
        public FeatureBook FeatureBook { get; } = new FeatureBook();
        #endregion

        #region tool length sensor
        /// <summary>No separate tool length sensor: the tool is measured by the depth adjuster.</summary>
        public AbsentOption ToolLengthSensor { get { return null; } }
        #endregion

        #region 2.5D mode
        /// <summary>
        /// True when the machine can process 2.5D at all, that is when its maximum 2.5D depth is
        /// above zero.
        /// </summary>
        public bool Supports25DMode { get { return this.MaxDepth25D_mm > 0; } }
        #endregion

        #region Sub machine the positioning view asks for
        /// <summary>
        /// A machine attached to this one, such as a laser depth adjusting unit; none is attached here.
        /// </summary>
        public object SubMachine { get { return null; } }
        #endregion
    }
}
