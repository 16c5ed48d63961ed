/*
 * Base for tool box drivers. A subclass built with the machine controller implements moving up and
 * down with a wait time, checking and reading the box state, and setting and reading its
 * pneumatics. SetToolBoxState maps a requested state to the parameterless moves, which forward a
 * wait time of -1 to the subclass.
 */
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling
{
    [SkipObfuscation]
    public abstract class ToolBox
    {
        protected PritalioController m_Pritalio;

        #region abstract functions

        public abstract Result MoveUp(int theTimeToWait_ms);
        public abstract Result MoveDown(int theTimeToWait_ms);

        /// <summary>
        /// The validity flag comes back through the out parameter, apart from the Result.
        /// </summary>
        public abstract Result CheckToolBoxState(out bool isStateValid);

        public abstract Result GetToolBoxState(out ToolBoxState theState);

        public abstract Result SetPneumaticState(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState);

        public abstract Result GetPneumaticState(out GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState);


        #endregion //abstract functions

        #region constructor

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ToolBox(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;
        }

        #endregion //constructor

        #region public functions


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveUp()
        {
            // The wait time is passed as -1, and the subclass decides how to treat it.
            return MoveUp(-1);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result MoveDown()
        {
            return MoveDown(-1);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public Result SetToolBoxState(ToolBoxState theState)
        {
            switch (theState)
            {
                case ToolBoxState.Up:
                    {
                        return MoveUp();
                    }
                case ToolBoxState.Down:
                    {
                        return MoveDown();
                    }
                // Any state other than Up or Down is rejected with Invalid_Parameter_7000, and
                // nothing is moved.
                default:
                    return Result.Invalid_Parameter_7000;
            }
        }


        #endregion //public functions

    }
}
