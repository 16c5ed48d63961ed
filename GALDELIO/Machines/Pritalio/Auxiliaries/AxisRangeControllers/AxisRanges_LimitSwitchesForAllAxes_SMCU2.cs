using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.CommonResources;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Core.Client;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.AxisRangeControllers
{
    /// <summary>
    /// Axis range controller for machines with limit switches on all axes. Only the Z-switch toggle
    /// is overridden here; everything else comes from AxisRanges_SMCU2.
    /// </summary>
    public sealed class AxisRanges_LimitSwitchesForAllAxes_SMCU2 : AxisRanges_SMCU2
    {
        /// <summary>
        /// Switching the Z-axis limit switches is not supported by this axis range controller.
        /// </summary>
        /// <param name="theState">The state of the switches.</param>
        /// <returns>Always a failure.</returns>
        public override Result SetZLimitSwitch(SwitchState theState)
        {
            // Z limit switches cannot be toggled on this controller, so every state request fails.
            return Result.FAILURE;
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="thePritalio"></param>
        public AxisRanges_LimitSwitchesForAllAxes_SMCU2(PritalioController thePritalio)
            :base(thePritalio)
        { }
    }
}
