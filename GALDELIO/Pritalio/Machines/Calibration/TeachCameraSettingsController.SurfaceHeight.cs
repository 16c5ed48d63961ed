/*
 * Teaches the material surface height and then the camera focus offset for a machine set-up step.
 * teachZFocusOffset first runs teachSurfaceHeightWithToolTip, which prompts the operator until the
 * camera head's drive position lies inside the working area. It then has doZPostionRefinement read
 * the hand-set Z and stores that Z as Material_SurfaceLevel_mm. Once the cover is closed, or at
 * once in simulation, measureFocusHeight autofocuses and stores the distance from that surface
 * level to the focus height. The TeachingSetUps entry in ActiveOperations is shared state, added
 * and removed around the Z work. The internal static methods cast object arguments to concrete
 * settings, dialog, form and controller types and read or set one member each.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.EventArgs;
    using GALDELIO.CPro2DBase.Machines;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
    using GALDELIO.CPro2DBase.Machines.Settings;
    using GALDELIO.Pritalio.Machines.Machine;
    using GALDELIO.Pritalio.Machines.UI;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
    using GALDELIO.CPro2DBase.Machines.Enumerations;
    using GALDELIO.Pritalio.Machines.Properties;

    public partial class TeachCameraSettingsController : SetUpStepController
    {
        /// <summary>
        /// Returns Ok only after a positive Z was stored as the material surface level and the
        /// closing message was shown. A cancelled prompt gives TeachingAbortedByUser. An unreadable
        /// camera position or an unusable working area gives MachineNotReadyForStart. A failed or
        /// non-positive Z from doZPostionRefinement is passed on or turned into MeasurementFailed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public GALDELIO.Core.Client.IContracts.Enumerations.Result teachSurfaceHeightWithToolTip(Action theStartRefinementAction, Action theEndRefinementAction, TeachCameraSettings.TeachCameraMode theTeachMode)
        {
            // Stays false for the first prompt and becomes true after a position outside the
            // working area, so every later prompt carries the error text.
            bool aShowInvalidPositionError = false;
            string aInfoText;
            string aHeaderText;

            this.Pritalio.Head.SetActiveHead(HeadTypes.CameraHead, false);

            // The vacuum is switched on only when a vacuum table is mounted; otherwise the exhaust
            // state is left as it is.
            if (this.Pritalio.PritalioSettings.IsVacuumTableMounted)
            {
                this.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
            }

            // Loops with no iteration limit: only an in-range position, a cancelled prompt or a
            // failed position or working-area check leaves it.
            do
            {
                // The base text is chosen again on each pass, so the error text below wraps it
                // once and does not pile up across repeated failures.
                aInfoText = Resources.TeachCameraSettingsControllerTeachZPritalioInfotext;

                if (theTeachMode == TeachCameraSettings.TeachCameraMode.MaterialSurfaceHeightOnly)
                {
                    aInfoText = Resources.TeachCameraSettingsControllerTeachZPritalio70Infotext;
                }

                if (aShowInvalidPositionError)
                {
                    // The error resource receives two line breaks and the mode-specific base text
                    // as format arguments.
                    aInfoText = string.Format(Properties.Resources.TeachCameraSettingsControllerInvalidPositionError, Environment.NewLine, Environment.NewLine, aInfoText);
                }

                if (theTeachMode == TeachCameraSettings.TeachCameraMode.MaterialSurfaceHeightOnly)
                {
                    aHeaderText = Resources.TeachCameraSettingsControllerTeachZPritalio70Headline;
                }
                else
                {
                    aHeaderText = Resources.TeachCameraSettingsControllerTeachZPritalioHeadline;
                }

                // Blocks until the operator closes the OK/Cancel prompt; anything other than OK
                // ends the teach.
                DialogResult aMessageResult = showMoveMessage(aInfoText, aHeaderText);

                if (aMessageResult != DialogResult.OK)
                {
                    return Result.TeachingAbortedByUser;
                }

                GALDELIO.Core.Utility.Point3D aMachinePosition;
                // The drive position of the camera head is the one tested against the working
                // area.
                GALDELIO.Core.Client.IContracts.Enumerations.Result aRet = this.Pritalio.Head.GetHeadPosition(GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.CameraHead, GALDELIO.CPro2DBase.Machines.Enumerations.CurrentPosition.Drive, out aMachinePosition);

                if (aMachinePosition == null || aRet != GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok)
                {
                    return GALDELIO.Core.Client.IContracts.Enumerations.Result.MachineNotReadyForStart;
                }

                GALDELIO.Core.Utility.Maths.Rect2D aTeachRange = this.Pritalio.PritalioSettings.WorkingArea_mm;

                // A missing working area, or one with any non-positive value, ends the teach
                // instead of looping on a range that can't be checked.
                if (aTeachRange == null || !aTeachRange.AreAllValuesPositive())
                {
                    return GALDELIO.Core.Client.IContracts.Enumerations.Result.MachineNotReadyForStart;
                }

                // Once the position is inside the working area, the loop ends and Z refinement
                // starts.
                if (aTeachRange.IsInside(aMachinePosition))
                {
                    break;
                }

                // Before the next prompt, pending window messages are processed and the thread
                // waits 350 ms.
                DoEvents();
                Sleep(350);
                aShowInvalidPositionError = true;
            }
            while (true);

            double aZPosition;
            Result aResult = doZPostionRefinement(out aZPosition, theStartRefinementAction, theEndRefinementAction);

            if (aResult != Result.Ok)
            {
                return aResult;
            }

            // doZPostionRefinement reports -1 on its failure paths, but it can also return Ok with
            // a zero or negative Z reading; this check rejects both.
            if (aZPosition <= 0)
            {
                return Result.MeasurementFailed;
            }

            // Must be stored before teachZFocusOffset calls measureFocusHeight, which subtracts
            // the focus height from this value.
            this.Pritalio.PritalioSettings.Material.Material_SurfaceLevel_mm = aZPosition;

            // The flag is held only for the relative move and is removed afterwards, even if it
            // was already present when this method started.
            if (!this.Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TeachingSetUps))
            {
                this.Pritalio.ActiveOperations.Add(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TeachingSetUps);
            }

            // After the surface level is stored, the Z axis is moved by -0.25 relative to its
            // current position.
            this.Pritalio.ZAxis.MoveRelZ(-0.25);

            if (this.Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TeachingSetUps))
            {
                this.Pritalio.ActiveOperations.Remove(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TeachingSetUps);
            }

            // The closing message matches the mode: surface-height-only mode has its own end text
            // and headline.
            if (theTeachMode == TeachCameraSettings.TeachCameraMode.MaterialSurfaceHeightOnly)
            {
                MessageBox.Show((IWin32Window)GetApplicationMainForm(this.Pritalio), Properties.Resources.TeachCameraSettingsControllerTeachEndPritalio70Infotext, Properties.Resources.TeachCameraSettingsControllerTeachEndPritalio70Headline, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
            else
            {
                MessageBox.Show((IWin32Window)GetApplicationMainForm(this.Pritalio), Properties.Resources.TeachCameraSettingsControllerTeachEndInfotext, Properties.Resources.TeachCameraSettingsControllerTeachEndHeadline, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }

            return Result.Ok;
        }

        /// <summary>
        /// Chains the surface-height teach, a wait for a closed cover and the focus measurement,
        /// and returns the first non-Ok result of the teach or the measurement. The finally block
        /// removes TeachingSetUps on every path, including exceptions and early returns.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result teachZFocusOffset(Action theStartRefinementAction, Action theEndRefinementAction, TeachCameraSettings.TeachCameraMode theTeachMode)
        {
            CoverState aCoverState = default(CoverState);
            Result aResult;

            try
            {
                Result aZRet = teachSurfaceHeightWithToolTip(theStartRefinementAction, theEndRefinementAction, theTeachMode);

                if (aZRet != Result.Ok)
                {
                    return aZRet;
                }

                // The second argument is passed as false to every cover-state read here.
                aResult = this.Pritalio.Cover.GetCoverState(ref aCoverState, false);

                // Repeats the close-cover message until the cover reads Closed. The loop is
                // skipped in Simulation mode and ends early if a read fails; the method then still
                // goes on to measure.
                while (aResult == Result.Ok && aCoverState != CoverState.Closed && this.Pritalio.ApplicationMode != ApplicationMode.Simulation)
                {
                    MessageBox.Show((IWin32Window)GetApplicationMainForm(this.Pritalio), Properties.Resources.TeachCameraSettingsControllerCloseCoverInfotext, Properties.Resources.TeachCameraSettingsControllerCloseCoverHeadline, MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
                    aResult = this.Pritalio.Cover.GetCoverState(ref aCoverState, false);
                }

                // The active head is switched to VectronHead only after the surface teach, so
                // autofocus runs with that head active.
                this.Pritalio.Head.SetActiveHead(HeadTypes.VectronHead, false);

                Result aZOfRefinementRet = measureFocusHeight();
                return aZOfRefinementRet;
            }
            finally
            {
                if (this.Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TeachingSetUps))
                {
                    this.Pritalio.ActiveOperations.Remove(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TeachingSetUps);
                }
            }
        }

        /// <summary>
        /// Runs the OK/Cancel dialog through Invoke on the main form, so it opens on the UI thread
        /// even when called from another thread. Invoke waits for the delegate to finish, so the
        /// captured result is set before it is returned. DialogResult.None remains only if the
        /// delegate does not assign it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DialogResult showMoveMessage(string theInfoText, string theHeaderText)
        {
            DialogResult aDlgResult = DialogResult.None;

            ((Control)GetApplicationMainForm(this.Pritalio)).Invoke((System.Action)(() =>
            {
                aDlgResult = GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowDialogOn((Control)GetApplicationMainForm(this.Pritalio), theInfoText, theHeaderText, MessageBoxButtons.OKCancel);
            }));

            return aDlgResult;
        }

        /// <summary>
        /// Returns the operator's hand-set Z through the out value. The Z axis reading comes first;
        /// if it can't be read, the Z of the mean head position is used, but only when it is zero
        /// or more. Failure paths set -1. The start action runs before the try block, so an
        /// exception from it skips the end action. Once inside the try block, the end action runs
        /// on every exit. On success TeachingSetUps is left set for the caller to remove.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result doZPostionRefinement(out double theZPositionOfTool_mm, Action theStartRefinementAction, Action theEndRefinementAction)
        {
            GALDELIO.Core.Utility.Point3D aOriginalMachinePosition = null;

            if (theStartRefinementAction != null)
            {
                theStartRefinementAction();
            }

            if (!this.Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TeachingSetUps))
            {
                this.Pritalio.ActiveOperations.Add(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TeachingSetUps);
            }

            try
            {
                // Stays 0 if the read fails, but the comparison below is then skipped.
                double aCurrentZPosition = 0;

                // If the current Z lies below the pen-up height, the axis is first moved up to it.
                // If the position cannot be read, no move is made.
                if (this.Pritalio.ZAxis.ReadMachinePosition(ref aCurrentZPosition) == Result.Ok)
                {
                    if (aCurrentZPosition < this.Pritalio.Pen.PenUpHeight_mm)
                    {
                        this.Pritalio.ZAxis.MoveAbsZ(this.Pritalio.Pen.PenUpHeight_mm);
                    }
                }

                // The cover control is switched off so the operator can reach the head while
                // adjusting Z by hand.
                this.Pritalio.Cover.SwitchCoverControl(false);
                // The operator adjusts Z while this prompt is open; the position is read only
                // after OK.
                DialogResult aDlgResult = showMoveMessage(Properties.Resources.TeachCameraSettingsTeachZOffsetManualInfoText, Properties.Resources.TeachCameraSettingsTeachZOffsetManualHeadlineText);

                // On cancel the flag is removed here, because the caller returns at once and does
                // not remove it.
                if (aDlgResult != DialogResult.OK)
                {
                    if (this.Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TeachingSetUps))
                    {
                        this.Pritalio.ActiveOperations.Remove(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TeachingSetUps);
                    }

                    theZPositionOfTool_mm = -1;
                    return Result.TeachingAbortedByUser;
                }

                // Preset so the out value is defined even if the read below fails.
                theZPositionOfTool_mm = -1;

                // An Ok read is accepted whatever its value; the caller rejects values of zero or
                // below.
                if (this.Pritalio.ZAxis.ReadMachinePosition(ref theZPositionOfTool_mm) == Result.Ok)
                {
                    return Result.Ok;
                }

                // Fallback when the Z axis can't be read; this overload is called without a head
                // type.
                Result aRetGetPos = this.Pritalio.Head.GetHeadPosition(GALDELIO.CPro2DBase.Machines.Enumerations.CurrentPosition.Mean, out aOriginalMachinePosition);

                if (aRetGetPos == Result.Ok && aOriginalMachinePosition != null && aOriginalMachinePosition.Z >= 0)
                {
                    theZPositionOfTool_mm = aOriginalMachinePosition.Z;
                    return Result.Ok;
                }

                // Reached when neither source gave a usable Z.
                theZPositionOfTool_mm = -1;
                return Result.UnrecoverableHardwareProblem;
            }
            finally
            {
                if (theEndRefinementAction != null)
                {
                    theEndRefinementAction();
                }
            }
        }

        /// <summary>
        /// Asks the Z calibration question through the communication controller with OK/Cancel
        /// buttons, passing m_Dialog as both of its first two arguments.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private DialogResult showCalibrateZQuestion()
        {
            return this.Pritalio.CommunicationController.ShowMessage(m_Dialog, m_Dialog, Properties.Resources.CalibrateCameraSettingsQuestionMessageZ, Properties.Resources.CalibrateCameraSetUpStepHeaderZ, System.Windows.Forms.MessageBoxButtons.OKCancel, System.Windows.Forms.MessageBoxIcon.Asterisk);
        }

        /// <summary>
        /// Autofocuses the camera and stores the distance from the taught surface level to the
        /// focus height as the 2.5D material-to-camera offset; only a positive distance is kept.
        /// </summary>
        private Result measureFocusHeight()
        {
            // The Z axis is read only after autofocus succeeds, so the reading is the height at
            // which the camera is in focus.
            Result aResult = this.Pritalio.Camera.FocusController.AutoFocus();

            if (aResult != Result.Ok)
            {
                return aResult;
            }

            double aFocusHeight_mm = 0;
            aResult = this.Pritalio.ZAxis.ReadMachinePosition(ref aFocusHeight_mm);

            if (aResult != Result.Ok)
            {
                return aResult;
            }

            // Example: surface level 20 and focus height 15 give an offset of 5, which is stored.
            // A focus height of 22 gives -2, which returns FocusControlInconsitentValues and
            // leaves the stored offset unchanged.
            double anOffset_mm = this.Pritalio.PritalioSettings.Material.Material_SurfaceLevel_mm - aFocusHeight_mm;

            if (anOffset_mm <= 0)
            {
                return Result.FocusControlInconsitentValues;
            }

            this.Pritalio.PritalioSettings.Material.Offset25DMaterialToCamera_mm = anOffset_mm;
            return Result.Ok;
        }

        /// <summary>
        /// This and the following helpers take plain object arguments and cast them to the needed
        /// type. A wrong type throws InvalidCastException, and a null argument fails on member
        /// access.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object getPritalioSettings(object theController)
        {
            // Returns the PritalioSettings of a PritalioController.
            return ((PritalioController)theController).PritalioSettings;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object getCameraSettings(object theSettings)
        {
            // Treats the argument as MachineSettings and returns its Camera member.
            return ((MachineSettings)theSettings).Camera;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool isUsedOffsetTeachPositionSpecified(object theCameraSettings)
        {
            // Reports whether UsedOffsetTeachPosition_mm is marked as specified; a caller can
            // check this before reading the position with getUsedOffsetTeachPosition.
            return ((Settings_Camera)theCameraSettings).UsedOffsetTeachPosition_mmSpecified;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object getUsedOffsetTeachPosition(object theCameraSettings)
        {
            // Returns the stored used-offset teach position, boxed as object.
            return ((Settings_Camera)theCameraSettings).UsedOffsetTeachPosition_mm;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void copyPointValues(object theSource, object theTarget)
        {
            // The values are copied from the source into the target.
            GALDELIO.Core.Utility.Point2D.DeepCopyValues((GALDELIO.Core.Utility.Point2D)theSource, (GALDELIO.Core.Utility.Point2D)theTarget);
        }

        /// <summary>
        /// Reports whether DefaultTeachingPosition_mm is marked as specified.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static bool isDefaultTeachingPositionSpecified(object theCameraSettings)
        {
            return ((Settings_Camera)theCameraSettings).DefaultTeachingPosition_mmSpecified;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object getDefaultTeachingPosition(object theCameraSettings)
        {
            // Returns the stored default teaching position, boxed as object.
            return ((Settings_Camera)theCameraSettings).DefaultTeachingPosition_mm;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double getPointX(object thePoint)
        {
            // Reads X from an object that must be a Point2D.
            return ((GALDELIO.Core.Utility.Point2D)thePoint).X;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static double getPointY(object thePoint)
        {
            // Reads Y from an object that must be a Point2D.
            return ((GALDELIO.Core.Utility.Point2D)thePoint).Y;
        }

        /// <summary>
        /// Calls RefreshValues on the TeachCameraSettings, passing the controller cast to
        /// PritalioController.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void refreshCameraSettings(object theCameraSettings, object theController)
        {
            ((TeachCameraSettings)theCameraSettings).RefreshValues((PritalioController)theController);
        }

        /// <summary>
        /// Assigns the settings object to the dialog's CameraSettings property.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void setDialogCameraSettings(object theDialog, object theCameraSettings)
        {
            ((TeachCameraSettingsDialog)theDialog).CameraSettings = (TeachCameraSettings)theCameraSettings;
        }

        /// <summary>
        /// Subscribes the handler to the form's FormClosing event; nothing here unsubscribes it, so
        /// each call adds one more subscription.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void addFormClosingHandler(object theForm, object theHandler)
        {
            ((Form)theForm).FormClosing += (FormClosingEventHandler)theHandler;
        }

        /// <summary>
        /// Sets the dialog's IsMeasuringOffset flag to the given value.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void setDialogMeasuringOffset(object theDialog, bool theValue)
        {
            ((TeachCameraSettingsDialog)theDialog).IsMeasuringOffset = theValue;
        }

        /// <summary>
        /// Returns the lens type currently set on the dialog.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static CameraLensType getDialogLensType(object theDialog)
        {
            return ((TeachCameraSettingsDialog)theDialog).CurrentLensType;
        }

        /// <summary>
        /// Writes the lens type into the camera settings.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static void setCameraLensType(object theCameraSettings, CameraLensType theLensType)
        {
            ((Settings_Camera)theCameraSettings).LensType = theLensType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static CameraLensType getCameraLensType(object theCameraSettings)
        {
            // Returns the lens type stored in the camera settings.
            return ((Settings_Camera)theCameraSettings).LensType;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object getCameraController(object theMachine)
        {
            // Returns the Camera member of a Machine2D.
            return ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)theMachine).Camera;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static Result loadCameraParameters(object theCameraController, CameraParameterSetTypes theParameterSetType)
        {
            // Passes the CameraController's own result through unchanged.
            return ((CameraController)theCameraController).LoadCameraParameters(theParameterSetType);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static int getEventId(object theEventArgs)
        {
            // Returns the ID carried by an IdEventArgs.
            return ((GALDELIO.Core.Utility.EventArgs.IdEventArgs)theEventArgs).ID;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        internal static object getMovement(object theMachine)
        {
            // Returns the Movement member of a Machine2D.
            return ((GALDELIO.CPro2DBase.Machines.Controller.Machine2D)theMachine).Movement;
        }
    }
}
