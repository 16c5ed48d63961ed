using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.VacuumCleaner
{
    /// <summary>
    /// A vacuum cleaner on an SMCU2 controller: output port 3 configured, then IO ports 3 and 4
    /// (moved from 033).
    /// </summary>
    [ComVisible(false)]
    public class Vacuum_SMCU2_S : Vacuum_Common
    {
        public Vacuum_SMCU2_S(Machine2D theMachine)
              : base(theMachine)
        { }

        /// <summary>
        /// Configures output port 3, then sets IO ports 3 and 4; any failing step aborts at
        /// once, leaving the earlier steps applied.
        /// </summary>
        protected override Result executeSwitchOn()
        {
            Result myResult = m_Machine.MotionIO.PutScriptCommand("set_parameter(smcu.com.io.config_out_port[3],[1+4]);");
            if (myResult != Result.OK)
            {
                return myResult;
            }

            //Fall der SMCU<2>
            myResult = m_Machine.SetIOPort((MotionIOConstants.DigitalPorts)3, 1);
            if (myResult != Result.OK)
            {
                return myResult;
            }
            return waitIfSynchronous(m_Machine.SetIOPort((MotionIOConstants.DigitalPorts)4, 1));
        }

        /// <summary>
        /// Mirror of switch-on: reconfigures port 3 and clears IO ports 3 and 4 in the same order.
        /// </summary>
        protected override Result executeSwitchOff()
        {
            Result myResult = m_Machine.MotionIO.PutScriptCommand("set_parameter(smcu.com.io.config_out_port[3],[1]);");
            if (myResult != Result.OK)
            {
                return myResult;
            }

            //Fall der SMCU<2>
            myResult = m_Machine.SetIOPort((MotionIOConstants.DigitalPorts)3, 0);
            if (myResult != Result.OK)
            {
                return myResult;
            }
            return waitIfSynchronous(m_Machine.SetIOPort((MotionIOConstants.DigitalPorts)4, 0));
        }
    }
}
