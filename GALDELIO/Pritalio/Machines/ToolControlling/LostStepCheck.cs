/*
 * Checks with the camera whether the machine has lost steps. It moves the camera over the tool
 * holder of a given magazine slot, searches for a circle there and measures how far the found
 * position lies from the point (0,0). CheckLostStep(int) hands off to CheckLostStep(bool, int),
 * which measures once. On a miss it reinitializes the axes and calls itself a single time with
 * isRepeat set, then reports an error or offers a retry. The Z height used for the check comes
 * from LSCZPosition_mm in the tool exchange settings, where a negative value means no height is
 * stored yet; a one-time autofocus fills and saves it. FindZLevel runs only that focus step, and
 * StressTest repeats park, reinitialize and measure, logging each position to a text file the user
 * picks.
 */
#region Using Directives

using ID = GALDELIO.Core.Client.IContracts.Enumerations.ID;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;

#endregion

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    /// <summary>
    /// Keeps no state but the controller reference; every axis, camera and settings access goes
    /// through it.
    /// </summary>
    public class LostStepCheck
    {
        /// <summary>
        /// FindZLevel and CheckLostStep(bool, int) return OERROR_MACHINE_NOT_SET when this is null;
        /// the other methods use it directly.
        /// </summary>
        private PritalioController m_Pritalio;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public LostStepCheck(PritalioController thePritalio)
        {
            this.m_Pritalio = thePritalio;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result CheckLostStep(int theToolId)
        {
            // A negative tool id means there is nothing to check, so the machine is not touched
            // and OK is returned.
            if (theToolId < 0)
            {
                return Result.OK;
            }

            // isRepeat is false here, which allows one reinitialize-and-retry round inside the
            // called overload.
            return this.CheckLostStep(false, theToolId);
        }

        /// <summary>
        /// Runs theRepeat passes; zero or a negative count leaves a file holding only the header
        /// lines. Cancelling the dialog returns OK without writing anything, and the first non-OK
        /// machine result ends the run and is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result StressTest(int theRepeat, int theToolId)
        {
            SaveFileDialog SFD = new SaveFileDialog();
            SFD.DefaultExt = "txt";
            SFD.Filter = "TXT files (*.txt)|*.txt";
            SFD.FilterIndex = 2;
            SFD.RestoreDirectory = true;

            if (SFD.ShowDialog() != DialogResult.OK)
            {
                return Result.OK;
            }
            // The writer wraps the stream from the dialog, and the finally block below disposes
            // the writer on every exit from the loop.
            Stream myStream = SFD.OpenFile();
            StreamWriter sw = new StreamWriter(myStream);

            try 
            {
                sw.WriteLine("Writing Lost step check data.");
                sw.WriteLine("Started at " + DateTime.Now + ".");

                for (int i = 0; i < theRepeat; i++)
                {
                    Result Value1, Value2, Value3;

                    // Move to the parking position
                    if (this.m_Pritalio.InvertedAxis == ID.AxisID.X)
                    {
                        // Parks near a corner of the soft frame: with X inverted the target is
                        // (XMax - 2, 2), for example XMax 600 gives (598, 2); otherwise it is (2,
                        // 2).
                        Value1 = this.m_Pritalio.Movement.MoveAbs(new Point2D(this.m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax - 2.0, 2.0));
                    }
                    else
                    {
                        Value1 = this.m_Pritalio.Movement.MoveAbs(new Point2D(2.0, 2.0));
                    }
                    // Error Handling
                    if (Value1 != Result.OK)
                    {
                        return Value1;
                    }

                    // Every pass reinitializes the axes after parking, so each logged position is
                    // measured after a fresh axis initialization.
                    Value1 = this.m_Pritalio.Startup.InitializizeAxes();
                    if (Value1 != Result.OK)
                    {
                        return Value1;
                    }

                    bool isHolderOnXPlus = false;
                    Point2D offsetHolder = new Point2D();
                    // When the holder is not on the X plus side, the run ends with OK; rows
                    // already written stay in the file because each pass flushes.
                    this.m_Pritalio.ToolController.ToolExchange.GetToolHolderOffsetForAutomaticPositioning(ref offsetHolder, out isHolderOnXPlus);
                    if (!isHolderOnXPlus)
                    {
                        return Result.OK;
                    }

                    // X and Y are the slot position plus the holder offset, for example slot (100,
                    // 50) with offset (2, -3) gives (102, 47); the Z of -1 is replaced on the next
                    // line by the stored check height.
                    Point3D newPosition = new Point3D(this.m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Position.X + offsetHolder.X, this.m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Position.Y + offsetHolder.Y, -1);
                    newPosition.Z = this.m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm;

                    // Move Camera over Toolholder
                    Value2 = this.m_Pritalio.Camera.MoveCameraToPosition(newPosition.X, newPosition.Y);
                    // Error Handling
                    if (Value2 != Result.OK)
                    {
                        return Value2;
                    }

                    // With Z1 a full axis and the camera on Z2, a positive difference between
                    // target and current Z2 is passed to ZAxis. For example target 12 with Z2 at 5
                    // gives MoveAbsZ(7), while target 3 with Z2 at 5 first sends Z1 to 0 and then
                    // ZAxis to 3.
                    if (this.m_Pritalio.ZAxis1.IsFullAxis && this.m_Pritalio.ZAxisWithCamera == ID.AxisID.Z2)
                    {
                        if ((newPosition.Z - this.m_Pritalio.Movement.CurrentZ2Position_mm) > 0)
                        {
                            Value2 = this.m_Pritalio.ZAxis.MoveAbsZ(newPosition.Z - this.m_Pritalio.Movement.CurrentZ2Position_mm);
                        }
                        else
                        {
                            Value2 = this.m_Pritalio.ZAxis1.MoveAbsZ(0);
                            if (Value2 == Result.OK)
                            {
                                Value2 = this.m_Pritalio.ZAxis.MoveAbsZ(newPosition.Z);
                            }
                        }
                    }
                    else
                    {
                        Value2 = this.m_Pritalio.ZAxis.MoveAbsZ(newPosition.Z);
                    }
                    if (Value2 != Result.OK)
                    {
                        return Value2;
                    }

                    // Clears earlier drawings before a new search marks its result.
                    this.m_Pritalio.Camera.ClearOverlay();

                    double Diameter = 0.0;
                    Point2D Position = new Point2D();

                    // Loads the default LostStepCheck camera parameter set for this host before
                    // any search.
                    Value3 = this.m_Pritalio.Camera.LoadCameraParameterSet(CameraParameterSetNameSpecification.GetDefaultName(CameraParameterSetTypes.LostStepCheck, this.m_Pritalio.Host), false);
                    if (Value3 != Result.OK)
                    {
                        return Value3;
                    }

                    // Search circle with camera
                    if (this.m_Pritalio.Camera.SearchControllerNT is Imaging_None)
                    {
                        this.m_Pritalio.Camera.InitFindCirclesParams();
                        this.m_Pritalio.SynchronizeMachine();

                        Diameter = 0.0;
                        Position = new Point2D();

                        FiducialSearch search = this.m_Pritalio.Camera.SearchController;
                        Value3 = search.FindAndReturnBestCircle(ref Diameter, ref Position);
                        // A second attempt is made only when the first fails or reports a
                        // non-positive diameter, and its result is used as it comes back.
                        if (Value3 != Result.OK || Diameter <= 0)
                        {
                            Value3 = search.FindAndReturnBestCircle(ref Diameter, ref Position);
                        }
                    }
                    else
                    {
                        this.m_Pritalio.SynchronizeMachine();

                        // wait until the Toolshaft is over the camera
                        Thread.Sleep(100);

                        bool found = false;
                        FiducialSearchResult searchResult = new FiducialSearchResult();
                        Imaging_Base imaging = this.m_Pritalio.Camera.SearchControllerNT;

                        // Uses the fiducial quality from the toolshaft fiducial parameters.
                        Value3 = imaging.FindCircle(
                            1.5,
                            1.4,
                            1.6,
                            this.m_Pritalio.PritalioSettings.FiducialSettings.ToolshaftFiducialParameters.FiducialQuality,
                            Imaging_Base.CircleType.Circle,
                            Imaging_Base.AlgoType.Subpixel,
                            out found,
                            out searchResult);

                        if (Value3 != Result.OK || !found)
                        {
                            Value3 = imaging.FindCircle(
                                1.5,
                                1.4,
                                1.6,
                                this.m_Pritalio.PritalioSettings.FiducialSettings.ToolshaftFiducialParameters.FiducialQuality,
                                Imaging_Base.CircleType.Circle,
                                Imaging_Base.AlgoType.Subpixel,
                                out found,
                                out searchResult);
                        }

                        // If neither attempt finds a circle, Diameter stays 0 and Position stays
                        // (0,0), so the logged row shows the origin with distance 0.
                        if (found)
                        {
                            // Diameter receives half of the reported Diameter_mm, for example 1.5
                            // gives 0.75.
                            Diameter = searchResult.Diameter_mm / 2;
                            Position = new Point2D(searchResult.PosX, searchResult.PosY);
                        }
                    }

                    // Text output
                    sw.WriteLine(Position.ToString() + ", " + Position.DistanceTo(new Point2D(0, 0)).ToString());

                    // Each row holds the position and its distance from (0,0); flushing after
                    // every pass keeps the rows when a later pass returns early.
                    sw.Flush();
                }
            }
            finally 
            {
                // Runs on early returns too, so the file is closed whichever step ends the loop.
                if (sw != null)
                {
                    sw.Dispose();
                }
            }
            myStream.Close();
            return Result.OK;
        }

        /// <summary>
        /// Stores the focus height for the lost step check when none is stored yet. The guards
        /// match CheckLostStep(bool, int) except that EnableLSC is not required. It moves the
        /// camera over the holder, lowers Z1 to 0 when needed, autofocuses, then saves the
        /// resulting Z. Every case with nothing to do returns OK.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result FindZLevel(int theToolId)
        {
            bool isHolderOnXPlus;
            Point2D offsetHolder;
            Result Value1, Value2;
            Point3D newPosition;

            if (this.m_Pritalio == null)
            {
                return Result.OERROR_MACHINE_NOT_SET;
            }

            isHolderOnXPlus = false;
            offsetHolder = new Point2D();
            this.m_Pritalio.ToolController.ToolExchange.GetToolHolderOffsetForAutomaticPositioning(ref offsetHolder, out isHolderOnXPlus);
            if (!isHolderOnXPlus)
            {
                return Result.OK;
            }

            // A virtual machine has no camera image to focus on, so the step is skipped with OK.
            if (this.m_Pritalio.IsVirtual)
            {
                return Result.OK;
            }

            // A missing auto tool exchange, camera or tool exchange settings skips the step with
            // OK rather than an error, so callers carry on.
            if (!this.m_Pritalio.HasAutoToolExchange ||
                this.m_Pritalio.Camera == null ||
                this.m_Pritalio.PritalioSettings.Camera.HasCamera == State.TripleState.False ||
                this.m_Pritalio.PritalioSettings.ToolExchangeSettings == null)
            {
                return Result.OK;
            }

            // An uninitialized camera is set up through its dialog first; any non-OK result from
            // the dialog aborts.
            if (!this.m_Pritalio.Camera.IsCameraInitialized)
            {
                Value1 = this.m_Pritalio.Camera.ShowCameraDialog(this.m_Pritalio.Camera.SubDialogOwnerControl, true);
                if (Value1 != Result.OK)
                {
                    return Value1;
                }
            }

            // Here the parameter set is loaded before the camera moves; CheckLostStep loads it
            // after the move.
            Value2 = this.m_Pritalio.Camera.LoadCameraParameterSet(CameraParameterSetNameSpecification.GetDefaultName(CameraParameterSetTypes.LostStepCheck, this.m_Pritalio.Host), false);
            if (Value2 != Result.OK)
            {
                return Value2;
            }

            // Only a negative stored height starts the focus: -1 proceeds, while 0 or 4.2 return
            // OK and keep the stored value.
            if (!(this.m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm < 0))
            {
                return Result.OK;
            }

            newPosition = new Point3D(this.m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Position.X + offsetHolder.X, this.m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Position.Y + offsetHolder.Y, -1);

            // Move Camera over Toolholder
            Value2 = this.m_Pritalio.Camera.MoveCameraToPosition(newPosition.X, newPosition.Y);
            // Error Handling
            if (Value2 != Result.OK)
            {
                return Value2;
            }

            // With Z1 a full axis and the camera on Z2, Z1 is sent to 0 before the autofocus.
            if (this.m_Pritalio.ZAxis1.IsFullAxis && this.m_Pritalio.ZAxisWithCamera == ID.AxisID.Z2)
            {
                Value2 = this.m_Pritalio.ZAxis1.MoveAbsZ(0);
                if (Value2 != Result.OK)
                {
                    return Value2;
                }
            }

            // Search Focus with camera
            Value1 = (this.m_Pritalio.Camera.FocusController as Focus_Pritalio).AutoFocus(false);
            if (Value1 != Result.OK)
            {
                return Value1;
            }

            // The Z reached by the autofocus is stored and saved, so later CheckLostStep calls
            // skip their own focus step.
            this.m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm = this.m_Pritalio.Movement.CurrentPosition_mm.Z;
            this.m_Pritalio.PritalioSettings.SaveSettings();

            return Result.OK;
        }


        /// <summary>
        /// Measures the holder position once and judges it. It returns OK on a pass or on a skipped
        /// check, any failing machine result as is, OERROR_EXECUTION_FAILED or
        /// OERROR_EXECUTION_RETRY after a failed repeat.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result CheckLostStep(bool isRepeat, int theToolId)
        {
            Result Value1, Value2, Value3;
            Point2D offsetHolder;
            bool isHolderOnXPlus;

            if (this.m_Pritalio == null)
            {
                return Result.OERROR_MACHINE_NOT_SET;
            }

            isHolderOnXPlus = false;
            offsetHolder = new Point2D();
            this.m_Pritalio.ToolController.ToolExchange.GetToolHolderOffsetForAutomaticPositioning(ref offsetHolder, out isHolderOnXPlus);
            if (!isHolderOnXPlus)
            {
                return Result.OK;
            }

            if (this.m_Pritalio.IsVirtual)
            {
                return Result.OK;
            }

            // The check is skipped with OK when it is disabled by EnableLSC or when the required
            // hardware or settings are missing.
            if (!this.m_Pritalio.HasAutoToolExchange ||
                this.m_Pritalio.Camera == null ||
                this.m_Pritalio.PritalioSettings.Camera.HasCamera == State.TripleState.False ||
                this.m_Pritalio.PritalioSettings.ToolExchangeSettings == null ||
                !this.m_Pritalio.PritalioSettings.ToolExchangeSettings.EnableLSC)
            {
                return Result.OK;
            }

            if (!this.m_Pritalio.Camera.IsCameraInitialized)
            {
                Value1 = this.m_Pritalio.Camera.ShowCameraDialog(this.m_Pritalio.Camera.SubDialogOwnerControl, true);
                if (Value1 != Result.OK)
                {
                    return Value1;
                }
            }

            // The Z of -1 is replaced further down by the stored check height.
            Point3D newPosition = new Point3D(this.m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Position.X + offsetHolder.X, this.m_Pritalio.ToolController.ToolHolderMagazine[theToolId].Position.Y + offsetHolder.Y, -1);

            // Move Camera over Toolholder
            Value1 = this.m_Pritalio.Camera.MoveCameraToPosition(newPosition.X, newPosition.Y);
            // Error Handling
            if (Value1 != Result.OK)
            {
                return Value1;
            }

            Value2 = this.m_Pritalio.Camera.LoadCameraParameterSet(CameraParameterSetNameSpecification.GetDefaultName(CameraParameterSetTypes.LostStepCheck, this.m_Pritalio.Host), false);
            if (Value2 != Result.OK)
            {
                return Value2;
            }

            // determine the focus height once
            if (this.m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm < 0)
            {
                // Z1 is sent to 0 before the autofocus when it is a full axis and the camera sits
                // on Z2, the same as in FindZLevel.
                if (this.m_Pritalio.ZAxis1.IsFullAxis && this.m_Pritalio.ZAxisWithCamera == ID.AxisID.Z2)
                {
                    Value1 = this.m_Pritalio.ZAxis1.MoveAbsZ(0);
                    if (Value1 != Result.OK)
                    {
                        return Value1;
                    }
                }

                Value1 = (this.m_Pritalio.Camera.FocusController as Focus_Pritalio).AutoFocus(false);
                if (Value1 != Result.OK)
                {
                    return Value1;
                }

                // Once a non-negative height is saved, later calls skip this block and reuse that
                // height.
                this.m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm = this.m_Pritalio.Movement.CurrentPosition_mm.Z;
                this.m_Pritalio.PritalioSettings.SaveSettings();
            }

            newPosition.Z = this.m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm;

            // Same Z move as in StressTest: a positive difference to the current Z2 goes to ZAxis,
            // otherwise Z1 goes to 0 and ZAxis to the target.
            if (this.m_Pritalio.ZAxis1.IsFullAxis && this.m_Pritalio.ZAxisWithCamera == ID.AxisID.Z2)
            {
                if ((newPosition.Z - this.m_Pritalio.Movement.CurrentZ2Position_mm) > 0)
                {
                    Value1 = this.m_Pritalio.ZAxis.MoveAbsZ(newPosition.Z - this.m_Pritalio.Movement.CurrentZ2Position_mm);
                }
                else
                {
                    Value1 = this.m_Pritalio.ZAxis1.MoveAbsZ(0);
                    if (Value1 == Result.OK)
                    {
                        Value1 = this.m_Pritalio.ZAxis.MoveAbsZ(newPosition.Z);
                    }
                }
            }
            else
            {
                Value1 = this.m_Pritalio.ZAxis.MoveAbsZ(newPosition.Z);
            }
            if (Value1 != Result.OK)
            {
                return Value1;
            }

            this.m_Pritalio.Camera.ClearOverlay();

            double Diameter = 0.0;
            Point2D Position = new Point2D();

            // Search circle with camera
            if (this.m_Pritalio.Camera.SearchControllerNT is Imaging_None)
            {
                this.m_Pritalio.Camera.InitFindCirclesParams();

                // A failed synchronization ends the check before any image is taken.
                Value1 = this.m_Pritalio.SynchronizeMachine();
                if (Value1 != Result.OK)
                {
                    return Value1;
                }

                FiducialSearch search = this.m_Pritalio.Camera.SearchController;
                Value3 = search.FindAndReturnBestCircle(ref Diameter, ref Position);
                // A second attempt is made only when the first fails or reports a non-positive
                // diameter.
                if (Value3 != Result.OK || Diameter <= 0)
                {
                    Value3 = search.FindAndReturnBestCircle(ref Diameter, ref Position);
                }
            }
            else
            {
                Value1 = this.m_Pritalio.SynchronizeMachine();
                if (Value1 != Result.OK)
                {
                    return Value1;
                }

                // wait until the Toolholder is over the camera
                Thread.Sleep(100);

                bool found = false;
                FiducialSearchResult searchResult = new FiducialSearchResult();
                Imaging_Base imaging = this.m_Pritalio.Camera.SearchControllerNT;

                // Uses the fiducial quality from the tool holder fiducial parameters, not the
                // toolshaft ones used by StressTest.
                Value3 = imaging.FindCircle(
                    1.5,
                    1.3,
                    1.7,
                    this.m_Pritalio.PritalioSettings.FiducialSettings.ToolholderFiducialParameters.FiducialQuality,
                    Imaging_Base.CircleType.Circle,
                    Imaging_Base.AlgoType.Subpixel,
                    out found,
                    out searchResult);

                if (Value3 != Result.OK || !found)
                {
                    Value3 = imaging.FindCircle(
                        1.5,
                        1.3,
                        1.7,
                        this.m_Pritalio.PritalioSettings.FiducialSettings.ToolholderFiducialParameters.FiducialQuality,
                        Imaging_Base.CircleType.Circle,
                        Imaging_Base.AlgoType.Subpixel,
                        out found,
                        out searchResult);
                }

                // When no circle is found, Diameter stays 0, which makes the circle invalid below.
                if (found)
                {
                    Diameter = (searchResult.Diameter_mm) / 2;
                    Position = new Point2D(searchResult.PosX, searchResult.PosY);
                }
            }

            // Processes pending window messages before the result is judged and any dialog is
            // shown.
            Application.DoEvents();

            // Diameter must lie strictly between 0.5 and 1.0: Diameter_mm 1.5 gives 0.75 and is
            // valid, while 2.2 gives 1.1 and is not.
            bool isCircleValid = Diameter > 0.5 && Diameter < 1.0;
            // Distance of the found position from (0,0); for example (0.03, 0.04) gives 0.05.
            double deviation = Position.DistanceTo(new Point2D(0, 0));

            // A valid circle closer than MaxLSCDeviation_mm passes at once.
            if (isCircleValid && deviation < this.m_Pritalio.PritalioSettings.ToolExchangeSettings.MaxLSCDeviation_mm)
            {
                return Result.OK;
            }

            // reinitialize the axes and check again
            if (!isRepeat)
            {
                // Parking comes first only for a valid circle below 0.5 off. With a maximum of
                // 0.1, a deviation of 0.3 goes to Z 0.1 and the park position, while 0.8 or an
                // invalid circle goes straight to the axis initialization.
                if (isCircleValid && deviation < 0.5)
                {
                    Value1 = this.m_Pritalio.ZAxis.MoveAbsZ(0.1);
                    if (Value1 != Result.OK)
                    {
                        return Value1;
                    }

                    // For side exchange the head first moves 15 in negative Y before parking.
                    if (this.m_Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE)
                    {
                        Value1 = this.m_Pritalio.Movement.MoveRel(0.0, -15.0);
                        if (Value1 != Result.OK)
                        {
                            return Value1;
                        }
                    }

                    if (this.m_Pritalio.InvertedAxis == ID.AxisID.X)
                    {
                        Value1 = this.m_Pritalio.Movement.MoveAbs(new Point2D(this.m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax - 2.0, 2.0));
                    }
                    else
                    {
                        Value1 = this.m_Pritalio.Movement.MoveAbs(new Point2D(2.0, 2.0));
                    }
                    if (Value1 != Result.OK)
                    {
                        return Value1;
                    }
                }

                Value1 = this.m_Pritalio.Startup.InitializizeAxes();
                if (Value1 != Result.OK)
                {
                    return Value1;
                }

                return this.CheckLostStep(true, theToolId);
            }

            // A valid circle that still deviates too far after the repeat is reported as an error
            // and ends in OERROR_EXECUTION_FAILED.
            if (isCircleValid)
            {
                this.m_Pritalio.EventsAndMessages.ShowError(this.m_Pritalio.MainApplicationForm,
                                                 TranslationWrapper.format("The tool holder position deviates too much!", this),
                                                 TranslationWrapper.format("Error Message", this));

                return Result.OERROR_EXECUTION_FAILED;
            }

            // No valid circle after the repeat: the user is asked to check the holder, and Retry
            // maps to OERROR_EXECUTION_RETRY while any other answer gives OERROR_EXECUTION_FAILED.
            DialogResult dres2 = this.m_Pritalio.EventsAndMessages.ShowMessage(this.m_Pritalio.InvokableForm,
                                             this.m_Pritalio.MainApplicationForm,
                                             TranslationWrapper.format("Check Toolholder position and try again!", this),
                                             TranslationWrapper.format("Error Message", this),
                                             System.Windows.Forms.MessageBoxButtons.RetryCancel,
                                             System.Windows.Forms.MessageBoxIcon.Stop);

            if (dres2 == DialogResult.Retry)
            {
                return Result.OERROR_EXECUTION_RETRY;
            }
            else
            {
                return Result.OERROR_EXECUTION_FAILED;
            }
        }
    }
}
