/*
 * Partial ToolController methods that apply one group of settings each, mostly by handing values
 * from a Settings object to SettingSynchronization and returning a Result. Milling and laser
 * milling time tables are kept in step: whichever table is being set is copied into the other,
 * scaled by DefaultSpeedPrecisionModeMultiplier. Laser methods also write their values into the
 * currently loaded tool's current ToolTask, and after a successful send they store that task
 * through the tool library's ToolDataHandler. Time tables are only synced to the spindle's speed
 * table when the spindle is not moving out.
 */
namespace GALDELIO.Pritalio.Machines.ToolControlling
{
    using System.Runtime.CompilerServices;

    using Common;
    using StateControlling;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Pritalio.Machines.SettingsManagement;
    using GALDELIO.Core.ToolLibrary;




    /// <summary>
    /// Controls the behaviour of the PRITALIO's tools.
    /// </summary>
    public partial class ToolController
    {
        #region Private methods

        #region Precision

        /// <summary>
        /// Set milling times
        /// </summary>
        private Result setPrecisionTimes(Settings theSettingsToChange)
        {
            // Drilling times are pushed before any check, so they are sent even when this method
            // then returns ErrNoData or ErrInvalidData.
            SettingSynchronization.setDrillingTimes(Pritalio, theSettingsToChange);

            // Hack - null made from wrapper, not from cPro2DBase code
            if (null == theSettingsToChange.MillingTimes_ms)
            {
                // Returning here leaves both time tables unchanged.
                return Result.ErrNoData;
            }

            // A length mismatch is rejected before any element is overwritten, so a failed call
            // never leaves the laser table half-updated.
            if (theSettingsToChange.MillingTimesLaser_ms.Length != theSettingsToChange.MillingTimes_ms.Length)
            {
                return Result.ErrInvalidData;
            }

            // LASER HACK: Fill laser milling times with normal milling times * 8. 
            for (int i = 0; i < theSettingsToChange.MillingTimes_ms.Length && i < theSettingsToChange.MillingTimesLaser_ms.Length; ++i)
            {
                // Each laser time is the milling time scaled up by the multiplier; for example, a
                // milling time of 10 with a multiplier of 8 gives a laser time of 80.
                theSettingsToChange.MillingTimesLaser_ms[i] = theSettingsToChange.MillingTimes_ms[i] * theSettingsToChange.DefaultSpeedPrecisionModeMultiplier;
            }

            // While the spindle is moving out, the speed table sync is skipped and the new times
            // count as accepted.
            if (Pritalio.SpindleMotor.SpindleState == SpindleState.MovingOut)
            {
                return Result.Ok;
            }

            // Any non-Ok result from the speed table sync is reported as ErrMachineBusy, not
            // passed through.
            return (Pritalio.SpindleMotor.SyncSpeedTable() == Result.Ok) ? Result.Ok : Result.ErrMachineBusy;
        }

        /// <summary>
        /// Set laser milling times
        /// </summary>
        private Result setPrecisionTimesLaser(Settings theSettingsToChange)
        {
            // Hack - null made from wrapper, not from cPro2DBase code
            if (null == theSettingsToChange.MillingTimesLaser_ms)
            {
                return Result.ErrNoData;
            }

            // As in setPrecisionTimes, the tables must match in length before the milling table is
            // overwritten.
            if (theSettingsToChange.MillingTimes_ms.Length != theSettingsToChange.MillingTimesLaser_ms.Length)
            {
                return Result.ErrInvalidData;
            }

            // LASER HACK: Synchronize milling times with laser times / 8. 
            for (int i = 0; i < theSettingsToChange.MillingTimes_ms.Length && i < theSettingsToChange.MillingTimesLaser_ms.Length; ++i)
            {
                // This is the reverse of the scaling in setPrecisionTimes, so a laser time of 80
                // with a multiplier of 8 gives a milling time of 10.
                theSettingsToChange.MillingTimes_ms[i] = theSettingsToChange.MillingTimesLaser_ms[i] / theSettingsToChange.DefaultSpeedPrecisionModeMultiplier;
            }

            // The milling times are pushed once they are derived from the laser times.
            SettingSynchronization.setMillingTimes(Pritalio, theSettingsToChange);

            // Same spindle guard as in setPrecisionTimes: no speed table sync while moving out.
            if (Pritalio.SpindleMotor.SpindleState == SpindleState.MovingOut)
            {
                return Result.Ok;
            }

            return (Pritalio.SpindleMotor.SyncSpeedTable() == Result.Ok) ? Result.Ok : Result.ErrMachineBusy;
        }

        private Result setPulseToStabilize(Settings theSettingsToChange)
        {
            return SettingSynchronization.setTimeToStabilize(Pritalio, theSettingsToChange.TimeToStabilize_ms);
        }

        #endregion

        #region Laser

        /// <summary>
        /// The raw delays are kept on the current tool task, but the values sent to the machine
        /// include the laser stabilize time.
        /// </summary>
        private Result setLaserOnOffDelay(Settings theSettingsToChange)
        {
            ToolTask theCurrentTask = CurrentlyLoadedTool.CurrentToolTask;

            theCurrentTask.LaserOnDelay = theSettingsToChange.LaserOnDelay_ms;
            theCurrentTask.LaserOffDelay = theSettingsToChange.LaserOffDelay_ms;

            // For example, a stabilize time of 2 ms and an on delay of 3 gives 5 ms sent as the on
            // delay.
            double theOnDelayToShow_ms = theSettingsToChange.TimeToStabilizeLaser_ms + theCurrentTask.LaserOnDelay;
            double theOffDelayToShow_ms = theSettingsToChange.TimeToStabilizeLaser_ms + theCurrentTask.LaserOffDelay;

            return SettingSynchronization.setLaserOnOffDelay(Pritalio, theOnDelayToShow_ms, theOffDelayToShow_ms);
        }

        /// <summary>
        /// Builds a fresh parameter block and sets only the laser stabilize timer port under
        /// M_PortimeSpeed, with job logging turned off.
        /// </summary>
        private Result setTimeToStabilizeAtCurrent(Settings theSettingsToChange)
        {
            MC_PARAMS theParameters = new MC_PARAMS();
            theParameters.Init();

            theParameters.nJoblog = 0;
            theParameters.set = EN_M_PARAMS.M_PortimeSpeed;
            // Dividing milliseconds by 0.1 counts tenths of a millisecond, and the cast truncates;
            // 4 ms gives about 40, which is then halved to about 20.
            theParameters.aPort[(int)Auxiliaries.EN_MotionIO_DataOut.LaserStabilizeTimer] = (ushort)(theSettingsToChange.TimeToStabilizeLaser_ms / 0.1);
            theParameters.aPort[(int)Auxiliaries.EN_MotionIO_DataOut.LaserStabilizeTimer] /= 2;

            return Pritalio.SetParameters(ref theParameters);
        }

        /// <summary>
        /// Sets the axis acceleration during pen down in metres per square second (m/s²).
        /// </summary>
        /// <param name="theSettings">The settings holding the acceleration.</param>
        private Result setAxisAccPenDown(Settings theSettings)
        {
            return SettingSynchronization.setAxisAccPenDown(Pritalio, theSettings.AxisAccelerationPenDownLaserXY_m_s);
        }

        #endregion

        #region Values

        /// <summary>
        /// Movement values are sent first, and the pen-down acceleration only goes out if that step
        /// succeeds.
        /// </summary>
        private Result setMoveVelocityValues(Settings theSettingsToChange)
        {
            Result theResult = Result.Ok;
            Result theInnerResult = Result.Ok;

            theResult = SettingSynchronization.synchronizeMovementValues(Pritalio, theSettingsToChange);

            if (Result.Ok != theResult)
            {
                // An early return here means the pen-down acceleration is not sent at all.
                return theResult;
            }

            theInnerResult = setAxisAccPenDown(theSettingsToChange);

            if (Result.Ok != theInnerResult)
            {
                // theResult is always Ok when this point is reached, so any failure from the
                // acceleration step becomes the returned result.
                if ((Result.ErrDeviceGone == theInnerResult) ||
                        (Result.ErrDeviceBusy == theInnerResult) ||
                        (theResult == Result.Ok))
                {
                    theResult = theInnerResult;
                }
            }

            return theResult;
        }

        #region Laser

        /// <summary>
        /// The energy offset is written into the current tool task before it is sent, so the task
        /// keeps the new value even if sending fails.
        /// </summary>
        private Result setLaserEnergyOffset(Settings theSettingsToChange)
        {
            ToolInstance theActualToolInstance = CurrentlyLoadedTool;
            ToolTask theCurrentTask = theActualToolInstance.CurrentToolTask;

            theCurrentTask.LaserEnergyOffset = theSettingsToChange.LaserEnergyOffset;

            Result theResult = SettingSynchronization.setLaserEnergyOffset(Pritalio, theCurrentTask.LaserEnergyOffset);

            // The task is saved through the tool library only if sending succeeded, the loaded
            // tool is a laser tool and a ToolDataHandler exists.
            if ((theResult == Result.Ok) && (theActualToolInstance.ToolClass.Type.IsLaserTool()) && (null != Pritalio.ToolController.ToolLibrary.ToolDataHandler))
            {
                Pritalio.ToolController.ToolLibrary.ToolDataHandler.UpdateToolTask(theCurrentTask);
            }

            return theResult;
        }

        /// <summary>
        /// Same pattern as setLaserEnergyOffset: update the task, send the gain, and save the task
        /// only on success for a laser tool.
        /// </summary>
        private Result setLaserGain(Settings theSettingsToChange)
        {
            ToolInstance theActualToolInstance = CurrentlyLoadedTool;
            ToolTask theCurrentTask = theActualToolInstance.CurrentToolTask;

            theCurrentTask.LaserGain = theSettingsToChange.LaserGain;

            Result theResult = SettingSynchronization.setLaserGain(Pritalio, theCurrentTask.LaserGain);

            if ((theResult == Result.Ok) && (theActualToolInstance.ToolClass.Type.IsLaserTool()) && (null != Pritalio.ToolController.ToolLibrary.ToolDataHandler))
            {
                Pritalio.ToolController.ToolLibrary.ToolDataHandler.UpdateToolTask(theCurrentTask);
            }

            return theResult;
        }

        /// <summary>
        /// The power target in watts becomes the task's LaserPower, which is then sent and, if
        /// sending succeeds, saved in the same way as the offset and gain.
        /// </summary>
        private Result setLaserPowerTarget(Settings theSettingsToChange)
        {
            ToolInstance theActualToolInstance = CurrentlyLoadedTool;
            ToolTask theCurrentTask = theActualToolInstance.CurrentToolTask;

            theCurrentTask.LaserPower = theSettingsToChange.PowerTarget_W;

            Result theResult = SettingSynchronization.setLaserPowerTarget(Pritalio, theCurrentTask.LaserPower);

            if ((theResult == Result.Ok) && (theActualToolInstance.ToolClass.Type.IsLaserTool()) && (null != Pritalio.ToolController.ToolLibrary.ToolDataHandler))
            {
                Pritalio.ToolController.ToolLibrary.ToolDataHandler.UpdateToolTask(theCurrentTask);
            }

            return theResult;
        }

        #endregion

        private Result setZSpeedValues(Settings theSettingsToChange)
        {
            return SettingSynchronization.setZSpeedValues(Pritalio, theSettingsToChange);
        }

        /// <summary>
        /// The whole Settings object is handed over, so SettingSynchronization decides which of its
        /// values go to the machine.
        /// </summary>
        private Result setTrajectoryVelocityPenDown(Settings theSettingsToChange)
        {
            Result theResult = SettingSynchronization.setTrajectoryVelocityPenDown(Pritalio, theSettingsToChange);

            return theResult;
        }
        #endregion
        #endregion
    }
}
