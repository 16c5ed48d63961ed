using System.Text;

using GALDELIO.Pritalio.Machines.Machine;

using Contracts = GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches
{
	//Abstract base class that holds code for cover switches that use the IO port for cover and pressure present supervision -> Old treatment for Pritalio.
	/// <summary>
	/// Base class that holds code for a Covers switch that uses the IO port of the machine for supervision
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public abstract class Cover_IoPort : Cover
	{
		#region Construction

		/// <summary>
		/// Constructor that should be used by derived classes.
		/// </summary>
		/// <param name="thePritalio">The PritalioX machine to which the cover is connected.</param>
		protected Cover_IoPort(PritalioController thePritalio)
			: base(thePritalio)
		{
		}

		#endregion

		#region Port values of the machine type

		protected abstract uint CommandParameterForCover { get; }

		protected abstract uint CommandParameterForPressure { get; }

		protected abstract uint FastStopValueForCoverOff { get; }

		protected abstract uint FastStopValueForCoverOn { get; }

		protected abstract uint FastStopValueForPressureOff { get; }

		protected abstract uint FastStopValueForPressureOn { get; }

		protected abstract bool PressureOkIfPort0 { get; }

		#endregion

		#region Properties

		/// <summary>
		/// Defines whether it is possible to get the cover values from the machine
		/// If false, the method IsCoverOpen will not get the value from the Machine but always return the preset value.
		/// </summary>
		public override bool IsRealCover
		{
			get 
			{ 
				return true; 
			}
		}

		/// <summary>
		/// Returns the IOPort that is asked for the cover status in the pritalio controller
		/// </summary>
		protected MotionIOConstants.DigitalPorts IoPortForCover
		{
			get 
			{
				// Cover and pressure are supervised on fixed digital ports, 15 and 16.
				return MotionIOConstants.DigitalPorts.Port15;
			}
		}

		/// <summary>
		/// Returns the IOPort that is asked for the pressure status in the pritalio controller
		/// </summary>
		protected MotionIOConstants.DigitalPorts IoPortForPressure
		{
			get 
			{
				return MotionIOConstants.DigitalPorts.Port16;
			}
		}

		#endregion

		#region Methodes

		/// <summary>
		/// Internal part of public GetState()
		/// </summary>
		/// <param name="isCoverOpen"> Returns true if Cover is open or asked status if IsRealCover is false.</param>
		/// <returns>Result of getting cover state.</returns>
		protected override Contracts.Enumerations.Result executeGetCoverState(ref bool isCoverOpen)
		{
			Contracts.Enumerations.Result theResult;
			int theIOState;
			
			// Each operation returns CommunicationFailuresDetected without touching its output
			// when the machine is not connected.
			if (!m_Pritalio.IsConnected)
			{
				return Contracts.Enumerations.Result.CommunicationFailuresDetected;
			}
			
			theResult = m_Pritalio.GetIOPort(IoPortForCover, out theIOState);
			// isCoverOpen is left untouched when the port read fails, so the caller keeps its
			// previous value and must check the result.
			if (theResult == Contracts.Enumerations.Result.OK)
			{
				// A non-zero level on the cover port means closed; only a zero reading reports the
				// cover as open.
				if (theIOState != 0)
				{
					isCoverOpen = false;
				}
				else
				{
					isCoverOpen = true;
				}
			}
			return theResult;
		}

		/// <summary>
		/// Internal part of public GetState()
		/// </summary>
		/// <param name="isPressureOK">Returns true if pressure is present or asked status when IsRealCover == false.</param>
		/// <returns>Success of reading pressure.</returns>
		protected override Contracts.Enumerations.Result executeGetPressureState(ref bool isPressureOK)
		{
			Contracts.Enumerations.Result theResult;
			int theIOState;
			
			if (!m_Pritalio.IsConnected)
			{
				return Contracts.Enumerations.Result.CommunicationFailuresDetected;
			}
			
			// Without pressure control the port is never read and pressure is always reported as
			// present.
			if (!m_IsPressureControlNecessary)
			{
				isPressureOK = true;
				return Contracts.Enumerations.Result.OK;
			}

			theResult = m_Pritalio.GetIOPort(IoPortForPressure, out theIOState);
			if (theResult == Contracts.Enumerations.Result.OK)
			{
				// PressureOkIfPort0 selects the polarity: with it set, a zero on the pressure port
				// means pressure is present.
				if (PressureOkIfPort0)
				{
					isPressureOK = (theIOState == 0);
				}
				else
				{	//pressure-OK if port 1 has logical "1"
					isPressureOK = (theIOState != 0);
				}
			}
			return theResult;
		}

		/// <summary>
		/// Switches the cover control. Only switching the control on is supported.
		/// </summary>
		/// <param name="isControlled">Flag that shows whether the cover should be controlled.</param>
		/// <returns>OK if isControlled is true, otherwise ArgOutOfRange.</returns>
		public override Contracts.Enumerations.Result SwitchCoverControl(bool isControlled)
		{
			// Switching the control off is refused with ArgOutOfRange; switching it on needs no
			// action because supervision through the IO port is always active.
			if (isControlled == true)
			{
				return Contracts.Enumerations.Result.OK;
			}

			return Contracts.Enumerations.Result.ArgOutOfRange;
		}

		/// <summary>
		/// This function sets the actual FastStop Value on the machine, the management of the cover and pressure states are done in the pritalio.
		/// </summary>
		/// <param name="theFastStopActive">flag that shows if the fast stop should be set active</param>
		/// <returns>Result of setting FastStop.</returns>
		protected override Contracts.Enumerations.Result executeSwitchFastStop(bool theFastStopActive)
		{
			Contracts.Enumerations.Result theResult;
			uint stateCoverOpen;
			uint statePressureIsOn;

			if (!m_Pritalio.IsConnected)
			{
				return Contracts.Enumerations.Result.CommunicationFailuresDetected;
			}

			// Arming uses the "On" fast stop values for both cover and pressure, releasing uses
			// the "Off" values.
			if (theFastStopActive)
			{
				stateCoverOpen = FastStopValueForCoverOn;
				statePressureIsOn = FastStopValueForPressureOn;
			}
			else
			{
				stateCoverOpen = FastStopValueForCoverOff;
				statePressureIsOn = FastStopValueForPressureOff;
			}

			string strCoverState;
			strCoverState = string.Format(GALDELIO.CPro2DBase.Machines.PritalioMachineResources.GetString("PRITALIO_SCRIPT_SET_FASTSTOP_COVER"), CommandParameterForCover, stateCoverOpen);
			string strPressureState;
			strPressureState = string.Format(GALDELIO.CPro2DBase.Machines.PritalioMachineResources.GetString("PRITALIO_SCRIPT_SET_FASTSTOP_PRESSURE"), CommandParameterForPressure, statePressureIsOn);

			// The cover command goes first; if it fails, nothing further is sent and the fast stop
			// flag keeps its old value.
			if (m_Pritalio.MotionIO.PutScriptCommand(strCoverState) < 0)
			{
				return Contracts.Enumerations.Result.Failed;
			}

			// The pressure command is only sent when pressure control is needed, matching the
			// reading side, which then ignores the pressure port.
			if (m_IsPressureControlNecessary)
			{
				if (m_Pritalio.MotionIO.PutScriptCommand(strPressureState) < 0)
				{
					return Contracts.Enumerations.Result.Failed;
				}
			}

			// The machine is resynchronized after the script commands, and m_IsFastStopActive
			// changes only when this also returns OK.
			theResult = m_Pritalio.SynchronizeMachine();
			if (theResult != Contracts.Enumerations.Result.OK)
			{
				return theResult;
			}

			// Recorded last so the flag reflects only a fast stop state the machine fully
			// accepted.
			m_IsFastStopActive = theFastStopActive;
			return Contracts.Enumerations.Result.OK;
		}
		#endregion
	}
}
