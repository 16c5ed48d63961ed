/*
 * Models a machine with no vacuum cleaner, whose vacuum state is held at Off: status queries and
 * switch-off requests succeed and store Off, while any request to switch on returns
 * NotImplemented.
 */
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner
{
    /// <summary>
    /// A machine without vacuum cleaner: it stays off (moved from 033).
    /// </summary>
    [ComVisible(false)]
    public class Vacuum_None : Vacuum
    {
        public Vacuum_None(Machine2D theMachine)
            : base(theMachine)
        {
        }

        /// <summary>
        /// Only ExhaustState.On is refused; every other requested state is handled as a switch-off.
        /// </summary>
        public override Result SetVacuumStatus(ExhaustState theWantedState)
        {
            if (theWantedState == ExhaustState.On)
            {
                return Result.NotImplemented;
            }
            return ForceSwitchOff();
        }

        public override Result GetVacuumStatus(ref ExhaustState theState)
        {
            // Resets the stored base field too, so it reads Off even if other code changed it.
            m_CurrentVacuumState = ExhaustState.Off;
            theState = ExhaustState.Off;
            return Result.NO_ERROR;
        }

        public override Result ForceSwitchOff()
        {
            m_CurrentVacuumState = ExhaustState.Off;
            return Result.NO_ERROR;
        }
    }
}
