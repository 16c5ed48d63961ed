/*
 * Adjusts the working height of the tool sensor axis (ZAxis1) for the loaded milling tool by
 * measuring the tool tip at a tool sensor. A full adjustment runs in three stages.
 * prepareAdjusting registers the abort handler, blows air over the sensor, zeroes or references
 * ZAxis1, moves to the sensor and waits at least 4 s; moveToToolTip then halves its ZAxis1 step
 * until the sensor reading flips at the tip; finally a computed relative move is made through
 * moveZ2Relative, which keeps ZAxis1 between 0 and MaxZ2Position_mm and applies stick-slip
 * compensation. Teaching stores the found position as Z2Offset_Cylindrical_mm, which later depth
 * adjustments add back. Results kept in the sensor settings and the tool controller let later
 * calls skip the sensor search, and IsCurrentlyAdjusting turns away overlapping calls.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
    public class MillingDepthAdjuster_SX4 : MillingDepthAdjuster
    {

        #region Members

        /// <summary>
        /// Set at the start of AdjustDepth and AdjustWidth and read in their finally blocks to
        /// choose between the NotAborted and Aborted abort states. It becomes true again only when
        /// the full sensor sequence reaches its final return, or when an early exit counts as
        /// success.
        /// </summary>
        private bool m_AdjustmentSuccessful;

        #endregion

        #region Constructor

        public MillingDepthAdjuster_SX4(PritalioController theController)
            : base(theController)
        {
            
        }

        #endregion

        #region Properties

        protected override bool useDelayAbort
        {
            get
            {
                return false;
            }
        }

        #region Implemented

        public override bool SupportsWidthAdjustment
        {
            get
            {
                // Can be adjusted
                return true;
            }
        }

        public override bool SupportsDepthAdjustment_36mm
        {
            get
            {
                // Can be adjusted
                return true;
            }
        }

        public override bool HasToolSensor
        {
            get
            {
                // Has sensor
                return true;
            }
        }


        public override bool SupportsDepthAdjustment_38mm
        {
            get
            {
                // Can be adjusted
                return true;
            }
        }

        /// <summary>
        /// Reports no ramp, yet the per-tool OffsetOnRamp value is still read by both upward-value
        /// calculations and cleared by teaching.
        /// </summary>
        public override bool HasAdjusterRamp
        {
            get
            {
                // HasNoRamp
                return false;
            }
        }

        /// <summary>
        /// Compares the position read back from ZAxis1 with the stored LastCalibratedZ2_mm. Only if
        /// they differ does it return what ShouldSerializeLastCalibratedZATB_mm reports; a matching
        /// position always gives false.
        /// </summary>
        public override bool HasZATBPositionChanged
        {
            get
            {
                double aCurrentZATB_mm = 0.0;
                this.m_Pritalio.ZAxis1.ReadMachinePosition(ref aCurrentZATB_mm);

                // The tolerance is 1 µm: with a stored value of 4.000 mm, a reading of 4.0008
                // counts as unchanged and a reading of 4.002 counts as changed.
                if (Math.Abs(aCurrentZATB_mm - this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm) > 0.001)
                {
                    return this.m_Pritalio.PritalioSettings.ToolDepthSensor.ShouldSerializeLastCalibratedZATB_mm();
                }

                return false;
            }
        }

        #endregion
        #endregion

        /// <summary>
        /// Teaching with a reference run of ZAxis1 during preparation.
        /// </summary>
        public Result AdjustForTeaching()
        {
            return this.AdjustForTeaching(true);
        }

        /// <summary>
        /// Teaches the sensor zero for the loaded tool: after preparation, the tip is searched from
        /// ZAxis1 = 0 and the negative of the found position is stored as Z2Offset_Cylindrical_mm.
        /// The ramp offsets of all tools with the same shape are then cleared, so later upward
        /// calculations fall back to the user offsets from the settings.
        /// </summary>
        public Result AdjustForTeaching(bool isReferencing)
        {
            if (this.IsCurrentlyAdjusting == true)
                return Result.DeviceIsBusy;

            // Fetch the ToolType
            PritalioToolType aToolType = PritalioToolType.UNKNOWN;
            // Without a readable tool type nothing can be checked, so the call stops before any
            // hardware is touched.
            if (this.m_Pritalio.ToolController.GetCurrentToolType(ref aToolType) != Result.NoError)
                return Result.CrucialToolComponentMissing;

            // Check if the tool is of correct type
            if ((aToolType != PritalioToolType.ENDMILL_STANDARD) &&
                (aToolType != PritalioToolType.UNI_CUTTER ) &&
                (aToolType != PritalioToolType.MILLING)&&
                (aToolType != PritalioToolType.MICRO_CUTTER))
            {
                return Result.WrongTool;
            }

            Result aStartupResult ;
            Result aOperationResult;

            try
            {
                // Teaching passes true as its first flag and lets the caller choose whether ZAxis1
                // is referenced. On failure, the finally block still switches off the spindle and
                // the air and removes the abort handler.
                aStartupResult = this.prepareAdjusting(true, isReferencing);
                if (aStartupResult != Result.NoError)
                    return aStartupResult;

                aOperationResult = this.moveEndMillForTeaching();
                // Air sealing is switched on right after the search, whatever its result; the
                // finally block switches it off again before returning.
                this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.On);
                if (aOperationResult != Result.NoError)
                    return aOperationResult;

                // Runs only after a successful search. The Result it returns is not checked, so
                // the call goes on to move ZAxis to 0.
                this.clearCustomOffsets();
                this.m_Pritalio.ZAxis.MoveAbsZ(0.0);

                return Result.NoError;
            }
            finally
            {
                //stop the motor
                this.m_Pritalio.SpindleMotor.SwitchOff(false, false);
                this.m_Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
                this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);

                // Reset the abort issue
                this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;

                // Unlike AdjustDepth and AdjustWidth, teaching resets the abort state to
                // NotAborted whatever the outcome, including an abort by the user.
                this.IsCurrentlyAdjusting = false;
                this.AdjustAbortState = ToolExchange.AbortState.NotAborted;

            }
        }

        /// <summary>
        /// Resets OffsetOnRamp to 0.0 for every tool instance in the library whose class has the
        /// same shape angle as the loaded tool. Afterwards it saves the library and syncs the
        /// controller with it, so getUpwardValueForDepthAdjusting and
        /// getUpwardValueForWidthAdjusting use the user offsets again for that shape.
        /// </summary>
        private Result clearCustomOffsets()
        {
            ToolInstance aLoadedTool = this.m_Pritalio.ToolController.CurrentlyLoadedTool;
            // With no tool loaded, aLoadedTool is null, and this dereference then throws.
            ToolShapeType aCurrentToolType = aLoadedTool.ToolClass.ShapeAngle;
            PritalioToolType aPritalioToolType = PritalioToolType.UNKNOWN;

            // When the controller reports an unknown angle, the shape is derived from the tool
            // type instead: UNI_CUTTER gives 90°, MICRO_CUTTER gives 60°, and any other type,
            // including ENDMILL_STANDARD and MILLING, gives 180°.
            if (this.m_Pritalio.ToolController.CurrentToolAngle == ToolShapeType.Unknown)
            {
                this.m_Pritalio.ToolController.GetCurrentToolType(ref aPritalioToolType);

                if (aPritalioToolType == PritalioToolType.UNI_CUTTER)
                    aCurrentToolType = ToolShapeType.Angle_90;
                else if (aPritalioToolType == PritalioToolType.MICRO_CUTTER)
                    aCurrentToolType = ToolShapeType.Angle_60;
                else
                    aCurrentToolType = ToolShapeType.Angle_180;
            }

            // Only the three handled shapes change anything; for any other shape value the loops
            // touch no instance, but the library is still saved and synced.
            foreach (ToolClass aToolClass in this.m_Pritalio.ToolLibrary.ToolDataHandler.GetAvailableToolClasses())
            {
                foreach (ToolInstance aToolInstance in this.m_Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByClass(aToolClass))
                {
                    if (aCurrentToolType == ToolShapeType.Angle_60)
                    {
                        if (aToolInstance.ToolClass.ShapeAngle == ToolShapeType.Angle_60)
                        {
                            aToolInstance.OffsetOnRamp = 0.0;
                            this.m_Pritalio.ToolLibrary.ToolDataHandler.UpdateToolInstance(aToolInstance, ToolInstanceParams.OffsetOnRamp);
                        }
                    }
                    else if (aCurrentToolType == ToolShapeType.Angle_90)
                    {
                        if (aToolInstance.ToolClass.ShapeAngle == ToolShapeType.Angle_90)
                        {
                            aToolInstance.OffsetOnRamp = 0.0;
                            this.m_Pritalio.ToolLibrary.ToolDataHandler.UpdateToolInstance(aToolInstance, ToolInstanceParams.OffsetOnRamp);
                        }
                    }
                    else if (aCurrentToolType == ToolShapeType.Angle_180)
                    {
                        if (aToolInstance.ToolClass.ShapeAngle == ToolShapeType.Angle_180)
                        {
                            aToolInstance.OffsetOnRamp = 0.0;
                            this.m_Pritalio.ToolLibrary.ToolDataHandler.UpdateToolInstance(aToolInstance, ToolInstanceParams.OffsetOnRamp);
                        }
                    }
                }
            }

            // Saving once after the loops persists all updated instances together, and the sync
            // then makes CurrentlyLoadedTool reflect the cleared offset.
            this.m_Pritalio.ToolLibrary.ToolDataHandler.Save();

            this.m_Pritalio.ToolController.SyncWithToolLibrary();

            return Result.NoError;
        }

        /// <summary>
        /// Searches the tip from ZAxis1 = 0 with a 0.5 mm initial step and a 0.0005 mm final step,
        /// then turns the found position into the cylindrical offset.
        /// </summary>
        private Result moveEndMillForTeaching()
        {
            // Move to frame
            Result aFramingResult = moveToolIntoSensor();
            if (aFramingResult != Result.NoError)
                return aFramingResult;

            this.m_Pritalio.SynchronizeMachine();

            double anUpwardValueForWidthAdjusting = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;

            // Example: a tip found at ZAxis1 = 2.3 mm stores Z2Offset_Cylindrical_mm = −2.3. A
            // later depth adjustment adds this value, so its relative move is measured from the
            // taught position.
            this.m_Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_mm = 0.0 - anUpwardValueForWidthAdjusting;

            return Result.NoError;
        }

        /// <summary>
        /// Sets the cutting depth. If a calibrated ZAxis1 position exists and no force is
        /// requested, ZAxis1 is only shifted by the change in depth. Otherwise a full run follows:
        /// prepare, search the tip near the last known height, then make a relative move of offset
        /// plus depth. The move is clamped at ZAxis1 = 0 for long tools, and the clamped remainder
        /// is stored as CylFreeDriveOffset_mm.
        /// </summary>
        public override Result AdjustDepth(double theDepth, bool theForceOperation)
        {
            if (this.IsCurrentlyAdjusting == true)
                return Result.DeviceIsBusy;

            this.m_AdjustmentSuccessful = true;
            bool isPositiveDepth = theDepth >= 0.0;

            // Fetch the ToolType
            PritalioToolType aCurrentToolType = PritalioToolType.UNKNOWN;
            // If the tool type cannot be read, the method goes on with UNKNOWN and with the depth
            // as passed, including a negative one.
            if (this.m_Pritalio.ToolController.GetCurrentToolType(ref aCurrentToolType) == Result.NoError)
            {
                // No tool or a blind tool needs no depth; the call returns NoError with the
                // success flag still true and no axis moved.
                if ((aCurrentToolType == PritalioToolType.NONE) || (aCurrentToolType == PritalioToolType.BLIND))
                    return Result.NoError;

                if (isPositiveDepth == false)
                {
                    // A negative depth (for example −1) means "use the default": the controller
                    // supplies the default depth for this tool type, and that value replaces
                    // theDepth.
                    Result aResult = this.m_Pritalio.ToolController.GetDefaultAdjustingDepth(aCurrentToolType, out theDepth);
                    if (aResult != Result.NoError)
                        return aResult;
                }
            }

            // From here on, any early return counts as failed unless a path sets the flag back to
            // true.
            this.m_AdjustmentSuccessful = false;

            // A calibrated ZATB position only has to be shifted by the depth difference
            if ((this.m_Pritalio.PritalioSettings.ToolDepthSensor.ShouldSerializeLastCalibratedZATB_mm() == true) &&
                (theForceOperation == false))
            {
                // Example: LastCalibratedZ2_mm = 4.00, current depth 0.10 and new depth 0.15 move
                // ZAxis1 to 4.05. This path returns before the try, so IsCurrentlyAdjusting and
                // the abort state are left untouched.
                if (this.m_Pritalio.ZAxis1.MoveAbsZ(this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm + theDepth -
                                                    this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm) != Result.NoError)
                {
                    return Result.ToolSensorIsNotOk;
                }

                this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = theDepth;
                this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
                return Result.NoError;
            }

            //#2858: set CylFreeDriveOffset to zero in depth adjusting process
            this.m_Pritalio.PritalioSettings.ToolDepthSensor.CylFreeDriveOffset_mm = 0.0;

            // The Appeared message is sent before the try; the finally block sends the matching
            // Disappeared message.
            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this,
                  TemporaryMessageEventArgs.Type.MILLING_DEPTH_ADJUSTMENT,
                  TemporaryMessageEventArgs.Status.Appeared);

            // The short sleep and Application.DoEvents let pending window messages, including the
            // reaction to the message just sent, be processed before the blocking hardware
            // sequence starts.
            Thread.Sleep(50);
            Application.DoEvents();

            // Marks the calibration as invalid until the full run succeeds; any failure below
            // leaves −1 in place.
            this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = -1.0;

            Result aStartUpResult;
            Result anOperationResult;

            double anUpwardValueForDepthAdjusting;
            try
            {
                //sets IsCurrentlyAdjusting to true and registers eventHandler.AbortExecutionCalled to abort proc via GUI
                aStartUpResult = this.prepareAdjusting(false, true);
                if (aStartUpResult != Result.NoError)
                    return aStartUpResult;

                // Long tools start the search 2 mm lower than the stored height, and the result
                // gets the 2 mm back. Example: stored height 5.0 starts at 3.0; a tip found at 3.2
                // is stored as 5.2.
                double aStartPosition_mm = this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCylToolCalibrationHeight_mm;
                if (ToolTypeExtensions.IsLongTool(aCurrentToolType))
                    aStartPosition_mm -= 2.0;

                this.m_Pritalio.SynchronizeMachine();

                // Move to frame
                anOperationResult = this.moveToolIntoSensor(aStartPosition_mm);
                if (anOperationResult != Result.NoError)
                    return anOperationResult;

                // moveToolIntoSensor has already stored the raw found position; this line
                // overwrites it with the corrected value.
                double aFoundPosition_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
                if (ToolTypeExtensions.IsLongTool(aCurrentToolType))
                    aFoundPosition_mm += 2.0;
                this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCylToolCalibrationHeight_mm = aFoundPosition_mm;

                // The abort flag is checked only between steps, so a user abort takes effect after
                // the current search has finished.
                if (this.HasAdjustingBeenAborted == true)
                {
                    return Result.AbortedByUser;
                }

                // Example: Z2Offset_Cylindrical_mm −2.3, depth 0.1 and a user offset of 0.02 give
                // a relative move of −2.18 mm, before any extra depth below copper.
                anUpwardValueForDepthAdjusting = this.getUpwardValueForDepthAdjusting(theDepth);

                // Only ENDMILL_STANDARD and ENDMILL_RF get an extra depth below copper, each with
                // its own setting; other tool types use the value unchanged.
                if (aCurrentToolType == PritalioToolType.ENDMILL_STANDARD)
                    anUpwardValueForDepthAdjusting += this.m_Pritalio.PritalioSettings.ToolDepthSensor.DepthBelowCopper_mm;
                else if (aCurrentToolType == PritalioToolType.ENDMILL_RF)
                    anUpwardValueForDepthAdjusting += this.m_Pritalio.PritalioSettings.ToolDepthSensor.DepthBelowCopperRF_mm;

                // The ZATB cannot go below zero: long tools keep the rest as free drive offset
                if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + anUpwardValueForDepthAdjusting < 0.0)
                {
                    // Short tools cannot go below zero at all, so the adjustment fails before any
                    // move is made.
                    if (ToolTypeExtensions.IsLongTool(aCurrentToolType) == false)
                        return Result.AdjustingValueTooSmall;

                    // Example: ZAxis1 at 0.8 mm with a move of −1.1 mm would end at −0.3. A long
                    // tool instead stores 0.3 mm as the free drive offset and moves by −0.8 to
                    // stop exactly at 0.
                    this.m_Pritalio.PritalioSettings.ToolDepthSensor.CylFreeDriveOffset_mm =
                        Math.Abs(this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + anUpwardValueForDepthAdjusting);
                    anUpwardValueForDepthAdjusting = -this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
                }

                //move Z-axe upwards
                anOperationResult = this.moveZ2Relative(anUpwardValueForDepthAdjusting);
                if (anOperationResult != Result.NoError)
                    return anOperationResult;

                // The reached position becomes the calibrated reference used by the shortcut paths
                // of AdjustDepth and AdjustWidth and by HasZATBPositionChanged.
                this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;

                // ZAxis, a different axis from ZAxis1, was lowered to the sensor height during
                // preparation and returns to 0 here; its result is not checked.
                this.m_Pritalio.ZAxis.MoveAbsZ(0.0);

                // Store the new height packages
                this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = -1.0;
                // Depth and width adjustments exclude each other: a depth adjustment sets the
                // width value to −1, and AdjustWidth does the reverse.
                this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = theDepth;

                this.m_AdjustmentSuccessful = true;
                return Result.NoError;
            }

            finally
            {
                //stop the motor
                this.m_Pritalio.SpindleMotor.SwitchOff(false, false);

                this.m_Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
                this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);

                //notify the adjuster, that visibility must be recovered
                this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this,
                        TemporaryMessageEventArgs.Type.MILLING_DEPTH_ADJUSTMENT,
                        TemporaryMessageEventArgs.Status.Disappeared);

                // Reset the abort issue
                this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;

                this.IsCurrentlyAdjusting = false;
                // Any return before the final success line, including user aborts and hardware
                // errors, leaves the flag false and so reports Aborted.
                if (this.m_AdjustmentSuccessful == true)
                {
                    // Reset the abort issue
                    this.AdjustAbortState = ToolExchange.AbortState.NotAborted;
                }
                else
                {
                    // Indicate adjustment abort
                    this.AdjustAbortState = ToolExchange.AbortState.Aborted;
                }
            }
        }

        #region heightAdjusting

        /// <summary>
        /// Brings the machine into measuring state and sets IsCurrentlyAdjusting; resetting that
        /// flag is left to the caller's finally block. The sequence is: air over the sensor, ZAxis1
        /// to 0 (optionally referenced), XY to the sensor, spindle rotation, ZAxis lowered to the
        /// sensor height, then a wait so that at least 4 s pass. The abort flag is checked between
        /// the stages.
        /// </summary>
        private Result prepareAdjusting(bool isCurrentlyTeaching, bool isReferencing)
        {
            // Refuses re-entry while another adjustment runs. The public callers already refuse
            // it before entering their try block.
            if (this.IsCurrentlyAdjusting == true)
                return Result.DeviceIsBusy;

            // Handler for the abort issue
            this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;
            // Removing the handler before adding it keeps repeated preparations from registering
            // it twice.
            this.m_Pritalio.AbortExecutionCalled += this.m_AbortExecutionEventHandler;
            this.IsCurrentlyAdjusting = true;
            this.AdjustAbortState = ToolExchange.AbortState.NotAborted;

            // Blow the sensor free
            this.m_Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
            // The sealing air is pulsed twice: on 0.7 s, off 0.7 s, on 1.0 s, then off. This takes
            // about 2.4 s before the timer starts.
            this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.On);
            Thread.Sleep(700);
            this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
            Thread.Sleep(700);
            this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.On);
            Thread.Sleep(1000);
            this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);

            this.m_Pritalio.SynchronizeMachine();

            // Timing starts after the air pulses, so the 4 s minimum below is counted from here
            // and not from the start of the method.
            Stopwatch aStopWatch = new Stopwatch();
            aStopWatch.Start();

            if (this.HasAdjustingBeenAborted == true)
                return Result.AbortedByUser;

            // Both stored adjustment values are invalidated before moving, so an interrupted run
            // never leaves an old width or depth marked as adjusted.
            this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = -1.0;
            this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = -1.0;

            // Move the ZATB to its zero position
            Result aZATBResult = this.m_Pritalio.ZAxis1.MoveAbsZ(0.0);
            // The reference run happens even when the move to 0 failed, and its own result is not
            // checked; only the MoveAbsZ result decides whether to go on.
            if (isReferencing == true)
            {
                this.m_Pritalio.ZAxis1.MoveToReference();
            }

            if (aZATBResult != Result.NoError)
                return aZATBResult;

            if (this.HasAdjustingBeenAborted == true)
                return Result.AbortedByUser;

            // Move to the sensor position
            Result aMoveResult = this.m_Pritalio.Movement.MoveAbs(this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm);
            // The machine is synchronized before the move result is checked, so the XY move has
            // finished either way.
            this.m_Pritalio.SynchronizeMachine();
            if (aMoveResult != Result.NoError)
                return aMoveResult;

            // The tool type picks the spindle speed below. ENDMILL_RF uses
            // RotationWhenMeasuringRF_rpm and every other type uses RotationWhenMeasuring_rpm; a
            // setting of 0 leaves the spindle off.
            PritalioToolType aToolType = PritalioToolType.UNKNOWN;
            this.m_Pritalio.ToolController.GetCurrentToolType(ref aToolType);

            Result aTempResult;

            // Start the rotation
            if ((this.m_Pritalio.PritalioSettings.ToolDepthSensor.RotationWhenMeasuring_rpm > 0) &&
                (aToolType != PritalioToolType.ENDMILL_RF))
            {
                if ((aTempResult = this.m_Pritalio.SpindleMotor.SetRotation(
                    this.m_Pritalio.PritalioSettings.ToolDepthSensor.RotationWhenMeasuring_rpm, false)) != Result.NoError)
                {
                    return aTempResult;
                }
            }
            else if ((this.m_Pritalio.PritalioSettings.ToolDepthSensor.RotationWhenMeasuringRF_rpm > 0) &&
                     (aToolType == PritalioToolType.ENDMILL_RF))
            {
                if ((aTempResult = this.m_Pritalio.SpindleMotor.SetRotation(
                    this.m_Pritalio.PritalioSettings.ToolDepthSensor.RotationWhenMeasuringRF_rpm, false)) != Result.NoError)
                {
                    return aTempResult;
                }
            }

            // Approach the sensor height with reduced speed for the last 3 mm
            if (this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPositionZ_mm - 3.0 > 0.0)
            {
                // Example: SensorPositionZ_mm = 10 and JumpSpeedZ_mm_s = 50 move fast to 7, then
                // cover the last 3 mm at 5 mm/s. If the sensor height is 3 mm or less, the whole
                // move runs at the normal speed.
                this.m_Pritalio.ZAxis.MoveAbsZ(this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPositionZ_mm - 3.0);
                this.m_Pritalio.MotionIO.SetAxisVelocity(this.m_Pritalio.ZAxis.ZAxisCode,
                                                         this.m_Pritalio.PritalioSettings.JumpSpeedZ_mm_s / 10.0);
            }
            this.m_Pritalio.ZAxis.MoveAbsZ(this.m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPositionZ_mm);
            // Restores the Z speed settings, undoing the reduced velocity set above.
            SettingSynchronization.setZSpeedValues(this.m_Pritalio, this.m_Pritalio.PritalioSettings);

            Thread.Sleep(50);
            // The sealing air is already off after the pulses; this switch-off between short
            // pauses repeats that state after the Z moves.
            this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
            Thread.Sleep(50);

            if (aMoveResult != Result.NoError)
                return aMoveResult;

            if (this.HasAdjustingBeenAborted == true)
                return Result.AbortedByUser;

            // Wait until at least 4 s have passed since the start of the preparation
            aStopWatch.Stop();
            // The timer runs only during each 100 ms sleep, so time spent inside
            // Application.DoEvents is not counted toward the 4 s.
            while (aStopWatch.ElapsedMilliseconds <= 4000)
            {
                Application.DoEvents();
                aStopWatch.Start();
                Thread.Sleep(100);
                aStopWatch.Stop();
            }

            return Result.NoError;
        }


        /// <summary>
        /// Relative ZAxis1 move for a depth, built from the taught cylindrical offset plus the
        /// wanted depth plus one correction. That correction is the tool's own ramp offset if it is
        /// at least 1 µm in size, otherwise the user offset from the settings.
        /// </summary>
        private double getUpwardValueForDepthAdjusting(double theWantedDepth_mm)
        {
            double anUpwardValueForDepthAdjusting = this.m_Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_mm;

            anUpwardValueForDepthAdjusting += theWantedDepth_mm;

            // The loaded tool is dereferenced without a null check.
            ToolInstance aCurrentTool = this.m_Pritalio.ToolController.CurrentlyLoadedTool;

            // Example: an OffsetOnRamp of 0.0004 counts as unset, so the user offset is added; an
            // OffsetOnRamp of −0.03 is added instead of the user offset.
            if (Math.Abs(aCurrentTool.OffsetOnRamp) < 0.001)
            {
                anUpwardValueForDepthAdjusting += this.m_Pritalio.PritalioSettings.ToolDepthSensor.Z2Offset_Cylindrical_User_mm;
            }
            else
            {
                anUpwardValueForDepthAdjusting += aCurrentTool.OffsetOnRamp;
            }

            return anUpwardValueForDepthAdjusting;
        }



        /// <summary>
        /// Teaching search: it always starts at ZAxis1 = 0 with the fixed 0.5 mm and 0.0005 mm
        /// steps, and the found position is dropped.
        /// </summary>
        private Result moveToolIntoSensor()
        {
            double aFoundPosition; // Would be only interesting, when referencing, but not needed here.
            return this.moveToToolTip(0.0, 0.5, 0.0005, out aFoundPosition);
        }

        /// <summary>
        /// Search used by the depth and width adjustments. A positive start means the tip is
        /// expected close by, so the initial step shrinks to 0.1 mm; a start of 0 keeps 0.5 mm, and
        /// a negative start is raised to 0 with 0.5 mm.
        /// </summary>
        private Result moveToolIntoSensor(double theStartPosition)
        {
            double anInitialStepSize_mm = 0.5;
            if (theStartPosition < 0.0)
            {
                theStartPosition = 0.0;
            }
            else if (theStartPosition > 0.0)
            {
                anInitialStepSize_mm = 0.1;
            }

            double aFoundPosition;
            Result aResult = this.moveToToolTip(theStartPosition, anInitialStepSize_mm,
                                                this.m_Pritalio.PritalioSettings.ToolDepthSensor.ToolSensorFinalStepSize_mm,
                                                out aFoundPosition);

            // A non-negative found position is stored as the start height for the next search.
            if (aFoundPosition >= 0.0)
            {
                this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCylToolCalibrationHeight_mm = aFoundPosition;
            }

            return aResult;
        }

        /// <summary>
        /// Move the tool tip to the current tool sensor.
        /// </summary>
        /// <param name="theStartPosition_mm">ZATB position to start the search at</param>
        /// <param name="theInitStep_mm">Initial step size in mm</param>
        /// <param name="theAccuracy_mm">Step size at which the search ends</param>
        /// <param name="theZATBPosition">Found ZATB position</param>
        /// <returns>NoError if success</returns>
        private Result moveToToolTip(double theStartPosition_mm, double theInitStep_mm, double theAccuracy_mm,
                                     out double theZATBPosition)
        {
            //moves axis up or down until a tolerated sensor value is reached

            double aSensorValue_V = -1.0;
            // Bisection search. While the sensor reads exactly 0, ZAxis1 steps down by the current
            // step. On any other reading the step is halved and ZAxis1 steps up while the reading
            // is positive. Example with 0.5/0.0005: the tenth halving gives 0.00049 mm, below the
            // accuracy, and ends the search. A negative reading moves nothing and only halves the
            // step.
            double anActualMoveStep_mm = theInitStep_mm;
            theZATBPosition = 0.0;

            //okay, if it started above or below a certain position
            if (theStartPosition_mm <= this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm)
            {
                // A start above MaxZ2Position_mm is not approached; the search then begins
                // wherever ZAxis1 already stands.
                this.m_Pritalio.ZAxis1.MoveAbsZ(theStartPosition_mm);
            }

            //first, read the sensor value
            Result aResultOfAlignmentProcess = this.readCurrentSensorValue(out aSensorValue_V, 2);
            if (aResultOfAlignmentProcess != Result.NoError)
                return aResultOfAlignmentProcess;

            Result aMoveResult;

            //move until the sensor says that the position can be tolerated
            while (anActualMoveStep_mm > theAccuracy_mm)
            {
                // Only an exact 0.0 counts as "tip not reached"; any positive voltage switches to
                // the halving branch.
                if (aSensorValue_V == 0.0)
                {
                    aMoveResult = this.moveZ2Relative(-anActualMoveStep_mm);
                    if (aMoveResult != Result.NoError)
                        return aMoveResult;

                    aResultOfAlignmentProcess = this.readCurrentSensorValue(out aSensorValue_V, 2);
                    if (aResultOfAlignmentProcess != Result.NoError)
                        return aResultOfAlignmentProcess;
                }
                else
                {
                    anActualMoveStep_mm /= 2.0;
                    if (anActualMoveStep_mm < theAccuracy_mm)
                        break;

                    while (aSensorValue_V > 0.0)
                    {
                        aMoveResult = this.moveZ2Relative(anActualMoveStep_mm);
                        if (aMoveResult != Result.NoError)
                            return aMoveResult;

                        aResultOfAlignmentProcess = this.readCurrentSensorValue(out aSensorValue_V, 2);
                        if (aResultOfAlignmentProcess != Result.NoError)
                            return aResultOfAlignmentProcess;
                    }
                }
            }

            //tip got visible: recycle absolute position
            theZATBPosition = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;

            return Result.NoError;
        }

        /// <summary>
        /// Checks that a relative ZAxis1 move stays within 0 and MaxZ2Position_mm, then runs it
        /// with the configured stick-slip method. Without a matching method it makes a plain move
        /// and synchronizes.
        /// </summary>
        private Result moveZ2Relative(double theZStep_mm)
        {
            if (theZStep_mm >= 0.0)
            {
                // Only upward moves are checked against the maximum. The error differs by tool:
                // ENDMILL_RF gets AdjustingValueTooLarge, every other type gets
                // ZAxesGeometricalLimitReached.
                if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm >
                    this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm)
                {
                    PritalioToolType tooLtype = PritalioToolType.UNKNOWN;
                    this.m_Pritalio.ToolController.GetCurrentToolType(ref tooLtype);
                    if (tooLtype == PritalioToolType.ENDMILL_RF)
                        return Result.AdjustingValueTooLarge;

                    return Result.ZAxesGeometricalLimitReached;
                }
            }
            else if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm < 0.0)
            {
                // tolerate a deviation of 1 µm below zero
                if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm + 0.001 < 0.0)
                    return Result.ZAxesGeometricalLimitReached;

                // Example: at 0.0005 mm a step of −0.001 would end at −0.0005, which is within the
                // 1 µm tolerance, so the step becomes −0.0005 and stops exactly at 0.
                theZStep_mm = -this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
            }

            // The limits above are checked on the requested step only; the compensating helpers
            // run their own bounds checks for the extra overshoot distance.
            if (m_Pritalio.PritalioSettings.ToolDepthSensor.ZATBStickSlipType == ToolSensorStickSlipType.Pull)
                return moveZ2pull(theZStep_mm);
            else if (m_Pritalio.PritalioSettings.ToolDepthSensor.ZATBStickSlipType == ToolSensorStickSlipType.MinPull)
                return moveZ2minPull(theZStep_mm);
            else if (m_Pritalio.PritalioSettings.ToolDepthSensor.ZATBStickSlipType == ToolSensorStickSlipType.BothDirection)
                return moveZ2bidirect(theZStep_mm);

            Result aResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm);
            this.m_Pritalio.SynchronizeMachine();

            return aResult;
        }

        /// <summary>
        /// Pull mode: an upward step overshoots by the compensation distance and then comes back
        /// down, so every upward step ends with a downward approach. Downward steps and zero steps
        /// are made directly.
        /// </summary>
        private Result moveZ2pull(double theZStep_mm)
        {
            Result aResult;

            double aStickSlipDistance_mm = this.m_Pritalio.PritalioSettings.ToolDepthSensor.ZATBStickSlipComp_mm;
            bool shouldPull = false;

            // Moving up: overshoot by the stick slip distance and pull back, if the maximal position is not exceeded
            if ((theZStep_mm > 0.0) &&
                (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm + aStickSlipDistance_mm <=
                 this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm))
            {
                shouldPull = true;
            }

            // A zero compensation distance turns every step into a plain move.
            if (aStickSlipDistance_mm == 0.0)
                shouldPull = false;

            if (shouldPull)
            {
                // Example: a step of 0.25 with a distance of 0.02 moves +0.27 and then −0.02. If
                // the overshoot would pass the maximum, the plain move below is made instead.
                aResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm + aStickSlipDistance_mm);
                if (aResult != Result.NoError)
                    return aResult;

                return this.m_Pritalio.ZAxis1.MoveRelZ(-aStickSlipDistance_mm);
            }

            aResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm);
            this.m_Pritalio.SynchronizeMachine();

            return aResult;
        }

        /// <summary>
        /// Min-pull mode: upward steps behave as in pull mode. Downward steps get an overshoot only
        /// if they are no larger than the compensation distance; larger downward steps are made
        /// directly.
        /// </summary>
        private Result moveZ2minPull(double theZStep_mm)
        {
            double aStickSlipDistance_mm = this.m_Pritalio.PritalioSettings.ToolDepthSensor.ZATBStickSlipComp_mm;
            Result aResult;
            bool shouldPull = false;

            // A downward step uses the overshoot only when the step is no larger than the
            // compensation distance and position + step + distance does not exceed MaxZ2Position_mm.
            if (theZStep_mm <= 0.0)
            {
                if (Math.Abs(theZStep_mm) <= aStickSlipDistance_mm)
                {
                    shouldPull = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm + aStickSlipDistance_mm <=
                                 this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm;
                }
            }
            else if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm + aStickSlipDistance_mm <=
                     this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm)
            {
                shouldPull = true;
            }

            if (aStickSlipDistance_mm == 0.0)
                shouldPull = false;

            if (shouldPull)
            {
                // For a negative step this moves up by distance + step (for example 0.02 + (−0.01)
                // = 0.01 mm) and then back by the distance, for a net move of |step| downward.
                if (theZStep_mm < 0.0)
                    aResult = this.m_Pritalio.ZAxis1.MoveRelZ(aStickSlipDistance_mm + theZStep_mm);
                else
                    aResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm + aStickSlipDistance_mm);

                if (aResult != Result.NoError)
                    return aResult;

                return this.m_Pritalio.ZAxis1.MoveRelZ(-aStickSlipDistance_mm);
            }

            //just keep the profile
            aResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm);
            this.m_Pritalio.SynchronizeMachine();

            return aResult;
        }

        /// <summary>
        /// Bidirectional mode: downward steps overshoot downward and return upward, and upward
        /// steps overshoot upward and return downward. The net move equals the step, but the last
        /// motion always runs against the step's direction.
        /// </summary>
        private Result moveZ2bidirect(double theZStep_mm)
        {
            double aStickSlipDistance_mm = this.m_Pritalio.PritalioSettings.ToolDepthSensor.ZATBStickSlipComp_mm;
            Result aResult;
            bool shouldPull;

            if (theZStep_mm <= 0.0)
            {
                // Downward overshoot is allowed while position + step − distance stays at or above
                // zero, which bounds the real lowest point of the overshoot.
                shouldPull = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm - aStickSlipDistance_mm >= 0.0;
            }
            else
            {
                shouldPull = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + theZStep_mm + aStickSlipDistance_mm <=
                             this.m_Pritalio.PritalioSettings.ToolDepthSensor.MaxZ2Position_mm;
            }

            if (aStickSlipDistance_mm == 0.0)
                shouldPull = false;

            if (shouldPull)
            {
                if (theZStep_mm < 0.0)
                {
                    // Example: a step of −0.25 with a distance of 0.02 moves −0.27 and then +0.02.
                    aResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm - aStickSlipDistance_mm);
                    if (aResult != Result.NoError)
                        return aResult;

                    return this.m_Pritalio.ZAxis1.MoveRelZ(aStickSlipDistance_mm);
                }

                // A step of exactly 0 that passes the downward check also ends up here; it moves
                // up by the distance and back down to the same position.
                aResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm + aStickSlipDistance_mm);
                if (aResult != Result.NoError)
                    return aResult;

                return this.m_Pritalio.ZAxis1.MoveRelZ(-aStickSlipDistance_mm);
            }

            aResult = this.m_Pritalio.ZAxis1.MoveRelZ(theZStep_mm);
            this.m_Pritalio.SynchronizeMachine();

            return aResult;
        }
        #endregion
        #region common

        /// <summary>
        /// Read the current sensor value
        /// </summary>
        /// <param name="theSensorValue_V">Measured tool sensor value in V</param>
        /// <param name="theMode">Selects the machine parameter to read:
        /// 0 and 1: alternative sensor parameters,
        /// other values: standard sensor parameter</param>
        /// <returns>NoError if success</returns>
        private Result readCurrentSensorValue(out double theSensorValue_V, int theMode)
        {
            // −1 marks "not read yet", so the loop runs until a parse succeeds or five reads have
            // been made. Each read is preceded by a machine synchronization so the value matches
            // the settled axis.
            theSensorValue_V = -1;

            string aSensorValue_String = "";

            //limit to 5 tries
            int aCounter = 0;

            this.m_Pritalio.SynchronizeMachine();

            // Every caller in this class passes mode 2, so only the standard parameter is read.
            while ((theSensorValue_V == -1) && (aCounter < 5))
            {
                if (theMode == 0)
                    this.m_Pritalio.ReadMachineParameterValue(113, out aSensorValue_String);
                else if (theMode == 1)
                    this.m_Pritalio.ReadMachineParameterValue(114, out aSensorValue_String);
                else
                    this.m_Pritalio.ReadMachineParameterValue(110, out aSensorValue_String);

                this.m_Pritalio.SynchronizeMachine();

                try
                {
                    aCounter++;
                    // The invariant culture makes the parse expect '.' as decimal separator,
                    // whatever the system locale.
                    theSensorValue_V = Double.Parse(aSensorValue_String, System.Globalization.CultureInfo.InvariantCulture);
                }
                catch
                {
                    theSensorValue_V = -1;
                    if (aCounter == 5)
                    {
                        // Only the fifth failed parse in a row returns an error; earlier failures
                        // simply read the parameter again.
                        return Result.ToolSensorValueNotReadable;
                    }
                }
            }

            return Result.NoError;
        }

        /// <summary>
        /// Show/Configure Settings Dialog
        /// </summary>
        /// <param name="theWindowOwner">Window owner for this dialog</param>
        public override Result ShowConfigDialog(Form theWindowOwner)
        {
            // Creates default sensor settings if none exist, so the property grid always has an
            // object to show.
            if (this.m_Pritalio.PritalioSettings.ToolDepthSensor == null)
                this.m_Pritalio.PritalioSettings.ToolDepthSensor = new PritalioSettings_ToolDepthSensor();

            ThreadSafeAccess.InvokeIfRequired(theWindowOwner, () =>
            {
                PropertyGridHost aPropertyGridHost = new PropertyGridHost();
                aPropertyGridHost.SetPropertyGridContent(this.m_Pritalio.PritalioSettings.ToolDepthSensor);
                aPropertyGridHost.ShowDialog(theWindowOwner);
            });

            return Result.NoError;
        }

     
        /// <summary>
        /// Show the teach dialog
        /// </summary>
        public override Result ShowTeachingDialog()
        {
            // Starts the interactive teaching controller in advanced mode on the main application
            // form; the teaching flow itself runs in that controller.
            TeachToolSensorController aTeachController = new TeachToolSensorController(m_Pritalio);
            aTeachController.StartStep(m_Pritalio.MainApplicationForm, SetUpControllerMode.Advanced);

            return Result.NoError;
        }

        /// <summary>
        /// Adjust the width to the defined value. Tool is then used for operation as needed.
        /// </summary>
        /// <param name="theMillingWidth_mm">Defined milling width in mm.</param>
        /// <param name="theToolAngle_deg">Tool angle in degree.</param>
        /// <param name="theForceOperation">
        /// True for cases like tool type changed, so no milling operation is possible.
        /// False V-Tools for Milling Functions
        /// </param>
        /// <returns></returns>
        public override Result AdjustWidth(double theMillingWidth_mm, double theToolAngle_deg, bool theForceOperation)
        {
            if (this.IsCurrentlyAdjusting == true)
                return Result.DeviceIsBusy;

            // Sets the milling width for a V-shaped tool. If a calibrated position exists and no
            // force is requested, ZAxis1 is only moved back when its position has changed.
            // Otherwise the tip is searched and ZAxis1 is moved by the calibrated offset plus a
            // width term based on the tool angle.
            this.m_AdjustmentSuccessful = true;

            // A calibrated ZATB only has to be moved back, if its position has changed
            if ((this.m_Pritalio.PritalioSettings.ToolDepthSensor.ShouldSerializeLastCalibratedZATB_mm() == true) &&
                (theForceOperation == false))
            {
                // The position check goes through the adjuster held by the tool controller, not
                // through this instance directly.
                if (this.m_Pritalio.ToolController.MillingDepthAdjuster.HasZATBPositionChanged == false)
                    return Result.NoError;

                Result aMoveResult = this.m_Pritalio.ZAxis1.MoveAbsZ(this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm);
                this.m_Pritalio.SynchronizeMachine();
                if (aMoveResult != Result.NoError)
                    return Result.ToolSensorIsNotOk;

                return Result.NoError;
            }

            this.m_AdjustmentSuccessful = false;
            // Marks the calibration as invalid before the run; any failure below leaves −1 in
            // place.
            this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = -1.0;

            // This fetches the pure depth value which is adjusted
            PritalioToolType aCurrentToolType = PritalioToolType.UNKNOWN;
            if (this.m_Pritalio.ToolController.GetCurrentToolType(ref aCurrentToolType) == Result.NoError)
            {
                // Long tools and non-milling tools are refused, so the later check for a move
                // below zero needs no long-tool fallback.
                if ((ToolTypeExtensions.IsLongTool(aCurrentToolType) == true) ||
                    (ToolTypeExtensions.IsMillingTool(aCurrentToolType) == false))
                    return Result.WrongTool;

                if (aCurrentToolType == PritalioToolType.NONE)
                    return Result.NoError;
            }

            this.m_Pritalio.PritalioSettings.ToolDepthSensor.CylFreeDriveOffset_mm = 0.0;

            this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this,
                  TemporaryMessageEventArgs.Type.MILLING_DEPTH_ADJUSTMENT,
                  TemporaryMessageEventArgs.Status.Appeared);

            Thread.Sleep(50);
            Application.DoEvents();

            // The tool angle is set before the width check, so even a call with width 0 updates
            // CurrentToolAngle for the later offset calculation.
            this.setCurrentToolAngle(theToolAngle_deg);

            // This return happens after the Appeared message and outside the try, so the
            // Disappeared message is sent here and the abort state is not updated.
            if (theMillingWidth_mm <= 0.0)
            {
                this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this,
                    TemporaryMessageEventArgs.Type.MILLING_DEPTH_ADJUSTMENT,
                    TemporaryMessageEventArgs.Status.Disappeared);
                return Result.NoError;
            }

            Result aStartUpResult;
            Result anOperationResult;
            double anUpwardValueForWidthAdjusting;
            try
            {
                //reset all values and start up chip
                aStartUpResult = this.prepareAdjusting(false, true);
                if (aStartUpResult != Result.NoError)
                    return aStartUpResult;

                // A stored positive height starts the search close to the tip with a 0.1 mm step;
                // otherwise it begins at 0 with 0.5 mm.
                if (this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastToolCalibrationHeight_mm > 0.0)
                {
                    anOperationResult = this.moveToolIntoSensor(this.m_Pritalio.PritalioSettings.ToolDepthSensor.
                                                                LastToolCalibrationHeight_mm);
                }
                else
                {
                    anOperationResult = this.moveToolIntoSensor();
                }

                this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.On);

                if (anOperationResult != Result.NoError)
                    return anOperationResult;

                if (this.HasAdjustingBeenAborted == true)
                {
                    return Result.AbortedByUser;
                }

                // Depends on the angle set above, the calibrated values for that angle, the
                // material surface thickness and the tool's ramp offset.
                anUpwardValueForWidthAdjusting = this.getUpwardValueForWidthAdjusting(theMillingWidth_mm);

                if (this.m_Pritalio.ZAxis1.ExpectedZPosition_mm + anUpwardValueForWidthAdjusting < 0.0)
                    return Result.AdjustingValueTooSmall;

                this.m_Pritalio.SynchronizeMachine();

                anOperationResult = this.moveZ2Relative(anUpwardValueForWidthAdjusting);
                if (anOperationResult != Result.NoError)
                    return anOperationResult;

                this.m_Pritalio.PritalioSettings.ToolDepthSensor.LastCalibratedZ2_mm = this.m_Pritalio.ZAxis1.ExpectedZPosition_mm;
                this.m_Pritalio.SynchronizeMachine();

                this.m_Pritalio.ZAxis.MoveAbsZ(0.0);

                // Width and depth exclude each other, so the depth value is invalidated here.
                this.m_Pritalio.ToolController.CurrentAdjustedWidthValue_mm = theMillingWidth_mm;
                this.m_Pritalio.ToolController.CurrentAdjustedDepthValue_mm = -1.0;

                this.m_AdjustmentSuccessful = true;
                return Result.NoError;
            }
            finally
            {
                //stop the motor
                this.m_Pritalio.SpindleMotor.SwitchOff(false, false);

                this.m_Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
                this.m_Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);

                //reset visibility of main window
                this.m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(this,
                    TemporaryMessageEventArgs.Type.MILLING_DEPTH_ADJUSTMENT,
                    TemporaryMessageEventArgs.Status.Disappeared);

                // Reset the abort issue
                this.m_Pritalio.AbortExecutionCalled -= this.m_AbortExecutionEventHandler;


                this.IsCurrentlyAdjusting = false;
                // Only a run that reached the success line reports NotAborted; every other exit
                // inside the try reports Aborted.
                if (this.m_AdjustmentSuccessful == true)
                {
                    this.AdjustAbortState = ToolExchange.AbortState.NotAborted;
                }
                else
                {
                    // Indicate adjustment abort
                    this.AdjustAbortState = ToolExchange.AbortState.Aborted;
                }
            }
        }

        /// <summary>
        /// Relative ZAxis1 move for a width. It starts from the calibrated offset and calibrated
        /// width of the 90° tool, or of the 60° tool when that angle is current; any other angle
        /// uses the 90° values. The surface thickness, if specified, is added, then either the
        /// tool's ramp offset or the user offset for 60°/90° is added, then the width term.
        /// </summary>
        private double getUpwardValueForWidthAdjusting(double theMillingWidth_mm)
        {
            double anUpwardValueForWidthAdjusting = this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.CalibratedOffset_mm;
            // Example for 90°: a calibrated width of 0.20 and a wanted width of 0.30 add (0.30 −
            // 0.20) / 2 = 0.05 mm. A narrower wanted width gives a negative term.
            double aWidthOffset_mm = (theMillingWidth_mm - this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.CalibratedMillingWidth_mm) / 2.0;

            if (this.m_Pritalio.ToolController.CurrentToolAngle == ToolShapeType.Angle_60)
            {
                anUpwardValueForWidthAdjusting = this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.CalibratedOffset_mm;
                // Example for 60°: 2·tan(0.62831853072) ≈ 1.453, so a width difference of 0.10
                // adds about 0.069 mm.
                aWidthOffset_mm = (theMillingWidth_mm - this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.CalibratedMillingWidth_mm) / (2.0 * Math.Tan(0.62831853072));
            }

            // Consider the surface thickness of the material
            if (this.m_Pritalio.PritalioSettings.Material.SurfaceThickness_mmSpecified)
            {
                anUpwardValueForWidthAdjusting += this.m_Pritalio.PritalioSettings.Material.SurfaceThickness_mm;
            }

            ToolInstance tI = this.m_Pritalio.ToolController.CurrentlyLoadedTool;

            // With no ramp offset set, a tool angle other than 60° or 90° gets no user offset at
            // all.
            if (Math.Abs(tI.OffsetOnRamp) < 0.001)
            {
                ToolShapeType theToolTypeShapeAngle = this.m_Pritalio.ToolController.CurrentToolAngle;

                if (theToolTypeShapeAngle == ToolShapeType.Angle_60)
                    anUpwardValueForWidthAdjusting += this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_60Deg.UserGeneralOffset_mm;
                else if (theToolTypeShapeAngle == ToolShapeType.Angle_90)
                    anUpwardValueForWidthAdjusting += this.m_Pritalio.PritalioSettings.ToolDepthSensor.CalibratedValues_90Deg.UserGeneralOffset_mm;
            }
            else
            {
                anUpwardValueForWidthAdjusting += tI.OffsetOnRamp;
            }

            anUpwardValueForWidthAdjusting += aWidthOffset_mm;

            return anUpwardValueForWidthAdjusting;
        }

        /// <summary>
        /// Adjust the depth at the defined distance. Tool is then used for operation as wanted.
        /// </summary>
        /// <param name="theDistance_mm">Defined distance in mm.</param>
        /// <param name="theForceOperation">
        /// True for cases like tool type changed, so no operation is possible.
        /// False V-Tools for operation
        /// </param>
        /// <returns></returns>
        public override Result AdjustAtDistance(double theDistance_mm, bool theForceOperation)
        {
            // Not supported by this machine
            return Result.NotSupportedFeature;
        }

        /// <summary>
        /// Calculate tool compensation values
        /// </summary>
        /// <param name="theToolType">Type of tool (endmill,cutter,..)</param>
        /// <param name="theWantedValue_mm">Wanted value, e.g. widht/depth in mm</param>
        /// <param name="theMeasuredValue_mm">Measured value, e.g. width/depth in mm</param>
        /// <param name="theCompensationOffset_mm">Calculated compensation offset for operations</param>
        /// <returns>Result</returns>
        public override Result CalculateToolCompensation(ToolShapeType theToolType,
            double theWantedValue_mm, double theMeasuredValue_mm,
           out double theCompensationOffset_mm)
        {
            // Turns a wanted width into an offset by tool shape. Example with 0.2 mm: 90° gives
            // 0.1, 60° gives 0.2 / 1.453 ≈ 0.138, 180° gives 0.2, and any other shape leaves 0.0.
            // The result does not depend on the measured value.
            theCompensationOffset_mm = 0.0;

            switch (theToolType)
            {
                case ToolShapeType.Angle_90:
                    theCompensationOffset_mm = theWantedValue_mm / 2;
                    break;
                case ToolShapeType.Angle_60:
                    theCompensationOffset_mm = theWantedValue_mm / (2.0 * Math.Tan(0.62831853072));
                    break;
                case ToolShapeType.Angle_180:
                    theCompensationOffset_mm = theWantedValue_mm;
                    break;
            }

            return Result.NoError;
        }

        /// <summary>
        /// Calculates if a defined clearange distance for creation of a ramp can be achieved.
        /// </summary>
        /// <param name="theOffsetOnRamp_mm">Defined offset for creating the ramp.</param>
        /// <param name="theTool">Tool for representing the angle.</param>
        /// <param name="theIsPossible">Possibility.</param>
        /// <returns>Result of calculation.</returns>
        public override Result IsOffsetOnRampForWidthPossible(double theOffsetOnRamp_mm, ToolInstance theTool,
            out bool theIsPossible)
        {
            // Always reports the ramp offset as not possible, while still returning NoError.
            theIsPossible = false;
            return Result.NoError;
        }

        #endregion
    }
}
