/*
 * Tool box driver for a box that cannot move. It reports the box as always down with its
 * pneumatics off, and it issues no commands. Requests that match that fixed state return
 * Nothing_0, while moving up, or switching the pneumatics to any state but off, returns
 * Not_Available_Minus_1.
 */
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling
{
    [SkipObfuscation]
    public class ToolBox_NotMovable : ToolBox
    {
        #region constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ToolBox_NotMovable(PritalioController theController)
            : base(theController)
        {
        }

        #endregion //constructor

        #region abstract functions

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result MoveUp(int theTimeToWait_ms)
        {
            // Through SetToolBoxState, asking for Up therefore yields Not_Available_Minus_1, while
            // asking for Down yields Nothing_0.
            return Result.Not_Available_Minus_1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result MoveDown(int theTimeToWait_ms)
        {
            return Result.Nothing_0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result CheckToolBoxState(out bool isStateValid)
        {
            // The state is always reported as valid, which matches the fixed down position.
            isStateValid = true;
            return Result.Nothing_0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result GetToolBoxState(out ToolBoxState theState)
        {
            theState = ToolBoxState.Down;
            return Result.Nothing_0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result SetPneumaticState(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState)
        {
            // Only switching off matches the reported state and is accepted; every other value is
            // refused.
            if (theState == GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.SwitchedOff_0)
                return Result.Nothing_0;

            return Result.Not_Available_Minus_1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result GetPneumaticState(out State.SwitchState theState)
        {
            // Reports off, which is consistent with SetPneumaticState accepting only off.
            theState = State.SwitchState.SwitchedOff_0;
            return Result.Nothing_0;
        }

        #endregion //abstract functions

    }
}
