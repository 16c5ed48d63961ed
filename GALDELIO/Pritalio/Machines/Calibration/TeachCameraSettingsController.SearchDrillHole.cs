/*
 * Centers the camera on a drilled hole, or reports its offset, for the camera-settings teach step.
 * The accepted circle size is first set from the current tool diameter in the shared search
 * config. In the CheckCameraOffset step the method searches the current image once and shows the
 * offset in an info dialog. Otherwise it runs the spiral search controller, configured per working
 * mode. If that does not succeed, it searches the current image directly and moves the axes by the
 * found offset. m_IsCurrentlyMeasuringOffset is checked between steps, so once it is false the
 * method returns Aborted instead of moving or searching further. Every image search uses the
 * legacy SearchController when SearchControllerNT is Imaging_None, and otherwise calls FindCircle
 * on SearchControllerNT with the same config values.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
    using System;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using GALDELIO.CPro2DBase.Machines;
    using GALDELIO.CPro2DBase.Machines.Alignment;
    using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.UI.Common.CoreResources;
    using GALDELIO.Core.Utility;
    using GALDELIO.Pritalio.Machines.Alignment;

    public partial class TeachCameraSettingsController : SetUpStepController
    {
        /// <summary>
        /// Searches the drill hole center.
        /// </summary>
        /// <returns> the result of the camera settings action.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private GALDELIO.Core.Client.IContracts.Enumerations.Result searchDrillHoleAndCenter()
        {
            // we need to store that we are currently measuring an offset,
            // otherwise we would not be able to cancel that action
            this.m_IsCurrentlyMeasuringOffset = true;

            // This precondition is checked before any camera or search settings change, so a
            // failure here leaves the overlay and search config untouched.
            if (!this.m_CameraSettings.LastDrilledPosition_mm.AreAllValuesPositive(true))
            {
                MessageBox.Show(this.m_Pritalio.MainApplicationForm, string.Empty, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return Result.Failed;
            }

            // These factors set the accepted diameter window around the tool diameter. For a 2.0
            // mm tool the default window is 1.4 to 2.6 mm; in DispenserOffset mode it widens to
            // 0.8 to 8.0 mm.
            double minFactor = 0.7;
            double maxFactor = 1.3;
            if (this.m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
            {
                minFactor = 0.4;
                maxFactor = 4.0;
            }

            // The nominal, minimum and maximum diameters are all set before SetFiducialValues is
            // called. Both search paths below read these same config fields, so they share one
            // size window.
            this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter = this.m_CameraSettings.CurrentToolDiameter_mm;
            this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter = minFactor * this.m_CameraSettings.CurrentToolDiameter_mm;
            this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter = maxFactor * this.m_CameraSettings.CurrentToolDiameter_mm;
            this.m_Pritalio.Camera.SearchController.SetFiducialValues();

            bool found;
            FiducialSearchResult fiducial;
            Result res;

            // The check step never moves the axes. It returns Success even when no hole is found,
            // so the result is visible only in the dialog text.
            if (this.StepOfController == SetUpSteps.CheckCameraOffset)
            {
                this.m_Pritalio.Camera.ClearOverlay();
                this.m_Pritalio.Camera.ShowCircleOverlay(1, this.m_CameraSettings.CurrentToolDiameter_mm);
                this.m_Pritalio.Camera.SetCrosshairState(true);

                // Any non-success motion result is passed straight back to the caller, and no
                // search is done.
                res = this.m_Pritalio.MotionIO.WaitExecutionFinished(0);
                if (res != Result.Success)
                {
                    return res;
                }

                // This adds a fixed 150 ms pause between motion finishing and the image search;
                // the same pause is used after each later move.
                Thread.Sleep(150);

                Result searchResult = Result.Success;
                if (this.m_Pritalio.Camera.SearchControllerNT is Imaging_None)
                {
                    searchResult = this.m_Pritalio.Camera.SearchController.FindBestFiducial(out found, out fiducial);
                }
                else
                {
                    searchResult = this.m_Pritalio.Camera.SearchControllerNT.FindCircle(
                        this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter,
                        this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter,
                        this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter,
                        (int)this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialQuality_Percent,
                        Imaging_Base.CircleType.Hole,
                        Imaging_Base.AlgoType.Contour,
                        out found,
                        out fiducial);
                }

                var stringBuilder = new StringBuilder();
                // A position is reported only if the search call succeeded, found is true and a
                // result object exists. The third value is the distance of (PosX, PosY) from zero;
                // for example (0.3, 0.4) gives 0.5.
                if (searchResult == Result.Success && found && fiducial != null)
                {
                    stringBuilder.AppendFormat("{0}", fiducial.PosX);
                    stringBuilder.AppendFormat("{0}", fiducial.PosY);
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.AppendFormat("{0}", Point2D.Distance(new Point2D(fiducial.PosX, fiducial.PosY), Point2D.Zero));
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(Properties.Resources.TEACH_WIZARD_CAMERA_SETTINGS__OFFSET_TO_DANGLING_POINT);
                }
                else
                {
                    // A failing search writes its result code. A search that ran but found nothing
                    // writes no code, only the fixed text.
                    if (searchResult != Result.Success)
                    {
                        stringBuilder.AppendFormat("{0}", searchResult);
                    }
                    else
                    {
                        stringBuilder.Append(string.Empty);
                    }

                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(Environment.NewLine);
                    stringBuilder.Append(string.Empty);
                    stringBuilder.Append(string.Empty);
                }

                UI.UIHelper.ShowServiceInfo(this.m_Pritalio.MainApplicationForm, stringBuilder.ToString());
                // The flag is cleared before returning, so no later call sees a measurement still
                // in progress.
                this.m_IsCurrentlyMeasuringOffset = false;
                return Result.Success;
            }

            // This check comes before the spiral controller is set up, so a cancel leaves its
            // parameters unchanged.
            if (!this.m_IsCurrentlyMeasuringOffset)
            {
                return Result.Aborted;
            }

            // Search drill-hole center
            Result spiralResult = Result.Failed;
            // This value is written to AreaLength_mm below, and DispenserOffset mode overrides it
            // with 5.0.
            double searchRadius = 10.0;
            bool resetManualCentering = false;

            // There are three cases: create the controller, create only its parameters, or
            // overwrite four fields of existing parameters. In the last case, fields such as
            // ManualCenteringIfNotFound and ForceManualCentering keep whatever value an earlier
            // run left.
            if (this.m_Pritalio.Camera.SpiralFiducialSearchController == null)
            {
                this.m_Pritalio.Camera.SpiralFiducialSearchController = new SpiralSearchControllerPritalio(this.m_Pritalio, new SpiralSearchParameters(searchRadius, false, 0.1, 0.05, false));
            }
            else if (this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters == null)
            {
                this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters = new SpiralSearchParameters(searchRadius, false, 0.1, 0.05, false);
            }
            else
            {
                this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.AreaLength_mm = searchRadius;
                this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.AskForAcceptance = false;
                this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.DistanceThresholdForDirectAcceptance_mm = 0.05;
                this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ShowFiducialTime_s = 0.1;
            }

            // DispenserOffset mode shrinks the area and forces manual centering.
            // resetManualCentering records that ForceManualCentering was false beforehand, so it
            // is restored after the run; if it was already true, it stays true.
            if (this.m_CameraSettings.WorkingMode == TeachCameraSettings.Mode.DispenserOffset)
            {
                this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.AreaLength_mm = 5.0;
                this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ManualCenteringIfNotFound = true;
                if (!this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ForceManualCentering)
                {
                    resetManualCentering = true;
                }

                this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ForceManualCentering = true;
            }

            // Automatic mode also allows manual centering when nothing is found. Neither branch
            // ever sets this flag back to false.
            if (this.m_CameraSettings.IsAutomaticMode)
            {
                this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ManualCenteringIfNotFound = true;
            }

            // The handler is attached only for the duration of Run. The finally block detaches it
            // even if Run throws, so handlers do not pile up across calls.
            if (this.m_ManualCenteringDelegate != null)
            {
                this.m_Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded += this.m_ManualCenteringDelegate;
            }

            try
            {
                // If the controller is already busy, Run is skipped and spiralResult stays Failed,
                // which sends control into the direct-search fallback below.
                if (!this.m_Pritalio.Camera.SpiralFiducialSearchController.IsOperationRunning)
                {
                    spiralResult = this.m_Pritalio.Camera.SpiralFiducialSearchController.Run(null);
                }
            }
            finally
            {
                this.m_Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded -= this.m_ManualCenteringDelegate;
            }

            if (resetManualCentering)
            {
                this.m_Pritalio.Camera.SpiralFiducialSearchController.Parameters.ForceManualCentering = false;
            }

            // The fallback searches the current image without moving first. The return value of
            // the search call is ignored; only found decides what happens next.
            if (spiralResult != Result.Success)
            {
                if (this.m_Pritalio.Camera.SearchControllerNT is Imaging_None)
                {
                    this.m_Pritalio.Camera.SearchController.FindBestFiducial(out found, out fiducial);
                }
                else
                {
                    this.m_Pritalio.Camera.SearchControllerNT.FindCircle(
                        this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter,
                        this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter,
                        this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter,
                        (int)this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialQuality_Percent,
                        Imaging_Base.CircleType.Hole,
                        Imaging_Base.AlgoType.Contour,
                        out found,
                        out fiducial);
                }

                // This returns NotFound without changing the axes, and the flag stays as it was.
                if (!found)
                {
                    // In automatic mode no text is shown here; NotFound is still returned.
                    if (!this.m_CameraSettings.IsAutomaticMode)
                    {
                        this.m_Dialog.StatusMessage = string.Concat(new string[] { Properties.Resources.TEACH_WIZARD_CAMERA_SETTINGS__OFFSET_FOUND, Environment.NewLine, Properties.Resources.TEACH_WIZARD_CAMERA_SETTINGS__DATA, Environment.NewLine, Properties.Resources.LASER_HEAD_DISTANCE_TEACH_INFORMATION });
                    }

                    return Result.NotFound;
                }

                if (!this.m_IsCurrentlyMeasuringOffset)
                {
                    return Result.Aborted;
                }

                // The start position is copied before moving, so both targets are computed from
                // the same origin. The found position is added as an offset in mm: from (100, 50)
                // with an offset of (0.2, -0.1), the axes go to (101.2, 50.9) and then to (100.2,
                // 49.9).
                var startPosition = this.m_Pritalio.Movement.CurrentPosition_mm.DeepCopy() as Point3D;
                // Each move is checked separately, and the first failing result is returned with
                // the axes possibly left at the intermediate point.
                res = this.m_Pritalio.Movement.MoveAbs(startPosition.X + fiducial.PosX + 1.0, startPosition.Y + fiducial.PosY + 1.0);
                if (res != Result.Success)
                {
                    return res;
                }

                res = this.m_Pritalio.Movement.MoveAbs(startPosition.X + fiducial.PosX, startPosition.Y + fiducial.PosY);
                if (res != Result.Success)
                {
                    return res;
                }

                // The method waits and pauses again, then rechecks for a cancel before the final
                // overlay and search.
                res = this.m_Pritalio.MotionIO.WaitExecutionFinished(0);
                if (res != Result.Success)
                {
                    return res;
                }

                Thread.Sleep(150);

                if (!this.m_IsCurrentlyMeasuringOffset)
                {
                    return Result.Aborted;
                }
            }
            else if (this.m_Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm.DistanceTo(Point2D.Zero) > 0.001
                && this.Parameters.WorkingMode == TeachCameraSettings.Mode.CameraOffset)
            {
                // This is reached only when the spiral search succeeded, its measured distance
                // exceeds 0.001 mm, and Parameters.WorkingMode is CameraOffset. In any other mode,
                // or for a smaller residual, the axes stay where the spiral search left them. The
                // move uses the same approach via a point offset by (+1, +1).
                var targetPosition = new Point2D(
                    this.m_Pritalio.Movement.CurrentPosition_mm.X + this.m_Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm.X,
                    this.m_Pritalio.Movement.CurrentPosition_mm.Y + this.m_Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm.Y);

                res = this.m_Pritalio.Movement.MoveAbs(targetPosition + new Point2D(1.0, 1.0));
                if (res != Result.Success)
                {
                    return res;
                }

                res = this.m_Pritalio.Movement.MoveAbs(targetPosition);
                if (res != Result.Success)
                {
                    return res;
                }

                res = this.m_Pritalio.MotionIO.WaitExecutionFinished(0);
                if (res != Result.Success)
                {
                    return res;
                }
            }

            // The overlay circle sized to the tool diameter and the crosshair are redrawn on every
            // path that reaches here, so the final view shows the result of centering.
            this.m_Pritalio.Camera.ClearOverlay();
            this.m_Pritalio.Camera.ShowCircleOverlay(1, this.m_CameraSettings.CurrentToolDiameter_mm);
            this.m_Pritalio.Camera.SetCrosshairState(true);

            if (!this.m_IsCurrentlyMeasuringOffset)
            {
                return Result.Aborted;
            }

            // This final wait covers any move issued above before the closing image search.
            res = this.m_Pritalio.MotionIO.WaitExecutionFinished(0);
            if (res != Result.Success)
            {
                return res;
            }

            Thread.Sleep(150);

            // This last search uses the same size window as the earlier ones. Its found value and
            // result are not checked, so it does not affect the return value.
            if (this.m_Pritalio.Camera.SearchControllerNT is Imaging_None)
            {
                this.m_Pritalio.Camera.SearchController.FindBestFiducial(out found, out fiducial);
            }
            else
            {
                this.m_Pritalio.Camera.SearchControllerNT.FindCircle(
                    this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter,
                    this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter,
                    this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter,
                    (int)this.m_Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialQuality_Percent,
                    Imaging_Base.CircleType.Hole,
                    Imaging_Base.AlgoType.Contour,
                    out found,
                    out fiducial);
            }

            // The flag is cleared only here and at the check-step return. Success is returned
            // whether or not this final search found the hole.
            this.m_IsCurrentlyMeasuringOffset = false;
            return Result.Success;
        }
    }
}
