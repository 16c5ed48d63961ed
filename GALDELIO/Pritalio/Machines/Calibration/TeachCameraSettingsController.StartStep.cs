/*
 * Runs the camera set-up steps of a calibration controller. It picks camera-offset or
 * dispenser-offset mode from whether a dispenser is mounted. It then either drills a check hole at
 * the teach position, drills and accepts automatically, or shows the teaching dialog and waits for
 * the user to close it. The offset check and the interactive path position the machine through
 * moveToDefaultDrillPosition, which fills the shared teach position field when empty and may swap
 * it for a correction-grid point the user picks. Only the offset check clears that field, so a
 * point chosen earlier is reused by later set-up runs.
 */
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using DeviceError;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    public partial class TeachCameraSettingsController : SetUpStepController
    {
        #region protected properties

        /// <summary>
        /// The base class uses this form as the step's dialog; it is the same form startStep falls
        /// back to when no parent is given.
        /// </summary>
        protected override Form StepDialog
        {
            get { return m_Dialog; }
        }

        #endregion
        
        #region protected methods

        /// <summary>
        /// The step's own dialog stands in as parent for messages and for showing when none is
        /// passed. With neither, or for any step other than SetUpCamera and CheckCameraOffset,
        /// nothing happens.
        /// </summary>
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

            if ((StepOfController != SetUpSteps.SetUpCamera) && (StepOfController != SetUpSteps.CheckCameraOffset))
            {
                return;
            }

            // Illumination is forced off when the machine has no enabled illumination option. The
            // machine is then synchronized so the new state reaches the hardware before drilling.
            if ((Pritalio.Camera.Illumination != State.TripleState.Off) &&
                (Pritalio.IlluminationOption != State.OptionState.Enabled))
            {
                Pritalio.Camera.Illumination = State.TripleState.Off;
                Pritalio.SynchronizeMachine();
            }

            // A mounted dispenser switches the step to dispenser-offset mode, which needs the
            // dispenser head to be active; otherwise an internal error is shown and the step stops
            // with the working mode left as it was.
            if ((Pritalio.Dispenser != null) && Pritalio.Dispenser.IsDispenserMounted)
            {
                if (Pritalio.Head.ActiveHead != GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Dispenser)
                {
                    Pritalio.EventsAndMessages.ShowError(theParentForm, "Internal Error occurred. " + this);
                    return;
                }

                m_CameraSettings.WorkingMode = TeachCameraSettings.Mode.DispenserOffset;

                if (Pritalio.PritalioSettings.Dispenser != null)
                {
                    // The dispenser's current offset is preferred. Its default offset is used only
                    // when there is no current one. The offset is cloned so that later edits to the
                    // taught offset leave the dispenser settings unchanged.
                    if ((Pritalio.PritalioSettings.Dispenser != null) &&
                        (Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm != null))
                    {
                        m_CameraSettings.DispenserOffset_mm = new Point2D(Pritalio.PritalioSettings.Dispenser.CurrentOffsetXY_mm);
                    }
                    else
                    {
                        m_CameraSettings.DispenserOffset_mm = new Point2D(Pritalio.PritalioSettings.Dispenser.DefaultOffsetXY_mm);
                    }
                }
            }
            else
            {
                // With no dispenser object, or one that is not mounted, the camera offset is
                // taught.
                m_CameraSettings.WorkingMode = TeachCameraSettings.Mode.CameraOffset;
            }

            if (StepOfController == SetUpSteps.CheckCameraOffset)
            {
                if (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
                {
                    Pritalio.EventsAndMessages.ShowError(theParentForm, "This setup step is not supported for the dispenser.");
                    return;
                }

                // Clearing the teach position makes moveToDefaultDrillPosition start again from
                // TeachingPosition_mm instead of a point kept from an earlier run.
                m_TeachPositionToUse_mm = null;

                // Move and drilling failures are shown as errors, and the sequence still goes on
                // to synchronize, drill and report the step as done.
                Result lResult = moveToDefaultDrillPosition();
                if (lResult != Result.ok)
                {
                    Pritalio.EventsAndMessages.ShowError(theParentForm, "Could not move to default position. Result: " + lResult.ToString());
                }

                Pritalio.SynchronizeMachine();

                Result lDrillResult = executeDrillingAtCurrentPos();
                if (lDrillResult != Result.ok)
                {
                    Pritalio.EventsAndMessages.ShowError(theParentForm, "Error during Setup. Result: " + lDrillResult.ToString());
                }

                m_LastExecutionResult = ExecutionResult.Succeeded;
                fireStepDone();
                return;
            }

            // In automatic mode there is nothing to teach interactively. The step drills in place
            // and accepts the position on success. On failure it clears the measured offset and
            // the drill position so no stale values are kept; each run starts from the machine's
            // offset, as the first does (RefreshValues), which the camera is moved by and the
            // accepted offset is written into.
            if (m_CameraSettings.IsAutomaticMode)
            {
                m_CameraSettings.CameraOffset_mm = Pritalio.PritalioSettings.Camera.Offset_mm;
                Result lResult = executeDrillingAtCurrentPos();
                if (lResult == Result.ok)
                {
                    acceptCurrentPosition();
                    return;
                }

                m_CameraSettings.CameraOffset_mm = null;
                m_CameraSettings.LastDrilledPosition_mm = null;
                return;
            }

            // The dialog is shown on the parent form's thread; Invoke blocks until Show has run
            // there.
            if (theParentForm.InvokeRequired)
            {
                theParentForm.Invoke(new Action<Form>(Show), new object[] { theParentForm });
            }
            else
            {
                Show(theParentForm);
            }

            // A color camera with a standard or undefined lens on the H103, S43, S63 or S103 is
            // switched to the microscope lens, and an undefined lens on the E44 or E34 becomes
            // standard. Either change is written to the camera settings as well as to the dialog.
            // Example: an S63 with a color camera and an Undefined lens ends with Microscope in
            // both.
            CameraLensType lLensType = Pritalio.PritalioSettings.Camera.LensType;
            if (((lLensType == CameraLensType.Standard) || (lLensType == CameraLensType.Undefined)) &&
                (Pritalio.PritalioSettings.Camera.Type == CameraType.Color) &&
                ((Pritalio.MachineType == PritalioTypes.H103) || (Pritalio.MachineType == PritalioTypes.S43) ||
                 (Pritalio.MachineType == PritalioTypes.S63) || (Pritalio.MachineType == PritalioTypes.S103)))
            {
                lLensType = CameraLensType.Microscope;
                Pritalio.PritalioSettings.Camera.LensType = CameraLensType.Microscope;
            }
            else if ((lLensType == CameraLensType.Undefined) &&
                     ((Pritalio.MachineType == PritalioTypes.E44) || (Pritalio.MachineType == PritalioTypes.E34)))
            {
                lLensType = CameraLensType.Standard;
                Pritalio.PritalioSettings.Camera.LensType = CameraLensType.Standard;
            }

            m_Dialog.CurrentLensType = lLensType;

            // Only a present camera in camera-offset mode waits for the user; in dispenser-offset
            // mode or without a camera the step moves on at once.
            if ((Pritalio.PritalioSettings.Camera.HasCamera == State.TripleState.True) && (m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.CameraOffset))
            {
                Pritalio.Camera.FocusController.fireAllowUserMovements(true);

                // Polls the dialog result on its UI thread until the user closes the dialog.
                // StartStep runs the step on that thread, so the wait lets the dialog's messages
                // through (Accept position ends it) and reads the result there, also once the
                // closed dialog is disposed.
                DialogResult lDialogResult = DialogResult.None;
                while (lDialogResult == DialogResult.None)
                {
                    GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(m_Dialog, () => lDialogResult = m_Dialog.DialogResult);
                    Application.DoEvents();
                    // The 10 ms sleep keeps the loop from spinning at full load between message
                    // pumps.
                    System.Threading.Thread.Sleep(10);
                }
            }

            // The machine then goes to the teach position, which may first open the
            // position-reference picker.
            moveToDefaultDrillPosition();
        }
        
        /// <summary>
        /// Settings are reloaded from the machine before the view is redrawn from them, so the
        /// dialog does not show values from an earlier run.
        /// </summary>
        protected override void executePreShowSteps()
        {
            m_CameraSettings.RefreshValues(Pritalio);
            updateView();
        }

        #endregion

        #region public methods

        /// <summary>
        /// MaterialSurfaceHeightOnly teaches only the surface height with the tool tip; every other
        /// mode teaches the Z focus offset. Both get the refinement start and end actions as
        /// passed.
        /// </summary>
        public Result TeachZOffset25D(Action theStartRefinementAction, Action theEndRefinementAction, TeachCameraSettings.TeachCameraMode theTeachMode)
        {
            if (theTeachMode == TeachCameraSettings.TeachCameraMode.MaterialSurfaceHeightOnly)
            {
                return teachSurfaceHeightWithToolTip(theStartRefinementAction, theEndRefinementAction, theTeachMode);
            }
            else
            {
                return teachZFocusOffset(theStartRefinementAction, theEndRefinementAction, theTeachMode);
            }
        }
        #endregion
        #region private methods

        /// <summary>
        /// Returns the first non-ok result of the Z move or the XY move, else the result of the
        /// final synchronization.
        /// </summary>
        private Result moveToDefaultDrillPosition()
        {
            Result lResult = Result.ok;

            // The field is filled from TeachingPosition_mm only when empty, so a grid point picked
            // earlier is kept.
            if (m_TeachPositionToUse_mm == null)
            {
                m_TeachPositionToUse_mm = TeachingPosition_mm;
            }

            // Passed by ref so a grid point the user picks replaces the field itself; the next
            // call then finds that point on the grid and does not ask again.
            adaptPositionToGMReference(ref m_TeachPositionToUse_mm);

            // Z goes to 0 before the XY move, and a failed Z move returns before any XY travel.
            lResult = Pritalio.ZAxis.MoveAbsZ(0d);
            if (lResult != Result.ok)
            {
                return lResult;
            }

            lResult = Pritalio.Movement.MoveAbs(m_TeachPositionToUse_mm);
            if (lResult != Result.ok)
            {
                return lResult;
            }

            // The dialog's "Position Reference" step is marked done only in interactive mode, when
            // a dialog exists and the user has not chosen a manual reference.
            if (!m_CameraSettings.IsAutomaticMode && (m_Dialog != null) && (!m_Dialog.ManualPosReferenceSelected))
            {
                m_Dialog.StepCompleted("Position Reference");
            }

            return Pritalio.SynchronizeMachine();
        }

        /// <summary>
        /// Leaves the position unchanged unless a GM reference calibration file is set, a
        /// correction grid exists and the movement is a Movement2DMachines. A grid point within
        /// 0.001 of the target counts as a match and needs no choice; otherwise the user picks a
        /// grid point from a list.
        /// </summary>
        private void adaptPositionToGMReference(ref Point2D theTestPostionToMoveTo)
        {
            if (string.IsNullOrEmpty(Pritalio.PritalioSettings.Calibration.GMReferenceCalibFilePath))
            {
                return;
            }

            if (Pritalio.Movement.ComputeCorrectionGrid() == null)
            {
                return;
            }

            if (!(Pritalio.Movement is Movement2DMachines))
            {
                return;
            }

            List<Point2D> lFiducials = Pritalio.Movement.ComputeCorrectionGrid();

            // The grid is computed again here; an empty or null result is reported and the target
            // stays unchanged.
            if ((lFiducials == null) || (lFiducials.Count < 1))
            {
                Pritalio.EventsAndMessages.ShowInfo(Pritalio.MainApplicationForm, "No correction grid positions are available.");
                return;
            }

            bool lPositionFound = false;
            Dictionary<String, Point2D> lPositions = new Dictionary<string, Point2D>();
            foreach (Point2D lCoord in lFiducials)
            {
                // Null grid entries are skipped, so they never match and cannot be picked.
                if (lCoord == null)
                {
                    continue;
                }

                if (lCoord.DistanceTo(theTestPostionToMoveTo) < 0.001)
                {
                    lPositionFound = true;
                }

                // Points are listed by their text form, which is also the key the picked string is
                // looked up by.
                lPositions.Add(lCoord.ToString(), lCoord);
            }

            // Loops until the user picks a listed point or cancels. Cancelling keeps the target,
            // so the next call asks again. Example: target (10, 10) with grid points (0, 0) and
            // (50, 0) opens the picker, and picking the entry for (50, 0) moves the target there.
            while (!lPositionFound)
            {
                // Let the user pick the manual position reference
                PickFromStringsDialog lDialog = new PickFromStringsDialog("Position Reference", "Select the position reference:", lPositions.Keys.ToArray());
                if (lDialog.ShowDialog(Pritalio.MainApplicationForm) != DialogResult.OK)
                {
                    lPositionFound = true;
                    Pritalio.EventsAndMessages.ShowInfo(Pritalio.MainApplicationForm, "The default position is used.");
                    continue;
                }

                String lPosition = lDialog.SelectedString;
                // A string that is not among the keys reopens the picker.
                if (!lPositions.ContainsKey(lPosition))
                {
                    continue;
                }

                Point2D NewPosition = lPositions[lPosition];
                theTestPostionToMoveTo = NewPosition;
                lPositionFound = true;
            }
        }

	    #endregion
    }
}
