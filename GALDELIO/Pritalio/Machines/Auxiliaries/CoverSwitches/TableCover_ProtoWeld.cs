/*
 * Reads the safety-circuit feedback digital input through the controller and maps a successful
 * read of 0 to an opened table cover.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.CoverSwitches
{
	public class TableCover_ProtoWeld
	{
		private PritalioController m_Pritalio;
		public TableCover_ProtoWeld(PritalioController thePritalio)
		{
			m_Pritalio = thePritalio;
		}

		public Result GetCoverState()
		{
			int outValue;
			Result result = m_Pritalio.GetIOPort(MotionIOConstants.DigitalPorts.InSt800_SafetyCircuitFeedback_PGOOD, out outValue);
			// A failed read is returned unchanged, and a successful nonzero read returns
			// Result.Ok.
			if (result == Result.Ok && outValue == 0)
			{
				return Result.DeviceTableCoverOpened;
			}
			return result;
		}
	}
}
