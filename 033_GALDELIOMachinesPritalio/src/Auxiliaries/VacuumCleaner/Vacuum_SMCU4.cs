using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner
{
    /// <summary>
    /// class implements the operations with a "raw" vacuum cleaner
    /// </summary>
    [ComVisible(false)]
    public class Vacuum_SMCU4 : Vacuum_Common
    {
        /// <summary>
        /// constructor
        /// </summary>
        public Vacuum_SMCU4(PritalioController thePritalio) :
            base(thePritalio)
        {
        }

        protected override Result executeSwitchOn()
        {
            // Port 403 switches the vacuum cleaner: 1 for on, 0 for off.
            Result theResult = m_Pritalio.SetIOPort(403, 1);

            if (theResult != Result.NO_ERROR)
            {
                return theResult;
            }


            // In asynchronous mode the command is only queued, so success means it was sent, not
            // that it finished.
            if (m_Pritalio.ProcessingMode == ProcessingMode.ASYNCHRONOUS)
            {
                // nothing else can be done, return
                return Result.NO_ERROR;
            }


            // wait until command is finished
            int theReturnValue = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue);

            // In synchronous mode the call waits with no limit for the command to finish, then
            // turns the motion IO code into a Result.
            return MotionIOConstants.ConvertMotionIOReturnValue(theReturnValue);
        }

        protected override Result executeSwitchOff()
        {
            // Off mirrors on: same port, value 0, same wait rule.
            Result theResult = m_Pritalio.SetIOPort(403, 0);
            if (theResult != Result.NO_ERROR)
            {
                return theResult;
            }

            if (m_Pritalio.ProcessingMode == ProcessingMode.ASYNCHRONOUS)
            {
                // nothing else can be done, return
                return Result.NO_ERROR;
            }

            // wait until command is finished
            int theReturnValue = m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue);

            return MotionIOConstants.ConvertMotionIOReturnValue(theReturnValue);
        }
    }
}
