/*
 * Controls warm-up and spin-up permission for one spindle model, building on the
 * SpindleMotor_SMCU4 base. WarmUp subscribes to the abort and error events and runs the ramp on a
 * background delegate while pumping the UI message loop. It then maps the ramp's result, records
 * warm-up info in the settings and, on failure, switches the spindle off and resynchronizes the
 * machine. The ramp runner picks an initial or a skippable ramp by how long the motor has been
 * off, then works through each step: it sets the speed and waits out the step's duration while
 * polling the warm-up state and firing progress events. SkipWarmUp and AbortWarmUp only change the
 * shared warm-up state field, and only while it is Running.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.SpindleMotor
{
    using System;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Utility;
    using GALDELIO.Pritalio.Machines.StateControlling.Messages;
    using System.Threading;
    using System.Collections.Generic;
    using System.Windows.Forms;

    public class SpindleMotor_SMCU4_H103 : SpindleMotor_SMCU4
    {
        /// <summary>
        /// Contains the SpindleMotor class from above and gives implementation to indirectly connect and use the motor
        /// </summary>
        public SpindleMotor_SMCU4_H103( GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio )
            : base(thePritalio)
        {
        }

        /// <summary>
        /// Determines whether the current machine state allows for a rotation.
        /// In case of the Circuit Board Plotter special states are allowed during some operations which otherwise
        /// need the spindle to be in sensor position.
        /// </summary>
        /// <param name="theSpinupAllowed"></param>
        /// <returns></returns>
        protected override Result specialSpindlePosition( out bool theSpinupAllowed )
        {
            // Special check for Circuit Board Plotter:
            // A new position reading from the machine is done to make sure the position is up to date.
            // The spin-up is allowed if the spindle is in sensor position or if an operation needing the vacuum is active.
            theSpinupAllowed = false;

            // Passed by ref so that ReadPositionFromMachine can overwrite it with the current
            // machine coordinates.
            Point2D aCurrentMachinePosition = new Point2D(-1, -1);

            m_Pritalio.Movement.ReadPositionFromMachine(ref aCurrentMachinePosition);

            // Both axes must lie within 0.001 mm of the configured sensor position, for example X
            // 10.0004 against 10.0 passes and 10.002 fails.
            if (Math.Abs(aCurrentMachinePosition.X - m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm.X) < 0.001 &&
                Math.Abs(aCurrentMachinePosition.Y - m_Pritalio.PritalioSettings.ToolDepthSensor.SensorPosition_mm.Y) < 0.001)
            {
                theSpinupAllowed = true;
            }

            // This is checked independently of the position, so an active PCB vacuum operation
            // allows spin-up at any location.
            if (m_Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.PCBVacuumOn))
            {
                theSpinupAllowed = true;
            }

            // The result is MOTION_OK in every case, and the decision travels only in
            // theSpinupAllowed.
            return Result.MOTION_OK;
        }


        /// <summary>
        /// Executes the complete warmup routine for the spindle.
        /// </summary>
        /// <returns>Execution result</returns>
        public override Result WarmUp()
        {
            // Once a warm-up has been recorded in the settings, later calls return at once without
            // touching the vacuum, the events or the state.
            if (m_Pritalio.PritalioSettings.WarmUpInfo.WarmupExecuted)
                return Result.MOTION_OK;

            m_Pritalio.VacuumCleaner.ForceSwitchOff();

            // Until the ramp runner overwrites it with the ramp total, AbortWarmUp sees 3600,
            // which is above its 480 threshold, so an abort in that window marks the state Aborted
            // rather than Inactive.
            m_WarmupTimeLeft_s = 3600;

            m_IsCurrentlyWarmingUp = SpindleMotor.WarmUpState.Running;

            // Removing each handler before adding it keeps exactly one subscription even if one is
            // already attached, and the finally block removes both again.
            m_Pritalio.AbortExecutionCalled -= m_AbortExecutionCalledHandler;
            m_Pritalio.AbortExecutionCalled += m_AbortExecutionCalledHandler;
            m_Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
            m_Pritalio.EventsAndMessages.ErrorOccured += m_ErrorOccuredHandler;

            try
            {
                Func<Result> aExecuteWarmUp = executeWarmUp;
                // BeginInvoke runs the ramp on a thread-pool thread. This thread polls for
                // completion every 10 ms while Application.DoEvents keeps window messages
                // processed.
                IAsyncResult aInvocationResult = aExecuteWarmUp.BeginInvoke(null, null);

                while (!aInvocationResult.IsCompleted)
                {
                    Application.DoEvents();
                    Thread.Sleep(10);
                }

                // EndInvoke returns the ramp's result and rethrows any exception that escaped the
                // ramp.
                Result aResult = aExecuteWarmUp.EndInvoke(aInvocationResult);

                // A skipped warm-up counts as success. Only then is the switch-off time stamped
                // and the warm-up marked as done, so the next call returns early at the top.
                if (aResult == Result.MOTION_OK || aResult == Result.WARMUP_SKIPPED)
                {
                    aResult = Result.MOTION_OK;
                    m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = DateTime.Now;
                    m_Pritalio.PritalioSettings.WarmUpInfo.WarmupExecuted = true;
                }

                // An abort becomes SPINDLE_WARMUP_ABORTED and leaves the stored abortion time and
                // remaining times as they are. Every other result, success included, resets those
                // stored values.
                if (aResult == Result.EXEC_ABORTED)
                {
                    aResult = Result.SPINDLE_WARMUP_ABORTED;
                }
                else
                {
                    m_Pritalio.PritalioSettings.WarmUpInfo.LastWarmUpAbortionTime = new DateTime(1582, 10, 6);
                    m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTime_Total_s = -1;
                    m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTimeLeft_s = -1;
                }

                m_WarmupTimeLeft_s = 0;
                m_CurrentTotalWarmupTime_s = -1;

                // For abort and error results the spindle is switched off and the machine
                // resynchronized. Only if both succeed does the code wait, up to 30 s, for
                // CurrentMotorRotation to reach zero, and the result is returned either way.
                if (aResult == Result.MOTION_ABORTED || aResult == Result.DIGIO_ERROR || aResult == Result.SPINDLE_WARMUP_ABORTED || aResult == Result.DIGIO_INVALID_OUT || aResult == Result.MOTION_EFFECTOR_REL_FAILED)
                {
                    Result aSwitchOffResult = SwitchOff(false, true);
                    Result aSynchronizeResult = m_Pritalio.SynchronizeMachine();

                    if (aSwitchOffResult == Result.MOTION_OK && aSynchronizeResult == Result.MOTION_OK)
                    {
                        DateTime aStartTime = DateTime.Now;
                        while (CurrentMotorRotation > 0 && (DateTime.Now - aStartTime).TotalSeconds < 30)
                        {
                            Application.DoEvents();
                            Thread.Sleep(10);
                        }
                    }
                }

                return aResult;
            }
            finally
            {
                // This runs on every exit path, including an exception from EndInvoke, so the
                // handlers never outlive the call and the state drops back to Inactive.
                m_Pritalio.AbortExecutionCalled -= m_AbortExecutionCalledHandler;
                m_Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
                m_IsCurrentlyWarmingUp = SpindleMotor.WarmUpState.Inactive;
            }
        }


        /// <summary>
        /// Executes the spindle warmup ramp.
        /// </summary>
        /// <returns>Execution result</returns>
        protected override Result executeWarmUp()
        {
            List<KeyValuePair<double, double>> aWarmUpRamp;
            WarmUpArgs.WarmupTypes aType;

            // This is the time since the switch-off stamp that a successful warm-up records.
            TimeSpan aMotorOffTime = DateTime.Now - m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime;

            // The initial ramp is used only when a positive needed time is set and the motor has
            // been off at least that long. For example, with 2 h needed, 3 h off picks
            // SpindleInitial and 1 h off picks SpindleSkippable.
            if (m_Pritalio.InitialWarmUpNeededTime > new TimeSpan(0, 0, 0) &&
                aMotorOffTime >= m_Pritalio.InitialWarmUpNeededTime)
            {
                aType = WarmUpArgs.WarmupTypes.SpindleInitial;
                aWarmUpRamp = m_Pritalio.InitialWarmUpDescription;
            }
            else
            {
                aType = WarmUpArgs.WarmupTypes.SpindleSkippable;
                aWarmUpRamp = m_Pritalio.WarmUpDescription;
            }

            if (aWarmUpRamp == null)
                return Result.MOTION_STAGE_FULL_WARN_POS;

            // The entries are copied into a new list, so the overload works on its own list and
            // not on the one held by the controller.
            List<KeyValuePair<double, double>> aModifiableWarmUpRamp = new List<KeyValuePair<double, double>>();

            foreach (var aConfig in aWarmUpRamp)
            {
                aModifiableWarmUpRamp.Add(new KeyValuePair<double, double>(aConfig.Key, aConfig.Value));
            }

            return executeWarmUp(aModifiableWarmUpRamp, aType);
        }

        /// <summary>
        /// Each ramp entry is one step: Key is its duration in seconds and Value is a fraction of
        /// MaxRotation_rpm. Progress is tracked in m_WarmupTimeLeft_s, which starts at the summed
        /// durations and is recomputed at most every 20 s.
        /// </summary>
        protected override Result executeWarmUp(List<KeyValuePair<double, double>> theWarmUpRamp, WarmUpArgs.WarmupTypes theType)
        {
            m_CurrentTotalWarmupTime_s = 0;

            foreach (KeyValuePair<double, double> aConfig in theWarmUpRamp)
                m_CurrentTotalWarmupTime_s += aConfig.Key;

            m_WarmupTimeLeft_s = m_CurrentTotalWarmupTime_s;

            double aWarmupRampTime = 0;
            double aMotorOnTime = 0;

            // Set far in the past so that the first progress check in the step loop fires at once.
            DateTime aLastTimeWindowUpdate = new DateTime(1582, 10, 6);
            // Progress events are raised asynchronously, so the ramp does not wait on their
            // handlers.
            new Action(() => m_Pritalio.EventsAndMessages.fireWarmingUp(m_WarmupTimeLeft_s, m_CurrentTotalWarmupTime_s, 120, theType)).BeginInvoke(null, null);

            try
            {
                foreach (KeyValuePair<double, double> aConfig in theWarmUpRamp)
                {
                    // A step is skipped when even its end lies before the point given by
                    // m_WarmupTimeLeft_s. Example with steps (60 s, 0.5) and (120 s, 0.8), total
                    // 180 and 100 s left: step one gives 180-0-60=120 > 100 and is skipped, adding
                    // 60 to both ramp and motor-on time; step two gives 0, which is not above 100,
                    // so it runs.
                    if (m_CurrentTotalWarmupTime_s - aWarmupRampTime - aConfig.Key > m_WarmupTimeLeft_s)
                    {
                        aWarmupRampTime += aConfig.Key;
                        aMotorOnTime += aConfig.Key;
                        continue;
                    }
                    Result aCheckResult = checkWarmUpState();
                    if (aCheckResult != Result.MOTION_OK)
                        return aCheckResult;

                    TimeSpan aWarmupOverTime = new TimeSpan(0, 0, 0);
                    // Continuing the example, 180-60=120 exceeds 100 by 20, so step two starts 20
                    // s in and lasts 100 s.
                    if (m_CurrentTotalWarmupTime_s - aWarmupRampTime > m_WarmupTimeLeft_s)
                    {
                        aWarmupOverTime = TimeSpan.FromSeconds(m_CurrentTotalWarmupTime_s - aWarmupRampTime - m_WarmupTimeLeft_s);
                    }

                    GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode aOldProcessingMode = m_Pritalio.ProcessingMode;
                    // Engraving mode is set only around setRotation and the spin-up wait. The
                    // previous mode is restored on the timeout path and before the step's timed
                    // wait.
                    m_Pritalio.ProcessingMode = GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode.Engraving;

                    // The fraction is scaled to rpm and truncated by the long cast, for example
                    // 0.8 × 24000 gives 19200.
                    Result aSetRotationResult = setRotation((long)(aConfig.Value * m_Pritalio.PritalioSettings.MaxRotation_rpm),
                        false, true, false);

                    DateTime aStartTime = DateTime.Now;
                    // Waits for the reported rotation to become positive unless the spindle is
                    // disabled in settings. After 30 s without rotation the ramp ends with
                    // DIGIO_INVALID_OUT.
                    while (m_CurrentMotorRotation <= 0 && !m_Pritalio.PritalioSettings.DisableSpindle)
                    {
                        Application.DoEvents();
                        Thread.Sleep(10);
                        if ((DateTime.Now - aStartTime).TotalSeconds > 30)
                        {
                            m_Pritalio.ProcessingMode = aOldProcessingMode;
                            return Result.DIGIO_INVALID_OUT;
                        }
                    }

                    // aMotorOnTime grows only for skipped steps, so this holds for the first step
                    // that actually runs and restarts the clock after the spin-up wait. Later
                    // steps keep the start taken before the wait, so their spin-up counts toward
                    // their duration.
                    if (aWarmupRampTime - aMotorOnTime <= 0.001)
                        aStartTime = DateTime.Now;
                    // Moving the start back by the overtime shortens the step by the part already
                    // counted as done.
                    aStartTime -= aWarmupOverTime;

                    m_Pritalio.ProcessingMode = aOldProcessingMode;

                    // The setRotation result is checked only after the spin-up wait, so a failed
                    // call still passes through that wait or its timeout first.
                    if (aSetRotationResult != Result.MOTION_OK)
                        return aSetRotationResult;

                    // Polls every 100 ms, and any non-OK checkWarmUpState result ends the ramp
                    // with that result.
                    while ((DateTime.Now - aStartTime).TotalSeconds < aConfig.Key)
                    {
                        aCheckResult = checkWarmUpState();
                        if (aCheckResult != Result.MOTION_OK)
                            return aCheckResult;

                        if (DateTime.Now - aLastTimeWindowUpdate > new TimeSpan(0, 0, 20))
                        {
                            // The remaining time is the total, minus the finished steps, minus the
                            // time elapsed in this step.
                            m_WarmupTimeLeft_s = m_CurrentTotalWarmupTime_s - aWarmupRampTime - (DateTime.Now - aStartTime).TotalSeconds;
                            new Action(() => m_Pritalio.EventsAndMessages.fireWarmingUp(m_WarmupTimeLeft_s, m_CurrentTotalWarmupTime_s, 120, theType)).
                                BeginInvoke(null, null);
                            aLastTimeWindowUpdate = DateTime.Now;
                        }

                        Application.DoEvents();
                        Thread.Sleep(100);
                    }

                    aWarmupRampTime += aConfig.Key;
                }
                m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastAbortion_s = 9999;
                return Result.MOTION_OK;
            }
            catch (Exception ex)
            {
                // Any exception in the ramp is shown to the user and reported as
                // MOTION_EFFECTOR_REL_FAILED, which WarmUp handles as a failure that needs a
                // switch-off.
                m_Pritalio.EventsAndMessages.ShowException(m_Pritalio.InvokableForm, m_Pritalio.ApplicationMainForm, ex, GALDELIO.CPro2DBase.Machines.StringConsts.MessageBox_WATCHDOG_WARMUP_ERROR);
                return Result.MOTION_EFFECTOR_REL_FAILED;
            }

            finally
            {
                // A final progress event with -1 remaining is raised on every exit, including
                // early returns and exceptions.
                new Action(() => m_Pritalio.EventsAndMessages.fireWarmingUp(-1, m_CurrentTotalWarmupTime_s, 120, theType)).BeginInvoke(null, null);
            }
        }


        /// <summary>
        /// Aborts a currently running warmup. 
        /// </summary>
        /// <returns>Execution result</returns>
        public override Result SkipWarmUp()
        {
            return abortWarmUp(true);
        }

        /// <summary>
        /// Aborts a currently running warmup. 
        /// </summary>
        /// <returns>Execution result</returns>
        public override Result AbortWarmUp()
        {
            // With 480 s or less left, an abort is handled as a skip and the state becomes
            // Inactive; with more left, the state is marked Aborted.
            if (m_WarmupTimeLeft_s <= 480)
                return abortWarmUp(true);

            return abortWarmUp(false);
        }

        /// <summary>
        /// Aborts a currently running warmup. 
        /// If isOverrideWarmUp is true the warmup state is reset to inactive, otherwise it is marked as aborted.
        /// </summary>
        /// <returns>Execution result</returns>
        private Result abortWarmUp(Boolean isOverrideWarmUp)
        {
            // Only a running warm-up changes state, and MOTION_OK is returned either way. The
            // motor itself is not touched here.
            if (m_IsCurrentlyWarmingUp == SpindleMotor.WarmUpState.Running)
            {
                if (isOverrideWarmUp)
                    m_IsCurrentlyWarmingUp = SpindleMotor.WarmUpState.Inactive;
                else
                    m_IsCurrentlyWarmingUp = SpindleMotor.WarmUpState.Aborted;
            }

            return Result.MOTION_OK;
        }
    }
}
