using System.Runtime.InteropServices;
using GALDELIO.Core.Client.ClientManager;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.GUI.MessageManager;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.VacuumCleaner
{
    [ComVisible(false)]
    public class Vacuum_None : Vacuum
    {
        #region Construction

        public Vacuum_None(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #endregion

        #region IDeviceSettings Members

        public override Result SetVacuumStatus(ExhaustState theWantedState)
        {
            // Switching on cannot be honoured, so the caller gets NotImplemented instead of a
            // silent success.
            if (theWantedState == ExhaustState.On)
            {
                return Result.NotImplemented;
            }
            return ForceSwitchOff();
        }

        public override Result GetVacuumStatus(ref ExhaustState theState)
        {
            // The cached state is reset on every read, so it stays off whatever was stored before.
            m_CurrentVacuumState = ExhaustState.Off;
            theState = ExhaustState.Off;
            return Result.NO_ERROR;
        }

        #endregion

        #region IStateSettings Members

        public override Result ForceSwitchOff()
        {
            m_CurrentVacuumState = ExhaustState.Off;
            return Result.NO_ERROR;
        }

        #endregion

    }
}
