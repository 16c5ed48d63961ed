/*
 * Simulated S62 clamp that skips all IO and polling.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers
{
    public class ToolClamp_S62VIRTUAL : ToolClamp_S62
    {
        #region Constructor

        public ToolClamp_S62VIRTUAL(PritalioController thePritalio) : base(thePritalio)
        {
        }
        #endregion

        /// <summary>
        /// Only increments the lifetime ClampCycles counter and signals the transaction finished,
        /// so every set-state request succeeds at once.
        /// </summary>
        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {

                ++m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles;

            signalTransactionFinished();
            return Result.HM_SUCCESS;
        }
    
    }
}
