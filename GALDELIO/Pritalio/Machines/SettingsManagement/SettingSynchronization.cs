/*
 * Pushes the values held in a Settings object into a connected PritalioController. These include
 * the language, the milling and drilling timing, speeds and accelerations, axis resolution, the
 * soft frame, camera and pen values, calibration, and camera and laser offsets, and the last step
 * calls SynchronizeMachine. synchronizeAllSettingsToMachine calls the setters below in a fixed
 * order and stops at the first result that is not Successfull. The setters generally set
 * Settings.IsCurrentlySynchronizing to true while writing and restore the earlier value afterward.
 * Several setters first clamp a setting through DefaultMovementValues and write the clamped value
 * back into Settings, so Settings ends up holding what was actually sent. The tool-exchange and
 * depth-adjusting helpers swap in temporary jump speeds and hand back the previous ones for
 * restoreVelocity.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Settings;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.Laser;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;
using AxisID = GALDELIO.Core.Client.IContracts.Enumerations.ID.AxisID;
using PenState = GALDELIO.Core.Client.IContracts.Enumerations.State.PenState;
using TripleState = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState;

namespace GALDELIO.Pritalio.Machines.SettingsManagement
{
    /// <summary>
    /// Holds no state of its own: everything it reads or changes lives in the Settings instance or
    /// in the controller passed in.
    /// </summary>
    [ComVisible(false)]
    public static class SettingSynchronization
    {
        /// <summary>
        /// Runs the full synchronization in order: language, depth limiter flag, milling times,
        /// drilling times, movement values, resolution, soft frame, camera, pen, optional
        /// correction, camera offset, laser offset, then SynchronizeMachine. Each step that returns
        /// a Result ends the run on the first non-success and returns that code unchanged. Steps
        /// whose input is missing or out of range are skipped rather than failed. setCameraValues
        /// is the one step whose result is not checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result synchronizeAllSettingsToMachine(PritalioController thePritalio, Settings theSettings, bool doSyncCorrection)
        {
            Result Ret;

            // The flag stays true for the whole run so the individual setters, which save and
            // restore it, see true and leave it true; it is cleared on the error exits shown and
            // at the end.
            theSettings.IsCurrentlySynchronizing = true;

            // The automatic laser cutter host skips the language step entirely.
            if (thePritalio.Host != HostApplication.AutomaticLaserCutter)
            {
                // Captures the localization and the Title_Info text before loading, so a change
                // can be detected and both texts can be shown together.
                string thePreviousLocalization = LanguageManager.m_LastLoadedLocalization;
                string theInfo = "" + thePritalio.EventsAndMessages.Title_Info;

                // A failed load ends the run further down, after the info message has had its
                // chance to appear.
                Ret = LanguageManager.LoadLanguage(theSettings.Language);

                theInfo = theInfo + Environment.NewLine + "" + thePritalio.EventsAndMessages.Title_Info;

                // The info box only appears when the load actually switched localization and the
                // host is the hardware adjustment tool; for example, loading the same language
                // again shows nothing.
                if ((thePreviousLocalization != LanguageManager.m_LastLoadedLocalization) &&
                    (thePritalio.Host == HostApplication.HardwareAdjustment))
                {
                    UIHelper.ShowServiceInfo(thePritalio.ApplicationMainForm, theInfo);
                }

                if (Ret != Result.Successfull)
                    return Ret;
            }

            // A pen that cannot have its depth limiter removed is forced to report the limiter as
            // mounted, whatever the stored setting says.
            if (!thePritalio.Pen.SupportsRemovingDepthLimiter)
            {
                theSettings.IsDepthLimiterMounted = TripleState.True;
            }

            // Fewer than four entries, or a null array, skips milling times without failing;
            // setMillingTimes itself treats a negative first entry as "leave unchanged".
            if ((theSettings.MillingTimes_ms != null) && (theSettings.MillingTimes_ms.Length >= 4))
            {
                Ret = setMillingTimes(thePritalio, theSettings);

                if (Ret != Result.Successfull)
                {
                    theSettings.IsCurrentlySynchronizing = false;
                    return Ret;
                }
            }

            // In dispense mode the stored drilling times are replaced by a fresh four-entry array.
            // Only the third entry is set, to the wait before pen up, and it is clamped to at
            // least zero. For example, a wait of -5 ms gives {0, 0, 0, 0} and a wait of 40 ms
            // gives {0, 0, 40, 0}. Because the first entry is 0 and not negative, setDrillingTimes
            // then sends these values.
            if ((thePritalio != null) && (thePritalio.Dispenser != null) && (thePritalio.Dispenser.IsInDispenseMode))
            {
                double[] theDrillingTimes_ms = new double[4];
                theDrillingTimes_ms[2] = Math.Max(0, theSettings.DispenseWaitTimeBeforePenUp_ms);
                theSettings.DrillingTimes_ms = theDrillingTimes_ms;
            }

            // Runs after the dispense override above so that the overridden array is the one sent.
            if ((theSettings.DrillingTimes_ms != null) && (theSettings.DrillingTimes_ms.Length >= 4))
            {
                Ret = setDrillingTimes(thePritalio, theSettings);

                if (Ret != Result.Successfull)
                {
                    theSettings.IsCurrentlySynchronizing = false;
                    return Ret;
                }
            }

            // Speeds, accelerations and backlash go together; see synchronizeMovementValues for
            // their internal order.
            Ret = synchronizeMovementValues(thePritalio, theSettings);

            if (Ret != Result.Successfull)
            {
                theSettings.IsCurrentlySynchronizing = false;
                return Ret;
            }

            // Resolution is only sent when both X and Y are positive; Z is checked separately
            // inside setScaledResolution.
            if ((theSettings.ScaledResolution_mm != null) &&
                (theSettings.ScaledResolution_mm.X > 0) &&
                (theSettings.ScaledResolution_mm.Y > 0))
            {
                Ret = setScaledResolution(thePritalio, theSettings);

                if (Ret != Result.Successfull)
                {
                    theSettings.IsCurrentlySynchronizing = false;
                    return Ret;
                }
            }

            // The soft frame needs positive X and Y maxima and a Z maximum of at least zero, but
            // the Z condition is waived when the Z axis cannot move. For example, a frame with
            // ZMax -1 is still sent on a machine with a fixed Z axis.
            if ((theSettings.Dimensions.SoftFrame_mm != null) &&
                (theSettings.Dimensions.SoftFrame_mm.XMax > 0) &&
                (theSettings.Dimensions.SoftFrame_mm.YMax > 0) &&
                ((theSettings.Dimensions.SoftFrame_mm.ZMax >= 0) || (!thePritalio.ZAxis.IsMoveableAxis)))
            {
                Ret = setSoftFrame(thePritalio, theSettings);

                if (Ret != Result.Successfull)
                {
                    theSettings.IsCurrentlySynchronizing = false;
                    return Ret;
                }
            }

            // The camera step's Result is ignored, so a missing camera light does not stop the
            // synchronization.
            setCameraValues(thePritalio, theSettings);

            Ret = setPenValues(thePritalio, theSettings);

            if (Ret != Result.Successfull)
            {
                theSettings.IsCurrentlySynchronizing = false;
                return Ret;
            }

            // Correction is only synchronized when the caller asks for it; the camera and laser
            // offsets below are synchronized either way.
            if (doSyncCorrection)
            {
                Settings_Calibration.CalibExtrapolationMode theExtrapolationMode = Settings_Calibration.CalibExtrapolationMode.Linear;

                // The S103 and S63 machine types use constant extrapolation of the calibration
                // outside its measured range; every other type uses linear.
                if ((thePritalio.MachineType == PritalioTypes.S103) || (thePritalio.MachineType == PritalioTypes.S63))
                    theExtrapolationMode = Settings_Calibration.CalibExtrapolationMode.Constant;

                Ret = Settings_Calibration.SynchronizeCorrection(thePritalio, theSettings, false, theExtrapolationMode);

                if (Ret != Result.Successfull)
                {
                    theSettings.IsCurrentlySynchronizing = false;
                    return Ret;
                }
            }

            Ret = Settings_Calibration.SynchronizeCameraOffset(thePritalio, theSettings, true);

            if (Ret != Result.Successfull)
            {
                theSettings.IsCurrentlySynchronizing = false;
                return Ret;
            }

            Ret = PritalioSettings_Laser.SynchronizeLaserOffset(thePritalio, theSettings.Laser, true);

            if (Ret != Result.Successfull)
            {
                theSettings.IsCurrentlySynchronizing = false;
                return Ret;
            }

            // Pushes the controller-side state to the machine after all individual values have
            // been set.
            Ret = thePritalio.SynchronizeMachine();

            if (Ret != Result.Successfull)
                return Ret;

            theSettings.IsCurrentlySynchronizing = false;

            return Result.Successfull;
        }

        /// <summary>
        /// Refreshes camera calibration factors when a camera is connected and initialized, then
        /// applies the stored light level. The light step is skipped with success when the setting
        /// reports it has nothing to serialize. It fails with SynchronizationFailed when a light
        /// value exists but the controller is null, disconnected or has no camera light.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result setCameraValues(PritalioController thePritalio, Settings theSettings)
        {
            if ((thePritalio != null) && (thePritalio.IsConnected))
            {
                if ((thePritalio.Camera != null) && (thePritalio.Camera.IsCameraInitialized))
                {
                    thePritalio.Camera.UpdateCalibrationFactor();
                    thePritalio.Camera.UpdateCalibrationFactorForAll();
                }
            }

            // Uses the ShouldSerialize pattern on the camera settings as the test for whether a
            // light value has been set; when it reports false, nothing is sent.
            if (!theSettings.Camera.ShouldSerializeLastUsedLightValue_Percent())
                return Result.Successfull;

            if ((thePritalio == null) || (!thePritalio.IsConnected) || (thePritalio.CameraLight == null))
                return Result.SynchronizationFailed;

            return thePritalio.CameraLight.ChangeCameraLight(theSettings.Camera.LastUsedLightValue_Percent);
        }

        /// <summary>
        /// Sends the pen-down stroke and the pen-up height. A negative setting means "not set" and
        /// is skipped. A pen that answers NotImplemented is treated as successful. With no pen, the
        /// method returns success at once.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result setPenValues(PritalioController thePritalio, Settings theSettings)
        {
            // Saves the caller's flag so the finally block can restore it on every return path,
            // including the early ones.
            bool CurrentlySynching = theSettings.IsCurrentlySynchronizing;
            try
            {
                theSettings.IsCurrentlySynchronizing = true;

                Result theMode = Result.Successfull;

                if (thePritalio.Pen == null)
                    return theMode;

                if (theSettings.PenDownHub_mm >= 0)
                {
                    theMode = thePritalio.Pen.SetPenDownHub(theSettings.PenDownHub_mm);

                    // Pens without an adjustable stroke return NotImplemented; mapping it to
                    // success lets synchronization continue.
                    if (theMode == Result.NotImplemented)
                        theMode = Result.Successfull;

                    if (theMode != Result.Successfull)
                        return theMode;
                }

                // Runs only when the stroke step succeeded or was skipped, because any stroke
                // failure has already returned.
                if (theSettings.PenUpHeight_mm >= 0)
                {
                    theMode = thePritalio.Pen.SetPenUpHeight(theSettings.PenUpHeight_mm);

                    if (theMode == Result.NotImplemented)
                        theMode = Result.Successfull;
                }

                return theMode;
            }
            finally
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;
            }
        }

        /// <summary>
        /// Sends the four milling times to the motion controller. A null array or one with fewer
        /// than four entries gives InvalidData. A negative first entry means the times are not
        /// configured, so it returns success without sending. A negative return from
        /// SetTimesForMilling becomes OperationFailed. The connection check comes first, so a
        /// disconnected machine reports NotConnected before the array is looked at.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setMillingTimes(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
                return Result.NotConnected;

            bool CurrentlySynching = theSettings.IsCurrentlySynchronizing;

            theSettings.IsCurrentlySynchronizing = true;

            if ((theSettings.MillingTimes_ms == null) || (theSettings.MillingTimes_ms.Length < 4))
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;
                return Result.InvalidData;
            }

            if (theSettings.MillingTimes_ms[0] < 0)
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;
                return Result.Successfull;
            }

            // The four entries are passed in array order; entries beyond the fourth are ignored.
            if (thePritalio.MotionIO.SetTimesForMilling(theSettings.MillingTimes_ms[0],
                    theSettings.MillingTimes_ms[1],
                    theSettings.MillingTimes_ms[2],
                    theSettings.MillingTimes_ms[3]) < 0)
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;
                return Result.OperationFailed;
            }

            theSettings.IsCurrentlySynchronizing = CurrentlySynching;

            return Result.Successfull;
        }

        /// <summary>
        /// Works like setMillingTimes but for the drilling times. It has the same four-entry
        /// minimum, the same meaning for a negative first entry, and the same mapping of a negative
        /// controller return to OperationFailed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setDrillingTimes(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
                return Result.NotConnected;

            bool CurrentlySynching = theSettings.IsCurrentlySynchronizing;

            theSettings.IsCurrentlySynchronizing = true;

            if ((theSettings.DrillingTimes_ms == null) || (theSettings.DrillingTimes_ms.Length < 4))
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;
                return Result.InvalidData;
            }

            if (theSettings.DrillingTimes_ms[0] < 0)
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;
                return Result.Successfull;
            }

            if (thePritalio.MotionIO.SetTimesForDrilling(theSettings.DrillingTimes_ms[0],
                                                  theSettings.DrillingTimes_ms[1],
                                                  theSettings.DrillingTimes_ms[2],
                                                  theSettings.DrillingTimes_ms[3]) < 0)
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;

                return Result.OperationFailed;
            }

            theSettings.IsCurrentlySynchronizing = CurrentlySynching;

            return Result.Successfull;
        }

        /// <summary>
        /// Sets the X and Y axis resolution, then Z when it is positive and the Z axis is moveable.
        /// Each call must return Successfull, otherwise the method gives OperationFailed. Earlier
        /// axes stay set if a later one fails. Null settings or a null resolution give
        /// InvalidParameter, and a missing MotionIO is reported as NotConnected.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setScaledResolution(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
                return Result.NotConnected;

            if (thePritalio.MotionIO == null)
                return Result.NotConnected;

            if (theSettings == null)
                return Result.InvalidParameter;

            if (theSettings.ScaledResolution_mm == null)
                return Result.InvalidParameter;

            bool CurrentlySynching = theSettings.IsCurrentlySynchronizing;

            theSettings.IsCurrentlySynchronizing = true;

            if (thePritalio.MotionIO.SetAxisResolution(AxisID.X,
                                                theSettings.ScaledResolution_mm.X) != Result.Successfull)
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;

                return Result.OperationFailed;
            }

            if (thePritalio.MotionIO.SetAxisResolution(AxisID.Y,
                                                theSettings.ScaledResolution_mm.Y) != Result.Successfull)
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;

                return Result.OperationFailed;
            }

            // Short-circuit order matters: SetAxisResolution is only called for Z when the
            // resolution is positive and the axis can move, so a zero Z resolution is skipped
            // silently.
            if ((theSettings.ScaledResolution_mm.Z > 0) &&
                (thePritalio.ZAxis.IsMoveableAxis) &&
                (thePritalio.MotionIO.SetAxisResolution(thePritalio.ZAxis.ZAxisCode,
                                                theSettings.ScaledResolution_mm.Z) != Result.Successfull))
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;

                return Result.OperationFailed;
            }

            theSettings.IsCurrentlySynchronizing = CurrentlySynching;

            return Result.Successfull;
        }

        /// <summary>
        /// Hands the whole Settings object to the axis range controller, which takes the frame from
        /// it; the result is passed through unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setSoftFrame(PritalioController thePritalio, Settings theSettings)
        {
            bool CurrentlySynching = theSettings.IsCurrentlySynchronizing;

            theSettings.IsCurrentlySynchronizing = true;

            Result Ret = thePritalio.AxisRanges.ForwardSoftFrame(theSettings);

            theSettings.IsCurrentlySynchronizing = CurrentlySynching;

            return Ret;
        }

        /// <summary>
        /// Reads the axis limits for X, Y and the active Z axis back from the motion controller
        /// into the caller's frame. Each controller limit is divided by 1000, so a raw maximum of
        /// 250000 becomes 250. The third and fourth values from GetAxisLimits are read but not
        /// used. If a later axis fails, the axes already read remain written in theSoftFrame_mm.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result readSoftFrame(PritalioController thePritalio, ref Rect3D theSoftFrame_mm)
        {
            double theMin = 0;
            double theMax = 0;
            double theValue3 = 0;
            double theValue4 = 0;

            // The same locals are reused for each axis, so each axis's values overwrite the
            // previous ones before being copied out.
            if (thePritalio.MotionIO.GetAxisLimits(AxisID.X, ref theMin, ref theMax, ref theValue3, ref theValue4) != Result.Successfull)
                return Result.OperationFailed;

            theSoftFrame_mm.XMin = theMin / 1000d;
            theSoftFrame_mm.XMax = theMax / 1000d;

            if (thePritalio.MotionIO.GetAxisLimits(AxisID.Y, ref theMin, ref theMax, ref theValue3, ref theValue4) != Result.Successfull)
                return Result.OperationFailed;

            theSoftFrame_mm.YMin = theMin / 1000d;
            theSoftFrame_mm.YMax = theMax / 1000d;

            // Z uses the Z axis code of the current Z axis rather than a fixed AxisID.
            if (thePritalio.MotionIO.GetAxisLimits(thePritalio.ZAxis.ZAxisCode, ref theMin, ref theMax, ref theValue3, ref theValue4) != Result.Successfull)
                return Result.OperationFailed;

            theSoftFrame_mm.ZMin = theMin / 1000d;
            theSoftFrame_mm.ZMax = theMax / 1000d;

            return Result.Successfull;
        }

        /// <summary>
        /// Sets the movement values in a fixed order: jump speed XY, Z speeds, pen-down trajectory
        /// speed, then accelerations and backlash. It stops on the first non-success. Before the
        /// acceleration setters run, the stored accelerations are capped at their configured
        /// maxima, with a non-positive value on either side meaning "no cap".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static Result synchronizeMovementValues(PritalioController thePritalio, Settings theSettings)
        {
            Result theMode;

            theMode = setJumpSpeedXY(thePritalio, theSettings);

            if (theMode != Result.Successfull)
                return theMode;

            theMode = setZSpeedValues(thePritalio, theSettings);

            if (theMode != Result.Successfull)
                return theMode;

            theMode = setTrajectoryVelocityPenDown(thePritalio, theSettings);

            if (theMode != Result.Successfull)
                return theMode;

            // Example: an XY acceleration of 12 with a maximum of 10 is lowered to 10. With a
            // maximum of 0 or an acceleration of 0, nothing changes.
            if ((theSettings.AxisAccelerationXY_m_s > 0) &&
                (theSettings.MaxAxisAccelerationXY_m_s > 0) &&
                (theSettings.AxisAccelerationXY_m_s > theSettings.MaxAxisAccelerationXY_m_s))
            {
                theSettings.AxisAccelerationXY_m_s = theSettings.MaxAxisAccelerationXY_m_s;

                // Reads the property back after assigning it. If the stored value still differs
                // from the maximum by more than 0.001, the setting did not take the cap, and
                // synchronization fails.
                if (Math.Abs(theSettings.AxisAccelerationXY_m_s -
                             theSettings.MaxAxisAccelerationXY_m_s) > 0.001)
                    return Result.SynchronizationFailed;
            }

            if ((theSettings.AxisAccelerationZ_m_s > 0) &&
                (theSettings.MaxAxisAccelerationZ_m_s > 0) &&
                (theSettings.AxisAccelerationZ_m_s > theSettings.MaxAxisAccelerationZ_m_s))
            {
                theSettings.AxisAccelerationZ_m_s = theSettings.MaxAxisAccelerationZ_m_s;

                if (Math.Abs(theSettings.AxisAccelerationZ_m_s -
                             theSettings.MaxAxisAccelerationZ_m_s) > 0.001)
                    return Result.SynchronizationFailed;
            }

            // The pen-down XY acceleration shares the XY maximum; Math.Min only lowers it, for
            // example 14 with a maximum of 10 becomes 10 while 6 stays 6.
            if ((theSettings.AxisAccelerationPenDownXY_m_s > 0) && (theSettings.MaxAxisAccelerationXY_m_s > 0))
            {
                theSettings.AxisAccelerationPenDownXY_m_s =
                    Math.Min(theSettings.AxisAccelerationPenDownXY_m_s, theSettings.MaxAxisAccelerationXY_m_s);
            }

            // Runs after the caps above so the controller only receives capped values.
            theMode = setAxisAccelerationsXY_m_s(thePritalio, theSettings);

            if (theMode != Result.Successfull)
                return theMode;

            theMode = setAxisAccelerationZ_m_s(thePritalio, theSettings);

            if (theMode != Result.Successfull)
                return theMode;

            theMode = SynchronizeBacklashValues(thePritalio, theSettings);

            if (theMode != Result.Successfull)
                return theMode;

            return Result.Successfull;
        }

        /// <summary>
        /// Sends X, Y and Z backlash in one call; a controller that answers NotSupported is treated
        /// as successful so machines without backlash compensation still synchronize.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result SynchronizeBacklashValues(PritalioController thePritalio, Settings theSettings)
        {
            var Ret = thePritalio.setBacklashValues(theSettings.BacklashX_mm, theSettings.BacklashY_mm, theSettings.BacklashZ_mm);

            return Ret == Result.NotSupported ? Result.Successfull : Ret;
        }

        /// <summary>
        /// Clamps the XY jump speed to the pen-up limit and writes it back into the settings. If
        /// the clamped speed is below 0.001, the method succeeds without sending anything.
        /// Otherwise it sends the speed as the pen-up trajectory velocity. A negative return from
        /// the controller becomes OperationFailed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setJumpSpeedXY(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
                return Result.NotConnected;

            // The clamp happens before the connection-independent checks below, so the settings
            // hold the limited value even when nothing is sent.
            theSettings.JumpSpeedXY_mm_s =
                thePritalio.DefaultMovementValues.LimitAxisVelocityXY(theSettings.JumpSpeedXY_mm_s,
                    PenState.PenUp);

            if (theSettings.JumpSpeedXY_mm_s < 0.001)
                return Result.Successfull;

            bool CurrentlySynching = theSettings.IsCurrentlySynchronizing;

            theSettings.IsCurrentlySynchronizing = true;

            // In the service application on PW104 and H103 machines, the separate service jump
            // speed is clamped and sent instead, and the normal jump speed is not sent at all.
            if ((thePritalio.ApplicationMode == ApplicationMode.GALDELIO_Service) &&
                ((thePritalio.MachineType == PritalioTypes.PW104) || (thePritalio.MachineType == PritalioTypes.H103)))
            {
                theSettings.JumpSpeedXYService_mm_s =
                    thePritalio.DefaultMovementValues.LimitAxisVelocityXY(
                        theSettings.JumpSpeedXYService_mm_s, PenState.PenUp);

                if (thePritalio.MotionIO.SetTrajectoryVelocityPenUp(theSettings.JumpSpeedXYService_mm_s) <
                    0)
                {
                    theSettings.IsCurrentlySynchronizing = CurrentlySynching;

                    return Result.OperationFailed;
                }

                theSettings.IsCurrentlySynchronizing = CurrentlySynching;

                return Result.Successfull;
            }

            if (thePritalio.MotionIO.SetTrajectoryVelocityPenUp(theSettings.JumpSpeedXY_mm_s) < 0)
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;

                return Result.OperationFailed;
            }

            theSettings.IsCurrentlySynchronizing = CurrentlySynching;

            return Result.Successfull;
        }

        /// <summary>
        /// Sets the Z jump speed, the second Z axis jump speed and the pen-down velocity. The
        /// method only acts on machines whose Z axis supports speed and acceleration; on others it
        /// returns success with the settings untouched. Speeds below 0.001 after clamping are not
        /// sent. Any failure from the controller or the pen ends the method.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setZSpeedValues(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
                return Result.NotConnected;

            if (!thePritalio.ZAxis.SupportsSpeedAndAcceleration)
                return Result.Successfull;

            // The Z jump speed is clamped with the pen-up Z limit and stored back before use.
            theSettings.JumpSpeedZ_mm_s =
                thePritalio.DefaultMovementValues.LimitAxisVelocityZ(theSettings.JumpSpeedZ_mm_s, PenState.PenUp);

            bool CurrentlySynching = theSettings.IsCurrentlySynchronizing;

            theSettings.IsCurrentlySynchronizing = true;

            if ((theSettings.JumpSpeedZ_mm_s >= 0.001) &&
                (thePritalio.MotionIO.SetAxisVelocity(thePritalio.ZAxis.ZAxisCode, theSettings.JumpSpeedZ_mm_s) != Result.Successfull))
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;
                return Result.OperationFailed;
            }

            // The second Z axis speed is only sent when that axis is a full axis; it is not
            // clamped here.
            if ((thePritalio.ZAxis1.IsFullAxis) &&
                (theSettings.JumpSpeedZ2_mm_s >= 0.001) &&
                (thePritalio.MotionIO.SetAxisVelocity(thePritalio.ZAxis1.ZAxisCode, theSettings.JumpSpeedZ2_mm_s) != Result.Successfull))
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;
                return Result.OperationFailed;
            }

            // The pen-down velocity is clamped with the pen-down Z limit, stored, and applied
            // through the pen rather than through MotionIO. Its result code is returned as-is when
            // it is not Successfull.
            theSettings.PenDownVelocity_mm =
                thePritalio.DefaultMovementValues.LimitAxisVelocityZ(theSettings.PenDownVelocity_mm, PenState.PenDown);

            if (theSettings.PenDownVelocity_mm > 0.001)
            {
                var msg = thePritalio.Pen.SetPenDownVelocity(theSettings.PenDownVelocity_mm);

                if (msg != Result.Successfull)
                    return msg;
            }

            theSettings.IsCurrentlySynchronizing = CurrentlySynching;

            return Result.Successfull;
        }

        /// <summary>
        /// Clamps the pen-down XY trajectory speed, stores it back, and sends it when it is above
        /// 0.001. A negative return from the controller becomes OperationFailed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setTrajectoryVelocityPenDown(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
                return Result.NotConnected;

            bool CurrentlySynching = theSettings.IsCurrentlySynchronizing;

            theSettings.IsCurrentlySynchronizing = true;

            theSettings.TrajectoryVelocity_PenDown_mm_s =
                thePritalio.DefaultMovementValues.LimitAxisVelocityXY(
                    theSettings.TrajectoryVelocity_PenDown_mm_s, PenState.PenDown);

            // A speed of exactly 0.001 or less counts as "not set", so it returns success without
            // sending.
            if (theSettings.TrajectoryVelocity_PenDown_mm_s <= 0.001)
                return Result.Successfull;

            if (thePritalio.MotionIO.SetTrajectoryVelocityPenDown(
                theSettings.TrajectoryVelocity_PenDown_mm_s) < 0)
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;

                return Result.OperationFailed;
            }

            theSettings.IsCurrentlySynchronizing = CurrentlySynching;
            return Result.Successfull;
        }

        /// <summary>
        /// Clamps the XY acceleration with the pen-up limit and stores it. A value of 0.001 or less
        /// returns success without sending. Otherwise it picks one of two paths. Controllers with
        /// diversified acceleration get separate pen-down and pen-up values through script
        /// commands, and the others get one shared value set on X and Y.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setAxisAccelerationsXY_m_s(PritalioController thePritalio, Settings theSettings)
        {
            Result Ret;

            if (!thePritalio.IsConnected)
                return Result.NotConnected;

            bool CurrentlySynching = theSettings.IsCurrentlySynchronizing;

            theSettings.IsCurrentlySynchronizing = true;

            theSettings.AxisAccelerationXY_m_s =
                thePritalio.DefaultMovementValues.LimitAxisAccelerationXY(
                    theSettings.AxisAccelerationXY_m_s, PenState.PenUp);

            if (theSettings.AxisAccelerationXY_m_s <= 0.001)
                return Result.Successfull;

            // Only the diversified path also clamps the pen-down acceleration, with the pen-down
            // limit, before sending.
            if (thePritalio.IsAccelerationDiversified)
            {
                theSettings.AxisAccelerationPenDownXY_m_s =
                    thePritalio.DefaultMovementValues.LimitAxisAccelerationXY(
                        theSettings.AxisAccelerationPenDownXY_m_s, PenState.PenDown);

                Ret = setTwoSetofAxisAccXY_m_s(thePritalio, theSettings);
            }
            else
            {
                Ret = setOneSetofAxisAccXY_m_s(thePritalio, theSettings);
            }

            if (Ret != Result.Successfull)
                return Ret;

            theSettings.IsCurrentlySynchronizing = CurrentlySynching;

            return Result.Successfull;
        }

        /// <summary>
        /// Sends XY accelerations as script commands. The acceleration is multiplied by 1000,
        /// converted to text with Machine2D.FormatProvider, and placed into a fixed command text.
        /// Because the argument is already a string, the 0.0 format specifier has no effect on it.
        /// If the pen-down value is positive, it is sent first in two commands. If the pen-down
        /// value is not positive, the XY value is sent in its place. After either branch, a
        /// positive XY value is sent again. Any negative PutScriptCommand return gives
        /// OperationFailed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Result setTwoSetofAxisAccXY_m_s(object thePritalio, object theSettings)
        {
            // Both parameters are cast with as, so they must be a Settings and a
            // PritalioController.
            var theSettings1 = theSettings as Settings;

            var thePritalio1 = thePritalio as PritalioController;

            double theAccelerationPenDownXY_m_s_s = theSettings1.AxisAccelerationPenDownXY_m_s;
            string acceleration;
            short theAxisIndex;

            // Example: a pen-down acceleration of 1.5 yields the text 1500 in both commands of
            // this branch, and an XY acceleration of 3 then yields 3000 in the two commands of the
            // block at the end.
            if (theAccelerationPenDownXY_m_s_s > 0)
            {
                theAxisIndex = 0;
                // The axis index is passed as an extra argument, but this command text has only
                // one placeholder, so only the acceleration appears in it.
                acceleration =
                    string.Format("AV 10 8 0 0 {0:0.0}",
                        (1000 * theAccelerationPenDownXY_m_s_s).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider),
                        theAxisIndex);
                if (thePritalio1.MotionIO.PutScriptCommand(acceleration) < 0)
                {
                    return Result.OperationFailed;
                }

                theAxisIndex = 1;
                // The second command of the pen-down pair uses a different prefix from the first,
                // with the acceleration in the first placeholder and the axis index in the second.
                acceleration =
                    string.Format("AS {0} 0 1000 50 0 0 {1:0.0}",
                        (1000 * theAccelerationPenDownXY_m_s_s).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider),
                        theAxisIndex);
                if (thePritalio1.MotionIO.PutScriptCommand(acceleration) < 0)
                {
                    return Result.OperationFailed;
                }
            }
            else if (theSettings1.AxisAccelerationXY_m_s > 0)
            {
                theAxisIndex = 0;
                acceleration =
                    string.Format("AV 10 8 0 0 {0:0.0}",
                        (1000 * theSettings1.AxisAccelerationXY_m_s).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider),
                        theAxisIndex);
                if (thePritalio1.MotionIO.PutScriptCommand(acceleration) < 0)
                {
                    return Result.OperationFailed;
                }

                theAxisIndex = 1;
                acceleration =
                    string.Format("AV 10 8 0 0 {0:0.0} {1:0.0}",
                        (1000 * theSettings1.AxisAccelerationXY_m_s).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider),
                        theAxisIndex);
                if (thePritalio1.MotionIO.PutScriptCommand(acceleration) < 0)
                {
                    return Result.OperationFailed;
                }
            }

            // Runs regardless of which branch above was taken, so a positive XY acceleration is
            // always sent last.
            if (theSettings1.AxisAccelerationXY_m_s > 0)
            {
                theAxisIndex = 0;
                acceleration =
                    string.Format("AV 10 8 0 0 {0:0.0}",
                        (1000 * theSettings1.AxisAccelerationXY_m_s).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider),
                        theAxisIndex);
                if (thePritalio1.MotionIO.PutScriptCommand(acceleration) < 0)
                {
                    return Result.OperationFailed;
                }

                theAxisIndex = 1;
                acceleration =
                    string.Format("AV 10 8 0 0 {0:0.0} {1:0.0}",
                        (1000 * theSettings1.AxisAccelerationXY_m_s).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider),
                        theAxisIndex);
                if (thePritalio1.MotionIO.PutScriptCommand(acceleration) < 0)
                {
                    return Result.OperationFailed;
                }
            }

            return Result.Successfull;
        }

        /// <summary>
        /// Sends only the pen-down XY acceleration through the same two script commands as the
        /// pen-down branch of setTwoSetofAxisAccXY_m_s. A value of 0 or less returns success
        /// without sending.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setAxisAccPenDown(PritalioController thePritalio, double theAccelerationPenDownXY_m_s_s)
        {
            string acceleration;
            short accelerationType = 0;

            // Controllers without diversified acceleration and disconnected controllers both give
            // OperationFailed here rather than NotConnected.
            if (!thePritalio.IsAccelerationDiversified)
                return Result.OperationFailed;

            if (!thePritalio.IsConnected)
                return Result.OperationFailed;

            if (theAccelerationPenDownXY_m_s_s > 0)
            {
                accelerationType = 0;

                acceleration =
                    string.Format("AV 10 8 0 0 {0:0.0}",
                        (1000 * theAccelerationPenDownXY_m_s_s).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider),
                        accelerationType);
                if (thePritalio.MotionIO.PutScriptCommand(acceleration) < 0) return Result.OperationFailed;

                accelerationType = 1;

                acceleration =
                    string.Format("AS {0} 0 1000 50 0 0 {1:0.0}",
                        (1000 * theAccelerationPenDownXY_m_s_s).ToString(GALDELIO.CPro2DBase.Machines.Controller.Machine2D.FormatProvider),
                        accelerationType);
                if (thePritalio.MotionIO.PutScriptCommand(acceleration) < 0) return Result.OperationFailed;
            }

            return Result.Successfull;
        }

        /// <summary>
        /// Applies one XY acceleration to X and then to Y through MotionIO. Y is only set when X
        /// succeeded, and the first failing code is returned. A value of 0 or less sends nothing
        /// and returns success.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Result setOneSetofAxisAccXY_m_s(object thePritalio, object theSettings)
        {
            var theSettings1 = theSettings as Settings;

            var thePritalio1 = thePritalio as PritalioController;

            if (theSettings1.AxisAccelerationXY_m_s > 0)
            {
                var msg = thePritalio1.MotionIO.SetAxisAcceleration(AxisID.X,
                    theSettings1.AxisAccelerationXY_m_s);

                if (msg == Result.Successfull)
                    msg = thePritalio1.MotionIO.SetAxisAcceleration(AxisID.Y,
                        theSettings1.AxisAccelerationXY_m_s);

                return msg;
            }

            return Result.Successfull;
        }

        /// <summary>
        /// Clamps the first Z axis acceleration with the pen-up Z limit, stores it, and applies it
        /// when positive. When the second Z axis is a full axis, its own acceleration is also
        /// applied when positive, and that value is not clamped. NotImplemented is accepted from
        /// either axis. The finally block restores the caller's flag on every exit after the
        /// connection check.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setAxisAccelerationZ_m_s(PritalioController thePritalio, Settings theSettings)
        {
            if (!thePritalio.IsConnected)
                return Result.NotConnected;

            bool CurrentlySynching = theSettings.IsCurrentlySynchronizing;

            try
            {
                theSettings.IsCurrentlySynchronizing = true;

                theSettings.AxisAccelerationZ_m_s = thePritalio.DefaultMovementValues.LimitAxisAccelerationZ(
                   theSettings.AxisAccelerationZ_m_s, PenState.PenUp);

                double theZAxisLimited_m_s_s = theSettings.AxisAccelerationZ_m_s;

                if (theZAxisLimited_m_s_s > 0)
                {
                    Result msg = thePritalio.ZAxis.SetAcceleration(theZAxisLimited_m_s_s);

                    if ((msg != Result.Successfull) && (msg != Result.NotImplemented))
                    {
                        return msg;
                    }
                }

                if (thePritalio.ZAxis1.IsFullAxis)
                {
                    double zaxis1Acceleration = theSettings.AxisAccelerationZ2_m_s;

                    if (zaxis1Acceleration > 0)
                    {
                        Result Ret = thePritalio.ZAxis1.SetAcceleration(zaxis1Acceleration);

                        if ((Ret != Result.Successfull) && (Ret != Result.NotImplemented))
                        {
                            return Ret;
                        }
                    }
                }

                return Result.Successfull;
            }
            finally
            {
                theSettings.IsCurrentlySynchronizing = CurrentlySynching;
            }
        }

        /// <summary>
        /// Temporarily replaces the XY and Z jump speeds with the tool-exchange speeds and applies
        /// them. Each out value is the previous speed when it was above 0.001, otherwise -1. A -1
        /// means restoreVelocity leaves that axis alone. Example: a jump speed of 200 and an
        /// exchange speed of 50 gives an out value of 200, with 50 now active. The results of the
        /// setters are not checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void limitVelocityForToolExchange(PritalioController thePritalio, out double thePreviousVelocityXY_mm_s, out double thePreviousVelocityZ_mm_s)
        {
            thePreviousVelocityXY_mm_s = -1;
            thePreviousVelocityZ_mm_s = -1;

            double theToolExchangeVelocityXY_mm_s = thePritalio.PritalioSettings.ToolExchangeVelocityXY_mm_s;

            // An exchange speed of 0.001 or less leaves that axis untouched and its out value at
            // -1.
            if (theToolExchangeVelocityXY_mm_s > 0.001)
            {
                if (thePritalio.PritalioSettings.JumpSpeedXY_mm_s > 0.001)
                {
                    thePreviousVelocityXY_mm_s = thePritalio.PritalioSettings.JumpSpeedXY_mm_s;
                }

                // setJumpSpeedXY clamps this value and writes the clamped value back into the
                // settings.
                thePritalio.PritalioSettings.JumpSpeedXY_mm_s = theToolExchangeVelocityXY_mm_s;

                setJumpSpeedXY(thePritalio, thePritalio.PritalioSettings);
            }

            double theToolExchangeVelocityZ_mm_s = thePritalio.PritalioSettings.ToolExchangeVelocityZ_mm_s;

            if (theToolExchangeVelocityZ_mm_s > 0.001)
            {
                if (thePritalio.PritalioSettings.JumpSpeedZ_mm_s > 0.001)
                {
                    thePreviousVelocityZ_mm_s = thePritalio.PritalioSettings.JumpSpeedZ_mm_s;
                }

                thePritalio.PritalioSettings.JumpSpeedZ_mm_s = theToolExchangeVelocityZ_mm_s;

                setZSpeedValues(thePritalio, thePritalio.PritalioSettings);
            }
        }

        /// <summary>
        /// Does the same for Z only, using the milling depth-adjusting speed. The previous Z jump
        /// speed, or -1, is returned for restoreVelocity.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void limitVelocityForDepthAdjusting(PritalioController thePritalio, out double thePreviousVelocityZ_mm_s)
        {
            thePreviousVelocityZ_mm_s = -1;

            double theDepthAdjustingVelocityZ_mm_s = thePritalio.PritalioSettings.MillingDepthAdjustingVelocityZ_mm_s;

            if (theDepthAdjustingVelocityZ_mm_s > 0.001)
            {
                if (thePritalio.PritalioSettings.JumpSpeedZ_mm_s > 0.001)
                {
                    thePreviousVelocityZ_mm_s = thePritalio.PritalioSettings.JumpSpeedZ_mm_s;
                }

                thePritalio.PritalioSettings.JumpSpeedZ_mm_s = theDepthAdjustingVelocityZ_mm_s;

                setZSpeedValues(thePritalio, thePritalio.PritalioSettings);
            }
        }

        /// <summary>
        /// Writes back the speeds saved by the two limit methods and applies them. Values of 0 or
        /// less, including the -1 they return for "unchanged", are skipped. The setter results are
        /// not checked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void restoreVelocity(PritalioController thePritalio, double aPreviousVelocityXY_mm_s, double thePreviousVelocityZ_mm_s)
        {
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

        /// <summary>
        /// Sends the stabilization time as a BOND command, so 150 ms becomes "BOND 150". Systems
        /// other than the S63 type return success without sending. A failed send becomes
        /// OperationFailed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setTimeToStabilize(PritalioController thePritalio, int theTime_ms)
        {
            if (!thePritalio.IsConnected)
                return Result.NotConnected;

            if (thePritalio.SystemType != MotionIOConstants.SystemType.S63)
                return Result.Successfull;

            return (thePritalio.SendCommandString("BOND " + theTime_ms) == Result.Successfull)
                ? Result.Successfull
                : Result.OperationFailed;
        }

        /// <summary>
        /// Sends two LAS_ONOFF_DELAY commands, first with the on delay and then with the off delay,
        /// each followed by a space. Both are always sent. The method returns success only when
        /// both commands returned Successfull; any other pair of results gives OperationFailed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setLaserOnOffDelay(PritalioController thePritalio, double theOnDelay_ms,
            double theOffDelay_ms)
        {
            Result Ret, Ret2;

            if (!thePritalio.IsConnected)
            {
                return Result.NotConnected;
            }

            Ret = thePritalio.SendCommandString("LAS_ONOFF_DELAY " + theOnDelay_ms + " ");

            Ret2 = thePritalio.SendCommandString("LAS_ONOFF_DELAY " + theOffDelay_ms + " ");

            if (Ret != Ret2)
            {
                return Result.OperationFailed;
            }

            if (Ret != Result.Successfull)
            {
                return Result.OperationFailed;
            }

            return Result.Successfull;
        }

        /// <summary>
        /// Checks that a tool task is loaded and that the offset is not negative relative to its
        /// laser power, then sends the offset in watts with LAS_OFFSET. The percentage is only used
        /// for that check and is not what gets sent.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setLaserEnergyOffset(PritalioController thePritalio, double theOffset_w)
        {
            double percOffset = 0;
            Result Ret;

            if (!thePritalio.IsConnected)
            {
                return Result.NotConnected;
            }

            // Starts at -1 so that a missing tool controller, loaded tool or tool task makes the
            // check below fail with InvalidParameter.
            percOffset = -1;

            if ((thePritalio.ToolController != null) &&
                (thePritalio.ToolController.CurrentlyLoadedTool != null) &&
                (thePritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask != null))
            {
                // Example: a 5 W offset on a task with 50 W laser power gives 10 percent, which
                // passes; a -2 W offset gives -4 percent and is rejected.
                percOffset = theOffset_w / thePritalio.ToolController.CurrentlyLoadedTool.CurrentToolTask.LaserPower * 100;
            }

            if (percOffset < 0)
            {
                return Result.InvalidParameter;
            }

            Ret = thePritalio.SendCommandString("LAS_OFFSET " + theOffset_w + " ");

            if (Ret != Result.Successfull)
            {
                return Result.OperationFailed;
            }

            return Result.Successfull;
        }

        /// <summary>
        /// Sends the gain with LAS_GAIN and maps any send failure to OperationFailed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setLaserGain(PritalioController thePritalio, double theGain)
        {
            Result Ret;

            if (!thePritalio.IsConnected)
            {
                return Result.NotConnected;
            }

            Ret = thePritalio.SendCommandString("LAS_GAIN " + theGain + " ");

            if (Ret != Result.Successfull)
            {
                return Result.OperationFailed;
            }

            return Result.Successfull;
        }

        /// <summary>
        /// Converts the target from watts to milliwatts and maps it through the laser's linear
        /// power map. It then sends the mapped value with LAS_POWER. Example: 0.5 W becomes 500 mW
        /// before mapping. A mapping failure returns the map's own code, and a send failure returns
        /// OperationFailed.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result setLaserPowerTarget(PritalioController thePritalio, double theTarget_W)
        {
            double mapped_power;
            Result retMap, retString;

            if (!thePritalio.IsConnected)
            {
                return Result.NotConnected;
            }

            theTarget_W = theTarget_W * 1000; // convert to mW
            mapped_power = -1;
            // The mapped value is only used when the map returns Successfull; the -1 set before
            // the call is never sent.
            retMap = thePritalio.PritalioLaser.PowerMapLinear(theTarget_W, out mapped_power);

            if (retMap != Result.Successfull)
            {
                return retMap;
            }

            retString = thePritalio.SendCommandString("LAS_POWER " + mapped_power + " ");

            if (retString != Result.Successfull)
            {
                return Result.OperationFailed;
            }

            return Result.Successfull;
        }
    }
}
