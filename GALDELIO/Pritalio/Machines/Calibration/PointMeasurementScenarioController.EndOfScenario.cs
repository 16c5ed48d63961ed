/*
 * Prepares and concludes a point measurement scenario for the pritalio. checkLoadedTool makes sure
 * the pen carries a tool type allowed for the configured mode, exchanging it automatically when
 * running under the service host and otherwise asking the operator. doEndOfScenarioOperations
 * saves results and hands the stored path to the calibration-data controller. For measuring modes
 * it stops there; for hole-drilling and circle-milling modes it also powers down the laser or
 * spindle and camera light and moves to pause. isMeasuringScenario decides which path applies, and
 * the methods share m_Configuration, m_CreateCalibrationController and m_RoundCount.
 */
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
        /// <summary>
        /// Returns SUCCESS when a suitable tool is loaded or the operator confirms with OK,
        /// USER_ABORT on cancel, WRONG_TOOL for a disallowed loaded type, or the failing result of
        /// the parameter update.
        /// </summary>
        private Result checkLoadedTool()
        {
            // The allowed types depend on the scenario mode; later steps read l_ToolTypes[0], so
            // the list must not be empty when it lacks DRILLING.
            List<PritalioToolType> l_ToolTypes = ToolTypeExtensions.TypesForMeasuringScenario(m_Configuration.Mode);

            // Only under the service host, with a pen carrying a disallowed type, is an automatic
            // exchange tried.
            if (this.Pritalio.Pen != null &&
                this.Pritalio.Host == HostApplication.SERVICE &&
                !l_ToolTypes.Contains(this.Pritalio.Pen.CurrentToolType))
            {
                int l_ToolIndex = m_Configuration.ToolHolder_MillingTool;
                PritalioToolType l_NewToolType = PritalioToolType.MILLING;

                // A mode allowing drilling targets the spiral drill holder with DRILLING; any
                // other mode keeps the milling holder with MILLING.
                if (l_ToolTypes.Contains(PritalioToolType.DRILLING))
                {
                    l_ToolIndex = m_Configuration.ToolHolder_SpiralDrill1_0;
                    l_NewToolType = PritalioToolType.DRILLING;
                }

                // When the target holder is already active, no exchange is attempted and the
                // operator confirms instead.
                if (this.Pritalio.ToolController.ActiveToolId == l_ToolIndex)
                {
                    if (UIHelper.ShowServiceMessageBox(m_Form, 
                        m_Form,
                        String.Format(Properties.Resources.ToolChangeRequestMessageText, Environment.NewLine, l_ToolTypes.Contains(PritalioToolType.DRILLING) ? PritalioToolType.DRILLING : l_ToolTypes[0]),
                        Properties.Resources.ToolChangeRequestTitle,
                        MessageBoxButtons.OKCancel,
                        MessageBoxIcon.Question) == DialogResult.OK)
                        return Result.SUCCESS;

                    return Result.USER_ABORT;
                }

                // A failed exchange does not return here; control falls through to the pen check
                // below.
                Result l_ChangeResult = this.Pritalio.ToolController.ExchangeTool(l_ToolIndex, l_NewToolType);

                if (l_ChangeResult == Result.SUCCESS)
                {
                    Result l_Result;

                    if (l_NewToolType == PritalioToolType.DRILLING)
                        l_Result = this.Pritalio.ToolController.UpdateToolParameters(this.Pritalio.ToolController.CurrentlyLoadedTool);
                    else
                        l_Result = this.Pritalio.ToolController.UpdateToolParameters(this.Pritalio.ToolController.CurrentlyLoadedTool);

                    if (l_Result != Result.SUCCESS)
                        return l_Result;
                }
            }

            // After any exchange, the pen's current type decides the outcome: an allowed type
            // succeeds, and any other type except NONE gives WRONG_TOOL after a warning.
            if (this.Pritalio.Pen != null && this.Pritalio.Pen.CurrentToolType != PritalioToolType.NONE)
            {
                if (l_ToolTypes.Contains(this.Pritalio.Pen.CurrentToolType))
                    return Result.SUCCESS;

                UIHelper.ShowServiceMessageBox(m_Form, 
                    m_Form,
                    String.Format(Properties.Resources.ToolChangeRequestMessageText, l_ToolTypes[0]),
                    Properties.Resources.ToolChangeRequestTitle,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);

                return Result.WRONG_TOOL;
            }

            // Without a pen, or with type NONE, the operator's OK is taken as confirmation that a
            // suitable tool is loaded.
            if (UIHelper.ShowServiceMessageBox(m_Form, 
                m_Form,
                String.Format(Properties.Resources.ToolChangeRequestMessageText, Environment.NewLine, l_ToolTypes.Contains(PritalioToolType.DRILLING) ? PritalioToolType.DRILLING : l_ToolTypes[0]),
                Properties.Resources.ToolChangeRequestTitle,
                MessageBoxButtons.OKCancel,
                MessageBoxIcon.Question) == DialogResult.OK)
                return Result.SUCCESS;

            return Result.USER_ABORT;
        }

        private void loadGlasmasterCameraParameters()
        {
            Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.GLASMASTER);
        }

        /// <summary>
        /// True for every mode except the five drilling and milling modes listed; CIRCLETEST_CHECK,
        /// for example, counts as measuring.
        /// </summary>
        private bool isMeasuringScenario()
        {
            return !(m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST ||
                     m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK ||
                     m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST ||
                     m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID ||
                     m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID);
        }

        private void doEndOfScenarioOperations()
        {
            string l_CalibrationDataPath = String.Empty;

            // Saving happens only when a target file is configured; otherwise LastStoredData and
            // the calibration input file keep their values.
            if (!String.IsNullOrEmpty(m_Configuration.FileToSaveToWhenDone))
            {
                SaveData(m_Configuration.FileToSaveToWhenDone, false);

                l_CalibrationDataPath = m_Configuration.FileToSaveToWhenDone;
                // AddPathInformation receives the path by ref, so the stored value is the path as
                // it returns from that call.
                this.Pritalio.AddPathInformation(ref l_CalibrationDataPath);
                m_Configuration.LastStoredData = l_CalibrationDataPath;

                // The saved file becomes the calibration input only in measuring modes other than
                // CIRCLETEST_CHECK and while m_RoundCount is 0 or 1.
                if (isMeasuringScenario() &&
                    m_Configuration.Mode != ScenarioMode.CIRCLETEST_CHECK &&
                    m_RoundCount < 2)
                    m_CreateCalibrationController.Configuration.InputFileName = l_CalibrationDataPath;
            }

            if (isMeasuringScenario())
            {
                if (this.Pritalio.Host == HostApplication.SERVICE)
                {
                    this.Pritalio.Camera.SearchController.FiducialSearchConfig.SearchROI = new Rect2D(-1d, -1d, -1.1, -1.1);
                    this.Pritalio.Camera.SearchController.LoadFiducialParameterSet();
                }

                // For GMReference calibration, the origin and lower-left coordinates are set as
                // separate copies of the grid's lower-left point.
                if (m_CreateCalibrationController.Configuration.CalibrationMode == CreateCalibrationDataParameters.CalibrationSpecialType.GMReference)
                {
                    m_CreateCalibrationController.Configuration.MeasurementOrigin = new Point2D(m_Configuration.GridConfiguration.LowerLeftPoint);
                    m_CreateCalibrationController.Configuration.LowerLeftPointCoordinates = new Point2D(m_Configuration.GridConfiguration.LowerLeftPoint);
                }

                // Measuring modes return here, leaving the laser, spindle, camera light and axis
                // position unchanged.
                return;
            }

            // A laser head is disabled; otherwise the spindle is switched off, with the second
            // flag false only for the laser offset grid mode.
            if (this.Pritalio.Head.ActiveHead == HeadTypes.LASER)
                this.Pritalio.PritalioLaser.EnableLaser(false, 0);
            else if (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID)
                this.Pritalio.SpindleMotor.SwitchOff(true, false);
            else
                this.Pritalio.SpindleMotor.SwitchOff(true, true);

            Result l_Result = this.Pritalio.CameraLight.ChangeCameraLight(0);

            // UNDEFINED is not treated as a failure, so only other non-success results show the
            // info box.
            if (l_Result != Result.SUCCESS && l_Result != Result.UNDEFINED)
                UIHelper.ShowServiceInfo(m_Form, m_Form, Properties.Resources.LightSourceSwitchOffFailedText);

            // Machines other than S103 also get a forced light change to 0 after the normal
            // change.
            if (this.Pritalio.MachineType != PritalioTypes.S103)
                this.Pritalio.CameraLight.ForceChangeCameraLight(0);

            this.Pritalio.Movement.MoveToPause();
        }
    }
}
