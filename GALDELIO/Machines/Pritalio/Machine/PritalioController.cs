/*
 * Abstract base for machine controllers. A static factory picks the concrete subclass for a
 * machine type and sets its host and application mode. The constructor installs placeholder
 * components and default settings. InitClient then loads the settings, replaces the components
 * through the abstract per-machine init hooks, hosts the motion-control ActiveX control on a form
 * and starts it through an ini file. The control's integer return codes are mapped to Result
 * values, and its position, transaction and error events update shared Movement, Transactions and
 * error-flag state before being re-fired through EventsAndMessages. ExitClient and Dispose
 * disconnect and release the control.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Auxiliaries.StretchingController;
using GALDELIO.Machines.Pritalio.Auxiliaries.MachineParser;
using AxSyviZo;
using System.Globalization;
using GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.Auxiliaries.PressureController;
using GALDELIO.Machines.Pritalio.Auxiliaries.CoverSwitches;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage;
using GALDELIO.Machines.Pritalio.Machine.DeviceInfoControlling;
using GALDELIO.Machines.Pritalio.StateControlling.Initializing;
using GALDELIO.Machines.Pritalio.StateControlling.Connecting;
using GALDELIO.Machines.Pritalio.StateControlling.TransactionHandling;
using GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor;
using GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes;
using GALDELIO.Machines.Pritalio.Auxiliaries.PenController;
using GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner;
using GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers;
using GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing;
using GALDELIO.Machines.Pritalio.ToolControlling;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Auxiliaries.ToolBoxControlling;
using GALDELIO.Core.Utility.UI;

namespace GALDELIO.Machines.Pritalio.Machine
{
  [ComVisible(false)]
  public abstract class PritalioController : IDisposable
  {
    public const double EPSILON = 0.001;

    /// <summary>
    /// Static, so the flag is shared by every controller instance in the process rather than kept
    /// per machine.
    /// </summary>
    public static bool IsIniting
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_IsIniting; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_IsIniting = value; }
    }

    public const double SAFETY_HEIGHT_UNDERLAY_PLATE = 0.5;
    public const double TOOL_LENGTH_DIFFERENCE_DRILLING_MILLING = 2.0;

    /// <summary>
    /// Used in two ways below: as the fill level at which IsBufferFilled reports a full buffer, and
    /// as the 250 ms sleep between pen retries in cleanUpAfterAbortExecution.
    /// </summary>
    protected const int MaxBufferFillSize = 250;

    /// <summary>
    /// Passed to WaitExecutionFinished as the timeout meaning "wait without limit".
    /// </summary>
    public const int INFINITE = Int32.MaxValue;

    protected DefaultMovementValues m_DefaultMovementValues;

    /// <summary>
    /// Created lazily: the first read calls the machine-specific initDefaultMovementValues, which
    /// must assign m_DefaultMovementValues. The constructor reaches this getter through
    /// createDefaultSettings, so the override runs before the derived constructor body and must not
    /// depend on state set there.
    /// </summary>
    public DefaultMovementValues DefaultMovementValues
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (m_DefaultMovementValues==null)
          initDefaultMovementValues();
        return m_DefaultMovementValues;
      }
    }

    /// <summary>
    /// Tracks whether the ActiveX control's own InitClient has succeeded. ExitClient, Dispose and
    /// reInitMotionIoSettings read it to choose between first-time initialization, reloading, and
    /// shutting the control down.
    /// </summary>
    protected bool m_IsMotionIOInitialized;
    /// <summary>
    /// Set once InitClient has hosted and started the control; ExitClient clears it. InitClient
    /// reads it to decide whether an earlier session must be exited first.
    /// </summary>
    protected bool m_IsInitialized;

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected Result cleanUpAfterAbortExecution()
    {
      m_StatusLight.UpdateStatusLight();
      Result ResultOfToolExchangeStateCheck = this.m_ToolController.ToolExchange.CheckToolExchangeState();
      if (ResultOfToolExchangeStateCheck != Result.NO_ERROR)
        return ResultOfToolExchangeStateCheck;
      // The pen is retried while it reports DEVICE_BUSY, for at most 20 attempts 250 ms apart, so
      // roughly five seconds in all. Messages are pumped between attempts so the UI stays
      // responsive.
      bool APenControllerCheck = true;
      int I = 0;
      Result PenControllerCheck = Result.NO_ERROR;
      while (APenControllerCheck && I < 20)
      {
        I++;
        PenControllerCheck = this.m_Pen.SetPenState(PenState.PEN_UP, GALDELIO.Machines.Pritalio.Auxiliaries.PenController.Pen.ForceType.ForceAndSwitchAirCushion);
        if (PenControllerCheck == Result.DEVICE_BUSY)
        {
          Application.DoEvents();
          Thread.Sleep(MaxBufferFillSize);
        }
        else
          APenControllerCheck = false;
      }
      // Any result other than NO_ERROR after the loop, including a last DEVICE_BUSY, is reported
      // as PEN_DOWN instead of the pen's own code.
      if (PenControllerCheck != Result.NO_ERROR)
        return Result.PEN_DOWN;
      this.m_SpindleMotor.SwitchOff(true, true);
      Result ResultOfSpindleCheck = this.m_SpindleMotor.setRotationValueAfterAbortExecution();
      if (ResultOfSpindleCheck != Result.NO_ERROR)
        return ResultOfSpindleCheck;
      // The position is re-read after the stop so that Movement does not hold a target the aborted
      // motion never reached.
      Result ResultSettingTheCurrentPosition = this.m_Movement.UpdateCurrentPosition();
      if (ResultSettingTheCurrentPosition != Result.NO_ERROR)
        return ResultSettingTheCurrentPosition;
      Result ResultOfExecuteCleanUpAfterAbortExecution = this.executeCleanUpAfterAbortExecution();
      return ResultOfExecuteCleanUpAfterAbortExecution;
    }

    protected abstract Result executeCleanUpAfterAbortExecution();

    public abstract void GetToolExchangeOffset(ref bool isOffsetValidForThisMachine, ref double theOffset_mm);

    internal abstract Point3D SafeStateForSwitchingOffPosition { get; }

    public abstract bool SupportsDispenser { get; }
    public abstract OptionState DefaultCameraAvailability { get; }

    /// <summary>
    /// Fixed at six hours for every machine type; subclasses cannot override it.
    /// </summary>
    public double WarmUpNeededTime_h
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return 6.0; }
    }

    public abstract bool NeedsSpindleWarmUp { get; }

    protected abstract void initWarmUpDescription();

    private List<KeyValuePair<double, double>> m_WarmUpDescription;

    /// <summary>
    /// Created lazily: the first read calls the abstract initWarmUpDescription, which is expected
    /// to store the list through the protected setter. If the override does not do so, the getter
    /// returns null.
    /// </summary>
    public List<KeyValuePair<double, double>> WarmUpDescription
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (m_WarmUpDescription == null)
          initWarmUpDescription();
        return m_WarmUpDescription;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_WarmUpDescription = value; }
    }

    public abstract bool SupportsWritingToMachineMemory { get; }

    public abstract bool RequiresCalibrationWithKey { get; }

    public abstract bool HasReferenceHoleStripes { get; }

    protected Dictionary<SetUpSteps, bool> m_PossibleSetUpSteps;

    /// <summary>
    /// Filled by the abstract initPossibleSetUpSteps, which the constructor calls.
    /// </summary>
    public Dictionary<SetUpSteps, bool> PossibleSetUpSteps
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_PossibleSetUpSteps; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_PossibleSetUpSteps = value; }
    }

    internal abstract double CameraFocusHeightDifference_mm { get; }

    internal abstract LMVCameraTypes Default_CameraType { get; }

    public abstract bool SupportsRefHoleDrillingWithMillingDepthLimiter { get; }

    public abstract string ShortMachineName { get; }

    public abstract int Connection_Baudrate { get; }

    public abstract Point3D PackingPosition_mm { get; }

    public abstract PritalioTypes MachineType { get; }

    public abstract int TypeNumberForSN { get; }

    public abstract GALDELIO.Core.Client.IContracts.Enumerations.Mode.SpindleType SpindleMotorType { get; }

    public abstract bool HasAutoToolExchange { get; }

    protected abstract void initPossibleSetUpSteps();

    internal abstract bool IsSetUpStepNecessary(SetUpSteps theStep);

    public abstract double ReferenceHoleDepth_mm { get; }

    public abstract Result CheckDeviceType();

    internal abstract bool HasAxis(Axis theAxis);

    protected abstract int SystemType { get; }

    protected abstract void initDefaultMovementValues();

    protected abstract void updateOutdatedSettings();

    public abstract ToolExchangeType TypeOfToolExchange { get; }

    public abstract MirroringAxisType MirroringAxis { get; }

    protected abstract string getConfigPath();

    internal abstract Result SetToolMagazineChangeHeight(double theChangeHeight_mm);

    internal abstract Result SetToolMagazineMaxChangeHeight(double theChangeHeight_mm);

    protected abstract void initDefaultSettingsForMachine(Settings theSettings);
    public abstract Result RestoreState();

    #region Abstract init methods for machine components
    protected abstract Result initMachineComponent_StatusLight();

    protected abstract Result initMachineComponent_AxisRanges();

    protected abstract Result initMachineComponent_Cover();

    protected abstract Result initMachineComponent_VacuumCleaner();

    protected abstract Result initMachineComponent_Pressure();

    protected abstract Result initMachineComponent_ToolClamp();

    protected abstract Result initMachineComponent_Pen();

    protected abstract Result initMachineComponent_ZAxis();

    protected abstract Result initMachineComponent_SpindleMotor();

    protected abstract Result initMachineComponent_Drilling();

    protected abstract Result initMachineComponent_Connection();

    protected abstract Result initMachineComponent_Startup();

    protected abstract Result initMachineComponent_DeviceInfo();

    protected abstract Result initMachineComponent_FlashMemory();

    protected abstract Result initMachineComponent_LifeTimeCounter();

    protected abstract Result initMachineComponent_CameraLight();

    protected abstract Result initMachineComponent_Dispenser();

    protected abstract Result initMachineComponent_ToolBox();

    protected abstract bool handleMotionIOEvent(int theEventType, int theEventCode, int theOriginalEventCode);

    #endregion

    public abstract int MaxToolPositions { get; }

    internal abstract Result setBacklashValues(double theBacklashX_mm, double theBacklashY_mm, double theBacklashZ_mm);
    internal abstract bool IsAccelerationDiversified { get; }

    public abstract Result ReadMachineParameterValue(int theParameterValueId, out string theTrimmedResponse);

    internal abstract Result CreateSafeStateForClamp();

    [MethodImpl(MethodImplOptions.NoInlining)]
    public static Result CreatePritalioController(PritalioTypes theType, out PritalioController theController, HostApplication theHost)
    {
      theController = null;
      try
      {
        switch (theType)
        {
          case PritalioTypes.S62:
            {
              theController = new S62Pritalio();
              break;
            }
          case PritalioTypes.S63:
            {
              theController = new S63Pritalio();
              break;
            }
          case PritalioTypes.S100:
            {
              theController = new S100Pritalio();
              break;
            }
          case PritalioTypes.S103:
            {
              theController = new S103Pritalio();
              break;
            }
          case PritalioTypes.VIRTUAL:
            {
              theController = new S62PritalioVirtual();
              break;
            }
          case PritalioTypes.E33:
            {
              theController = new E33Pritalio();
              break;
            }
          case PritalioTypes.S43:
            {
              theController = new S43Pritalio();
              break;
            }
          case PritalioTypes.H100:
            {
              theController = new H100Pritalio();
              break;
            }
          case PritalioTypes.H60:
            {
              theController = new H60Pritalio();
              break;
            }
          case PritalioTypes.X60:
            {
              theController = new X60Pritalio();
              break;
            }
          default:
            {
              return Result.UNKNOWN_TYPE;
            }
        }

        if (theController != null)
        {
          // Host is set before anything else. Because the constructor leaves m_ToolController
          // null, the Host setter cannot apply the tool controller's silent mode at this point.
          theController.Host = theHost;
          if ((theHost == HostApplication.SetUpTool) || (theHost == HostApplication.TestApplication))
            theController.ApplicationMode = ApplicationMode.SERVICE;
          else
            theController.ApplicationMode = ApplicationMode.NORMAL;
        }
      }
      catch (Exception ex)
      {
        UIHelper.ServiceExceptionMessage("PritalioController", ex,
          "CreatePritalioController with parameters Type: {0} HostApplication: {1}", theType, theHost);
        return Result.EXCEPTION_RAISED;
      }
      return Result.NO_ERROR;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result CreatePritalioController(PritalioTypes theType,
                                             out PritalioController theController)
    {
      // Internal overload for callers without a host; it passes HostApplication.Unknown, which
      // leads to NORMAL mode.
      return CreatePritalioController(theType, out theController, HostApplication.Unknown);
    }

    private string m_ConfigurationDataPath;

    /// <summary>
    /// Base directory for settings, default settings and the motion-control ini folder. InitClient
    /// sets it. When it is empty, AddPathInformation falls back to the settings file's directory or
    /// the application startup path.
    /// </summary>
    public string ConfigurationDataPath
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_ConfigurationDataPath; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_ConfigurationDataPath = value; }
    }

    protected string m_SmcuConfigurationDataPath;

    /// <summary>
    /// Used by forwardSmcuConfigPath. If relative, it is resolved against the machine's
    /// getConfigPath before being passed to the control as the config-file search path.
    /// </summary>
    public string SmcuConfigurationDataPath
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_SmcuConfigurationDataPath; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_SmcuConfigurationDataPath = value; }
    }

    protected ServiceModeOperations m_ServiceModeDialog;

    /// <summary>
    /// Invariant number format created once in the constructor and shared by all instances: "." as
    /// the decimal separator and "," for groups of three, so 1234.5 is written as "1,234.5".
    /// </summary>
    internal static NumberFormatInfo FormatProvider;

    static bool m_IsIniting = false;

    protected ProcessingMode m_ProcessingMode = ProcessingMode.SYNCHRONOUS;

    public ProcessingMode ProcessingMode
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_ProcessingMode; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_ProcessingMode = value; }
    }

    /// <summary>
    /// Guards AbortExecution against re-entry, for example when an AbortExecutionCalled handler or
    /// message pumping during cleanup triggers a second abort.
    /// </summary>
    private bool m_IsAbortExecutionRunning = false;

    protected HostApplication m_Host;

    /// <summary>
    /// The main window handed to InitClient. It may be a plain IWin32Window that is not a Form, and
    /// in that case a hidden form of its own hosts the ActiveX control.
    /// </summary>
    protected IWin32Window m_ApplicationMainForm;

    /// <summary>
    /// The form that parents the ActiveX control. It is either the main form itself or the hidden
    /// form created by the ApplicationMainForm setter.
    /// </summary>
    protected Form m_OcxHostingForm;
    
    public static ModuleID ThisModuleId = ModuleID.PritalioController;

    /// <summary>
    /// The motion-control ActiveX control. All hardware access goes through it.
    /// initMachineComponents replaces it, and Dispose releases it and sets it to null.
    /// </summary>
    protected AxGALDELIOMotionIO m_MotionIO;

    #region init pritalio controller components

    protected Settings m_Settings;

    private SettingsForm m_SettingsForm;

    protected SettingsContainer m_SettingsForPrefController;

    private ApplicationMode m_ApplicationMode;

    /// <summary>
    /// Set by the event handler when an error-class event arrives and cleared through ClearError.
    /// Clearing it also clears m_HasUnclearedFastStop through the HasUnclearedError setter.
    /// </summary>
    private bool m_HasUnclearedError;

    private bool m_HasUnclearedFastStop;

    #region pritalio controller component objects

    /// <summary>
    /// The state of the status light
    /// </summary>
    protected StatusLight m_StatusLight;

    /// <summary>
    /// Controls the Ranges of the axis
    /// </summary>
    protected AxisRanges m_AxisRanges;

    /// <summary>
    /// Controls the state of the cover
    /// </summary>
    protected Cover m_Cover;

    /// <summary>
    /// Controls the state of the vacuum cleaner
    /// </summary>
    protected Vacuum m_VacuumCleaner;

    /// <summary>
    /// Controls the state of the pressure/vacuum pump
    /// </summary>
    protected Pressure m_Pressure;

    /// <summary>
    /// Controls the state of the tool clamp
    /// </summary>
    protected ToolClamp m_Clamp;

    /// <summary>
    /// Controls the state of the pen
    /// </summary>
    protected Pen m_Pen;

    /// <summary>
    /// Controls the state of the z Axis
    /// </summary>
    protected ZAxis m_ZAxis;

    /// <summary>
    /// Controls the state of the spindle rotation
    /// </summary>
    protected SpindleMotor m_SpindleMotor;

    /// <summary>
    /// Controls the drilling
    /// </summary>
    protected Drilling m_Drilling;

    /// <summary>
    /// Controls the milling
    /// </summary>
    protected Milling m_Milling;

    /// <summary>
    /// Controls the movement
    /// </summary>
    protected Movement m_Movement;

    /// <summary>
    /// controls all started transactions. All machine operations are part of a transaction.
    /// </summary>
    private Transactions m_Transactions;

    /// <summary>
    /// controls all started transactions. All machine operations are part of a transaction.
    /// </summary>
    public Transactions Transactions
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Transactions; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_Transactions = value; }
    }

    /// <summary>
    /// Controls the connection
    /// </summary>
    protected Connection m_Connection;

    /// <summary>
    /// Controls the connection
    /// </summary>
    public Connection Connection
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Connection; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_Connection = value; }
    }

    /// <summary>
    /// Kept for callers and initialized to zero; this class never computes it.
    /// </summary>
    private ulong m_ConnectionChecksum = 0;

    public ulong ConnectionChecksum
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_ConnectionChecksum; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_ConnectionChecksum = value; }
    }

    /// <summary>
    /// Controls the initialization
    /// </summary>
    protected Startup m_Startup = null;

    /// <summary>
    /// Controls the initialization
    /// </summary>
    public Startup Startup
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Startup; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_Startup = value; }
    }

    /// <summary>
    /// Controls the state of the client device
    /// </summary>
    protected DeviceInfo m_DeviceInfo = null;

    /// <summary>
    /// Controls the state of the client device
    /// </summary>
    public DeviceInfo DeviceInfo
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_DeviceInfo; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_DeviceInfo = value; }
    }

    protected FlashMemory m_FlashMemory = null;

    /// <summary>
    /// Controls the state of the client device
    /// </summary>
    public FlashMemory FlashMemory
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_FlashMemory; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_FlashMemory = value; }
    }

    /// <summary>
    /// Controls the state of the client device
    /// </summary>
    protected LifeTimeCounter m_LifeTimeCounter = null;

    /// <summary>
    /// Controls the state of the client device
    /// </summary>
    public LifeTimeCounter LifeTimeCounter
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_LifeTimeCounter; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_LifeTimeCounter = value; }
    }

    /// <summary>
    /// Controls the state of the head
    /// </summary>
    protected Head m_Head;

    /// <summary>
    /// Controls the state of the head
    /// </summary>
    public Head Head
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Head; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_Head = value; }
    }

    /// <summary>
    /// Controls the state of the optional camera
    /// </summary>
    protected Camera m_Camera;

    /// <summary>
    /// Controls the state of the optional camera
    /// </summary>
    public Camera Camera
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Camera; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_Camera = value; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected Result initMachineComponent_Camera()
    {
      if (DefaultCameraAvailability != OptionState.OMITTED)
        m_Camera = new Camera_SMCU4(this);
      else
        m_Camera = new Camera_None(this);
      return Result.NO_ERROR;
    }

    /// <summary>
    /// Controls the state of the optional camera light
    /// </summary>
    protected CameraLight m_CameraLight;

    /// <summary>
    /// Controls the state of the optional camera light
    /// </summary>
    public CameraLight CameraLight
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_CameraLight; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_CameraLight = value; }
    }

    /// <summary>
    /// Controls the state of the optional dispenser
    /// </summary>
    protected Dispenser m_Dispenser;

    /// <summary>
    /// Controls the state of the optional dispenser
    /// </summary>
    public Dispenser Dispenser
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Dispenser; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_Dispenser = value; }
    }

    /// <summary>
    /// ToolBox
    /// </summary>
    protected ToolBox m_ToolBox;

    /// <summary>
    /// ToolBox
    /// </summary>
    internal ToolBox ToolBox
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_ToolBox; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_ToolBox = value; }
    }

    /// <summary>
    /// Controls the state of the tool controller
    /// </summary>
    protected ToolController m_ToolController;

    /// <summary>
    /// Controls the state of the tool controller
    /// </summary>
    public ToolController ToolController
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_ToolController; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal set { m_ToolController = value; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected Result initMachineComponent_ToolController()
    {
      m_ToolController = new ToolController(this);
      if (this.HasAutoToolExchange)
      {
        // Set TLS file if not already set
        if (string.IsNullOrEmpty(PritalioSettings.TLSFile))
          PritalioSettings.TLSFile = DefaultTlsFileName;

        // Load the magazine positions
        Result ResultOfLoadingMangazinePositions = m_ToolController.LoadToolHolderMagazineSettings();
        return ResultOfLoadingMangazinePositions;
      }
      return Result.NO_ERROR;
    }

    /// <summary>
    /// Built from the short machine name; a subclass may override it to use another file name.
    /// </summary>
    protected virtual string DefaultTlsFileName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return ShortMachineName + ".tls"; }
    }

    private MachineSetUpController m_MachineSetUpController;

    /// <summary>
    /// Created on first read and dropped again when the set-up controller raises
    /// SetUpControllerDone, so the next read after a finished set-up creates a fresh instance.
    /// </summary>
    public MachineSetUpController MachineSetUpController
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (m_MachineSetUpController == null)
          createMachineSetUpController();
        return m_MachineSetUpController;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void createMachineSetUpController()
    {
      Form InvokeableForm = this.InvokableForm;
      if (InvokeableForm != null && InvokeableForm.InvokeRequired)
      {
        ThreadSafeAccess.ParameterlessVoidFunctionDelegate DCreateMachineSetUpController
          = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(executeCreateMachineSetUpController);
        InvokeableForm.Invoke(DCreateMachineSetUpController);
      }
      else
        executeCreateMachineSetUpController();
    }

    /// <summary>
    /// The main form when it is a Form, otherwise the hidden OCX hosting form. Returns null before
    /// ApplicationMainForm has been set.
    /// </summary>
    internal Form InvokableForm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        Form MainForm = this.m_ApplicationMainForm as Form;
        if (MainForm == null)
          MainForm = this.m_OcxHostingForm;
        return MainForm;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void executeCreateMachineSetUpController()
    {
      m_MachineSetUpController = new MachineSetUpController(this);
      m_MachineSetUpController.SetUpControllerDone += MachineSetUpController_SetUpControllerDone;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void MachineSetUpController_SetUpControllerDone(object theSender, EventArgs theEventArgs)
    {
      m_MachineSetUpController = null;
    }

    /// <summary>
    /// Events and Messages
    /// </summary>
    private EventsAndMessages m_EventsAndMessages;

    /// <summary>
    /// Events and Messages
    /// </summary>
    public EventsAndMessages EventsAndMessages
    {
      // Also created by the constructor. The lazy path only applies after the setter has been
      // given null.
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (m_EventsAndMessages == null)
          m_EventsAndMessages = new EventsAndMessages(this);
        return m_EventsAndMessages;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_EventsAndMessages = value; }
    }

    private HashSet<ActiveOperation> m_ActiveOperations;

    /// <summary>
    /// The setter replaces null with an empty set, so readers never see a null collection after an
    /// assignment.
    /// </summary>
    public HashSet<ActiveOperation> ActiveOperations
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_ActiveOperations; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        if (value == null)
        {
          m_ActiveOperations = new HashSet<ActiveOperation>();
        }
        else
          m_ActiveOperations = value;
      }
    }

    #endregion

    #endregion

    #region Event handling
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void motionIO_GALDELIOMotionIO_PositionChanged(
        object theSender, _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEvent theEventArgs)
    {
      if (m_Movement.CurrentPosition_mm == null)
        m_Movement.CurrentPosition_mm = new Point3D();
      Boolean anUpdateOfTransformedPositionNeeded = false;
      if (theEventArgs.lPositionMask % 2 == 1)
      {
        m_Movement.CurrentPosition_mm.X = theEventArgs.fX / 1000.0;
        anUpdateOfTransformedPositionNeeded = true;
      }
      if (theEventArgs.lPositionMask % 4 >= 2)
      {
        m_Movement.CurrentPosition_mm.Y = theEventArgs.fY / 1000.0;
        anUpdateOfTransformedPositionNeeded = true;
      }
      // Z and Z1 both write the single Z coordinate, and each is taken only when it is the axis
      // the Z-axis component drives. Only X and Y changes mark the transformed position for
      // recalculation.
      if (theEventArgs.lPositionMask % 8 >= 4)
      {
        if (m_ZAxis.ZAxisCode == Axis.Z)
          m_Movement.CurrentPosition_mm.Z = theEventArgs.fZ / 1000.0;
      }
      if (theEventArgs.lPositionMask % 16 >= 8 && m_ZAxis.ZAxisCode == Axis.Z1)
        m_Movement.CurrentPosition_mm.Z = theEventArgs.fZ1 / 1000.0;
      if (anUpdateOfTransformedPositionNeeded)
        m_Movement.ReTransformCurrentPoint();

      // A Z below -1 mm is treated as out of range. Z is moved back to its reference, the program
      // waits for the move to finish, and then Z is reset to 0. If the reference move fails, the
      // reported value is kept.
      if (m_Movement.CurrentPosition_mm.Z < -1.0)
      {
        Result ResultOfZReferenceMove = m_ZAxis.MoveToReference();
        if (ResultOfZReferenceMove == Result.NO_ERROR)
        {
          SynchronizeMachine();
          m_Movement.CurrentPosition_mm.Z = 0.0;
        }
      }
      EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(
          ThisModuleId, 0, DateTime.Now.ToString(), InfoType.MOTION, 1, "Position Changed."));
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void motionIO_GALDELIOMotionIO_TransactionFinished(
        object theSender, _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEvent theEventArgs)
    {
      uint ReturnValue;
      bool isEventRelevant;
      // Transactions decides whether the finished id belongs to a transaction this controller
      // tracks. Only then is the finish re-fired, with the transaction's return value.
      m_Transactions.handleTransactionFinished(theEventArgs.ulTransactionId, out isEventRelevant, out ReturnValue);
      if (isEventRelevant)
      {
        EventsAndMessages.fireTransactionFinishedEvent(this, ReturnValue);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void motionIO_GALDELIOMotionIO_EventTriggered(
        object theSender, _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEvent theEventArgs)
    {
      int theCode = theEventArgs.lEventCode & 65535;

      if (handleMotionIOEvent(theEventArgs.lEventType, theCode, theEventArgs.lEventCode))
        return;

      ErrorEventArgs.ErrorTypes theErrorType = ErrorEventArgs.ErrorTypes.Warning;
      switch (theEventArgs.lEventType)
      {
        case 1:
          if (theCode < 2000)
          {
            m_Startup.HasErrorOccuredWhileInitializing = true;
            theErrorType = ErrorEventArgs.ErrorTypes.Error;
            m_HasUnclearedError = true;
            m_StatusLight.UpdateStatusLight();
          }
          EventsAndMessages.fireErrorEvent(this, theEventArgs.lEventType, theEventArgs.lEventCode, theCode, theErrorType);
          break;
        case 0:
          if (theCode < 2000 && theCode != 0)
          {
            m_Startup.HasErrorOccuredWhileInitializing = true;
            theErrorType = ErrorEventArgs.ErrorTypes.Error;
            m_HasUnclearedError = true;
            m_StatusLight.UpdateStatusLight();
          }
          EventsAndMessages.fireErrorEvent(this, theEventArgs.lEventType, theEventArgs.lEventCode, theCode, theErrorType);
          break;
      }
    }

    #endregion

    #region Connect To MIPI Events

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void connectToMotionIOEvents()
    {
      this.m_MotionIO.GALDELIOMotionIO_PositionChanged += new _DLPKFMotionIOEvents_GALDELIOMotionIO_PositionChangedEventHandler(motionIO_GALDELIOMotionIO_PositionChanged);
      this.m_MotionIO.GALDELIOMotionIO_TransactionFinished += new _DLPKFMotionIOEvents_GALDELIOMotionIO_TransactionFinishedEventHandler(motionIO_GALDELIOMotionIO_TransactionFinished);
      this.m_MotionIO.GALDELIOMotionIO_EventTriggered += new _DLPKFMotionIOEvents_GALDELIOMotionIO_EventTriggeredEventHandler(motionIO_GALDELIOMotionIO_EventTriggered);
    }

    #endregion

    public event EventHandler<AbortExecutionEventArgs> AbortExecutionCalled;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result AbortExecution(AbortReason theReason)
    {
      if (m_IsAbortExecutionRunning)
        return Result.RUNNING_ACTION_FAILED;
      m_IsAbortExecutionRunning = true;
      Result ReturnValue;
      AbortExecutionEventArgs tmpEventArgs = new AbortExecutionEventArgs(theReason, Result.NO_ERROR);
      try
      {
        if (this.AbortExecutionCalled != null)
        {
          AbortExecutionCalled(this, tmpEventArgs);
          if (tmpEventArgs.ReturnValue != Result.NO_ERROR)
            return tmpEventArgs.ReturnValue;
        }
        if (theReason == AbortReason.MachineFault)
          return ReturnValue = Result.NO_ERROR;
        int aResultOfAbortExecution = m_MotionIO.AbortExecution();

        if (aResultOfAbortExecution >= 0)
          ReturnValue = cleanUpAfterAbortExecution();
        else
          ReturnValue = Result.NOT_SUCCEEDED;
        return ReturnValue;
      }
      finally
      {
        m_StatusLight.UpdateStatusLight();
        m_IsAbortExecutionRunning = false;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShowServiceModeOperationsDialog()
    {
      if (m_ServiceModeDialog == null || m_ServiceModeDialog.IsDisposed)
      {
        m_ServiceModeDialog = new ServiceModeOperations(this);
        m_ServiceModeDialog.FormClosed += ServiceModeDialog_FormClosed;
      }
      ThreadSafeAccess.SafeShow(m_ServiceModeDialog);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void ServiceModeDialog_FormClosed(object sender, FormClosedEventArgs e)
    {
      EventsAndMessages.fireDialogClosed(Dialogs.ServiceModeOperations, false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result GetErrorDescription(int theMotionIOErrorCode, out string theDescription)
    {
      theDescription = string.Empty;
      if (m_MotionIO == null)
        return Result.CONNECTION_NOT_ESTABLISHED;

      if (m_MotionIO.GetErrorDescription(theMotionIOErrorCode, ref theDescription) >= 0)
        return Result.NO_ERROR;
      return Result.NOT_SUCCEEDED;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result GetLastError(ref int theErrorCode)
    {
      if (this.m_MotionIO == null)
        return Result.CONNECTION_NOT_ESTABLISHED;

      if (m_MotionIO.GetLastError(ref theErrorCode) == 0)
        return Result.NO_ERROR;
      else
        return Result.CONNECTION_NOT_ESTABLISHED;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result SendCommandString(String theCommand)
    {
      if (m_MotionIO != null)
      {
        int aResult = m_MotionIO.PutScriptCommand(theCommand);
        if (aResult < 0)
          return Result.NOT_SUCCEEDED;
        else
          return Result.NO_ERROR;
      }
      else
        return Result.CONNECTION_NOT_ESTABLISHED;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result GetCommandResponse(out String theResponse)
    {
      theResponse = string.Empty;
      if (m_MotionIO != null)
      {
        int aResult = m_MotionIO.GetScriptResponse(ref theResponse);
        if (aResult < 0)
          return Result.NOT_SUCCEEDED;
        else
          return Result.NO_ERROR;
      }
      else
        return Result.CONNECTION_NOT_ESTABLISHED;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result SendAndGetResponse(String theCommand, out String theResponse)
    {
      theResponse = string.Empty;
      int aResultOfPutScriptCommand = m_MotionIO.PutScriptCommand(theCommand);
      if (aResultOfPutScriptCommand != 0)
        return Result.NOT_SUCCEEDED;
      int aResultOfWaitExecutionFinished = m_MotionIO.WaitExecutionFinished(INFINITE);
      if (aResultOfWaitExecutionFinished < 0)
        return Result.NOT_SUCCEEDED;
      int aResultOfGetScriptResponse = m_MotionIO.GetScriptResponse(ref theResponse);
      if (aResultOfGetScriptResponse != 0)
        return Result.NOT_SUCCEEDED;
      return Result.NO_ERROR;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result LoadDefaultSettings(bool doSynchronize)
    {
      string aPathToDefaultSettings = this.PathToDefaultSettings;
      if (!Directory.Exists(aPathToDefaultSettings))
        return Result.FILE_OPEN_ERROR;
      string filename = String.Empty;
      // With an empty name, AddPathInformation yields just the base directory plus a separator, so
      // for base "cfg" the copy target is "cfg\".
      AddPathInformation(ref  filename);
      IOUtilities.DirectoryCopy(aPathToDefaultSettings, filename, true, true);
      Result anActionResult = SettingsReaderWriter.LoadSettings(this, ref m_Settings, false);
      if (anActionResult != Result.NO_ERROR)
        return anActionResult;
      if (m_ToolController != null)
      {
        m_ToolController.LoadToolHolderMagazineSettings();
        if (m_ToolController.MillingDepthAdjuster != null)
          m_ToolController.MillingDepthAdjuster.LoadMillingDepthSettings();
      }
      if (!doSynchronize)
        return Result.NO_ERROR;

      if (m_Camera != null)
        m_Camera.LoadCameraParameters(GALDELIO.Machines.Pritalio.Auxiliaries.Camera.CameraParameterSetTypes.Standard);

      if (!IsConnected)
        return SettingSynchronization.SynchronizeCorrection(this, m_Settings, true);

      return SettingSynchronization.synchronizeAllSettingsToMachine(this, m_Settings, true);
    }


    /// <summary>
    /// The default-settings folder for this machine type under the configuration directory. For
    /// base "cfg" and short name "S62" it is "cfg\default\S62".
    /// </summary>
    internal String PathToDefaultSettings
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        String PathToDefaultSettings = string.Empty;
        AddPathInformation(ref PathToDefaultSettings);
        PathToDefaultSettings += @"default\";
        PathToDefaultSettings += this.ShortMachineName;
        return PathToDefaultSettings;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Dispose()
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected virtual void Dispose(bool disposing)
    {
      if (!disposing)
        return;
      try
      {
        Result ReturnValue = ExitClient();
        if (ReturnValue == Result.NO_ERROR)
          m_IsMotionIOInitialized = false;
      }
      catch (Exception) {}

      if (m_MotionIO != null)
      {
        if (m_IsMotionIOInitialized)
        {
          try
          {
            m_MotionIO.ExitClient();
            m_IsMotionIOInitialized = false;
          }
          catch (Exception)
          { }
        }
        m_MotionIO.Dispose();
        m_MotionIO = null;
      }

      if (m_Camera != null)
        m_Camera.Dispose();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    ~PritalioController()
    {
      // The finalizer calls Dispose with disposing set to false. This makes no calls into the
      // control or the UI.
      Dispose(false);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal OptionState GetOptionAvailability(Options theOption)
    {
      switch (theOption)
      {
        case Options.ToolWidthAdjustment:
          {
            if (m_ToolController == null || m_ToolController.MillingDepthAdjuster == null || !m_ToolController.MillingDepthAdjuster.SupportsWidthAdjustment)
              return OptionState.NOT_INSTALLED;
            return OptionState.INSTALLED;
          }
        case Options.ToolDepthAdjustment_36mm:
          {
            if (m_ToolController == null || m_ToolController.MillingDepthAdjuster == null || !m_ToolController.MillingDepthAdjuster.SupportsDepthAdjustment_36mm)
              return OptionState.NOT_INSTALLED;
            return OptionState.INSTALLED;
          }
        case Options.ToolDepthAdjustment_38mm:
          {
            if (m_ToolController == null || m_ToolController.MillingDepthAdjuster == null || !m_ToolController.MillingDepthAdjuster.SupportsDepthAdjustment_38mm)
              return OptionState.NOT_INSTALLED;
            return OptionState.INSTALLED;
          }
        case Options.Camera:
          {
            if (DefaultCameraAvailability == OptionState.OMITTED)
              return OptionState.OMITTED;
            if (PritalioSettings != null && PritalioSettings.Camera != null &&
                PritalioSettings.Camera.HasCamera == TripleState.YES)
              return OptionState.INSTALLED;
            return OptionState.NOT_INSTALLED;
          }
      }

      return OptionState.NOT_INSTALLED;
    }

    /// <summary>
    /// Queries two of the control's buffers, ids 3 and 0. It is true as soon as either holds at
    /// least 250 entries. A failed query counts as not full, and the result is false when no
    /// control exists.
    /// </summary>
    public bool IsBufferFilled
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (m_MotionIO == null)
          return false;

        int theFillbuffer = 0;
        int aResult = MotionIO.GetBufferFillSize(3, ref theFillbuffer);
        if (aResult >= 0)
        {
          if (theFillbuffer >= MaxBufferFillSize)
            return true;
        }
        aResult = MotionIO.GetBufferFillSize(0, ref theFillbuffer);
        if (aResult >= 0)
        {
          if (theFillbuffer >= MaxBufferFillSize)
            return true;
        }
        return false;
      }
    }

    #region implementation of IClient interface

    /// <summary>
    /// Constructor of the Class
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    protected PritalioController()
    {
      this.m_ConfigurationDataPath = string.Empty;
      this.m_SmcuConfigurationDataPath = string.Empty;
      this.m_ConnectionChecksum = 0;
      this.m_EventsAndMessages = new EventsAndMessages(this);
      this.m_MotionIO = null;
      m_ProcessingMode = ProcessingMode.SYNCHRONOUS;
      this.m_IsMotionIOInitialized = false;
      this.m_IsInitialized = false;
      this.m_IsAbortExecutionRunning = false;
      this.m_WarmUpDescription = null;
      m_ActiveOperations = new HashSet<ActiveOperation>();
      m_DefaultMovementValues = null;

      try
      {
        this.m_SettingsForPrefController = new SettingsContainer(this);
      }
      catch (Exception aException)
      {
        string theMessage = "An exception occured in creating SettingsContainer: ";
        theMessage += aException.Message;
        if (aException.InnerException != null)
          theMessage += Environment.NewLine + " Additional info: " + aException.InnerException.Message;
        throw;
      }

      try
      {
        if (FormatProvider == null)
        {
          FormatProvider = new NumberFormatInfo();
          FormatProvider.NumberDecimalSeparator = ".";
          FormatProvider.NumberGroupSeparator = ",";
          FormatProvider.NumberGroupSizes = new int[1] { 3 };
        }

        this.m_SettingsForm = null;
        this.m_Host = HostApplication.Unknown;
        this.m_ApplicationMainForm = null;
        this.m_OcxHostingForm = null;
        this.m_HasUnclearedError = false;
        this.m_HasUnclearedFastStop = false;
        initPossibleSetUpSteps();
      }
      catch (Exception aException)
      {
        string theMessage = "An exception occured: ";
        theMessage += aException.Message;
        if (aException.InnerException != null)
          theMessage += Environment.NewLine + " Additional info: " + aException.InnerException.Message;
        throw;
      }
      this.createDefaultSettings(ref m_Settings);
      this.m_ServiceModeDialog = null;
      this.initDefaultMachineComponents();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void initDefaultMachineComponents()
    {
      this.m_AxisRanges = new AxisRanges_UnsufficientLimitSwitches_SMCU4(this, new Point3D(0.0, 0.0, 0.0));
      this.m_Camera = new Camera_None(this);
      this.m_CameraLight = new CameraLightNone(this);
      this.m_Clamp = new ToolClampNone(this);
      this.m_Cover = new Cover_None(this);
      this.m_Drilling = new Drilling_SMCU2(this, 1L);
      this.m_Milling = new Milling(this, 1L);
      this.m_Movement = new Movement(this);
      this.m_Pen = new Pen_SMCU2_HX(this);
      this.m_SpindleMotor = new SpindleMotor_S62(this);
      this.m_StatusLight = new StatusLight_None(this);
      this.m_ToolController = null;
      this.m_VacuumCleaner = new Vacuum_None(this);
      this.m_Pressure = new Pressure_None(this);
      this.m_ZAxis = new ZAxis_None(this);
      this.m_Dispenser = new Dispenser_None(this);
      m_Head = new Head(this);
      this.m_Connection = new Connection_None(this);
      this.m_Startup = new Startup_None(this);
      this.m_DeviceInfo = new DeviceInfo_SMCU2(this);
      this.m_FlashMemory = new FlashMemory_None(this);
      this.m_LifeTimeCounter = new LifeTimeCounter_None(this);
      this.m_Transactions = new Transactions(this);
      this.m_ToolBox = new ToolBox_NotMovable(this);

      this.m_MachineSetUpController = null;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected Result initMachineComponents()
    {
      if (this.m_MotionIO != null)
        this.m_MotionIO.Dispose();
      this.m_MotionIO = new AxGALDELIOMotionIO();
      connectToMotionIOEvents();
      try
      {
        this.m_Milling = new Milling(this,
          PritalioUtility.GetDefaultRotationForSpindleType(SpindleMotorType));

        Result ResultOfSpindleMotorInit = initMachineComponent_SpindleMotor();
        if (ResultOfSpindleMotorInit != Result.NO_ERROR)
          return ResultOfSpindleMotorInit;

        Result ResultOfCoverInit = initMachineComponent_Cover();
        if (ResultOfCoverInit != Result.NO_ERROR)
          return ResultOfCoverInit;

        Result ResultOfPenInit = initMachineComponent_Pen();
        if (ResultOfPenInit != Result.NO_ERROR)
          return ResultOfPenInit;

        Result ResultOfCameraInit = initMachineComponent_Camera();
        if (ResultOfCameraInit != Result.NO_ERROR)
          return ResultOfCameraInit;

        Result ResultOfCameraLightInit = initMachineComponent_CameraLight();
        if (ResultOfCameraLightInit != Result.NO_ERROR)
          return ResultOfCameraLightInit;

        Result ResultOfStatusLightInit = initMachineComponent_StatusLight();
        if (ResultOfStatusLightInit != Result.NO_ERROR)
          return ResultOfStatusLightInit;

        Result ResultOfAxisRangesInit = initMachineComponent_AxisRanges();
        if (ResultOfAxisRangesInit != Result.NO_ERROR)
          return ResultOfAxisRangesInit;

        Result ResultOfClampInit = initMachineComponent_ToolClamp();
        if (ResultOfClampInit != Result.NO_ERROR)
          return ResultOfClampInit;

        Result ResultOfDrillingInit = initMachineComponent_Drilling();
        if (ResultOfDrillingInit != Result.NO_ERROR)
          return ResultOfDrillingInit;

        Result ResultOfConnectionInit = initMachineComponent_Connection();
        if (ResultOfConnectionInit != Result.NO_ERROR)
          return ResultOfConnectionInit;

        Result ResultOfStartupInit = initMachineComponent_Startup();
        if (ResultOfStartupInit != Result.NO_ERROR)
          return ResultOfStartupInit;

        Result ResultOfDeviceInfoInit = initMachineComponent_DeviceInfo();
        if (ResultOfDeviceInfoInit != Result.NO_ERROR)
          return ResultOfDeviceInfoInit;

        Result ResultOfDispenserInit = initMachineComponent_Dispenser();
        if (ResultOfDispenserInit != Result.NO_ERROR)
          return ResultOfDispenserInit;

        Result ResultOfVacuumCleanerInit = initMachineComponent_VacuumCleaner();
        if (ResultOfVacuumCleanerInit != Result.NO_ERROR)
          return ResultOfVacuumCleanerInit;

        Result ResultOfZAxisSMCUInit = initMachineComponent_ZAxis();
        if (ResultOfZAxisSMCUInit != Result.NO_ERROR)
          return ResultOfZAxisSMCUInit;

        Result ResultOfFlashMemoryInit = initMachineComponent_FlashMemory();
        if (ResultOfFlashMemoryInit != Result.NO_ERROR)
          return ResultOfFlashMemoryInit;

        Result ResultOfLifeTimeCounterInit = initMachineComponent_LifeTimeCounter();
        if (ResultOfLifeTimeCounterInit != Result.NO_ERROR)
          return ResultOfLifeTimeCounterInit;

        Result ResultOfToolControllerInit = this.initMachineComponent_ToolController();
        if (ResultOfToolControllerInit != Result.NO_ERROR)
          return ResultOfToolControllerInit;

        Result ResultOfToolBoxInit = initMachineComponent_ToolBox();
        if (ResultOfToolBoxInit != Result.NO_ERROR)
          return ResultOfToolBoxInit;

        Result ResultOfPressureInit = initMachineComponent_Pressure();
        if (ResultOfPressureInit != Result.NO_ERROR)
          return ResultOfPressureInit;

        return Result.NO_ERROR;
      }
      catch (Exception anException)
      {
        if (m_Host != HostApplication.CircuitPro)
          UIHelper.ServiceExceptionMessage(this, anException, "Exception in init client. Function failed.");
        return Result.EXCEPTION_RAISED;
      }
    }

    /// <summary>
    /// Called by the Control object to initialize the client.
    /// The configPath is used for loading/saving Settings.
    /// The tool library that provides access to the currently loaded tools is given to the client
    /// as a parameter.
    /// </summary>
    /// <param name="theMainForm">The main form of the Control. Used for hosting the motion control component.</param>
    /// <param name="theConfigPath">A Path to a directory where configuration files can be stored.</param>
    /// <param name="theToolLibrary">A object of type GALDELIOToolLibrary that provides access to the currently loaded tools.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result InitClient(IWin32Window theMainForm, String theConfigPath, GALDELIOToolLibrary theToolLibrary)
    {
      // Assigning the main form here makes sure a hosting form exists before the control is added
      // to it further down.
      ApplicationMainForm = theMainForm;
      // The comparison ignores case. If already initialized, a different path returns NO_ERROR at
      // once without re-initializing, while the same path exits the running session first and then
      // initializes again.
      Boolean aConfigPathForInitIsSame = (String.Compare(theConfigPath, this.m_ConfigurationDataPath, true) == 0);
      if (m_IsInitialized)
        if (!aConfigPathForInitIsSame)
          return Result.NO_ERROR;
        else
        {
          Result aResultOfExitClient = this.ExitClient();
          if (aResultOfExitClient != Result.NO_ERROR)
            return aResultOfExitClient;
        }
      this.m_ConfigurationDataPath = theConfigPath;
      // An empty path is allowed here, and later path building then falls back to other locations.
      // A non-empty path is created if missing, and INIT_FAILED is returned if it still does not
      // exist.
      if (!string.IsNullOrEmpty(theConfigPath))
      {
        if (!Directory.Exists(theConfigPath))
          Directory.CreateDirectory(theConfigPath);
        if (!Directory.Exists(theConfigPath))
          return Result.INIT_FAILED;
      }
      // Settings must be loaded before the components and the control are set up, because the ini
      // written for the control is built from them.
      initSettings();

      Result ResultOfMachineComponentInitialization = this.initMachineComponents();
      if (ResultOfMachineComponentInitialization != Result.NO_ERROR)
        return ResultOfMachineComponentInitialization;

      // The tool controller only exists after initMachineComponents, so the library can only be
      // attached at this point.
      m_ToolController.ToolLibrary = theToolLibrary;
      try
      {
        EventsAndMessages.FireLogInfo("Starting InitControl");
        m_Settings.FirmwareVersion = String.Empty;
        this.m_MotionIO.BeginInit();

        // Work-around to get a valid LicenseKey for the ActiveX control
        FieldInfo LicenseField = typeof(AxHost).GetField("licenseKey", BindingFlags.Instance | BindingFlags.NonPublic);
        LicenseField.SetValue(m_MotionIO, "Copyright (c) 2004 ");

        // The control has to be hosted on a form and given a native handle before
        // reInitMotionIoSettings can call into it.
        this.m_MotionIO.Visible = true;
        this.m_OcxHostingForm.Controls.Add(this.m_MotionIO);

        this.m_MotionIO.EndInit();
        this.m_MotionIO.CreateNativeHandle(0);
        this.m_IsInitialized = true;
        Result anActionResult = this.reInitMotionIoSettings();
        return (anActionResult);
      }
      catch (Exception)
      {
        // On failure the control is shut down if it had been initialized. The set-up tool and the
        // test application get the exception rethrown; every other host receives EXCEPTION_RAISED.
        if (this.m_MotionIO != null)
        {
          try
          {
            this.m_MotionIO.ExitClient();
            this.m_IsMotionIOInitialized = false;
          }
          catch (Exception)
          { }
        }

        if (m_Host == HostApplication.SetUpTool || m_Host == HostApplication.TestApplication)
          throw;
      }

      return (Result.EXCEPTION_RAISED);
    }

    /// <summary>
    /// Called by the Control object to deinitialize
    /// the client and release all resources.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result ExitClient()
    {
      m_IsInitialized = false;

      if (m_Camera != null)
        m_Camera.StoreWindowSettings();

      Result ReturnValue = m_Connection.DisconnectDevice();

      if (m_MotionIO != null)
      {
        try
        {
          if (m_IsMotionIOInitialized)
          {
            int retVal = m_MotionIO.ExitClient();
            if (retVal != 0)
              return Result.CONNECTION_NOT_ESTABLISHED;
            m_IsMotionIOInitialized = false;
          }
        }
        catch (Exception)
        { }
      }
      return ReturnValue;
    }

    /// <summary>
    /// Called by the Control object. Must return a String that contains the requested Version
    /// </summary>
    /// <param name="theSubVersion">Specifies the Subversion that should be returned.
    /// </param>
    /// <param name="theVersion">Filled with the requested version number as string.</param>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result GetVersion(SubVersion theSubVersion, out String theVersion)
    {
      theVersion = String.Empty;
      Result ReturnValue = Result.NO_ERROR;
      switch (theSubVersion)
      {
        case SubVersion.INFO_FILEVERSION:
          try
          {
            Assembly Assemblydata = Assembly.GetAssembly(typeof(PritalioController));
            if (Assemblydata != null)
            {
              theVersion = Assemblydata.GetName().Version.ToString();
              return Result.NO_ERROR;
            }
            else
              ReturnValue = Result.CONNECTION_NOT_ESTABLISHED;
          }
          catch
          {
            ReturnValue = Result.EXCEPTION_RAISED;
          }
          break;
        case SubVersion.INFO_PRODUCTVERSION:
          ReturnValue = DeviceInfo.getDeviceDescription(out theVersion);
          break;
        case SubVersion.INFO_MOTIONIO:
          if (this.m_MotionIO != null)
          {
            String theVersionString = "";
            int aResult = this.m_MotionIO.GetVersion(1, ref theVersionString);
            if (aResult == 0)
            {
              theVersion = theVersionString;
              ReturnValue = Result.NO_ERROR;
            }
            else
              ReturnValue = Result.CONNECTION_NOT_ESTABLISHED;
          }
          else
            ReturnValue = Result.CONNECTION_NOT_ESTABLISHED;
          break;
        case SubVersion.INFO_FIRMWAREVERSION:
          if (this.m_DeviceInfo == null)
            ReturnValue = Result.NO_CONNECTION;
          else
            ReturnValue = this.m_DeviceInfo.GetFirmwareVersion(out theVersion);
          break;
        case SubVersion.INFO_SERIALNUMBER:
          if (this.m_DeviceInfo == null)
            ReturnValue = Result.NO_CONNECTION;
          else
            ReturnValue = this.m_DeviceInfo.GetMachineSerialNumber(ref theVersion);
          break;
        case SubVersion.INFO_BOARDVERSION:
          if (this.m_DeviceInfo == null)
            ReturnValue = Result.NO_CONNECTION;
          else
            ReturnValue = this.m_DeviceInfo.GetBoardVersionNumber(ref theVersion);
          break;
        case SubVersion.INFO_FPGAVERSION:
          if (this.m_DeviceInfo == null)
            ReturnValue = Result.NO_CONNECTION;
          else
            ReturnValue = this.m_DeviceInfo.GetFpgaVersionNumber(ref theVersion);
          break;
        default:
          ReturnValue = Result.INVALID_VERSION;
          break;
      }
      return ReturnValue;
    }


    public HostApplication Host
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Host; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // Only an actual change is applied. When a tool controller exists, its silent mode is
        // switched on for one specific host and off for all others.
        if (value!=m_Host)
        {
          m_Host = value;
          if (m_ToolController != null)
            m_ToolController.SetSilentMode(value == HostApplication.BoardMaster);
        }
      }
    }

    internal IWin32Window ApplicationMainForm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_ApplicationMainForm; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        m_ApplicationMainForm = value;
        Form MainForm = value as Form;
        if (MainForm == null)
        {
          // Own small form for hosting the ocx
          if (m_OcxHostingForm == null || m_OcxHostingForm.IsDisposed)
          {
            m_OcxHostingForm = new Form();
            m_OcxHostingForm.Visible = false;
          }
        }
        else
          m_OcxHostingForm = MainForm;
      }
    }

    internal Form OcxHostingForm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_OcxHostingForm; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_OcxHostingForm = value; }
    }

    /// <summary>
    /// These three values are fixed in the base class for every machine type and are not
    /// overridable.
    /// </summary>
    public double ReferenceHoleDistanceDefault_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return 295.0; }
    }

    public double ReferenceHoleStripThickness_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return 1.0; }
    }

    public double MaxSurfaceThickness2D_mm
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return 0.3; }
    }

    public bool IsConnected
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Connection.IsConnected; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result RestartControl()
    {
      Result ReturnValue = m_Connection.DisconnectDevice();
      if (ReturnValue != Result.NO_ERROR)
        return ReturnValue;
      ReturnValue = m_Connection.ConnectDevice();
      return ReturnValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal Result reInitMotionIoSettings()
    {
      SetMotionIOConfig();
      if (this.m_IsMotionIOInitialized)
      {
        int aResult = m_MotionIO.LoadClientSettings(this.motionIoLocation);
        if (aResult != 0)
          return Result.INIT_FAILED;
        return forwardSmcuConfigPath();
      }
      else
      {
        int anInterfaceId = 0;
        int aResult = this.m_MotionIO.InitClient(0, 0, 0, motionIoLocation, ref anInterfaceId);
        if (aResult != 0)
          return Result.NO_CONNECTION;
        this.m_IsMotionIOInitialized = true;
        return forwardSmcuConfigPath();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private Result forwardSmcuConfigPath()
    {
      // The path is forwarded only when both the machine's config path and the SMCU path are set.
      // A relative SMCU path is placed under getConfigPath.
      if (!string.IsNullOrEmpty(getConfigPath()) && !string.IsNullOrEmpty(m_SmcuConfigurationDataPath))
      {
        string aPathForSmcuConfigData = m_SmcuConfigurationDataPath;
        AddPathInformation(ref aPathForSmcuConfigData, getConfigPath());
        int aResult = this.m_MotionIO.SetConfigFileSearchPath(aPathForSmcuConfigData);
        if (aResult != 0)
          return Result.NOT_SUCCEEDED;
      }
      return Result.NO_ERROR;
    }

    internal string MachineTypeDescription
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return "GALDELIO Pritalio " + ShortMachineName;
      }
    }

    internal AxGALDELIOMotionIO MotionIO
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_MotionIO; }
    }

    public AxGALDELIOMotionIO ReferenceToMotionIoForTestApp
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (this.m_Host == HostApplication.TestApplication)
          return this.m_MotionIO;
        return null;
      }
    }

    /// <summary>
    /// Controls the configuration of the machines
    /// </summary>
    public Settings PritalioSettings
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Settings; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_Settings = value; }
    }

    public SettingsContainer SettingsForPrefController
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_SettingsForPrefController; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_SettingsForPrefController = value; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result GetDialogState(ref DialogState theDialogState)
    {
      if (this.m_SettingsForm != null && m_SettingsForm.Visible)
      {
        theDialogState = DialogState.WINDOW_MODAL;
      }
      else
        theDialogState = DialogState.NO_DIALOG;
      return Result.NO_ERROR;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void ShowSettings()
    {
      if (this.m_Settings != null)
      {
        Settings OriginalSettings = new Settings(this);
        Settings.DeepCopy(this.m_Settings, OriginalSettings);
        this.m_SettingsForm = new SettingsForm(m_Settings, this);
        if (m_SettingsForm.ShowDialog() == DialogResult.OK)
        {
          SettingSynchronization.synchronizeAllSettingsToMachine(this, PritalioSettings, true);
          PritalioSettings.SaveSettings();
          EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(ThisModuleId, 0, "",
            InfoType.MOTION, 10, "Settings Changed."));
        }
        else
          Settings.DeepCopy(OriginalSettings, this.m_Settings);
        EventsAndMessages.fireDialogClosed(Dialogs.PritalioSettings, false);
      }
    }
    #endregion

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result GetIOPort(UInt32 thePortId, out int thePortValue)
    {
      thePortValue = -1;
      if (m_MotionIO == null)
        return Result.NO_CONNECTION;
      if ((this is Pritalio_SMCU4) && this.HasUnclearedFastStop)
        return (Result.FAST_STOP_ACTIVATED);
      int aResult = m_MotionIO.GetIOPort(thePortId, ref thePortValue);
      return MotionIOConstants.ConvertMotionIOReturnValue(aResult);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result SetIOPort(UInt32 thePortId, int thePortValue)
    {
      if (m_MotionIO == null)
        return Result.NO_CONNECTION;
      int aResult = m_MotionIO.SetIOPort(thePortId, thePortValue);
      return MotionIOConstants.ConvertMotionIOReturnValue(aResult);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result SynchronizeMachine()
    {
      return this.SynchronizeMachine(-1, -1);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result SynchronizeMachine(int theWaitTime_ms, int theInterval_ms)
    {
      int Timeout_ms = 0;
      if (!this.IsConnected)
        return Result.CONNECTION_FAILED;
      if (m_MotionIO == null)
        return Result.PEN_DOWN;
      Boolean infiniteWaitingPeriodExpected = ((theWaitTime_ms < 0) && (!(theInterval_ms > 0)));

      while (true)
      {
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

        int aResultOfWaitExecutionFinished
          = m_MotionIO.WaitExecutionFinished(aSegmentTimeout);

        if ((aResultOfWaitExecutionFinished < 0) && (aResultOfWaitExecutionFinished != -3))
          return Result.NOT_SUCCEEDED;
        if (aResultOfWaitExecutionFinished >= 0)
          return Result.NO_ERROR;

        Timeout_ms += aSegmentTimeout;
        if (infiniteWaitingPeriodExpected || (Timeout_ms > theWaitTime_ms && theWaitTime_ms >= 0))
          return Result.TIMEOUT;

        System.Windows.Forms.Application.DoEvents();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result SetMotionIOConfig()
    {
      writeToMotionIoIni(PritalioSettings.TypeOfConnection, PritalioSettings.ConnectionPortID);
      return Result.NO_ERROR;
    }

    /// <summary>
    /// Reading this property creates the "GALDELIOMotionIO" folder under the configuration path if
    /// it does not exist yet. The ini file path is built inside that folder.
    /// </summary>
    private String motionIoLocation
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        String aPath = String.Empty;
        AddPathInformation(ref aPath);
        String aPathForMotionIo = aPath + "GALDELIOMotionIO";
        if (!Directory.Exists(aPathForMotionIo))
          Directory.CreateDirectory(aPathForMotionIo);
        String aMotionIoLocation = aPathForMotionIo + @"\GALDELIOMotionIO.ini";
        return aMotionIoLocation;
      }
    }


    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void writeToMotionIoIni(ConnectionType theConnectionType, int theConnectionPortID)
    {
      IniFile aIni = new IniFile();
      string aMotionIoLocation = motionIoLocation;
      string anIniItem_Settings = "GALDELIOMotionIO_Settings";
      String aPathToConfigData = getConfigPath();
      String anInterfaceType_RS232 = String.Empty;
      switch (theConnectionType)
      { 
        case ConnectionType.COM:
          anInterfaceType_RS232 = "RS232";
          break;
        case ConnectionType.USB:
          anInterfaceType_RS232 =  "USB";
          break;
        case ConnectionType.VIRTUAL:
          anInterfaceType_RS232 =  "RS232";
          break;
      }

      String aConnectionState = "1";


      Result IOItem = aIni.Write(aMotionIoLocation, anIniItem_Settings, "ConfigPath", aPathToConfigData);
      writeAndCheck(aIni, aMotionIoLocation, anIniItem_Settings, "MachineType", this.MachineTypeDescription);
      if (theConnectionPortID >= 0)
      {
        String thePortID = theConnectionPortID.ToString();
        IOItem = aIni.Write(aMotionIoLocation, anIniItem_Settings, "PortId", thePortID);
      }
      if (!string.IsNullOrEmpty(anInterfaceType_RS232))
        IOItem = aIni.Write(aMotionIoLocation, anIniItem_Settings, "InterfaceType", anInterfaceType_RS232);
      // The value -12 is treated as unset and replaced once in the settings: 10000 ms for system
      // type 9, otherwise -1. A timeout is only written when positive, so -1 leaves the Timeout
      // entry as it is.
      if (m_Settings.CommandTimeout_ms == -12)
      {
        if (this.SystemType==9)
          m_Settings.CommandTimeout_ms = 10000;
        else
          m_Settings.CommandTimeout_ms = -1;
      }
      if (m_Settings.CommandTimeout_ms > 0)
        IOItem = aIni.Write(aMotionIoLocation, anIniItem_Settings, "Timeout", m_Settings.CommandTimeout_ms);
      IOItem = aIni.Write(aMotionIoLocation, anIniItem_Settings, "Baudrate", this.Connection_Baudrate.ToString());
      IOItem = aIni.Write(aMotionIoLocation, anIniItem_Settings, "SystemType", this.SystemType.ToString());
      IOItem = aIni.Write(aMotionIoLocation, anIniItem_Settings, "ConnectionState", aConnectionState);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void writeAndCheck(IniFile theIni, string theIniFileLocation, string theIntItem, string theIniEntry, string theIniValue)
    {
      Result anActionResult = theIni.Write(theIniFileLocation, theIntItem, theIniEntry, theIniValue);
    }

    /// <summary>
    /// For short name "S62" this is "Settings_S62.xml".
    /// </summary>
    internal String defaultSettingsFileName
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      { 
        return string.Format("Settings_{0}.xml", ShortMachineName);
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    protected void initSettings()
    {
      Settings aSettings  = null;

      String aDataPath = this.m_ConfigurationDataPath;
      if (string.IsNullOrEmpty(aDataPath))
        aDataPath = Application.StartupPath;
      string aPathSeperator = string.Empty;
      if (!aDataPath.EndsWith(@"\") && !defaultSettingsFileName.StartsWith(@"\"))
        aPathSeperator = @"\";
      String aSettingsFile = string.Format("{0}{1}{2}", aDataPath, aPathSeperator, defaultSettingsFileName);

      if (!string.IsNullOrEmpty(defaultSettingsFileName))
      {
        aSettings = new Settings(this);
        aSettings.SettingsFile = aSettingsFile;
        Result ReturnValue = SettingsReaderWriter.LoadSettings(this, ref aSettings, false);
        if (ReturnValue != Result.NO_ERROR)
          aSettings = null;
      }

      if (aSettings == null)
      {
        Result ReturnValue = LoadDefaultSettings(false);
        if (ReturnValue == Result.NO_ERROR)
        {
          updateOutdatedSettings();
          aSettings = m_Settings;
          aSettings.SaveSettings();
        }
      }

      if (aSettings == null)
        createDefaultSettings(ref aSettings);

      m_Settings = aSettings;
      updateOutdatedSettings();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void createDefaultSettings(ref Settings aSettings)
    {
      aSettings = new Settings(this);
      aSettings.SettingsFile = this.defaultSettingsFileName;
      initDefaultSettings(aSettings);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void initDefaultSettings(Settings theSettings)
    {
      theSettings.JumpSpeedXY_mm_s = DefaultMovementValues.JumpSpeedXY_mm_s;
      theSettings.JumpSpeedZ_mm_s = DefaultMovementValues.JumpSpeedZ_mm_s;
      theSettings.AxisAccelerationPenDownXY_m_s = DefaultMovementValues.AxisAccelerationXY_PenDown_m_s;
      theSettings.AxisAccelerationXY_m_s = DefaultMovementValues.AxisAccelerationXY_m_s;
      theSettings.AxisAccelerationZ_m_s = DefaultMovementValues.AxisAccelerationZ_m_s;
      theSettings.MillingDepthAdjustingVelocityZ_mm_s = DefaultMovementValues.MillingDepthAdjustingVelocityZ_mm_s;
      theSettings.ToolExchangeVelocityXY_mm_s = DefaultMovementValues.ToolExchangeVelocityXY_mm_s;
      theSettings.ToolExchangeVelocityZ_mm_s = DefaultMovementValues.ToolExchangeVelocityZ_mm_s;
      initDefaultSettingsForMachine(theSettings);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddPathInformation(ref String theFilename)
    {
      AddPathInformation(ref theFilename, string.Empty);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public void AddPathInformation(ref String theFilename, string thePathInfo)
    {
      // Trimming only affects the rooted-name check. The appended name is the caller's original
      // string.
      string FilenameWithoutPathInfo = theFilename.TrimEnd(null);
      FilenameWithoutPathInfo = FilenameWithoutPathInfo.TrimStart(new Char[] { '\\' });
      if (!Path.IsPathRooted(FilenameWithoutPathInfo))
      {
        String aPathToExtend = string.Empty;
        if (!string.IsNullOrEmpty(thePathInfo))
          aPathToExtend = thePathInfo;
        else if (!string.IsNullOrEmpty(this.m_ConfigurationDataPath))
          aPathToExtend = this.m_ConfigurationDataPath;
        else
        {
          string aSettingsFile = string.Empty;
          if (m_Settings != null && !string.IsNullOrEmpty(m_Settings.SettingsFile))
            aSettingsFile = m_Settings.SettingsFile;
          aSettingsFile = aSettingsFile.TrimEnd(null);
          aSettingsFile = aSettingsFile.TrimStart(new Char[] { '\\' });
          if (!aSettingsFile.Contains("\\"))
            aPathToExtend = Application.StartupPath;
          else
            aPathToExtend = System.IO.Path.GetDirectoryName(aSettingsFile);
        }
        if (!string.IsNullOrEmpty(aPathToExtend))
        {
          string aPathSeperator = string.Empty;
          if (!aPathToExtend.EndsWith(@"\") && !theFilename.StartsWith(@"\"))
            aPathSeperator = @"\";
          theFilename = string.Format("{0}{1}{2}", aPathToExtend, aPathSeperator, theFilename);
        }
      }
    }

    public ApplicationMode ApplicationMode
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_ApplicationMode; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_ApplicationMode = value; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SpindleMotor_RotationChanged(object theSender, EventArgs theEventArgs)
    {
      this.EventsAndMessages.firePritalioControllerInfo(this, new InfoEventArgs(
                                  ThisModuleId, 0, "",
                                  InfoType.MOTION, 2, "RotationChanged"));
    }

    /// <summary>
    /// Setting false also clears the fast-stop flag, while setting true leaves it unchanged.
    /// </summary>
    public bool HasUnclearedError
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_HasUnclearedError; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        m_HasUnclearedError = value;
        if (!value)
          HasUnclearedFastStop = false;
      }
    }

    public bool HasUnclearedFastStop
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_HasUnclearedFastStop; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set { m_HasUnclearedFastStop = value; }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Result ClearError(int theErrorCode)
    {
      if (theErrorCode >= 2000)
        return Result.NO_ERROR;
      Result ReturnValue = Result.CONNECTION_NOT_ESTABLISHED;
      int aResultOFClearError = m_MotionIO.ClearError(theErrorCode);
      if (aResultOFClearError >= 0)
      {
        if (m_Startup != null)
          m_Startup.HasErrorOccuredWhileInitializing = false;
        this.HasUnclearedError = false;
        ReturnValue = CleanUpAfterError(theErrorCode);
        m_StatusLight.UpdateStatusLight();
      }
      else
        ReturnValue = MotionIOConstants.ConvertMotionIOReturnValue(aResultOFClearError);
      return ReturnValue;
    }

    public abstract Result CleanUpAfterError(int theErrorCode);

    public StatusLight StatusLight
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_StatusLight; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_StatusLight = value; }
    }

    public AxisRanges AxisRanges
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_AxisRanges; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_AxisRanges = value; }
    }

    public Cover Cover
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Cover; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_Cover = value; }
    }

    public Vacuum VacuumCleaner
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_VacuumCleaner; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_VacuumCleaner = value; }
    }

    public Pressure Pressure
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Pressure; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_Pressure = value; }
    }

    public ToolClamp Clamp
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Clamp; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_Clamp = value; }
    }

    public Pen Pen
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Pen; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_Pen = value; }
    }

    public ZAxis ZAxis
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_ZAxis; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_ZAxis = value; }
    }

    /// <summary>
    /// Read-only from outside; only the component init hooks in subclasses replace the spindle
    /// motor, through the protected field.
    /// </summary>
    public SpindleMotor SpindleMotor
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_SpindleMotor; }
    }

    public Drilling Drilling
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Drilling; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_Drilling = value; }
    }

    public Milling Milling
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Milling; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_Milling = value; }
    }

    /// <summary>
    /// Controls the movement
    /// </summary>
    public Movement Movement
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get { return m_Movement; }
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected set { m_Movement = value; }
    }
  }
}
