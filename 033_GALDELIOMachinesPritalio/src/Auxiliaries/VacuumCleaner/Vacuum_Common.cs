using System;
using System.Timers;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionHardware.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner
{
    /// <summary>
    /// Adds a delayed switch-off for a mounted vacuum table on top of the hardware-specific on and
    /// off steps.
    /// </summary>
    public abstract class Vacuum_Common : Vacuum
    {
        protected Timer m_SoftSwitchOffTimer;

        protected Vacuum_Common(PritalioController theController)
            : base(theController)
        {
            this.m_SoftSwitchOffTimer = null;
        }
        protected abstract Result executeSwitchOn();

        protected abstract Result executeSwitchOff();

        public override Result SetVacuumStatus(ExhaustState theWantedState)
        {
            if (!m_Pritalio.IsConnected)
            {
                return Result.HardwareNotConnected;
            }

            if (theWantedState == ExhaustState.ON)
            {
                // Switching on cancels a pending delayed switch-off, so the unit keeps running.
                if (m_SoftSwitchOffTimer != null)
                {
                    m_SoftSwitchOffTimer.Stop();
                }
                Result myResult = executeSwitchOn();
                // State, time counting and the info event change only when the hardware reports
                // success.
                if (myResult == Result.OK)
                {
                    m_CurrentVacuumState = ExhaustState.ON;
                    // Checked before counting resumes, so an already reached maximum is reported
                    // right at switch-on.
                    checkTime();
                    ContinueTimer();
                    if (m_VacuumTimer == null)
                    {
                        initVacuumTimer();
                    }
                    m_VacuumTimer.Enabled = true;

                    m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this,
                        GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.DeviceInfo,
                        PritalioInfoCodes.VacuumSwitchedOn,
                        "Vacuum on");
                }
                return myResult;
            }
            else
            {
                // With a table mounted and a positive delay the unit stays on; the state remains
                // ON until the timer fires ForceSwitchOff.
                if (m_Pritalio.PritalioSettings.IsVacuumTableMounted &&
                    m_Pritalio.PritalioSettings.VacuumTable_SoftSwitchOffTime_s > 0)
                {
                    if (m_SoftSwitchOffTimer == null)
                    {
                        m_SoftSwitchOffTimer = new Timer();
                        m_SoftSwitchOffTimer.Elapsed += new ElapsedEventHandler(SoftSwitchOffTimer_Elapsed);
                    }
                    // A second off request while the delay runs does not restart it, so the delay
                    // counts from the first request.
                    if (!m_SoftSwitchOffTimer.Enabled)
                    {
                        // One-shot: the switch-off fires once per request.
                        m_SoftSwitchOffTimer.AutoReset = false;
                        m_SoftSwitchOffTimer.Interval =
                            1000.0 * m_Pritalio.PritalioSettings.VacuumTable_SoftSwitchOffTime_s;
                        m_SoftSwitchOffTimer.Start();
                    }
                    // OK here means only that the delay was started, not that the unit is off.
                    return Result.OK;
                }
                else
                {
                    return ForceSwitchOff();
                }
            }
        }

        /// <summary>
        /// Switches the Vacuum Cleaner off immediatley
        /// </summary>
        /// <returns>result of action</returns>
        public override Result ForceSwitchOff()
        {
            // Stopping the delay timer first keeps it from firing a second switch-off afterwards.
            if (m_SoftSwitchOffTimer != null)
            {
                m_SoftSwitchOffTimer.Stop();
            }
            // If the hardware fails, the state stays ON and time keeps counting.
            Result myResult = executeSwitchOff();
            if (myResult == Result.OK)
            {
                m_CurrentVacuumState = ExhaustState.OFF;
                if (m_VacuumTimer != null)
                {
                    m_VacuumTimer.Enabled = false;
                }
                StopTimer();

                m_Pritalio.EventsAndMessages.firePritalioControllerInfo(this,
                    GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.DeviceInfo,
                    PritalioInfoCodes.VacuumSwitchedOff,
                    "Vacuum off");
            }
            return myResult;
        }

        private void SoftSwitchOffTimer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Runs on a thread-pool thread; the result is dropped, so a failed delayed switch-off
            // is not reported.
            ForceSwitchOff();
        }
    }
}
