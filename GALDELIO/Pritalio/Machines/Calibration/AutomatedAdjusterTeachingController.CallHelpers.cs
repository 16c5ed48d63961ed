/*
 * Supplies a set of static one-line helpers. Most of them take their receiver and arguments typed
 * as object, cast them to a concrete settings, parameter, tool, camera, motion, UI or delegate
 * type, and forward to a single property, method or operator. Results come back either boxed as
 * object or in the member's own type. Several helpers work in pairs through the object passed in:
 * a getter and setter of the same property, or BeginInvoke followed by EndInvoke on the same
 * delegate with the IAsyncResult from the first call. Every member is marked NoInlining, so the
 * JIT keeps each as a separate call instead of folding it into its caller. A nested EventArgs type
 * carries an AdjusterTeachingSteps value.
 */
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;
#pragma warning disable SA1001, SA1011, SA1028
namespace GALDELIO.Pritalio.Machines.Calibration
{
    public partial class AutomatedAdjusterTeachingController : SetUpStepController
    {
        /// <summary>
        /// Casts e to PritalioSettings_AdjusterRamp and returns one of its 90-degree values, as the
        /// next three helpers also do. An object of another type throws InvalidCastException, and
        /// null throws NullReferenceException when the property is read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetRampMillingDepthLowest90Deg(object e)
{
return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp)e).MillingDepthLowest_90_deg_mm;}
		
        /// <summary>
        /// Reads the upper 90-degree milling depth from the same ramp settings type. It pairs with
        /// the lowest-depth getter above to give the two depth ends for that angle.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetRampMillingDepthUpper90Deg(object e)
{
return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp)e).MillingDepthUpper_90_deg_mm;}
        /// <summary>
        /// Both calibration-point distances are read straight from the ramp settings. Nothing here
        /// converts or checks them, so any range rule lives in the settings type itself.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetRampDistanceUpperCalibrationPoint90Deg(object e)
{
return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp)e).DistanceUpperCalibrationPoint_90deg_mm;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetRampDistanceLowerCalibrationPoint90Deg(object e)
{
return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp)e).DistanceLowerCalibrationPoint_90deg_mm;}
        /// <summary>
        /// Starts the Action in e asynchronously and returns its IAsyncResult boxed as object. i
        /// must be an AsyncCallback or null, and j becomes the result's AsyncState. Any exception
        /// from the action surfaces only when EndInvoke is called.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object BeginInvokeAction(object e, object i, object j)
{
return ((System.Action)e).BeginInvoke((System.AsyncCallback)i, j);}
        /// <summary>
        /// Reads the allowed width range for the 60-degree tool from the teaching parameters. The
        /// min and max are separate properties, and nothing here enforces min not above max.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetParamsMaxWantedWidth60Deg(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).MaxWantedWidth_60deg_mm;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetParamsMinWantedWidth60Deg(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).MinWantedWidth_60deg_mm;}
        /// <summary>
        /// The 90-degree width limits come from the same parameters object as the 60-degree ones,
        /// each through its own property read.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetParamsMaxWantedWidth90Deg(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).MaxWantedWidth_90deg_mm;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetParamsMinWantedWidth90Deg(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).MinWantedWidth_90deg_mm;}
        /// <summary>
        /// Returns the width limits stored for the current tool. Any choice between the 60- and
        /// 90-degree values happens inside the parameters object, not here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetParamsMaxWantedWidthForCurrentTool(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).MaxWantedWidthForCurrentTool_mm;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetParamsMinWantedWidthForCurrentTool(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).MinWantedWidthForCurrentTool_mm;}
        /// <summary>
        /// Writes the measured width and the adjuster distance for the lower position into the
        /// teaching parameters. The value is stored as given, with no range check at this level.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetParamsWidthAtLowerPosition(object e, double value)
{
((AutomatedAdjusterTeachingParameters)e).WidthAtLowerPosition_mm = value;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetParamsDistanceAtLowerPosition(object e, double value)
{
((AutomatedAdjusterTeachingParameters)e).DistanceAtLowerPosition_mm = value;}
        /// <summary>
        /// Returns the ramp length from the ramp settings as a double, with no unit conversion
        /// applied.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetRampLengthOfAdjustingRamp(object e)
{
return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp)e).LengthOfAdjustingRamp;}
        /// <summary>
        /// Returns the smaller of two doubles; for example MathMin(2.5, 1.0) gives 1.0. If either
        /// value is NaN the result is NaN, so one NaN input defeats any clamp built on this call.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double MathMin(double e, double i)
{
return System.Math.Min( e,  i);}
        /// <summary>
        /// Casts e to MillingDepthAdjuster and asks it to move to theDistance_mm. theForceOperation
        /// is passed through unchanged, and the adjuster's Result is returned so the caller can
        /// tell success from failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result AdjusterAdjustAtDistance(object e, double theDistance_mm, bool theForceOperation)
{
return ((GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting.MillingDepthAdjuster)e).AdjustAtDistance(theDistance_mm, theForceOperation);}
        /// <summary>
        /// Appends a message to the teaching view's log. i must be a string or null; any other type
        /// throws InvalidCastException before AddToLog runs.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void TeachingViewAddToLog(object e, object i)
{
((GALDELIO.Pritalio.Machines.UI.AutomatedMillingDepthAdjusterTeaching)e).AddToLog((string)i);}
        /// <summary>
        /// Formats with two arguments; for example "{0} of {1}" with 3 and 5 gives "3 of 5". A null
        /// format throws ArgumentNullException, and a placeholder above {1} throws FormatException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StringFormatTwoArgs(object e, object i, object j)
{
return string.Format((string)e, i, j);}
        /// <summary>
        /// Returns the number of points in a List of Point2D. Read it again after RemoveAt, because
        /// removal lowers the count by one.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetPointListCount(object e)
{
return ((System.Collections.Generic.List<GALDELIO.Core.Utility.Point2D>)e).Count;}
        /// <summary>
        /// Removes the point at index i and shifts later points down by one. In a list of 3,
        /// RemoveAt(0) leaves 2 points, and the former index 1 becomes index 0. An index below 0 or
        /// at or above Count throws ArgumentOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void PointListRemoveAt(object e, int i)
{
((System.Collections.Generic.List<GALDELIO.Core.Utility.Point2D>)e).RemoveAt(i);}
        /// <summary>
        /// Reads the free-drive height from the Settings object. The setter below writes the same
        /// property, so a value read here can later be written back.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetSettingsFreeDriveHeight(object e)
{
return ((GALDELIO.Pritalio.Machines.SettingsManagement.Settings)e).FreeDriveHeight_mm;}
        /// <summary>
        /// Assigns FreeDriveHeight_mm on the given Settings instance. The change affects whatever
        /// else holds that same object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetSettingsFreeDriveHeight(object e, double value)
{
((GALDELIO.Pritalio.Machines.SettingsManagement.Settings)e).FreeDriveHeight_mm = value;}
        /// <summary>
        /// Returns the next line's position boxed as object, so it can be passed on to helpers that
        /// take object arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetParamsPositionOfNextLine(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).PositionOfNextLine_mm;}
        /// <summary>
        /// Adds two Point2D values using Point2D's own + operator and returns the result boxed.
        /// Both arguments must hold Point2D values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object AddPoints(object e, object i)
{
return (GALDELIO.Core.Utility.Point2D)e + (GALDELIO.Core.Utility.Point2D)i;}
        /// <summary>
        /// Computes e minus i with Point2D's - operator. Swapping the arguments reverses the
        /// result, so keep the order.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object SubtractPoints(object e, object i)
{
return (GALDELIO.Core.Utility.Point2D)e - (GALDELIO.Core.Utility.Point2D)i;}
        /// <summary>
        /// Returns the controller's Milling member as object. MillingMillLine expects exactly that
        /// object as e, followed by start and end Point2D values as i and j.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControllerMilling(object e)
{
return ((GALDELIO.Pritalio.Machines.Machine.PritalioController)e).Milling;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result MillingMillLine(object e, object i, object j)
{
return ((GALDELIO.Pritalio.Machines.Auxiliaries.Milling)e).MillLine((GALDELIO.Core.Utility.Point2D)i, (GALDELIO.Core.Utility.Point2D)j);}
        /// <summary>
        /// Reads the end mill tool diameter from the teaching parameters without conversion.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetParamsEndMillToolDiameter(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).EndMillTool_Diameter_mm;}
        /// <summary>
        /// Returns the controller's spindle motor as object. SpindleMotorSwitchOff casts it back to
        /// SpindleMotor and passes both flags through unchanged, returning the motor's Result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControllerSpindleMotor(object e)
{
return ((GALDELIO.Pritalio.Machines.Machine.PritalioController)e).SpindleMotor;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result SpindleMotorSwitchOff(object e, bool isForceAsynchronous, bool isSwitchOffVacuum)
{
return ((GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor.SpindleMotor)e).SwitchOff(isForceAsynchronous, isSwitchOffVacuum);}
        /// <summary>
        /// e must be a Movement2DMachines instance. The Result from MoveToPause is returned
        /// untouched, so failures are seen only by checking it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result MovementMoveToPause(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling.Movement2DMachines)e).MoveToPause();}
        /// <summary>
        /// The camera controller exposes two distinct search controllers, SearchControllerNT and
        /// SearchController. Each getter returns one of them, and they must not be mixed up when
        /// passed on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCameraSearchControllerNT(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraController)e).SearchControllerNT;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCameraSearchController(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraController)e).SearchController;}
        /// <summary>
        /// Reads the residual circle diameter of the end mill from the teaching parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetParamsEndMillResidualCircleDiameter(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).EndMill_ResidualCircleDiameter_mm;}
        /// <summary>
        /// Starts askForResultDelegate asynchronously with the found flag and measured width. It
        /// returns the IAsyncResult that EndAskForResult needs, and must be called before it on the
        /// same delegate instance.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object BeginAskForResult(object e, bool isLineFound, double theMeasuredWidth_mm, object i, object j)
{
return ((AutomatedAdjusterTeachingController.askForResultDelegate)e).BeginInvoke(isLineFound, theMeasuredWidth_mm, (System.AsyncCallback)i, j);}
        /// <summary>
        /// Processes every Windows message queued for the calling thread. Event handlers can
        /// therefore run inside this call, including ones that change state the caller relies on.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ApplicationDoEvents()
{
System.Windows.Forms.Application.DoEvents();}
        /// <summary>
        /// Blocks the calling thread for e milliseconds. 0 gives up the rest of the time slice, -1
        /// waits forever, and other negative values throw ArgumentOutOfRangeException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void ThreadSleep(int e)
{
System.Threading.Thread.Sleep(e);}
        /// <summary>
        /// Polls the IAsyncResult without blocking. It returns true once the asynchronous call has
        /// finished, whether it succeeded or threw.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsAsyncResultCompleted(object e)
{
return ((System.IAsyncResult)e).IsCompleted;}
        /// <summary>
        /// Finishes the call started by BeginAskForResult. It blocks until that call is done,
        /// rethrows any exception it raised, and returns its value boxed. The IAsyncResult must
        /// come from the same delegate's BeginInvoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object EndAskForResult(object e, object i)
{
return ((AutomatedAdjusterTeachingController.askForResultDelegate)e).EndInvoke((System.IAsyncResult)i);}
        /// <summary>
        /// Returns the parameters flag that tells whether confirmations should be asked for.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetParamsAskForConfirmations(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).AskForConfirmations;}
        /// <summary>
        /// Reads the option the user picked in the teaching result dialog. The manually entered
        /// value below is a separate property of the same dialog object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Pritalio.Machines.UI.MillingDepthAdjustmentTeachingResult.SelectedOption GetResultSelectedOperation(object e)
{
return ((GALDELIO.Pritalio.Machines.UI.MillingDepthAdjustmentTeachingResult)e).SelectedOperation;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetResultManualEnteredValue(object e)
{
return ((GALDELIO.Pritalio.Machines.UI.MillingDepthAdjustmentTeachingResult)e).ManualEnteredValue_mm;}
        /// <summary>
        /// Both getters cast e to Machine2D. One returns the largest material thickness, and the
        /// other returns which host application the machine runs under.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetMachineMaxMaterialThickness(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)e).MaxMaterialThickness2D_mm;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.CPro2DBase.Machines.Enumerations.HostApplication GetMachineHost(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)e).Host;}
        /// <summary>
        /// Returns controller members as object for the message helpers. The main form is what
        /// CommunicationShowMessage takes as its Control or window owner argument.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControllerEventsAndMessages(object e)
{
return ((GALDELIO.Pritalio.Machines.Machine.PritalioController)e).EventsAndMessages;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControllerApplicationMainForm(object e)
{
return ((GALDELIO.Pritalio.Machines.Machine.PritalioController)e).ApplicationMainForm;}
        /// <summary>
        /// Joins three strings after casting each one; a non-string argument throws
        /// InvalidCastException. Null counts as empty, so "a", null, "b" gives "ab".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StringConcatThree(object e, object i, object j)
{
return string.Concat((string)e, (string)i, (string)j);}
        /// <summary>
        /// Casts e to CommunicationController and shows a message. i is cast to Control, j to
        /// IWin32Window, n and o to strings, and the buttons and icon are passed through. It
        /// returns the DialogResult the user chose.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static System.Windows.Forms.DialogResult CommunicationShowMessage(object e, object i, object j, object n, object o, System.Windows.Forms.MessageBoxButtons s, System.Windows.Forms.MessageBoxIcon x)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication.CommunicationController)e).ShowMessage((System.Windows.Forms.Control)i, (System.Windows.Forms.IWin32Window)j, (string)n, (string)o, s, x);}
        /// <summary>
        /// Uses the object overload of string.Concat, so each argument's ToString is used and null
        /// counts as empty. For example, "Width: " and 0.5 give "Width: 0.5".
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StringConcatTwo(object e, object i)
{
return string.Concat(e, i);}
        /// <summary>
        /// Returns the fiducial search configuration as object. The three setters below change that
        /// configuration in place, so the new values apply to every holder of that object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetFiducialSearchConfig(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearch)e).FiducialSearchConfig;}
        /// <summary>
        /// Sets the expected fiducial circle diameter on the configuration without any check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetConfigFiducialCircleDiameter(object e, double i)
{
((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearchConfiguration)e).FiducialCircleDiameter = i;}
        /// <summary>
        /// Sets the minimum fiducial diameter that the configuration accepts.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetConfigMinFiducialDiameter(object e, double i)
{
((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearchConfiguration)e).MinFiducialDiameter = i;}
        /// <summary>
        /// Sets the minimum quality, in percent as the property name states, at which a fiducial is
        /// accepted.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetConfigMinFiducialQuality(object e, double i)
{
((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearchConfiguration)e).MinFiducialQuality_Percent = i;}
        /// <summary>
        /// Reads the diameter found by a fiducial search from its result object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetSearchResultDiameter(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearchResult)e).Diameter_mm;}
        /// <summary>
        /// Returns the controller's Drilling member as object. DrillingDrill casts it back and
        /// drills at the Point2D in i, returning the drill's Result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetControllerDrilling(object e)
{
return ((GALDELIO.Pritalio.Machines.Machine.PritalioController)e).Drilling;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result DrillingDrill(object e, object i)
{
return ((GALDELIO.Pritalio.Machines.Auxiliaries.Drilling)e).Drill((GALDELIO.Core.Utility.Point2D)i);}
        /// <summary>
        /// Reads and writes the machine's processing mode on the same Machine2D object. A value
        /// read first can be written back after a temporary change.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode GetMachineProcessingMode(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)e).ProcessingMode;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetMachineProcessingMode(object e, GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode i)
{
((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)e).ProcessingMode = i;}
        /// <summary>
        /// Moves the camera to the Point2D in i and returns the camera controller's Result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result CameraMoveToPosition(object e, object i)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraController)e).MoveCameraToPosition((GALDELIO.Core.Utility.Point2D)i);}
        /// <summary>
        /// Returns the camera's focus controller as object, which the two autofocus helpers cast
        /// back to Focus.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetCameraFocusController(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraController)e).FocusController;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result FocusAutoFocusAroundFocusHeight(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Focus)e).AutoFocusAroundFocusHeight();}
        /// <summary>
        /// Autofocuses around the height in i, while the helper above uses the focus height the
        /// Focus object already holds.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result FocusAutoFocusAround(object e, double i)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.Focus)e).AutoFocusAround(i);}
        /// <summary>
        /// Reads the ActiveToolId and the last distance used for milling-depth adjustment from the
        /// tool controller.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int GetToolControllerActiveToolId(object e)
{
return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)e).ActiveToolId;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetToolControllerLastUsedAdjustmentDistance(object e)
{
return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)e).LastUsedDistanceForMillingDepthAdjustment_mm;}
        /// <summary>
        /// Asks the tool controller to remove the current tool and returns its Result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ToolControllerRemoveTool(object e)
{
return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)e).RemoveTool();}
        /// <summary>
        /// Maps a tool shape to a PritalioToolType through ToolTypeExtensions. No object cast
        /// happens here, since the enum is passed directly.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static PritalioToolType GetToolTypeForAdjusterTeaching(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType theToolShapeType)
{
return GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.ToolTypeForAdjusterTeaching(theToolShapeType);}
        /// <summary>
        /// Exchanges to tool number theTool of type theToolType and returns the tool controller's
        /// Result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ToolControllerExchangeTool(object e, int theTool, PritalioToolType theToolType)
{
return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)e).ExchangeTool(theTool, theToolType);}
        /// <summary>
        /// Returns true when the calling thread is not the one that created the control's handle.
        /// Cross-thread UI access must then go through ControlInvoke.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsControlInvokeRequired(object e)
{
return ((System.Windows.Forms.Control)e).InvokeRequired;}
        /// <summary>
        /// Returns the platform line separator boxed as object, ready for the string concat
        /// helpers.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetEnvironmentNewLine()
{
return  System.Environment.NewLine;}
        /// <summary>
        /// Formats with one argument; for example "{0} mm" with 5 gives "5 mm". A placeholder of
        /// {1} or above throws FormatException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object StringFormatOneArg(object e, object i)
{
return string.Format((string)e, i);}
        /// <summary>
        /// Creates the teaching result dialog owned by the Form in e. The flag and message text are
        /// passed through, and the dialog comes back boxed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CreateTeachingResultDialog(object e, bool theWasValueMeasured, object i)
{
return GALDELIO.Pritalio.Machines.UI.MillingDepthAdjustmentTeachingResult.CreateDialog((System.Windows.Forms.Form)e, theWasValueMeasured, (string)i);}
        /// <summary>
        /// Runs the delegate in i synchronously on the control's UI thread and blocks until it
        /// returns. Its return value is passed back, or null for a void delegate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object ControlInvoke(object e, object i)
{
return ((System.Windows.Forms.Control)e).Invoke((System.Delegate)i);}
        /// <summary>
        /// Reads the control's Visible property. After HideControl it returns false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool IsControlVisible(object e)
{
return ((System.Windows.Forms.Control)e).Visible;}
        /// <summary>
        /// Reads the result dialog's HasBeenClosed flag.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetResultHasBeenClosed(object e)
{
return ((GALDELIO.Pritalio.Machines.UI.MillingDepthAdjustmentTeachingResult)e).HasBeenClosed;}
        /// <summary>
        /// Sets the tool controller's loaded tool. i must be a ToolInstance or null; anything else
        /// throws InvalidCastException.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetToolControllerCurrentlyLoadedTool(object e, object i)
{
((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)e).CurrentlyLoadedTool = (GALDELIO.Core.ToolLibrary.ToolInstance)i;}
        /// <summary>
        /// Asks the tool controller to sync tool parameters and returns its Result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static GALDELIO.Core.Client.IContracts.Enumerations.Result ToolControllerSyncToolParameters(object e)
{
return ((GALDELIO.Pritalio.Machines.ToolControlling.ToolController)e).SyncToolParameters();}
        /// <summary>
        /// Returns the absolute value; for example -0.3 gives 0.3. For doubles this never
        /// overflows, and NaN stays NaN.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double MathAbs(double e)
{
return System.Math.Abs(e);}
        /// <summary>
        /// Returns the larger of two doubles; for example -1.0 and 0.2 give 0.2. A NaN input gives
        /// NaN.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double MathMax(double e, double i)
{
return System.Math.Max( e,  i);}
        /// <summary>
        /// Reads the spacing between lines from the teaching parameters.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double GetParamsDistanceBetweenLines(object e)
{
return ((AutomatedAdjusterTeachingParameters)e).DistanceBetweenLines_mm;}
        /// <summary>
        /// Converts a machine Point2D to camera coordinates using the camera controller and returns
        /// it boxed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object CameraMachineToCameraCoordinate(object e, object i)
{
return ((GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.CameraController)e).MachineToCameraCoordinate((GALDELIO.Core.Utility.Point2D)i);}
        /// <summary>
        /// Returns the working area as object. RectangleIsInside casts it to RectangleBase and
        /// tests whether the Point2D in i lies inside it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object GetMachineSettingsWorkingArea(object e)
{
return ((GALDELIO.CPro2DBase.Machines.Settings.MachineSettings)e).WorkingArea_mm;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool RectangleIsInside(object e, object i)
{
return ((GALDELIO.Core.Utility.Maths.RectangleBase)e).IsInside((GALDELIO.Core.Utility.Point2D)i);}
        /// <summary>
        /// These are the upper-position counterparts of the lower-position setters, and they write
        /// into the same parameters object.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetParamsWidthAtUpperPosition(object e, double value)
{
((AutomatedAdjusterTeachingParameters)e).WidthAtUpperPosition_mm = value;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetParamsDistanceAtUpperTeachedPosition(object e, double value)
{
((AutomatedAdjusterTeachingParameters)e).DistanceAtUpperTeachedPosition_mm = value;}
        /// <summary>
        /// Gives the teaching view the parameters object. The view then shares that same instance
        /// with whatever else holds it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void SetTeachingViewParameters(object e, object i)
{
((GALDELIO.Pritalio.Machines.UI.AutomatedMillingDepthAdjusterTeaching)e).AdjusterTeachingParameters = (AutomatedAdjusterTeachingParameters)i;}
        /// <summary>
        /// Forwards the controller mode to the teaching view unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void TeachingViewSetControllerMode(object e, SetUpControllerMode theMode)
{
((GALDELIO.Pritalio.Machines.UI.AutomatedMillingDepthAdjusterTeaching)e).SetControllerMode(theMode);}
        /// <summary>
        /// These three read-only flags report whether the ramp, the 60-degree values and the
        /// 90-degree values are well defined. They are read from the ramp settings, not computed
        /// here.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetRampIsRampWellDefined(object e)
{
return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp)e).IsRampWellDefined;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetRampIs60DegWellDefined(object e)
{
return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp)e).Is60DegWellDefined;}
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool GetRampIs90DegWellDefined(object e)
{
return ((GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp)e).Is90DegWellDefined;}
        /// <summary>
        /// Hides the control, which sets Visible to false, so a later IsControlVisible call returns
        /// false.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void HideControl(object e)
{
((System.Windows.Forms.Control)e).Hide();}
        public partial class AdjusterTeachingStepsEventArgs : System.EventArgs
        {
            /// <summary>
            /// Backing store for Step, holding the default AdjusterTeachingSteps value until the
            /// setter is called.
            /// </summary>
            private AdjusterTeachingSteps m_Step;

            /// <summary>
            /// Plain read and write of m_Step with no validation, so any value assigned is reported
            /// back unchanged.
            /// </summary>
            public AdjusterTeachingSteps Step
            {
                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                get
                {
                    return m_Step;
                }

                [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
                set
                {
                    m_Step = value;
                }
            }
        }
    }
}
