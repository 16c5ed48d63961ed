/*
 * A variant of the SMCU2 axis-range controller whose Z limit-switch setter does nothing and
 * reports the core default result.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers
{
	public sealed class AxisRanges_LimitSwitchesForAllAxes_SMCU2 : AxisRanges_SMCU2
	{
		public override Result SetZLimitSwitch(SwitchState theState)
		{
			// The requested state is ignored, and callers receive Result.CoreDefaultValue rather
			// than OK.
			return Result.CoreDefaultValue;
		}

		public AxisRanges_LimitSwitchesForAllAxes_SMCU2(PritalioController thePritalio)
			: base(thePritalio)
		{
		}
	}
}
