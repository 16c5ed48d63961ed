/*
 * Runs a camera offset grid calibration through a CalibrationAdjustmentForm dialog. Execute shows
 * the dialog. Its operation buttons reach CallOperationClicked, which hides the dialog and
 * dispatches by ID to drilling, measuring, creating the calibration, switching the grid off, or
 * finishing. Each work step lazily builds one PointMeasurementScenarioController from a grid
 * template chosen by machine type, sets its mode and paths, and starts it. When a scenario step
 * completes, Controller_StepDone reopens the dialog if needed and refreshes it. m_IsFinished is
 * set by the finish operation and cleared by Execute; while it is set, step notifications no
 * longer bring the dialog back.
 */
using System;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;


namespace GALDELIO.Pritalio.Machines.Calibration
{
    public class TeachCameraOffsetGridController
    {

        private PritalioController m_Pritalio;


        /// <summary>
        /// Grid template for H103 machines; any other machine type gets the Sxx3 template below.
        /// createController works on a DeepCopy, so shifts and mode changes made during a run never
        /// alter these shared templates.
        /// </summary>
        private readonly PointMeasurementScenario ConfigForTeachCameraOffset_H103 = PointMeasurementScenario.CreateDrillCalibrationScenario(new GridDefinition(new Point2D(36, 36), 16, 12, 20, 20, new Point2D(1, 1), GridDefinition.AdjustOrigin.LowerLeft), 1, 3);


        private readonly PointMeasurementScenario ConfigForTeachCameraOffset_Sxx3 = PointMeasurementScenario.CreateDrillCalibrationScenario(new GridDefinition(new Point2D(16, 04), 15, 10, 21, 24, new Point2D(1, 1), GridDefinition.AdjustOrigin.LowerLeft), 1, 3);

        private FormClosedEventHandler m_DialogClosedHandler;

        private PointMeasurementScenarioController m_ScenarioController;

        private CalibrationAdjustmentForm m_CalibrationAdjustmentForm;

        /// <summary>
        /// Optional handler set from outside; executeMeasure attaches it to the spiral fiducial
        /// search when it is not null.
        /// </summary>
        private EventHandler<ManualCenteringNeededEventArgs> m_ManualCenteringDelegate;

        /// <summary>
        /// Set by the finish operation so that late StepDone notifications return early; Execute
        /// clears it for a new run.
        /// </summary>
        private bool m_IsFinished;


        public EventHandler<ManualCenteringNeededEventArgs> ManualCenteringDelegate
        {
            get { return m_ManualCenteringDelegate; }
            set { m_ManualCenteringDelegate = value; }
        }


        #region ctor
        /// <summary>
        /// Initialize teach laptop camera object.
        /// </summary>
        public TeachCameraOffsetGridController(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
            m_ManualCenteringDelegate = null;
        }
        #endregion


        #region helper method

        /// <summary>
        /// Refreshes the dialog with the current UseCameraOffsetGrid setting, and does nothing when
        /// the dialog is null or already disposed.
        /// </summary>
        private void updateCalibrationAdjustmentForm()
        {
            if (m_CalibrationAdjustmentForm != null && !m_CalibrationAdjustmentForm.IsDisposed)
            {
                m_CalibrationAdjustmentForm.UpdateView(m_Pritalio.PritalioSettings.Calibration.UseCameraOffsetGrid, false);
            }
        }


        /// <summary>
        /// Builds the scenario controller only once. Its configuration, including the grid shift
        /// made by executeDrill and the file saved by a measurement, carries over to later measure
        /// and create steps until operation 1 or 5 sets the field back to null.
        /// </summary>
        private void createController()
        {
            if (m_ScenarioController != null)
            {
                return;
            }

            m_ScenarioController = new PointMeasurementScenarioController(m_Pritalio);

            if (m_Pritalio != null && m_Pritalio.MachineType == PritalioTypes.H103)
            {
                m_ScenarioController.Configuration = ConfigForTeachCameraOffset_H103.DeepCopy();
            }
            else
            {
                m_ScenarioController.Configuration = ConfigForTeachCameraOffset_Sxx3.DeepCopy();
            }

            // Uses a single drill point per grid position with a zero circle diameter.
            m_ScenarioController.Configuration.NumberOfDrillPointsAroundCenter = 1;
            m_ScenarioController.Configuration.CircleDiameterOfDrillPointsAroundCenter = 0;
            m_ScenarioController.StepDone += new EventHandler<EventArgs>(Controller_StepDone);
            // The scenario stays editable, while the create calibration page stays read-only until
            // executeCreateCalibration unlocks it.
            m_ScenarioController.IsScenarioReadOnly = false;
            m_ScenarioController.IsCreateCalibrationReadOnly = true;
            m_ScenarioController.SetActiveTab(2);
            m_ScenarioController.Configuration.Mode = ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID;

            // With no format arguments, this yields the literal folder name unchanged.
            string path = string.Format(@"\Offset_Data");

            // The machine controller may rewrite the path through the ref argument before it
            // becomes the save directory.
            m_Pritalio.AddPathInformation(ref path);

            m_ScenarioController.Configuration.DirectoryToSaveFile = path;
            // The {0} placeholder is kept as it stands; nothing here fills it in.
            m_ScenarioController.Configuration.FileName = "Offset_grid_{0}";
        }


        /// <summary>
        /// Raised by the scenario controller after a step. It brings the dialog back so the user
        /// can pick the next operation.
        /// </summary>
        private void Controller_StepDone(object sender, EventArgs e)
        {
            if (m_IsFinished)
            {
                return;
            }

            // IsClosing is set by the finish operation just before Close, so a step that ends
            // during closing cannot reshow the form.
            if (m_CalibrationAdjustmentForm != null && m_CalibrationAdjustmentForm.IsClosing)
            {
                return;
            }

            if (m_CalibrationAdjustmentForm == null || m_CalibrationAdjustmentForm.IsDisposed)
            {
                // The form is created through InvokableForm so that it belongs to the UI thread,
                // even when the step ends on another thread.
                m_Pritalio.InvokableForm.InvokeIfRequired(() =>
                {
                    m_CalibrationAdjustmentForm = new CalibrationAdjustmentForm();
                    m_CalibrationAdjustmentForm.CallOperationClicked += new EventHandler<IdEventArgs>(CallOperationClicked);
                });
            }

            if (!m_CalibrationAdjustmentForm.Visible)
            {
                m_CalibrationAdjustmentForm.InvokeIfRequired(() =>
                {
                    // Keeps the previous owner if it still exists; otherwise it falls back to
                    // InvokableForm so that Show always gets a live owner.
                    Form owner = m_CalibrationAdjustmentForm.Owner;

                    if (owner == null || owner.IsDisposed)
                    {
                        owner = m_Pritalio.InvokableForm;
                    }

                    m_CalibrationAdjustmentForm.Show(owner);
                });
            }

            updateCalibrationAdjustmentForm();
        }


        /// <summary>
        /// Handles the dialog's operation buttons by ID. IDs 0, 1, 3, 4 and 5 are handled; any
        /// other ID, including 2, only hides the dialog. A null argument is ignored.
        /// </summary>
        private void CallOperationClicked(object sender, IdEventArgs e)
        {
            if (e == null)
            {
                return;
            }

            // The dialog is hidden before the chosen step runs; Controller_StepDone or case 0
            // shows it again.
            m_CalibrationAdjustmentForm.InvokeIfRequired(() =>
            {
                if (m_CalibrationAdjustmentForm != null && !m_CalibrationAdjustmentForm.IsDisposed)
                {
                    m_CalibrationAdjustmentForm.Hide();
                }
            });

            int mode = e.ID;

            switch (mode)
            {
                case 0: // Write calibration file and switch off the offset grid
                    m_Pritalio.PritalioSettings.Calibration.UseCameraOffsetGrid = false;
                    // No scenario step runs here, so no StepDone will arrive. That is why the
                    // dialog is made visible again directly below.
                    m_Pritalio.Movement.InitCameraOffsetCalibration(string.Empty, true);
                    m_CalibrationAdjustmentForm.InvokeIfRequired(() =>
                    {
                        if (m_CalibrationAdjustmentForm != null && !m_CalibrationAdjustmentForm.IsDisposed)
                        {
                            m_CalibrationAdjustmentForm.Visible = true;
                        }
                    });
                    updateCalibrationAdjustmentForm();
                    break;
                case 1: // Drill points
                    // Discards the previous controller so that createController starts from a
                    // fresh template copy. Without this, executeDrill would add the teaching
                    // offset on top of an already shifted grid.
                    m_ScenarioController = null;
                    executeDrill();
                    break;
                case 3: // Measure all markers
                    executeMeasure();
                    break;
                case 4: // Create calibration
                    executeCreateCalibration();
                    break;

                case 5: // Finish, close the form
                    // Set before the dialog closes, so that any StepDone still pending returns at
                    // once.
                    m_IsFinished = true;

                    if (m_ScenarioController != null)
                    {
                        m_ScenarioController.IsClosed = true;
                        // Detaches the handler before the controller is dropped, so that it can no
                        // longer call back into this object.
                        m_ScenarioController.StepDone -= Controller_StepDone;
                        m_ScenarioController = null;
                    }

                    m_CalibrationAdjustmentForm.InvokeIfRequired(() =>
                    {
                        if (m_CalibrationAdjustmentForm != null && !m_CalibrationAdjustmentForm.IsDisposed)
                        {
                            // IsClosing must be true before Close, because Controller_StepDone
                            // checks it to avoid reshowing a closing form.
                            m_CalibrationAdjustmentForm.IsClosing = true;
                            m_CalibrationAdjustmentForm.Close();
                            m_CalibrationAdjustmentForm = null;
                        }
                    });
                    break;

                default:
                    break;
            }
        }



        /// <summary>
        /// Unlocks the create calibration page and starts the step on tab 4. The output file name
        /// is built from the folder prefix and the current short date, and the result replaces the
        /// current calibration rather than being added to it.
        /// </summary>
        private void executeCreateCalibration()
        {
            createController();

            m_ScenarioController.IsCreateCalibrationReadOnly = false;
            m_ScenarioController.CreateCalibrationController.Configuration.CalibrationMode = CreateCalibrationDataParameters.CalibrationSpecialType.Normal;
            m_ScenarioController.Configuration.Mode = ScenarioMode.MEASURE_CAMERA_OFFSET_GRID;

            string path = string.Format("Offset_Data\\offset_grid_{0}", Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.Date));

            m_Pritalio.AddPathInformation(ref path);

            m_ScenarioController.CreateCalibrationController.Configuration.OutputFileName = path;
            m_ScenarioController.CreateCalibrationController.Configuration.AddToCurrentCalibration = false;

            // Uses the file saved by an earlier measurement as input when one exists; otherwise
            // the configured input file name stays as it is.
            if (!string.IsNullOrEmpty(m_ScenarioController.Configuration.FileToSaveToWhenDone))
            {
                m_ScenarioController.CreateCalibrationController.Configuration.InputFileName = m_ScenarioController.Configuration.FileToSaveToWhenDone;
            }

            m_ScenarioController.RefreshCreateCalibrationPage();
            // Resets the previous result so that the outcome of this run is not confused with an
            // earlier one.
            m_ScenarioController.LastExecutionResult = SetUpStepController.ExecutionResult.Unknown;
            m_ScenarioController.SetActiveTab(4);

            m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
        }



        /// <summary>
        /// Measures the drilled marks with a 1 mm circle diameter, using a spiral fiducial search
        /// over a 10 mm area that never asks the user for acceptance.
        /// </summary>
        private void executeMeasure()
        {
            double position = 10;

            createController();

            m_ScenarioController.Configuration.Mode = ScenarioMode.MEASURE_CAMERA_OFFSET_GRID;
            m_ScenarioController.Configuration.CircleDiameter_mm = 1;

            // There are three cases: no search controller (one is created), a controller without
            // parameters (new parameters are given), or existing parameters (the four relevant
            // values are overwritten in place).
            if (m_Pritalio.Camera.SpiralFiducialSearchController == null)
            {
                m_Pritalio.Camera.SpiralFiducialSearchController = new GALDELIO.Pritalio.Machines.Alignment.SpiralSearchControllerPritalio(m_Pritalio, new SpiralSearchParameters(position, false, 0.1, 0.05, false));
            }
            else if (m_Pritalio.Camera.SpiralFiducialSearchController.Parameters == null)
            {
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters = new SpiralSearchParameters(position, false, 0.1, 0.05, false);
            }
            else
            {
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.AreaLength_mm = position;
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.AskForAcceptance = false;
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.DistanceThresholdForDirectAcceptance_mm = 0.05;
                m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ShowFiducialTime_s = 0.1;
            }

            if (m_ManualCenteringDelegate != null)
            {
                // Removing before adding keeps exactly one subscription, even when measurement is
                // run several times.
                m_Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded -= m_ManualCenteringDelegate;
                m_Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded += m_ManualCenteringDelegate;
            }

            m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
        }



        /// <summary>
        /// Moves the grid so that it lines up with the camera teaching position, then starts
        /// drilling with the dialog as owner.
        /// </summary>
        private void executeDrill()
        {
            createController();

            Point2D point = new TeachCameraSettingsController(m_Pritalio).TeachingPosition_mm;

            Point2D distanceLowerLeftPoint = m_ScenarioController.GridConfiguration.DistanceTo(point);

            // Shifting the lower-left corner by the measured distance moves the whole grid to the
            // teaching position.
            m_ScenarioController.GridConfiguration.LowerLeftPoint = m_ScenarioController.GridConfiguration.LowerLeftPoint + distanceLowerLeftPoint;

            // These loops step the corner by whole grid pitches until it lies inside the soft
            // frame, first in Y and then in X. For example, with YMin 0, corner Y -45 and pitch
            // 20, Y goes -45 → -25 → -5 → 15.
            while (m_ScenarioController.GridConfiguration.LowerLeftPoint.Y < (m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.YMin))
            {
                m_ScenarioController.GridConfiguration.LowerLeftPoint.Y = m_ScenarioController.GridConfiguration.LowerLeftPoint.Y + (Math.Abs(m_ScenarioController.GridConfiguration.DistanceBetweenPointsY_mm));
            }

            while (m_ScenarioController.GridConfiguration.LowerLeftPoint.Y > (m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.YMax))
            {
                m_ScenarioController.GridConfiguration.LowerLeftPoint.Y = m_ScenarioController.GridConfiguration.LowerLeftPoint.Y - Math.Abs(m_ScenarioController.GridConfiguration.DistanceBetweenPointsY_mm);
            }

            while (m_ScenarioController.GridConfiguration.LowerLeftPoint.X < (m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMin))
            {
                m_ScenarioController.GridConfiguration.LowerLeftPoint.X = m_ScenarioController.GridConfiguration.LowerLeftPoint.X + (Math.Abs(m_ScenarioController.GridConfiguration.DistanceBetweenPointsX_mm));
            }

            while (m_ScenarioController.GridConfiguration.LowerLeftPoint.X > (m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax))
            {
                m_ScenarioController.GridConfiguration.LowerLeftPoint.X = m_ScenarioController.GridConfiguration.LowerLeftPoint.X - Math.Abs(m_ScenarioController.GridConfiguration.DistanceBetweenPointsX_mm);
            }


            // The distance is measured again after the pitch steps. Any remaining offset larger
            // than 0.003 only triggers a warning, and drilling still starts.
            distanceLowerLeftPoint = m_ScenarioController.GridConfiguration.DistanceTo(point);

            if (Math.Abs(distanceLowerLeftPoint.DistanceTo(Point2D.Zero)) > 0.003)
            {
                m_Pritalio.EventsAndMessages.ShowWarning(m_Pritalio.MainApplicationForm, "Remaining offset of the grid: " + distanceLowerLeftPoint.ToString());
            }

            m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
        }
        #endregion helper method


        #region public method

        /// <summary>Execute teach laptop camera.</summary>
        public Result Execute(Form theParent)
        {
            // Clears the finished flag from any earlier run, so that step notifications can show
            // the dialog again.
            m_IsFinished = false;

            if (m_CalibrationAdjustmentForm == null || m_CalibrationAdjustmentForm.IsDisposed)
            {
                m_Pritalio.InvokableForm.InvokeIfRequired(delegate
                {
                    m_CalibrationAdjustmentForm = new CalibrationAdjustmentForm();
                    m_CalibrationAdjustmentForm.CallOperationClicked += new EventHandler<IdEventArgs>(CallOperationClicked);
                });
            }

            if (!m_CalibrationAdjustmentForm.Visible)
            {
                // A newly shown dialog is owned by theParent, whereas Controller_StepDone uses the
                // current owner or InvokableForm instead.
                m_CalibrationAdjustmentForm.InvokeIfRequired(delegate { m_CalibrationAdjustmentForm.Show(theParent); });
            }

            // Removing the handler before adding it keeps at most one subscription across repeated
            // Execute calls.
            m_CalibrationAdjustmentForm.FormClosed -= m_DialogClosedHandler;
            m_CalibrationAdjustmentForm.FormClosed += m_DialogClosedHandler;

            updateCalibrationAdjustmentForm();
            // The result is always Success; the actual calibration work happens later, through the
            // dialog's operations.
            return Result.Success;
        }
        #endregion public method
    }
}
