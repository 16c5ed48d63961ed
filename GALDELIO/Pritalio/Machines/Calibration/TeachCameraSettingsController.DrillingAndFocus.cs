/*
 * Marks a reference point at the machine's current XY position and then brings the camera over it.
 * In drilling modes it drills a hole; in DispenserOffset mode it lowers and raises the pen. It
 * then moves the camera to the mark, focuses and searches for the hole centre. Along the way it
 * shares m_CameraSettings, m_Dialog and the m_IsCurrentlyMeasuringOffset flag. Each machine step
 * is followed by SynchronizeMachine and Application.DoEvents, so positions are read only after
 * motion has settled. Dialog handlers cover focus height and value refresh.
 */
using System;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using DeviceError;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.UI;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Common;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// This is the controller class for the CPro part of the "TeachCameraSettings" group.
    /// Its main purpose is to separate the communication with CPro
    /// from the executions of the commands in the client.
    /// It derives from "SetUpStepController" to derive its basic behavior from
    /// "StepController" and to extend the behaviour with set up specific methods like
    /// the "save in..."-methods.
    /// </summary>
    public partial class TeachCameraSettingsController : SetUpStepController
    {
        #region --- Protected Methods -------------------------------------------------------

        /// <summary>
        /// Raised when the user calls the Start Step wizard command.
        /// </summary>
        /// <param name="theParentForm">Parent form of step dialog.</param>
        protected override void startStepCpro(System.Windows.Forms.Form theParentForm)
        {
        }

        #endregion

        #region --- Private Methods ---------------------------------------------------------

        /// <summary>
        /// Runs one measurement: prepare a tool, check the position, mark, move the camera, focus,
        /// then search. A machine or search failure returns that Result; a position outside the
        /// allowed area returns PositionOutOfRange. On success the dialog is refreshed.
        /// </summary>
        private Result executeDrillingAtCurrentPos()
        {
            // Checked again after focusing. If it is no longer true at that point, the method
            // returns Canceled instead of searching for the hole.
            m_IsCurrentlyMeasuringOffset = true;
            Result result;
            if (m_CameraSettings.WorkingMode != TeachCameraSettings.Mode.DispenserOffset)
            {
                // In drilling modes a tool must be present. If the pen does not report DRILLING, a
                // DummyTools of type SpiralDrill1_5 is loaded at index 0. If that still leaves no
                // active tool id, tool 1 is loaded instead.
                if (m_Pritalio.Pen.CurrentToolType != PritalioToolType.DRILLING)
                {
                    m_Pritalio.ToolController.SetCurrentlyLoadedTool(0, new DummyTools(DummyTools.DummyToolTypes.SpiralDrill1_5, m_Pritalio));
                    m_Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false;
                    if (m_Pritalio.ToolController.ActiveToolId < 0)
                    {
                        m_Pritalio.ToolController.SetCurrentlyLoadedTool(1);
                    }
                }
                // The diameter is copied into the settings only when both the tool and its
                // ToolClass exist; otherwise the previous value stays.
                if (m_Pritalio.ToolController.CurrentlyLoadedTool != null && m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass != null)
                {
                    m_CameraSettings.CurrentToolDiameter_mm = m_Pritalio.ToolController.CurrentlyLoadedTool.ToolClass.Diameter;
                }
            }
            // Synchronizes before GetExpectedPosition so the position reflects all queued moves.
            result = m_Pritalio.SynchronizeMachine();
            Application.DoEvents();
            if (result != Result.Success)
            {
                return result;
            }

            // This one point serves as the drilling target, the stored LastDrilledPosition_mm and
            // the base for the camera target.
            Point2D currentPosition = m_Pritalio.Movement.GetExpectedPosition();
            // The range check is skipped on a virtual machine.
            if (!m_Pritalio.IsVirtual)
            {
                // The position is rejected if it lies outside the working area. In drilling modes
                // it is also rejected if it lies outside DrillArea.
                if ((currentPosition != null && !m_Pritalio.Settings2D.WorkingArea_mm.IsInside(currentPosition))
                    || (m_CameraSettings.WorkingMode != TeachCameraSettings.Mode.DispenserOffset && !DrillArea.IsInside(currentPosition)))
                {
                    // The area bounds are converted from millimetres into the user's unit system
                    // for the message.
                    UnitSystemInfo currentUnitSystem = UnitSystem.UserUnits;
                    string unitText = UnitSystem.GetUnitNotation(currentUnitSystem.LengthUnit);
                    UnitSystemInfo unitSystemInfo = new UnitSystemInfo();
                    unitSystemInfo.AngleUnit = AngleUnits.Degrees;
                    unitSystemInfo.LengthUnit = LengthUnits.Millimeter;
                    string fieldSizeText = string.Format(Properties.Resources.MSG_MOVE_TO_DRILL_FIRST_AREA, new object[]
                    {
                        string.Format("", new object[]
                        {
                            unitText,
                            UnitSystem.ConvertToUserValue(DrillArea.XMin, MeasureType.Length, unitSystemInfo),
                            UnitSystem.ConvertToUserValue(DrillArea.YMin, MeasureType.Length, unitSystemInfo),
                            UnitSystem.ConvertToUserValue(DrillArea.XMax, MeasureType.Length, unitSystemInfo),
                            UnitSystem.ConvertToUserValue(DrillArea.YMax, MeasureType.Length, unitSystemInfo)
                        })
                    });
                    // DispenserOffset mode replaces the area message with its own text.
                    if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
                    {
                        fieldSizeText = Properties.Resources.MSG_MOVE_TO_DISPENSE_FIRST;
                    }
                    m_Pritalio.EventsAndMessages.ShowError(m_Dialog, fieldSizeText);
                    return Result.PositionOutOfRange;
                }
            }

            // Clears the overlay so nothing from an earlier search stays on the camera image.
            m_Pritalio.Camera.ClearOverlay();
            Result r;
            // A pen down followed by up leaves a dispensed dot. Up is sent only if down succeeded.
            if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
            {
                r = m_Pritalio.Pen.SetPenState(PenState.Down);
                if (r == Result.Success)
                {
                    r = m_Pritalio.Pen.SetPenState(PenState.Up);
                }
            }
            else
            {
                r = m_Pritalio.Drilling.Drill(currentPosition);
            }
            // If marking fails, Z goes back to 0 and the spindle is switched off before the error
            // is returned.
            if (r != Result.Success)
            {
                m_Pritalio.ZAxis.MoveAbsZ(0d);
                m_Pritalio.SpindleMotor.SwitchOff(true, true);
                return r;
            }

            result = m_Pritalio.SynchronizeMachine();
            Application.DoEvents();
            if (result != Result.Success)
            {
                return result;
            }

            // Camera target example: a mark at (50, 40) with dispenser offset (10, 0) gives (60,
            // 40). A dispenser offset that is null or 100 mm or more from zero is replaced by the
            // default offset. Subtracting a camera offset of (30, 20) then gives (30, 20).
            Point2D cameraPosition = new Point2D(currentPosition);
            if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
            {
                if (m_CameraSettings.DispenserOffset_mm != null && m_CameraSettings.DispenserOffset_mm.DistanceTo(Point2D.Zero) < 100d)
                {
                    cameraPosition = cameraPosition + m_CameraSettings.DispenserOffset_mm;
                }
                else
                {
                    cameraPosition = cameraPosition + m_Pritalio.PritalioSettings.Dispenser.DefaultOffsetXY_mm;
                }
            }
            if (m_CameraSettings.CameraOffset_mm != null)
            {
                cameraPosition = cameraPosition - m_CameraSettings.CameraOffset_mm;
            }

            // Both calls run whatever the other returns. If either fails, the camera move and hole
            // search are skipped, and the method falls through to the final synchronization.
            Result zAxisResult = m_Pritalio.ZAxis.MoveAbsZ(0d);
            Result spindleResult = m_Pritalio.SpindleMotor.SwitchOff(true, true);
            if (zAxisResult == Result.Success && spindleResult == Result.Success)
            {
                m_CameraSettings.LastDrilledPosition_mm = new Point2D(currentPosition.X, currentPosition.Y);
                m_Pritalio.Movement.MoveAbs(cameraPosition);
                // Loads FiducialSearch parameters before focusing, so focus and search run with
                // the same camera setup.
                m_Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.FiducialSearch);
                focusCamera();
                // The step is set to DrillDone before the search, so it stays at DrillDone even if
                // the search fails.
                m_CameraSettings.MeasureOffsetStep = TeachCameraSettings.CurrentMeasureOffsetStep.DrillDone;
                m_Dialog.StatusMessage = "";
                if (!m_IsCurrentlyMeasuringOffset)
                {
                    return Result.Canceled;
                }
                // On a failed search the machine is still synchronized and the view updated, and
                // the flag is cleared before the search result is returned.
                Result searchResult = searchDrillHoleAndCenter();
                if (searchResult != Result.Success)
                {
                    result = m_Pritalio.SynchronizeMachine();
                    Application.DoEvents();
                    if (result != Result.Success)
                    {
                        return result;
                    }
                    updateView();
                    m_IsCurrentlyMeasuringOffset = false;
                    return searchResult;
                }
            }

            // The final synchronization settles the camera move before the dialog is updated.
            result = m_Pritalio.SynchronizeMachine();
            Application.DoEvents();
            if (result != Result.Success)
            {
                return result;
            }
            updateView();
            m_IsCurrentlyMeasuringOffset = false;
            return Result.Success;
        }

        /// <summary>
        /// Focuses the camera at the current drill position.
        /// </summary>
        private void focusCamera()
        {
            // A topography height is used to pre-position the focus only in drilling modes with a
            // dispenser mounted. zPos is applied only when ApplyTopography reports it found a
            // value.
            Point2D globalPosTopographyLine = null;
            CAATransformationBuilder transformation = null;
            double zPos = 0;
            bool found = false;

            if (m_CameraSettings.WorkingMode != TeachCameraSettings.Mode.DispenserOffset && m_Pritalio.Dispenser.IsDispenserMounted)
            {
                transformation = m_Pritalio.Dispenser.GetTopographyForCurrentPosition(HeadTypes.Dispenser, out globalPosTopographyLine);
                if (transformation != null && globalPosTopographyLine != null)
                {
                    zPos = 0;
                    found = Dispenser.ApplyTopography(ref zPos, globalPosTopographyLine, transformation);
                    if (found)
                    {
                        m_Pritalio.Camera.FocusController.MoveToFocusHeight(zPos);
                    }
                }
            }
            // AutoFocus runs in every case, after any topography pre-positioning.
            m_Pritalio.Camera.FocusController.AutoFocus();
        }

        /// <summary>
        /// Pushes the current settings and mode to the dialog. It does nothing when the dialog is
        /// null or already disposed.
        /// </summary>
        private void updateView()
        {
            if (m_Dialog is null) return;
            if (m_Dialog.IsDisposed) return;
            m_Dialog.CameraSettings = m_CameraSettings;
            m_Dialog.SetMode(m_Mode);
        }

        /// <summary>
        /// Synchronizes, waits one second, then stores the current Z as
        /// CameraFocusDistanceToSurface_mm. The value is stored only if isZPositionValid accepts
        /// it. A null machine, settings object or Z axis leaves the setting unchanged.
        /// </summary>
        private void Dialog_SetCurrentHeightAsFocusHeightCalled(object sender, EventArgs e)
        {
            m_Pritalio.SynchronizeMachine();
            Thread.Sleep(1000);
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null || m_Pritalio.ZAxis == null)
            {
                return;
            }
            if (m_Pritalio.ZAxis.isZPositionValid(m_Pritalio.Movement.CurrentPosition_mm.Z, false))
            {
                m_Pritalio.PritalioSettings.CameraFocusDistanceToSurface_mm = m_Pritalio.Movement.CurrentPosition_mm.Z;
            }
        }

        /// <summary>
        /// Moves the position to the measured focus height by coding.
        /// </summary>
        private void Dialog_MoveToFocusHeightCalled(object sender, EventArgs e)
        {
            moveToFocusHeight();
        }

        /// <summary>
        /// Moves the position to the measured focus height by coding.
        /// </summary>
        private void moveToFocusHeight()
        {
            // The dialog status line reports the outcome. On failure the Result name is passed
            // into the formatted message.
            Result result = m_Pritalio.Camera.FocusController.MoveToFocusHeight();
            if (result != Result.Success)
            {
                m_Dialog.StatusMessage = string.Format("cwAW7L4kUbfolC11C+w=", result.ToString());
            }
            else
            {
                m_Dialog.StatusMessage = "XwsbxdQ/Ez5Dd626Rm88ddhCBvLFsfrIqA==";
            }
        }

        /// <summary>
        /// Re-reads the values from the machine into m_CameraSettings, then reassigns them to the
        /// dialog so its display shows them.
        /// </summary>
        private void Dialog_RefreshCalled(object sender, EventArgs e)
        {
            m_CameraSettings.RefreshValues(m_Pritalio);
            m_Dialog.CameraSettings = m_CameraSettings;
        }
        #endregion
    }
}
