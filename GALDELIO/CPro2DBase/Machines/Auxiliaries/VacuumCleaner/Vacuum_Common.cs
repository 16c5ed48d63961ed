using System.Timers;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner
{
    /// <summary>
    /// A vacuum cleaner switched through the controller, counting its running time; with a vacuum table
    /// mounted it runs on for the table's soft switch-off time (moved from 033).
    /// </summary>
    public abstract class Vacuum_Common : Vacuum
    {
        protected Timer m_SoftSwitchOffTimer;

        protected Vacuum_Common(Machine2D theMachine)
            : base(theMachine)
        {
            this.m_SoftSwitchOffTimer = null;
        }

        protected abstract Result executeSwitchOn();

        protected abstract Result executeSwitchOff();

        public override Result SetVacuumStatus(ExhaustState theWantedState)
        {
            if (!m_Machine.IsConnected)
            {
                return Result.MachineNotConnected;
            }
            if (theWantedState == ExhaustState.ON)
            {
                // Switching on cancels a pending delayed switch-off.
                if (m_SoftSwitchOffTimer != null)
                {
                    m_SoftSwitchOffTimer.Stop();
                }
                Result myResult = executeSwitchOn();
                if (myResult == Result.OK)
                {
                    m_CurrentVacuumState = ExhaustState.ON;
                    m_Machine.BaseCommunicationController.fireVacuumStateChanged();
                    // Checked before counting resumes, so an already reached maximum is reported at switch-on.
                    checkTime();
                    ContinueTimer();
                    if (m_VacuumTimer == null)
                    {
                        initVacuumTimer();
                    }
                    m_VacuumTimer.Enabled = true;
                }
                return myResult;
            }

            double aSoftSwitchOffTime_s = m_Machine.Settings2D.Timing.VacuumTable_SoftSwitchOffTime_s;
            if (m_Machine.Settings2D.IsVacuumTableMounted && aSoftSwitchOffTime_s > 0)
            {
                if (m_SoftSwitchOffTimer == null)
                {
                    m_SoftSwitchOffTimer = new Timer();
                    m_SoftSwitchOffTimer.Elapsed += new ElapsedEventHandler(SoftSwitchOffTimer_Elapsed);
                }
                // A second off request while the delay runs does not restart it.
                if (!m_SoftSwitchOffTimer.Enabled)
                {
                    m_SoftSwitchOffTimer.AutoReset = false;
                    m_SoftSwitchOffTimer.Interval = 1000.0 * aSoftSwitchOffTime_s;
                    m_SoftSwitchOffTimer.Start();
                }
                // OK here means only that the delay was started.
                return Result.OK;
            }
            return ForceSwitchOff();
        }

        public override Result ForceSwitchOff()
        {
            if (m_SoftSwitchOffTimer != null)
            {
                m_SoftSwitchOffTimer.Stop();
            }
            // If the hardware fails, the state stays ON and time keeps counting.
            Result myResult = executeSwitchOff();
            if (myResult == Result.OK)
            {
                m_CurrentVacuumState = ExhaustState.OFF;
                m_Machine.BaseCommunicationController.fireVacuumStateChanged();
                if (m_VacuumTimer != null)
                {
                    m_VacuumTimer.Enabled = false;
                }
                StopTimer();
            }
            return myResult;
        }

        private void SoftSwitchOffTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            ForceSwitchOff();
        }

        /// <summary>
        /// In synchronous processing waits until the controller has done the command.
        /// </summary>
        protected Result waitIfSynchronous(Result theResult)
        {
            if (theResult != Result.OK || m_Machine.ProcessingMode == GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode.ASYNCHRONOUS)
            {
                return theResult;
            }
            return m_Machine.SynchronizeMachine();
        }
    }
}
