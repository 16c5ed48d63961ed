using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;

using PritalioSettings = GALDELIO.Pritalio.Machines.SettingsManagement.Settings;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Controller of the setup step that teaches the camera settings.
    /// </summary>
    public partial class TeachCameraSettingsController : SetUpStepController
    {
        #region Helper Methods

        /// <summary>
        /// Gets the expected position of the movement.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetExpectedPosition(object movement)
        {
            // The cast throws InvalidCastException when the argument is not a Movement2DMachines.
            // Null passes the cast, and the member call then throws NullReferenceException. The
            // same cast-then-call pattern, with the same failure modes, holds for every helper in
            // this region.
            return ((Movement2DMachines)movement).GetExpectedPosition();
        }

        /// <summary>
        /// Gets the working area of the machine settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetWorkingArea(object settings)
        {
            // Returns the working area object itself, as exposed by the settings.
            return ((MachineSettings)settings).WorkingArea_mm;
        }

        /// <summary>
        /// Checks whether the point lies inside the rectangle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsInside(object rectangle, object point)
        {
            // Both casts must succeed before the check runs. A rectangle or point of another type
            // fails with InvalidCastException, not with a false result.
            return ((RectangleBase)rectangle).IsInside((Point2D)point);
        }

        /// <summary>
        /// Gets the working mode of the parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static TeachCameraSettings.Mode GetWorkingMode(object parameters)
        {
            // Callers branch on this mode, so the value is read fresh on each call rather than
            // cached here.
            return ((TeachCameraSettings)parameters).WorkingMode;
        }

        /// <summary>
        /// Gets the main form of the application.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetApplicationMainForm(object controller)
        {
            // The returned form is passed on as the owner of service message boxes. It must be a
            // window handle holder, or the IWin32Window cast in ShowServiceMessageBox fails.
            return ((PritalioController)controller).ApplicationMainForm;
        }

        /// <summary>
        /// Concatenates two strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concat(object first, object second)
        {
            // string.Concat treats a null argument as an empty string, so a null first or second
            // part yields the other part alone. A non-string argument still fails the cast.
            return string.Concat((string)first, (string)second);
        }

        /// <summary>
        /// Shows a service message box.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowServiceMessageBox(object owner, object text, object caption, MessageBoxButtons theButtons, MessageBoxIcon theIcon)
        {
            // Blocks until the operator closes the box. When called off the UI thread, the owner
            // window belongs to another thread.
            return UIHelper.ShowServiceMessageBox((IWin32Window)owner, (string)text, (string)caption, theButtons, theIcon);
        }

        /// <summary>
        /// Starts the dialog function asynchronously.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object BeginInvokeDialog(object function, object callback, object state)
        {
            // Delegate BeginInvoke runs the dialog function on a thread-pool thread and returns at
            // once. The returned IAsyncResult is what IsCompleted polls. The callback may be null,
            // in which case nothing is called on completion.
            return ((Func<DialogResult>)function).BeginInvoke((AsyncCallback)callback, state);
        }

        /// <summary>
        /// Processes the pending window messages.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void DoEvents()
        {
            // Pumps the UI message queue on the calling thread. Event handlers, including ones of
            // this controller, can run re-entrantly inside this call.
            Application.DoEvents();
        }

        /// <summary>
        /// Suspends the current thread.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Sleep(int milliseconds)
        {
            // Blocks the calling thread. On the UI thread, no messages are processed during the
            // wait unless DoEvents is called between sleeps.
            Thread.Sleep(milliseconds);
        }

        /// <summary>
        /// Checks whether the asynchronous operation is completed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsCompleted(object asyncResult)
        {
            // Only reports completion. The dialog's DialogResult is obtained by ending the
            // delegate invocation, which this helper does not do.
            return ((IAsyncResult)asyncResult).IsCompleted;
        }

        /// <summary>
        /// Gets the search controller of the camera.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSearchController(object cameraController)
        {
            // Used for single fiducial searches, as distinct from the NT and spiral search
            // controllers further below.
            return ((CameraController)cameraController).SearchController;
        }

        /// <summary>
        /// Gets the configuration of the fiducial search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFiducialSearchConfig(object fiducialSearch)
        {
            // Returns the configuration object the search uses. Diameter setters applied to it
            // below therefore affect the next search through this FiducialSearch.
            return ((FiducialSearch)fiducialSearch).FiducialSearchConfig;
        }

        /// <summary>
        /// Gets the current tool diameter of the parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetCurrentToolDiameter(object parameters)
        {
            // The tool diameter in millimetres taught for the current step. Callers derive
            // fiducial circle, minimum and maximum diameters from it.
            return ((TeachCameraSettings)parameters).CurrentToolDiameter_mm;
        }

        /// <summary>
        /// Sets the fiducial circle diameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetFiducialCircleDiameter(object configuration, double value)
        {
            ((FiducialSearchConfiguration)configuration).FiducialCircleDiameter = value;
        }

        /// <summary>
        /// Sets the minimum fiducial diameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMinFiducialDiameter(object configuration, double value)
        {
            ((FiducialSearchConfiguration)configuration).MinFiducialDiameter = value;
        }

        /// <summary>
        /// Sets the maximum fiducial diameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMaxFiducialDiameter(object configuration, double value)
        {
            ((FiducialSearchConfiguration)configuration).MaxFiducialDiameter = value;
        }

        /// <summary>
        /// Sets the fiducial values of the fiducial search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result SetFiducialValues(object fiducialSearch)
        {
            // Applies the previously set configuration diameters to the search. It must be called
            // after the setters, or the search keeps its old values.
            return ((FiducialSearch)fiducialSearch).SetFiducialValues();
        }

        /// <summary>
        /// Shows a service information.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowServiceInfo(object owner, object text)
        {
            // Shows a service information box without a caption. An overload with a caption
            // follows.
            return UIHelper.ShowServiceInfo((IWin32Window)owner, (string)text);
        }

        /// <summary>
        /// Gets the number of fiducial search results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetResultCount(object results)
        {
            // The cast requires exactly a List<FiducialSearchResult>. Zero means the search found
            // no fiducial.
            return ((List<FiducialSearchResult>)results).Count;
        }

        /// <summary>
        /// Gets the X position of the fiducial search result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPosX(object searchResult)
        {
            // Together with GetPosY, gives the found fiducial position in the search's own
            // coordinate frame.
            return ((FiducialSearchResult)searchResult).PosX;
        }

        /// <summary>
        /// Gets the Y position of the fiducial search result.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPosY(object searchResult)
        {
            // Pairs with GetPosX. Both are read from the same result entry.
            return ((FiducialSearchResult)searchResult).PosY;
        }

        /// <summary>
        /// Gets the distance between two points.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetDistance(object point, object otherPoint)
        {
            // Yields a Euclidean distance between two points, never negative. It is used to
            // compare a found position against an expected one.
            return ((Point2D)point).DistanceTo((Point2D)otherPoint);
        }

        /// <summary>
        /// Gets the absolute value.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Abs(double value)
        {
            // Lets a signed deviation be compared against a positive tolerance. For example,
            // Abs(-0.03) = 0.03.
            return Math.Abs(value);
        }

        /// <summary>
        /// Clears the fiducial search results.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void ClearResults(object results)
        {
            ((List<FiducialSearchResult>)results).Clear();
        }

        /// <summary>
        /// Concatenates three objects.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concat(object first, object second, object third)
        {
            // This overload takes any objects. Non-string values contribute their ToString() text
            // and null contributes nothing, so numbers can be joined into messages directly.
            return string.Concat(first, second, third);
        }

        /// <summary>
        /// Gets the angle of the given coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double Atan2(double y, double x)
        {
            // The argument order is y first, then x. The result is in radians in the range -π to
            // π. For example, Atan2(1, 1) ≈ 0.785 (45°), and Atan2(0, -1) = π.
            return Math.Atan2(y, x);
        }

        /// <summary>
        /// Shows a service information with caption.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowServiceInfo(object owner, object text, object caption)
        {
            // Same as the two-argument ShowServiceInfo, but with an explicit caption.
            return UIHelper.ShowServiceInfo((IWin32Window)owner, (string)text, (string)caption);
        }

        /// <summary>
        /// Synchronizes the machine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result SynchronizeMachine(object machine)
        {
            // The Result must be checked by callers. A failed synchronization leaves positions
            // that later moves rely on unconfirmed.
            return ((Machine2D)machine).SynchronizeMachine();
        }

        /// <summary>
        /// Gets the head of the controller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetHead(object controller)
        {
            // Returns the drilling head of the controller, the reference against which camera
            // offsets are taught.
            return ((PritalioController)controller).Head;
        }

        /// <summary>
        /// Translates the text with the given argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Translate(object text, object argument)
        {
            // The argument is substituted into the translated text, so the placeholder must exist
            // in every translation.
            return TranslationController.tr((string)text, argument);
        }

        /// <summary>
        /// Gets the last drilled position of the parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetLastDrilledPosition(object parameters)
        {
            // The position of the last drilled hole. The camera later searches for that hole to
            // derive the offset between head and camera.
            return ((TeachCameraSettings)parameters).LastDrilledPosition_mm;
        }

        /// <summary>
        /// Subtracts the second point from the first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Subtract(object minuend, object subtrahend)
        {
            // The result is the minuend minus the subtrahend, so operand order decides the sign of
            // the offset. For example, a found position minus a drilled position gives the
            // camera-to-head displacement.
            return (Point2D)minuend - (Point2D)subtrahend;
        }

        /// <summary>
        /// Gets the dispenser offset of the parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDispenserOffset(object parameters)
        {
            // Read from the teach parameters, not from the saved dispenser settings.
            return ((TeachCameraSettings)parameters).DispenserOffset_mm;
        }

        /// <summary>
        /// Gets the current position of the movement.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCurrentPosition(object movement)
        {
            // The position currently reported by the movement, which can differ from
            // GetExpectedPosition while a move is pending.
            return ((Movement2DMachines)movement).CurrentPosition_mm;
        }

        /// <summary>
        /// Multiplies the point with the factor.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Multiply(double factor, object point)
        {
            // The scalar comes first. A factor of -1 reverses an offset's direction.
            return factor * (Point2D)point;
        }

        /// <summary>
        /// Gets the camera offset of the parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetCameraOffset(object parameters)
        {
            // The camera offset held in the teach parameters, distinct from
            // Settings_Camera.Offset_mm returned by GetOffset.
            return ((TeachCameraSettings)parameters).CameraOffset_mm;
        }

        /// <summary>
        /// Gets the new line string of the environment.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetNewLine()
        {
            // Platform line break, used to split service texts over several lines.
            return Environment.NewLine;
        }

        /// <summary>
        /// Concatenates four strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Concat(object first, object second, object third, object fourth)
        {
            // All four parts must be strings or null. Null parts are treated as empty strings.
            return string.Concat((string)first, (string)second, (string)third, (string)fourth);
        }

        /// <summary>
        /// Sets the status message of the dialog.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetStatusMessage(object dialog, object message)
        {
            ((TeachCameraSettingsDialog)dialog).StatusMessage = (string)message;
        }

        /// <summary>
        /// Sets the measure offset step of the parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetMeasureOffsetStep(object parameters, TeachCameraSettings.CurrentMeasureOffsetStep value)
        {
            ((TeachCameraSettings)parameters).MeasureOffsetStep = value;
        }

        /// <summary>
        /// Sets the dialog result of the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDialogResult(object form, DialogResult result)
        {
            ((Form)form).DialogResult = result;
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CloseForm(object form)
        {
            ((Form)form).Close();
        }

        /// <summary>
        /// Checks whether all values of the point are positive.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool AreAllValuesPositive(object point, bool flag)
        {
            // The flag is forwarded unchanged to Point2D.AreAllValuesPositive.
            return ((Point2D)point).AreAllValuesPositive(flag);
        }

        /// <summary>
        /// Gets the setup step of the controller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static SetUpSteps GetStepOfController(object controller)
        {
            // Identifies which setup step this controller drives, so shared code can branch per
            // step.
            return ((SetUpStepController)controller).StepOfController;
        }

        /// <summary>
        /// Clears the overlay of the camera.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result ClearOverlay(object cameraController)
        {
            // Clears previously drawn overlays so that circles from an earlier step are not left
            // on the image.
            return ((CameraController)cameraController).ClearOverlay();
        }

        /// <summary>
        /// Shows a circle overlay on the camera image.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int ShowCircleOverlay(object cameraController, int overlayIndex, double diameter)
        {
            // Draws a circle at the given overlay index. The returned int is passed through as
            // reported by the camera controller.
            return ((CameraController)cameraController).ShowCircleOverlay(overlayIndex, diameter);
        }

        /// <summary>
        /// Sets the state of the crosshair.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result SetCrosshairState(object cameraController, bool state)
        {
            // True shows the crosshair and false hides it. The Result reports failure.
            return ((CameraController)cameraController).SetCrosshairState(state);
        }

        /// <summary>
        /// Gets the NT search controller of the camera.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSearchControllerNT(object cameraController)
        {
            // Returns the NT search controller, distinct from SearchController and
            // SpiralFiducialSearchController.
            return ((CameraController)cameraController).SearchControllerNT;
        }

        /// <summary>
        /// Gets the fiducial circle diameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetFiducialCircleDiameter(object configuration)
        {
            // Read back so that the configuration can be restored after a temporary change.
            return ((FiducialSearchConfiguration)configuration).FiducialCircleDiameter;
        }

        /// <summary>
        /// Gets the minimum fiducial diameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMinFiducialDiameter(object configuration)
        {
            // Read together with the maximum to save the accepted diameter band before overriding
            // it.
            return ((FiducialSearchConfiguration)configuration).MinFiducialDiameter;
        }

        /// <summary>
        /// Gets the maximum fiducial diameter.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetMaxFiducialDiameter(object configuration)
        {
            // The upper bound of the accepted diameter band. Read together with the minimum.
            return ((FiducialSearchConfiguration)configuration).MaxFiducialDiameter;
        }

        /// <summary>
        /// Gets the settings of the machine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSettings2D(object machine)
        {
            // The machine's 2D settings, from which fiducial settings are taken.
            return ((Machine2D)machine).Settings2D;
        }

        /// <summary>
        /// Gets the fiducial settings of the machine settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFiducialSettings(object settings)
        {
            // The cast requires the MachineSettings type. Callers pass the result of
            // GetSettings2D.
            return ((MachineSettings)settings).FiducialSettings;
        }

        /// <summary>
        /// Gets the fiducial parameters of the fiducial settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetFiducialParameters(object fiducialSettings)
        {
            // The parameter set holding the fiducial quality read below.
            return ((Settings_FiducialsNT)fiducialSettings).FiducialParameters;
        }

        /// <summary>
        /// Gets the fiducial quality of the parameter set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static int GetFiducialQuality(object parameterSet)
        {
            // An integer quality threshold taken from the stored parameter set.
            return ((Settings_FiducialsNT_ParameterSet)parameterSet).FiducialQuality;
        }

        /// <summary>
        /// Appends a formatted string to the builder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object AppendFormat(object builder, object format, object argument)
        {
            // {0} in the format receives the argument. A malformed format string throws
            // FormatException. Returns the same builder for chaining.
            return ((StringBuilder)builder).AppendFormat((string)format, argument);
        }

        /// <summary>
        /// Appends a string to the builder.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Append(object builder, object text)
        {
            // A null text appends nothing. Returns the same builder.
            return ((StringBuilder)builder).Append((string)text);
        }

        /// <summary>
        /// Gets the zero point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetZeroPoint()
        {
            // Used as the origin or a reset value for offsets.
            return Point2D.Zero;
        }

        /// <summary>
        /// Gets the events and messages of the controller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetEventsAndMessages(object controller)
        {
            // Gives access to the communication controller used for ShowInfo.
            return ((PritalioController)controller).EventsAndMessages;
        }

        /// <summary>
        /// Gets the main application form of the machine.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMainApplicationForm(object machine)
        {
            // Owner for ShowInfo, which requires a Control.
            return ((Machine2D)machine).MainApplicationForm;
        }

        /// <summary>
        /// Shows an information by the communication controller.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult ShowInfo(object communicationController, object owner, object text)
        {
            // The owner must be a Control, which is stricter than the IWin32Window used by
            // UIHelper.
            return ((CommunicationController)communicationController).ShowInfo((Control)owner, (string)text);
        }

        /// <summary>
        /// Gets the spiral fiducial search controller of the camera.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpiralFiducialSearchController(object cameraController)
        {
            // May be replaced through SetSpiralFiducialSearchController, so read it again after a
            // swap.
            return ((CameraController)cameraController).SpiralFiducialSearchController;
        }

        /// <summary>
        /// Sets the spiral fiducial search controller of the camera.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpiralFiducialSearchController(object cameraController, object searchController)
        {
            ((CameraController)cameraController).SpiralFiducialSearchController = (SpiralSearchController)searchController;
        }

        /// <summary>
        /// Gets the parameters of the spiral search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetSpiralSearchParameters(object searchController)
        {
            // Returns the parameter object in use. Setters applied to it change the next Run.
            return ((SpiralSearchController)searchController).Parameters;
        }

        /// <summary>
        /// Sets the parameters of the spiral search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetSpiralSearchParameters(object searchController, object searchParameters)
        {
            ((SpiralSearchController)searchController).Parameters = (SpiralSearchParameters)searchParameters;
        }

        /// <summary>
        /// Sets the area length of the spiral search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAreaLength(object searchParameters, double value)
        {
            ((SpiralSearchParameters)searchParameters).AreaLength_mm = value;
        }

        /// <summary>
        /// Sets whether the spiral search asks for acceptance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetAskForAcceptance(object searchParameters, bool value)
        {
            ((SpiralSearchParameters)searchParameters).AskForAcceptance = value;
        }

        /// <summary>
        /// Sets the distance threshold for direct acceptance of the spiral search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDistanceThresholdForDirectAcceptance(object searchParameters, double value)
        {
            ((SpiralSearchParameters)searchParameters).DistanceThresholdForDirectAcceptance_mm = value;
        }

        /// <summary>
        /// Sets the time to show the fiducial in the spiral search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetShowFiducialTime(object searchParameters, double value)
        {
            ((SpiralSearchParameters)searchParameters).ShowFiducialTime_s = value;
        }

        /// <summary>
        /// Sets whether manual centering is used if nothing is found.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetManualCenteringIfNotFound(object searchParameters, bool value)
        {
            ((SpiralSearchParameters)searchParameters).ManualCenteringIfNotFound = value;
        }

        /// <summary>
        /// Gets whether manual centering is forced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool GetForceManualCentering(object searchParameters)
        {
            // Read so that the previous value can be restored after a forced manual centering.
            return ((SpiralSearchParameters)searchParameters).ForceManualCentering;
        }

        /// <summary>
        /// Sets whether manual centering is forced.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetForceManualCentering(object searchParameters, bool value)
        {
            ((SpiralSearchParameters)searchParameters).ForceManualCentering = value;
        }

        /// <summary>
        /// Checks whether the parameters are in automatic mode.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsAutomaticMode(object parameters)
        {
            // In automatic mode, operator prompts and acceptance steps can be skipped.
            return ((TeachCameraSettings)parameters).IsAutomaticMode;
        }

        /// <summary>
        /// Checks whether the spiral search is running.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool IsOperationRunning(object searchController)
        {
            // Polled to wait until a spiral search has finished before moving or reading results.
            return ((SpiralSearchController)searchController).IsOperationRunning;
        }

        /// <summary>
        /// Runs the spiral search with the given configuration.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result RunSpiralSearch(object searchController, object configuration)
        {
            // Runs with the given configuration, so its fiducial diameters must be set first.
            return ((SpiralSearchController)searchController).Run((FiducialSearchConfiguration)configuration);
        }

        /// <summary>
        /// Concatenates all strings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object ConcatAll(object parts)
        {
            // Null elements are treated as empty strings. The array itself must be a string[].
            return string.Concat((string[])parts);
        }

        /// <summary>
        /// Creates a deep copy of the point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object DeepCopy(object point)
        {
            // Yields an independent copy, so later moves or edits do not alter the stored point.
            return ((Point3D)point).DeepCopy();
        }

        /// <summary>
        /// Gets the X value of the point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetX(object point)
        {
            // Only X and Y are read. Z of the Point3D is ignored by these helpers.
            return ((Point3D)point).X;
        }

        /// <summary>
        /// Gets the Y value of the point.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetY(object point)
        {
            // Pairs with GetX for a 2D move.
            return ((Point3D)point).Y;
        }

        /// <summary>
        /// Moves absolute to the given coordinates.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result MoveAbs(object movement, double x, double y)
        {
            // An absolute move in millimetres. Callers must check the Result before reading the
            // position.
            return ((Movement2DMachines)movement).MoveAbs(x, y);
        }

        /// <summary>
        /// Gets the measured distance of the spiral search.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetMeasuredDistance(object searchController)
        {
            // The distance measured by the last spiral search, meaningful only after Run
            // succeeded.
            return ((SpiralSearchController)searchController).MeasuredDistance_mm;
        }

        /// <summary>
        /// Gets the distance between two points.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetPointDistance(object point, object otherPoint)
        {
            // Same computation as GetDistance, with the same non-negative result.
            return ((Point2D)point).DistanceTo((Point2D)otherPoint);
        }

        /// <summary>
        /// Adds two points.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object Add(object first, object second)
        {
            // Adds an offset to a position. For example, a position plus a camera offset gives a
            // camera target.
            return (Point2D)first + (Point2D)second;
        }

        /// <summary>
        /// Moves absolute to the given position.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result MoveAbs(object movement, object position)
        {
            // Point overload of MoveAbs. The position must be a Point2D.
            return ((Movement2DMachines)movement).MoveAbs((Point2D)position);
        }

        /// <summary>
        /// Gets the offset of the camera settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetOffset(object cameraSettings)
        {
            // The offset in the stored camera settings, as opposed to the taught parameters.
            return ((Settings_Camera)cameraSettings).Offset_mm;
        }

        /// <summary>
        /// Sets whether the event is cancelled.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCancel(object eventArgs, bool cancel)
        {
            ((CancelEventArgs)eventArgs).Cancel = cancel;
        }

        /// <summary>
        /// Gets the dialog result of the form.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static DialogResult GetDialogResult(object form)
        {
            // Checked in closing handlers to tell operator cancel from completion.
            return ((Form)form).DialogResult;
        }

        /// <summary>
        /// Gets the dispenser settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDispenser(object settings)
        {
            // The cast requires the Pritalio Settings type, not MachineSettings.
            return ((PritalioSettings)settings).Dispenser;
        }

        /// <summary>
        /// Sets the default offset of the dispenser.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetDefaultOffsetXY(object dispenser, object offset)
        {
            ((PritalioSettings_Dispenser)dispenser).DefaultOffsetXY_mm = (Point2D)offset;
        }

        /// <summary>
        /// Sets the current offset of the dispenser.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void SetCurrentOffsetXY(object dispenser, object offset)
        {
            ((PritalioSettings_Dispenser)dispenser).CurrentOffsetXY_mm = (Point2D)offset;
        }

        /// <summary>
        /// Saves the machine settings.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result SaveSettings(object settings)
        {
            // Persists all changes made on the settings object. Its Result tells whether they were
            // stored.
            return ((MachineSettings)settings).SaveSettings();
        }

        /// <summary>
        /// Gets the camera focus distance to the surface.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetCameraFocusDistanceToSurface(object settings)
        {
            // The configured focus distance, compared against the taught focus height.
            return ((PritalioSettings)settings).CameraFocusDistanceToSurface_mm;
        }

        /// <summary>
        /// Gets the camera focus height of the parameters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static double GetCameraFocusHeight(object parameters)
        {
            // The focus height taught in this step, in millimetres.
            return ((TeachCameraSettings)parameters).CameraFocusHeight_mm;
        }

        /// <summary>
        /// Gets the default offset of the dispenser.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetDefaultOffsetXY(object dispenser)
        {
            // Read so that the current dispenser offset can be set from the default.
            return ((PritalioSettings_Dispenser)dispenser).DefaultOffsetXY_mm;
        }

        /// <summary>
        /// Calibrates the camera.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void CalibrateCamera(object cameraController)
        {
            ((CameraController)cameraController).CameraOperationController.ExecuteOperation(CameraDialogActions.CalibrateCamera);
        }

        #endregion Helper Methods
    }
}
