/*
 * Base for the pressure controllers of a Pritalio machine. A subclass is built with the machine
 * controller, which stays in a protected field and is read through the Pritalio property. The
 * subclass implements switching and reading two pneumatic functions, the air cushion and the air
 * sealing, and each one reports its outcome as a Result.
 */
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Machine;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.PressureController
{
    [SkipObfuscation]
    public abstract class Pressure
    {
        protected PritalioController m_Pritalio;

        public PritalioController Pritalio
		{
			[MethodImpl(MethodImplOptions.NoInlining)] get { return m_Pritalio; }
		}

        #region abstract functions

        public abstract Result SwitchAirCushion(State.SwitchState theState);

        /// <summary>
        /// The state comes back through the out parameter, separately from the Result.
        /// </summary>
        public abstract Result GetAirCushionState(out State.SwitchState theState);

        public abstract Result SwitchAirSealing(State.SwitchState theState);

        public abstract Result GetAirSealingState(out State.SwitchState theState);

        #endregion //abstract functions

        #region constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected Pressure(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
        }

        #endregion //constructor

    }
}
