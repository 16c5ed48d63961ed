namespace GALDELIO.Pritalio.Machines.Machine
{
  // System namespaces
  using System;
  using System.Collections.Generic;
  using System.Windows.Forms;
  using System.Drawing;

  using GALDELIO.Core.Client.IContracts.Enumerations;
  using GALDELIO.Core.Client.IContracts.Enumerations.ID;
  using GALDELIO.Core.Client.IContracts.Enumerations.State;
  using GALDELIO.Core.Client.IContracts.Enumerations.Type;

  using GALDELIO.Core.MotionIO;
  using static GALDELIO.Core.MotionIO.Enumerations.MotionIOConstants;

  using GALDELIO.CPro2DBase.Machines.Controller;
  using GALDELIO.CPro2DBase.Machines.Enumerations;
  using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
  using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
  using GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling;

  using GALDELIO.Pritalio.Machines.SettingsManagement;
  using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
  using GALDELIO.Pritalio.Machines.ToolControlling;
  using GALDELIO.Pritalio.Machines.StateControlling.Messages;
  using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;


  public abstract partial class PritalioController : Machine2D
  {

    #region Public methods


    /// <summary>
    /// Handles the FormClosed event of the ServiceModeDialog control.
    /// </summary>
    /// <param name="sender">The source of the event.</param>
    /// <param name="e">The <see cref="System.Windows.Forms.FormClosedEventArgs" /> instance containing the event data.</param>
    private void ServiceModeDialog_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Closing the service mode dialog signals false for ServiceModeOperations.
      EventsAndMessages.fireDialogClosed(Dialogs.ServiceModeOperations, false);
    }

    /// <summary>
    /// Gets the error description output from MotionIO-DLL.
    /// </summary>
    /// <param name="theMotionIOErrorCode">The motion IO error code.</param>
    /// <param name="theDescription">The description.</param>
    /// <returns></returns>
    public Result GetErrorDescription(int theMotionIOErrorCode, out string theDescription)
    {
      // The description stays empty unless the board fills it. Any non-negative return from the
      // board counts as success.
      theDescription = String.Empty;

      if (m_MotionIO != null)
      {
        if (m_MotionIO.GetErrorDescription(theMotionIOErrorCode, ref theDescription) >= 0)
          return Result.Success;
        else
          return Result.Error_DriverSpecific;
      }

      return Result.Error_NoAccess;
    }

    /// <summary>
    /// Reads the error code of the last MIO Board command.
    /// </summary>
    /// <param name="theErrorCode">The error code.</param>
    /// <returns></returns>
    public Result GetLastError(ref Int32 theErrorCode)
    {
      // A missing motion IO and a failed board query both give Error_NoAccess, so callers cannot
      // tell them apart.
      if (m_MotionIO != null 
            && m_MotionIO.GetLastError(ref theErrorCode) == Result.Success)
        return Result.Success;

      return Result.Error_NoAccess;
    }

    /// <summary>
    /// Sends a command string to the motion IO.
    /// </summary>
    /// <param name="theCommand">The command string.</param>
    /// <returns></returns>
    public Result SendCommandString(String theCommand)
    {
      // The board's own result is passed through unchanged.
      if (m_MotionIO != null)
        return m_MotionIO.PutScriptCommand(theCommand);

      return Result.Error_NoAccess;
    }

    /// <summary>
    /// Reads the response of the last MIO Board command.
    /// </summary>
    /// <param name="theResponse">The command response.</param>
    /// <returns></returns>
    public Result GetCommandResponse(out String theResponse)
    {
      Result theResult;
      // On Error_NoAccess the caller receives an empty response.
      theResponse = String.Empty;

      if (m_MotionIO != null)
      {
        // Any failure from the board is reported as Error_DriverSpecific, and theResponse keeps
        // whatever the call left in it.
        if ((theResult = m_MotionIO.GetScriptResponse(ref theResponse)) != Result.Success)
          return Result.Error_DriverSpecific;

        return Result.Success;
      }

      return Result.Error_NoAccess;
    }


    /// <summary>
    /// Loads the default settings.
    /// </summary>
    /// <param name="doSynchronize">If set, the changes are synchronized with the hardware.</param>
    /// <returns></returns>
    public Result LoadDefaultSettings(bool doSynchronize)
    {
      Result theResult;
      String thePath;

      String theName;

      thePath = PathToDefaultSettings;

      // A missing file returns before any settings are touched.
      if (System.IO.File.Exists(thePath) == false)
      {
        return Result.Error_FileNotFound;
      }

      theName = string.Empty;
      AddPathInformation(ref theName);

      // The shipped default settings are copied over the configuration folder, overwriting the
      // files there, before SettingsReaderWriter reads into m_Settings.
      GALDELIO.Core.Utility.IOUtilities.DirectoryCopy(System.IO.Path.GetDirectoryName(thePath), theName, true, true);

      theResult = SettingsReaderWriter.LoadSettings(this, ref m_Settings, false);


      if (theResult != Result.Success) return theResult;

      // The tool controller is synchronized even when doSynchronize is false. Only the camera and
      // hardware configuration below depend on the flag.
      if (m_ToolController != null)
        m_ToolController.LoadToolHolderMagazineSettings();

      if (doSynchronize == false)
        return Result.Success;

      if (m_Camera != null)
        (m_Camera as GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Camera_IP)?.OverwriteWithDefaultSettings();

      // The loaded settings are written to the machine.
      return SettingSynchronization.synchronizeAllSettingsToMachine(this, m_Settings, true);
    }

    internal string PathToDefaultSettings
    {
      get
      {
        string theName;

        theName = string.Empty;
        AddPathInformation(ref theName);

        // Whatever base AddPathInformation writes gets the fixed subfolder appended. For example,
        // a base of "C:\App" gives "C:\App\Configuration\Application\Settings\" followed by
        // defaultSettingsFileName.
        theName = theName + "\\Configuration\\Application\\Settings\\";
        theName = theName + defaultSettingsFileName;

        return theName;

      } //Path To Default Settings
    }

    /// <summary>
    /// Gets the option availability.
    /// </summary>
    /// <param name="theOption">The option.</param>
    /// <returns></returns>
    internal GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState GetOptionAvailability(Options theOption)
    {
      switch (theOption)
      {
        case Options.ToolWidthAdjustment:
          // The option is hidden when there is no tool controller, no milling depth adjuster, or the
          // adjuster reports the feature as unsupported. The depth options below follow the same
          // rule.
          if (m_ToolController != null)
          {
            if (m_ToolController.MillingDepthAdjuster == null)
              return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;
            else if (m_ToolController.MillingDepthAdjuster.SupportsWidthAdjustment == false)
              return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;
          }
          else
          {
            return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;
          }
          return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Enabled;

       
        case Options.ToolDepthAdjustment_36mm:
          if (m_ToolController != null)
          {
            if (m_ToolController.MillingDepthAdjuster == null)
              return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;
            else if (m_ToolController.MillingDepthAdjuster.SupportsDepthAdjustment_36mm == false)
              return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;
          }
          else
          {
            return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;
          }
          return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Enabled;

        case Options.ToolDepthAdjustment_38mm:
          if (m_ToolController != null)
          {
            if (m_ToolController.MillingDepthAdjuster == null)
              return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;
            else if (m_ToolController.MillingDepthAdjuster.SupportsDepthAdjustment_38mm == false)
              return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;
          }
          else
          {
            return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;
          }
          return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Enabled;

        case Options.Camera:
          // Disabled camera availability takes precedence over the installed-camera setting, so
          // the camera option shows as disabled rather than hidden.
          if (DefaultCameraAvailability == GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Disabled)
            return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Disabled;

          if (PritalioSettings == null || PritalioSettings.Camera == null)
            return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;

          // Only TripleState.Enabled counts as installed. Every other state hides the option.
          if (PritalioSettings.Camera.HasCamera != TripleState.Enabled)
            return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;

          return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Enabled;

        default:
          break;
      }
      // Options not handled above are always hidden.
      return GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Invisible;
    }

    #endregion Public methods

    #region Internal methods

    /// <summary>
    /// Initialize the camera dialog.
    /// </summary>
    internal override void initCameraDialog()
    {
      Control theDialog = m_Camera.CameraDialog;

      // If the current dialog belongs to another thread, this method re-runs itself on that
      // dialog's UI thread and stops here. A null or disposed dialog is replaced on the calling
      // thread instead.
      if (theDialog != null && theDialog.IsDisposed == false && theDialog.InvokeRequired)
      {
        theDialog.Invoke(new GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate(initCameraDialog));
        return;
      }

      // Each call replaces the dialog with a new one. The click handler is wired only to this new
      // instance.
      m_Camera.CameraDialog = new UI.CameraDialog();
      (m_Camera.CameraDialog as UI.CameraDialog).CallActionClicked += new EventHandler<CameraOperationEventArgs>(m_Camera.CameraDialog_CallActionClicked);
    } //function initCameraDialog()

    #endregion Internal methods

    #region Private methods (inherited from Machine2D)

    public bool IsBufferFilled
    {
      get
      {
        int bufferfillsize = 0;
        Result theResult;

        // Without a motion IO the buffer always counts as not full.
        if (m_MotionIO == null)
        {
          return false;
        }

        //we have to use bufferless
        if ((theResult = m_MotionIO.GetBufferFillSize(BufferType.Bufferless, ref bufferfillsize)) == Result.Success)
        {
          if (bufferfillsize >= MaxBufferFillSize)
          {
            return true;
          }
        }

        // The result depends only on this second query. If it fails, the answer is false even when
        // the first query succeeded, so a failed read counts as "not full".
        if ((theResult = m_MotionIO.GetBufferFillSize(BufferType.BitmapBuffer, ref bufferfillsize)) == Result.Success)
        {
          if (bufferfillsize >= MaxBufferFillSize)
          {
            return true;
          }
          else
          {
            return false;
          }
        }
        else
        {
          return false;
        }
      }
    }


    /// <summary>
    /// Clears the simple limit switch error.
    /// </summary>
    /// <returns></returns>
    protected Result clearSimpleLimitSwitchError()
    {
      Result theResult;
      // The pen is raised before any axis is released, so it is up while X and Y can move again.
      this.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Up);

      // X is released before Y. Any failure returns at once, so Y, the spindle and the position
      // update are skipped.
      theResult = m_MotionIO.StartAxisProcesses(AxisID.X);
      if (theResult != Result.Success)
        return theResult;

      theResult = m_MotionIO.StartAxisProcesses(AxisID.Y);
      if (theResult != Result.Success)
        return theResult;

      // The spindle value is restored and the position re-read only after both axes are released.
      this.SpindleMotor.setRotationValueAfterAbortExecution();

      theResult = this.Movement.UpdateCurrentPosition();

      return theResult;
    } //Clear Simple Limit Switch Error

    #endregion Private methods (inherited from Machine2D)

    #region Scripting

    public List<CameraType> GetSupportedCameraTypes()
    {
      // A new list is built on every call. Machine types not listed get an empty list.
      List<CameraType> supportedCameras = new List<CameraType>();
      switch (MachineType)
      {
        case PritalioTypes.PW104:
        case PritalioTypes.E44:
        case PritalioTypes.S104:
          supportedCameras.Add(CameraType.UpwardTooling);
          break;

        case PritalioTypes.S63:
        case PritalioTypes.S103:
        case PritalioTypes.S43:
        case PritalioTypes.H103:
          supportedCameras.Add(CameraType.RightAxisCamera);
          supportedCameras.Add(CameraType.UpwardTooling);
          break;

        case PritalioTypes.H100:
        case PritalioTypes.X60:
          supportedCameras.Add(CameraType.StencilPenRecognition);
          supportedCameras.Add(CameraType.DepthLimiter);
          break;

        // Virtual machines report every camera type.
        case PritalioTypes.VIRTUAL:
        case PritalioTypes.VIRTUALLASER:
        case PritalioTypes.VIRTUALPROTOWELD:
          supportedCameras.Add(CameraType.RightAxisCamera);
          supportedCameras.Add(CameraType.StencilPenRecognition);
          supportedCameras.Add(CameraType.UpwardTooling);
          supportedCameras.Add(CameraType.DepthLimiter);
          break;
      }

      return supportedCameras;
    } //Get Supported Camera Types

    #endregion Scripting

    #region Settings management: machine kind and temporary files

    /// <summary>
    /// A machine of no known type, whose motion values therefore come from no type's defaults.
    /// </summary>
    public bool IsMachineUntypical()
    {
      return MachineType == PritalioTypes.UNDEFINED;
    }

    /// <summary>
    /// No machine type here is a PilotVision machine.
    /// </summary>
    public bool IsPilotVisionMachine()
    {
      return false;
    }

    /// <summary>
    /// A file name made of the parts, joined by '_', with the ending as extension; characters a
    /// file name cannot hold become '_'. The caller adds the path.
    /// </summary>
    public string GetTemporaryFileName(string thePrefix, string theName, string theTimeStamp, string theFileEnding)
    {
      string aName = string.Join("_", thePrefix, theName, theTimeStamp);
      foreach (char anInvalid in System.IO.Path.GetInvalidFileNameChars())
        aName = aName.Replace(anInvalid, '_');
      if (string.IsNullOrEmpty(theFileEnding))
        return aName;
      return aName + (theFileEnding.StartsWith(".") ? theFileEnding : "." + theFileEnding);
    }

    #endregion Settings management: machine kind and temporary files

    #region Heads

    /// <summary>
    /// The given head is the camera.
    /// </summary>
    public bool ActiveHeadIsCamera(HeadTypes theHead)
    {
      return theHead == HeadTypes.Camera;
    }

    #endregion Heads

    #region Camera illumination

    /// <summary>
    /// The camera illumination is an option of the machines with a camera light.
    /// </summary>
    public OptionState IlluminationOption
    {
      get { return CameraLight != null ? OptionState.Enabled : OptionState.NOT_AVAILABLE; }
    }

    #endregion Camera illumination

    #region set-up view: options these machines do not have

    /// <summary>
    /// A device option the set-up view asks about that these machines do not have: never present,
    /// its state not available, nothing measured.
    /// </summary>
    public sealed class AbsentOption
    {
      internal static readonly AbsentOption Instance = new AbsentOption(), SwitchedOff = new AbsentOption { myState = TripleState.Off };
      private TripleState myState = TripleState.Not_available;

      public bool IsPresent { get { return false; } }
      public bool IsAvailable { get { return false; } }
      public TripleState State { get { return myState; } }
      public string Barcode { get { return string.Empty; } }
      public double CurrentInMilliAmpere { get { return 0; } }
      public double CurrentAirPressureInBar { get { return 0; } }
      public bool HeadIsSCX() { return false; }
      public void ReleaseProtectClose() { }
      /// <summary>Nothing to reset on an absent option.</summary>
      public void Reset() { }
      public bool IsOverridden { get { return false; } }
      public void Activate() { }
      public bool HasNavigationAdapter { get { return false; } }
      /// <summary>An absent vacuum box has no magazine lifter of its own: the absent option answers for it, at height zero.</summary>
      public AbsentOption ToolMagazineLifter { get { return this; } }
      public AbsentOption ToolMagazine { get { return null; } }
      public double Height { get { return 0; } }
      public double RampRight { get { return 0; } }
      public double Width { get { return 0; } }
      public void LifterMagazine(bool theIsRaised) { }
      /// <summary>An absent power meter cannot be switched on.</summary>
      public bool IsEnabled { get { return false; } set { } }
      public AbsentOption PressureSensor { get { return null; } }
      public bool IsConnected { get { return false; } }
      public AbsentOption VacuumTable { get { return null; } }
      public double LowPressureLimit { get { return 0; } }
      public Result WaitForPressure(double thePressure) { return Result.FUNCTION_NOT_AVAILABLE; }
      /// <summary>An absent encoder: no parameters of its own, no encoder, relative position 0.</summary>
      public AbsentOption Parameter { get { return this; } }
      public bool HasEncoder { get { return false; } }
      public double RelativePosition { get { return 0; } }
      /// <summary>An absent device controller queues no moves: its per-axis queues are always empty.</summary>
      public System.Collections.Generic.List<object> Xmovings { get { return new System.Collections.Generic.List<object>(); } }
      public System.Collections.Generic.List<object> Ymovings { get { return new System.Collections.Generic.List<object>(); } }
      public System.Collections.Generic.List<object> Zmovings { get { return new System.Collections.Generic.List<object>(); } }
      public bool IsEmptyMovingsX() { return true; }
      public bool IsEmptyMovingsY() { return true; }
      public bool IsEmptyMovingsZ() { return true; }
      public void SetOneAxisMovement(bool theOneAxis) { }
      /// <summary>No UHF head, so no UHF service area.</summary>
      public GALDELIO.Core.Utility.Maths.Rect2D ServiceAreaUHF { get { return null; } }
      /// <summary>An absent TMCTPC device: its definition is itself, height and offset zero.</summary>
      public AbsentOption TMCTPCDefinition { get { return this; } }
      public double Offset { get { return 0; } }
    }

    public AbsentOption Air { get { return AbsentOption.Instance; } }
    public AbsentOption BarcodeScanner { get { return AbsentOption.Instance; } }
    public AbsentOption FumeExtractor { get { return AbsentOption.Instance; } }
    public AbsentOption CurrentSensor { get { return AbsentOption.Instance; } }
    public AbsentOption Pneumatics { get { return AbsentOption.Instance; } }
    /// <summary>No separate drill head: drilling is done by the main head.</summary>
    public AbsentOption DrillHead { get { return null; } }
    /// <summary>The drill head is the main head, so its offset is zero.</summary>
    public GALDELIO.Core.Utility.Point2D DrillHeadOffset { get { return new GALDELIO.Core.Utility.Point2D(0, 0); } }
    /// <summary>Whether collision detection is to watch the moves; the tool change from the set-up view switches it off.</summary>
    public bool ActivateCollisionDetection { get; set; } = true;

    #endregion

    #region material placement for the spindle start
    /// <summary>These machines have no material placement unit: placement is off, so the spindle start asks for no placed material.</summary>
    public AbsentOption MaterialPlacement { get { return AbsentOption.SwitchedOff; } }
    /// <summary>No cast link unit on these machines.</summary>
    public AbsentOption CastLink { get { return null; } }
    #endregion

    #region depth-mode switching: the switch, vacuum box and external vacuum these machines do not have
    public AbsentOption DepthModeSwitch { get { return AbsentOption.Instance; } }
    public AbsentOption VacuumBox { get { return AbsentOption.Instance; } }
    public AbsentOption ExternalVacuum { get { return AbsentOption.Instance; } }
    public bool IsExternalVacuum { get { return false; } }
    public double VacuumRampHeight { get { return 0; } }
    public double ToolDepth { get { return 0; } }
    #endregion

    #region clearing the last error after a manual readjustment
    /// <summary>Clears the machine's last error.</summary>
    public Result ResetError()
    {
      int aErrorCode = 0;
      GetLastError(ref aErrorCode);
      return ClearError(aErrorCode);
    }
    #endregion


    #region status, working mode and options the machine panel's connect and pen paths ask for
    /// <summary>The machine's status: the controller holds its refresh request itself.</summary>
    public PritalioController Status { get { return this; } }
    /// <summary>Set when the shown machine status is to be read again.</summary>
    public bool RefreshRequired { get; set; }
    /// <summary>The processing unit: the controller holds its working mode itself.</summary>
    public PritalioController Processor { get { return this; } }
    /// <summary>Working mode chosen at connect from the factory parameter.</summary>
    public GALDELIO.Core.Client.IContracts.Enumerations.Mode.WorkingMode WorkingMode { get; set; }
    /// <summary>Whether the pen goes straight back up after lowering; off unless set.</summary>
    public bool AutoPenUp { get; set; }
    /// <summary>These machines have no power meter, air-pressure controller, vacuum pump or vacuum table data.</summary>
    public AbsentOption PowerMeter { get { return AbsentOption.Instance; } }
    public AbsentOption AirPressureController { get { return AbsentOption.Instance; } }
    public AbsentOption VacuumPump { get { return AbsentOption.Instance; } }
    public AbsentOption MachineData { get { return AbsentOption.Instance; } }
    /// <summary>No Z encoder on these machines.</summary>
    public AbsentOption ZEncoder { get { return AbsentOption.Instance; } }
    /// <summary>No separate device controller with per-axis move queues: moves go straight to the motion library.</summary>
    public AbsentOption DeviceController { get { return AbsentOption.Instance; } }
    /// <summary>Controller board type: these machines have none of the boards the click move tells apart.</summary>
    public GALDELIO.CPro2DBase.Machines.Enumerations.BoardTypes CardType { get { return GALDELIO.CPro2DBase.Machines.Enumerations.BoardTypes.eNone; } }
    /// <summary>Bed height of the last Y move from bottom down.</summary>
    public double MachiningBedHeight { get; set; }
    /// <summary>Diameter of the loaded tool; 0 without one.</summary>
    public double ToolDiameter { get { return ToolController.CurrentlyLoadedTool == null ? 0 : ToolController.CurrentlyLoadedTool.ToolClass.Diameter; } }
    /// <summary>Moves the head along Y to the given position, X unchanged.</summary>
    public Result MoveAbsYForBottomToDown(double theY_mm) { return Movement.MoveAbs(Movement.GetExpectedPosition().X, theY_mm); }
    /// <summary>Backside milling mode: these machines mill no mirrored backside with origin translation.</summary>
    public GALDELIO.CPro2DBase.Machines.Enumerations.BacksideModes BacksideMode { get { return GALDELIO.CPro2DBase.Machines.Enumerations.BacksideModes.eNone; } }
    public GALDELIO.CPro2DBase.Machines.Enumerations.MirroringAxisType MirrorAxis { get { return GALDELIO.CPro2DBase.Machines.Enumerations.MirroringAxisType.eMirrorNone; } }
    /// <summary>Without a mirror axis the origin stays where it is.</summary>
    public void translateOrigin(GALDELIO.Core.Utility.Point4D thePosition, GALDELIO.CPro2DBase.Machines.Enumerations.MirroringAxisType theMirrorAxis, bool theIsBackside) { }
    /// <summary>Without a mirror axis there is no X correction to move.</summary>
    public double RecalculatedCorrectionX(ref bool theHasToMove) { theHasToMove = false; return 0; }
    /// <summary>No machine profile with head service areas on these machines.</summary>
    public AbsentOption Profile { get { return AbsentOption.Instance; } }
    /// <summary>Parameters the parameter override file sets on connect.</summary>
    public OverrideParameters Parameters { get; } = new OverrideParameters();
    public sealed class OverrideParameters
    {
      public TripleStateParameter LateralDamping { get; } = new TripleStateParameter();
      public BoolParameter ReboundHeightOffset { get; } = new BoolParameter();
      public ValueParameter ReboundHeightOffsetEntryValue { get; } = new ValueParameter();
    }
    public sealed class TripleStateParameter { public TripleState Enabled { get; set; } }
    public sealed class BoolParameter { public bool Enabled { get; set; } }
    /// <summary>A parameter's values per entry; the file sets the default entry.</summary>
    public sealed class ValueParameter
    {
      public string DefaultValue { get { return "Default"; } }
      public System.Collections.Generic.Dictionary<string, double> Values { get; } = new System.Collections.Generic.Dictionary<string, double>();
      public void SetValue(string theEntry, double theValue) { Values[theEntry] = theValue; }
    }
    /// <summary>The machine's configuration: the controller holds it; its default Z positions are those its Z axis holds.</summary>
    public PritalioController MachineConfig { get { return this; } }
    public GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes.ZAxis2DBase ZDefaults { get { return ZAxis; } }
    #endregion

    #region TMCTPC device and machine memory at the end of a process
    /// <summary>These machines have no TMCTPC device.</summary>
    public AbsentOption TMCTPCDevice { get { return AbsentOption.Instance; } }

    /// <summary>No switchable machine memory is defined for these machines: nothing to switch off.</summary>
    public static void SwitchOffMemory(PritalioController theMachine)
    {
    }
    #endregion
  }//Class Pritalio
}//Namespace
