/*
 * Runs a machine set-up dialog that teaches the settings of an adjuster ramp: its upper and lower
 * positions in the plane, its pick and drop heights on Z, and automated tool measurements.
 * startStep builds or reuses the dialog and shows it. Each button press arrives through
 * OperationCalled, and executeStep runs it on a thread-pool thread, so the UI thread is not
 * blocked. Most taught values are written into the shared MillingWidthAdjusterConfig, which is
 * created on demand, and SaveAndClose persists the settings. The flags m_IsCurrentlyRunning and
 * m_IsAborted are shared between those worker threads and StopStep; while an operation runs,
 * executeStep rejects every step except AbortOperation.
 */
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class AutomatedAdjusterTeachingController : SetUpStepController
    {
        /// <summary>
        /// Holds the holder choices, wanted ranges, copper thickness and next-line position. The
        /// public setter can replace it, even with null, which executeTeachEndMill allows for.
        /// </summary>
        private AutomatedAdjusterTeachingParameters m_Parameters;
        /// <summary>
        /// True while a teach operation runs. Worker threads read it in executeStep to reject
        /// overlapping steps, and StopStep reads it to decide whether to raise the abort flag.
        /// </summary>
        private bool m_IsCurrentlyRunning;
        /// <summary>
        /// Abort request flag, set by StopStep or AbortOperation. It is cleared whenever a teach
        /// operation starts.
        /// </summary>
        private bool m_IsAborted;
        private List<Point2D> m_PreviousResults;
        private double m_AutoFocusHeight;

        /// <summary>
        /// One dialog instance, reused across step starts until it is disposed.
        /// </summary>
        private AutomatedMillingDepthAdjusterTeaching m_Dialog;

        public AutomatedAdjusterTeachingController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
            m_Parameters = new AutomatedAdjusterTeachingParameters();
            m_PreviousResults = new List<Point2D>();
        }

        #region Properties

        public override SetUpSteps StepOfController { get { return SetUpSteps.TeachMillingWidthAdjuster; } }

        public AutomatedAdjusterTeachingParameters Parameters { get { return m_Parameters; } set { m_Parameters = value; } }

        #endregion

        #region startStep

        /// <summary>
        /// The ramp config is created only when the camera is initialized; otherwise it is left as
        /// it is and may stay null.
        /// </summary>
        protected override void startStepCpro(Form theParentForm)
        {
            if (this.Pritalio.Camera.IsCameraInitialized)
            {
                if (this.Pritalio.Settings.MillingWidthAdjusterConfig == null)
                {
                    this.Pritalio.Settings.MillingWidthAdjusterConfig = new PritalioSettings_AdjusterRamp();
                }
            }
        }

        protected override void startStep(Form theParentForm)
        {
            // Handlers are attached only when a new dialog is created, so a reused dialog never
            // gets them twice, which would run each operation twice.
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new AutomatedMillingDepthAdjusterTeaching();
                m_Dialog.OperationCalled += Dialog_OperationCalled;
                m_Dialog.FormClosed += Dialog_FormClosed;
            }

            if (this.Pritalio.Camera.IsCameraInitialized)
            {
                if (this.Pritalio.Settings.MillingWidthAdjusterConfig == null)
                {
                    this.Pritalio.Settings.MillingWidthAdjusterConfig = new PritalioSettings_AdjusterRamp();
                }
            }

            // The copper thickness is taken again on each start so the dialog shows the current
            // material setting.
            m_Parameters.UsedCopperThickness_mm = this.Pritalio.PritalioSettings.Material.SurfaceThickness_mm;
            updateView();
            // Both flags are reset on each start, so a run left flagged from an earlier session
            // does not block the new one.
            m_IsCurrentlyRunning = false;
            m_IsAborted = false;
            Show(theParentForm);
        }

        private void Dialog_OperationCalled(object sender, AdjusterTeachingStepsEventArgs e)
        {
            // The delegate's BeginInvoke returns at once and runs executeStep on a thread-pool
            // thread, so several presses can lead to overlapping calls.
            executeStepDelegate theDelegate = new executeStepDelegate(executeStep);
            theDelegate.BeginInvoke(e.Step, null, null);
        }

        #endregion

        #region StopStep

        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep()
        {
            // This only raises the flag and returns Success at once; it does not wait for the
            // running operation to end.
            if (m_IsCurrentlyRunning)
            {
                m_IsAborted = true;
            }
            return Result.Success;
        }

        #endregion

        #region executeStep

        private void executeStep(AdjusterTeachingSteps theStep)
        {
            // This check comes before every step, including AbortOperation and SaveAndClose, so
            // without an initialized camera a press only writes to the log.
            if (this.Pritalio.Camera == null || !this.Pritalio.Camera.IsCameraInitialized)
            {
                m_Dialog.AddToLog("AUTO FOCUS IS NOT OKAY");
                return;
            }

            // Example: while a measurement runs, a TeachUniCutter press is rejected here, but
            // AbortOperation passes and sets m_IsAborted.
            if (m_IsCurrentlyRunning && theStep != AdjusterTeachingSteps.AbortOperation)
            {
                m_Dialog.AddToLog("OPERATION IS ALREADY RUNNING");
                return;
            }

            // The ramp settings are created on demand, so the code below never sees null.
            if (this.Pritalio.Settings.MillingWidthAdjusterConfig == null)
            {
                this.Pritalio.Settings.MillingWidthAdjusterConfig = new PritalioSettings_AdjusterRamp();
            }
            PritalioSettings_AdjusterRamp theComponent = this.Pritalio.Settings.MillingWidthAdjusterConfig;

            switch (theStep)
            {
                case AdjusterTeachingSteps.MoveToUpperPosition:
                    {
                        // Z goes to absolute 0 before the move in the plane. A negative coordinate
                        // counts as not taught: with HighestPositionX = -1 the move goes to the
                        // fallback (75, 262) instead.
                        this.Pritalio.ZAxis.MoveAbsZ(0);
                        if (theComponent.HighestPositionX < 0 || theComponent.HighestPositionY < 0)
                        {
                            this.Pritalio.Movement.MoveAbs(75, 262);
                        }
                        else
                        {
                            this.Pritalio.Movement.MoveAbs(theComponent.HighestPositionX, theComponent.HighestPositionY);
                        }
                        break;
                    }
                case AdjusterTeachingSteps.SetUpperPosition:
                    {
                        // The position is stored only when IsValid(true) holds; otherwise the
                        // previously taught coordinates stay.
                        Point2D thePosition = this.Pritalio.Movement.GetExpectedPosition();
                        if (thePosition.IsValid(true))
                        {
                            theComponent.HighestPositionX = thePosition.X;
                            theComponent.HighestPositionY = thePosition.Y;
                        }
                        break;
                    }
                case AdjusterTeachingSteps.MoveToLowerPosition:
                    {
                        // Same order as the upper position: Z goes to 0 first, and (250, 262) is
                        // the fallback when either coordinate is negative.
                        this.Pritalio.ZAxis.MoveAbsZ(0);
                        if (theComponent.LowestPositionX < 0 || theComponent.LowestPositionY < 0)
                        {
                            this.Pritalio.Movement.MoveAbs(250, 262);
                        }
                        else
                        {
                            this.Pritalio.Movement.MoveAbs(theComponent.LowestPositionX, theComponent.LowestPositionY);
                        }
                        break;
                    }
                case AdjusterTeachingSteps.SetLowerPosition:
                    {
                        Point2D thePosition = this.Pritalio.Movement.GetExpectedPosition();
                        if (thePosition.IsValid(true))
                        {
                            theComponent.LowestPositionX = thePosition.X;
                            theComponent.LowestPositionY = thePosition.Y;
                        }
                        // A pick height of zero or less is replaced by 2 mm, so a newly taught
                        // lower position always has a positive value.
                        if (theComponent.LowestPositionPickHeight_mm <= 0)
                        {
                            theComponent.LowestPositionPickHeight_mm = 2;
                        }
                        break;
                    }
                case AdjusterTeachingSteps.MoveToPickHeight:
                    {
                        // The Move cases drive Z to the heights that the matching Set cases
                        // stored: BlockHeight for the pick height, DropHeight for the drop depth.
                        this.Pritalio.ZAxis.MoveAbsZ(theComponent.BlockHeight);
                        break;
                    }
                case AdjusterTeachingSteps.MoveToDropDepth:
                    {
                        this.Pritalio.ZAxis.MoveAbsZ(theComponent.DropHeight);
                        break;
                    }
                case AdjusterTeachingSteps.SetPickHeight:
                    {
                        // Only a positive Z is taken. With an expected Z of 0 the old BlockHeight
                        // stays and the log asks for the Z to be set.
                        if (this.Pritalio.ZAxis.ExpectedZPosition_mm > 0)
                        {
                            theComponent.BlockHeight = this.Pritalio.ZAxis.ExpectedZPosition_mm;
                        }
                        else
                        {
                            m_Dialog.AddToLog("USE CURRENT Z POS as Tool Pick Height");
                        }
                        break;
                    }
                case AdjusterTeachingSteps.SetDropDepth:
                    {
                        if (this.Pritalio.ZAxis.ExpectedZPosition_mm > 0)
                        {
                            theComponent.DropHeight = this.Pritalio.ZAxis.ExpectedZPosition_mm;
                        }
                        else
                        {
                            m_Dialog.AddToLog("USE CURRENT Z POS as Tool Drop Height");
                        }
                        break;
                    }
                case AdjusterTeachingSteps.SetCurrentPosAsNextLine:
                    {
                        // This value goes into m_Parameters, not into the ramp config.
                        m_Parameters.PositionOfNextLine_mm = this.Pritalio.Movement.GetExpectedPosition();
                        break;
                    }
                case AdjusterTeachingSteps.TeachMicroCutter:
                    {
                        executeTeachMicroCutter(theComponent);
                        break;
                    }
                case AdjusterTeachingSteps.TeachUniCutter:
                    {
                        executeTeachUniCutter(theComponent);
                        break;
                    }
                case AdjusterTeachingSteps.TeachEndMill:
                    {
                        executeTeachEndMill(theComponent);
                        break;
                    }
                case AdjusterTeachingSteps.TeachZOffset25D:
                    {
                        executeTeachOffset25D();
                        break;
                    }
                case AdjusterTeachingSteps.AbortOperation:
                    {
                        // This case is reachable while an operation runs, because the guard above
                        // lets AbortOperation through.
                        m_IsAborted = true;
                        break;
                    }
                case AdjusterTeachingSteps.SaveAndClose:
                    {
                        this.Pritalio.PritalioSettings.SaveSettings();
                        // Settings are saved first. Invoke then marshals Close onto the dialog's
                        // UI thread, because this code runs on a worker thread.
                        m_Dialog.Invoke(new Action(() => { m_Dialog.Close(); }));
                        break;
                    }
                default:
                    {
                        m_Dialog.AddToLog("UNKNOWN OPERATION");
                        break;
                    }
            }
            // Runs after every switch case, including the ones that only launch a measurement. The
            // early returns above skip it.
            updateView();
        }

        private void executeTeachOffset25D()
        {
            // A second guard: the flag may have been set by another worker thread after
            // executeStep's check passed.
            if (m_IsCurrentlyRunning)
            {
                return;
            }

            // This only writes a hint to the log; the measurement still goes ahead.
            if (this.Pritalio.GetOptionAvailability(Options.Camera) != State.OptionState.Enabled || !this.Pritalio.Movement.IsCameraOffsetGridDefined)
            {
                m_Dialog.AddToLog("Please get the tool in to the center of the camera. Afterwards, start the offset measurement");
            }

            m_IsAborted = false;
            m_IsCurrentlyRunning = true;
            try
            {
                // BeginInvoke queues the change on the UI thread without waiting for it.
                m_Dialog.BeginInvoke(new Action(() => { m_Dialog.InCameraCall = true; }));

                // If the tool pick-up fails, the method returns here, and the finally block still
                // clears the flags.
                Result theReport = pickUpTool(m_Parameters.HolderWithEndMill, GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Endmill, 9999);
                if (theReport != Result.Success)
                {
                    return;
                }

                Result theFocusResult;
                // The focus search range depends on the camera: 5 with an extended focus range,
                // otherwise 2.1.
                if (this.Pritalio.Camera.IsExtendedFocusRange)
                {
                    theFocusResult = this.Pritalio.Camera.FocusController.AutoFocusAroundFocusHeight(5);
                }
                else
                {
                    theFocusResult = this.Pritalio.Camera.FocusController.AutoFocusAroundFocusHeight(2.1);
                }
                if (theFocusResult != Result.Success)
                {
                    return;
                }

                TeachCameraSettingsController theController = new TeachCameraSettingsController(this.Pritalio);

                // Empty callbacks and mode Unknown are passed, so the only feedback is the
                // returned Result, which is logged on failure.
                Result theResult = theController.TeachZOffset25D(() => { }, () => { }, TeachCameraSettings.TeachCameraMode.Unknown);
                if (theResult != Result.Success)
                {
                    m_Dialog.AddToLog("The teach camera settings could not loaded:" + theResult.ToString());
                }
            }
            finally
            {
                // The finally block runs on every return path, so the flags are cleared and the
                // controls re-enabled even when pick-up or focus fails.
                m_IsAborted = false;
                m_IsCurrentlyRunning = false;
                m_Dialog.SetControlsEnabled(m_Dialog.CanEnableControls);
            }
        }

        private void executeTeachEndMill(PritalioSettings_AdjusterRamp theComponent)
        {
            // Unlike executeTeachOffset25D, nothing in this method clears m_IsCurrentlyRunning, so
            // it is still true when the method returns.
            m_IsAborted = false;
            m_IsCurrentlyRunning = true;

            try
            {
                // Parameters are created here if none were assigned, so the wanted range can be set
                // even without a caller-provided instance.
                if (m_Parameters == null)
                {
                    m_Parameters = new AutomatedAdjusterTeachingParameters();
                }
                // For the end mill, the wanted width range is taken from the cylindrical depth
                // range.
                m_Parameters.MaxWantedWidthForCurrentTool_mm = m_Parameters.MaxWantedDepth_cylindrical_mm;
                m_Parameters.MinWantedWidthForCurrentTool_mm = m_Parameters.MinWantedDepth_cylindrical_mm;

                List<Point2D> aPreviousResults = new List<Point2D>();
                // Earlier results are passed only when both 90° depths are positive. For example,
                // an upper depth of 0.1 at distance 10 gives the point (10, 0.1). If either depth
                // is zero or below, the list stays empty.
                if (theComponent.MillingDepthLowest_90_deg_mm > 0 && theComponent.MillingDepthUpper_90_deg_mm > 0)
                {
                    Point2D theFirstPoint = new Point2D(theComponent.DistanceUpperCalibrationPoint_90deg_mm, theComponent.MillingDepthUpper_90_deg_mm);
                    aPreviousResults.Add(theFirstPoint);
                    Point2D theSecondPoint = new Point2D(theComponent.DistanceLowerCalibrationPoint_90deg_mm, theComponent.MillingDepthLowest_90_deg_mm);
                    aPreviousResults.Add(theSecondPoint);
                }

                // The measurement runs on another thread-pool thread and this method returns at
                // once, so the catch block only covers the preparation and the launch.
                new Action(() => { executeTeachTool(m_Parameters.HolderWithEndMill, GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Degree180, m_Parameters.StartDistanceForEndMill, theComponent, aPreviousResults); }).BeginInvoke(null, null);
            }
            catch (Exception e)
            {
                UIHelper.ServiceExceptionMessage(this, e, "Error during Tool Measurement");
            }
        }

        #endregion
    }
}
