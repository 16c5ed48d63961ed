using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.SettingsManagement
{
    /******************************************************************
     * File        : SettingSynchronization.cs
     * Purpose     : methods to synchronize pritalio settings with the pritalio machine
    ******************************************************************/
    // -----------------------------------------------------------------------------
    /// <summary>synchronize Settings</summary>
    // -----------------------------------------------------------------------------
    [ComVisible(false)]
    public static class SettingSynchronization
    {
        /// <summary>
        /// call this function after loading new pritalio settings to synchronize these settings to the machine
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings to use</param>
        /// <param name="doSyncCorrection">true to synchronize the 2d correction from the settings; false to not touch the 2d correction</param>
        /// <returns>the result of this operation</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result synchronizeAllSettingsToMachine(PritalioController thePritalio, Settings theSettings,
            bool doSyncCorrection)
        {
            theSettings.IsCurrentlySynchronizing = true;
            // On pens that cannot remove the depth limiter, the limiter state is forced to
            // DoesNotExist before anything is sent.
            if (!thePritalio.Pen.SupportsRemovingDepthLimiter)
            {
                theSettings.IsDepthLimiterMounted = State.TripleState.DoesNotExist;
            }

            Result result;

            // Each step runs in this fixed order and stops at the first error. Every early return
            // clears IsCurrentlySynchronizing again. The times, resolution and soft frame are only
            // sent when the settings hold usable values; otherwise the step is skipped and the
            // machine keeps what it has.
            if (theSettings.MillingTimes != null && theSettings.MillingTimes.Length >= 4)
            {
                result = setMillingTimes(thePritalio, theSettings);
                if (result != Result.Ok)
                {
                    theSettings.IsCurrentlySynchronizing = false;
                    return result;
                }
            }

            //---- dispense waittime should be added at the end of a "milling" operation, so in the drilling times
            if (thePritalio != null && thePritalio.Dispenser!= null && thePritalio.Dispenser.IsInDispenseMode)
            {
                theSettings.DrillingTimes = new Double[4];
                // In dispense mode the drilling times are replaced by a fresh array of four zeros,
                // with only the pen-up wait set. Because index 0 is then 0, which is not below 0,
                // setDrillingTimes always sends these times. For example,
                // DispenseWaitTimeBeforePenUp_ms = 150 sends (0, 0, 150, 0), and a negative wait
                // is clamped to 0.
                theSettings.DrillingTimes[2] = Math.Max(0, theSettings.DispenseWaitTimeBeforePenUp_ms);
            }
            //--- use in any case the drilling times to protect against the windows startup mode (which was set wrongly at the end of the development)!!!
            if (theSettings.DrillingTimes != null &&
                theSettings.DrillingTimes.Length >= 4)
            {
                result = setDrillingTimes(thePritalio, theSettings);
                if (result != Result.Ok)
                {
                    theSettings.IsCurrentlySynchronizing = false;
                    return result;
                }
            }

            result = synchronizeMovementValues(thePritalio, theSettings);
            if (result != Result.Ok)
            {
                theSettings.IsCurrentlySynchronizing = false;
                return result;
            }

            // The resolution is only sent when both X and Y are positive. Z is additionally sent
            // only when it is positive and the Z axis can move.
            if (theSettings.ScaledResolution_mm != null && theSettings.ScaledResolution_mm.X > 0.0 &&
                theSettings.ScaledResolution_mm.Y > 0.0)
            {
                result = setScaledResolution(thePritalio, theSettings);
                if (result != Result.Ok)
                {
                    theSettings.IsCurrentlySynchronizing = false;
                    return result;
                }
            }

            // The soft frame is only sent when XMax and YMax are positive and ZMax is 0 or more.
            // The minimum values are not checked here.
            if (theSettings.SoftFrame_mm != null && theSettings.SoftFrame_mm.XMax > 0.0 &&
                theSettings.SoftFrame_mm.YMax > 0.0 && theSettings.SoftFrame_mm.ZMax >= 0.0)
            {
                result = setSoftFrame(thePritalio, theSettings);
                if (result != Result.Ok)
                {
                    theSettings.IsCurrentlySynchronizing = false;
                    return result;
                }
            }

            // The result of the camera light step is ignored, so a camera failure never stops the
            // synchronization.
            setCameraValues(thePritalio, theSettings);

            result = setPenValues(thePritalio, theSettings);
            if (result != Result.Ok)
            {
                theSettings.IsCurrentlySynchronizing = false;
                return result;
            }

            // The 2D correction is only touched when the caller asks for it, and it is never
            // forced to reload from here.
            if (doSyncCorrection)
            {
                result = SynchronizeCorrection(thePritalio, theSettings, false);
                if (result != Result.Ok)
                {
                    theSettings.IsCurrentlySynchronizing = false;
                    return result;
                }
            }

            //---- finally wait till machine is initialized completely
            result = thePritalio.SynchronizeMachine();
            if (result != Result.Ok)
            {
                theSettings.IsCurrentlySynchronizing = false;
                return result;
            }

            theSettings.IsCurrentlySynchronizing = false;
            return Result.Ok;
        }


        /// <summary>
        /// synchronize the camera values
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings to use</param>
        /// <returns>the result of the camera connection synchronization</returns>
        [MethodImpl( MethodImplOptions.NoInlining )]
        internal static Result setCameraValues(PritalioController thePritalio, Settings theSettings)
        {
            // When the camera light value is not marked for serialization, nothing is sent and the
            // step succeeds.
            if ( !theSettings.ShouldSerializeCameraLastUsedLightValue_Percent() )
                return Result.Ok;

            // only assign the camera light when pritalio is connected
            if( thePritalio != null && thePritalio.IsConnected && thePritalio.CameraLight != null )
                return thePritalio.CameraLight.ChangeCameraLight( theSettings.CameraLastUsedLightValue_Percent );

            return Result.PritalioHalconVersionFailedSpeedAcceleration;
        }


        /// <summary>
        /// synchronize the pen values:
        /// pen down, pen up
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings to use</param>
        /// <returns>the result of the pen synchronization</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result setPenValues(PritalioController thePritalio, Settings theSettings)
        {
            // The caller's flag is saved and restored in finally, so a nested call from
            // synchronizeAllSettingsToMachine leaves the outer flag set to true. A direct call
            // gets its own value back even if a pen call throws.
            var synTmp = theSettings.IsCurrentlySynchronizing;
            theSettings.IsCurrentlySynchronizing = true;

            var result = Result.Ok;
            try
            {
                //---- set hub_mm
                if ( thePritalio.Pen != null )
                {
                    if ( theSettings.PenDownHub_mm >= 0.0 )
                    {
                        result = thePritalio.Pen.SetPenDownHub( theSettings.PenDownHub_mm );
                        // Pen types that do not implement a height setting report NotImplemented.
                        // This counts as success so the remaining values are still sent. A
                        // negative height means that value is not sent at all.
                        if( result == Result.NotImplemented )
                            result = Result.Ok;
                        if( result != Result.Ok )
                            return result;
                    }

                    if ( theSettings.PenUpHeight_mm >= 0.0 )
                    {
                        result = thePritalio.Pen.SetPenUpHeight( theSettings.PenUpHeight_mm );
                        if( result == Result.NotImplemented )
                            result = Result.Ok;
                        if( result != Result.Ok )
                            return result;
                    }
                }
                return result;
            }
            finally
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
            }
        }


        /// <summary>
        /// synchronize the milling times
        /// time milling: whole time to wait from pen down till motion movement start
        /// time penup: time to wait between move end and pen up start
        /// time drilling: time to wait between pen down and pen up for a direct drilling
        /// pendown delay: part of the milling time
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings to use</param>
        /// <returns>the result of the synchronization of the milling times</returns>
        // ReSharper disable once MemberCanBePrivate.Global
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setMillingTimes(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
            {
                return Result.FailedInitNotYetFinished;
            }

            // Every setter below keeps the same rule: it saves the flag, sets it to true for the
            // duration, and restores the saved value on every return path. A new return path must
            // restore the flag as well, or the settings stay marked as synchronizing.
            var synTmp = theSettings.IsCurrentlySynchronizing;
            theSettings.IsCurrentlySynchronizing = true;

            if (theSettings.MillingTimes == null || theSettings.MillingTimes.Length < 4)
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.FailedSettingsLoading;
            }

            // A negative first time means the milling times are not sent and the machine keeps its
            // current values. This counts as success, not as an error.
            if (theSettings.MillingTimes[0] < 0)
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.Ok;
            }

            // The motion layer reports failure as a negative return value. Zero and any positive
            // value count as success.
            if (thePritalio.MotionIO.SetTimesForMilling(theSettings.MillingTimes[0], theSettings.MillingTimes[1],
                    theSettings.MillingTimes[2], theSettings.MillingTimes[3]) >= 0)
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.Ok;
            }
            else
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.ErrorCall;
            }
        }


        /// <summary>
        /// synchronize the drilling times
        /// time milling: whole time to wait from pen down till motion movement start
        /// time penup: time to wait between move end and pen up start
        /// time drilling: time to wait between pen down and pen up for a direct drilling
        /// pendown delay: part of the milling time
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings to use</param>
        /// <returns>the result of the synchronization of the drilling times</returns>
        // ReSharper disable once MemberCanBePrivate.Global
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setDrillingTimes(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
            {
                return Result.FailedInitNotYetFinished;
            }

            var synTmp = theSettings.IsCurrentlySynchronizing;
            theSettings.IsCurrentlySynchronizing = true;

            if (theSettings.DrillingTimes == null || theSettings.DrillingTimes.Length < 4)
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.FailedSettingsLoading;
            }

            if (theSettings.DrillingTimes[0] < 0)
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.Ok;
            }

            //---- set the drilling times
            if (thePritalio.MotionIO.SetTimesForDrilling(theSettings.DrillingTimes[0], theSettings.DrillingTimes[1],
                    theSettings.DrillingTimes[2], theSettings.DrillingTimes[3]) >= 0)
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.Ok;
            }
            else
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.ErrorCall;
            }
        }


        /// <summary>
        /// the configured ScaledResolution value is synchronized to the pritalio hardware
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings to use</param>
        /// <returns>the result of the synchronization of the axis resolution</returns>
        // ReSharper disable once MemberCanBePrivate.Global
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setScaledResolution(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected || thePritalio.MotionIO == null)
            {
                return Result.FailedInitNotYetFinished;
            }

            if (theSettings == null || theSettings.ScaledResolution_mm == null)
            {
                return Result.FailedCriticalSettingsNotAvailable;
            }

            var synTmp = theSettings.IsCurrentlySynchronizing;
            theSettings.IsCurrentlySynchronizing = true;

            // If X fails, Y is not attempted because the || operator short-circuits.
            if (thePritalio.MotionIO.SetAxisResolution(PritalioController.xAxisCode,
                    theSettings.ScaledResolution_mm.X) < 0
                || thePritalio.MotionIO.SetAxisResolution(PritalioController.yAxisCode,
                    theSettings.ScaledResolution_mm.Y) < 0)
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.ErrorCall;
            }

            if (theSettings.ScaledResolution_mm.Z > 0.0)
            {
                if (thePritalio.ZAxis.IsMoveableAxis && thePritalio.MotionIO.SetAxisResolution(
                        (short) thePritalio.ZAxis.ZAxisCode,
                        theSettings.ScaledResolution_mm.Z) < 0)
                {
                    theSettings.IsCurrentlySynchronizing = synTmp;
                    return Result.ErrorCall;
                }
            }

            theSettings.IsCurrentlySynchronizing = synTmp;
            return Result.Ok;
        }


        /// <summary>set the software frame limits in the motion (via settings)</summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings to use</param>
        /// <returns>the result of the synchronization of the soft frame</returns>
        // ReSharper disable once MemberCanBePrivate.Global
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setSoftFrame(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
            {
                return Result.FailedInitNotYetFinished;
            }

            var synTmp = theSettings.IsCurrentlySynchronizing;
            theSettings.IsCurrentlySynchronizing = true;

            // The settings hold millimetres, and the motion layer takes the value times 1000. For
            // example, XMax = 325 mm is passed as 325000. The checks short-circuit, so the first
            // failing axis stops the rest. After that the method waits without a time limit until
            // the motion has executed the commands.
            if (
                thePritalio.MotionIO.SetAxisLimits(PritalioController.xAxisCode, theSettings.SoftFrame_mm.XMin * 1000,
                    theSettings.SoftFrame_mm.XMax * 1000) < 0
                || thePritalio.MotionIO.SetAxisLimits(PritalioController.yAxisCode,
                    theSettings.SoftFrame_mm.YMin * 1000, theSettings.SoftFrame_mm.YMax * 1000) < 0
                || synchronizeZValuesSoftFrame(thePritalio, theSettings) != Result.Ok
                || thePritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue) < 0
               )
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.ErrorCall;
            }

            theSettings.IsCurrentlySynchronizing = synTmp;
            return Result.Ok;
        }


        /// <summary>
        ///  @brief set the (finer) z-axis limits
        /// </summary>
        /// <param name="thePritalio">the controller to use</param>
        /// <param name="theSettings">the settings to use</param>
        // ReSharper disable once MemberCanBePrivate.Global
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result synchronizeZValuesSoftFrame(PritalioController thePritalio, Settings theSettings)
        {
            // Without a pen object the Z limits go straight to the Z axis with the same times-1000
            // scaling. With a pen, the pen computes and sets the Z limits itself.
            if (thePritalio.Pen == null)
            {
                if (thePritalio.MotionIO.SetAxisLimits((short) thePritalio.ZAxis.ZAxisCode,
                        theSettings.SoftFrame_mm.ZMin * 1000, theSettings.SoftFrame_mm.ZMax * 1000) < 0)
                {
                    return Result.ErrorCall;
                }
                return Result.Ok;
            }
            return thePritalio.Pen.SynchronizeZValuesSoftFrame(thePritalio, theSettings, false);
        }

        /// <summary>
        /// read the softframe from the pritalio
        /// </summary>
        /// <param name="thePritalio">the pritalio to use</param>
        /// <param name="theSoftFrame_mm">out-value</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result readSoftFrame(PritalioController thePritalio, ref Rect3D theSoftFrame_mm)
        {
            double xMin = 0, xMax = 0, yMin = 0, yMax = 0;
            // Each call reads the limits of the one requested axis, and its minimum and maximum
            // come back in the first pair of out values. That is why the Y and Z limits are also
            // taken from xMin and xMax. The values are divided by 1000 to give millimetres again,
            // so 325000 reads back as 325 mm. If any axis read fails, the method returns ErrorCall
            // and theSoftFrame_mm may already be partly overwritten.
            if (thePritalio.MotionIO.GetAxisLimits(PritalioController.xAxisCode, ref xMin, ref xMax, ref yMin, ref yMax) >= 0)
            {
                theSoftFrame_mm.XMin = xMin / 1000;
                theSoftFrame_mm.XMax = xMax / 1000;

                if (thePritalio.MotionIO.GetAxisLimits(PritalioController.yAxisCode, ref xMin, ref xMax, ref yMin, ref yMax) >= 0)
                {
                    theSoftFrame_mm.YMin = xMin / 1000;
                    theSoftFrame_mm.YMax = xMax / 1000;

                    if (thePritalio.MotionIO.GetAxisLimits((short)thePritalio.ZAxis.ZAxisCode, ref xMin, ref xMax, ref yMin, ref yMax) >= 0)
                    {
                        theSoftFrame_mm.ZMin = xMin / 1000;
                        theSoftFrame_mm.ZMax = xMax / 1000;
                        return Result.Ok;
                    }
                }
            }
            return Result.ErrorCall;
        }

        #region axis-settings to machine
        /// <summary>synchronize movement values (in the settings-struct) to the motion</summary>
        /// <param name="thePritalio">the pritalio to use for the synchronization</param>
        /// <param name="theSettings">the settings to synchronize</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result synchronizeMovementValues(PritalioController thePritalio, Settings theSettings)
        {
            //----
            //make jumpspeed in legal range
            var result = setJumpSpeedXY(thePritalio, theSettings);
            if (result != Result.Ok)
            {
                return result;
            }
            //----
            result = setZSpeedValues(thePritalio, theSettings);
            if (result != Result.Ok)
            {
                return result;
            }
            //----

            result = setTrajectoryVelocityPenDown(thePritalio, theSettings);
            if (result != Result.Ok)
            {
                return result;
            }
            // An acceleration of 0 or less, or a maximum of 0 or less, skips the clamp.
            if (theSettings.AxisAccelerationXY_m_s > 0 && theSettings.MaxAxisAccelerationXY_m_s > 0)
            {
                if (theSettings.AxisAccelerationXY_m_s > theSettings.MaxAxisAccelerationXY_m_s)
                {
                    theSettings.AxisAccelerationXY_m_s = theSettings.MaxAxisAccelerationXY_m_s;
                    if (Math.Abs(theSettings.AxisAccelerationXY_m_s - theSettings.MaxAxisAccelerationXY_m_s) > 0.001)
                        return Result.PritalioHalconVersionFailedSpeedAcceleration;
                }
            }

            if (theSettings.AxisAccelerationZ_m_s > 0 && theSettings.MaxAxisAccelerationZ_m_s > 0)
            {
                if (theSettings.AxisAccelerationZ_m_s > theSettings.MaxAxisAccelerationZ_m_s)
                {
                    theSettings.AxisAccelerationZ_m_s = theSettings.MaxAxisAccelerationZ_m_s;
                    if (Math.Abs(theSettings.AxisAccelerationZ_m_s - theSettings.MaxAxisAccelerationZ_m_s) > 0.001)
                        return Result.PritalioHalconVersionFailedSpeedAcceleration;
                }
            }
            // The pen-down acceleration is clamped to the XY maximum even when it is not sent
            // here. setTwoSetofAxisAccXY_m_s later sends it unchanged through a script command.
            // For example, 3.0 with a maximum of 2.5 is sent as 2.5, multiplied by 1000 to give
            // 2500.
            if ( theSettings.AxisAccelerationPenDownXY_m_s > 0 && theSettings.MaxAxisAccelerationXY_m_s > 0 )
            {
                //note: always limit it, otherwise the pritalio perhaps overwrite it with 0.1 and produce a machine error
                theSettings.AxisAccelerationPenDownXY_m_s = Math.Min( theSettings.AxisAccelerationPenDownXY_m_s, theSettings.MaxAxisAccelerationXY_m_s );
            }
            //----

            result = setAxisAccelerationsXY_m_s(thePritalio, theSettings);
            if (result != Result.Ok)
            {
                return result;
            }

            result = setAxisAccelerationZ_m_s(thePritalio, theSettings);
            if (result != Result.Ok)
            {
                return result;
            }

            result = SynchronizeBacklashValues(thePritalio, theSettings);
            if (result != Result.Ok)
            {
                return result;
            }
            return Result.Ok;
        }

        /// <summary>
        /// synchronize the axis backlash settings to the machine
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings tu ue</param>
        /// <returns>the result of the synchronization of the axis backlashes</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result SynchronizeBacklashValues(PritalioController thePritalio, Settings theSettings)
        {
            // NotSupported backlash is treated as success, so machines without backlash
            // compensation still finish the sequence.
            var resultBacklash = thePritalio.setBacklashValues(theSettings.BacklashX_mm, theSettings.BacklashY_mm, theSettings.BacklashZ_mm);
            switch (resultBacklash)
            {
                case Result.Ok:
                case Result.NotSupported:
                    return Result.Ok;
            }
            return resultBacklash;
        }

        /// <summary>
        /// set the axisspeed during jump moves (without milling)
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings tu ue</param>
        /// <returns>the result of the synchronization of the axis "jump" speed</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setJumpSpeedXY(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
            {
                return Result.FailedInitNotYetFinished;
            }

            // The jump speed is first limited to the machine's legal pen-up range, and the limited
            // value is written back into the settings. A result below 0.001 leaves the machine
            // default in place and still counts as success.
            theSettings.JumpSpeedXY_mm_s =
                thePritalio.DefaultMovementValues.LimitAxisVelocityXY(theSettings.JumpSpeedXY_mm_s, State.PenState.Up);
            if (theSettings.JumpSpeedXY_mm_s < 0.001) //leave it at machine default
            {
                return Result.Ok;
            }

            var synTmp = theSettings.IsCurrentlySynchronizing;
            theSettings.IsCurrentlySynchronizing = true;
            if (thePritalio.MotionIO.SetTrajectoryVelocityPenUp(theSettings.JumpSpeedXY_mm_s) >= 0)
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.Ok;
            }

            theSettings.IsCurrentlySynchronizing = synTmp;
            return Result.ErrorCall;
        }


        /// <summary>
        /// synchronize the z-axis speed values: "jump" speed und pendown speed
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings tu ue</param>
        /// <returns>the result of the synchronization of the z speed values</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setZSpeedValues(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
            {
                return Result.FailedInitNotYetFinished;
            }

            // Machines whose Z axis has no speed or acceleration support skip the whole Z speed
            // step with success. In that case the pen-down velocity is not sent either.
            if (!thePritalio.ZAxis.SupportsSpeedAndAcceleration)
            {
                return Result.Ok;
            }

            theSettings.JumpSpeedZ_mm_s =
                thePritalio.DefaultMovementValues.LimitAxisVelocityZ(theSettings.JumpSpeedZ_mm_s, State.PenState.Up);
            if (theSettings.JumpSpeedZ_mm_s < 0.001) //leave default
            {
                return Result.Ok;
            }

            var synTmp = theSettings.IsCurrentlySynchronizing;
            theSettings.IsCurrentlySynchronizing = true;
            if (thePritalio.MotionIO.SetAxisVelocity((short) thePritalio.ZAxis.ZAxisCode,
                    theSettings.JumpSpeedZ_mm_s) < 0)
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.ErrorCall;
            }

            // The pen-down velocity is only sent after the Z jump speed has been set successfully.
            // It is limited to the pen-down range and skipped when it is 0.001 or less.
            theSettings.PenDownVelocity_mm = thePritalio.DefaultMovementValues.LimitAxisVelocityZ(
                theSettings.PenDownVelocity_mm,
                State.PenState.Down);
            if (theSettings.PenDownVelocity_mm > 0.001)
            {
                var tmpResult = thePritalio.Pen.SetPenDownVelocity(theSettings.PenDownVelocity_mm);
                if (tmpResult != Result.Ok)
                {
                    theSettings.IsCurrentlySynchronizing = synTmp;
                    return tmpResult;
                }
            }

            theSettings.IsCurrentlySynchronizing = synTmp;
            return Result.Ok;
        }


        /// <summary>
        /// synchronize the "milling" speed
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings tu ue</param>
        /// <returns>the result of the synchronization of the trajectory velocity with pen down</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setTrajectoryVelocityPenDown(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
            {
                return Result.FailedInitNotYetFinished;
            }

            var synTmp = theSettings.IsCurrentlySynchronizing;
            theSettings.IsCurrentlySynchronizing = true;

            // The limited milling speed is written back into the settings, so the stored value can
            // change during synchronization.
            theSettings.TrajectoryVelocity_PenDown_mm_s = 
                thePritalio.DefaultMovementValues.LimitAxisVelocityXY(theSettings.TrajectoryVelocity_PenDown_mm_s, State.PenState.Down);
            if (0.001 >= theSettings.TrajectoryVelocity_PenDown_mm_s)
            {
                //leave default
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.Ok;
            }

            if (thePritalio.MotionIO.SetTrajectoryVelocityPenDown(theSettings.TrajectoryVelocity_PenDown_mm_s) >= 0)
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
                return Result.Ok;
            }

            theSettings.IsCurrentlySynchronizing = synTmp;
            return Result.ErrorCall;
        }


        /// <summary>
        /// synchronize the axis acceleration to the pritalio machine
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings tu ue</param>
        /// <returns>the result of the synchronization of the axis acceleration</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setAxisAccelerationsXY_m_s(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
            {
                return Result.FailedInitNotYetFinished;
            }

            var synTm = theSettings.IsCurrentlySynchronizing;
            theSettings.IsCurrentlySynchronizing = true;

            theSettings.AxisAccelerationXY_m_s =
                thePritalio.DefaultMovementValues.LimitAxisAccelerationXY(theSettings.AxisAccelerationXY_m_s, State.PenState.Up);
            // After limiting, a value of 0.001 or less means the machine default is kept and
            // nothing is sent.
            if ( 0.001 >= theSettings.AxisAccelerationXY_m_s )
            {
                //leave Default
                theSettings.IsCurrentlySynchronizing = synTm;
                return Result.Ok;
            }
            // When the controller uses diversified accelerations, two values go to the NC
            // interpreter as script commands: a pen-down value and a general value. Otherwise one
            // value is set per axis through SetAxisAcceleration.
            if ( !thePritalio.IsAccelerationDiversified )
            {
                //---- use global acceleration setting if there are not diversified accelerations
                var result = setOneSetofAxisAccXY_m_s(thePritalio, theSettings);
                if (result != Result.Ok)
                {
                    theSettings.IsCurrentlySynchronizing = synTm;
                    return result;
                }
            }
            else
            {
                //---- use diversified axis accelerations in nc-interpreter
                theSettings.AxisAccelerationPenDownXY_m_s =
                    thePritalio.DefaultMovementValues.LimitAxisAccelerationXY(theSettings.AxisAccelerationPenDownXY_m_s,
                        State.PenState.Down);

                var result = setTwoSetofAxisAccXY_m_s(thePritalio, theSettings);
                if (result != Result.Ok)
                {
                    theSettings.IsCurrentlySynchronizing = synTm;
                    return result;
                }
            }
            theSettings.IsCurrentlySynchronizing = synTm;
            return Result.Ok;
        }

        /// <summary>
        /// set more acceleration settings (for drilling it could by higher)
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings tu ue</param>
        /// <returns>the result of the synchronization of the "high" axis acceleration</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Result setTwoSetofAxisAccXY_m_s(PritalioController thePritalio, Settings theSettings)
        {

            var theValue = theSettings.AxisAccelerationPenDownXY_m_s;
            String tmp;
            if (theValue > 0)
            {
                // The script commands take the acceleration times 1000, formatted with the
                // controller's format provider so the decimal separator does not depend on the UI
                // culture. For example, 2.5 gives "!AS2500,<axis code>;". The pen-down value is
                // preferred here, and the general XY acceleration is used only when the pen-down
                // value is 0 or less.
                tmp = string.Format("!AS{0},{1};",
                    (1000 * theValue).ToString(PritalioController.FormatProvider),
                    PritalioController.xAxisCode);
                if (thePritalio.MotionIO.PutScriptCommand(tmp) < 0)
                {
                    return Result.ErrorCall;
                }
                tmp = string.Format("!AS{0},{1};",
                    (1000 * theValue).ToString(PritalioController.FormatProvider),
                    PritalioController.yAxisCode);
                if (thePritalio.MotionIO.PutScriptCommand(tmp) < 0)
                {
                    return Result.ErrorCall;
                }
            }
            else if (theSettings.AxisAccelerationXY_m_s > 0)
            {
                //use default value
                tmp = string.Format("!AS{0},{1};",
                    (1000 * theSettings.AxisAccelerationXY_m_s).ToString(PritalioController.FormatProvider),
                    PritalioController.xAxisCode);
                if (thePritalio.MotionIO.PutScriptCommand(tmp) < 0)
                {
                    return Result.ErrorCall;
                }
                tmp = string.Format("!AS{0},{1};",
                    (1000 * theSettings.AxisAccelerationXY_m_s).ToString(PritalioController.FormatProvider),
                    PritalioController.yAxisCode);
                if (thePritalio.MotionIO.PutScriptCommand(tmp) < 0)
                {
                    return Result.ErrorCall;
                }
            }

            // The general XY acceleration is always sent as a separate "!AU" command for both axes
            // when it is positive, independently of the "!AS" value above.
            if (theSettings.AxisAccelerationXY_m_s > 0)
            {
                tmp = string.Format("!AU{0},{1};",
                    (1000 * theSettings.AxisAccelerationXY_m_s).ToString(PritalioController.FormatProvider),
                    PritalioController.xAxisCode);
                if (thePritalio.MotionIO.PutScriptCommand(tmp) < 0)
                {
                    return Result.ErrorCall;
                }
                tmp = string.Format("!AU{0},{1};",
                    (1000 * theSettings.AxisAccelerationXY_m_s).ToString(PritalioController.FormatProvider),
                    PritalioController.yAxisCode);
                if (thePritalio.MotionIO.PutScriptCommand(tmp) < 0)
                {
                    return Result.ErrorCall;
                }
            }

            return Result.Ok;
        }

        /// <summary>
        /// use only one axis acceleration value
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings tu ue</param>
        /// <returns>the result of the synchronization of the axis acceleration</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Result setOneSetofAxisAccXY_m_s(PritalioController thePritalio, Settings theSettings)
        {
            var theValue = theSettings.AxisAccelerationXY_m_s;
            if (theValue > 0)
            {
                int intValue = thePritalio.MotionIO.SetAxisAcceleration(PritalioController.xAxisCode,
                    theSettings.AxisAccelerationXY_m_s);
                if (intValue < 0)
                {
                    return MotionIOConstants.ConvertMotionIOReturnValue(intValue);
                }

                intValue = thePritalio.MotionIO.SetAxisAcceleration(PritalioController.yAxisCode,
                    theSettings.AxisAccelerationXY_m_s);
                if (intValue < 0)
                {
                    return MotionIOConstants.ConvertMotionIOReturnValue(intValue);
                }
            }
            return Result.Ok;
        }


        /// <summary>
        /// synchronize the z-Axis acceleration to the machine
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings tu ue</param>
        /// <returns>the result of the synchronization of the z axis acceleration</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setAxisAccelerationZ_m_s(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
            {
                return Result.FailedInitNotYetFinished;
            }

            var synTmp = theSettings.IsCurrentlySynchronizing;
            try
            {
                theSettings.IsCurrentlySynchronizing = true;
            
                // NotImplemented from the Z axis counts as success, so axes that cannot take an
                // acceleration do not abort synchronization.
                theSettings.AxisAccelerationZ_m_s =
                    thePritalio.DefaultMovementValues.LimitAxisAccelerationZ(theSettings.AxisAccelerationZ_m_s, State.PenState.Up);

                var theValue = theSettings.AxisAccelerationZ_m_s;
                if (theValue > 0)
                {
                    var result = thePritalio.ZAxis.SetAcceleration(theValue);
                    if (result != Result.Ok && result != Result.NotImplemented)
                    {
                        return result;
                    }
                }

                return Result.Ok;
            }
            finally
            {
                theSettings.IsCurrentlySynchronizing = synTmp;
            }
        }
        #endregion

        #region axis-settings for special modes

        /// <summary>
        /// adjust speed settings temporarily for fast tool exchange (without machine errors)
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="thePreviousVelocityXY_mm_s">out-value: previous velocity settings</param>
        /// <param name="thePreviousVelocityZ_mm_s">out-value: previous velocity settings</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void limitVelocityForToolExchange(PritalioController thePritalio, out double thePreviousVelocityXY_mm_s, out Double thePreviousVelocityZ_mm_s )
        {
            // -1 in an out value means "nothing to restore", and restoreVelocity skips any value
            // that is 0 or less. The old speed is only recorded when it was above 0.001. When it
            // was at the machine default, only the temporary speed is set, and restoring leaves
            // that temporary speed in place.
            thePreviousVelocityXY_mm_s = -1;
            thePreviousVelocityZ_mm_s = -1;

            var toolVelocityXY_mm_s = thePritalio.PritalioSettings.ToolExchangeVelocityXY_mm_s;
            if ( toolVelocityXY_mm_s > 0.001 )
            {
                if ( thePritalio.PritalioSettings.JumpSpeedXY_mm_s > 0.001 )
                    thePreviousVelocityXY_mm_s = thePritalio.PritalioSettings.JumpSpeedXY_mm_s;
                thePritalio.PritalioSettings.JumpSpeedXY_mm_s = toolVelocityXY_mm_s;
                // The results of these setter calls are ignored, so a failure to change the speed
                // does not stop the tool change.
                setJumpSpeedXY( thePritalio, thePritalio.PritalioSettings );
            }

            var toolVelocityZ_mm_s = thePritalio.PritalioSettings.ToolExchangeVelocityZ_mm_s;
            if( toolVelocityZ_mm_s > 0.001 )
            {
                if ( thePritalio.PritalioSettings.JumpSpeedZ_mm_s > 0.001 )
                    thePreviousVelocityZ_mm_s = thePritalio.PritalioSettings.JumpSpeedZ_mm_s;
                thePritalio.PritalioSettings.JumpSpeedZ_mm_s = toolVelocityZ_mm_s;
                setZSpeedValues( thePritalio, thePritalio.PritalioSettings );
            }
        }

        /// <summary>
        /// adjust speed settings temporarily for fast depth adjusting (without machine errors)
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="thePreviousVelocityZ_mm_s">out-value: previous velocity settings</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void limitVelocityForDepthAdjusting(PritalioController thePritalio, out Double thePreviousVelocityZ_mm_s)
        {
            thePreviousVelocityZ_mm_s = -1;

            // Only the Z jump speed is changed for depth adjustment, and the previous value
            // follows the same -1 rule as for the tool change.
            var adjustingVelocityZ_mm_s = thePritalio.PritalioSettings.MillingDepthAdjustingVelocityZ_mm_s;
            if (adjustingVelocityZ_mm_s > 0.001)
            {
                if (thePritalio.PritalioSettings.JumpSpeedZ_mm_s > 0.001)
                    thePreviousVelocityZ_mm_s = thePritalio.PritalioSettings.JumpSpeedZ_mm_s;
                thePritalio.PritalioSettings.JumpSpeedZ_mm_s = adjustingVelocityZ_mm_s;
                setZSpeedValues(thePritalio, thePritalio.PritalioSettings);
            }
        }

        /// <summary>
        /// restore normal jumpspeed
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="aPreviousVelocityXY_mm_s">previous velocity settings</param>
        /// <param name="thePreviousVelocityZ_mm_s">previous velocity settings</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void restoreVelocity( PritalioController thePritalio, double aPreviousVelocityXY_mm_s, double thePreviousVelocityZ_mm_s )
        {
            // Restoring writes the previous speeds back into the settings and sends them again
            // through the normal setters, so the usual range limits apply once more.
            if (aPreviousVelocityXY_mm_s > 0)
            {
                thePritalio.PritalioSettings.JumpSpeedXY_mm_s = aPreviousVelocityXY_mm_s;
                setJumpSpeedXY(thePritalio, thePritalio.PritalioSettings);
            }

            if (thePreviousVelocityZ_mm_s > 0)
            {
                thePritalio.PritalioSettings.JumpSpeedZ_mm_s = thePreviousVelocityZ_mm_s;
                setZSpeedValues(thePritalio, thePritalio.PritalioSettings);
            }
        }

        #endregion

 
       /// <summary>
        /// correction values in machine: (load defaults if necessary)
        /// </summary>
        /// <param name="thePritalio">the pritalio controller to use</param>
        /// <param name="theSettings">the settings tu ue</param>
        /// <param name="isForceReload">true to force the reload of the 2d correction</param>
        /// <returns>the result of the synchronization of the axis resolution</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result SynchronizeCorrection(PritalioController thePritalio, Settings theSettings,
            bool isForceReload)
        {
            return PritalioSettings_Calibration.SynchronizeCorrection(thePritalio, theSettings, isForceReload);
        }
    }
}
