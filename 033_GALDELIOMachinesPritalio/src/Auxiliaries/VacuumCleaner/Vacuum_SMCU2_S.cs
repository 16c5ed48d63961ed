using System;
using System.Timers;
using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionHardware.Enumerations;
using GALDELIO.Machines.Auxiliaries.VacuumCleaner;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner
{
    [ComVisible(false)]
    public class Vacuum_SMCU2_S : Vacuum_Common
    {
        public Vacuum_SMCU2_S(PritalioController thePritalio)
              : base(thePritalio)
        { }

        /// <summary>
        /// Configures output port 3, then sets IO ports 3 and 4; any negative result aborts at
        /// once, leaving the earlier steps applied.
        /// </summary>
        protected override Result executeSwitchOn()
        {
            int myResult = m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.com.io.config_out_port[3],[1+4]);");
            if (myResult < 0)
            {
                return MotionIOConstants.ConvertMotionIOReturnValue(myResult);
            }

            //Fall der SMCU<2>
            Result myCallResult = m_Pritalio.SetIOPort(3u, 1);
            if (myCallResult < 0)
            {
                return myCallResult;
            }
            myCallResult = m_Pritalio.SetIOPort(4u, 1);
            if (myCallResult < 0)
            {
                return myCallResult;
            }

            if (m_Pritalio.ProcessingMode == ProcessingMode.ASYNCHRONOUS)
            {
                return Result.OK;
            }

            //Falls wir im synchron Mode arbeiten, jetzt auf Antwort warten
            int myCode = m_Pritalio.MotionIO.WaitExecutionFinished(System.Int32.MaxValue);
            return MotionIOConstants.ConvertMotionIOReturnValue(myCode);
        }

        /// <summary>
        /// Mirror of switch-on: reconfigures port 3 and clears IO ports 3 and 4 in the same order.
        /// </summary>
        protected override Result executeSwitchOff()
        {
            int myResult = m_Pritalio.MotionIO.PutScriptCommand("set_parameter(smcu.com.io.config_out_port[3],[1]);");
            if (myResult < 0)
            {
                return MotionIOConstants.ConvertMotionIOReturnValue(myResult);
            }

            //Fall der SMCU<2>
            Result myCallResult = m_Pritalio.SetIOPort(3u, 0);
            if (myCallResult < 0)
            {
                return myCallResult;
            }
            myCallResult = m_Pritalio.SetIOPort(4u, 0);
            if (myCallResult < 0)
            {
                return myCallResult;
            }

            if (m_Pritalio.ProcessingMode == ProcessingMode.ASYNCHRONOUS)
            {
                return Result.OK;
            }

            //Falls wir im synchron Mode arbeiten, jetzt auf Antwort warten
            int myCode = m_Pritalio.MotionIO.WaitExecutionFinished(System.Int32.MaxValue);
            return MotionIOConstants.ConvertMotionIOReturnValue(myCode);
        }
    }
}
