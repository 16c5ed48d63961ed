using System.Timers;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility.Profiler;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner
{
    [ComVisible(false)]
    public abstract class Vacuum
    {
        protected PritalioController m_Pritalio;
        private Profiler m_Profiler;
        protected Timer m_VacuumTimer;
        protected ExhaustState m_CurrentVacuumState;

        #region Properties

        public int CurrentVacuumTime_s
        {
            get
            {
                if (m_Pritalio != null &&
                    m_Pritalio.PritalioSettings != null)
                {
                    return m_Pritalio.PritalioSettings.CurrentVacuumTime_s;
                }
                // -1 means no controller or settings, which checkTime treats as "no limit" because
                // it only acts on positive values.
                return -1;
            }
            set
            {
                if (m_Pritalio != null &&
                    m_Pritalio.PritalioSettings != null)
                {
                    m_Pritalio.PritalioSettings.CurrentVacuumTime_s = value;
                }
            }
        }

        public int MaxVacuumTime_s
        {
            get
            {
                if (m_Pritalio != null &&
                    m_Pritalio.PritalioSettings != null)
                {
                    return m_Pritalio.PritalioSettings.MaxVacuumTime_s;
                }
                // -1 means no controller or settings; with a non-positive maximum checkTime never
                // fires the exceeded event.
                return -1;
            }
            set
            {
                if (m_Pritalio != null &&
                    m_Pritalio.PritalioSettings != null)
                {
                    m_Pritalio.PritalioSettings.MaxVacuumTime_s = value;
                }
            }
        }

        #endregion

        protected Vacuum(PritalioController thePritalio)
        {
            m_CurrentVacuumState = ExhaustState.OFF;

            m_Pritalio = thePritalio;
            m_Profiler = new Profiler();
            m_Profiler.IsEnabled = false;

            // The timer is created here but stays disabled until a successful switch-on enables
            // it.
            initVacuumTimer();
        }

        protected void initVacuumTimer()
        {
            m_VacuumTimer = new Timer();
            m_VacuumTimer.AutoReset = true;
            m_VacuumTimer.Elapsed += new ElapsedEventHandler(VacuumTimer_Elapsed);
            // Each tick books the elapsed minute, so run time is saved and checked at least once a
            // minute even during a long run.
            m_VacuumTimer.Interval = 60000; // 1 Minute
        }

        private void VacuumTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Only counts while a measurement is open; a tick after switch-off books nothing.
            if (m_Profiler.IsEnabled)
            {
                // Stop then restart books the time so far and opens a new measurement, so nothing
                // is counted twice.
                StopTimer();
                ContinueTimer();
            }
        }

        public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result ForceSwitchOff();

        public virtual GALDELIO.Core.Client.IContracts.Enumerations.Result GetVacuumStatus(ref ExhaustState theState)
        {
            theState = this.m_CurrentVacuumState;
            return Result.OK;
        }

        public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result SetVacuumStatus(ExhaustState theWantedState);

        #region Time Monitoring

        protected void ContinueTimer()
        {
            // Guard keeps a repeated switch-on from restarting the measurement and losing the time
            // already run.
            if (!m_Profiler.IsEnabled)
            {
                m_Profiler.IsEnabled = true;
                m_Profiler.StartMeasurement();
            }
        }

        /// <summary>
        /// Check time if all is okay
        /// </summary>
        protected void checkTime()
        {
            // Both values must be positive, so -1 or 0 disables the limit; the event repeats on
            // every check once the maximum is reached.
            if (CurrentVacuumTime_s > 0 &&
                MaxVacuumTime_s > 0 &&
                CurrentVacuumTime_s >= MaxVacuumTime_s)
            {
                m_Pritalio.EventsAndMessages.fireVacuumTimeExceeded(this, CurrentVacuumTime_s, MaxVacuumTime_s);
            }
        }

        protected void StopTimer()
        {
            long diff = m_Profiler.StopMeasurement();
            double myDiff = Profiler.ConvertTicksToUnit(diff, Profiler.MyTimeResolutionFormatInfo.MilliSeconds);
            // A stop within 0.5 s of the start still counts as one second. Longer spans are
            // truncated to whole seconds, e.g. 59 800 ms adds 59 s.
            if (myDiff <= 500)
            { // Nur beim ersten Loslaufen des Timers
                CurrentVacuumTime_s += 1; // Immer eine Sekunde gerechnet, wenn die Differenz kleiner als 0,5s ist.
                // Lifetime data may be absent; the current counter is still updated.
                if (m_Pritalio.PritalioSettings.LifeTimeData != null)
                {
                    m_Pritalio.PritalioSettings.LifeTimeData.TotalVacuumTime_s += 1;
                }
            }
            else
            { // Ansonsten richtig die vergangene Zeit analysieren
                CurrentVacuumTime_s += (int)(myDiff / 1000);
                if (m_Pritalio.PritalioSettings.LifeTimeData != null)
                {
                    m_Pritalio.PritalioSettings.LifeTimeData.TotalVacuumTime_s += (uint)(myDiff / 1000);
                }
            }
            // Closes the measurement so a later ContinueTimer starts a fresh one.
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
            else
            {
                return this.SetVacuumStatus(ExhaustState.OFF);
            }
        }
    }
}
