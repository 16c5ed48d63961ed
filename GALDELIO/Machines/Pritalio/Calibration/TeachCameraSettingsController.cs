/*
 * Teaches either the camera's XY offset from the drilling spindle or the dispenser's offset from
 * the camera. It does this by drilling a hole (or dispensing a dot) at the current position,
 * moving the camera over that mark, centering on it with a fiducial search, and turning the
 * remaining difference into an offset. A dialog raises events for each stage, and startStep picks
 * camera or dispenser mode from the dispenser's state, then either runs the whole sequence
 * unattended in automatic mode or shows the dialog. The flag m_IsCurrentlyMeasuringOffset is
 * shared by all stages: drilling and searching set it, StopStep clears it, and the search checks
 * it between machine actions so it can bail out. An OK close writes the taught offset into the
 * machine settings and saves them; every accepted close ends with fireStepDone.
 */
using System;
using System.Windows.Forms;
using System.Threading;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Client.IContracts.ProcessingCore.Messages;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Operations;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;

namespace GALDELIO.Machines.Pritalio.Calibration
{
    /// <summary>
    /// Set-up step controller for the camera teach step; each instance owns one dialog and one
    /// TeachCameraSettings object for its whole lifetime.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class TeachCameraSettingsController : SetUpStepController
    {
        /// <summary>
        /// Inset in mm for the working area for tools dispensing
        /// </summary>
        internal const double Dispense_Area_mm = 5.0;
        /// <summary>
        /// Inset in mm for the working area for tools drilling
        /// </summary>
        public static Rect2D DrillArea = new Rect2D(20d, 40d, 20d, 40d); //small offset from the corner of the table to avoid the extreme limit positions for each axis

        #region fields
        /// <summary>
        /// Created once in the constructor with all its handlers attached; updateView and StopStep
        /// check IsDisposed before touching it because the dialog may already be closed.
        /// </summary>
        private TeachCameraSettingsDialog m_Dialog;
        /// <summary>
        /// Working state of the step: mode, tool diameter, last drilled position, the two offsets
        /// being taught, and MeasureOffsetStep, which Dialog_CallingStart uses to choose the next
        /// stage.
        /// </summary>
        private TeachCameraSettings m_CameraSettings;
        /// <summary>
        /// Optional handler that is attached to the spiral search's ManualCenteringNeeded event
        /// only for the duration of a single Run call in searchDrillHoleAndCenter.
        /// </summary>
        private EventHandler<ManualCenteringNeededEventArgs> m_ManualCenteringDelegate;
        /// <summary>
        /// True while a drill or search sequence is in progress; StopStep clears it so the sequence
        /// returns at its next check, and Dialog_FormClosing refuses to close while it is true.
        /// </summary>
        private bool m_IsCurrentlyMeasuringOffset;
        #endregion

        #region properties
        #region overrides
        public override SetUpSteps StepOfController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return SetUpSteps.SetUpCamera;
            }
        }
        #endregion overrides
        /// <summary>
        /// The same object the dialog displays; assigning a new one here does not reach the dialog
        /// until updateView or Dialog_RefreshCalled hands it over again.
        /// </summary>
        public TeachCameraSettings Parameters
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_CameraSettings;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_CameraSettings = value;
            }
        }

        /// <summary>
        /// Set by callers before a search; while it is null, no handler is attached during the
        /// spiral search.
        /// </summary>
        public EventHandler<ManualCenteringNeededEventArgs> ManualCenteringDelegate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return m_ManualCenteringDelegate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_ManualCenteringDelegate = value;
            }
        }
        #endregion

        #region constructors
        /// <summary>
        /// The settings are filled from the machine before the dialog receives them. All dialog
        /// events are wired here once, so every handler stays subscribed as long as the dialog
        /// lives.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TeachCameraSettingsController(PritalioController thePritalio)
            : base(thePritalio)
        {
            m_IsCurrentlyMeasuringOffset = false;
            m_Dialog = new TeachCameraSettingsDialog();
            m_CameraSettings = new TeachCameraSettings();
            m_CameraSettings.RefreshValues(thePritalio);
            m_Dialog.CameraSettings = m_CameraSettings;
            m_Dialog.RefreshCalled += Dialog_RefreshCalled;
            m_Dialog.OperationCalled += Dialog_OperationCalled;
            m_Dialog.MoveToFocusHeightCalled += Dialog_MoveToFocusHeightCalled;
            m_Dialog.SetCurrentHeightAsFocusHeightCalled += Dialog_SetCurrentHeightAsFocusHeightCalled;
            m_Dialog.FormClosing += Dialog_FormClosing;
            m_Dialog.CallingStart += Dialog_CallingStart;
            m_Dialog.CallingStop += Dialog_CallingStop;
            m_Dialog.CallingMoveToAutoFocus += Dialog_CallingMoveToAutoFocus;
            m_Dialog.CallingCalibrateCamera += Dialog_CallingCalibrateCamera;
            m_Dialog.IsMeasuringOffset = m_IsCurrentlyMeasuringOffset;

            m_ManualCenteringDelegate = null;
        }
        #endregion constructors

        #region event handlers
        /// <summary>
        /// Maps dialog operation IDs: 0 moves to the default drill position, 1 drills (and then
        /// searches), 2 only searches and centers, 3 accepts the offset. Any other ID shows an
        /// error box. The Result values of drill and search are discarded here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void Dialog_OperationCalled(object sender, IdEventArgs e)
        {
            switch (e.ID)
            {
                case 0:
                    this.moveToDefaultDrillPosition();
                    break;
                case 1:
                    this.executeDrillingAtCurrentPos();
                    break;
                case 2:
                    this.searchDrillHoleAndCenter();
                    break;
                case 3:
                    this.acceptCurrentPosition();
                    break;
                default:
                    UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm, "Unknown operation.", "Unknown operation", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    break;
            }
        }

        #region private methods
        /// <summary>
        /// Turns the centered position into an offset. In dispenser mode it uses the camera head's
        /// physical position minus the last drilled position, e.g. head (105,62), dot at (100,60)
        /// gives (5,2). In camera mode it uses the negated difference of the current position and
        /// the last drilled position, e.g. current (80,50), hole at (100,60) gives -(-20,-10) =
        /// (20,10).
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void acceptCurrentPosition()
        {
            Point2D theOffset_mm;
            if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
            {
                Point3D theHeadPosition_mm;
                // If the head position cannot be read, the method returns before any offset is
                // changed and without closing the dialog.
                Result res = this.m_Pritalio.Head.GetHeadPosition(HeadTypes.Camera, CurrentPosition.Physical, out theHeadPosition_mm);
                if (res != Result.NO_ERROR)
                {
                    UIHelper.ShowServiceInfo(m_Dialog, TranslationController.tr("MSG_ERROR_HEAD_POSITION", this), TranslationController.tr("FRM_TEACH_CAMERA_OFFSET", this));
                    return;
                }
                theOffset_mm = new Point2D(theHeadPosition_mm) - m_CameraSettings.LastDrilledPosition_mm;
                Point2D.DeepCopyValues(theOffset_mm, m_CameraSettings.DispenserOffset_mm);
            }
            else
            {
                theOffset_mm = -1 * (new Point2D(m_Pritalio.Movement.CurrentPosition_mm) - m_CameraSettings.LastDrilledPosition_mm);
                Point2D.DeepCopyValues(theOffset_mm, m_CameraSettings.CameraOffset_mm);
            }
            
            m_Dialog.StatusMessage = "Offset calculated. If you don't think that the value is good, then re-center image and click on start again. Otherwise click on Stop.\r\nCalculated Offset: " + theOffset_mm.ToString();
            m_CameraSettings.MeasureOffsetStep = TeachCameraSettings.CurrentMeasureOffsetStep.Done;
            this.updateView();
            // DialogResult OK makes Dialog_FormClosing take its saving branch, and marking the
            // result Succeeded keeps it from being turned into Aborted there.
            m_Dialog.DialogResult = DialogResult.OK;
            m_LastExecutionResult = ExecutionResult.Succeeded;
            m_Dialog.Close();
        }

        /// <summary>
        /// Centers the camera on the last drilled mark. Fiducial diameters are accepted within a
        /// ratio window around the tool diameter: 0.7 to 1.3 in camera mode, 0.4 to 4.0 in
        /// dispenser mode. For example, a 1.0 mm drill accepts 0.7 to 1.3 mm, and a 0.5 mm dispense
        /// tool accepts 0.2 to 2.0 mm. Returns NO_ERROR only after the final overlay has been
        /// drawn.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result searchDrillHoleAndCenter()
        {
            m_IsCurrentlyMeasuringOffset = true;
            // The search needs a drilled mark to look at; without a last drilled position passing
            // this check it stops with NO_CUT_DONE.
            if (!m_CameraSettings.LastDrilledPosition_mm.AreAllValuesPositive(true))
            {
                UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm, "Please drill a hole first", "Drill first", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.NO_CUT_DONE;
            }
            double theMinRatio = 0.7;
            double theMaxRatio = 1.3;
            if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
            {
                theMinRatio = 0.4;
                theMaxRatio = 4.0;
            }

            m_Pritalio.Camera.FiducialSearchConfig.FiducialCircleDiameter = m_CameraSettings.CurrentToolDiameter_mm;
            m_Pritalio.Camera.FiducialSearchConfig.MinFiducialDiameter = theMinRatio * m_CameraSettings.CurrentToolDiameter_mm;
            m_Pritalio.Camera.FiducialSearchConfig.MaxFiducialDiameter = theMaxRatio * m_CameraSettings.CurrentToolDiameter_mm;
            m_Pritalio.Camera.SetFiducialValues();
            
            // Cancellation checkpoint, repeated after each machine action below: once StopStep has
            // cleared the flag, the method returns OPERATION_CANCELED instead of moving on.
            if (!m_IsCurrentlyMeasuringOffset)
            {
                return Result.OPERATION_CANCELED;
            }
            Result theResult = Result.NO_CUT_DONE;
            bool theFiducialFound;
            FiducialSearchResult theFiducialResult;
            double theAreaLength_mm = 10.0;
            bool theInitialForceManualCenteringValue = false;
            // The spiral search controller lives on the camera and is shared; it is created on
            // first use with a 10 mm search area, and otherwise its existing parameters are
            // overwritten with this step's values.
            if (m_Pritalio.Camera.SpiralFiducialSearchController == null)
            {
                m_Pritalio.Camera.SpiralFiducialSearchController = new SpiralSearchController(m_Pritalio, new SpiralSearchParameters(theAreaLength_mm, false, 0.1, 0.05, false));
            }
            else if (m_Pritalio.Camera.SpiralFiducialSearchController.Parameters == null)
            {
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters = new SpiralSearchParameters(theAreaLength_mm, false, 0.1, 0.05, false);
            }
            else
            {
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.AreaLength_mm = theAreaLength_mm;
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.AskForAcceptance = false;
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.DistanceThresholdForDirectAcceptance_mm = 0.05;
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ShowFiducialTime_s = 0.1;
            }
            // Dispenser mode narrows the area to 5 mm, allows manual centering as a fallback and
            // forces it for this run; theInitialForceManualCenteringValue records that this method
            // switched ForceManualCentering on.
            if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
            {
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.AreaLength_mm = 5.0;
                //if automatic finding fails, turn on the areas, so user can help
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ManualCenteringIfNotFound = true;
                if (!m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ForceManualCentering)
                {
                    theInitialForceManualCenteringValue = true;
                }
                //force first manual centering if dispenser, because otherwise dispenser fails if the hole is not drilled and immediately results in manual centering
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ForceManualCentering = true;
            }
            // In automatic mode manual centering is always allowed as a fallback when the search
            // finds nothing.
            if (m_CameraSettings.IsAutomaticMode)
            {
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ManualCenteringIfNotFound = true;
            }
            // The handler is added just before Run and removed in the finally block, so repeated
            // searches do not stack subscriptions even if Run throws.
            if (this.m_ManualCenteringDelegate != null)
            {
                m_Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded += m_ManualCenteringDelegate;
            }
            try
            {
                // If a search is already running, Run is skipped and theResult stays NO_CUT_DONE,
                // which sends the code into the single-image fallback below.
                if (!m_Pritalio.Camera.SpiralFiducialSearchController.IsOperationRunning)
                {
                    theResult = m_Pritalio.Camera.SpiralFiducialSearchController.Run(null);
                }
            }
            finally
            {
                if (this.m_ManualCenteringDelegate != null)
                {
                    m_Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded -= m_ManualCenteringDelegate;
                }
            }

            // ForceManualCentering is switched back off only when this method turned it on; a
            // value that was already true before the search is left as it was.
            if (theInitialForceManualCenteringValue)
            {
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ForceManualCentering = false;
            }

            // Fallback when the spiral search did not succeed: look for the best fiducial in the
            // current image, whose PosX/PosY are added to the current position as an offset in mm.
            if (theResult != Result.NO_ERROR)
            {
                m_Pritalio.Camera.FindBestFiducial(out theFiducialFound, out theFiducialResult);
                if (!theFiducialFound)
                {
                    if (!m_CameraSettings.IsAutomaticMode)
                    {
                        UIHelper.ShowServiceInfo(m_Dialog, "Fiducial not found!\r\nPlease make sure that the fiducial is inside the image frame and enter the diameter. Make sure as well that the camera is calibrated.\r\nClick on 'Search and Center Fiducial' if you have finished centering and click on Drill if you want to restart at the beginning");
                    }
                    return Result.FIDUCIAL_NOT_FOUND;
                }
                if (!m_IsCurrentlyMeasuringOffset)
                {
                    return Result.OPERATION_CANCELED;
                }
                // The first move overshoots by 1 mm in X and Y before the move to the target, so
                // that the final approach always comes from the same direction. Both moves use the
                // current position read once before the first move.
                Point2D theStartPosition_mm = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y);
                this.m_Pritalio.Movement.MoveAbs(theStartPosition_mm.X + theFiducialResult.PosX + 1.0, theStartPosition_mm.Y + theFiducialResult.PosY + 1.0);
                this.m_Pritalio.Movement.MoveAbs(theStartPosition_mm.X + theFiducialResult.PosX, theStartPosition_mm.Y + theFiducialResult.PosY);
                if (!m_IsCurrentlyMeasuringOffset)
                {
                    return Result.OPERATION_CANCELED;
                }
            }
            else if ((Point2D.Zero.DistanceTo(m_Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm) > 0.001) && (this.Parameters.WorkingMode == TeachCameraSettings.Mode.CameraOffset))
            {
                // After a successful run in camera mode, a measured distance above 0.001 mm is
                // applied as one more correction move, using the same 1 mm overshoot approach;
                // dispenser mode makes no correction move here.
                Point2D theFiducialPosition = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X + m_Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y + m_Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm.Y);
                m_Pritalio.Movement.MoveAbs(theFiducialPosition + new Point2D(1.0, 1.0));
                m_Pritalio.Movement.MoveAbs(theFiducialPosition);
            }
            // Redraws the overlay with a circle of the tool diameter and the crosshair, so the
            // operator can judge the centering before accepting.
            this.m_Pritalio.Camera.ClearOverlay();
            this.m_Pritalio.Camera.ShowCircleOverlay(1, m_CameraSettings.CurrentToolDiameter_mm);
            this.m_Pritalio.Camera.SetCrosshairState(true);
            if (!m_IsCurrentlyMeasuringOffset)
            {
                return Result.OPERATION_CANCELED;
            }
            m_Pritalio.Camera.FindBestFiducial(out theFiducialFound, out theFiducialResult);
            // The flag is cleared only on this success path.
            m_IsCurrentlyMeasuringOffset = false;
            return Result.NO_ERROR;
        }

        /// <summary>
        /// While a measurement runs, closing is cancelled. An OK close stores the offset taught in
        /// the current mode and saves the settings. Any other close compares the focus height
        /// (tolerance 0.001 mm) and both offsets (0.002 mm distance) with the stored settings and
        /// asks before discarding differences. An accepted close marks a never-executed step
        /// Aborted and reports the step done.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (m_IsCurrentlyMeasuringOffset)
            {
                e.Cancel = true;
                return;
            }
            if (m_Dialog.DialogResult == DialogResult.OK)
            {
                if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
                {
                    if (this.m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
                    {
                        // Dispenser mode overwrites both the default and the current dispenser
                        // offset with the taught value.
                        this.m_Pritalio.PritalioSettings.DispenserSettings.DefaultOffsetXY_mm = this.m_CameraSettings.DispenserOffset_mm;
                        this.m_Pritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mm = this.m_CameraSettings.DispenserOffset_mm;
                    }
                    else
                    {
                        this.m_Pritalio.PritalioSettings.CameraOffset_mm = this.m_CameraSettings.CameraOffset_mm;
                    }
                    m_Pritalio.PritalioSettings.SaveSettings();
                }
            }
            else if ((Math.Abs(m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm - m_CameraSettings.CameraFocusHeight_mm) > 0.001)
                || (m_Pritalio.PritalioSettings.CameraOffset_mm.DistanceTo(m_CameraSettings.CameraOffset_mm) > 0.002)
                || (m_Pritalio.PritalioSettings.DispenserSettings.DefaultOffsetXY_mm.DistanceTo(m_CameraSettings.DispenserOffset_mm) > 0.002))
            {
                // Choosing Cancel keeps the dialog open and skips fireStepDone, so the step is not
                // reported finished.
                if (UIHelper.ShowServiceMessageBox(m_Dialog, "Values differ from Settings. press OK to close the dialog anyway, otherwise press CANCEL", "Values differ", MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    e.Cancel = true;
                    return;
                }
            }
            if (this.m_LastExecutionResult == ExecutionResult.NotYetExecuted)
            {
                this.m_LastExecutionResult = ExecutionResult.Aborted;
            }
            this.fireStepDone();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dialog_CallingCalibrateCamera(object sender, EventArgs e)
        {
            this.m_Pritalio.Camera.CalibrateCamera();
        }

        /// <summary>
        /// Runs auto focus in SYNCHRONOUS processing mode and restores the previous mode in
        /// finally, even on error or early return. The search range is clamped: the start is at
        /// least 0, and the stop is at most the pen surface height and, with a real tool loaded,
        /// the pen-up height. For example, a stop of 40 with surface 30 and pen-up 25 becomes 25.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dialog_CallingMoveToAutoFocus(object sender, EventArgs e)
        {
            ProcessingMode theOldMode = this.m_Pritalio.ProcessingMode;
            try
            {
                this.m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;
                m_Dialog.StatusMessage = "Moving to auto focus. Please wait";
                double theStartValue_mm = Math.Max(0.0, m_CameraSettings.InitialStartValueAutoFocus_mm);
                double theStopValue_mm = Math.Min(this.m_Pritalio.Pen.SurfaceHeight_mm, m_CameraSettings.InitialStopValueAutoFocus_mm);
                if (this.m_Pritalio.Pen.CurrentToolType != PritalioToolType.BLIND && this.m_Pritalio.Pen.CurrentToolType != PritalioToolType.NONE)
                {
                    theStopValue_mm = Math.Min(theStopValue_mm, this.m_Pritalio.PritalioSettings.PenUpHeight_mm);
                }
                Result theResult;
                //Get special camera class to handle own settings correctly
                if (this.m_Pritalio.Camera is Camera_SMCU4)
                {
                    // The Camera_SMCU4 variant also gets the midpoint of the range and the filter
                    // settings; for example, start 5 and stop 25 give a midpoint of 15.
                    theResult = (this.m_Pritalio.Camera as Camera_SMCU4).MoveToAutoFocus(theStartValue_mm, theStopValue_mm, m_CameraSettings.InitialStepAutoFocus_mm, m_CameraSettings.TargetStepForAutoFocus_mm, (theStartValue_mm + theStopValue_mm) * 0.5, m_CameraSettings.AutoFocusFilterType, m_CameraSettings.AutoFocusFilterSize);
                }
                else
                {
                    theResult = this.m_Pritalio.Camera.MoveToAutoFocus(theStartValue_mm, theStopValue_mm, m_CameraSettings.InitialStepAutoFocus_mm, m_CameraSettings.TargetStepForAutoFocus_mm);
                }
                if (theResult != Result.NO_ERROR)
                {
                    m_Pritalio.EventsAndMessages.ShowError(m_Dialog, TranslationController.tr("MSG_ERROR_AUTO_FOCUS", this));
                    m_Dialog.StatusMessage = TranslationController.tr("MSG_ERROR_AUTO_FOCUS", this);
                    return;
                }
                // Waits for motion execution to finish and then pauses one second before reporting
                // success; the focus height found is not stored until the user sets it explicitly.
                this.m_Pritalio.MotionIO.WaitExecutionFinished(0);
                Thread.Sleep(1000);
                m_Dialog.StatusMessage = "Done moving to auto focus. To use this setting, please click on 'Set Current Height as Focus Height'";
            }
            finally
            {
                this.m_Pritalio.ProcessingMode = theOldMode;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dialog_CallingStop(object sender, EventArgs e)
        {
            this.StopStep();
        }

        /// <summary>
        /// Always returns NO_ERROR. It clears the measuring flag, mirrors it into the dialog if the
        /// dialog is still alive, and resets the stage to Start, so the next Start drills a new
        /// hole.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Result StopStep()
        {
            m_IsCurrentlyMeasuringOffset = false;
            if (m_Dialog != null && !(m_Dialog.IsDisposed))
            {
                m_Dialog.IsMeasuringOffset = m_IsCurrentlyMeasuringOffset;
            }
            if (m_CameraSettings != null)
            {
                m_CameraSettings.MeasureOffsetStep = TeachCameraSettings.CurrentMeasureOffsetStep.Start;
            }
            return Result.NO_ERROR;
        }

        /// <summary>
        /// Two-stage sequence driven by MeasureOffsetStep: Start drills (which then searches by
        /// itself), and DrillDone searches and re-centers on the existing hole. Any other stage,
        /// such as Done, shows a message and falls back to Start.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dialog_CallingStart(object sender, EventArgs e)
        {
            switch (m_CameraSettings.MeasureOffsetStep)
            {
                case TeachCameraSettings.CurrentMeasureOffsetStep.Start:
                    this.executeDrillingAtCurrentPos();
                    break;
                case TeachCameraSettings.CurrentMeasureOffsetStep.DrillDone:
                    this.searchDrillHoleAndCenter();
                    break;
                default:
                    UIHelper.ShowServiceInfo(m_Dialog, "Unknown operation after " + m_CameraSettings.MeasureOffsetStep);
                    m_CameraSettings.MeasureOffsetStep = TeachCameraSettings.CurrentMeasureOffsetStep.Start;
                    break;
            }
        }

        /// <summary>
        /// Drills a hole (or dispenses a dot) at the current position, moves the camera to where
        /// the mark should appear, focuses, and immediately runs the search. Returns the first
        /// failing Result, or NO_ERROR.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result executeDrillingAtCurrentPos()
        {
            m_IsCurrentlyMeasuringOffset = true;
            // In camera mode a drilling tool is required; if none is loaded, a dummy spiral drill
            // goes into slot 0 without height compensation, and a negative active tool id is
            // replaced by 1.
            if ((m_CameraSettings.WorkingMode != TeachCameraSettings.Mode.DispenserOffset) && (this.m_Pritalio.Pen.CurrentToolType != PritalioToolType.DRILLING))
            {
                m_Pritalio.ToolController.SetCurrentlyLoadedTool(0, new DummyTools(DummyTools.DummyToolTypes.SpiralDrill1_0, this.m_Pritalio));//standard tool with penup height
                m_Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false; //remove z compensation from tool length
                if (m_Pritalio.ToolController.ActiveToolId < 0)
                {
                    m_Pritalio.ToolController.ActiveToolId = 1;
                }
            }
            // The position must lie inside the machine's working area and, in camera mode, also
            // inside DrillArea; otherwise an error naming DrillArea's limits in user units (or the
            // dispense message) is shown and POSITION_OUT_OF_RANGE is returned.
            if ((!m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(m_Pritalio.Movement.CurrentPosition_mm)) || 
                ((m_CameraSettings.WorkingMode != TeachCameraSettings.Mode.DispenserOffset) && (!DrillArea.IsInside(m_Pritalio.Movement.CurrentPosition_mm))))
            {
                string userUnit = UnitSystem.GetUnitNotation(UnitSystem.UserUnits.LengthUnit);
                UnitSystemInfo info = new UnitSystemInfo();
                info.AngleUnit = AngleUnits.Degree;
                info.LengthUnit = LengthUnits.Millimeter;
                string message = String.Format(TranslationController.tr("MSG_MOVE_TO_DRILL_FIRST_{0}_AREA", this), 
                    String.Format("( ( {1}{0} / {2}{0}),( {3}{0} / {4}{0} ) )", userUnit,
                        UnitSystem.ConvertToUserValue(DrillArea.XMin, MeasureType.HORIZONTAL, info),
                        UnitSystem.ConvertToUserValue(DrillArea.YMin, MeasureType.HORIZONTAL, info),
                        UnitSystem.ConvertToUserValue(DrillArea.XMax, MeasureType.HORIZONTAL, info),
                        UnitSystem.ConvertToUserValue(DrillArea.YMax, MeasureType.HORIZONTAL, info)));
                if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
                {
                    message = TranslationController.tr("MSG_MOVE_TO_DISPENSE_FIRST", this);
                }
                m_Pritalio.EventsAndMessages.ShowError(m_Dialog, message);
                return Result.POSITION_OUT_OF_RANGE;
            }
            // The machine is synchronized, and DoEvents lets the dialog process pending events
            // such as Stop before any mark is made.
            m_Pritalio.Camera.ClearOverlay();
            Result theResult = this.m_Pritalio.SynchronizeMachine();
            Application.DoEvents();
            if (theResult != Result.NO_ERROR)
            {
                return theResult;
            }
            // The expected position from Movement becomes the mark position that is recorded as
            // LastDrilledPosition_mm below.
            Point2D thePosition_mm = m_Pritalio.Movement.GetExpectedPosition();
            // In dispenser mode a dot is produced by lowering and then lifting the pen (pen up,
            // then pen down), and pen down runs only if pen up succeeded.
            if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
            {
                theResult = m_Pritalio.Pen.SetPenState(PenState.PEN_UP);
                if (theResult == Result.NO_ERROR)
                {
                    theResult = m_Pritalio.Pen.SetPenState(PenState.PEN_DOWN);
                }
            }
            else
            {
                theResult = m_Pritalio.Drilling.Drill(thePosition_mm);
            }
            // On failure the Z axis is raised to 0 and the spindle switched off before the error
            // is returned.
            if (theResult != Result.NO_ERROR)
            {
                this.m_Pritalio.ZAxis.MoveAbsZ(0.0);
                this.m_Pritalio.SpindleMotor.SwitchOff(true, true);
                return theResult;
            }
            m_Pritalio.SynchronizeMachine();
            Application.DoEvents();
            // Target for the camera: the mark position plus the dispenser offset (in dispenser
            // mode), minus the camera offset. For example, a hole at (100,60) with camera offset
            // (20,10) gives (80,50), which acceptCurrentPosition turns back into (20,10). A dot at
            // (100,60) with dispenser offset (5,2) gives (85,52).
            Point2D theNextPosition_mm = new Point2D(thePosition_mm);
            if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
            {
                //if the dispenser offset is not too large (100mm), then assume it is ok to use it, otherwise use the pritalio settings value
                if (this.m_CameraSettings.DispenserOffset_mm != null && this.m_CameraSettings.DispenserOffset_mm.DistanceTo(Point2D.Zero) < 100.0)
                {
                    theNextPosition_mm += this.m_CameraSettings.DispenserOffset_mm;
                }
                else
                {
                    theNextPosition_mm += this.m_Pritalio.PritalioSettings.DispenserSettings.DefaultOffsetXY_mm;
                }
            }
            if (this.m_CameraSettings.CameraOffset_mm != null)
            {
                theNextPosition_mm -= this.m_CameraSettings.CameraOffset_mm;
            }
            // Z retraction and spindle shut-off run in both modes, and all three results must be
            // NO_ERROR before the camera is moved and the search starts.
            Result zHeightResult = this.m_Pritalio.ZAxis.MoveAbsZ(0.0);
            Result spindleResult = this.m_Pritalio.SpindleMotor.SwitchOff(true, true);
            if ((theResult == Result.NO_ERROR) && (zHeightResult == Result.NO_ERROR) && (spindleResult == Result.NO_ERROR))
            {
                // The mark position is recorded only after success. The stage becomes DrillDone so
                // that a later Start re-runs only the search.
                m_CameraSettings.LastDrilledPosition_mm = new Point2D(thePosition_mm.X, thePosition_mm.Y);
                this.m_Pritalio.Movement.MoveAbs(theNextPosition_mm);
                m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.FiducialSearch);
                this.focusCamera();
                m_CameraSettings.MeasureOffsetStep = TeachCameraSettings.CurrentMeasureOffsetStep.DrillDone;
                m_Dialog.StatusMessage = "Please make sure that the fiducial is inside the image frame and enter the diameter.Make sure as well that the camera is calibrated.Click on Start if you have finished centering";
                // If Stop was pressed during the preceding moves, the search is skipped and
                // NO_CUT_DONE is returned.
                if (!m_IsCurrentlyMeasuringOffset)
                {
                    return Result.NO_CUT_DONE;
                }
                Result measureResult = this.searchDrillHoleAndCenter();
                if (measureResult != Result.NO_ERROR)
                {
                    this.updateView();
                    m_IsCurrentlyMeasuringOffset = false;
                    return measureResult;
                }
            }
            this.updateView();
            m_IsCurrentlyMeasuringOffset = false;
            return Result.NO_ERROR;
        }

        /// <summary>
        /// Camera mode, or a machine without a stored focus distance, uses plain AutoFocus.
        /// Otherwise the camera first moves to the height given by the topography at the camera
        /// position (starting from 0) when one is available, and autofocus then refines it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void focusCamera()
        {
            if ((m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.CameraOffset) || (!(m_Pritalio.PritalioSettings.ShouldSerializeCameraFocusDistanceToSurface_mm())))
            {
                m_Pritalio.Camera.AutoFocus();
                return;
            }
            Point2D theCurrentPosition;
            GALDELIO.CAAManager.CAATransformationBuilder theTopographyBuilder = m_Pritalio.Dispenser.GetTopographyForCurrentPosition(HeadTypes.Camera, out theCurrentPosition);
            if (theTopographyBuilder != null && theCurrentPosition != null)
            {
                double theHeight = 0.0;
                bool resultOk = GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing.Dispenser.ApplyTopography(ref theHeight, theCurrentPosition, theTopographyBuilder);
                if (resultOk)
                {
                    m_Pritalio.Camera.MoveToFocusHeight(theHeight);
                }
            }
            m_Pritalio.Camera.AutoFocus();
        }
        
        /// <summary>
        /// Re-binds the settings and the current mode to the dialog, but only while the dialog
        /// still exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void updateView()
        {
            if (m_Dialog != null && !(m_Dialog.IsDisposed))
            {
                m_Dialog.CameraSettings = m_CameraSettings;
                m_Dialog.SetMode(this.m_Mode);
            }
        }

        /// <summary>
        /// After synchronizing and a one-second wait, the current Z becomes the camera focus
        /// distance, but only if the Z axis accepts it as valid. In this class, SaveSettings runs
        /// only on an OK close.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dialog_SetCurrentHeightAsFocusHeightCalled(object sender, EventArgs e)
        {
            this.m_Pritalio.SynchronizeMachine();
            Thread.Sleep(1000);
            if (this.m_Pritalio != null && this.m_Pritalio.PritalioSettings != null && this.m_Pritalio.ZAxis != null && this.m_Pritalio.ZAxis.isZPositionValid(m_Pritalio.Movement.CurrentPosition_mm.Z, false))
            {
                this.m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm = this.m_Pritalio.Movement.CurrentPosition_mm.Z;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dialog_MoveToFocusHeightCalled(object sender, EventArgs e)
        {
            this.moveToFocusHeight();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void moveToFocusHeight()
        {
            Result theResult = this.m_Pritalio.Camera.MoveToFocusHeight();
            if (theResult == Result.NO_ERROR)
            {
                m_Dialog.StatusMessage = "Moved to focus height.";
            }
            else
            {
                m_Dialog.StatusMessage = "Moving to focus height failed. Error: " + theResult;
            }
        }

        /// <summary>
        /// Reloads the machine values into the same settings object and hands it to the dialog
        /// again.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dialog_RefreshCalled(object sender, EventArgs e)
        {
            m_CameraSettings.RefreshValues(m_Pritalio);
            m_Dialog.CameraSettings = m_CameraSettings;
        }
        #endregion
        #endregion event handlers

        #region overrides
        /// <summary>
        /// If no parent form is given, the dialog itself is the parent. Dispenser mode is chosen
        /// when the dispenser is in dispense mode; it requires a camera offset to be taught first
        /// and takes the tool diameter from the current task's parameter set or from the tool class
        /// default.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startStep(Form theParentForm)
        {
            if (theParentForm == null)
            {
                theParentForm = m_Dialog;
            }
            if (theParentForm == null)
            {
                return;
            }
            if (this.m_Pritalio.Dispenser != null && this.m_Pritalio.Dispenser.IsInDispenseMode)
            {
                if (!this.m_Pritalio.PritalioSettings.CameraOffset_mmSpecified)
                {
                    m_Pritalio.EventsAndMessages.ShowError(theParentForm, TranslationController.tr("MSG_TEACH_CAM_FIRST", this));
                    return;
                }
                m_CameraSettings.WorkingMode = TeachCameraSettings.Mode.DispenserOffset;
                if (m_Pritalio.Dispenser.ActiveDispenseTool != null)
                {
                    if (m_Pritalio.Dispenser.ActiveDispenseTool.CurrentToolTask != null && m_Pritalio.Dispenser.ActiveDispenseTool.CurrentToolTask.CurrentParameterSet != null)
                    {
                        m_CameraSettings.CurrentToolDiameter_mm = m_Pritalio.Dispenser.ActiveDispenseTool.CurrentToolTask.CurrentParameterSet.Diameter;
                    }
                    else
                    {
                        m_CameraSettings.CurrentToolDiameter_mm = ((ParameterSet)m_Pritalio.Dispenser.ActiveDispenseTool.ToolClass.DefaultParameterSet).Diameter;
                    }
                }
            }
            else
            {
                m_CameraSettings.WorkingMode = TeachCameraSettings.Mode.CameraOffset;
            }
            // Automatic mode runs drilling and searching without showing the dialog; on success
            // the offset is accepted, and on failure both taught offsets are set to null.
            if (m_CameraSettings.IsAutomaticMode)
            {
                Result autoResult = this.executeDrillingAtCurrentPos();
                if (autoResult == Result.NO_ERROR)
                {
                    this.acceptCurrentPosition();
                }
                else
                {
                    this.m_CameraSettings.CameraOffset_mm = null;
                    this.m_CameraSettings.DispenserOffset_mm = null;
                }
                return;
            }
            // The dialog is shown on the thread that owns the parent form.
            if(theParentForm.InvokeRequired)
            {
                theParentForm.Invoke(new Action<Form>(this.Show), theParentForm);
            }
            else
            {
                this.Show(theParentForm);
            }
            // In camera mode with a vacuum table configured, the machine moves to its pause
            // position and the prompt repeats until it returns a result other than None.
            if (m_Pritalio.PritalioSettings.IsVacuumTableMounted && m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.CameraOffset)
            {
                this.m_Pritalio.Movement.MoveToPause();
                DialogResult aResult = DialogResult.None;
                while (aResult == DialogResult.None)
                {
                    ThreadSafeAccess.InvokeIfRequired(m_Dialog, () =>
                        aResult = UIHelper.ShowServiceMessageBox(m_Dialog, "Please mount the vacuum table. Press OK when done.", "Vacuum Table needed", MessageBoxButtons.OK, MessageBoxIcon.Exclamation)
                    );
                }
            }
            this.moveToDefaultDrillPosition();
        }

        /// <summary>
        /// Raises Z to 0 before the XY move, so the tool does not travel at working height.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void moveToDefaultDrillPosition()
        {
            this.m_Pritalio.ZAxis.MoveAbsZ(0.0);
            this.m_Pritalio.Movement.MoveAbs(30.0, 30.0);
        }

        /// <summary>
        /// Gets the reference to the Dialog
        /// </summary>
        protected override Form StepDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_Dialog; }
        }

        /// <summary>
        /// Values are reloaded from the machine and bound to the dialog each time before it is
        /// shown.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void executePreShowSteps()
        {
            m_CameraSettings.RefreshValues(m_Pritalio);
            updateView();
        }
        #endregion overrides
    }
}
