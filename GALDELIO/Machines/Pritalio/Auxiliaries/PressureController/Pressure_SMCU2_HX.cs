/*
 * Pressure controller variant that switches the air cushion by writing 1 for On and 0 for any
 * other state to IO port 21; it cannot read the cushion state back.
 */
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.PressureController
{
    public class Pressure_SMCU2_HX : Pressure
    {
        public Pressure_SMCU2_HX(PritalioController thePritalio) : base(thePritalio)
        {
        }
        /// <summary>
        /// Always reports Off together with ENUM_NOT_SUPPORTED, so callers must check the result
        /// rather than the state.
        /// </summary>
        public override Result GetAirCushionState(out SwitchState theState)
        {
            theState = SwitchState.Off;
            return Result.ENUM_NOT_SUPPORTED;
        }

        public override Result SwitchAirCushion(SwitchState theState)
        {
            int newState = 0;
            if (theState == SwitchState.On)
                newState = 1;

            Result retval = m_Pritalio.SetIOPort(21, newState);

            return retval;
        }

    }
}
