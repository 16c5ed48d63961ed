using System.Runtime.InteropServices;
using System.Timers;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner
{
    /// <summary>
    /// The machine's vacuum cleaner: switching and the count of its running time (moved from 033).
    /// </summary>
    [ComVisible(false)]
    public abstract class Vacuum
    {
        protected Machine2D m_Machine;
        private Profiler m_Profiler;
        protected Timer m_VacuumTimer;
        protected ExhaustState m_CurrentVacuumState;

        #region Properties

        /// <summary>
        /// -1 without settings, which checkTime treats as "no limit".
        /// </summary>
        public int CurrentVacuumTime_s
        {
            get { return m_Machine != null && m_Machine.Settings2D != null ? m_Machine.Settings2D.CurrentVacuumTime_s : -1; }
            set
            {
                if (m_Machine != null && m_Machine.Settings2D != null)
                    m_Machine.Settings2D.CurrentVacuumTime_s = value;
            }
        }

        public int MaxVacuumTime_s
        {
            get { return m_Machine != null && m_Machine.Settings2D != null ? m_Machine.Settings2D.MaxVacuumTime_s : -1; }
            set
            {
                if (m_Machine != null && m_Machine.Settings2D != null)
                    m_Machine.Settings2D.MaxVacuumTime_s = value;
            }
        }

        public ExhaustState CurrentState
        {
            get { return m_CurrentVacuumState; }
        }

        /// <summary>
        /// The machine reports the vacuum cleaner in order.
        /// </summary>
        public bool IsVacuumCleanerOK { get; set; } = true;

        #endregion

        protected Vacuum(Machine2D theMachine)
        {
            m_CurrentVacuumState = ExhaustState.OFF;
            m_Machine = theMachine;
            m_Profiler = new Profiler();
            m_Profiler.IsEnabled = false;
            // The timer stays disabled until a successful switch-on enables it.
            initVacuumTimer();
        }

        protected void initVacuumTimer()
        {
            m_VacuumTimer = new Timer();
            m_VacuumTimer.AutoReset = true;
            m_VacuumTimer.Elapsed += new ElapsedEventHandler(VacuumTimer_Elapsed);
            // Each tick books the elapsed minute, so run time is saved and checked at least once a minute.
            m_VacuumTimer.Interval = 60000;
        }

        private void VacuumTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            if (m_Profiler.IsEnabled)
            {
                StopTimer();
                ContinueTimer();
            }
        }

        public abstract Result ForceSwitchOff();

        public virtual Result GetVacuumStatus(ref ExhaustState theState)
        {
            theState = this.m_CurrentVacuumState;
            return Result.OK;
        }

        public abstract Result SetVacuumStatus(ExhaustState theWantedState);

        public Result SwitchOn()
        {
            return SetVacuumStatus(ExhaustState.ON);
        }

        public Result SwitchOff()
        {
            return SetVacuumStatus(ExhaustState.OFF);
        }

        /// <summary>
        /// The state of the extraction filter; a vacuum cleaner without a filter sensor cannot tell it.
        /// </summary>
        public virtual Result GetExtractionFilterState(ref ExtractionFilterState theState, bool theForceRead)
        {
            return Result.NotSupported;
        }

        #region Time Monitoring

        protected void ContinueTimer()
        {
            // A repeated switch-on does not restart the measurement.
            if (!m_Profiler.IsEnabled)
            {
                m_Profiler.IsEnabled = true;
                m_Profiler.StartMeasurement();
            }
        }

        /// <summary>
        /// Both values must be positive; the event repeats on every check once the maximum is reached.
        /// </summary>
        protected void checkTime()
        {
            if (CurrentVacuumTime_s > 0 && MaxVacuumTime_s > 0 && CurrentVacuumTime_s >= MaxVacuumTime_s && m_Machine.BaseCommunicationController != null)
            {
                m_Machine.BaseCommunicationController.fireVacuumTimeExceeded(CurrentVacuumTime_s, MaxVacuumTime_s);
            }
        }

        /// <summary>
        /// Books the time measured: a stop within 0.5 s of the start counts as one second, longer spans
        /// whole seconds.
        /// </summary>
        protected void StopTimer()
        {
            long diff = m_Profiler.StopMeasurement();
            double myDiff = Profiler.ConvertTicksToUnit(diff, Profiler.MyTimeResolutionFormatInfo.Milliseconds);
            uint aSeconds = myDiff <= 500 ? 1u : (uint)(myDiff / 1000);
            CurrentVacuumTime_s += (int)aSeconds;
            if (m_Machine.Settings2D != null && m_Machine.Settings2D.BaseLifeTime != null)
            {
                m_Machine.Settings2D.BaseLifeTime.TotalVacuumTime_s += aSeconds;
            }
            m_Profiler.IsEnabled = false;
            checkTime();
        }

        #endregion

        internal Result Switch()
        {
            // Any state other than OFF is treated as on and switches off.
            if (m_CurrentVacuumState == ExhaustState.OFF)
            {
                return this.SetVacuumStatus(ExhaustState.ON);
            }
            return this.SetVacuumStatus(ExhaustState.OFF);
        }
    }
}
