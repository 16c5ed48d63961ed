/*
 * Overrides the base vacuum's on and off steps with single digital-port writes on the machine,
 * each result going through the base class's waitIfSynchronous.
 */
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner
{
    /// <summary>
    /// A vacuum cleaner on port 403 of the controller: 1 for on, 0 for off (moved from 033).
    /// </summary>
    [ComVisible(false)]
    public class Vacuum_SMCU4 : Vacuum_Common
    {
        public Vacuum_SMCU4(Machine2D theMachine) :
            base(theMachine)
        {
        }

        protected override Result executeSwitchOn()
        {
            // Casting the integer to the port enum compiles even without a named member.
            return waitIfSynchronous(m_Machine.SetIOPort((MotionIOConstants.DigitalPorts)403, 1));
        }

        protected override Result executeSwitchOff()
        {
            // Shares the switch-on port, so both must change together.
            return waitIfSynchronous(m_Machine.SetIOPort((MotionIOConstants.DigitalPorts)403, 0));
        }
    }
}
