/*
 * Static helpers for MachineSetUpController. Each one takes its target as object, casts it to a
 * concrete type, and forwards one member call or property access. The targets are machine parts,
 * the setting-up form, WinForms controls, point measurement scenarios, camera parts or reflection
 * types. None of the helpers keeps state or checks its arguments: a wrong runtime type throws
 * InvalidCastException, and a null target that the helper dereferences itself throws
 * NullReferenceException. Several helpers return an object that other helpers here accept, such as
 * GetConnection into ConnectDevice or DisconnectDevice, GetCameraSettings into GetHasCamera or
 * SetHasCamera, and GetEntryAssembly into GetAssemblyName and then GetNameOfAssembly or
 * GetVersionOfAssembly. Every helper is marked NoInlining, so the JIT keeps each one as a separate
 * call.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;

using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Connecting;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;

using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
  public partial class MachineSetUpController
  {
    #region Call helpers - Machine and auxiliaries

    /// <summary>
    /// Reads AuxiliaryClamp from a tool exchange. The argument must be a
    /// ToolExchangeWithAuxiliaryClamp at run time, so any other object throws InvalidCastException
    /// instead of returning null.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAuxiliaryClamp(object theToolExchange)
    {
      return ((ToolExchangeWithAuxiliaryClamp)theToolExchange).AuxiliaryClamp;
    }

    /// <summary>
    /// Forwards the requested SwitchState to ToolBox.SetPneumaticState and returns its Result
    /// unchanged, without inspecting it.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result SetToolBoxPneumaticState(object theToolBox, SwitchState theState)
    {
      return ((ToolBox)theToolBox).SetPneumaticState(theState);
    }

    /// <summary>
    /// The distance goes to MoveRelZ as is, so zero and negative values are not filtered here.
    /// GetMovementStepZ returns the same double type, so no conversion is needed between them.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result MoveZAxisRelative(object theZAxis, double theDistance)
    {
      return ((ZAxis2DBase)theZAxis).MoveRelZ(theDistance);
    }

    /// <summary>
    /// Both distances go to MoveRel unchanged and in X, Y order, so swapping the arguments at a
    /// call site swaps the axes.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result MoveRelative(object theMovement, double theDistanceX, double theDistanceY)
    {
      return ((Movement2DMachines)theMovement).MoveRel(theDistanceX, theDistanceY);
    }

    /// <summary>
    /// The rotation is a long, the same type GetWantedRpm returns. It is passed on with the
    /// isSwitchPneumatic flag, and whatever Result SetRotation produces comes back unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result SetSpindleRotation(object theSpindleMotor, long theRotation, bool isSwitchPneumatic)
    {
      return ((SpindleMotor)theSpindleMotor).SetRotation(theRotation, isSwitchPneumatic);
    }

    /// <summary>
    /// Returns the pen's ExpectedState as a PenState. SetPenState takes the same type, so a value
    /// read here can be passed straight back.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static PenState GetPenExpectedState(object thePen)
    {
      return ((Pen)thePen).ExpectedState;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result SetPenState(object thePen, PenState theState)
    {
      return ((Pen)thePen).SetPenState(theState);
    }

    /// <summary>
    /// Calls ForceSwitchOff, whereas SwitchVacuum below calls Switch with no target state. Both
    /// return the vacuum's Result unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result ForceVacuumSwitchOff(object theVacuum)
    {
      return ((Vacuum)theVacuum).ForceSwitchOff();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result SwitchVacuum(object theVacuum)
    {
      return ((Vacuum)theVacuum).Switch();
    }

    /// <summary>
    /// Runs StartUp on a Startup2DBase; any failure reported in the Result is left for the caller
    /// to check.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result StartUpMachine(object theStartup)
    {
      return ((Startup2DBase)theStartup).StartUp();
    }

    /// <summary>
    /// Joins four strings with string.Concat, which treats null as empty, so "a", "b", null, "d"
    /// yields "abd". A non-string argument throws InvalidCastException at its cast, before Concat
    /// runs.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ConcatStrings(object theFirst, object theSecond, object theThird, object theFourth)
    {
      return string.Concat((string)theFirst, (string)theSecond, (string)theThird, (string)theFourth);
    }

    /// <summary>
    /// GetSpindlePneumaticState and SwitchSpindlePneumatic share SwitchState, so a state read by
    /// the first can be passed directly to the second.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static SwitchState GetSpindlePneumaticState(object theSpindleMotor)
    {
      return ((SpindleMotor)theSpindleMotor).PneumaticState;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result SwitchSpindlePneumatic(object theSpindleMotor, SwitchState theState)
    {
      return ((SpindleMotor)theSpindleMotor).SwitchPneumatic(theState);
    }

    /// <summary>
    /// Calls CleanWithOneShot on the Dispenser and returns its Result as is.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result CleanDispenserWithOneShot(object theDispenser)
    {
      return ((Dispenser)theDispenser).CleanWithOneShot();
    }

    /// <summary>
    /// The owner must be a Control at run time; a Form qualifies because Form derives from Control.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void StartTestIOPortsController(object theController, object theOwner)
    {
      ((TestIOPortsController)theController).Start((Control)theOwner);
    }

    /// <summary>
    /// Returns the controller's Connection as object. ConnectDevice and DisconnectDevice cast it to
    /// Connection2DBase, so it must be that type or a subtype for those calls to work.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetConnection(object theMachine)
    {
      return ((PritalioController)theMachine).Connection;
    }

    /// <summary>
    /// DisconnectDevice and ConnectDevice each make one call on a Connection2DBase and return its
    /// Result. Nothing here orders the two calls or checks the current connection state.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result DisconnectDevice(object theConnection)
    {
      return ((Connection2DBase)theConnection).DisconnectDevice();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result ConnectDevice(object theConnection)
    {
      return ((Connection2DBase)theConnection).ConnectDevice();
    }

    /// <summary>
    /// Counts the entries of a Dictionary keyed by SetUpSteps. Keys are unique, so each step counts
    /// once whatever its bool value; for example, three steps with true, false, true give 3.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static int GetStepCount(object theSteps)
    {
      return ((Dictionary<SetUpSteps, bool>)theSteps).Count;
    }

    /// <summary>
    /// Saves through MachineSettings.SaveSettings and returns its Result. GetCameraSettings reads
    /// Camera from the same MachineSettings type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result SaveMachineSettings(object theSettings)
    {
      return ((MachineSettings)theSettings).SaveSettings();
    }

    /// <summary>
    /// Names ToolController with its full namespace, so the cast always targets the type in
    /// GALDELIO.Pritalio.Machines.ToolControlling.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActiveToolAdjustedHeightSpecified(object theToolController, bool value)
    {
      ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)theToolController).ActiveToolAdjustedHeightSpecified = value;
    }

    /// <summary>
    /// Reads IsCorrectionActive as a bool, the same type the form's correction-state setters below
    /// take.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsMovementCorrectionActive(object theMovement)
    {
      return ((Movement2DMachines)theMovement).IsCorrectionActive;
    }

    /// <summary>
    /// Returns CurrentZ2Position_mm from the movement object as a plain double, with no rounding
    /// here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetCurrentZ2Position(object theMovement)
    {
      return ((Movement2DMachines)theMovement).CurrentZ2Position_mm;
    }

    /// <summary>
    /// Invokes IsMeasuringRangePossible on AxisRanges on every call, instead of reading a property
    /// as the neighbouring helpers do.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsMeasuringRangePossible(object theAxisRanges)
    {
      return ((AxisRanges)theAxisRanges).IsMeasuringRangePossible();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool SupportsDispenser(object theMachine)
    {
      return ((PritalioController)theMachine).SupportsDispenser;
    }

    /// <summary>
    /// Casts to the fully named Settings type from SettingsManagement, not to the MachineSettings
    /// used by SaveMachineSettings and GetCameraSettings.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool UsesPneumaticPressure(object theSettings)
    {
      return ((GALDELIO.Pritalio.Machines.SettingsManagement.Settings)theSettings).UsePneumaticPressure;
    }

    /// <summary>
    /// Returns the Camera settings as object. GetHasCamera and SetHasCamera cast that object to
    /// Settings_Camera, so they work on the instance handed back here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCameraSettings(object theSettings)
    {
      return ((MachineSettings)theSettings).Camera;
    }

    /// <summary>
    /// GetHasCamera and SetHasCamera read and write the same HasCamera property, and both use
    /// TripleState.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static TripleState GetHasCamera(object theCameraSettings)
    {
      return ((Settings_Camera)theCameraSettings).HasCamera;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetHasCamera(object theCameraSettings, TripleState theState)
    {
      ((Settings_Camera)theCameraSettings).HasCamera = theState;
    }

    /// <summary>
    /// The argument must be a BacklashTestConfig; whatever its DeepCopy returns is passed back as
    /// object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CopyBacklashTestConfig(object theConfig)
    {
      return ((BacklashTestConfig)theConfig).DeepCopy();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetLaser(object theMachine)
    {
      // Casts to Machine2D, not PritalioController, so any Machine2D is accepted here.
      return ((Machine2D)theMachine).Laser;
    }

    /// <summary>
    /// Returns MirroringAxis as a MirroringAxisType value. Like GetLaser, it casts to Machine2D,
    /// whereas the main form helpers below need a PritalioController.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static MirroringAxisType GetMirroringAxis(object theMachine)
    {
      return ((Machine2D)theMachine).MirroringAxis;
    }

    /// <summary>
    /// The main form is cast to IWin32Window, so any Control or Form is accepted.
    /// GetApplicationMainForm returns the property as object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetApplicationMainForm(object theMachine, object theMainForm)
    {
      ((PritalioController)theMachine).ApplicationMainForm = (IWin32Window)theMainForm;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetApplicationMainForm(object theMachine)
    {
      return ((PritalioController)theMachine).ApplicationMainForm;
    }

    #endregion Call helpers - Machine and auxiliaries

    #region Call helpers - Setting up form

    /// <summary>
    /// Reads GaldelioMovementStepZ_mm from the form as a double, matching the parameter type of
    /// MoveZAxisRelative.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetMovementStepZ(object theForm)
    {
      return ((SettingUpMachineForm)theForm).GaldelioMovementStepZ_mm;
    }

    /// <summary>
    /// Reads GaldelioMovementStepXY_mm, a double that fits either distance argument of
    /// MoveRelative.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static double GetMovementStepXY(object theForm)
    {
      return ((SettingUpMachineForm)theForm).GaldelioMovementStepXY_mm;
    }

    /// <summary>
    /// Reads GaldelioWantedRpm as a long, the type SetSpindleRotation expects.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static long GetWantedRpm(object theForm)
    {
      return ((SettingUpMachineForm)theForm).GaldelioWantedRpm;
    }

    /// <summary>
    /// The form helpers in this region cast and forward only and do no thread marshalling
    /// themselves. InvokeIfRequired below is the helper that takes a control and an Action.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormClampState(object theForm, ToolClampState theState)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetCurrentClampState(theState);
    }

    /// <summary>
    /// Passes the flag unchanged to the form's GaldelioSetCorrectionActiveState.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormSomeCorrectionActiveState(object theForm, bool isCorrectionActive)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetCorrectionActiveState(isCorrectionActive);
    }

    /// <summary>
    /// Passes the flag unchanged to the form's GaldelioSetCorrectionActiveState.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormFieldCorrectionActiveState(object theForm, bool isCorrectionActive)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetCorrectionActiveState(isCorrectionActive);
    }

    /// <summary>
    /// Hands the bool connection state to GaldelioSetConnectionState on the form.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormConnectionState(object theForm, bool isConnected)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetConnectionState(isConnected);
    }

    /// <summary>
    /// The serial number must be a string or null; any other type throws InvalidCastException
    /// before the property is set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormSerialNumber(object theForm, object theSerialNumber)
    {
      ((SettingUpMachineForm)theForm).GaldelioCurrentSerialNumber = (string)theSerialNumber;
    }

    /// <summary>
    /// Forwards a SetUpControllerMode value to the form's SetMode.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormMode(object theForm, SetUpControllerMode theMode)
    {
      ((SettingUpMachineForm)theForm).SetMode(theMode);
    }

    /// <summary>
    /// The availability setters from here on each forward one bool to a matching Galdelio setter on
    /// the form and store nothing in this class.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormZ2Available(object theForm, bool theAvailable)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetZ2Available(theAvailable);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormLaserAvailable(object theForm, bool theAvailable)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetLaserAvailable(theAvailable);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormH100Available(object theForm, bool theAvailable)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetH100Available(theAvailable);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormSX4Available(object theForm, bool theAvailable)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetSX4Available(theAvailable);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormMeasureAxisAvailable(object theForm, bool theAvailable)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetMeasureAxisAvailable(theAvailable);
    }

    /// <summary>
    /// CalibrationType is nested in SettingUpMachineForm, so the enum comes from the form's own
    /// type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormCalibrationType(object theForm, SettingUpMachineForm.CalibrationType theType)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetCalibrationType(theType);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormDispenserAvailable(object theForm, bool theAvailable)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetDispenserAvailable(theAvailable);
    }

    /// <summary>
    /// The form takes the pneumatic state as TripleState, while the spindle helpers use
    /// SwitchState. No conversion between the two happens here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormPneumaticState(object theForm, TripleState theState)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetPneumaticState(theState);
    }

    /// <summary>
    /// Sets availability for one SetUpSteps value, the same enum that keys the dictionary counted
    /// by GetStepCount.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetFormAvailabilityOfSetUpStep(object theForm, SetUpSteps theStep, bool isAvailable)
    {
      ((SettingUpMachineForm)theForm).GaldelioSetAvailabilityOfSetUpStep(theStep, isAvailable);
    }

    #endregion Call helpers - Setting up form

    #region Call helpers - Controls

    /// <summary>
    /// theAction must be exactly an Action delegate at run time. A MethodInvoker, or any other
    /// delegate type of the same shape, throws InvalidCastException at the cast.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InvokeIfRequired(object theControl, object theAction)
    {
      ThreadSafeAccess.InvokeIfRequired((Control)theControl, (Action)theAction);
    }

    /// <summary>
    /// Control.Visible reports true only while the control and all its parents are shown, so a
    /// hidden parent gives false.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool IsVisible(object theControl)
    {
      return ((Control)theControl).Visible;
    }

    /// <summary>
    /// Both arguments are cast before ThreadSafeAccess.SafeShow is called: the form to Form and the
    /// owner to IWin32Window.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SafeShow(object theForm, object theOwner)
    {
      ThreadSafeAccess.SafeShow((Form)theForm, (IWin32Window)theOwner);
    }

    /// <summary>
    /// Control.Refresh invalidates the control and redraws it and its children at once, rather than
    /// waiting for a later paint message.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RefreshControl(object theControl)
    {
      ((Control)theControl).Refresh();
    }

    /// <summary>
    /// Calls Form.Show directly on the calling thread, without going through ThreadSafeAccess as
    /// SafeShow does.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void ShowForm(object theForm, object theOwner)
    {
      ((Form)theForm).Show((IWin32Window)theOwner);
    }

    #endregion Call helpers - Controls

    #region Call helpers - Point measurement scenario

    /// <summary>
    /// Static factory call: the machine type enum is passed through, and no argument is cast.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CreateSpindleXScenario(PritalioTypes theMachineType)
    {
      return PointMeasurementScenario.CreateSpindleX(theMachineType);
    }

    /// <summary>
    /// Y counterpart of CreateSpindleXScenario, with the same pass-through of the machine type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CreateSpindleYScenario(PritalioTypes theMachineType)
    {
      return PointMeasurementScenario.CreateSpindleY(theMachineType);
    }

    /// <summary>
    /// The tab index is an int passed unchanged, with no range check here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetActiveTab(object theScenarioController, int theTabPage)
    {
      ((PointMeasurementScenarioController)theScenarioController).SetActiveTab(theTabPage);
    }

    /// <summary>
    /// Calls the method StepOfController_set on PointMeasurementScenarioController.
    /// GetStepOfController reads StepOfController from SetUpStepController, a different type.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetStepOfScenarioController(object theScenarioController, SetUpSteps theStep)
    {
      ((PointMeasurementScenarioController)theScenarioController).StepOfController_set(theStep);
    }

    /// <summary>
    /// Sets IsScenarioReadOnly. SetCreateCalibrationReadOnly sets the separate
    /// IsCreateCalibrationReadOnly flag on the same controller.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetScenarioReadOnly(object theScenarioController, bool value)
    {
      ((PointMeasurementScenarioController)theScenarioController).IsScenarioReadOnly = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetCreateCalibrationReadOnly(object theScenarioController, bool value)
    {
      ((PointMeasurementScenarioController)theScenarioController).IsCreateCalibrationReadOnly = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void RefreshCreateCalibrationPage(object theScenarioController)
    {
      ((PointMeasurementScenarioController)theScenarioController).RefreshCreateCalibrationPage();
    }

    /// <summary>
    /// Returns GridConfiguration as object. The grid helpers below cast their argument to
    /// GridDefinition.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetGridConfiguration(object theScenarioController)
    {
      return ((PointMeasurementScenarioController)theScenarioController).GridConfiguration;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetScenarioMode(object theScenario, ScenarioMode value)
    {
      ((PointMeasurementScenario)theScenario).Mode = value;
    }

    /// <summary>
    /// Diameter and acceptable distance are written as given; no positivity check is made here.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetCircleDiameter(object theScenario, double value)
    {
      ((PointMeasurementScenario)theScenario).CircleDiameter_mm = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetAcceptableDistanceToCenter(object theScenario, double value)
    {
      ((PointMeasurementScenario)theScenario).AcceptableDistanceToCenter_mm = value;
    }

    /// <summary>
    /// Returns whatever DeepCopy produces on the PointMeasurementScenario, typed as object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CopyScenario(object theScenario)
    {
      return ((PointMeasurementScenario)theScenario).DeepCopy();
    }

    /// <summary>
    /// Only the grid is cast. Diameter, mirror flag and mode go unchanged to the static
    /// CreateCircleTestScenario factory.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object CreateCircleTestScenario(object theGrid, double theCircleDiameter_mm, bool theMirrorOnHome, ScenarioMode theMode)
    {
      return PointMeasurementScenario.CreateCircleTestScenario((GridDefinition)theGrid, theCircleDiameter_mm, theMirrorOnHome, theMode);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetLowerLeftPoint(object theGrid)
    {
      return ((GridDefinition)theGrid).LowerLeftPoint;
    }

    /// <summary>
    /// Assigning through the cast compiles only because Point2D is a reference type, so the change
    /// lands on the instance passed in.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetPointX(object thePoint, double theValue)
    {
      ((Point2D)thePoint).X = theValue;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetPointY(object thePoint, double theValue)
    {
      ((Point2D)thePoint).Y = theValue;
    }

    /// <summary>
    /// Grid spacings and point counts are written unvalidated, so zero or negative values reach
    /// GridDefinition as given.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetDistanceBetweenPointsX(object theGrid, double value)
    {
      ((GridDefinition)theGrid).DistanceBetweenPointsX_mm = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetDistanceBetweenPointsY(object theGrid, double value)
    {
      ((GridDefinition)theGrid).DistanceBetweenPointsY_mm = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetNumberOfPointsX(object theGrid, int value)
    {
      ((GridDefinition)theGrid).NumberOfPointsX = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetNumberOfPointsY(object theGrid, int value)
    {
      ((GridDefinition)theGrid).NumberOfPointsY = value;
    }

    /// <summary>
    /// The file name must be a string or null; any other object throws InvalidCastException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetOutputFileName(object theParameters, object theFileName)
    {
      ((CreateCalibrationDataParameters)theParameters).OutputFileName = (string)theFileName;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetAddToCurrentCalibration(object theParameters, bool value)
    {
      ((CreateCalibrationDataParameters)theParameters).AddToCurrentCalibration = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetDoMirroring(object theParameters, bool value)
    {
      ((CreateCalibrationDataParameters)theParameters).DoMirroring = value;
    }

    /// <summary>
    /// The point must be a Point2D or null; the same cast applies in SetLowerLeftPointCoordinates.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetMeasurementOrigin(object theParameters, object thePoint)
    {
      ((CreateCalibrationDataParameters)theParameters).MeasurementOrigin = (Point2D)thePoint;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetLowerLeftPointCoordinates(object theParameters, object thePoint)
    {
      ((CreateCalibrationDataParameters)theParameters).LowerLeftPointCoordinates = (Point2D)thePoint;
    }

    #endregion Call helpers - Point measurement scenario

    #region Call helpers - Step controller

    /// <summary>
    /// SetLastExecutionResult and GetLastExecutionResult write and read the same
    /// LastExecutionResult property of SetUpStepController.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetLastExecutionResult(object theStepController, SetUpStepController.ExecutionResult value)
    {
      ((SetUpStepController)theStepController).LastExecutionResult = value;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static SetUpStepController.ExecutionResult GetLastExecutionResult(object theStepController)
    {
      return ((SetUpStepController)theStepController).LastExecutionResult;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static SetUpSteps GetStepOfController(object theStepController)
    {
      return ((SetUpStepController)theStepController).StepOfController;
    }

    #endregion Call helpers - Step controller

    #region Call helpers - Camera

    /// <summary>
    /// Passes the CameraParameterSetTypes value to the controller and returns its Result unchanged.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Result LoadCameraParameters(object theCameraController, CameraParameterSetTypes theParameterSet)
    {
      return ((CameraController)theCameraController).LoadCameraParameters(theParameterSet);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetCameraOperationController(object theCameraController)
    {
      return ((CameraController)theCameraController).CameraOperationController;
    }

    /// <summary>
    /// The dialog must be a CameraDialog, and the HostApplication value is forwarded unchanged to
    /// UpdateView.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void UpdateCameraDialogView(object theCameraDialog, HostApplication theHostApplication)
    {
      ((CameraDialog)theCameraDialog).UpdateView(theHostApplication);
    }

    /// <summary>
    /// The view must be a Form; it is stored in the controller's CameraDialog property.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void SetCameraView(object theCameraController, object theCameraView)
    {
      ((CameraController)theCameraController).CameraDialog = (Form)theCameraView;
    }

    #endregion Call helpers - Camera

    #region Call helpers - Assembly information

    /// <summary>
    /// Assembly.GetEntryAssembly can return null when there is no managed entry point, for example
    /// when called from unmanaged code. GetAssemblyName would then throw NullReferenceException.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetEntryAssembly()
    {
      return Assembly.GetEntryAssembly();
    }

    /// <summary>
    /// Returns the AssemblyName from Assembly.GetName, which GetNameOfAssembly and
    /// GetVersionOfAssembly then read.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAssemblyName(object theAssembly)
    {
      return ((Assembly)theAssembly).GetName();
    }

    /// <summary>
    /// Returns the simple name from AssemblyName.Name, typed as object.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetNameOfAssembly(object theAssemblyName)
    {
      return ((AssemblyName)theAssemblyName).Name;
    }

    /// <summary>
    /// Returns AssemblyName.Version as object, so callers must cast it back to Version.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetVersionOfAssembly(object theAssemblyName)
    {
      return ((AssemblyName)theAssemblyName).Version;
    }

    #endregion Call helpers - Assembly information
  }
}
