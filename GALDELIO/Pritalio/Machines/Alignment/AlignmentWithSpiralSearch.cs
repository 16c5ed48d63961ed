/*
 * Aligns a workpiece by finding fiducial marks with a camera spiral search and building a
 * transformation from their nominal and measured positions. CalculateTranslateScaleRotateAlignment
 * either makes up offsets on a virtual machine or calls executeSearch. executeSearch registers the
 * FIDUCIALAID operation, makes sure the camera dialog is up, orders the fiducials into a short
 * path from near the bottom-left, and calls getCorrectPosition for each one. getCorrectPosition
 * moves the camera, sets focus over the Z and ZAxis1 axes through applyZ2Correction, configures
 * diameter and quality limits, and runs a fresh spiral search controller, retrying when that
 * controller asks. The focus height found at the first fiducial is reused for the rest, and ZAxis1
 * is restored only after the last.
 */
using ID = GALDELIO.Core.Client.IContracts.Enumerations.ID;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using Result = GALDELIO.Core.Client.IContracts.Enumerations.Result;

namespace GALDELIO.Pritalio.Machines.Alignment
{
    /// <summary>
    /// Keeps the spiral search parameters that each search attempt reads; all machine access goes
    /// through the controller handed to the base constructor.
    /// </summary>
    public class AlignmentWithSpiralSearch : CPro2DBase.Machines.Alignment.AlignmentController
    {
        /// <summary>
        /// May be null; getCorrectPosition then replaces it with a default set built from (10,
        /// false, 0, 10, true), and that set stays for later calls.
        /// </summary>
        private SpiralSearchParameters m_SpiralSearchParams;

        public AlignmentWithSpiralSearch(PritalioController thePritalio, SpiralSearchParameters theParameters)
            : base(thePritalio)
        {
            m_SpiralSearchParams = theParameters;
        }

        /// <summary>
        /// A replaced value takes effect at the next search attempt, because each attempt builds a
        /// new spiral controller from this field.
        /// </summary>
        public SpiralSearchParameters SpiralSearchParams
        {
            get { return m_SpiralSearchParams; }
            set { m_SpiralSearchParams = value; }
        }

        /// <summary>
        /// PritalioController from the machine
        /// </summary>
        private PritalioController m_Pritalio { get { return m_Machine as PritalioController; } }
        /// <summary>
        /// Uses the current Paramters to get the current position, If the camera has no cross lines defined a height can be 
        /// handed over, for running the spiral search.
        /// </summary>
        /// <param name="thePointToSearch">The fiducial to search, if it is null MISSING_PARAMETER is returned.</param>
        /// <param name="theSearchStartPoint">The position to start the search at, if it is null the position of the fiducial is taken.</param>
        /// <param name="theFocusHeight_mm">The focus height at which the cameras needs to goto'</param>
        /// <param name="isFound">true, if the search fiducial is found</param>
        /// <param name="theDataPoint">out parameter, where the translated position is stored.</param>
        /// <returns>An error message defining what has gone wrong.</returns>
        protected Result getCorrectPosition(
            FiducialDescription thePointToSearch,
            Point2D theSearchStartPoint,
            double theFocusHeight_mm,
            out bool isFound,
            out CAADataPoint theDataPoint)
        {
            // Passes true, so after the search ZAxis1 returns to its last calibrated height when
            // the tool sensor reports a changed position.
            return getCorrectPosition(thePointToSearch, theSearchStartPoint, theFocusHeight_mm, out isFound, out theDataPoint, true);
        }

        #region Overrides
        #region protected


        /// <summary>
        /// Uses the current Paramters to get the current position, If the camera has no cross lines defined a height can be
        /// handed over, for running the spiral search.
        /// </summary>
        /// <param name="thePointToSearch">The fiducial to search, if it is null MISSING_PARAMETER is returned.</param>
        /// <param name="theSearchStartPoint">The position to start the search at, if it is null the position
        /// of the fiducial is taken.</param>
        /// <param name="theFocusHeight_mm">The focus height at which the cameras needs to goto'</param>
        /// <param name="isFound">true, if the search fiducial is found</param>
        /// <param name="theDataPoint">out parameter, where the translated position is stored.</param>
        /// <param name="theMoveZ2HeightBackAfterwards">after the action move the z2 axis back to the original height (e.g. fiducial
        /// alignments using Z2 need to move it back, because they are used later on)</param>
        /// <returns>An error message defining what has gone wrong.</returns>
        protected Result getCorrectPosition(
            FiducialDescription thePointToSearch,
            Point2D theSearchStartPoint,
            double theFocusHeight_mm,
            out bool isFound,
            out CAADataPoint theDataPoint,
            bool theMoveZ2HeightBackAfterwards)
        {
            // Read once, before the loop, so the finally block switches fast stop off only if it
            // was off on entry; this holds even across repeated attempts.
            bool wasFastStopActive = m_Pritalio.Cover.IsFastStopActive;
            // Repeats only when the spiral controller ends without a centered fiducial and sets
            // RepeatOperation; every other path leaves by return.
            while (true)
            {
                // The out values are reset on each pass, so a retry starts as not found.
                theDataPoint = null;
                isFound = false;
                if (thePointToSearch == null)
                {
                    return Result.MISSING_PARAMETER;
                }

                // Falls back to the nominal fiducial position; on a retry the point chosen in the
                // first pass is kept.
                if (theSearchStartPoint == null)
                {
                    theSearchStartPoint = thePointToSearch.Position_mm;
                }

                // Fast stop is forced on for every mode except INTERACTIVE.
                if (m_Pritalio.ApplicationMode != ApplicationMode.INTERACTIVE)
                {
                    m_Pritalio.Cover.SwitchFastStop(true);
                }

                // Checks the tool against the start point converted to camera coordinates and
                // aborts with that result if removal fails.
                Result sRes = m_Pritalio.Camera.RemoveToolIfNecessary(
                    m_Pritalio.Camera.MachineToCameraCoordinate(theSearchStartPoint));
                if (sRes != Result.OK)
                {
                    return sRes;
                }

                sRes = m_Pritalio.Camera.MoveCameraToPosition(theSearchStartPoint);
                if (sRes != Result.OK)
                {
                    // Posts the failed target to the status line and waits 3 s before returning
                    // MOVE_NOT_POSSIBLE.
                    m_Pritalio.Camera.SetStatusMessage("STATUS_MOVE_TO_SEARCH_POSITION_FAILED", new object[] { theSearchStartPoint });
                    Thread.Sleep(3000);
                    return Result.MOVE_NOT_POSSIBLE;
                }

                // -1 means not read; the later restores test for >= -0.001, so they run only when
                // the camera sits on the fifth axis and a position was stored.
                double orgZ2AxisPosition = -1;
                if (m_Pritalio.ZAxisWithCamera == ID.AxisID.FIFTH_AXIS)
                {
                    m_Pritalio.ZAxis1.ReadMachinePosition(ref orgZ2AxisPosition);
                }

                // The same tool check is done again after the move and the ZAxis1 read, before any
                // focusing starts.
                sRes = m_Pritalio.Camera.RemoveToolIfNecessary(
                    m_Pritalio.Camera.MachineToCameraCoordinate(theSearchStartPoint));
                if (sRes != Result.OK)
                {
                    return sRes;
                }

                // Runs only when neither the caller nor the settings give a focus distance, e.g. a
                // first fiducial with height -1 and a stored distance of 0. ZAxis1 goes back to
                // its original height (never below 0), then the distance to the surface is
                // measured at the start point; the next block reads the stored distance again.
                if ((theFocusHeight_mm <= 0.001)
                    && (m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm <= 0.001))
                {
                    if (m_Pritalio.ZAxisWithCamera == ID.AxisID.FIFTH_AXIS && orgZ2AxisPosition >= -0.001)
                    {
                        m_Pritalio.ZAxis1.MoveAbsZ(Math.Max(orgZ2AxisPosition, 0d));
                        m_Pritalio.SynchronizeMachine();
                    }

                    m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.Fiducial);
                    if (m_Pritalio.Camera.FocusController.MeasureCurrentFocusDistanceToSurface_mm(theSearchStartPoint)
                        == Result.FIDUCIAL_AID_CANCELLED)
                    {
                        return Result.FIDUCIAL_AID_CANCELLED;
                    }
                    Thread.Sleep(200);
                }

                // The camera is moved to the start point a second time, and its failure is
                // reported with its own status key, separate from the first move's.
                sRes = m_Pritalio.Camera.MoveCameraToPosition(theSearchStartPoint);
                if (sRes != Result.OK)
                {
                    m_Pritalio.Camera.SetStatusMessage("STATUS_MOVE_TO_FOCUS_POSITION_FAILED", new object[] { theSearchStartPoint });
                    Thread.Sleep(3000);
                    return Result.MOVE_NOT_POSSIBLE;
                }

                // Without an explicit height, the Z target is SurfaceHeight minus the stored focus
                // distance, e.g. surface 20 and distance 15 give 5 before the ZAxis1 split.
                // focusRes starts as the non-OK CAMERA_TEST, so autofocus runs when no distance is
                // stored or the Z move fails, except on a virtual machine.
                if (theFocusHeight_mm <= 0.001)
                {
                    m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.Fiducial);
                    Result focusRes = Result.CAMERA_TEST;
                    if (m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm > 0.001)
                    {
                        double focusHeight_mm = m_Pritalio.PritalioSettings.SurfaceHeight_mm
                            - m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm;
                        applyZ2Correction(ref focusHeight_mm);
                        focusRes = m_Pritalio.ZAxis.MoveAbsZ(focusHeight_mm);
                    }

                    if (focusRes != Result.OK && !m_Pritalio.IsVirtual)
                    {
                        if (m_Pritalio.ZAxisWithCamera == ID.AxisID.FIFTH_AXIS && orgZ2AxisPosition >= -0.001)
                        {
                            m_Pritalio.ZAxis1.MoveAbsZ(Math.Max(orgZ2AxisPosition, 0d));
                            m_Pritalio.SynchronizeMachine();
                        }
                        focusRes = m_Pritalio.Camera.FocusController.AutoFocusAroundFocusHeight();
                    }
                }
                else
                {
                    // An explicit height is only split over the axes and moved to; the move result
                    // is not checked here, but the synchronization right after is.
                    double focusHeight_mm = theFocusHeight_mm;
                    applyZ2Correction(ref focusHeight_mm);
                    m_Pritalio.ZAxis.MoveAbsZ(focusHeight_mm);
                }

                // Waits for all axes; a failed synchronization aborts this attempt with its
                // result.
                Result singleRes = m_Pritalio.SynchronizeMachine();
                if (singleRes != Result.OK)
                {
                    return singleRes;
                }

                // Another spiral search is still running, so this call backs off, restores ZAxis1
                // if a height was stored, and reports the operation as already running.
                if (m_Pritalio.Camera.SpiralFiducialSearchController != null
                    && m_Pritalio.Camera.SpiralFiducialSearchController.IsOperationRunning)
                {
                    isFound = false;
                    m_Pritalio.Camera.SetStatusMessage("STATUS_FIDUCIAL_SEARCH_ALREADY_RUNNING", new object[0]);
                    Thread.Sleep(3000);
                    if (orgZ2AxisPosition >= -0.001)
                    {
                        m_Pritalio.ZAxis1.MoveAbsZ(Math.Max(orgZ2AxisPosition, 0d));
                        m_Pritalio.SynchronizeMachine();
                    }
                    return Result.OPERATION_OBSOLETE_ALREADY_RUNNING;
                }

                if (m_SpiralSearchParams == null)
                {
                    m_SpiralSearchParams = new SpiralSearchParameters(10d, false, 0d, 10d, true);
                }

                // Kept in a local so the very same delegate instance can be unsubscribed in the
                // finally block.
                EventHandler<ManualCenteringNeededEventArgs> ManualCenteringNeededHandler =
                    new EventHandler<ManualCenteringNeededEventArgs>(SpiralFiducialSearchController_ManualCenteringNeeded);
                try
                {
                    // A new controller is created on every attempt and stored on the camera, where
                    // the running check above and the result reads below find it.
                    m_Pritalio.Camera.SpiralFiducialSearchController = new SpiralSearchControllerPritalio(
                        m_Pritalio, m_SpiralSearchParams);

                    m_Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded += ManualCenteringNeededHandler;

                    bool hasAidParameterAtEdges = false;
                    // Sets a diameter window only for positive diameters: with tolerance 0.05 a
                    // 1.0 mm mark gives 0.95 to 1.05; with no tolerance it is ±10%, so 0.9 to 1.1.
                    if (thePointToSearch.Diameter_mm > 0d)
                    {
                        m_Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter =
                            thePointToSearch.Diameter_mm;

                        if (m_SpiralSearchParams.DiameterTolerance_mm > 0d)
                        {
                            m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter =
                                thePointToSearch.Diameter_mm - m_SpiralSearchParams.DiameterTolerance_mm;
                            m_Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter =
                                thePointToSearch.Diameter_mm + m_SpiralSearchParams.DiameterTolerance_mm;
                        }
                        else
                        {
                            m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter =
                                0.9 * thePointToSearch.Diameter_mm;
                            m_Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter =
                                1.1 * thePointToSearch.Diameter_mm;
                        }
                        hasAidParameterAtEdges = true;
                    }
                    // A negative minimum quality leaves the configured quality alone, as does an
                    // Imaging_None search controller.
                    if (m_SpiralSearchParams.MinFiducialQuality_percent >= 0 &&
                        !(m_Pritalio.Camera.SearchControllerNT is Imaging_None))
                    {
                        m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialQuality_Percent =
                            m_SpiralSearchParams.MinFiducialQuality_percent;
                        hasAidParameterAtEdges = true;
                    }
                    // The search configuration is pushed to the imaging side only when a diameter
                    // or a quality was changed above.
                    if (hasAidParameterAtEdges)
                    {
                        m_Pritalio.Camera.SearchController.SetFiducialValues();
                    }

                    m_Pritalio.Camera.SetStatusMessage("15042", new object[] { theSearchStartPoint });
                    // Seconds become milliseconds and are truncated, e.g. 1.5 s gives 1500 ms,
                    // 0.0004 s gives 0.
                    if (m_SpiralSearchParams.ShowFiducialTime_s > 0)
                    {
                        Thread.Sleep(
                            (int)(1000 * m_SpiralSearchParams.ShowFiducialTime_s));
                    }
                    Result resSearch = m_Pritalio.Camera.SpiralFiducialSearchController.Run(null);

                    // A retry is requested: the current Z position becomes the explicit focus
                    // height, so the next pass skips measuring and autofocus. It is taken only if
                    // the read succeeded and is above 0; otherwise the previous value stays.
                    if (((resSearch == Result.OK)
                        || (resSearch == Result.OPERATION_CANCELLED))
                        && !m_Pritalio.Camera.SpiralFiducialSearchController.IsFiducialFoundAndCentered
                        && m_Pritalio.Camera.SpiralFiducialSearchController.RepeatOperation)
                    {
                        double orgZAxisPosition = -1;
                        Result resZReadFocus = m_Pritalio.ZAxis.ReadMachinePosition(
                            ref orgZAxisPosition);
                        if (orgZAxisPosition > 0 && resZReadFocus == Result.OK)
                        {
                            theFocusHeight_mm = orgZAxisPosition;
                        }
                        continue;
                    }

                    // A hit needs an OK result, a centered fiducial and a non-null measured
                    // distance; the data point pairs the nominal X/Y with the found position.
                    if ((resSearch == Result.OK)
                        && m_Pritalio.Camera.SpiralFiducialSearchController.IsFiducialFoundAndCentered
                        && m_Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm != null)
                    {
                        theDataPoint = new CAADataPoint();
                        theDataPoint.X_mm = thePointToSearch.Position_mm.X;
                        theDataPoint.Y_mm = thePointToSearch.Position_mm.Y;
                        theDataPoint.XNew_mm = m_Pritalio.Camera.SpiralFiducialSearchController.FoundPosition_mm.X;
                        theDataPoint.YNew_mm = m_Pritalio.Camera.SpiralFiducialSearchController.FoundPosition_mm.Y;
                        isFound = true;
                        return Result.OK;
                    }

                    // The failure message is skipped only when the search returned OK and manual
                    // centering is enabled; either way the caller gets OPERATION_CANCELLED.
                    if ((resSearch != Result.OK) || !m_SpiralSearchParams.ManualCenteringIfNotFound)
                    {
                        m_Pritalio.EventsAndMessages.ShowInfo(
                            m_Pritalio.Camera.SubDialogOwnerControl,
                            TranslationWrapper.format("FIDUCIAL_SEARCH_FAILED: {0}", this, new object[] { resSearch }));
                    }
                    isFound = false;
                    return Result.OPERATION_CANCELLED;
                }
                finally
                {
                    // Any exception from unsubscribing is swallowed so that the ZAxis1 restore and
                    // the fast stop reset below still run.
                    try
                    {
                        m_Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded -= ManualCenteringNeededHandler;
                    }
                    catch (Exception)
                    {
                    }

                    // ZAxis1 goes back to the calibrated tool sensor height (not below 0) only
                    // with a tool sensor, a changed position and a caller that asked for it.
                    if (m_Pritalio.ToolController.MillingDepthAdjuster.HasToolSensor
                        && m_Pritalio.ToolController.MillingDepthAdjuster.HasZATBPositionChanged)
                    {
                        if (theMoveZ2HeightBackAfterwards)
                        {
                            m_Pritalio.ZAxis1.MoveAbsZ(
                                Math.Max(m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm, 0d));
                            m_Pritalio.SynchronizeMachine();
                        }
                    }

                    if (!wasFastStopActive)
                    {
                        m_Pritalio.Cover.SwitchFastStop(false);
                    }
                }
            }
        }

        /// <summary>
        /// Splits a focus height between ZAxis1 and the camera Z axis. On an H103 with a
        /// PC_SingleImage camera, ZAxis1 is set to 5 and the height is left unchanged. Otherwise,
        /// when ZAxis1 is a full axis at or above 0 and the camera is on the fourth or fifth axis:
        /// target 12 with ZAxis1 at 5 leaves 7 for Z; target 4 moves ZAxis1 to 4 and leaves 0.
        /// </summary>
        private void applyZ2Correction(ref double aFocusHeight_mm)
        {
            if (m_Pritalio.MachineType == PritalioTypes.H103
                && m_Pritalio.PritalioSettings.Camera.Type == CameraType.PC_SingleImage)
            {
                double z2Position = -1;
                m_Pritalio.ZAxis1.ReadMachinePosition(ref z2Position);
                // ZAxis1 is moved only when it is more than 0.001 away from 5.
                if (Math.Abs(z2Position - 5d) > 0.001)
                {
                    m_Pritalio.ZAxis1.MoveAbsZ(5d);
                }
                return;
            }

            double z2Height = -1;
            if (m_Pritalio.ZAxis1.IsFullAxis)
            {
                m_Pritalio.ZAxis1.ReadMachinePosition(ref z2Height);
            }

            // A non-full axis keeps -1 here, so the height is passed on uncorrected.
            if (z2Height < -0.001)
            {
                return;
            }

            if (m_Pritalio.ZAxisWithCamera != ID.AxisID.FOURTH_AXIS
                && m_Pritalio.ZAxisWithCamera != ID.AxisID.FIFTH_AXIS)
            {
                return;
            }

            // A target at or below the ZAxis1 height is reached by ZAxis1 alone, so Z is driven to
            // 0.
            if (aFocusHeight_mm - z2Height <= 0.001)
            {
                m_Pritalio.ZAxis1.MoveAbsZ(aFocusHeight_mm);
                aFocusHeight_mm = 0d;
            }
            else
            {
                aFocusHeight_mm = aFocusHeight_mm - z2Height;
            }
        }

        /// <summary>
        /// Subscribers here take over manual centering; with none, a dialog is shown instead.
        /// </summary>
        private event EventHandler<ManualCenteringNeededEventArgs> manualCenteringNeeded;
        public event EventHandler<ManualCenteringNeededEventArgs> ManualCenteringNeeded
        {
            add
            {
                manualCenteringNeeded += value;
            }
            remove
            {
                manualCenteringNeeded -= value;
            }
        }

        /// <summary>
        /// The args are handed on unchanged, so listeners report back through the same Parameters
        /// object the spiral controller gave.
        /// </summary>
        private void fireManualCenteringNeeded(ref ManualCenteringNeededEventArgs theEventArgs)
        {
            if (manualCenteringNeeded != null)
            {
                manualCenteringNeeded(this, theEventArgs);
            }
        }

        /// <summary>
        /// Handles a manual centering request from the spiral controller. With subscribers, the
        /// request is forwarded and they must fill in the result. Otherwise, a non-modal OK/Cancel
        /// dialog is shown, and its answer plus IsListenerFinished are written back into the args.
        /// </summary>
        private void SpiralFiducialSearchController_ManualCenteringNeeded(
            object sender, 
            ManualCenteringNeededEventArgs theEventArgs)
        {
                if (manualCenteringNeeded != null)
                {
                    fireManualCenteringNeeded(ref theEventArgs);
                    return;
                }

                Func<DialogResult> dialogShower = delegate()
                {
                    return m_Pritalio.EventsAndMessages.ShowNonModal(
                    m_Pritalio.InvokableForm,
                    m_Pritalio.ApplicationMainForm,
                    TranslationController.tr("lpc_AUTO_CENTERING_FIDUCIAL_FIDUCIALS_CANNOT_BE_SEARCHED",
                        m_Pritalio.Camera.SpiralFiducialSearchController),
                    TranslationController.tr("lpc_AUTO_CENTERING_FIDUCIAL_FIDUCIALS_WILL_BE_CENTERED_MANUALLY",
                        m_Pritalio.Camera.SpiralFiducialSearchController),
                    MessageBoxButtons.OKCancel,
                    MessageBoxIcon.Information);
                };

                // BeginInvoke runs the dialog call on a thread-pool thread; the loop keeps this
                // thread pumping window messages every 250 ms until it completes.
                IAsyncResult r = dialogShower.BeginInvoke(null, null);

                while (r.IsCompleted != true)
                {
                    Application.DoEvents();
                    Thread.Sleep(250);
                }
                DialogResult dialogResult = dialogShower.EndInvoke(r);

                theEventArgs.Parameters.ReturnedDialogResult = dialogResult;
                theEventArgs.Parameters.IsListenerFinished = true;
        }

        /// <summary>
        /// Uses the given parameters to find the fiducials.
        /// </summary>
        /// <param name="theFiducials">The fiducials to search (they are sorted before searching)</param>
        /// <param name="theResultingData">out: contains the points located.</param>
        /// <returns>An error message defining what has gone wrong.</returns>
        protected Result executeSearch(
            IList<FiducialDescription> theFiducials,
            CAATransformationBuilder theTransformStartPoint,
            out CAAData theResultingData)
        {
            // Created first, so even an early failure leaves the caller an empty data set.
            theResultingData = new CAAData();

            // Add refuses a second FIDUCIALAID; this return comes before the try, so a refused
            // call does not remove the entry held by the other search.
            bool isOperationAdded = m_Pritalio.ActiveOperations.Add(
                ActiveOperation.FIDUCIALAID);
            if (!isOperationAdded)
            {
                return Result.OPERATION_OBSOLETE_ALREADY_RUNNING;
            }

            try
            {
                double focusHeight_mm = -1;

                if (m_Pritalio == null || m_Pritalio.Camera == null)
                {
                    return Result.FIDUCIAL_AID_NO_CAMERA_CONNECTED;
                }
                else
                {
                    Result openCameraDialogRes;
                    // An uninitialized camera gets its dialog opened; if that does not return OK,
                    // the search stops with that result.
                    if (!m_Pritalio.Camera.IsCameraInitialized)
                    {
                        openCameraDialogRes = m_Pritalio.Camera.ShowCameraDialog(
                            m_Pritalio.Camera.SubDialogOwnerControl, true);
                        if (openCameraDialogRes != Result.OK)
                        {
                            return openCameraDialogRes;
                        }
                    }

                    // The camera view is reopened when it is missing, disposed or hidden, and the
                    // result of that call is not checked.
                    if ((m_Pritalio.Camera.CameraView == null) || m_Pritalio.Camera.CameraView.IsDisposed
                        || !m_Pritalio.Camera.CameraView.Visible)
                    {
                        m_Pritalio.Camera.ShowCameraDialog(null, true);
                    }
                }

                //the sorters will make this call anyway, but because a possible manual centering
                //will happen before sorting, we need to load this here before
                m_Pritalio.Camera.SearchController.LoadFiducialParameterSet("Standard", false);

                // Starts at the total count and is decremented after each success; it is passed to
                // the progress event as the number still left, e.g. 3 fiducials report 3, 2, 1,
                // then 0 with null.
                int allFiducials = 0;
                if (theFiducials != null)
                {
                    allFiducials = theFiducials.Count;
                }

                List<FiducialDescription> newFiducials = sortFiducials(theFiducials);

                // Add the fiducials to our list of successfully found sufficients ...
                int processedFiducials = 0;
                foreach (FiducialDescription aFiducial in newFiducials)
                {
                    processedFiducials++;
                    
                    base.fireAlignmentProgress(allFiducials, aFiducial);

                    CAADataPoint resultingDataPoint = null;
                    //start search at the point that the user wants to search
                    Point2D searchStartPoint = getSearchStartPoint(theResultingData, aFiducial);
                    //Transform the current position with the initial transformation, necessary for circular fiducials
                    if (theTransformStartPoint != null)
                    {
                        // Without a start point, a new Point2D copy of the nominal position is
                        // transformed, so the fiducial's own Position_mm is not what the
                        // transformation acts on.
                        if (searchStartPoint == null)
                        {
                            searchStartPoint = new Point2D(aFiducial.Position_mm);
                        }
                        theTransformStartPoint.Transform(searchStartPoint);
                    }
                    bool found = true;
                    if (m_Pritalio.Camera.CameraView != null && !m_Pritalio.Camera.CameraView.IsDisposed && 
                        aFiducial.Position_mm != null)
                    {
                            // In the DESIGNER host, millimetre values are converted to the user's
                            // length unit and the unit notation is shown; elsewhere "[mm]" is
                            // used.
                            double fx = aFiducial.Position_mm.X;
                            double fy = aFiducial.Position_mm.Y;
                            string unitName = "[mm]";
                            if (m_Pritalio.Host == HostApplication.DESIGNER)
                            {
                                UnitSystemInfo adjustedInfo = new UnitSystemInfo();
                                adjustedInfo.LengthUnit = LengthUnits.Millimeters;
                                fx = GALDELIO.Core.Utility.UnitSystem.ConvertToUserValue(fx, MeasureType.Distance, adjustedInfo);
                                fy = GALDELIO.Core.Utility.UnitSystem.ConvertToUserValue(fy, MeasureType.Distance, adjustedInfo);
                                UnitSystemInfo ui = GALDELIO.Core.Utility.UnitSystem.UserUnits;
                                unitName = GALDELIO.Core.Utility.UnitSystem.GetUnitNotation(ui.LengthUnit);
                            }
                            
                            m_Pritalio.Camera.SetStatusMessage("15026", new object[] { fx, fy, unitName});
                    }
                    // Placeholder value; both branches below overwrite it.
                    Result singleResult = Result.CAMERA_TEST;
                    //Move Z once, then let the others reuse the focus height
                    if (processedFiducials == newFiducials.Count)
                    {
                        //moving z2 back at the last fiducial
                        singleResult = getCorrectPosition(
                            aFiducial,
                            searchStartPoint,
                            focusHeight_mm,
                            out found,
                            out resultingDataPoint);
                    }
                    else
                    {
                        // Fiducials before the last pass false, so ZAxis1 is not moved back
                        // between them; only the last call uses the overload that restores it.
                        singleResult = getCorrectPosition(
                            aFiducial,
                            searchStartPoint,
                            focusHeight_mm,
                            out found,
                            out resultingDataPoint,
                            false);
                    }

                    //Save the measured focus height for the next fiducials
                    if (processedFiducials == 1)
                    {
                        // After the first fiducial, its expected Z becomes the focus height for
                        // the rest, plus ZAxis1 when the camera is on the fourth axis and ZAxis1
                        // is above 0.001. For example, Z 7 and ZAxis1 5 give 12, which
                        // applyZ2Correction splits again later.
                        focusHeight_mm = m_Pritalio.ZAxis.ExpectedZPosition_mm;
                        if (m_Pritalio.ZAxisWithCamera == ID.AxisID.FOURTH_AXIS && 
                            m_Pritalio.ZAxis1.ExpectedZPosition_mm > 0.001)
                        {
                            focusHeight_mm += m_Pritalio.ZAxis1.ExpectedZPosition_mm;
                        }
                    }

                    // The first failure stops the whole run; an OK call that found nothing is
                    // reported as FIDUCIAL_AID_NOT_SUCCESSFUL.
                    if ((singleResult != Result.OK) 
                        || !found || (resultingDataPoint == null))
                    {
                        if (singleResult == Result.OK)
                        {
                            singleResult = Result.FIDUCIAL_AID_NOT_SUCCESSFUL;
                        }
                        return singleResult;
                    }

                    theResultingData.AddDataPoint(resultingDataPoint);

                    allFiducials--;
                }

                // A final progress event with 0 and null marks the end of a successful run.
                base.fireAlignmentProgress(0, null);
                return Result.OK;
            }
            finally
            {
                m_Pritalio.ActiveOperations.Remove(
                    ActiveOperation.FIDUCIALAID);
            }
        }


        /// <summary>
        /// First: find the fiducial which is closest to the bottom left edge
        /// Second: Sort the fiducials so that way riding is the shortest
        /// </summary>
        /// <param name="theFiducials">The fiducials to sort</param>
        /// <returns>Sorted list</returns>
        private List<FiducialDescription> sortFiducials(IList<FiducialDescription> theFiducials)
        {
            // Picks the start with the smallest X + 10·Y, so Y weighs ten times more: (50, 0)
            // scores 50 and beats (0, 10), which scores 100. On ties the earlier entry wins.
            // Entries are deep-copied, so the caller's list and objects are not reordered or
            // shared.
            if (theFiducials == null || theFiducials.Count == 0)
            {
                return new List<FiducialDescription>();
            }

            int bottomLeft = 0;
            double positionSum = theFiducials[0].Position_mm.X + 10.0 * theFiducials[0].Position_mm.Y;

            for (int i = 1; i < theFiducials.Count; i++)
            {
                if (theFiducials[i].Position_mm.X + 10.0 * theFiducials[i].Position_mm.Y < positionSum)
                {
                    bottomLeft = i;
                    positionSum = theFiducials[i].Position_mm.X + 10.0 * theFiducials[i].Position_mm.Y;
                }
            }
            
            List<FiducialDescription> theAlreadySorted = new List<FiducialDescription>();
            List<FiducialDescription> theToSortIn = new List<FiducialDescription>();
            for (int i = 0; i < theFiducials.Count; i++)
            {
                if (i == bottomLeft)
                {
                    theAlreadySorted.Add(FiducialDescription.DeepCopy(theFiducials[i]));
                }
                else
                {
                    theToSortIn.Add(FiducialDescription.DeepCopy(theFiducials[i]));
                }
            }

            List<FiducialDescription> result = sort(theAlreadySorted, theToSortIn);
            
            return result;
        }

        /// <summary>
        /// Tries to sort the fiducials...
        /// </summary>
        /// <param name="theAlreadySorted">The part of the sorted fiducial list</param>
        /// <param name="theToSortIn">The part which has to be sorted yet</param>
        /// <returns>Returns a sorted list</returns>
        private List<FiducialDescription> sort(
            List<FiducialDescription> theAlreadySorted,
            List<FiducialDescription> theToSortIn)
        {
            // Exhaustive search: each remaining fiducial is tried as the next stop, the rest are
            // ordered recursively, and the ordering with the shortest open path is kept. With n
            // fiducials left this checks n! orderings. The comparison is strict, so the first of
            // several equal-length orderings wins.
            if (theToSortIn == null || theToSortIn.Count == 0)
            {
                return theAlreadySorted;
            }

            if (theAlreadySorted == null)
            {
                theAlreadySorted = new List<FiducialDescription>();
            }

            // A single remaining fiducial has only one place, so it is appended without
            // comparison.
            if (theToSortIn.Count == 1)
            {
                theAlreadySorted.Add(theToSortIn[0]);
                return theAlreadySorted;
            }

            List<FiducialDescription> shortestWay = null;
            double shortestLength = -1;

            for (int i = 0; i < theToSortIn.Count; i++)
            {
                // Fresh copies of both lists for each candidate, because the recursion appends to
                // the list it is given.
                List<FiducialDescription> replayAlreadySorted = new List<FiducialDescription>();
                List<FiducialDescription> replayToSortIn = new List<FiducialDescription>();
                for (int j = 0; j < theAlreadySorted.Count; j++)
                {
                    replayAlreadySorted.Add(theAlreadySorted[j]);
                }

                for (int j = 0; j < theToSortIn.Count; j++)
                {
                    if (i == j)
                    {
                        replayAlreadySorted.Add(theToSortIn[j]);
                    }
                    else
                    {
                        replayToSortIn.Add(theToSortIn[j]);
                    }
                }


                List<FiducialDescription> iResult = sort(replayAlreadySorted, replayToSortIn);
                double iLength = wayLength(iResult);
                if (iLength < shortestLength || shortestWay == null)
                {
                    shortestLength = iLength;
                    shortestWay = iResult;
                }
            }

            return shortestWay;
        }

        /// <summary>
        /// Sums the straight distances between consecutive fiducials as an open path with no return
        /// leg; the list must hold at least one entry, and sort only passes non-empty lists.
        /// </summary>
        private double wayLength(List<FiducialDescription> aResult)
        {
            double sum = 0;
            Point2D lastPoint = aResult[0].Position_mm;
            for (int i = 1; i < aResult.Count; i++)
            {
                sum += lastPoint.DistanceTo(aResult[i].Position_mm);
                lastPoint = aResult[i].Position_mm;
            }

            return sum;
        }

        /// <summary>
        /// The base search entry point, run without any start point transformation.
        /// </summary>
        protected override Result executeSearch(
            IList<FiducialDescription> theFiducials,
            out CAAData theResultingData)
        {
            return executeSearch(theFiducials, null, out theResultingData);
        }

        /// <summary>
        /// Returns MISSING_PARAMETER for a null or empty list; otherwise the measured or made-up
        /// offsets are turned into a transformation by createTransformationBuilder.
        /// </summary>
        public Result CalculateTranslateScaleRotateAlignment(
            IList<FiducialDescription> theFiducials,
            CAATransformationBuilder theInitialShiftForStartPoint,
            out CAATransformationBuilder theTransformation)
        {
            theTransformation = null;
            if (theFiducials == null || theFiducials.Count < 1)
            {
                return Result.MISSING_PARAMETER;
            }

            CAAData resultingData;

            // A virtual machine whose camera setting is not off gets synthetic data without any
            // movement: DeltaX is 1, 2, 3… in list order and DeltaY is always 1.
            if ((m_Pritalio.MachineType == PritalioTypes.VIRTUAL)
                && (m_Pritalio.PritalioSettings.Camera.HasCamera != State.TripleState.STATE_OFF))
            {
                resultingData = new CAAData();

                double iX = 1;
                foreach (FiducialDescription aFiducial in theFiducials)
                {
                    CAADataPoint cAAData = new CAADataPoint();
                    cAAData.X_mm = aFiducial.Position_mm.X;
                    cAAData.Y_mm = aFiducial.Position_mm.Y;
                    cAAData.DeltaX_mm = iX;
                    cAAData.DeltaY_mm = 1;
                    resultingData.AddDataPoint(cAAData);

                    iX++;
                }
            }
            else
            {
                // A real search result other than OK is returned as is, and no transformation is
                // built.
                Result r = executeSearch(theFiducials, theInitialShiftForStartPoint, out resultingData);
                if (r != Result.OK)
                {
                    return r;
                }
            }

            return createTransformationBuilder(resultingData, out theTransformation);
        }
        #endregion protected

        #endregion Overrides
    }
}
