/*
 * Stands in for the clamp hardware: each open or close request skips the base class's port writes
 * and motor polling, adds one to the stored clamp cycle count, signals completion and reports
 * success.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;

using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
    public class ToolClamp_S62VIRTUAL : ToolClamp_S62
    {
        public ToolClamp_S62VIRTUAL(PritalioController thePritalio) : base(thePritalio)
        { }


        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            // This is the same value that ClampOperationCounter reads and writes in the base
            // class.
            m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles = m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles + 1;
            signalTransactionFinished();
            return Result.SUCCESS;
        }

        protected override int clampMaintenanceCycle => 100000;
    }
}
