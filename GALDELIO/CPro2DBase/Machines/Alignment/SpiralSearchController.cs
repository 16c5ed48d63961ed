/*
 * Drives a camera-guided spiral search for a fiducial mark on a 2D machine and records where the
 * mark was found. Run captures the current expected position as the start point, derives a step
 * size from the camera's region of interest, then takes a snapshot at each stop. If nothing is
 * found, moveToNextPosition steps outward ring by ring around the start point until the search
 * area is left. A found mark is either accepted directly, centred by repeated moves and fresh
 * snapshots, or handed to the operator for acceptance or manual centering. The operator dialog's
 * Stop button sets the shared abort flag, which is polled between steps, and its Start button runs
 * the search on a worker thread.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Alignment
{
    /// <summary>
    /// initValues and centerFiducial are protected virtual, so a derived class can change how the
    /// search is set up and how a found mark is approached without touching the spiral loop.
    /// </summary>
    public class SpiralSearchController
    {
        /// <summary>
        /// Matches the signature of Run, so Run can be passed around or invoked asynchronously as a
        /// delegate.
        /// </summary>
        public delegate Result RunDelegate(FiducialSearchConfiguration theSearchConfiguration);

        #region Private variables

        protected Machine2D m_Machine;
        protected SpiralSearchParameters m_Parameters;

        /// <summary>
        /// Polled by Run, centerFiducial and moveToNextPosition between steps. Setting it from the
        /// dialog's Stop button or from the property makes the running search return
        /// OperationAborted at its next check.
        /// </summary>
        protected bool m_HasOperationBeenAborted;
        private bool m_IsOperationRunning;
        private bool m_IsFiducialFoundAndCentered;
        /// <summary>
        /// Only set to true when a manual-centering handler answers Retry. Run clears it at the
        /// start of each call.
        /// </summary>
        private bool m_RepeatOperation;

        /// <summary>
        /// Offset of the mark from the image centre at the moment it was accepted. It is (0, 0)
        /// after manual centering and (-1, -1) until a first result exists.
        /// </summary>
        private Point2D m_MeasuredDistance_mm;
        private Point2D m_FoundPosition_mm;

        /// <summary>
        /// Created lazily by Show/initDialog and recreated if it has been disposed.
        /// </summary>
        private SpiralSearchDialog m_Dialog;

        /// <summary>
        /// Millimetre unit info used as the source unit when coordinates are converted to the
        /// user's units for status messages.
        /// </summary>
        protected UnitSystemInfo m_SystemInfo;

        /// <summary>
        /// Backing delegate for the ManualCenteringNeeded event. manualCentering checks it for null
        /// to decide whether to fall back to the built-in message box.
        /// </summary>
        private EventHandler<ManualCenteringNeededEventArgs> evManualCenteringNeeded;

        #endregion Private variables

        #region Public properties

        public Machine2D Machine
        {
            get { return m_Machine; }
            set { m_Machine = value; }
        }

        public SpiralSearchParameters Parameters
        {
            get { return m_Parameters; }
            set { m_Parameters = value; }
        }

        public bool HasOperationBeenAborted
        {
            get { return m_HasOperationBeenAborted; }
            set { m_HasOperationBeenAborted = value; }
        }

        public bool IsOperationRunning
        {
            get { return m_IsOperationRunning; }
            protected set { m_IsOperationRunning = value; }
        }

        public bool IsFiducialFoundAndCentered
        {
            get { return m_IsFiducialFoundAndCentered; }
            protected set { m_IsFiducialFoundAndCentered = value; }
        }

        public bool RepeatOperation
        {
            get { return m_RepeatOperation; }
            set { m_RepeatOperation = value; }
        }

        public Point2D MeasuredDistance_mm
        {
            get { return m_MeasuredDistance_mm; }
            set { m_MeasuredDistance_mm = value; }
        }

        public Point2D FoundPosition_mm
        {
            get { return m_FoundPosition_mm; }
            set { m_FoundPosition_mm = value; }
        }

        /// <summary>
        /// Parent window for operator messages. It prefers the camera's sub-dialog owner so prompts
        /// appear over the camera view, falls back to the main application form, and is null when
        /// no machine is set.
        /// </summary>
        protected IWin32Window MessageWindowOwner
        {
            get
            {
                if (m_Machine == null)
                {
                    return null;
                }

                if (m_Machine.Camera != null)
                {
                    return m_Machine.Camera.SubDialogOwnerControl;
                }

                return m_Machine.MainApplicationForm;
            }
        }

        #endregion Public properties

        #region Public methods

        /// <summary>
        /// The machine is not checked for null here. Run, MessageWindowOwner and the dialog
        /// handlers all dereference m_Machine, so a null machine only fails once a search or prompt
        /// is started.
        /// </summary>
        public SpiralSearchController(Machine2D theMachine, SpiralSearchParameters theParameters)
        {
            m_Parameters = theParameters;

            m_HasOperationBeenAborted = false;
            m_IsOperationRunning = false;
            m_IsFiducialFoundAndCentered = false;
            // (-1, -1) marks "no result yet". A real result replaces both points only when the
            // mark is accepted.
            m_MeasuredDistance_mm = new Point2D(-1, -1);
            m_FoundPosition_mm = new Point2D(-1, -1);

            m_Machine = theMachine;
            m_Dialog = null;
            m_RepeatOperation = false;

            m_SystemInfo = new UnitSystemInfo();
            m_SystemInfo.LengthUnit = LengthUnits.Millimeter;
        }

        /// <summary>
        /// Returns Ok both when a mark is accepted and in the one out-of-area case where manual
        /// centering succeeds. Callers should read IsFiducialFoundAndCentered, FoundPosition_mm and
        /// MeasuredDistance_mm rather than relying on Ok alone. Passing null uses the search
        /// controller's current configuration.
        /// </summary>
        public Result Run(FiducialSearchConfiguration theSearchConfiguration)
        {
            m_IsFiducialFoundAndCentered = false;
            m_RepeatOperation = false;

            // A second call while a search runs returns Busy without touching machine state. The
            // found and repeat flags above are still cleared first.
            if (m_IsOperationRunning)
            {
                return Result.Busy;
            }

            if (! m_Machine.Camera.SearchController.FiducialSearchAvailable)
            {
                return Result.NotAvailable;
            }

            m_IsOperationRunning = false;
            m_HasOperationBeenAborted = false;

            bool aIsStartPointInWorkingArea = true;
            // Saved so the finally block can restore the caller's processing mode on every exit
            // path, including early returns and exceptions.
            ProcessingMode aProcessingMode = m_Machine.ProcessingMode;
            // Set by moveToNextPosition only when it switched the fast stop on itself, so the
            // finally block switches off only a fast stop this search enabled.
            bool aIsFastStopSwitchedOff = false;

            try
            {
                bool aLoopHasToBeFinished = false;

                m_IsOperationRunning = true;

                int aSpiralCircleNumber = 0;
                int aCurrentPointInSpiralCircle = 1;
                int aCircleCenteringCounter = 0;

                // The whole search, including every move and snapshot, runs with the machine in
                // synchronous processing mode.
                m_Machine.ProcessingMode = ProcessingMode.SYNCHRONOUS;

                Point2D aFiducialSearchStartPoint;
                Point2D aStepSize;
                Point2D aImageSize_mm;

                // Init values.
                Result aInitValuesResult = initValues(ref theSearchConfiguration, ref aIsStartPointInWorkingArea, out aFiducialSearchStartPoint, out aStepSize, out aImageSize_mm);

                // initValues fails when the start position is not accepted by
                // AreAllValuesPositive. In that case no move or snapshot has happened yet, and the
                // finally block only restores the mode and running flag.
                if (aInitValuesResult != Result.Ok)
                {
                    return aInitValuesResult;
                }

                // The loop ends only through a return or through moveToNextPosition. When it flags
                // the area as left and manual centering succeeded, it returns Ok with
                // m_IsFiducialFoundAndCentered set.
                while (!aLoopHasToBeFinished && !m_IsFiducialFoundAndCentered)
                {
                    // Take snapshot and initiate fiducial search.
                    bool isFiducialFound;
                    FiducialSearchResult aFiducialSearchResult;
                    Result aTakeSnapshotAndFindBestFiducialResult;

                    // The virtual machine has no camera image.
                    if (!m_Machine.IsVirtual)
                    {
                        // Takes a snapshot at the current stop. PosX/PosY of the result are read
                        // below as the mark's offset from the image centre in millimetres.
                        aTakeSnapshotAndFindBestFiducialResult = m_Machine.Camera.SearchController.FindBestFiducial(out isFiducialFound, out aFiducialSearchResult);
                    }
                    else
                    {
                        // On a virtual machine every stop reports "not found". The search
                        // therefore walks the whole spiral and ends with FiducialNotFound unless
                        // manual centering is accepted.
                        aTakeSnapshotAndFindBestFiducialResult = Result.Ok;
                        isFiducialFound = false;
                        aFiducialSearchResult = new FiducialSearchResult();
                    }

                    // Show Error.
                    if (aTakeSnapshotAndFindBestFiducialResult != Result.Ok)
                    {
                        // Any snapshot or detection error aborts the search immediately with that
                        // result.
                        return aTakeSnapshotAndFindBestFiducialResult;
                    }

                    // Check if fiducial has been found, and if it has to be centered.
                    if (isFiducialFound)
                    {
                        // Expected position of the machine at this stop. Adding the reported
                        // offset gives the mark's position, e.g. stop (50, 30) plus offset (0.4,
                        // -0.2) gives (50.4, 29.8).
                        Point2D aCurrentPosition = m_Machine.Movement.GetExpectedPosition();
                        // The direct-acceptance test below uses the Euclidean length of this
                        // offset. With a threshold of 0.1 mm, offset (0.06, 0.08) has length 0.1
                        // and is accepted without centering. With MaxTriesForCentering at zero or
                        // below, any found mark takes this branch.
                        Point2D aDistance_mm = new Point2D(aFiducialSearchResult.PosX, aFiducialSearchResult.PosY);

                        // Fiducial found!
                        // Check whether fiducial position is acceptable.
                        if (aDistance_mm.DistanceTo(new Point2D(0, 0)) <= m_Parameters.DistanceThresholdForDirectAcceptance_mm || m_Parameters.MaxTriesForCentering <= 0)
                        {
                            // Fiducial position found is serenely inside of the acceptable distance or maximal allowed trials for centering is zero.
                            // Current position is inside the upper left triangle of the fiducial, the distance is negative in this case.

                            Point2D aFoundPosition = aCurrentPosition + aDistance_mm;

                            // The message shows the uncorrected stop-plus-offset sum. The stored
                            // FoundPosition_mm is passed through CameraToMachineCoordinate.
                            m_Machine.Camera.SetStatusMessage("MSG_FOUND_FIDUCIAL_{0}_X_{1}_Y_{2}_XF_{3}_YF_{4}_",
                                                               UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit),
                                                               UnitSystem.ConvertToUserValue(aFiducialSearchStartPoint.X, MeasureType.Length, m_SystemInfo),
                                                               UnitSystem.ConvertToUserValue(aFiducialSearchStartPoint.Y, MeasureType.Length, m_SystemInfo),
                                                               UnitSystem.ConvertToUserValue(aFoundPosition.X, MeasureType.Length, m_SystemInfo),
                                                               UnitSystem.ConvertToUserValue(aFoundPosition.Y, MeasureType.Length, m_SystemInfo));

                            // This pause blocks the calling thread for the configured seconds
                            // before any confirmation is asked.
                            if (m_Parameters.ShowFiducialTime_s > 0.0)
                            {
                                // Wait for a few seconds to show the found fiducial.
                                System.Threading.Thread.Sleep((int)(1000 * m_Parameters.ShowFiducialTime_s));
                            }

                            bool aAcceptPosition = true;

                            // With forced manual centering, the operator always confirms or
                            // repositions, even for a mark already within the threshold.
                            // manualCentering then overwrites the stored position with the
                            // machine's current expected position and a zero distance.
                            if (m_Parameters.ForceManualCentering)
                            {
                                Action<Point2D, double> manualCenteringDelegate = new Action<Point2D, double>(manualCentering);

                                // manualCentering runs on a thread-pool thread. The loop below
                                // keeps the calling thread's message queue pumped every 250 ms so
                                // prompts and dialogs stay responsive while it waits.
                                IAsyncResult aAsyncResult =
                                    manualCenteringDelegate.BeginInvoke(aFiducialSearchStartPoint, theSearchConfiguration.FiducialCircleDiameter, null, null);

                                while (aAsyncResult.IsCompleted == false)
                                {
                                    Application.DoEvents();
                                    System.Threading.Thread.Sleep(250);
                                }

                                manualCenteringDelegate.EndInvoke(aAsyncResult);

                                // manualCentering reports its outcome only through
                                // m_IsFiducialFoundAndCentered, so that flag is the only signal
                                // checked after EndInvoke.
                                if (!m_IsFiducialFoundAndCentered)
                                {
                                    aAcceptPosition = false;
                                }
                                else
                                {
                                    // manualCentering has already stored the position and distance.
                                    return Result.Ok;
                                }
                            }
                            else // no manual centering
                            {
                                // Without AskForAcceptance, a mark inside the threshold is
                                // accepted with no prompt.
                                if (m_Parameters.AskForAcceptance && !askForAcceptance(true))
                                {
                                    aAcceptPosition = false;
                                }
                            }

                            // A rejected mark is not retried at this stop. Control falls through
                            // to the spiral step, so the search continues from the next position.
                            if (aAcceptPosition) // Operator clicked on "OK"
                            {
                                m_IsFiducialFoundAndCentered = true;
                                m_MeasuredDistance_mm = aDistance_mm;
                                // The accepted position is the stop plus offset, mapped from
                                // camera to machine coordinates.
                                m_FoundPosition_mm = m_Machine.Camera.CameraToMachineCoordinate(aCurrentPosition + aDistance_mm);
                                return Result.Ok;
                            }

                            isFiducialFound = false;
                        }
                        else // isFiducialFound && (aDistance.DistanceTo(new Point2D(0, 0)) > m_Parameters.DistanceThresholdForDirectAcceptance_mm) 
                        {
                            // The counter starts at 0 and the test is "<=". With
                            // MaxTriesForCentering = 2, centering runs at counts 0, 1 and 2,
                            // giving three centering moves each followed by a fresh snapshot. The
                            // fourth sighting outside the threshold goes to the acceptance
                            // question.
                            if (aCircleCenteringCounter <= m_Parameters.MaxTriesForCentering)
                            {
                                // Moves the camera onto the reported mark position. The next pass
                                // snapshots there and measures a new, ideally smaller, offset.
                                Result centerResult = centerFiducial(aFiducialSearchStartPoint, aCurrentPosition, aDistance_mm);

                                if (centerResult != Result.Ok)
                                {
                                    return centerResult;
                                }

                                // continue skips the counter reset and the spiral step, so the
                                // next snapshot is taken at the centred position.
                                aCircleCenteringCounter++;
                                continue;
                            }
                            else
                            {
                                // When centering did not bring the mark within the threshold, the
                                // operator may accept it anyway. Without AskForAcceptance, or on
                                // Cancel, the search moves on along the spiral.
                                if (m_Parameters.AskForAcceptance && askForAcceptance(false))
                                {
                                    m_IsFiducialFoundAndCentered = true;
                                    m_MeasuredDistance_mm = aDistance_mm;
                                    m_FoundPosition_mm = m_Machine.Camera.CameraToMachineCoordinate(aCurrentPosition + aDistance_mm);
                                    return Result.Ok;
                                }
                            }
                        }
                    }

                    // Each new spiral stop starts with the full centering budget again.
                    aCircleCenteringCounter = 0;

                    // Fiducial not found. Should operation be stopped?
                    if (m_HasOperationBeenAborted)
                    {
                        // Send message.
                        m_Machine.Camera.SetStatusMessage("MSG_SPIRAL_SEARCH_ABORTED");
                        // The abort flag is checked before every spiral move, so a Stop request
                        // takes effect at the latest after the current snapshot or centering step.
                        return Result.OperationAborted;
                    }

                    // Continue Operation.
                    Result moveToNextPositionResult = moveToNextPosition(aIsStartPointInWorkingArea,
                                                                         ref aLoopHasToBeFinished,
                                                                         ref aSpiralCircleNumber,
                                                                         ref aCurrentPointInSpiralCircle,
                                                                         aFiducialSearchStartPoint,
                                                                         aStepSize,
                                                                         theSearchConfiguration.FiducialCircleDiameter,
                                                                         aImageSize_mm,
                                                                         ref aIsFastStopSwitchedOff);

                    // Failures from moving, aborting, or leaving the search area without manual
                    // acceptance (FiducialNotFound) end the search with that result.
                    if (moveToNextPositionResult != Result.Ok)
                    {
                        return moveToNextPositionResult;
                    }
                }// while

                return Result.Ok;
            }
            finally
            {
                // Runs on every exit, so the processing mode, the running flag and a fast stop
                // switched on by this search are always restored.
                m_Machine.ProcessingMode = aProcessingMode;
                m_IsOperationRunning = false;

                if (aIsFastStopSwitchedOff)
                {
                    m_Machine.Cover.SwitchFastStop(false);
                }
            }
        }

        /// <summary>
        /// Returns MOVEMENT_OUT_OF_SOFT_FRAME, after showing an error, when the mark lies outside
        /// the soft frame. Otherwise it performs up to two absolute moves and checks the abort flag
        /// before each.
        /// </summary>
        protected virtual Result centerFiducial(Point2D aFiducialSearchStartPoint, Point2D aCurrentPosition, Point2D aDistance_mm)
        {
            // Mark position = current stop + measured offset. This is the target of the final
            // move.
            Point2D aFoundPosition = aCurrentPosition + aDistance_mm;

            string messageTemplate = "MSG_FOUND_FIDUCIAL_CENTERING_{0}_{1}";
            messageTemplate = TranslationController.tr(messageTemplate, typeof(ICameraView));

            if (messageTemplate.StartsWith("MSG_FOUND_FIDUCIAL"))
            {
                messageTemplate = "Found fiducial, but centering is needed. Expected position: {0}, Position found: {1}";
            }

            m_Machine.Camera.SetStatusMessage("MSG_FOUND_FIDUCIAL_CENTERING_{0}_X_{1}_Y_{2}_XF_{3}_YF_{4}_",
                                               UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit),
                                               UnitSystem.ConvertToUserValue(aFiducialSearchStartPoint.X, MeasureType.Length, m_SystemInfo),
                                               UnitSystem.ConvertToUserValue(aFiducialSearchStartPoint.Y, MeasureType.Length, m_SystemInfo),
                                               UnitSystem.ConvertToUserValue(aFoundPosition.X, MeasureType.Length, m_SystemInfo),
                                               UnitSystem.ConvertToUserValue(aFoundPosition.Y, MeasureType.Length, m_SystemInfo));

            // Fiducial not centered. Should operation be stopped?
            if (m_HasOperationBeenAborted)
            {
                return Result.OperationAborted;
            }

            // The mark's position must be reachable before any move is attempted. An unreachable
            // mark ends the whole search, not just this centering attempt.
            if (!m_Machine.Settings2D.Dimensions.SoftFrame_mm.IsInside(aFoundPosition))
            {
                // Show warning.
                m_Machine.BaseCommunicationController.ShowError(m_Machine.MainApplicationForm, TranslationController.tr("MSG_FID_OUT_OF_RANGE", this));
                return Result.MOVEMENT_OUT_OF_SOFT_FRAME;
            }

            // Approach point offset from the mark by DistanceMovingOutWhenCentering. The camera
            // first goes here and then to the mark, so the final move always starts from this
            // offset point when it is reachable.
            Point2D aMoveToCenterStartPoint = aFoundPosition + m_Parameters.DistanceMovingOutWhenCentering;

            // Move in order to center the fiducial if possible
            if (m_Machine.Settings2D.Dimensions.SoftFrame_mm.IsInside(aMoveToCenterStartPoint))
            {
                // If the approach point is outside the soft frame, this move is skipped and the
                // camera goes to the mark directly from where it is.
                Result moveToResult = m_Machine.Movement.MoveAbs(aMoveToCenterStartPoint);

                if (moveToResult != Result.Ok)
                {
                    return moveToResult;
                }
            }

            // Fiducial not centered. Should operation be stopped?
            if (m_HasOperationBeenAborted)
            {
                return Result.OperationAborted;
            }

            Result aMoveToResult = m_Machine.Movement.MoveAbs(aFoundPosition);

            if (aMoveToResult != Result.Ok)
            {
                return aMoveToResult;
            }

            return Result.Ok;
        }

        /// <summary>
        /// Fills the start point, step size and image size for Run. It may also replace a null
        /// configuration with the search controller's current one; the parameter is by ref, so Run
        /// then uses that configuration's fiducial diameter for the rest of the search.
        /// </summary>
        protected virtual Result initValues(ref FiducialSearchConfiguration theSearchConfiguration,
                                  ref bool aIsStartPointInWorkingArea,
                                  out Point2D aFiducialSearchStartPoint,
                                  out Point2D aStepSize,
                                  out Point2D theImageSize_mm)
        {
            // Save expected position...
            aFiducialSearchStartPoint = m_Machine.Movement.GetExpectedPosition();
            // A start position rejected by AreAllValuesPositive stops the search before any
            // configuration or camera change. The out values are set to (-1, -1) because C#
            // requires every out parameter to be assigned.
            if (!aFiducialSearchStartPoint.AreAllValuesPositive(true))
            {
                aStepSize = new Point2D(-1.0, -1.0);
                theImageSize_mm = new Point2D(-1.0, -1.0);
                return Result.False;
            }
            Rect2D aWorkingArea = m_Machine.Settings2D.WorkingArea_mm;
            // Remembered so the spiral keeps to the same side of the working-area boundary as the
            // start point; see the position filter in moveToNextPosition.
            aIsStartPointInWorkingArea = aWorkingArea.IsInside(aFiducialSearchStartPoint);

            // Apply fiducial search parameter (position settings).
            if (theSearchConfiguration != null)
            {
                // A supplied configuration becomes the search controller's active configuration,
                // and SetFiducialValues applies it before the first snapshot.
                m_Machine.Camera.SearchController.FiducialSearchConfig = theSearchConfiguration;
                m_Machine.Camera.SearchController.SetFiducialValues();
            }
            else
            {
                theSearchConfiguration = m_Machine.Camera.SearchController.FiducialSearchConfig;
            }

            // Camera parameters are switched to the fiducial-search set before the image size is
            // measured, so the step size is based on the search settings.
            m_Machine.Camera.LoadCameraParameters(CameraParameterSetTypes.FiducialSearch);

            aStepSize = calculateStepSize(theSearchConfiguration, out theImageSize_mm);

            return Result.Ok;
        }

        /// <summary>
        /// Advances the spiral counters until it finds a stop that passes the soft-frame and
        /// working-area filter, then moves there. When a candidate lies beyond the search area, it
        /// sets isOutOfArea and returns FiducialNotFound, or Ok after a successful manual
        /// centering. Stops that fail the filter are skipped without moving.
        /// </summary>
        private Result moveToNextPosition(bool aIsStartPointInWorkingArea,
                                          ref bool isOutOfArea,
                                          ref int aSpiralCircleNumber,
                                          ref int aCurrentPointInSpiralCircle,
                                          Point2D aFiducialSearchStartPoint,
                                          Point2D aStepSize,
                                          double theFiducialDiameter_mm,
                                          Point2D theImageSize_mm,
                                          ref bool isSwitchOffFastStop)
        {
            // Ring n is the square of half-width n steps around the start point, with 8n stops.
            // Run starts at ring 0, point 1, so the first call moves to ring 1, point 1.
            bool aPositionFoundForNextMove = false;

            // Calculate next position.
            while (!aPositionFoundForNextMove)
            {
                // Calculate new values.
                if (aCurrentPointInSpiralCircle > aSpiralCircleNumber * 8)
                {
                    aCurrentPointInSpiralCircle = 1;
                    aSpiralCircleNumber++;
                }
                else
                {
                    aCurrentPointInSpiralCircle++;
                }

                int aNumberOfMovesX;
                int aNumberOfMovesY;
                // Converts ring and point index into whole-step offsets from the start point.
                calculateNextPoint(aSpiralCircleNumber,
                                   aCurrentPointInSpiralCircle,
                                   out aNumberOfMovesX,
                                   out aNumberOfMovesY);

                // Fiducial not found. Should operation be stopped?
                if (m_HasOperationBeenAborted)
                {
                    return Result.OperationAborted;
                }

                // Grid offsets are scaled separately by the X and Y step sizes. For example, step
                // (2.5, 2) and offset (-1, 1) give start + (-2.5, 2).
                Point2D aFoundNextPosition = aFiducialSearchStartPoint + new Point2D(aNumberOfMovesX * aStepSize.X, aNumberOfMovesY * aStepSize.Y);

                // Check, in which working area the camera is allowed to move.
                Rect2D aWorkingArea = m_Machine.Settings2D.WorkingArea_mm;
                // A missing working area disables only the working-area side of the filter below.
                // The soft-frame check still applies.
                Result aGetWorkingAreaResult = aWorkingArea != null ? Result.Ok : Result.NotAvailable;

                // Check, if search area is reached.
                if (Math.Abs(aFoundNextPosition.X - aFiducialSearchStartPoint.X) >= 0.5 * (m_Parameters.AreaLength_mm + theImageSize_mm.X) ||
                    Math.Abs(aFoundNextPosition.Y - aFiducialSearchStartPoint.Y) >= 0.5 * (m_Parameters.AreaLength_mm + theImageSize_mm.Y))
                {
                    // The limit is half of (AreaLength_mm + image size) per axis. With AreaLength
                    // 10 mm, image width 4 mm and X step 2.5 mm, the limit is 7 mm, so offsets of
                    // 2.5 and 5 mm are searched and 7.5 mm ends the search.
                    isOutOfArea = true;

                    if (m_Parameters.ManualCenteringIfNotFound)
                    {
                        // Returns to the start point before asking the operator, so manual
                        // centering begins where the search began.
                        m_Machine.Movement.MoveAbs(aFiducialSearchStartPoint);

                        // Ask for manual centering.
                        Action<Point2D, double> manualCenteringDelegate = new Action<Point2D, double>(manualCentering);

                        // Same pattern as in Run: manualCentering runs on a pool thread while the
                        // calling thread pumps messages until it completes.
                        IAsyncResult aAsyncResult =
                                    manualCenteringDelegate.BeginInvoke(aFiducialSearchStartPoint, theFiducialDiameter_mm, null, null);

                        while (aAsyncResult.IsCompleted == false)
                        {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(250);
                        }

                        manualCenteringDelegate.EndInvoke(aAsyncResult);

                        if (m_IsFiducialFoundAndCentered)
                        {
                            return Result.Ok;
                        }
                    }

                    // Reached both when manual centering is disabled and when the operator did not
                    // confirm a centred mark.
                    return Result.FiducialNotFound;
                }

                // Search for next position.
                if (!m_Machine.Settings2D.Dimensions.SoftFrame_mm.IsInside(aFoundNextPosition) ||
                    aGetWorkingAreaResult == Result.Ok && aIsStartPointInWorkingArea != aWorkingArea.IsInside(aFoundNextPosition))
                {
                    // Out of SoftFrame_mm. Check next position.
                    aPositionFoundForNextMove = false;
                }
                else
                {
                    // Position for next move found.
                    // You have to be under fast stop to move in service mode.
                    if (m_Machine.ApplicationMode != ApplicationMode.SERVICE && !m_Machine.Cover.IsFastStopActive)
                    {
                        // The fast stop is switched on here when the machine is not in SERVICE
                        // mode and it is not already active. The flag tells Run's finally block to
                        // switch it off again.
                        isSwitchOffFastStop = true;
                        m_Machine.Cover.SwitchFastStop(true);
                    }

                    // Any move result is accepted as reaching this stop. The outer loop ends here
                    // whatever the move returned.
                    Result aMoveResult = m_Machine.Movement.MoveAbs(aFoundNextPosition);
                    aPositionFoundForNextMove = true;

                    double aFoundFiducialX = aFiducialSearchStartPoint.X;
                    double aFoundFiducialY = aFiducialSearchStartPoint.Y;
                    double aCurrentX = aFoundNextPosition.X;
                    double aCurrentY = aFoundNextPosition.Y;
                    string aUnitNotation = "mm";

                    // Only for this host application are the coordinates converted to the user's
                    // length unit. Other hosts get raw millimetre values with a fixed "mm" label.
                    if (m_Machine.Host == HostApplication.CircuitPro)
                    {
                        UnitSystemInfo aUnitSystemInfo = new UnitSystemInfo();
                        aUnitSystemInfo.LengthUnit = LengthUnits.Millimeter;

                        aFoundFiducialX = UnitSystem.ConvertToUserValue(aFoundFiducialX, MeasureType.Length, aUnitSystemInfo);
                        aFoundFiducialY = UnitSystem.ConvertToUserValue(aFoundFiducialY, MeasureType.Length, aUnitSystemInfo);
                        aCurrentX = UnitSystem.ConvertToUserValue(aCurrentX, MeasureType.Length, aUnitSystemInfo);
                        aCurrentY = UnitSystem.ConvertToUserValue(aCurrentY, MeasureType.Length, aUnitSystemInfo);
                        aUnitNotation = UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);
                    }

                    m_Machine.Camera.SetStatusMessage("MSG_SPIRAL_SEARCH_X_{0}_Y_{1}_XC_{2}_YC_{3}_UNIT_{4}_",
                                                       aFoundFiducialX,
                                                       aFoundFiducialY,
                                                       aCurrentX,
                                                       aCurrentY,
                                                       aUnitNotation);
                }
            }// while
            // Returned after a move to the next stop. Run then takes the next snapshot there.
            return Result.Ok;
        }

        /// <summary>
        /// Handlers receive the event from manualCentering on its worker thread, not the UI thread.
        /// They answer by setting Parameters.ReturnedDialogResult on the arguments.
        /// </summary>
        public event EventHandler<ManualCenteringNeededEventArgs> ManualCenteringNeeded
        {
            add
            {
                evManualCenteringNeeded += value;
            }
            remove
            {
                evManualCenteringNeeded -= value;
            }
        }

        /// <summary>
        /// Passes the same argument object to every handler, so the last handler to set
        /// ReturnedDialogResult decides the outcome.
        /// </summary>
        private void fireManualCenteringNeeded(ref ManualCenteringNeededEventArgs theEventArgs)
        {
            if (evManualCenteringNeeded != null)
                evManualCenteringNeeded(this, theEventArgs);
        }

        /// <summary>
        /// Asks the operator to centre the mark by hand and stores the outcome in
        /// IsFiducialFoundAndCentered, FoundPosition_mm, MeasuredDistance_mm and m_RepeatOperation.
        /// Callers invoke it asynchronously and wait for it to finish.
        /// </summary>
        private void manualCentering(Point2D theFiducialSearchStartPoint, double theFiducialDiameter_mm)
        {
            ManualCenteringNeededEventArgs.ParameterContainer aParameterContainer = new ManualCenteringNeededEventArgs.ParameterContainer();

            ManualCenteringNeededEventArgs aDialogControllerArgs = new ManualCenteringNeededEventArgs(ref aParameterContainer);

            m_Machine.Camera.ClearOverlay();
            // Draws a circle of the fiducial's diameter over the camera image as a visual target
            // for manual centering.
            m_Machine.Camera.ShowCircleOverlay(1, theFiducialDiameter_mm);

            // Notify registered handlers.
            if (evManualCenteringNeeded != null)
            {
                fireManualCenteringNeeded(ref aDialogControllerArgs);
            }

            // No handler answered: use the default implementation.
            if (evManualCenteringNeeded == null || aDialogControllerArgs.Parameters.ReturnedDialogResult == DialogResult.None)
            {
                // Fallback prompt when no handler is registered or none set a result. It offers
                // only OK and Cancel, so here the outcome is either found or dismissed.
                Func<DialogResult> functionPointer = () => m_Machine.BaseCommunicationController.ShowNonModal(
                                                                               m_Machine.MainApplicationForm,
                                                                               MessageWindowOwner,
                                                                               TranslationController.tr("MSG_MANUAL_CENTERING", this),
                                                                               TranslationController.tr("FRM_MANUAL_CENTERING", this),
                                                                               MessageBoxButtons.OKCancel,
                                                                               MessageBoxIcon.Information);
                // The prompt is shown through yet another async delegate, with this worker thread
                // pumping messages while it waits for the operator.
                IAsyncResult aAsyncResult = functionPointer.BeginInvoke(null, null);

                while (aAsyncResult.IsCompleted == false)
                {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(250);
                }

                DialogResult aDialogResult = functionPointer.EndInvoke(aAsyncResult);

                aDialogControllerArgs.Parameters.ReturnedDialogResult = aDialogResult;
                aDialogControllerArgs.Parameters.IsListenerFinished = true;
            }

            // OK means the operator has placed the mark at the image centre. Retry can only come
            // from an event handler. Any other answer, including Cancel, counts as not found.
            switch (aDialogControllerArgs.Parameters.ReturnedDialogResult)
            {
                case DialogResult.OK:
                    IsFiducialFoundAndCentered = true;
                    // After manual centering the mark sits at the image centre, so the stored
                    // position is the machine's current expected position (converted to machine
                    // coordinates) and the distance is zero.
                    m_FoundPosition_mm = m_Machine.Camera.CameraToMachineCoordinate(m_Machine.Movement.GetExpectedPosition());
                    m_MeasuredDistance_mm = new Point2D(0.0, 0.0);
                    m_Machine.Camera.SetStatusMessage("MSG_SPIRAL_SEARCH_CENTERED_MANUALLY");
                    break;

                case DialogResult.Retry:
                    //Restart:
                    m_Machine.Camera.SetStatusMessage("MSG_SPIRAL_SEARCH_RESTART");
                    m_RepeatOperation = true;
                    IsFiducialFoundAndCentered = false;
                    break;

                default:
                    //Dismiss:
                    m_Machine.Camera.SetStatusMessage("MSG_SPIRAL_SEARCH_FID_NOT_FOUND");
                    m_RepeatOperation = false;
                    IsFiducialFoundAndCentered = false;
                    break;
            }
        }

        /// <summary>
        /// The message text differs between a mark already inside the threshold (true) and one
        /// still off-centre after the last centering try (false). Only OK counts as acceptance; any
        /// other answer returns false.
        /// </summary>
        private bool askForAcceptance(bool isAlreadyCentered)
        {
            string message;
            if (isAlreadyCentered)
            {
                message = TranslationController.tr("MSG_ASK_ACCEPTANCE", this);
            }
            else
            {
                message = TranslationController.tr("MSG_ASK_ACCEPTANCE_MAX_RETRIES", this);
            }
            if (m_Machine.BaseCommunicationController.ShowMessage(m_Machine.MainApplicationForm,
                                                         MessageWindowOwner,
                                                         message,
                                                         TranslationController.tr("FRM_ASK_ACCEPTANCE", this),
                                                         MessageBoxButtons.OKCancel,
                                                         MessageBoxIcon.Question) == DialogResult.OK)
            {
                // Take fiducial.
                return true;
            }

            return false;
        }

        /// <summary>
        /// Step = image size minus three quarters of the fiducial diameter, but never below a
        /// quarter of the image, per axis. With a 4 mm image and a 1 mm fiducial, the step is 4 -
        /// 0.75 = 3.25 mm. With a 5 mm fiducial, 4 - 3.75 = 0.25 mm is raised to 1 mm. Neighbouring
        /// frames overlap by at least 0.75 of the diameter, capped at three quarters of the image.
        /// </summary>
        protected Point2D calculateStepSize(FiducialSearchConfiguration theSearchConfiguration, out Point2D theImageSize_mm)
        {
            Result getROISizeResult = m_Machine.Camera.GetROISize(out theImageSize_mm);

            // Falls back to the full camera image size when the region of interest cannot be read
            // or has a non-positive dimension.
            if (getROISizeResult != Result.Ok || !theImageSize_mm.AreAllValuesPositive(false))
            {
                double aImageSizeX_mm = 0.0;
                double aImageSizeY_mm = 0.0;
                m_Machine.Camera.ImageSettings.GetCameraImageSize(ref aImageSizeX_mm, ref aImageSizeY_mm);
                theImageSize_mm = new Point2D(aImageSizeX_mm, aImageSizeY_mm);
            }

            // Calculate spiral step.
            return new Point2D
            {
                X = Math.Max(theImageSize_mm.X - 0.75 * theSearchConfiguration.FiducialCircleDiameter, 0.25 * theImageSize_mm.X),
                Y = Math.Max(theImageSize_mm.Y - 0.75 * theSearchConfiguration.FiducialCircleDiameter, 0.25 * theImageSize_mm.Y)
            };
        }

        /// <summary>
        /// Maps point p (from 1) on ring n to grid offsets tracing the square's sides
        /// counter-clockwise. For ring 1, points 1 to 8 give (1,0), (1,1), (0,1), (-1,1), (-1,0),
        /// (-1,-1), (0,-1), (1,-1).
        /// </summary>
        private void calculateNextPoint(int aSpiralCircleNumber, int aCurrentPointInSpiralCircle, out int aNumberOfMovesX, out int aNumberOfMovesY)
        {
            // Right side: X fixed at n, Y runs from 1 - n up to n.
            if (aCurrentPointInSpiralCircle < (2 * aSpiralCircleNumber + 1))
            {
                aNumberOfMovesX = aSpiralCircleNumber;
                aNumberOfMovesY = aCurrentPointInSpiralCircle - aSpiralCircleNumber;
            }
            else if (aCurrentPointInSpiralCircle < (4 * aSpiralCircleNumber + 1))
            {
                // Top side: Y fixed at n, X runs from n - 1 down to -n.
                aNumberOfMovesX = 3 * aSpiralCircleNumber - aCurrentPointInSpiralCircle;
                aNumberOfMovesY = aSpiralCircleNumber;
            }
            else if (aCurrentPointInSpiralCircle < (6 * aSpiralCircleNumber + 1))
            {
                // Left side: X fixed at -n, Y runs from n - 1 down to -n.
                aNumberOfMovesX = -aSpiralCircleNumber;
                aNumberOfMovesY = 5 * aSpiralCircleNumber - aCurrentPointInSpiralCircle;
            }
            else
            {
                // Bottom side: Y fixed at -n, X runs from 1 - n up toward n.
                aNumberOfMovesX = aCurrentPointInSpiralCircle - 7 * aSpiralCircleNumber;
                aNumberOfMovesY = -aSpiralCircleNumber;
            }

        }
        #endregion Public methods

        #region Dialog

        /// <summary>
        /// Re-enters itself on the owner's thread when called from another thread, so the dialog is
        /// always created and shown on the owner's UI thread. An existing, undisposed dialog is
        /// reused and only shown again.
        /// </summary>
        public void Show(Control theDialogOwner)
        {
            if (theDialogOwner != null && theDialogOwner.InvokeRequired)
            {
                Action<Control> showModelessFormDelegate = new Action<Control>(Show);
                theDialogOwner.Invoke(showModelessFormDelegate, new object[] { theDialogOwner });
                return;
            }

            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                initDialog(theDialogOwner);
                updateView();
            }

            // The dialog is modeless: the call returns at once, and the search is started from the
            // dialog's Start button.
            m_Dialog.Show((IWin32Window)theDialogOwner);
        }

        private void updateView()
        {
            m_Dialog.Parameters = m_Parameters;
        }

        /// <summary>
        /// Builds the dialog on the owner's UI thread. Its Owner is set only when the owner control
        /// is a Form; other controls leave it null.
        /// </summary>
        private void initDialog(Control theDialogOwner)
        {
            if (theDialogOwner != null && theDialogOwner.InvokeRequired)
            {
                Action<Control> showModelessFormDelegate = new Action<Control>(initDialog);
                theDialogOwner.Invoke(showModelessFormDelegate, new object[] { theDialogOwner });
                return;
            }

            m_Dialog = new SpiralSearchDialog();
            m_Dialog.Owner = theDialogOwner as Form;
            m_Dialog.StartCalled += Dialog_StartCalled;
            m_Dialog.StopCalled += Dialog_StopCalled;
        }

        /// <summary>
        /// Only raises the abort flag. The running search notices it at its next check and returns
        /// OperationAborted.
        /// </summary>
        private void Dialog_StopCalled(object sender, EventArgs e)
        {
            m_HasOperationBeenAborted = true;
        }

        /// <summary>
        /// The search runs on a thread-pool thread so the dialog stays usable, in particular so
        /// Stop can be pressed during the search.
        /// </summary>
        private void Dialog_StartCalled(object sender, EventArgs e)
        {
            Func<Result> aFunction = executeRunAndShowResult;
            aFunction.BeginInvoke(null, null);
        }

        /// <summary>
        /// Any exception from the search is caught and turned into ErrorGeneral, so nothing
        /// propagates from the worker thread.
        /// </summary>
        private Result executeRunAndShowResult()
        {
            try
            {
                // Passing null makes initValues use the search controller's current fiducial
                // configuration. The summary message then shows the flags and results stored by
                // Run.
                Result result = Run(null);
                m_Machine.BaseCommunicationController.ShowMessage(m_Dialog, m_Dialog, string.Format("Spiral Search: {0} Found: {1}, Aborted: {2}, Found Position: {3}, Distance {4}", Environment.NewLine, IsFiducialFoundAndCentered, HasOperationBeenAborted, FoundPosition_mm, MeasuredDistance_mm), "Result", MessageBoxButtons.OK, MessageBoxIcon.Information);

                return result;
            }
            catch (Exception)
            {
                return Result.ErrorGeneral;
            }
        }

        #endregion Dialog
    }
}
