/*
 * Answers every clamp request without touching any hardware. Setting or reading the clamp state
 * returns Result.Extended, while initialisation and the safe-state request return Result.Success.
 * The operation counter and the maintenance cycle stay at zero.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
    /// <summary>
    /// this is the implementation if a machine has no Clamp(Servo) hardware
    /// </summary>
    public class ToolClampNone : ToolClamp
    {
        public ToolClampNone(PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region Protected methods
        /// <summary>
        /// do nothing but return <see cref="Result.Extended"/>
        /// </summary>
        protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
        {
            return Result.Extended;
        }

        /// <summary>
        /// Reads always give 0 and assigned values are dropped, so the counter cannot grow.
        /// </summary>
        protected override uint ClampOperationCounter
        {
            get { return 0; }
            set
            {
                // no effect
            }
        }

        /// <summary>
        /// always returns success
        /// </summary>
        public override Result InitClamp()
        {
            return Result.Success;
        }

        public override Result ReadClampStateFromMachine(out ToolClampState theState)
        {
            // The out parameter must be assigned before returning, so NotAvailable is given
            // instead of an open or closed state.
            theState = ToolClampState.NotAvailable;
            return Result.Extended;
        }
        #endregion

        /// <summary>
        /// No hardware is addressed; success is returned directly.
        /// </summary>
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result CreateSafeStateForClamp()
        {
            return Result.Success;
        }

        protected override int clampMaintenanceCycle
        {
            get { return 0; }
        }
    }
}
