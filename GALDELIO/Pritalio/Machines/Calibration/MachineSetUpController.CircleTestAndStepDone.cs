/*
 * Sets up the point-measurement controllers used by machine set-up steps and records each finished
 * step. For the drill calibration pattern step, setParametersForGlasMasterMode tunes a
 * controller's scenario to the machine type; for calibration file creation it turns off the
 * camera's processing mask. The circle test controller is created on first use, along with the
 * point measurement controller, and both send their StepDone event to Controller_StepDone. That
 * handler clears the current-step marker, runs any follow-up action for the step and saves
 * successful steps to the machine settings.
 */
#region

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;

#endregion

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public partial class MachineSetUpController
    {
        #region

        private void setParametersForGlasMasterMode(SetUpSteps theStep, PointMeasurementScenarioController theController)
        {
            // Base values are set first, and the machine-type blocks below then override only the
            // fields they assign. For example, a PW104 ends with a 10 by 10 grid starting at (10,
            // 10), a z test value of 5.5 clamped at 72, and ValidMinDistance 0.5, while
            // DistanceTolerance keeps the base 0.01.
            if (theStep == SetUpSteps.DrillCalibrationPattern)
            {
                theController.Configuration.Mode = ScenarioMode.GLASMASTER;
                theController.MeasureOnAluTable = false;
                theController.Parameters.zTestPosition.ChangeValue(100);
                theController.Parameters.zTestPosition.ClampValue(100);
                theController.GridConfiguration.LowerLeftPoint.X = -5;
                theController.GridConfiguration.LowerLeftPoint.Y = -5;
                theController.GridConfiguration.NumberOfPointsX = 41;
                theController.GridConfiguration.NumberOfPointsY = 42;
                theController.Configuration.ValidMinDistance = 1;
                theController.Configuration.DistanceTolerance = 0.01;

                // Each block compares MachineType with different enumeration values, so at most
                // one of these overrides applies.
                if ((m_Pritalio.MachineType == PritalioTypes.PW104) || (m_Pritalio.MachineType == PritalioTypes.VIRTUALPROTOWELD))
                {
                    theController.GridConfiguration.NumberOfPointsX = 10;
                    theController.GridConfiguration.NumberOfPointsY = 10;
                    theController.GridConfiguration.LowerLeftPoint.X = 10;
                    theController.GridConfiguration.LowerLeftPoint.Y = 10;
                    theController.Parameters.zTestPosition.ChangeValue(5.5);
                    theController.Parameters.zTestPosition.ClampValue(72);
                    theController.Configuration.ValidMinDistance = 0.5;
                }

                if ((m_Pritalio.MachineType == PritalioTypes.E44) || (m_Pritalio.MachineType == PritalioTypes.E34))
                {
                    theController.Parameters.zTestPosition.ChangeValue(0);
                    theController.Parameters.zTestPosition.ClampValue(0);
                    theController.GridConfiguration.LowerLeftPoint.X = 15;
                    theController.GridConfiguration.LowerLeftPoint.Y = 15;
                    theController.GridConfiguration.NumberOfPointsX = 16;
                    theController.GridConfiguration.NumberOfPointsY = 22;
                }

                // ErrorStopDistance is set only here, so every other machine type keeps the value
                // the configuration already held.
                if (m_Pritalio.MachineType == PritalioTypes.H103)
                {
                    theController.Parameters.zTestPosition.ChangeValue(30);
                    theController.Parameters.zTestPosition.ClampValue(0);
                    theController.GridConfiguration.LowerLeftPoint.X = 15;
                    theController.GridConfiguration.LowerLeftPoint.Y = 15;
                    theController.GridConfiguration.NumberOfPointsX = 21;
                    theController.GridConfiguration.NumberOfPointsY = 19;
                    theController.Configuration.ValidMinDistance = 0.5;
                    theController.Configuration.ErrorStopDistance = 2;
                }
            }
            else if (theStep == SetUpSteps.CreateCalibrationFile)
            {
                // The mask is disabled and hidden before the calibration file is created, and its
                // start and end are both set to the same point.
                m_Pritalio.Camera.ProcessingMask.IsEnabled = false;
                m_Pritalio.Camera.ProcessingMask.IsVisible = false;
                m_Pritalio.Camera.ProcessingMask.Position = new Point2D(-9999, -9999);
                m_Pritalio.Camera.ProcessingMask.EndPosition = new Point2D(-9999, -9999);
            }
        }

        private void createPointMeasurementControllerIfNull()
        {
            // for drill calibration it is necessary to measure the distance in z-axis between the drill tip and the upper surface
            // of the alu table. Therefore a special scenario configuration is used. The scenario depends on which
            // machine is used
            if (m_PointMeasurementController == null)
            {
                // The mirroring axis is checked before the machine type, so an H103 or S104
                // mirrored on X still gets the E33 configuration. Each branch assigns the result
                // of DeepCopy rather than the shared property itself.
                m_PointMeasurementController = new PointMeasurementScenarioController(m_Pritalio);

                if (m_Pritalio.MirroringAxis == MirroringAxisType.X)
                    m_PointMeasurementController.Configuration = this.ConfigForDrillCalibration_E33.DeepCopy();
                else if ((m_Pritalio.MachineType == PritalioTypes.H103) || (m_Pritalio.MachineType == PritalioTypes.S104))
                    m_PointMeasurementController.Configuration = this.ConfigForDrillCalibration_D104.DeepCopy();
                else
                    m_PointMeasurementController.Configuration = this.ConfigForDrillCalibration_Sxx3.DeepCopy();

                // The handler is attached only when the controller is created, so repeated calls
                // do not subscribe it again.
                m_PointMeasurementController.StepDone += Controller_StepDone;
            }
        }

        /// <summary>
        /// The out parameter is assigned on both paths, and it is null for any step other than the
        /// two circle test steps.
        /// </summary>
        private void createCircleTestController(SetUpSteps theStep, out SetUpStepController theStepController)
        {
            if ((theStep == SetUpSteps.ExecuteCircleTestDrilling) || (theStep == SetUpSteps.ExecuteCircleTestMilling))
            {
                // The point measurement controller is made to exist as well.
                createPointMeasurementControllerIfNull();

                // The controller is created once and then reused. The mode, read-only flags, step
                // and active tab are applied again on every call, so moving from drilling to
                // milling changes the mode on the same configuration.
                if (m_CircleTestController == null)
                {
                    m_CircleTestController = new PointMeasurementScenarioController(m_Pritalio);
                    // createCircleTestConfig always builds a drilling scenario; the mode assigned
                    // just below replaces it for milling.
                    m_CircleTestController.Configuration = createCircleTestConfig();
                    m_CircleTestController.StepDone += Controller_StepDone;
                }

                if (theStep == SetUpSteps.ExecuteCircleTestDrilling)
                    m_CircleTestController.Configuration.Mode = ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST;
                else
                    m_CircleTestController.Configuration.Mode = ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST;

                m_CircleTestController.IsScenarioReadOnly = true;
                m_CircleTestController.IsCreateCalibrationReadOnly = true;
                m_CircleTestController.StepOfController_set(theStep);
                // The circle test opens on its third tab.
                m_CircleTestController.SetActiveTab(3);

                theStepController = m_CircleTestController;
            }
            else
            {
                theStepController = null;
            }
        }

        private PointMeasurementScenario createCircleTestConfig()
        {
            GALDELIO.Core.Utility.Point2D upperLeft;
            int maxX, maxY;

            // The two layouts swap their point counts: mirroring on X gives 8 by 11 points
            // starting at (27, 34.5), and otherwise the grid is 11 by 8 starting at (47, 34.5).
            // The other grid arguments are the same in both cases.
            if (m_Pritalio.MirroringAxis == MirroringAxisType.X)
            {
                upperLeft = new Point2D(27, 34.5);
                maxX = 8;
                maxY = 11;
            }
            else
            {
                upperLeft = new Point2D(47, 34.5);
                maxX = 11;
                maxY = 8;
            }

            return
                PointMeasurementScenario.CreateCircleTestScenario(
                    new GridDefinition(upperLeft, maxX, maxY, 24, 24, new Point2D(1, 1), GridDefinition.AdjustOrigin.LowerLeft),
                    1.5, true, ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST);
        }

        /// <summary>
        /// If the sender is not a SetUpStepController, step handling is skipped but the view is
        /// still updated.
        /// </summary>
        private void Controller_StepDone(object theSender, EventArgs theEventArgs)
        {
            var stepController = theSender as SetUpStepController;

            if (stepController != null)
            {
                // The marker is cleared only when it still names this controller's step, so a
                // different step that is running keeps its marker.
                if (m_CurrentExecutedStep == stepController.StepOfController)
                {
                    m_CurrentExecutedStep = SetUpSteps.Unknown;
                }

                executeStepDone(stepController.StepOfController);
            }

            updateView();
        }

        /// <summary>
        /// The follow-up actions in the switch run whatever the step's result. The result itself is
        /// read from m_LastUsedStepController, not from the controller that raised the event.
        /// </summary>
        private void executeStepDone(SetUpSteps theSetUpStep)
        {
            switch (theSetUpStep)
            {
                case SetUpSteps.TeachTableHeight:
                    executeCommonMachineCommand(CommonMachineCommands.MoveToZMin);
                    break;
                case SetUpSteps.SetUpCamera:
                case SetUpSteps.CheckCameraOffset:
                    GALDELIO.CPro2DBase.Machines.Settings.Settings_Calibration.SynchronizeCameraOffset(m_Pritalio, m_Pritalio.Settings2D, true);
                    break;
                case SetUpSteps.SpindleCalibX:
                case SetUpSteps.SpindleCalibY:
                    m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.ChamferWearCompensationWithTableMask);
                    break;
                case SetUpSteps.WriteToMachine:
                    writeExecutedStepsToMachine();
                    break;
            }

            // With no last-used controller, nothing is recorded in memory or in the settings.
            if (m_LastUsedStepController == null)
                return;

            SetUpStepController.ExecutionResult result = m_LastUsedStepController.LastExecutionResult;

            // The in-memory record is filled from the saved settings on first use. Dictionary.Add
            // throws if the stored list names the same step twice.
            if (m_ExecutedSteps == null)
            {
                m_ExecutedSteps = new Dictionary<SetUpSteps, bool>();

                if (m_Pritalio.Settings.ExecutedSetUpSteps != null)
                {
                    foreach (var element in m_Pritalio.Settings.ExecutedSetUpSteps)
                        m_ExecutedSteps.Add(element.SetUpStep, element.ExecutionSucceeded);
                }
            }

            // A success is marked in memory, written into the settings list and saved immediately,
            // so it is kept across sessions.
            if (result == SetUpStepController.ExecutionResult.Succeeded)
            {
                m_ExecutedSteps[theSetUpStep] = true;

                if (m_Pritalio.Settings.ExecutedSetUpSteps == null)
                    m_Pritalio.Settings.ExecutedSetUpSteps = new List<SetUpStepController.StepValuePair>();

                bool found = false;

                // The loop stops at the first entry for this step. That entry is replaced, and a
                // new entry is appended only when none exists.
                for (int i = 0; (i < m_Pritalio.Settings.ExecutedSetUpSteps.Count) && !found; i++)
                {
                    if (m_Pritalio.Settings.ExecutedSetUpSteps[i].SetUpStep != theSetUpStep)
                        continue;

                    m_Pritalio.Settings.ExecutedSetUpSteps[i] = new SetUpStepController.StepValuePair(theSetUpStep, true);
                    found = true;
                }

                if (!found)
                    m_Pritalio.Settings.ExecutedSetUpSteps.Add(new SetUpStepController.StepValuePair(theSetUpStep, true));

                m_Pritalio.Settings.SaveSettings();
            }
            else if (!m_ExecutedSteps.ContainsKey(theSetUpStep))
            {
                m_ExecutedSteps[theSetUpStep] = false;
            }
        }

        #endregion

        #region Public Methods

        public void HideDialog()
        {
            // Passing a null dialog, a null parent and false to the three-argument overload hides
            // the dialog.
            Show(null, null, false);
        }

        public void Show(IWin32Window theParent, bool isShown)
        {
            // initDialog runs before m_MainDialog is passed on, so the dialog is ready before it
            // is shown.
            initDialog();
            Show(m_MainDialog, theParent, isShown);
        }

        #endregion
    }
}
