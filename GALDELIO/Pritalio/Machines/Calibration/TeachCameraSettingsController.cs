using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Implements the TeachCameraSettings Controller.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class TeachCameraSettingsController : SetUpStepController
    {
        #region constances

        internal const double Dispense_Area_mm = 5d;
        #endregion

        #region fields

        private SetUpSteps m_SetUpStep;

        private Point2D m_TeachPositionToUse_mm;
        private TeachCameraSettingsDialog m_Dialog;
        private TeachCameraSettings m_CameraSettings;
        private EventHandler<ManualCenteringNeededEventArgs> m_ManualCenteringDelegate;

        private bool m_IsCurrentlyMeasuringOffset;

        private Point2D m_DistanceAngleCheckPoints_mm;

        #endregion

        #region properties

        /// <summary>
        /// This represents the Step which is controled by this controller.
        /// </summary>
        public override SetUpSteps StepOfController { get { return this.m_SetUpStep; } }


        /// <summary>
        /// Gets the teachingposition in mm
        /// </summary>
        public Point2D TeachingPosition_mm
        {
            get
            {
                Point2D teachpostion = new Point2D();

                // A stored teaching position wins over the default one, and (30, 30) is used only
                // when neither is set.
                if (this.Pritalio.PritalioSettings.Camera.UsedOffsetTeachPosition_mmSpecified)
                {
                    // The stored position is copied into a new point, so callers can change the
                    // result without touching the settings.
                    this.Pritalio.PritalioSettings.Camera.UsedOffsetTeachPosition_mm.CopyTo(teachpostion);
                }
                else if (this.Pritalio.PritalioSettings.Camera.DefaultTeachingPosition_mmSpecified)
                {
                    this.Pritalio.PritalioSettings.Camera.DefaultTeachingPosition_mm.CopyTo(teachpostion);
                }
                else
                {
                    teachpostion = new Point2D(30, 30);
                }

                return teachpostion;
            }
        }

        /// <summary>
        /// gets or sets the allowed area for drilling
        /// </summary>
        public Rect2D DrillArea
        {
            get
            {
                var point = this.TeachingPosition_mm;
                // A square of 1 mm on each side of the teaching position: with (30, 30) it spans
                // 29 to 31 in X and Y.
                return new Rect2D(point.X - 1d, point.X + 1d, point.Y - 1d, point.Y + 1d);
            }
            // Assigned values are discarded; the area always follows the teaching position.
            set
            {
            }
        }

        /// <summary>
        /// gets or sets the camera settings
        /// </summary>
        public TeachCameraSettings Parameters
        {
            get
            {
                return this.m_CameraSettings;
            }
            set
            {
                this.m_CameraSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets a delegate used for offering a manual adjustment option for the teaching
        /// </summary>
        public EventHandler<ManualCenteringNeededEventArgs> ManualCenteringDelegate
        {
            get
            {
                return this.m_ManualCenteringDelegate;
            }
            set
            {
                this.m_ManualCenteringDelegate = value;
            }
        }
        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="TeachCameraSettingsController"/> class.
        /// </summary>
        /// <param name="thePritalio">
        ///  The pritalio.
        /// </param>
        public TeachCameraSettingsController(PritalioController thePritalio)
            : this(thePritalio, SetUpSteps.SetUpCamera)
        {
        }

        /// <summary>
        /// The controller of the given step (SetUpCamera or CheckCameraOffset): the dialog and the
        /// settings are created once and reused across runs, so every dialog event gets exactly one
        /// handler.
        /// </summary>
        public TeachCameraSettingsController(PritalioController thePritalio, SetUpSteps theStep)
            : base(thePritalio)
        {
            this.m_SetUpStep = theStep;
            this.m_IsCurrentlyMeasuringOffset = false;
            // the two angle check holes lie 2.5 mm apart in X (the distance executeMeasureAngle expects)
            this.m_DistanceAngleCheckPoints_mm = new Point2D(2.5, 0);
            this.m_CameraSettings = new TeachCameraSettings();
            this.m_CameraSettings.RefreshValues(thePritalio);
            this.m_Dialog = new TeachCameraSettingsDialog();
            this.m_Dialog.CameraSettings = this.m_CameraSettings;
            this.m_Dialog.RefreshCalled += this.Dialog_RefreshCalled;
            this.m_Dialog.OperationCalled += this.Dialog_OperationCalled;
            this.m_Dialog.MoveToFocusHeightCalled += this.Dialog_MoveToFocusHeightCalled;
            this.m_Dialog.SetCurrentHeightAsFocusHeightCalled += this.Dialog_SetCurrentHeightAsFocusHeightCalled;
            this.m_Dialog.FormClosing += this.Dialog_FormClosing;
            this.m_Dialog.CallingStart += this.Dialog_CallingStart;
            this.m_Dialog.CallingStop += this.Dialog_CallingStop;
            this.m_Dialog.CallingMoveToAutoFocus += this.Dialog_CallingMoveToAutoFocus;
            this.m_Dialog.CallingCalibrateCamera += this.Dialog_CallingCalibrateCamera;
            this.m_Dialog.SelectedLensTypeChanged += this.m_Dialog_SelectedLensTypeChanged;
            this.m_Dialog.IsMeasuringOffset = this.m_IsCurrentlyMeasuringOffset;
        }

        #region methods

        private void m_Dialog_SelectedLensTypeChanged(object sender, EventArgs e)
        {
            this.Pritalio.PritalioSettings.Camera.LensType = this.m_Dialog.CurrentLensType;

            // A fixed lens always switches the camera to the Bright parameter set.
            if (this.Pritalio.PritalioSettings.Camera.LensType == CameraLensType.Fixed)
            {
                this.Pritalio.Camera.LoadCameraParameters(CameraParameterSetTypes.Bright);
            }
        }

        /// <summary>
        /// The dialog_ operation called.
        /// 0  move to default drill position
        /// 1  drill at the current position
        /// 2  search, drill, cross
        /// 3  accept the current position
        /// 4  drill the holes for the angle check
        /// 5  measure angle
        /// </summary>
        /// <param name="sender">
        /// The sender.
        /// </param>
        /// <param name="e">
        /// The e.
        /// </param>
        private void Dialog_OperationCalled(object sender, IdEventArgs e)
        {
            switch (e.ID)
            {
                case 0: // move to default position
                    moveToDefaultDrillPosition();
                    break;

                case 1: // drill current position
                    var pos = this.Pritalio.Movement.GetExpectedPosition();
                    // Outside the working area the machine first returns to the default drill
                    // position.
                    if (pos != null && !this.Pritalio.Settings2D.WorkingArea_mm.IsInside(pos))
                    {
                        moveToDefaultDrillPosition();
                    }
                    else if (this.m_CameraSettings.WorkingMode != TeachCameraSettings.Mode.DispenserOffset && !this.DrillArea.IsInside(pos))
                    {
                        moveToDefaultDrillPosition();
                    }

                    executeDrillingAtCurrentPos();
                    break;

                case 2: // search for the target and drill its center
                    searchDrillHoleAndCenter();
                    break;

                case 3: // accept the position as the currently used position
                    acceptCurrentPosition();
                    break;

                case 4: // drill two holes at the top and refered offsets
                    {
                        var result = executeDrillingForAngleCheck();
                        if (result != Result.OK)
                        {
                            MessageBox.Show(
                                this.Pritalio.MainApplicationForm,
                                Properties.Resources.Msg_AngleCheckDrillingFailed + Environment.NewLine + result,
                                Properties.Resources.Title_AngleCheckDrillingFailed,
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Warning);
                        }
                    }

                    break;

                case 5: // measure angle
                    executeMeasureAngle();
                    break;

                default:
                    // Any id outside 0 to 5 is reported as an exceeded drill area.
                    MessageBox.Show(
                        this.Pritalio.MainApplicationForm,
                        Properties.Resources.MsgDrillAreaExcided,
                        Properties.Resources.MsgDrillAreaExcided_title,
                        MessageBoxButtons.OK,
                        MessageBoxIcon.Hand);
                    break;
            }
        }

        /// <summary>
        /// This method measure the angle of the drilling
        /// </summary>
        private void executeMeasureAngle()
        {
            // because of loop control -> works not properly with while
            var func = new Func<DialogResult>(() => MessageBox.Show(this.m_Dialog, Properties.Resources.AngleCheckInformation, Properties.Resources.AngleCheckInformation_title, MessageBoxButtons.OKCancel, MessageBoxIcon.Information));
            // The warning is shown through an asynchronous delegate while this thread pumps
            // messages, so the dialog window stays responsive until the operator answers.
            var iar = func.BeginInvoke(null, null);
            while (!iar.IsCompleted)
            {
                // DoEvents keeps the user interface painting and reacting; the 250 ms sleep keeps
                // the loop from spinning a core while it waits.
                Application.DoEvents();
                System.Threading.Thread.Sleep(250);
            }

            // EndInvoke returns the operator's answer and rethrows any exception raised while the
            // warning was shown.
            var res = func.EndInvoke(iar);
            if (res == DialogResult.Cancel)
            {
                return;
            }

            // The accepted hole size is a band around the drilled diameter, so a 2 mm hole gives a
            // minimum of 1.4 and a maximum of 2.6.
            double startTolerance = 0.7;
            double usedTolerance = 1.3;

            var seachFiducials = this.Pritalio.Camera.SearchController;
            seachFiducials.FiducialSearchConfig.FiducialCircleDiameter = this.m_CameraSettings.CurrentToolDiameter_mm;
            seachFiducials.FiducialSearchConfig.MinFiducialDiameter = startTolerance * this.m_CameraSettings.CurrentToolDiameter_mm;
            seachFiducials.FiducialSearchConfig.MaxFiducialDiameter = usedTolerance * this.m_CameraSettings.CurrentToolDiameter_mm;
            // SetFiducialValues hands these values to the search, so they apply to the following
            // search.
            seachFiducials.SetFiducialValues();

            List<FiducialSearchResult> fids;

            Result err2;
            bool allsucc;
            err2 = seachFiducials.FindAllFiducials(out allsucc, out fids);

            // Any failed search ends the check, even when some holes were found.
            if (err2 != Result.OK || allsucc == false)
            {
                this.m_Dialog.ShowAngleProgressInfo(Properties.Resources.AngleCheckInformationFailed_search);
                return;
            }

            // At least two holes are needed to form a pair for the angle.
            if (fids == null || fids.Count < 2)
            {
                this.m_Dialog.ShowAngleProgressInfo(Properties.Resources.AngleCheckInformationFailed);
                return;
            }

            // use the pair of holes whose distance is closest to 2.5
            var first = fids[0];
            // The first two results seed the search, so the loop below only replaces them with a
            // pair that lies strictly closer to a distance of 2.5.
            var second = fids[1];
            double bestDistance = new Point2D(first.PosX, first.PosY).DistanceTo(new Point2D(second.PosX, second.PosY));

            for (int i = 0; i < fids.Count - 1; i++)
            {
                for (int k = i + 1; k < fids.Count; k++)
                {
                    double pairDistance = new Point2D(fids[i].PosX, fids[i].PosY).DistanceTo(new Point2D(fids[k].PosX, fids[k].PosY));
                    // With pairs at 2.4 and 2.7, the 2.4 pair wins because it is 0.1 from 2.5
                    // against 0.2; on a tie the earlier pair is kept.
                    if (Math.Abs(bestDistance - 2.5) > Math.Abs(pairDistance - 2.5))
                    {
                        bestDistance = pairDistance;
                        first = fids[i];
                        second = fids[k];
                    }
                }
            }

            // order the holes from left to right
            fids.Clear();
            // Ordering by X makes the angle below run from the left hole to the right one, so it
            // stays between -90 and 90 degrees instead of flipping by 180.
            if (first.PosX < second.PosX)
            {
                fids.Add(first);
                fids.Add(second);
            }
            else
            {
                fids.Add(second);
                fids.Add(first);
            }

            double distance;
            distance = new Point2D(fids[0].PosX, fids[0].PosY).DistanceTo(new Point2D(fids[1].PosX, fids[1].PosY));

            // A distance outside 1.5 to 3.5 suggests a wrong pair of holes, so the operator must
            // confirm with Yes before the angle is shown.
            if (distance < 1.5 || distance > 3.5)
            {
                var answer = MessageBox.Show(
                    this.m_Dialog,
                    string.Format(Properties.Resources.AngleCheckInformation_distance_angle_big, distance),
                    Properties.Resources.AngleCheckInformation_distance_angle_big_title,
                    MessageBoxButtons.YesNo,
                    MessageBoxIcon.Exclamation);

                if (answer != DialogResult.Yes)
                {
                    return;
                }
            }

            {
                // Atan2 gives the slope of the line joining the holes in radians; for example, dx
                // 2.5 and dy 0.05 give about 0.0200 rad.
                double angle = Math.Atan2(fids[1].PosY - fids[0].PosY, fids[1].PosX - fids[0].PosX);

                // The radians are converted to degrees for display, so 0.0200 rad is shown as
                // about 1.15 degrees.
                this.m_Dialog.ShowMessage(
                    String.Format(Properties.Resources.AngleCheckInformation_distance_angle, angle * 360 / (2 * Math.PI)),
                    Properties.Resources.AngleCheckInformation_distance_angle_title);
            }
        }

        /// <summary>
        /// Sets the new offset from the current position
        /// </summary>
        private void acceptCurrentPosition()
        {
            // Positions are refreshed first so that the offset is built from the present axis
            // values.
            this.Pritalio.Movement.UpdateCurrentPosition();

            Point2D offset;
            if (this.m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
            {
                Point3D positionUsed;
                // In dispenser mode the offset is the drill head's target position minus the
                // teaching position, taken from the head rather than the table.
                var err = this.Pritalio.Head.GetHeadPosition(HeadTypes.Drill, CurrentPosition.Target, out positionUsed);
                if (err != Result.OK)
                {
                    this.m_Dialog.ShowMessage(Properties.Resources.MsgHeadPositionFailed, Properties.Resources.MsgHeadPositionFailed_title);
                    return;
                }

                // Only X and Y of the four-axis head position enter the offset.
                offset = new Point2D(positionUsed) - this.m_CameraSettings.LastDrilledPosition_mm;
                offset.CopyTo(this.m_CameraSettings.DispenserOffset_mm);
            }
            else
            {
                // In workpiece mode the sign is inverted: a current position 0.3 mm right of the
                // teaching position stores an offset of -0.3 mm.
                offset = -1d * (new Point2D(this.Pritalio.Movement.CurrentPosition_mm) - this.m_CameraSettings.LastDrilledPosition_mm);
                offset.CopyTo(this.m_CameraSettings.CameraOffset_mm);
            }

            this.m_Dialog.ShowOffsetInfo(Properties.Resources.MsgOffsetAccepted + Environment.NewLine + Properties.Resources.MsgOffsetAccepted_value + offset.ToString());
            // Marking the step Done before updateView lets the view show the finished state.
            this.m_CameraSettings.MeasureOffsetStep = TeachCameraSettings.CurrentMeasureOffsetStep.Done;
            this.updateView();
            this.m_Dialog.DialogResult = DialogResult.OK;
            // The result is set before Close so that whatever reacts to the dialog closing sees a
            // successful step.
            this.m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
            this.m_Dialog.Close();
        }
        #endregion
    }
}
