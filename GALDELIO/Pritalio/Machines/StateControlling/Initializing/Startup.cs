/*
 * Runs the machine startup sequence and the move into a safe state for switching off.
 * executeStartUp drives the sequence: it starts the axis processes and prepares settings and flash
 * data through prepareStartup, then calls the overridable initialization, clamp, startup-value and
 * done-position steps in order, and shows a temporary message for each phase. The steps share the
 * m_HasErrorOccuredWhileInitializing flag, which is checked after most of them. A failed step maps
 * its result to Operation_Forbidden when the cover check forbids operation; otherwise it keeps its
 * own error, or uses ParameterError or DeviceBusy. The finally block always sets the status light
 * and IsMachineReady from the outcome.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.ToolLibrary;

using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Settings;

using GALDELIO.Pritalio.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;

namespace GALDELIO.Pritalio.Machines.StateControlling.Initializing
{
    /// <summary>
    /// startup of the machine
    /// </summary>
    public abstract class Startup : Startup2DBase
    {
        /// <summary>
        /// Passes the controller to the base class. Every member here reads it back through
        /// m_Pritalio.
        /// </summary>
        protected Startup(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region properties

        /// <summary>
        /// Only executeStartUp sets this. It is recomputed only once preparation and safe-state
        /// creation have succeeded, so an earlier failure leaves the value from the previous run.
        /// </summary>
        public bool FirstMachineStartup { get; private set; }

        #endregion properties
        #region member properties

        protected PritalioController m_Pritalio
        {
            // The as cast yields null instead of throwing when m_Machine is not a
            // PritalioController. Every access through this property would then throw a
            // NullReferenceException.
            get { return m_Machine as PritalioController; }
        }

        #endregion member properties

        protected override Boolean isStartProcesses()
        {
            // Iterates every axis value but starts processes only for axes this machine has; the
            // first failing MotionIO result aborts.
            foreach (AxisID anAxis in Enum.GetValues(typeof(AxisID)))
            {
                if (m_Pritalio.HasAxis(anAxis))
                {
                    if (m_Pritalio.MotionIO.StartAxisProcesses(anAxis) != Result.Success)
                    {
                        return false;
                    }

                    // The shared error flag is read after each axis start, so an error raised
                    // while that axis started stops the loop before the next axis.
                    if (m_HasErrorOccuredWhileInitializing)
                    {
                        return false;
                    }
                }
            }

            // Synchronization runs only after every present axis has started successfully. It can
            // still fail the check when the error flag was set during synchronization itself.
            if (m_Pritalio.SynchronizeMachine() != Result.NO_ERROR)
            {
                return false;
            }

            return !m_HasErrorOccuredWhileInitializing;
        }

        /// <summary>
        /// Prepare and execute the startup of the machine.
        /// </summary>    
        protected override Result executeStartUp()
        {
            // Returns before the try block, so the finally block does not run. The status light
            // and IsMachineReady stay unchanged when the machine is not connected.
            if (!m_Pritalio.IsConnected)
            {
                return Result.MachineNotConnected;
            }

            // Each flag records whether a phase's temporary message was started and not yet
            // completed. The finally block sends Canceled for any phase still open, so an early
            // return never leaves a message showing.
            bool isStartupSuccessful = false;
            bool isPreparationTemporaryMessageShown = false;
            bool isInitializationTemporaryMessageShown = false;
            bool isPulseBurstTemporaryMessageShown = false;

            try
            {
                // Marks the startup as running before any step. The finally block always
                // overwrites this with Done or Error.
                IsMachineReady = Startup2DBase.StartupState.Startup_Running;
                m_Pritalio.StatusLight.UpdateStatusLight();

                m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.Machine, TemporaryMessageEventArgs.Status.Start);
                isPreparationTemporaryMessageShown = true;

                // Preparation starts the processes, resolves settings and writes flash data. Any
                // error ends the startup here, and the finally block then cancels the Machine
                // message.
                Result result = prepareStartup();
                if (result != Result.NoError)
                {
                    return result; //---> exit Function executeStartUp here
                }

                m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.Machine, TemporaryMessageEventArgs.Status.Completed);
                isPreparationTemporaryMessageShown = false;

                m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.Initialization, TemporaryMessageEventArgs.Status.Start);
                isInitializationTemporaryMessageShown = true;

                // The result of creating the safe state is passed through unchanged. Example: a
                // non-NoError result is returned as is and ends with a red light.
                result = createSafeStateForStartup();
                if (result != Result.NoError)
                {
                    return result; //---> exit Function executeStartUp here
                }

                // Example: with ActiveToolId 0 and a BLIND pen tool, FirstMachineStartup becomes
                // true. With ActiveToolId 3 it stays false. The tool reset further below comes
                // after this check, so it only affects the next run.
                FirstMachineStartup = false;
                if (m_Pritalio.ToolController.ActiveToolId == 0 && m_Pritalio.Pen.CurrentToolType == PritalioToolType.BLIND)
                {
                    FirstMachineStartup = true;
                }

                //Activate Motion with initial values
                result = InitializizeAxes();

                //Error or user break
                if ((result != Result.NoError) || (m_HasErrorOccuredWhileInitializing))
                {
                    // The cover check wins over the step's own error. When the step returned
                    // NoError but the shared flag was set, ParameterError is reported instead.
                    if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                    {
                        return Result.Operation_Forbidden;
                    }

                    if (result != Result.NoError)
                    {
                        return result;
                    }
                    return Result.ParameterError;
                }

                // A failure here, whether from the clamp or from the flag, becomes DeviceBusy
                // unless the cover forbids operation. The clamp's own error code is not returned.
                if ((m_Pritalio.Clamp.InitClamp() != Result.NoError) || (m_HasErrorOccuredWhileInitializing))
                {
                    if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                    {
                        return Result.Operation_Forbidden;
                    }
                    return Result.DeviceBusy;
                }

                if ((setStartupValues() != Result.NoError) || (m_HasErrorOccuredWhileInitializing))
                {
                    if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                    {
                        return Result.Operation_Forbidden;
                    }
                    return Result.DeviceBusy;
                }

                // Set before the dispenser and done-position steps. A later failure still ends as
                // Startup_Error, because isStartupSuccessful stays false and the finally block
                // overrides this value.
                IsMachineReady = Startup2DBase.StartupState.Startup_Done;

                bool isTemperatureSensorPresent;
                // The dispenser check runs only when the sensor query succeeds and reports a
                // sensor. If the query itself fails, the startup continues without checking the
                // dispenser.
                Result temperatureSensorResult = m_Pritalio.Dispenser.CheckTemperatureSensorState(out isTemperatureSensorPresent);
                if (temperatureSensorResult == Result.NoError && isTemperatureSensorPresent)
                {
                    Result dispenserResult = m_Pritalio.Dispenser.DispenserMounted();
                    if (dispenserResult != Result.NoError)
                    {
                        return dispenserResult; //---> exit Function executeStartUp here
                    }
                }

                m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.Initialization, TemporaryMessageEventArgs.Status.Completed);
                isInitializationTemporaryMessageShown = false;

                m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.PulseBurst, TemporaryMessageEventArgs.Status.Start);
                isPulseBurstTemporaryMessageShown = true;

                // This runs while the PulseBurst message is showing. Any failure here cancels that
                // message in the finally block.
                result = MoveToStartupDonePosition();

                if ((result != Result.NoError) || (m_HasErrorOccuredWhileInitializing))
                {
                    if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                    {
                        return Result.Operation_Forbidden;
                    }

                    if (result != Result.NoError)
                    {
                        // There was an execution error
                        return result; //---> exit Function executeStartUp here
                    }
                    return Result.ParameterError;
                }

                // The machine either asks for the active tool or, on machines with automatic tool
                // exchange, reports the current tool ID. It never does both.
                if (m_Pritalio.ToolController.AskingForActiveToolNeeded)
                {
                    m_Pritalio.EventsAndMessages.askForActiveTool();
                }
                else if (m_Pritalio.HasAutoToolExchange)
                {
                    m_Pritalio.EventsAndMessages.fireActiveToolInfo(null, m_Pritalio.ToolController.ActiveToolId);
                }

                // When the stored checksum differs on a machine with automatic tool exchange, the
                // loaded tool is reset to ID 0 and BLIND. The next startup's FirstMachineStartup
                // check will then see that state.
                if (m_Pritalio.FlashMemory.ChecksumDiffers && m_Pritalio.HasAutoToolExchange)
                {
                    m_Pritalio.ToolController.SetCurrentlyLoadedTool(0, null);
                    m_Pritalio.ToolController.SetCurrentToolType(PritalioToolType.BLIND);
                }

                // This is the only place that sets success. Every return above it leads the
                // finally block to the red light and Startup_Error.
                isStartupSuccessful = true;

                // There is no error after a successful startup
                m_HasErrorOccuredWhileInitializing = false;

                // The filter state query runs after success is already recorded. Its outcome does
                // not change the returned result.
                ExtractionFilterState extractionFilterState = default(ExtractionFilterState);
                m_Pritalio.VacuumCleaner.GetExtractionFilterState(ref extractionFilterState, true);

                m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.PulseBurst, TemporaryMessageEventArgs.Status.Completed);
                isPulseBurstTemporaryMessageShown = false;

                return Result.NoError;
            }
            finally
            {
                if (isPreparationTemporaryMessageShown)
                {
                    m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.Machine, TemporaryMessageEventArgs.Status.Canceled);
                    isPreparationTemporaryMessageShown = false;
                }

                if (isInitializationTemporaryMessageShown)
                {
                    m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.Initialization, TemporaryMessageEventArgs.Status.Canceled);
                    isInitializationTemporaryMessageShown = false;
                }

                if (isPulseBurstTemporaryMessageShown)
                {
                    m_Pritalio.EventsAndMessages.ExecuteTemporaryMessageNeeded(m_Pritalio, TemporaryMessageEventArgs.Type.PulseBurst, TemporaryMessageEventArgs.Status.Canceled);
                    isPulseBurstTemporaryMessageShown = false;
                }

                // Success gives a green light and Startup_Done, anything else a red light and
                // Startup_Error. UpdateStatusLight then applies the final state in both cases.
                if (isStartupSuccessful)
                {
                    m_Pritalio.StatusLight.SetLight(StatusLightColor.GREEN);
                    IsMachineReady = Startup2DBase.StartupState.Startup_Done;
                }
                else
                {
                    m_Pritalio.StatusLight.SetLight(StatusLightColor.RED);
                    IsMachineReady = Startup2DBase.StartupState.Startup_Error;
                }

                m_Pritalio.StatusLight.UpdateStatusLight();
            }
        }

        #region member methods

        /// <summary>
        /// Prepare the startup procedure.
        /// </summary>
        /// <returns></returns>
        private Result prepareStartup()
        {
            // Starting the processes fails either through its own checks or through the shared
            // flag. The specific error is not kept: the caller gets Operation_Forbidden or
            // DeviceBusy.
            if (!isStartProcesses() || m_HasErrorOccuredWhileInitializing)
            {
                if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                {
                    return Result.Operation_Forbidden;
                }
                return Result.DeviceBusy;
            }

            // Yellow is shown only once the processes have started. The finally block in
            // executeStartUp replaces it with green or red.
            m_Pritalio.StatusLight.SetLight(StatusLightColor.YELLOW);

            //Disable the Spindle mode
            m_Pritalio.PritalioSettings.DisableSpindle = false;

            //resolve the camera setting from the default camera availability
            if (m_Pritalio.PritalioSettings.Camera.HasCamera == TripleState.UNDEFINED)
            {
                // Only an UNDEFINED camera setting is resolved. An explicit ON or OFF from the
                // settings is never overwritten. Example: with Disabled availability, UNDEFINED
                // becomes OFF.
                if (m_Pritalio.DefaultCameraAvailability == OptionState.Disabled)
                {
                    m_Pritalio.PritalioSettings.Camera.HasCamera = TripleState.OFF;
                }
                else
                {
                    m_Pritalio.PritalioSettings.Camera.HasCamera = TripleState.ON;
                }
            }

            if (!m_Pritalio.CameraLight.IsCameraLightDimmable)
            {
                // A light that cannot be dimmed is forced to the value 1 on every startup.
                m_Pritalio.CameraLight.ForceChangeCameraLight(1d);
            }

            // The cover check runs after the settings and light adjustments but before any flash
            // or counter data is read or written.
            Result result = checkStartupPossible();
            if (result != Result.NoError)
            {
                return result;
            }

            // The flash state is restored and the lifetime counters are read before the checksum
            // and counters are written back.
            m_Pritalio.FlashMemory.RestoreState();
            m_Pritalio.LifeTimeCounter.ReadValues();

            ulong connectionChecksum = m_Pritalio.ConnectionChecksum;
            // The checksum is passed by ref, so the write may replace the local value. That value
            // is copied back below before the write's result is checked, so the copy happens even
            // when the write failed.
            Result checksumResult = m_Pritalio.FlashMemory.WriteConnectionChecksum(true, ref connectionChecksum);
            Result countersResult = m_Pritalio.FlashMemory.WriteCounters(false);

            if (!m_Pritalio.SupportsUsingExternalSettingsFile)
            {
                m_Pritalio.ConnectionChecksum = connectionChecksum;
                // The cast to uint keeps the low 32 bits in an unchecked context. Example:
                // 0x1_0000_0005 becomes 5.
                m_Pritalio.PritalioSettings.LifeTimeData.ConnectionChecksum = (uint)m_Pritalio.ConnectionChecksum;
            }

            // NotSupported counts as success for the checksum, counter and settings steps. Any
            // other error ends the preparation.
            if (checksumResult != Result.NoError && checksumResult != Result.NotSupported)
            {
                return checksumResult;
            }

            if (countersResult != Result.NoError && countersResult != Result.NotSupported)
            {
                return countersResult;
            }

            Result settingsResult = Result.NoError;
            // The tool exchange configuration is saved only when a tool exchange object exists.
            // Otherwise settingsResult stays NoError.
            if (m_Pritalio.ToolController.ToolExchange != null)
            {
                settingsResult = m_Pritalio.ToolController.ToolExchange.SaveRestoreConfig();
            }

            if (settingsResult != Result.NoError && settingsResult != Result.NotSupported)
            {
                return settingsResult;
            }

            settingsResult = m_Pritalio.PritalioSettings.SaveSettings();
            if (settingsResult != Result.NoError && settingsResult != Result.NotSupported)
            {
                return settingsResult;
            }

            return Result.NoError;
        }

        /// <summary>
        /// Gets the checkStartupPossible state
        /// </summary>
        private Result checkStartupPossible()
        {
            // Any result other than NoError from the cover check is returned unchanged. Elsewhere
            // the same check is called with false.
            Result result = m_Pritalio.Cover.IsOperatonAllowed(true);

            if (result != Result.NoError)
            {
                return result;
            }
            return Result.NoError;
        }

        /// <summary>
        /// Initializizes the axes. (only for Standard Machines)
        /// </summary>
        /// <returns></returns>
        protected Result initializizeAxes_Standard()
        {
            Result result;

            if (!m_Pritalio.IsConnected)
            {
                return Result.MachineNotConnected;
            }

            // Z-axis 1 limit switches are activated before referencing. If that fails, no axis
            // moves.
            result = m_Pritalio.ZAxis1.EnableLimitSwitches(SwitchState.SwitchState_Active);
            if (result != Result.NoError)
            {
                Application.DoEvents(); //otherwise no repaint and windows take really long
                return result;
            }

            #region Z-Axes
            // Both Z axes are referenced before either result is checked. The step counts as
            // failed only when both fail and ZAxis did not return NotSupported, or when the flag
            // is set. Example: ZAxis NotSupported plus a ZAxis1 error continues.
            Result zAxisResult = m_Pritalio.ZAxis.MoveToReference();
            Result zAxis1Result = m_Pritalio.ZAxis1.MoveToReference();

            if ((zAxisResult != Result.NoError && zAxis1Result != Result.NoError && zAxisResult != Result.NotSupported)
                || m_HasErrorOccuredWhileInitializing)
            {
                Application.DoEvents(); //otherwise no repaint and windows take really long
                if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                {
                    return Result.Operation_Forbidden;
                }
                return zAxisResult;
            }
            #endregion

            // The cover is checked again before the X/Y motion, and any non-NoError result stops
            // it.
            result = m_Pritalio.Cover.IsOperatonAllowed(false);
            if (result != Result.NoError)
            {
                return result;
            }

            // Limit switches on both Z axes are turned off after referencing, before the X/Y axes
            // move.
            m_Pritalio.ZAxis.EnableLimitSwitches(SwitchState.SwitchState_Inactive);
            m_Pritalio.ZAxis1.EnableLimitSwitches(SwitchState.SwitchState_Inactive);

            #region Axes
            // reference Y before X for machines with an X-Axis that is long enough
            if (referenceYBeforeX)
            {
                // Only results ordered below NoError in the enum count as failures here. The X and
                // Y steps further down reject any result other than NoError.
                result = m_Pritalio.MotionIO.MoveAxisToReference(AxisID.Y);
                if (result < Result.NoError)
                {
                    Application.DoEvents(); //otherwise no repaint and windows take really long
                    if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                    {
                        return Result.Operation_Forbidden;
                    }
                    return result;
                }

                if (m_HasErrorOccuredWhileInitializing)
                {
                    Application.DoEvents(); //otherwise no repaint and windows take really long
                    if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                    {
                        return Result.Operation_Forbidden;
                    }
                    return Result.ParameterError;   //  Error while initializing
                }
            }

            //init x-axis
            result = m_Pritalio.MotionIO.MoveAxisToReference(AxisID.X);
            if (result != Result.NoError)
            {
                Application.DoEvents(); //otherwise no repaint and windows take really long
                if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                {
                    return Result.Operation_Forbidden;
                }
                return result;
            }

            if (m_HasErrorOccuredWhileInitializing)
            {
                Application.DoEvents(); //otherwise no repaint and windows take really long
                if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                {
                    return Result.Operation_Forbidden;
                }
                return Result.ParameterError;   //  Error while initializing
            }

            // Without Y-first ordering, X is moved to a safe position after its reference and
            // before Y is referenced. With Y-first, Y has already been referenced above and this
            // block is skipped.
            if (!referenceYBeforeX)
            {
                // move X-Axis to safe position
                result = moveToSafePositionAfterReferenceX();
                if (result != Result.NoError)
                {
                    Application.DoEvents(); //otherwise no repaint and windows take really long
                    if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                    {
                        return Result.Operation_Forbidden;
                    }
                    return result;
                }

                if (m_HasErrorOccuredWhileInitializing)
                {
                    Application.DoEvents(); //otherwise no repaint and windows take really long
                    return Result.ParameterError;   //  Error while initializing
                }

                result = m_Pritalio.Cover.IsOperatonAllowed(false);
                if (result != Result.NoError)
                {
                    return result;
                }

                //init y-axis
                result = m_Pritalio.MotionIO.MoveAxisToReference(AxisID.Y);
                if (result != Result.NoError)
                {
                    Application.DoEvents(); //otherwise no repaint and windows take really long
                    if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                    {
                        return Result.Operation_Forbidden;
                    }
                    return result;
                }
            }
            #endregion

            if (m_HasErrorOccuredWhileInitializing)
            {
                Application.DoEvents(); //otherwise no repaint and windows take really long
                if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                {
                    return Result.Operation_Forbidden;
                }
                return Result.ParameterError;   //  Error while initializing
            }

            // Synchronizing is the last step and runs only when every reference succeeded and the
            // flag is clear.
            result = m_Pritalio.SynchronizeMachine();
            if (result != Result.NoError)
            {
                Application.DoEvents(); //otherwise no repaint and windows take really long
                if (m_Pritalio.Cover.IsOperatonAllowed(false) == Result.Operation_Forbidden)
                {
                    return Result.Operation_Forbidden;
                }
                return result;
            }

            return Result.NoError;
        }

        /// <summary>
        /// Enters the safe state for switching off.
        /// </summary>
        /// <returns>
        /// Result of processing.
        /// </returns>
        public override Result EnterSafeStateForSwitchingOff()
        {
            // A disconnected machine counts as already safe and returns NoError without moving.
            if (!m_Pritalio.IsConnected)
            {
                return Result.NoError;
            }

            Result result;

            // The processing mode is set to Mill and synchronized before any motion. A
            // synchronization error aborts before the clamp is touched.
            m_Pritalio.ProcessingMode = ProcessingMode.Mill;
            result = m_Pritalio.SynchronizeMachine();
            if (result != Result.NoError)
            {
                return result;
            }

            enterSafeStateForClamp();

            //lift the tool before moving
            if (m_Pritalio.Movement.CurrentPosition_mm.Z >= 0.001)
            {
                // The tool is lifted to Z 0 only when it sits at least 0.001 above it. Example: Z
                // 0.0004 skips the lift.
                result = m_Pritalio.ZAxis.MoveAbsZ(0d);
                if (result != Result.NoError)
                {
                    return result;
                }
            }

            Point4D pritalioSafeState = m_Pritalio.SafeStateForSwitchingOffPosition;
            // A missing safe position returns DeviceBusy after the lift, so the tool may already
            // be raised.
            if (pritalioSafeState == null)
            {
                return Result.DeviceBusy;
            }

            Result moveResult = Result.NoError;
            // The XY move runs only when the distance is at least 0.001. Its result is held back
            // rather than returned at once, so the Z moves still run after a failed XY move.
            if (pritalioSafeState.ToPoint2D().DistanceTo(
                    m_Pritalio.Movement.CurrentPosition_mm.ToPoint2D()) >= 0.001)
            {
                moveResult = m_Pritalio.Movement.MoveAbs(pritalioSafeState.X, pritalioSafeState.Y);
            }

            if (Math.Abs(m_Pritalio.Movement.CurrentPosition_mm.Z - pritalioSafeState.Z) >= 0.001)
            {
                result = m_Pritalio.ZAxis.MoveAbsZ(pritalioSafeState.Z);
                if (result != Result.NoError)
                {
                    return result;
                }
            }

            // The second Z axis moves only on a full axis of machine type H103, and only when Z2
            // is a number. A NaN Z2 skips it.
            if (m_Pritalio.ZAxis1.IsFullAxis && !double.IsNaN(pritalioSafeState.Z2) && m_Pritalio.MachineType == PritalioTypes.H103)
            {
                result = m_Pritalio.ZAxis1.MoveAbsZ(pritalioSafeState.Z2);
                if (result != Result.NoError)
                {
                    return result;
                }
            }

            // The spindle is switched off only after all moves have succeeded. An early return
            // from a Z move skips this.
            m_Pritalio.SpindleMotor.SwitchOff(false, true);

            // A Z failure above has already returned its own error. Otherwise the XY move's result
            // is reported, even though the Z moves succeeded.
            return moveResult;
        }

        #endregion member methods
    }
}
