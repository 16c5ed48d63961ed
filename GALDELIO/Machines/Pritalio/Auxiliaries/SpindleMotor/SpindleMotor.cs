/*
 * Abstract base for a spindle motor that guards every speed change and runs a timed warm-up before
 * the spindle first starts. setRotation checks the dispenser, cover, tool, working area and clamp,
 * triggers WarmUp when starting from standstill, switches vacuum and air cushion, then hands the
 * speed to the derived executeRotationChange. WarmUp runs executeWarmUp on a worker delegate while
 * pumping the UI thread, and steps through the controller's WarmUpDescription intervals. Abort and
 * fatal-error events from the controller change a shared state field that the worker polls, and an
 * aborted run past its halfway point is saved so it can resume.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Machines.Pritalio.Auxiliaries.Dispenser;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;


namespace GALDELIO.Machines.Pritalio.Auxiliaries.SpindleMotor
{
    public abstract class SpindleMotor
    {
        #region fields

        /// <summary>
        /// Seconds of warm-up still to run; written by the UI thread and the worker and read by
        /// AbortWarmUp to choose between overriding and aborting.
        /// </summary>
        private double m_WarmupTimeLeft_s;
        /// <summary>
        /// Total length of the current warm-up in seconds: 0 before any run, -1 after one finishes,
        /// otherwise the sum of interval durations or a restored value.
        /// </summary>
        private double m_CurrentTotalWarmupTime_s;
        /// <summary>
        /// Protected so derived classes and the internal setter can update the measured and
        /// requested speeds; SwitchOffIfNeeded and the warm-up loop read them.
        /// </summary>
        protected double m_CurrentMotorRotation;
        protected double m_ExpectedMotorRotation;
        protected PritalioController m_Pritalio;
        /// <summary>
        /// Held in fields so WarmUp can remove exactly the same delegate instances it added, both
        /// before subscribing and in its finally block.
        /// </summary>
        private EventHandler<AbortExecutionEventArgs> m_AbortExecutionCalledHandler;
        private EventHandler<ErrorEventArgs> m_ErrorOccuredHandler;
        /// <summary>
        /// Shared between the UI thread, event handlers and the warm-up worker; the worker reads it
        /// only through checkWarmUpState, and WarmUp puts it back to Inactive on exit.
        /// </summary>
        private WarmUpState m_IsCurrentlyWarmingUp;
        private Profiler m_Profiler;

        /// <summary>
        /// Aborted and Overridden both end the run with ERROR_WARMUP_ABORTED_BY_USER, but only
        /// Overridden makes WarmUp save the progress for resuming.
        /// </summary>
        private enum WarmUpState
        {
            Inactive = 0,
            Running = 1,
            Aborted = 2,
            Error = 3,
            Overridden = 4,
        }

        #endregion


        #region properties

        public double CurrentMotorRotation
        {
            get { return m_CurrentMotorRotation; }
            // Internal, so code elsewhere in the assembly reports the measured speed; the warm-up
            // loop waits for it to rise above 0, and WarmUp's error path waits for it to fall
            // back.
            internal set { m_CurrentMotorRotation = value; }
        }
        public double ExpectedMotorRotation
        {
            get { return m_ExpectedMotorRotation; }
        }

        #endregion


        #region constructor

        //**************************************************************************
        protected SpindleMotor(PritalioController thePritalio)
        {
            m_Profiler = new Profiler();

            m_Pritalio = thePritalio;
            m_CurrentMotorRotation = 0;
            m_ExpectedMotorRotation = 0;

            m_AbortExecutionCalledHandler = Pritalio_AbortExecutionCalled;
            m_ErrorOccuredHandler = EventsAndMessages_ErrorOccured;
        }
        #endregion


        #region public methods

        public bool IsCurrentlyWarmingUp { get { return m_IsCurrentlyWarmingUp != WarmUpState.Inactive; } }
        //**************************************************************************
        public Result AbortWarmUp()
        {
            // Chooses override once at least half the warm-up has passed. Example: total 600 s,
            // 250 s left gives 250 <= 300, so override; 400 s left gives abort. While total is 0
            // or -1, no run has set a real total yet, so the call is always a plain abort.
            if (m_WarmupTimeLeft_s <= 0.5 * m_CurrentTotalWarmupTime_s && m_CurrentTotalWarmupTime_s > 0)
                return AbortWarmUp(true);
            else
                return AbortWarmUp(false);
        }
        //**************************************************************************
        public Result AbortWarmUp(bool isOverrideWarmUp)
        {
            // Only a running warm-up changes state, so a repeat call or an Error state is left
            // alone and OK is still returned.
            if (m_IsCurrentlyWarmingUp != WarmUpState.Running)
                return Result.OK;

            if (isOverrideWarmUp)
                m_IsCurrentlyWarmingUp = WarmUpState.Overridden;
            else
                m_IsCurrentlyWarmingUp = WarmUpState.Aborted;

            return Result.OK;
        }
        //**************************************************************************
        public Result WarmUp()
        {
            // Skips the warm-up, returning OK, when there is no controller, the machine needs
            // none, or the hours since the last switch-off are below the required threshold.
            if (m_Pritalio == null || !m_Pritalio.NeedsSpindleWarmUp || m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastSwitchOff_h < m_Pritalio.WarmUpNeededTime_h)
                return Result.OK;

            // Gives a non-zero time left before executeWarmUp computes the real figures, which
            // overwrite it.
            m_WarmupTimeLeft_s = 3600;
            m_IsCurrentlyWarmingUp = WarmUpState.Running;
            // Removing before adding keeps one subscription even if an earlier run left the
            // handler attached.
            m_Pritalio.AbortExecutionCalled -= m_AbortExecutionCalledHandler;
            m_Pritalio.AbortExecutionCalled += m_AbortExecutionCalledHandler;
            m_Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
            m_Pritalio.EventsAndMessages.ErrorOccured += m_ErrorOccuredHandler;

            Result aResult = Result.OK;
            try {
                var asyncMethod = new Func<Result>(executeWarmUp);

                // Runs the warm-up on a delegate worker while this thread keeps processing window
                // messages every 10 ms, so the UI stays responsive and abort events can still
                // arrive.
                var asyncResult = asyncMethod.BeginInvoke(null, null);
                while (!asyncResult.IsCompleted) {
                    Application.DoEvents();
                    System.Threading.Thread.Sleep(10);
                }
                var methodResult = asyncMethod.EndInvoke(asyncResult);

                // An interrupted run (state found Inactive) counts as success, and both outcomes
                // record the switch-off time that the guard above compares against.
                if (methodResult == Result.OK || methodResult == Result.OPERATION_INTERRUPTED) {
                    if (methodResult == Result.OPERATION_INTERRUPTED) methodResult = Result.OK;
                    m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = DateTime.Now;
                }
                // An override becomes the user-abort error, and the total and remaining seconds
                // are stored together with the abort time so executeWarmUp can resume from them.
                if (methodResult == Result.OVERRIDE) {
                    methodResult = Result.ERROR_WARMUP_ABORTED_BY_USER;
                    m_Pritalio.PritalioSettings.WarmUpInfo.LastWarmUpAbortionTime = DateTime.Now;
                    m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTime_Total_s = m_CurrentTotalWarmupTime_s;
                    m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTimeLeft_s = m_WarmupTimeLeft_s;
                } else {
                    // Any other outcome resets the stored abort time and marks both stored
                    // durations as -1, so no saved progress remains.
                    m_Pritalio.PritalioSettings.WarmUpInfo.LastWarmUpAbortionTime = new DateTime(1582, 10, 6);
                    m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTime_Total_s = -1;
                    m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTimeLeft_s = -1;
                }

                // Clears the in-memory progress so a later AbortWarmUp sees no positive total and
                // cannot pick override.
                m_WarmupTimeLeft_s = 0;
                m_CurrentTotalWarmupTime_s = -1;

                // On motor errors or a user abort, the spindle is stopped with vacuum shutdown,
                // the machine is synchronized, and if both succeed the loop waits at most 30 s for
                // the measured speed to reach 0.
                if (
                    methodResult == Result.ERROR_SPINDLE_ROTATION
                    || methodResult == Result.ERROR_MOTOR
                    || methodResult == Result.ERROR_WARMUP_ABORTED_BY_USER
                ) {

                    var switchOffResult = SwitchOff(false, true);
                    var synchronizingResult = m_Pritalio.SynchronizeMachine();
                    if (switchOffResult == Result.OK && synchronizingResult == Result.OK) {
                        var aStartTimeStamp = DateTime.Now;
                        while (CurrentMotorRotation > 0 && (DateTime.Now - aStartTimeStamp).TotalSeconds < 30) {
                            Application.DoEvents();
                            System.Threading.Thread.Sleep(10);
                        }
                    }
                }
                aResult = methodResult;
            } finally {
                // Runs even when the worker throws, so the handlers are always detached and
                // IsCurrentlyWarmingUp reads false afterwards.
                m_Pritalio.AbortExecutionCalled -= m_AbortExecutionCalledHandler;
                m_Pritalio.EventsAndMessages.ErrorOccured -= m_ErrorOccuredHandler;
                m_IsCurrentlyWarmingUp = WarmUpState.Inactive;
            }
            return aResult;
        }
        //**************************************************************************
        private void EventsAndMessages_ErrorOccured(object theSender, ErrorEventArgs theArgs)
        {
            // Only a fatal error during a running warm-up is recorded, so an abort or override
            // already set is not replaced.
            if (theArgs.ErrorType == ErrorType.Fatal && m_IsCurrentlyWarmingUp == WarmUpState.Running) m_IsCurrentlyWarmingUp = WarmUpState.Error;
        }
        //**************************************************************************
        private void Pritalio_AbortExecutionCalled(object theSender, AbortExecutionEventArgs theArgs)
        {
            // The no-argument overload decides between override and abort from the progress made
            // so far.
            AbortWarmUp();
        }
        //**************************************************************************
        private Result executeWarmUp()
        {
            var aWarmUpDescription = new List<KeyValuePair<double, double>>();
            // The description is copied into a local list, so the loop below works on a fixed
            // snapshot. Each Key is an interval length in seconds and each Value a fraction of
            // MaxRotation_rpm.
            if (m_Pritalio.WarmUpDescription == null) return Result.ERROR_WARMUP_NOT_DEFINED_IN_FAMILY_FILE;
            foreach (var aKeyValuePair in m_Pritalio.WarmUpDescription) aWarmUpDescription.Add(new KeyValuePair<double, double>(aKeyValuePair.Key, aKeyValuePair.Value));

            // If the last abort was at most 5 minutes ago, the stored total and remaining seconds
            // are reused so the run resumes. Otherwise the total is the sum of all interval
            // lengths and nothing has elapsed yet.
            if (m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastAbortion_s <= 5 * 60) {
                m_CurrentTotalWarmupTime_s = m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTime_Total_s;
                m_WarmupTimeLeft_s = m_Pritalio.PritalioSettings.WarmUpInfo.WarmUpTimeLeft_s;
            } else {
                m_CurrentTotalWarmupTime_s = 0;
                foreach (var anInterval in aWarmUpDescription)
                    m_CurrentTotalWarmupTime_s += anInterval.Key;
                m_WarmupTimeLeft_s = m_CurrentTotalWarmupTime_s;

            }

            // Progress events are raised on a separate delegate so the warm-up timing does not
            // wait for event handlers.
            Action aFireWarmingUp = delegate
            {
                m_Pritalio.EventsAndMessages.fireWarmingUp(m_WarmupTimeLeft_s, m_CurrentTotalWarmupTime_s);
            };
            aFireWarmingUp.BeginInvoke(null, null);

            double aTargetTime_s = 0;
            double aPassedTime_s = 0;
            // Starting this far in the past makes the 20-second refresh check pass on the first
            // loop turn.
            var aTimeOfLastMessageRefresh = new DateTime(1582, 10, 6);
            try {
                foreach (var anInterval in aWarmUpDescription) {
                    // Skips intervals that ended before the elapsed time, which is total minus
                    // time left. Example: intervals 60 s and 120 s, total 180, 100 left, so 80 s
                    // elapsed. Interval one gives 180-0-60=120 > 100, so it is skipped and both
                    // counters become 60. Interval two gives 0 > 100, which is false, so it runs.
                    if (m_CurrentTotalWarmupTime_s - aTargetTime_s - anInterval.Key > m_WarmupTimeLeft_s) {
                        aTargetTime_s += anInterval.Key;
                        aPassedTime_s += anInterval.Key;
                        continue;
                    }
                    var aResult = checkWarmUpState();
                    if (aResult != Result.OK) return aResult;

                    var aTargetSpan = new TimeSpan(0, 0, 0);
                    // Time already spent inside the interval that is resuming. Continuing the
                    // example: 180-60=120 > 100, so the span is 20 s and only 100 s remain to run.
                    if (m_CurrentTotalWarmupTime_s - aTargetTime_s > m_WarmupTimeLeft_s) aTargetSpan = TimeSpan.FromSeconds((m_CurrentTotalWarmupTime_s - aTargetTime_s) - m_WarmupTimeLeft_s);

                    var aProcessingMode = m_Pritalio.ProcessingMode;
                    // The rotation command is sent in ASYNCHRONOUS mode without vacuum switching
                    // and with the warm-up flag set, so setRotation does not start a nested
                    // warm-up. The previous mode is restored on every path after the call.
                    m_Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;
                    var aRotationResult = setRotation((long)(anInterval.Value * m_Pritalio.PritalioSettings.MaxRotation_rpm), false, true);
                    if (aRotationResult != Result.OK) {
                        m_Pritalio.ProcessingMode = aProcessingMode;
                        return aRotationResult;
                    }
                    var aStartTime = DateTime.Now;

                    // Waits up to 30 s for the measured speed to become positive, and gives
                    // ERROR_TIMEOUT otherwise.
                    while (m_CurrentMotorRotation <= 0) {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(10);
                        if ((DateTime.Now - aStartTime).TotalSeconds > 30) {
                            m_Pritalio.ProcessingMode = aProcessingMode;
                            return Result.ERROR_TIMEOUT;
                        }
                    }
                    // Target equals passed only while every earlier interval was skipped. The
                    // clock then restarts after spin-up, so the wait for rotation is not counted,
                    // and the resume span is subtracted afterwards.
                    if (aTargetTime_s - aPassedTime_s <= 0.001)
                        aStartTime = DateTime.Now;
                    aStartTime -= aTargetSpan;

                    m_Pritalio.ProcessingMode = aProcessingMode;
                    if (aRotationResult != Result.OK)
                        return aRotationResult;

                    // Holds the speed for the interval length, checking the state every 100 ms
                    // while the UI keeps working.
                    while ((DateTime.Now - aStartTime).TotalSeconds < anInterval.Key) {
                        aResult = checkWarmUpState();
                        if (aResult != Result.OK) return aResult;

                        if ((DateTime.Now - aTimeOfLastMessageRefresh) > new TimeSpan(0, 0, 20)) {
                            aTimeOfLastMessageRefresh = DateTime.Now;
                            // Remaining time is total minus completed intervals minus time spent
                            // in this one. Example: 30 s into the resumed interval, elapsed counts
                            // 50 s with the span, so left = 180-60-50 = 70.
                            m_WarmupTimeLeft_s = m_CurrentTotalWarmupTime_s - aTargetTime_s - (DateTime.Now - aStartTime).TotalSeconds;
                            Action aFireWarmingUp2 = delegate
                            {
                                m_Pritalio.EventsAndMessages.fireWarmingUp(m_WarmupTimeLeft_s, m_CurrentTotalWarmupTime_s);
                            };
                            aFireWarmingUp2.BeginInvoke(null, null);
                        }

                        Application.DoEvents();
                        System.Threading.Thread.Sleep(100);
                    }

                    aTargetTime_s += anInterval.Key;
                }
                // A large value puts the next run past the 5-minute resume window, so it starts
                // from the full total.
                m_Pritalio.PritalioSettings.WarmUpInfo.TimeSinceLastAbortion_s = 9999;
                return Result.OK;
            } catch (Exception exception) {
                m_Pritalio.EventsAndMessages.ShowException(
                    m_Pritalio.InvokableForm,
                    m_Pritalio.ApplicationMainForm,
                    exception,
                    "Exception while warm up");
                return Result.ERROR_WARMUP_EXCEPTION;
            } finally {
                // Sends time left -1 on every exit, including errors and aborts, to signal that
                // the warm-up has ended.
                Action aFireWarmingUp2 = delegate
                {
                    m_Pritalio.EventsAndMessages.fireWarmingUp(-1, m_CurrentTotalWarmupTime_s);
                };
                aFireWarmingUp2.BeginInvoke(null, null);
            }
        }
        //**************************************************************************
        private Result checkWarmUpState()
        {
            // Maps shared state to a result. Aborted falls through to the user-abort error at the
            // end.
            if (m_IsCurrentlyWarmingUp == WarmUpState.Overridden) return Result.OVERRIDE;
            if (m_IsCurrentlyWarmingUp == WarmUpState.Inactive) return Result.OPERATION_INTERRUPTED;
            if (m_IsCurrentlyWarmingUp == WarmUpState.Error) return Result.ERROR_MOTOR;
            if (m_IsCurrentlyWarmingUp == WarmUpState.Running) return Result.OK;

            return Result.ERROR_WARMUP_ABORTED_BY_USER;
        }

        #endregion


        #region public virtual methods

        //**************************************************************************
        public Result SetRotation(long theRotation)
        {
            return SetRotation(theRotation, true);
        }

        //**************************************************************************
        internal Result SetRotation(long theRotation, bool isSwitchVacuum)
        {
            return setRotation(theRotation, isSwitchVacuum, false);
        }
        //**************************************************************************
        protected Result setRotation(long theRotation, bool isSwitchVacuum, bool isWarmUpState)
        {
            // A positive speed is refused while the dispenser is in dispense mode; a stop request
            // always gets past this check.
            if (theRotation > 0 && m_Pritalio.Dispenser != null && m_Pritalio.Dispenser.IsInDispenseMode) return Result.ERROR_BLOCKED_OPERATION;

            if (theRotation > 0) {
                // A start request equal to the speed already requested returns OK at once,
                // skipping every later check and hardware step.
                if (ExpectedMotorRotation == theRotation) return Result.OK;
                var coverAllowOperation = m_Pritalio.Cover.IsOperatonAllowed(false);
                if (coverAllowOperation != Result.OK) return coverAllowOperation;

                if (m_Pritalio.Pen.CurrentToolType == PritalioToolType.NONE) return Result.ERROR_NO_TOOL_SELECTED;
            }

            // Stopping retracts the pen if it is expected to be out.
            if (theRotation <= 0 && m_Pritalio.Pen != null && m_Pritalio.Pen.ExpectedState == State.PenState.OUT) m_Pritalio.Pen.SetPenState(State.PenState.IN);

            var aCurrentExpectedPosition = m_Pritalio.Movement.GetExpectedPosition();
            // The position check applies only when the working area and the expected position are
            // both fully positive; a start outside the area, with a 0.001 tolerance, is blocked.
            if (theRotation > 0
                && m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.WorkingArea_mm != null
                && m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive()
                && aCurrentExpectedPosition.AreAllValuesPositive(true)
                && !m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside(aCurrentExpectedPosition.X, aCurrentExpectedPosition.Y, 0.001))
                return Result.ERROR_BLOCKED_OPERATION;

            if (theRotation > 0 && m_Pritalio.Clamp.State == ToolClampState.Open) {
                m_Pritalio.EventsAndMessages.ShowMessage(
                    m_Pritalio.InvokableForm,
                    m_Pritalio.ApplicationMainForm,
                    TranslationController.tr("MSG_ERROR_CLAMP_OPEN", this),
                    m_Pritalio.EventsAndMessages.Title_Error,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Hand);
                return Result.ERROR_BLOCKED_OPERATION;
            }

            // A start from a requested speed of 0 or less runs the warm-up first, unless this call
            // comes from the warm-up itself; any warm-up failure is passed back to the caller.
            if (theRotation > 0 && !isWarmUpState && ExpectedMotorRotation <= 0) {
                //need warm up:
                var warmUpResult = WarmUp();
                if (warmUpResult != Result.OK) return warmUpResult;
            }

            if (isSwitchVacuum) {

                if (theRotation > 0) {
                    // turn on vacuum cleaner before air cushion
                    if (m_Pritalio.VacuumCleaner != null) m_Pritalio.VacuumCleaner.SetVacuumStatus(State.ExhaustState.ON);
                    m_Pritalio.Pressure.SwitchAirCushion(State.SwitchState.ON);
                } else {
                    // turn off air cushion and turn off later the vacuum cleaner to avert swelling out the dust bag.
                    m_Pritalio.Pressure.SwitchAirCushion(State.SwitchState.OFF);
                }
            }
            // Starting the spindle also makes MillDrill the active head if it is not already.
            if (theRotation > 0 && m_Pritalio.Head.ActiveHead != HeadTypes.MillDrill) {
                m_Pritalio.Head.SetActiveHead(HeadTypes.MillDrill, false);
            }

            // The derived class applies the speed only after every check and peripheral step above
            // has passed.
            return executeRotationChange(theRotation);
        }

        #endregion


        #region abstract methods

        protected abstract Result executeRotationChange(long theRotation);

        #endregion



        //**************************************************************************
        public Result SwitchOff(bool isForceAsynchronous, bool isSwitchOffVacuum)
        {
            // The previous processing mode is restored before returning, whatever SetRotation
            // returns.
            var aPreviousMode = m_Pritalio.ProcessingMode;
            if (isForceAsynchronous) m_Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;

            var aResult = SetRotation(0);
            if (isSwitchOffVacuum && m_Pritalio.VacuumCleaner != null) {
                // Skipped on machines without a vacuum cleaner.
                var aVacuumResult = m_Pritalio.VacuumCleaner.SetVacuumStatus(State.ExhaustState.OFF);
            }

            m_Pritalio.ProcessingMode = aPreviousMode;
            return aResult;
        }
        //**************************************************************************
        public Result SwitchOffIfNeeded(bool isForceAsynchronous, bool isSwitchOffVacuum)
        {
            // Switches off when either the measured or the requested speed is positive; otherwise
            // nothing is sent.
            if (m_CurrentMotorRotation > 0 || ExpectedMotorRotation > 0)
                return SwitchOff(isForceAsynchronous, isSwitchOffVacuum);
            else
                return Result.OK;
        }
        //**************************************************************************
        internal Result setRotationValueAfterAbortExecution()
        {
            // Zeros both speeds and raises the rotation-changed event without sending any command
            // to the motor.
            CurrentMotorRotation = 0;
            m_ExpectedMotorRotation = 0;
            m_Pritalio.EventsAndMessages.fireRotationChanged(this);
            return Result.OK;
        }

        //**************************************************************************
        protected void ContinueTimer()
        {
            // Starts a measurement only when profiling is off, so repeated calls do not restart
            // the running interval.
            if (!m_Profiler.IsEnabled) {
                m_Profiler.IsEnabled = true;
                m_Profiler.StartMeasurement();
                checkTime();
            }
        }

        //**************************************************************************
        protected void checkTime() { }

        //**************************************************************************
        protected void StopTimer()
        {

            // The measurement is stopped before the settings check, so the result is read even if
            // nothing can be recorded.
            var anElapsedTicks = m_Profiler.StopMeasurement();

            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null) return;
            var anElapsedTime_ms = Profiler.ConvertTicksToUnit(anElapsedTicks, Profiler.MyTimeResolutionFormatInfo.ms);

            //add run time if mills time less than 0.5 sec
            if (anElapsedTime_ms <= 500) {
                m_Pritalio.PritalioSettings.LifeTimeData.TotalMotorRunningTime_s += 1;
            } else {
                // Adds whole seconds, truncated. Example: 2700 ms adds 2, while any run of 500 ms
                // or less still adds 1.
                m_Pritalio.PritalioSettings.LifeTimeData.TotalMotorRunningTime_s += (uint)(anElapsedTime_ms / 1000);
            }

            m_Profiler.IsEnabled = false;
            checkTime();
        }
    }
}
