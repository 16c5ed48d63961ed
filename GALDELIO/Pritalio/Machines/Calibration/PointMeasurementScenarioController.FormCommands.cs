/*
 * Gives the scenario form its commands: a camera fiducial or circle search whose results appear in
 * a service info box, building the measurement points from the grid settings, taking the current
 * stage position as the grid start, and pushing state back to the form. Most commands end in
 * updateScenarioView, which copies m_Configuration and GridConfiguration into m_Form and sets tab
 * visibility and read-only state from the started step, the controller mode and the scenario mode.
 * StopStep only raises an abort flag while a scenario runs. DialogClosing is raised only after
 * fireStepDone.
 */
namespace GALDELIO.Pritalio.Machines.Calibration {

    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Utility;
    using GALDELIO.CPro2DBase.Machines;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
    using GALDELIO.Pritalio.Machines.UI;
    using System;
    using System.Collections.Generic;

    public partial class PointMeasurementScenarioController : SetUpStepController {

        /// <summary>
        /// Backing delegate for DialogClosing; the event accessors add and remove handlers on it
        /// directly, and fireDialogClosing invokes it.
        /// </summary>
        private EventHandler myDialogClosing;

        public event EventHandler DialogClosing {
            add {
                myDialogClosing += value;
            }
            remove {
                myDialogClosing -= value;
            }
        }

        internal void FindFiducial() {

            int fiducials;
            int circlesCount;
            string message;
            bool circleFound;
            FiducialSearchResult fiducialSearchResult;
            Imaging_Base.CircleType circleType;
            double x, y, xdev, ydev, drin, screenx, screeny;

            setFiducialDiameter();

            fiducials = 0;
            // The header is built before any search runs, so it shows a count of 0 in the first
            // branch; only a found circle in the second branch rebuilds it with 1.
            message = string.Format("Fiducial search ({0}):{1}", fiducials.ToString(), Environment.NewLine);

            // When the NT search controller is the Imaging_None type, the search runs on
            // SearchController instead, which reports a count and then returns each result by
            // index.
            if (Pritalio.Camera.SearchControllerNT is Imaging_None) {
                Pritalio.Camera.SearchController.FindFiducials(ref fiducials);
                for (int i = 0; i < fiducials; i++) {
                    // Outputs are reset on each pass so that any value the call leaves unset
                    // prints as 0 rather than the previous circle's value.
                    x = y = xdev = ydev = drin = screenx = screeny = 0d;
                    Pritalio.Camera.SearchController.GetSearchResult(i, ref x, ref y, ref xdev, ref ydev, ref drin, ref screenx, ref screeny);
                    message += string.Format("Isolated Circle Nr. {0} | X (stage)= {1} Y (stage)= {2} | Deviation: XDev(Cam)= {3} YDev(Cam)= {4} DStage= {5} | XScreen: {6} YScreen: {7}{8}",
                                    new object[] { i, x, y, xdev, ydev, drin, screenx, screeny, Environment.NewLine });
                }
            } else {
                // Defaults to an inner circle with the Glasmaster quality; camera offset grid mode
                // switches to an outer circle and the general fiducial quality.
                circleType = Imaging_Base.CircleType.CircleType_Inner;
                circlesCount = Pritalio.PritalioSettings.FiducialSettings.GlasmasterFiducialParameters.FiducialQuality;
                if (m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID) {
                    circlesCount = Pritalio.PritalioSettings.FiducialSettings.FiducialParameters.FiducialQuality;
                    circleType = Imaging_Base.CircleType.CircleType_Outer;
                }
                Pritalio.Camera.SearchControllerNT.FindCircle(Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter, Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter, Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter, circlesCount, circleType, Imaging_Base.AlgoType.AlgoType_DefaultBlackPSCU, out circleFound, out fiducialSearchResult);
                // Counts every NT search, whether or not a circle is found.
                m_NumberOfMeasurements++;

                if (circleFound) {
                    fiducials = 1;
                    message = string.Format("Circle search ({0}):{1}", fiducials.ToString(), Environment.NewLine);
                    // The labels follow the first branch's line format, but the values are PosX,
                    // PosY, diameter, angle, scale, score and time, in that order.
                    message += string.Format("Nr. {0} | X (stage)= {1} Y (stage)= {2} | Deviation: XDev(Cam)= {3} YDev(Cam)= {4} DStage= {5} | XScreen: {6} YScreen: {7}{8}",
                                    new object[] { 1, fiducialSearchResult.PosX, fiducialSearchResult.PosY, fiducialSearchResult.Diameter_mm, fiducialSearchResult.Angle, fiducialSearchResult.Scale, fiducialSearchResult.Score, fiducialSearchResult.Time, Environment.NewLine });
                }
            }

            UIHelper.ShowServiceInfo(m_Form, m_Form, message);
        }

        /// <summary>
        /// Returns without doing anything if Pritalio is null; the form's search config is replaced
        /// only when a camera exists.
        /// </summary>
        internal void SetFiducialValues() {
            if (Pritalio == null) {
                return;
            }

            if (Pritalio.Camera != null) {
                Pritalio.Camera.SearchController.SetFiducialValues();
                m_Form.FiducialSearchConfig = Pritalio.Camera.SearchController.FiducialSearchConfig;
            }
        }

        /// <summary>
        /// Fills PointsToMeasure row by row: Y is outer, X is inner. For example, a lower left of
        /// (10,20), 3 points in X, 2 in Y, dx 5 and dy 8 gives (10,20), (15,20), (20,20), (10,28),
        /// (15,28), (20,28).
        /// </summary>
        internal void CreateScenarioFromGrid() {

            Point2D point_start, point_before, point_current, point_offset;
            SinglePointToMeasure point;

            // An invalid grid leaves the existing points unchanged but still refreshes the view.
            // Negative spacing is accepted, but a start coordinate below zero or a spacing under
            // 0.001 mm in magnitude is not.
            if (GridConfiguration.LowerLeftPoint == null || GridConfiguration.LowerLeftPoint.Y < 0 || GridConfiguration.LowerLeftPoint.X < 0 || GridConfiguration.NumberOfPointsY <= 0 || GridConfiguration.NumberOfPointsX <= 0 || Math.Abs(GridConfiguration.DistanceBetweenPointsY_mm) < 0.001 || Math.Abs(GridConfiguration.DistanceBetweenPointsX_mm) < 0.001) {
                updateScenarioView();
                return;
            }

            m_Configuration.PointsToMeasure = new List<SinglePointToMeasure>();
            point_start = new Point2D();
            // A copy of the start point is used, so stepping Y never changes the configured lower
            // left point.
            GridConfiguration.LowerLeftPoint.CopyValuesTo(ref point_start);

            for (int i = 0; i < GridConfiguration.NumberOfPointsY; i++) {

                point_before = new Point2D();
                // Each row restarts at the start X.
                point_start.CopyValuesTo(ref point_before);

                for (int j = 0; j < GridConfiguration.NumberOfPointsX; j++) {
                    point_current = new Point2D();
                    // A fresh copy is needed for each point, because point_before keeps moving;
                    // storing it directly would make every point in the row share one object.
                    point_before.CopyValuesTo(ref point_current);

                    point = new SinglePointToMeasure();
                    point.PointToMeasure_mm = point_current;

                    point_offset = new Point2D();
                    // Each point gets its own copy of the approach offset, so editing one point's
                    // offset does not change the others.
                    GridConfiguration.DirectionToComeFrom_mm.CopyValuesTo(ref point_offset);
                    point.PointToComeFrom_Difference_mm = point_offset;

                    m_Configuration.PointsToMeasure.Add(point);

                    point_before.X += GridConfiguration.DistanceBetweenPointsX_mm;
                }
                point_start.Y += GridConfiguration.DistanceBetweenPointsY_mm;
            }
            updateScenarioView();
        }

        /// <summary>
        /// Update the scenario according to the mode and the defined scenario configuration. 
        /// </summary>
        /// <warning>
        /// No async call allowed here.
        /// </warning>
        private void updateScenarioView() {
            // Without a form there is nothing to update.
            if (m_Form != null) {
                m_Form.ScenarioConfiguration = m_Configuration;

                if (GridConfiguration != null) {
                    m_Form.GridConfiguration = GridConfiguration;
                }

                m_Form.FiducialSearchTabVisible = isMeasuringScenario();
                m_Form.CreateCalibrationDataVisible = (m_CurrentStartedStep == SetUpSteps.CreateCalibrationFile || m_CurrentStartedStep == SetUpSteps.Unknown);
                m_Form.SimpleCreateView = (m_CurrentStartedStep == SetUpSteps.CreateCalibrationFile && m_Mode == SetUpControllerMode.Simple);
                // The config is hidden only in Simple mode during the circle test drilling or
                // milling steps.
                m_Form.ConfigVisible = (!(m_Mode == SetUpControllerMode.Simple && (m_CurrentStartedStep == SetUpSteps.ExecuteCircleTestDrilling || m_CurrentStartedStep == SetUpSteps.ExecuteCircleTestMilling)));

                // The spindle calibration steps override the flags set above, so this block must
                // stay after them.
                if (m_CurrentStartedStep == SetUpSteps.SpindleCalibX || m_CurrentStartedStep == SetUpSteps.SpindleCalibY) {
                    m_Form.Mode = m_Mode;
                    m_Form.CreateCalibrationDataVisible = (m_Mode == SetUpControllerMode.Advanced);
                    m_Form.FiducialSearchTabVisible = true;
                }

                // Circle test check is always editable and returns before the drill and mill modes
                // are checked.
                if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK) {
                    m_Form.SetScenarioReadOnlyState(false);
                    return;
                }
                if (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK
                    || m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST
                    || m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID
                    || m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST
                    || m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID) {
                    // The drilling and milling modes are editable only in Advanced mode; any other
                    // mode leaves the read-only state as it was.
                    m_Form.SetScenarioReadOnlyState(!(m_Mode == SetUpControllerMode.Advanced));
                }
            }
        }

        /// <summary>
        /// Writes into the existing LowerLeftPoint and does not rebuild the points;
        /// CreateScenarioFromGrid must run to apply it.
        /// </summary>
        internal void SetCurrentPositionAsGridStart() {
            if (GridConfiguration == null || Pritalio.Movement.CurrentPosition_mm == null) {
                return;
            }
            GridConfiguration.LowerLeftPoint.Y = Pritalio.Movement.CurrentPosition_mm.Y;
            GridConfiguration.LowerLeftPoint.X = Pritalio.Movement.CurrentPosition_mm.X;
            if (m_Form != null) {
                m_Form.GridConfiguration = GridConfiguration;
            }
        }

        internal override Result StopStep() {
            if (m_IsScenarioRunning) {
                // Only sets a flag and always reports success; nothing is stopped directly here.
                m_HasExecutionBeenAborted = true;
            }
            return Result.SUCCESSFUL;
        }

        private void fireDialogClosing() {

            // The step is marked done before listeners learn that the dialog is closing.
            fireStepDone();

            if (myDialogClosing != null)
                myDialogClosing(this, new EventArgs());
        }

        internal void UpdateView() {
            updateScenarioView();
            updateButtonAvailability();
        }

        internal void RefreshCreateCalibrationPage() {
            // Just listen in between and refresh the page

            if (m_Form == null || m_CreateCalibrationController == null) {
                return;
            }

            // Called off the form's thread, the method invokes itself on that thread, where
            // InvokeRequired is false and the refresh runs.
            if (m_Form.InvokeRequired) {
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate updateScenarioView = new GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate(RefreshCreateCalibrationPage);
                m_Form.Invoke(updateScenarioView);
                return;
            }

            CreateCalibrationController.Refresh(m_Form);
        }
    }
}
