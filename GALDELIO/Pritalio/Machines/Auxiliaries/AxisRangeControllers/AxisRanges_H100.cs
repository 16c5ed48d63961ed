#region Using Directives

using System.Runtime.InteropServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Pritalio.Machines.Machine;

#endregion

namespace GALDELIO.Pritalio.Machines.Auxiliaries.AxisRangeControllers
{
    /// <summary>Manage movement ranges of X- an Y-axes</summary>
    [ComVisible(false)]
    public sealed class AxisRanges_H100 : AxisRanges_SMCU2
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="thePritalio">machine controller.</param>
        public AxisRanges_H100(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        /// <summary>
        /// Called to enable or disable the axes limit switches.
        /// </summary>
        /// <param name="theState">state of axis limit switches:
        ///                        Enabled - All moves are regarded. In case of a move over the limit switches,
        ///                                  the move is beforehand reduced for the amount which was driven over the limit switch.
        ///                        Disabled - Limit switches are completely ignored. Moves over the end of the black coating
        ///                                   are automatically reduced by SMCU.
        ///                        Enabled without error signal - All moves are regarded. In case of a move over the limit switches,
        ///                                                       the move is beforehand reduced for the amount which was driven over the limit switch.
        ///                                                       The limit switch error is not signaled.</param>
        /// <returns></returns>
        public override Result SetZLimitSwitch(SwitchState theState)
        {
            // Only the vertical axis is changed here; the state is passed through unchanged and
            // its result is returned directly.
            return (m_Pritalio.ZAxis.EnableLimitSwitches(theState));
        }
    }
}
