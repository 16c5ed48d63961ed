/*
 * Drives the tool clamp by passing one of two fixed command strings to the base class's
 * setClampStateByCommand. It stores its operation count in the lifetime data of the machine
 * settings. It cannot read the clamp state back, so reads always give Unknown with Error.
 */
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolClampControllers
{
	public class ToolClamp_SMCU4 : ToolClamp
	{
		public ToolClamp_SMCU4(PritalioController thePritalio) : base(thePritalio)
		{
			m_State = ToolClampState.Unknown;
		}

		/// <summary>
		/// These fields are public, static and not readonly, so reassigning one changes the command
		/// every instance sends.
		/// </summary>
		public static string OpenToolClampS63Command = "!WR1,1,255;";
		public static string CloseToolClampS63Command = "!WR1,0,255;";

		protected override GALDELIO.Core.Client.IContracts.Enumerations.Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
		{
			if (theOpen)
			{
				Core.Client.IContracts.Enumerations.Result lResult = setClampStateByCommand(OpenToolClampS63Command, theForceAsynchronous);
				if (m_Pritalio.ToolController != null)
				{
					// Set to false on every open request, whatever the command returned, but only
					// when a tool controller exists.
					m_Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false;
				}
				return lResult;
			}
			else
				return setClampStateByCommand(CloseToolClampS63Command, theForceAsynchronous);
		}

		public override GALDELIO.Core.Client.IContracts.Enumerations.Result InitClamp()
		{
			return Core.Client.IContracts.Enumerations.Result.Ok;
		}

		protected override uint ClampOperationCounter
		{
			get
			{
				// The count lives in LifeTimeCountingData.ClampCycles, so it is serialized and
				// copied together with the other lifetime counters.
				return m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles;
			}
			set
			{
				m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles = value;
			}
		}

		public override GALDELIO.Core.Client.IContracts.Enumerations.Result ReadClampStateFromMachine(out ToolClampState theState)
		{
			theState = ToolClampState.Unknown;
			return Core.Client.IContracts.Enumerations.Result.Error;
		}
	}
}
