/*
 * Brings the machine into a ready state before a point measurement or calibration scenario runs,
 * and reports whether the run may start. The work is done in one fixed order: fresh measurement
 * data is prepared, the machine is referenced, and for measuring scenarios the Z axis is set to a
 * focus height. Circle alignment is then run if the mode asks for it, and for processing scenarios
 * the spindle or laser and the exhaust are started. The configuration and the alignment
 * transformation are instance state shared with the other parts of the controller. Any step that
 * fails returns its error code at once, so later steps never run after a failure.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


using GALDELIO.Core;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.CAAManager;

using GALDELIO.Core.UI.Common;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Controller class for calibration scenario: PointMeasurementScenario
    /// </summary>
    public partial class PointMeasurementScenarioController : SetUpStepController
    {
        /// <summary>
        /// Creates the scenario configuration and a calibration data controller that gets both the
        /// machine and this controller, so both work on the same machine instance.
        /// </summary>
        public PointMeasurementScenarioController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
            m_Configuration = new PointMeasurementScenario();
            m_CreateCalibrationController = new CreateCalibrationDataController(thePritalio, this);
        }

        #region private methods

        /// <summary>
        /// Operations that have to be done before a scenario is executed.
        /// </summary>
        /// <returns>the result of the operation(s)</returns>
        private GALDELIO.Core.Client.IContracts.Enumerations.Result doOperationsPreScenarioRun()
        {
            // Starts as success and is only overwritten by the spindle or laser start-up result
            // further down.
            GALDELIO.Core.Client.IContracts.Enumerations.Result retVal = GALDELIO.Core.Client.IContracts.Enumerations.Result.E_SUCCESS;
            bool alignmentRequired = false;

            updateButtonAvailability();

            // In grid mode the list of points is rebuilt from the grid definition; otherwise the
            // existing points are kept.
            if (m_Configuration.ModeOfMovement == MovementMode.USE_GRID_DEFINITION)
            {
                CreateScenarioFromGrid();
            }
            else
            {
                foreach (SinglePointToMeasure spoint in m_Configuration.PointsToMeasure)
                {
                    // Each point gets a new empty list, so values measured in an earlier run do
                    // not carry over into this one.
                    spoint.MeasuredValues = new List<Point2D>();
                }
            }

            // The status values and file name are set up, the mode is switched to manual, and
            // referencing is done before any axis is moved below.
            initStatusValues();
            initFileName();
            Pritalio.ProcessingMode = GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode.Manual;
            doReferencing();

            // Focus height is only set for measuring scenarios on machines that have a Z axis and
            // are neither PW104 nor VIRTUALPROTOWELD.
            if ((Pritalio.ZAxis != null) &&
                isMeasuringScenario() &&
                (Pritalio.MachineType != PritalioTypes.PW104) &&
                (Pritalio.MachineType != PritalioTypes.VIRTUALPROTOWELD))
            {
                // A depth of 0.001 mm or more counts as set explicitly and is used directly; zero
                // or a negative value falls through to the camera-mode handling.
                if (m_Configuration.ZDepth_mm >= 0.001)
                {
                    Pritalio.ZAxis.MoveAbsZ(m_Configuration.ZDepth_mm);
                }
                else if ((m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK) ||
                         (m_Configuration.Mode == ScenarioMode.STENCIL_BOARD_MEASUREMENT) ||
                         (m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID))
                {
                    // A focus distance of 0.001 mm or less counts as unknown, so it is measured
                    // first; this needs at least one point in the list.
                    if (Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm <= 0.001)
                    {
                        if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK)
                        {
                            Point2D manStartingPoint = m_Configuration.PointsToMeasure[0].PointToMeasure_mm;
                            if (Pritalio.Camera.FocusController.MeasureCurrentFocusDistanceToSurface_mm(manStartingPoint) == Result.E_IP_NO_FOCUS)
                            {
                                return Result.E_IP_NO_FOCUS;
                            }
                        }
                        else
                        {
                            // The rectangle starts at the first point, so the min and max updates
                            // below start from a real coordinate and not from zero.
                            Rect2D tRect2D = new Rect2D(
                                m_Configuration.PointsToMeasure[0].PointToMeasure_mm.X,
                                m_Configuration.PointsToMeasure[0].PointToMeasure_mm.X,
                                m_Configuration.PointsToMeasure[0].PointToMeasure_mm.Y,
                                m_Configuration.PointsToMeasure[0].PointToMeasure_mm.Y);

                            foreach (SinglePointToMeasure point in m_Configuration.PointsToMeasure)
                            {
                                // For example, points (10,20), (50,5) and (30,40) give XMin 10,
                                // XMax 50, YMin 5 and YMax 40.
                                tRect2D.XMin = Math.Min(tRect2D.XMin, point.PointToMeasure_mm.X);
                                tRect2D.YMin = Math.Min(tRect2D.YMin, point.PointToMeasure_mm.Y);
                                tRect2D.XMax = Math.Max(tRect2D.XMax, point.PointToMeasure_mm.X);
                                tRect2D.YMax = Math.Max(tRect2D.YMax, point.PointToMeasure_mm.Y);
                            }

                            // Focus is sampled at the four corners of the bounding box and at its
                            // center, so the measured distance covers the whole area of the
                            // points.
                            List<Point2D> mp = new List<Point2D>();
                            mp.Add(new Point2D(tRect2D.XMin, tRect2D.YMin));
                            mp.Add(new Point2D(tRect2D.XMax, tRect2D.YMin));
                            mp.Add(new Point2D(tRect2D.XMax, tRect2D.YMax));
                            mp.Add(new Point2D(tRect2D.XMin, tRect2D.YMax));
                            mp.Add(new Point2D(tRect2D.Center.X, tRect2D.Center.Y));

                            if (Pritalio.Camera.FocusController.MeasureCurrentFocusDistanceToSurface_mm(mp, null) == Result.E_IP_NO_FOCUS)
                            {
                                return Result.E_IP_NO_FOCUS;
                            }
                        }
                    }

                    // This starts as wrong position, so autofocus runs both when no focus distance
                    // is known and when the Z move reports a wrong position.
                    GALDELIO.Core.Client.IContracts.Enumerations.Result resPositionNotValid = Result.E_WRONG_POSITION;
                    if (Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm > 0.001)
                    {
                        // For example, a surface height of 30 mm and a focus distance of 12 mm
                        // move Z to 18 mm.
                        double surfaceHeight = Pritalio.PritalioSettings.SurfaceHeight_mm - Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm;
                        resPositionNotValid = Pritalio.ZAxis.MoveAbsZ(surfaceHeight);
                    }
                    if (resPositionNotValid == Result.E_WRONG_POSITION)
                    {
                        Pritalio.Camera.FocusController.AutoFocus();
                    }
                }
                else
                {
                    // Reached when no Z depth is set and the mode is not one of the three camera
                    // modes, so no focus height can be worked out.
                    UIHelper.ShowServiceInfo(m_Form, m_Form, Properties.Resources.NO_BOARD_OUTLINE_MESSAGE);
                    return Result.E_MACHINE_CONFIGURATION_INCONSISTENT;
                }
            }

            // Milling circles with alignment on always aligns again. A circle check only aligns if
            // no transformation is stored yet, so repeated checks reuse it. Every other mode drops
            // it.
            if ((m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST) && m_Configuration.UseAlignmentForCircleTest)
            {
                alignmentRequired = true;
            }
            else if ((m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK) && m_Configuration.UseAlignmentForCircleTest)
            {
                if (m_TransformationForAlignment == null)
                {
                    alignmentRequired = true;
                }
            }
            else
            {
                m_TransformationForAlignment = null;
            }

            // On E33 alignment is always switched off, whatever the mode says.
            if (Pritalio.MachineType == PritalioTypes.E33)
            {
                alignmentRequired = false;
                m_TransformationForAlignment = null;
            }

            if (alignmentRequired && Pritalio.PritalioSettings.IsVacuumTableMounted)
            {
                Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.ON);
            }

            // The flag and the transformation are cleared before each attempt. Abort returns the
            // alignment error, Ignore leaves the loop without a transformation, and any other
            // answer, such as Retry, tries again.
            while (alignmentRequired)
            {
                alignmentRequired = false;
                m_TransformationForAlignment = null;
                GALDELIO.Core.Client.IContracts.Enumerations.Result alignResult = alignCirclesToHoles();
                if (alignResult != Result.E_SUCCESS)
                {
                    string sCaption = Properties.Resources.OUTPUT_HINT_EJECT_TOOLBOX_TITLE;
                    string sText = Properties.Resources.ERR_CANT_START_TOOLBOX_PROCESSING;
                    DialogResult dr = UIHelper.ShowServiceMessageBox(m_Form, m_Form, sText, sCaption, MessageBoxButtons.AbortRetryIgnore, MessageBoxIcon.Error);
                    switch (dr)
                    {
                        case DialogResult.Abort:
                            return alignResult;
                        case DialogResult.Ignore:
                            break;
                        default:
                            alignmentRequired = true;
                            break;
                    }
                }
            }

            // Measuring scenarios end here, so they never start the spindle, the laser or the
            // exhaust.
            if (isMeasuringScenario())
            {
                return Result.E_SUCCESS;
            }

            if ((Pritalio.Head.ActiveHead == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.LASER) &&
                (m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST))
            {
                DialogResult drConfirm = UIHelper.ShowServiceMessageBox(m_Form, m_Form, Properties.Resources.SCANNER_IRRELEVANT, Properties.Resources.SCANNER_IRRELEVANT_TITLE, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (drConfirm != DialogResult.OK)
                {
                    return Result.E_USER_CANCELED;
                }
            }

            // If the spindle is already expected to turn at 10000 rpm or more, the rest of the
            // start-up is skipped, including the exhaust.
            if (Pritalio.SpindleMotor.ExpectedMotorRotation >= 10000.0)
            {
                return Result.E_SUCCESS;
            }

            try
            {
                // If the head is outside the working area, Z is first moved to 0 and then XY to
                // the center of the area. Any exception from these moves is dropped and start-up
                // goes on.
                if (!Pritalio.PritalioSettings.WorkingArea_mm.IsInside(Pritalio.Movement.CurrentPosition_mm))
                {
                    Pritalio.ZAxis.MoveAbsZ(0.0);
                    Pritalio.Movement.MoveAbs(Pritalio.PritalioSettings.WorkingArea_mm.Center);
                }
            }
            catch (Exception)
            {
            }

            // In the drilling modes a tool-specific speed above zero wins; otherwise the default
            // drill speed is used.
            if ((m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK) ||
                (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST) ||
                (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID) ||
                (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID))
            {
                if (Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0L)
                {
                    retVal = Pritalio.SpindleMotor.SetRotation(Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
                }
                else
                {
                    retVal = Pritalio.SpindleMotor.SetRotation(Pritalio.PritalioSettings.DefaultMotorRotationDrill_rpm);
                }
            }
            else if (Pritalio.Head.ActiveHead == GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.LASER)
            {
                // A laser head with no laser object gives an error that is returned below, before
                // the exhaust is started.
                if (Pritalio.PritalioLaser == null)
                {
                    retVal = Result.E_NO_SCANNER_ENVIRONMENT;
                }
                else
                {
                    // The second Z axis is only moved to camera focus height if it can move and is
                    // a full axis.
                    if (Pritalio.ZAxis1.IsMoveableAxis && Pritalio.ZAxis1.IsFullAxis)
                    {
                        Pritalio.ZAxis1.MoveAbsZ(Pritalio.PritalioSettings.CameraFocusHeight_mm);
                    }
                    // The circuit power is only switched on when its status is not OK.
                    if (Pritalio.PritalioLaser.GetLaserCircuitPowerStatus(true) != Result.OK)
                    {
                        Pritalio.PritalioLaser.SetLaserCircuitPowerStatus(true);
                    }
                    Pritalio.StatusLight.CurrentLEDStatus = GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling.LEDStatus.OpticalControlRequest;
                    retVal = Pritalio.PritalioLaser.EnableLaser(true, 0);
                }
            }
            else
            {
                // Milling uses the same priority: a tool-specific speed above zero first,
                // otherwise the default mill speed.
                if (Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0L)
                {
                    retVal = Pritalio.SpindleMotor.SetRotation(Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
                }
                else
                {
                    retVal = Pritalio.SpindleMotor.SetRotation(Pritalio.PritalioSettings.DefaultMotorRotationMill_rpm);
                }
            }

            // Any failure from the spindle or the laser stops the start-up before the exhaust is
            // switched on.
            if (retVal != Result.E_SUCCESS)
                return retVal;

            Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.ON);

            // Only the result of this call is checked. Undefined is accepted as well as success,
            // and any other result informs the user and returns an exhaust error.
            GALDELIO.Core.Client.IContracts.Enumerations.Result switchResult = Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.ON);
            if ((switchResult != Result.E_SUCCESS) && (switchResult != Result.E_UNDEFINED))
            {
                UIHelper.ShowServiceInfo(m_Form, m_Form, Properties.Resources.EXHAUST_NOT_RUNNING_START_WITHOUT_MONITORING);
                return Result.E_EXHAUST_ERROR;
            }

            // Every machine type except S103 also gets the vacuum cleaner switched on.
            if (this.Pritalio.MachineType != PritalioTypes.S103)
            {
                Pritalio.VacuumCleaner.SwitchOn();
            }

            return Result.E_SUCCESS;
        }
        #endregion private methods
    }
}
