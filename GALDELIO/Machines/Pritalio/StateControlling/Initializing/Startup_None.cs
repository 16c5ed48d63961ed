/*
 * Startup state that does no machine work: the start check passes at once, startup and axis
 * initialization report Unknown, and the safe state and stopping report OK without any action.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.StateControlling.Initializing
{
    /// <summary>
    /// This stateObject is used if no machine is specified or the specified machine run's on SMCU-level.
    /// </summary>
    public class Startup_None : Startup
    {
        #region [...] Construction / Destruction [...]

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Startup_None(PritalioController thePritalio) : base(thePritalio) { }

        #endregion

        #region [...] Methods [...]

        /// <summary>
        /// Returns true without any check, so callers see the start condition as met.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override bool isStartProcesses()
        {
            // no startup needed
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override Result executeStartUp()
        {
            // Returns Unknown rather than OK, so callers testing for OK see the startup as not
            // performed.
            return Result.Unknown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override Result InitializizeAxes() 
        {
            // Axis initialization also reports Unknown, as no axes are driven in this state.
            return Result.Unknown;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result EnterSafeStateForSwitchingOff()
        {
            // Switching off and stopping need no action here and report OK.
            return Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override Result StopProcesses()
        {
            return Result.OK;
        }

        #endregion
    }
}
