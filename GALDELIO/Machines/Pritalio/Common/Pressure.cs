using System.Runtime.InteropServices;
using GALDELIO.Machines.Pritalio.Auxiliaries.Dispensing;
using GALDELIO.Machines.Pritalio.Auxiliaries.PressureController;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Machines.Pritalio.Common {
	/// <summary>
	/// Not exposed to COM, so COM clients cannot receive this event data directly.
	/// </summary>
	[ComVisible(false)]
	public class PressureStateEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs {
		private PressureState m_CurrentPressureState;

		/// <summary>
		/// Carries the state that was passed to the constructor; handlers may overwrite it, which
		/// changes what later subscribers read.
		/// </summary>
		public PressureState CurrentPressureState {
			get { return m_CurrentPressureState; }
			set { m_CurrentPressureState = value; }
		}

		public PressureStateEventArgs(PressureState theState)
		{
			m_CurrentPressureState = theState;
		}
	}
}

namespace GALDELIO.Machines.Pritalio.Auxiliaries.PressureController {
	/// <summary>
	/// Base for air-cushion controllers; each subclass maps On/Off requests onto its own hardware
	/// and reports failures through Result instead of exceptions.
	/// </summary>
	public abstract class Pressure {
		protected PritalioController m_Pritalio;

		public PritalioController Pritalio {
			get { return m_Pritalio; }
		}

		/// <summary>	Constructor </summary>
		/// <param name="thePritalio">	  The pritalio.</param>
		protected Pressure(PritalioController thePritalio) {
			m_Pritalio = thePritalio;
		}

		/// <summary>	switches the air cushion on or off </summary>
		/// <param name="theState">	  On or off</param>
		/// <returns>	Result</returns>
		public abstract Result SwitchAirCushion(SwitchState theState);

		/// <summary>	query if the air cushion is on or off </summary>
		/// <param name="theState">  On or off!</param>
		/// <returns>	Result</returns>
		public abstract Result GetAirCushionState(out SwitchState theState);
	}

	#region PressureControllers
	/// <summary>
	/// Controller for machines without an air cushion: it always reports Off, accepts only Off
	/// requests and rejects On.
	/// </summary>
	public class Pressure_None : Pressure {
		public Pressure_None(PritalioController thePritalio)
			: base(thePritalio) {
		}

		public override Result GetAirCushionState(out SwitchState theState) {
			// With no hardware present, Off is the only truthful state, so the query never fails.
			theState = SwitchState.Off;
			return Result.ERR_NONE;
		}

		public override Result SwitchAirCushion(SwitchState theState) {
			// Switching off something that does not exist is accepted as a no-op, so shutdown code
			// can run the same way on every machine.
			if (theState == SwitchState.Off) {
				return Result.ERR_NONE;
			} else {
				return Result.MACHINE_AIR_CUSHION_NOT_AVAILABLE;
			}
		}
	}
	#endregion
}
