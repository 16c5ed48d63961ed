/*
 * Locates fiducial marks with a camera spiral search and turns the measured positions into an
 * alignment transformation. CalculateTranslateScaleRotateAlignment either builds synthetic data
 * points on a virtual machine or calls executeSearch. executeSearch registers a ReadFiducials
 * operation, prepares the camera view and calls getCorrectPosition for each fiducial, carrying the
 * z height from one fiducial to the next. getCorrectPosition moves the camera, focuses, sets the
 * diameter and quality limits, and runs a new SpiralSearchController, retrying when the controller
 * asks to repeat. Manual-centering requests from the controller go to ManualCenteringNeeded
 * subscribers, or to a non-modal dialog if there are none.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.CAAManager;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Contracts;
using GALDELIO.Core.UI.Common.Controls.Utilities;
using GALDELIO.Core.Utility;
using GALDELIO.MachineData.ScanSystems;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Alignment
{
    /// <summary>
    /// The Pritalio Alignment Controller with SpiralSearch.
    /// </summary>
    public class AlignmentWithSpiralSearch : AlignmentController
    {
        #region Fields

        /// <summary>
        /// May be null, including when passed to the constructor; getCorrectPosition then stores
        /// default parameters here, and later searches keep using them.
        /// </summary>
        private SpiralSearchParameters m_SpiralSearchParams;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the search parameters for the spiral search.
        /// </summary>
        /// <value>The spiral search parameters.</value>
        public SpiralSearchParameters SpiralSearchParams
        {
            get { return m_SpiralSearchParams; }
            set { m_SpiralSearchParams = value; }
        }

        #endregion Properties

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="AlignmentWithSpiralSearch"/> class.
        /// </summary>
        /// <param name="thePritalio">The pritalio.</param>
        /// <param name="theParameters">The spiral search parameters.</param>
        public AlignmentWithSpiralSearch(PritalioController thePritalio, SpiralSearchParameters theParameters)
            : base(thePritalio)
        {
            m_SpiralSearchParams = theParameters;
        }

        #endregion Constructors

        #region Event-Handling

        /// <summary>
        /// Handles to move to the current fiducial and performs an search on the fiducial.
        /// </summary>
        /// <param name="thePointToSearch">The fiducial that has to be searched.</param>
        /// <param name="theSearchStartPoint">The search start position, can be <c>null</c>.</param>
        /// <param name="theFocusHeight_mm">The z-focus height in mm. Use 0 for automatical focusing.</param>
        /// <param name="isFound">True if the fiducial has been found, false otherwise.</param>
        /// <param name="theDataPoint">The data point containing the found data as measured and as target value.</param>
        /// <returns></returns>
        protected Result getCorrectPosition(FiducialDescription thePointToSearch, Point2D theSearchStartPoint, double theFocusHeight_mm, out bool isFound, out CAADataPoint theDataPoint)
        {
            // Fast-stop state at entry, so the finally block switches fast stop off again only if
            // it was off before this call.
            bool bFastStopWasActive = m_Pritalio.Cover.IsFastStopActive;
            // Each pass repeats the move, focus and search; a pass ends by returning, by continue
            // when the controller asks to repeat, or by break after a successful search.
            while (true)
            {
                // Out values are reset on every pass, so every early return leaves them at null
                // and false.
                theDataPoint = null;
                isFound = false;

                if (thePointToSearch == null)
                {
                    return Result.ARGUMENT_ERROR;
                }
                // A null start point falls back to the nominal fiducial position; on a repeat pass
                // the point is already set, so the search restarts at the same place.
                if (null == theSearchStartPoint)
                {
                    theSearchStartPoint = thePointToSearch.Position_mm;
                }

                // Fast stop is armed for the move and search in every mode except SERVICE.
                if (m_Pritalio.ApplicationMode != ApplicationMode.SERVICE)
                {
                    m_Pritalio.Cover.SwitchFastStop(true);
                }

                // Any failed move is reported as MOVE_AXIS_TIMEOUT, whatever code the camera
                // returned; the 3 s sleep keeps the status message visible before returning.
                Result theResult = m_Pritalio.Camera.MoveCameraToPosition(theSearchStartPoint);
                if (theResult != Result.NOERROR)
                {
                    m_Pritalio.Camera.SetStatusMessage("MSG_MOVE_START_{0}_FAILED", new object[] { theSearchStartPoint });
                    System.Threading.Thread.Sleep(3000);
                    return Result.MOVE_AXIS_TIMEOUT;
                }

                // A focus height of 0.001 mm or less, including the -1 passed for the first
                // fiducial, selects automatic focusing; a larger value is used directly as the
                // absolute z target.
                if (0.001 >= theFocusHeight_mm)
                {
                    m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.FiducialSearch);
                    // The focus distance is measured only when no positive distance is stored, and
                    // only a FOCUS_ERROR from that measurement aborts the search.
                    if (0.001 >= m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm &&
                        Result.FOCUS_ERROR == m_Pritalio.Camera.MeasureCurrentFocusDistanceToSurface_mm(theSearchStartPoint))
                    {
                        return Result.FOCUS_ERROR;
                    }

                    // Preset so that, when the focus distance is still not positive, the check
                    // below falls through to autofocus.
                    theResult = Result.FOCUS_HEIGHT_NOT_SET;
                    if (0.001 < m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm)
                    {
                        // Z target is surface height minus focus distance; for example, surface 20
                        // mm and distance 5 mm move z to 15 mm.
                        double adFokusHeight = m_Pritalio.PritalioSettings.SurfaceHeight_mm - m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm;
                        theResult = m_Pritalio.ZAxis.MoveAbsZ(adFokusHeight);
                    }
                    // Autofocus runs when the z move failed or no distance was known, except on
                    // the virtual S62 machine.
                    if (theResult != Result.NOERROR && !(m_Pritalio is S62PritalioVirtual))
                    {
                        theResult = m_Pritalio.Camera.AutoFocusAroundFocusHeight();
                    }
                }
                else
                {
                    // fokus z-Position at fiducial height
                    m_Pritalio.ZAxis.MoveAbsZ(theFocusHeight_mm);
                }

                // Refuses to start while the camera's current spiral search is still running; the
                // 3 s sleep keeps the message visible.
                if (m_Pritalio.Camera.SpiralFiducialSearchController != null && m_Pritalio.Camera.SpiralFiducialSearchController.IsOperationRunning)
                {
                    isFound = false;
                    m_Pritalio.Camera.SetStatusMessage("MSG_ALREADY_RUNNING", new object[0]);
                    System.Threading.Thread.Sleep(3000);
                    return Result.MULTIPLE_USER_ACCESS_NOT_ALLOWED;
                }

                if (null == m_SpiralSearchParams)
                {
                    // The defaults are stored in the field, so the next calls reuse the same
                    // instance instead of creating new ones.
                    m_SpiralSearchParams = new SpiralSearchParameters(10.0, false, 0.0, 10.0, true);
                }
                // Kept in a local so the finally block can unsubscribe the same delegate instance
                // it subscribed.
                EventHandler<ManualCenteringNeededEventArgs> theHandler = new EventHandler<ManualCenteringNeededEventArgs>(SpiralFiducialSearchController_ManualCenteringNeeded);

                try
                {
                    // A new controller is created on every pass and replaces the one on the
                    // camera; the found position read after the loop comes from this instance.
                    m_Pritalio.Camera.SpiralFiducialSearchController = new SpiralSearchController(m_Pritalio, m_SpiralSearchParams);
                    m_Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded += theHandler;

                    bool bSetFiducialValues = false;
                    // set new fiducial circle diameter for search
                    if (0 < thePointToSearch.Diameter_mm)
                    {
                        m_Pritalio.Camera.FiducialSearchConfig.FiducialCircleDiameter = thePointToSearch.Diameter_mm;
                        if (0 < m_SpiralSearchParams.DiameterTolerance_mm)
                        {
                            m_Pritalio.Camera.FiducialSearchConfig.MinFiducialDiameter = thePointToSearch.Diameter_mm - m_SpiralSearchParams.DiameterTolerance_mm;
                            m_Pritalio.Camera.FiducialSearchConfig.MaxFiducialDiameter = thePointToSearch.Diameter_mm + m_SpiralSearchParams.DiameterTolerance_mm;
                        }
                        else
                        {
                            m_Pritalio.Camera.FiducialSearchConfig.MinFiducialDiameter = 0.9 * thePointToSearch.Diameter_mm;
                            m_Pritalio.Camera.FiducialSearchConfig.MaxFiducialDiameter = 1.1 * thePointToSearch.Diameter_mm;
                        }
                        bSetFiducialValues = true;
                    }

                    // A negative minimum quality leaves the camera's current quality limit
                    // unchanged.
                    if (0 <= m_SpiralSearchParams.MinFiducialQuality_percent)
                    {
                        m_Pritalio.Camera.FiducialSearchConfig.MinFiducialQuality_Percent = m_SpiralSearchParams.MinFiducialQuality_percent;
                        bSetFiducialValues = true;
                    }
                    // Values are pushed to the camera only when a diameter or quality value was
                    // written above.
                    if (bSetFiducialValues)
                    {
                        m_Pritalio.Camera.SetFiducialValues();
                    }

                    m_Pritalio.Camera.SetStatusMessage("MSG_{0}_STARTING", new object[] { theSearchStartPoint });
                    // Optional pause before the search starts; for example, 1.5 s sleeps 1500 ms.
                    if (0.0 < m_SpiralSearchParams.ShowFiducialTime_s)
                    {
                        System.Threading.Thread.Sleep((int)(1000 * m_SpiralSearchParams.ShowFiducialTime_s));
                    }

                    theResult = m_Pritalio.Camera.SpiralFiducialSearchController.Run(null);
                    // A repeat is considered only when the run ended without a hard error (NOERROR
                    // or not found) and the fiducial is not both found and centered.
                    if ((Result.NOERROR == theResult || Result.SPIRAL_SEARCH_ERROR_NOT_FOUND == theResult) && !m_Pritalio.Camera.SpiralFiducialSearchController.IsFiducialFoundAndCentered)
                    {
                        // On a repeat, a positive z read back from the axis becomes the focus
                        // height, so the next pass skips autofocus and focuses there. The continue
                        // passes through the finally block first, which unsubscribes the handler
                        // and restores fast stop before fast stop is armed again.
                        if (m_Pritalio.Camera.SpiralFiducialSearchController.RepeatOperation)
                        {
                            // get z-position
                            double adZPosition_mm = -1.0;
                            Result theZResult = m_Pritalio.ZAxis.ReadMachinePosition(ref adZPosition_mm);
                            if (0 < adZPosition_mm && Result.NOERROR == theZResult)
                            {
                                // use the current z-position for the next search try
                                theFocusHeight_mm = adZPosition_mm;
                            }
                            continue;
                        }
                    }

                    // Success needs NOERROR, a found-and-centered fiducial and a measured
                    // distance; any other outcome returns SPIRAL_SEARCH_ERROR_NOT_FOUND, whatever
                    // the underlying code was.
                    if (Result.NOERROR != theResult || !m_Pritalio.Camera.SpiralFiducialSearchController.IsFiducialFoundAndCentered ||
                        null == m_Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm)
                    {
                        if (Result.NOERROR != theResult || !m_SpiralSearchParams.ManualCenteringIfNotFound)
                        {
                            // IMPORTANT: this message has also to be shown if m_SpiralSearchParams.ManualCenteringIfNotFound==true,
                            // because of the fails due too still IsOperationRunning==true, even if user call fails manually
                            m_Pritalio.EventsAndMessages.ShowInfo(m_Pritalio.Camera.SubDialogOwnerForm,
                                        string.Format(TranslationController.tr("MSG_{0}_FID_NOT_FOUND", this),
                                        theResult.ToString()));
                        }
                        isFound = false;
                        return Result.SPIRAL_SEARCH_ERROR_NOT_FOUND;
                    }
                }
                finally
                {
                    // Exceptions from unsubscribing are swallowed, so the fast-stop restore below
                    // still runs.
                    try
                    {
                        m_Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded -= theHandler;
                    }
                    catch (Exception)
                    {
                    }
                    if (!bFastStopWasActive)
                    {
                        m_Pritalio.Cover.SwitchFastStop(false);
                    }
                }
                break;
            }

            // Pairs the nominal X/Y with the position found by the spiral search controller left
            // on the camera.
            theDataPoint = new CAADataPoint();
            theDataPoint.X_mm = thePointToSearch.Position_mm.X;
            theDataPoint.Y_mm = thePointToSearch.Position_mm.Y;
            theDataPoint.XNew_mm = m_Pritalio.Camera.SpiralFiducialSearchController.FoundPosition_mm.X;
            theDataPoint.YNew_mm = m_Pritalio.Camera.SpiralFiducialSearchController.FoundPosition_mm.Y;

            isFound = true;

            return Result.NOERROR;
        }

        /// <summary>
        /// Forwards the request to ManualCenteringNeeded subscribers if there are any; otherwise it
        /// answers the request with a dialog.
        /// </summary>
        private void SpiralFiducialSearchController_ManualCenteringNeeded(object sender, ManualCenteringNeededEventArgs theEventArgs)
        {
            if (null != ManualCenteringNeeded)
            {
                fireManualCenteringNeeded(ref theEventArgs);
            }
            else
            {
                // call function thread-save with waiting
                Func<DialogResult> theCenteringifNotFound = delegate
                {
                    return m_Pritalio.EventsAndMessages.ShowNonModal(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm,
                        TranslationController.tr("MSG_MANUAL_CENTERING", m_Pritalio.Camera.SpiralFiducialSearchController), TranslationController.tr("FRM_MANUAL_CENTERING", m_Pritalio.Camera.SpiralFiducialSearchController), MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
                };

                var result = theCenteringifNotFound.BeginInvoke(null, null);

                while (!result.IsCompleted)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(250);
                }

                DialogResult returnedResult = theCenteringifNotFound.EndInvoke(result);
                theEventArgs.Parameters.ReturnedDialogResult = returnedResult;
                theEventArgs.Parameters.IsListenerFinished = true;
            }
        }

        #endregion Event-Handling

        #region Event-Firing

        /// <summary>
        /// Occurs when manual centering needed.
        /// </summary>
        public event EventHandler<ManualCenteringNeededEventArgs> ManualCenteringNeeded;

        /// <summary>
        /// Raises ManualCenteringNeeded with this alignment object as sender, not the search
        /// controller.
        /// </summary>
        private void fireManualCenteringNeeded(ref ManualCenteringNeededEventArgs theEventArgs)
        {
            if (null != ManualCenteringNeeded)
            {
                ManualCenteringNeeded(this, theEventArgs);
            }
        }

        #endregion


        #region Functions

        /// <summary>
        /// Executes the search with a specified start point.
        /// </summary>
        /// <param name="theFiducials">The fiducials to be searched for.</param>
        /// <param name="theTransformStartPoint">The transformation calculated from the fiducial distances.</param>
        /// <param name="theResultingData">The measured and given data as CAADataPoints.</param>
        /// <returns>Pritalio result</returns>
        /// <exception cref="ArgumentException">Invalid argument was passed.</exception>
        /// <exception cref="NullReferenceException">Variable is not initialized or pritalio object is missing.</exception>
        protected Result executeSearch(IList<FiducialDescription> theFiducials, CAATransformationBuilder theTransformStartPoint, out CAAData theResultingData)
        {
            // Created before any check, so the out value is never null, even on early returns.
            theResultingData = new CAAData();
            // Add returning false means a ReadFiducials operation is already active. The return
            // comes before the try, so the Remove in finally runs only for an operation this call
            // registered.
            bool bResult = m_Pritalio.ActiveOperations.Add(ActiveOperation.ReadFiducials);
            if (!bResult)
            {
                return Result.MULTIPLE_USER_ACCESS_NOT_ALLOWED;
            }

            try
            {
                // Carries the z height between fiducials; -1 makes the first fiducial focus
                // automatically.
                double adZPosition_mm = -1.0;
                if (null == m_Pritalio || null == m_Pritalio.Camera)
                {
                    return Result.NO_OBJECT;
                }

                // An uninitialized camera is set up through its dialog; any failure aborts the
                // whole search.
                if (!m_Pritalio.Camera.IsCameraInitialized)
                {
                    Result theResult = m_Pritalio.Camera.ShowCameraDialog(m_Pritalio.Camera.SubDialogOwnerWindow, true);
                    if (Result.NOERROR != theResult)
                    {
                        return theResult;
                    }
                }

                // A missing, disposed or hidden camera view is reopened; the result of that call
                // is not checked.
                if (null == m_Pritalio.Camera.CameraView || m_Pritalio.Camera.CameraView.IsDisposed || !m_Pritalio.Camera.CameraView.Visible)
                {
                    m_Pritalio.Camera.ShowCameraDialog(null, true);
                }

                // Loads the default fiducial parameter set first; getCorrectPosition then
                // overwrites diameter and quality limits for each fiducial.
                m_Pritalio.Camera.LoadFiducialParameterSet("default", false);

                // Counts down as fiducials succeed, so progress reports remaining fiducials
                // including the current one; three fiducials report 3, 2, 1, then 0 with null when
                // done.
                int iCount = 0;
                if (theFiducials != null)
                {
                    iCount = theFiducials.Count;
                }

                foreach (FiducialDescription theFiducial in theFiducials)
                {
                    fireAlignmentProgress(iCount, theFiducial);

                    CAADataPoint theDataPoint;
                    // calculate current search start-position
                    Point2D abExactPosition = getSearchStartPoint(theResultingData, theFiducial);
                    // With a start transform, a null start point is replaced by a new point built
                    // from the nominal position, and that point is passed to the transform.
                    if (null != theTransformStartPoint)
                    {
                        if (null == abExactPosition)
                        {
                            abExactPosition = new Point2D(theFiducial.Position_mm);
                        }
                        theTransformStartPoint.Transform(abExactPosition);
                    }

                    bool bFound = true;
                    // Shows the status message only when there is a live camera view and the
                    // fiducial has a position.
                    if (m_Pritalio.Camera.CameraView != null && !m_Pritalio.Camera.CameraView.IsDisposed && null != theFiducial.Position_mm)
                    {
                        double adCurrentFoundPositionX = theFiducial.Position_mm.X;
                        double adCurrentFoundPositionY = theFiducial.Position_mm.Y;
                        string unitOfCurrentFoundPosition = "mm";

                        // For the CircuitPro host, the displayed coordinates are converted through
                        // a unit system set to inches, and the unit label comes from the user's
                        // length unit.
                        if (m_Pritalio.Host == HostApplication.CircuitPro)
                        {
                            UnitSystemInfo info = new UnitSystemInfo();
                            info.LengthUnit = LengthUnits.Inch;
                            adCurrentFoundPositionX = UnitSystem.ConvertToUserValue(adCurrentFoundPositionX, MeasureType.Length, info);
                            adCurrentFoundPositionY = UnitSystem.ConvertToUserValue(adCurrentFoundPositionY, MeasureType.Length, info);
                            unitOfCurrentFoundPosition = UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);
                        }

                        m_Pritalio.Camera.SetStatusMessage("MSG_SEARCHING_FIDUCIAL_X_{0}_Y_{1}_UNIT_{2}_", new object[] { adCurrentFoundPositionX, adCurrentFoundPositionY, unitOfCurrentFoundPosition });
                    }

                    // do auto-focus
                    Result adResult = getCorrectPosition(theFiducial, abExactPosition, adZPosition_mm, out bFound, out theDataPoint);

                    // save the z-position for next run if possible
                    adZPosition_mm = m_Pritalio.ZAxis.ExpectedZPosition_mm;

                    // The z position saved just above lets the next fiducial focus at the same
                    // height. Any failure stops the loop; NOERROR without a found point is
                    // reported as FIDUCIAL_SEARCH_NOT_FOUND.
                    if (Result.NOERROR != adResult || !bFound || null == theDataPoint)
                    {
                        if (Result.NOERROR == adResult)
                        {
                            adResult = Result.FIDUCIAL_SEARCH_NOT_FOUND;
                        }
                        return adResult;
                    }

                    theResultingData.AddDataPoint(theDataPoint);
                    iCount--;
                }
                // Progress of 0 with a null fiducial marks that every fiducial was found.
                fireAlignmentProgress(0, null);
                return Result.NOERROR;
            }
            finally
            {
                // Clears the ReadFiducials flag on every exit from the try, including exceptions.
                m_Pritalio.ActiveOperations.Remove(ActiveOperation.ReadFiducials);
            }
        }

        /// <summary>
        /// Executes the spiral search.
        /// </summary>
        /// <param name="theFiducials">The the fiducials to be searched for.</param>
        /// <param name="theResultingData">The resulting data containing the measured and given data as CAADataPoint.</param>
        /// <returns>Pritalio result</returns>
        protected override Result executeSearch(IList<FiducialDescription> theFiducials, out CAAData theResultingData)
        {
            // Searches with no start transform.
            return executeSearch(theFiducials, null, out theResultingData);
        }

        /// <summary>
        /// Calculates the position, the scale and the rotation from the found fiducial positions and desired positions.
        /// </summary>
        /// <param name="theFiducials">The measured fiducial coordinates.</param>
        /// <param name="theTransformation">The transformation from this scan-system through the new points to the desired points.</param>
        /// <param name="theInitialShiftForStartPoint">The initial shift of the design can help to find the fiducials.</param>
        /// <returns>Pritalio result</returns>
        /// <exception cref="ArgumentException">Invalid argument was passed.</exception>
        /// <exception cref="NullReferenceException">Variable is not initialized or pritalio object is missing.</exception>
        /// <exception cref="InvalidOperationException">An error was occurred. Detailed Text will be provided separately.</exception>
        public Result CalculateTranslateScaleRotateAlignment(IList<FiducialDescription> theFiducials, CAATransformationBuilder theInitialShiftForStartPoint, out CAATransformationBuilder theTransformation)
        {
            theTransformation = null;
            // A null or empty fiducial list is rejected before any machine action.
            if (null == theFiducials || theFiducials.Count < 1)
            {
                return Result.ARGUMENT_ERROR;
            }

            CAAData theCAAData;
            // A virtual S62 machine whose camera setting is not False skips the search and builds
            // synthetic points: DeltaX counts 1, 2, 3… and DeltaY is always 1; three fiducials
            // give (1,1), (2,1), (3,1).
            if (m_Pritalio is S62PritalioVirtual && m_Pritalio.PritalioSettings.Camera.HasCamera != TripleState.False)
            {
                theCAAData = new CAAData();
                double adCurrentPosition_mm = 1;
                foreach (var theFiducial in theFiducials)
                {
                    CAADataPoint theDataPoint = new CAADataPoint();

                    theDataPoint.X_mm = theFiducial.Position_mm.X;
                    theDataPoint.Y_mm = theFiducial.Position_mm.Y;

                    theDataPoint.DeltaX_mm = adCurrentPosition_mm;
                    theDataPoint.DeltaY_mm = 1;
                    theCAAData.AddDataPoint(theDataPoint);
                    adCurrentPosition_mm++;
                }
            }
            else
            {
                // On a real search, the initial shift is passed as the start transform, and any
                // search failure is returned without building a transformation.
                Result theResult = executeSearch(theFiducials, theInitialShiftForStartPoint, out theCAAData);
                if (Result.NOERROR != theResult)
                {
                    return theResult;
                }
            }

            // createTransformationBuilder turns the collected data points into the out
            // transformation and supplies the final result.
            return createTransformationBuilder(theCAAData, out theTransformation);
        }

        #endregion Functions
    }
}
