using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Represents the measurment scenario
    /// </summary>
    /// <remarks>
    /// - Used only by the pritalio
    /// </remarks>
    public partial class PointMeasurementScenarioController : SetUpStepController
    {
        private Result checkLoadedTool()
        {
            List<PritalioToolType> l_ToolTypes = m_Configuration.ScenarioModeValue.TypesForMeasuringScenario();

            // An automatic tool change is tried only in the SERVICE host application and only when
            // the loaded tool's type is not allowed for the scenario mode. In every other case the
            // checks below decide.
            if (this.Pritalio.LoadedTool != null &&
                this.Pritalio.Host == HostApplication.SERVICE &&
                !l_ToolTypes.Contains(this.Pritalio.LoadedTool.Type()))
            {
                int l_ToolIndex = m_Configuration.MillingToolPosition;
                PritalioToolType l_NewToolType = PritalioToolType.MILLING;

                // Drilling takes priority over milling whenever the scenario mode allows it.
                if (l_ToolTypes.Contains(PritalioToolType.DRILLING))
                {
                    l_ToolIndex = m_Configuration.DrillingToolPosition;
                    l_NewToolType = PritalioToolType.DRILLING;
                }

                // If the target position is already active, no change is made and the operator is
                // asked to confirm the tool instead.
                if (this.Pritalio.ToolChanger.ActivePosition == l_ToolIndex)
                {
                    if (m_Form.ShowMessageBox(
                        m_Form,
                        String.Format(GALDELIO.Core.UI.Common.CoreResources.ToolChangeRequestMessageText, Environment.NewLine, l_ToolTypes.Contains(PritalioToolType.DRILLING) ? PritalioToolType.DRILLING : l_ToolTypes[0]),
                        GALDELIO.Core.UI.Common.CoreResources.ToolChangeRequestTitle,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) == DialogResult.OK)
                        return Result.SUCCESS;

                    return Result.USER_ABORT;
                }

                // A failed change is not returned here. Control falls through to the loaded-tool
                // checks below, which then decide the result.
                Result l_ChangeResult = this.Pritalio.ToolChanger.ChangeTool(l_ToolIndex, l_NewToolType);

                if (l_ChangeResult == Result.SUCCESS)
                {
                    Result l_Result;

                    // A new drilling tool is calibrated. A new milling tool instead gets a fixed
                    // round geometry of 0.2.
                    if (l_NewToolType == PritalioToolType.DRILLING)
                        l_Result = this.Pritalio.ToolChanger.CurrentTool.Calibrate(-1d);
                    else
                        l_Result = this.Pritalio.ToolChanger.CurrentTool.SetToolGeometry(0.2, ToolShapeType.SHAPE_ROUND);

                    if (l_Result != Result.SUCCESS)
                        return l_Result;
                }
            }

            // With a defined tool loaded, the result is SUCCESS only if its type is allowed;
            // otherwise it is WRONG_TOOL. This relies on l_ToolTypes holding at least one entry.
            if (this.Pritalio.LoadedTool != null && this.Pritalio.LoadedTool.Type() != PritalioToolType.UNDEFINED)
            {
                if (l_ToolTypes.Contains(this.Pritalio.LoadedTool.Type()))
                    return Result.SUCCESS;

                m_Form.ShowMessageBox(
                    m_Form,
                    String.Format(GALDELIO.Core.UI.Common.CoreResources.ToolChangeRequestMessageText, l_ToolTypes[0]),
                    GALDELIO.Core.UI.Common.CoreResources.ToolChangeRequestTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

                return Result.WRONG_TOOL;
            }

            // With no tool or an undefined tool type, running continues only if the operator
            // confirms.
            if (m_Form.ShowMessageBox(
                m_Form,
                String.Format(GALDELIO.Core.UI.Common.CoreResources.ToolChangeRequestMessageText, Environment.NewLine, l_ToolTypes.Contains(PritalioToolType.DRILLING) ? PritalioToolType.DRILLING : l_ToolTypes[0]),
                GALDELIO.Core.UI.Common.CoreResources.ToolChangeRequestTitle,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question) == DialogResult.OK)
                return Result.SUCCESS;

            return Result.USER_ABORT;
        }

        private void loadGlasmasterCameraParameters()
        {
            Pritalio.AttachedLightSource.LoadCameraParameters(CameraParameterSetTypes.GLASMASTER);
        }

        private bool isMeasuringScenario()
        {
            // Every mode outside these five drilling and milling modes counts as a measuring
            // scenario.
            return !(m_Configuration.ScenarioModeValue == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST ||
                     m_Configuration.ScenarioModeValue == ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK ||
                     m_Configuration.ScenarioModeValue == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST ||
                     m_Configuration.ScenarioModeValue == ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID ||
                     m_Configuration.ScenarioModeValue == ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID);
        }

        private void doEndOfScenarioOperations()
        {
            string l_CalibrationDataPath = String.Empty;

            if (!String.IsNullOrEmpty(m_Configuration.CalibrationPath))
            {
                SaveData(m_Configuration.CalibrationPath, false);

                l_CalibrationDataPath = m_Configuration.CalibrationPath;
                // AddPathInformation may rewrite the path through ref, so the stored value is the
                // extended path and not the raw CalibrationPath.
                this.Pritalio.AddPathInformation(ref l_CalibrationDataPath);
                m_Configuration.CalibrationDataPath = l_CalibrationDataPath;

                // Only repetition indexes 0 and 1 hand the path to the calibration controller.
                // CIRCLETEST_CHECK never does.
                if (isMeasuringScenario() &&
                    m_Configuration.ScenarioModeValue != ScenarioMode.CIRCLETEST_CHECK &&
                    m_Configuration.RepetitionIndex < 2)
                    m_CreateCalibrationController.Parameters.CalibrationDataPath = l_CalibrationDataPath;
            }

            if (isMeasuringScenario())
            {
                if (m_Configuration.ServiceScenario != null)
                {
                    // Resets the camera region of interest and reloads the camera parameters, but
                    // only for service scenarios.
                    this.Pritalio.AttachedLightSource.Camera.Display.SetRegionOfInterest(new Rect2D(-1d, -1d, -1.1, -1.1));
                    this.Pritalio.AttachedLightSource.CameraParameters.Reload();
                }

                if (m_CreateCalibrationController.Parameters.CalibrationType == CreateCalibrationDataParameters.CalibrationSpecialType.GMReference)
                {
                    // Each call gets its own cloned copy of the table area, so the parameters do
                    // not share the configuration's instance.
                    m_CreateCalibrationController.Parameters.FillPointsFromExtern(new Point2D((Point2D)m_Configuration.ActualTableArea.Clone()));
                    m_CreateCalibrationController.Parameters.FillCalibratedPointInPlane(new Point2D((Point2D)m_Configuration.ActualTableArea.Clone()));
                }

                // Measuring scenarios end here, so the head, light source and tool registration
                // are left untouched.
                return;
            }

            // A laser head only needs the pilot laser off. Other heads force the shutter closed,
            // with the second flag off only for the laser offset grid.
            if (this.Pritalio.Machine.HeadType == HeadTypes.LASER)
                this.Pritalio.LaserModule.SwitchPilotLaser(false, 0);
            else if (m_Configuration.ScenarioModeValue == ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID)
                this.Pritalio.MachiningHead.ForceClosingOfShutter(true, false);
            else
                this.Pritalio.MachiningHead.ForceClosingOfShutter(true, true);

            Result l_Result = this.Pritalio.LightSource.SwitchOnOffRequest(SwitchState.OFF);

            // UNDEFINED is not reported as a failure, only other non-success results.
            if (l_Result != Result.SUCCESS && l_Result != Result.UNDEFINED)
                m_Form.ShowMessage(m_Form, GALDELIO.Core.UI.Common.CoreResources.LightSourceSwitchOffFailedText);

            // S103 machines skip the extra SwitchOff call.
            if (this.Pritalio.Type != PritalioTypes.S103)
                this.Pritalio.LightSource.SwitchOff(SwitchState.OFF);

            this.Pritalio.ToolRegistration.RegisterToolEnd();
        }
    }
}
