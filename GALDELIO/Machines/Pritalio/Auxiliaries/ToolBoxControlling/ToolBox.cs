/*
 * Defines a toolbox that can be raised and lowered, report its position and switch its pneumatics,
 * with every call returning a Result code. The abstract base keeps the controller passed to its
 * constructor for subclasses to use. Its parameterless MoveUp and MoveDown call the timed
 * overloads with -1, and SetToolBoxState maps a requested state onto one of those two moves.
 * ToolBox_NotMovable models a box that has no drive. It reports itself as down, valid and with
 * pneumatics off, accepts only the requests that match that fixed state, and answers the others
 * with InvalidFunctionCall.
 */
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.Data;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.ToolLibrary.DataModel;
using GALDELIO.Core.Serialization;
using GALDELIO.Core.Utility;

using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Communication.PolygonData;
using System.Runtime.CompilerServices;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ToolBoxControlling
{
    /// <summary>
    /// toolbox settings
    /// </summary>
    public abstract class ToolBox
    {
        #region Members                
        /// <summary>
        /// The base class only stores this controller; subclasses use it to reach the machine.
        /// </summary>
        protected PritalioController m_Pritalio;
        #endregion

        #region instance creation

        #region Ctor
        /// <summary>
        /// Ctor
        /// </summary>
        /// <param name="thePritalio"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        protected ToolBox(PritalioController thePritalio)
        {
            m_Pritalio = thePritalio;

            return;
        }
        #endregion
        #endregion

        #region Public Members

        #region virtual members
        /// <summary>
        /// Move toolbox upwards
        /// </summary>
        /// <param name="theTimeToWait_ms"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result MoveUp(int theTimeToWait_ms);

        /// <summary>
        /// Move toolbox downwards
        /// </summary>
        /// <param name="theTimeToWait_ms"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result MoveDown(int theTimeToWait_ms);

        /// <summary>
        /// Check state of toolbox
        /// </summary>
        /// <param name="isStateValid">return value of sensor</param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result CheckToolBoxState(out bool isStateValid);

        /// <summary>
        /// getState of toolbox
        /// </summary>
        /// <param name="theState"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result GetToolBoxState(out ToolBoxState theState);

        /// <summary>
        /// setState of toolbox
        /// </summary>
        /// <param name="theState"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result SetPneumaticState(SwitchState theState);

        /// <summary>
        /// liefert den aktuellen Druckluftzustand zurück...
        /// getPneumaticState of toolbox
        /// </summary>
        /// <param name="theState"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result GetPneumaticState(out SwitchState theState);

        #endregion virtual members

        #region object members
        /// <summary>
        /// Move toolbox upwards
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public GALDELIO.Core.Client.IContracts.Enumerations.Result MoveUp()
        {
            // -1 is passed as the wait time, and each override decides what a negative wait means;
            // ToolBox_NotMovable ignores the value entirely.
            return MoveUp(-1);
        }

        /// <summary>
        /// Move toolbox downwards
        /// </summary>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public GALDELIO.Core.Client.IContracts.Enumerations.Result MoveDown()
        {
            return MoveDown(-1);
        }

        /// <summary>
        /// setState of toolbox
        /// </summary>
        /// <param name="theState"></param>
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public GALDELIO.Core.Client.IContracts.Enumerations.Result SetToolBoxState(ToolBoxState theState)
        {
            // Only Up and Down lead to a move; any other ToolBoxState value returns
            // OperationFailed without calling the subclass. Example: SetToolBoxState(Down) on
            // ToolBox_NotMovable goes MoveDown() -> MoveDown(-1) -> Ok, while SetToolBoxState(Up)
            // ends in InvalidFunctionCall.
            switch (theState)
            {
                case ToolBoxState.Up:
                    return MoveUp();
                case ToolBoxState.Down:
                    return MoveDown();
                default:
                    return Result.OperationFailed;
            }
        }
        #endregion object members
        #endregion Public Members
    }

    /// <summary>
    /// empty toolbox
    /// </summary>
    public class ToolBox_NotMovable : ToolBox
    {
        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public ToolBox_NotMovable(PritalioController theController)
            : base(theController)
        {
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override Result MoveUp(int theTimeToWait_ms)
        {
            // Raising is refused because this box stays down. Callers get InvalidFunctionCall
            // here, not the OperationFailed that SetToolBoxState gives for unknown states.
            return Result.InvalidFunctionCall;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override Result MoveDown(int theTimeToWait_ms)
        {
            // Lowering succeeds without doing anything, since GetToolBoxState already reports
            // Down.
            return Result.Ok;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override Result CheckToolBoxState(out bool isStateValid)
        {
            // Always reported as valid, as no sensor is read for this box.
            isStateValid = true;

            return Result.Ok;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override Result GetToolBoxState(out ToolBoxState theState)
        {
            // Fixed at Down, which matches MoveDown succeeding and MoveUp being refused.
            theState = ToolBoxState.Down;

            return Result.Ok;
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override Result SetPneumaticState(SwitchState theState)
        {
            // Only off succeeds, matching what GetPneumaticState reports; a request for on, or any
            // other value, returns InvalidFunctionCall.
            if (theState == SwitchState.off)
            {
                return Result.Ok;
            }
            else
            {
                return Result.InvalidFunctionCall;
            }
        }

        [MethodImplAttribute(MethodImplOptions.NoInlining)]
        public override Result GetPneumaticState(out SwitchState theState)
        {
            theState = SwitchState.off;
            return Result.Ok;
        }
    }
}
