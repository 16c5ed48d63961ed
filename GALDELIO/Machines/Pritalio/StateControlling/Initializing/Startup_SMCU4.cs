using System;
using System.Runtime.CompilerServices;

using GALDELIO.Machines.Pritalio.CommunicationLevel2;
using GALDELIO.Machines.Pritalio.Machine;

using C2 = GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Machines.Pritalio.StateControlling.Initializing
{
    /// <summary>
    /// Startup steps for the SMCU4 controller; it only adds behaviour when the machine has
    /// automatic tool exchange.
    /// </summary>
    public class Startup_SMCU4 : Startup_Common
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Startup_SMCU4(PritalioController thePritalio) : base(thePritalio)
        {
        }

        /// <summary>
        /// Runs after the X axis is referenced; without automatic tool exchange, or with firmware
        /// not newer than the given version, no move is made and OK is returned.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override C2.Result moveToSafePositionAfterReferenceX()
        {
            if (m_Pritalio.HasAutoToolExchange)
            {
                bool validated;
                C2.Result result = m_Pritalio.DeviceInfo.CheckFirmwareNewerThan("0.0.0.12", out validated);
                // The clearance move is made only when the firmware check succeeds and confirms
                // the version; a failed check is not reported and simply skips the move.
                if (result == C2.Result.OK && validated)
                {
                    // This prevents the tool holding clamp from damaging the tool storage when moving axes.
                    if (m_Pritalio.MotionIO.MoveAxisAbsolute(0, 12000) < 0 ||
                        m_Pritalio.MotionIO.WaitExecutionFinished(Int32.MaxValue) < 0)
                    {
                        // Both a failed move command and a failed wait count as a movement
                        // failure, and the wait has no practical timeout.
                        return C2.Result.MOVEMENT_FAILED;
                    }
                }
            }

            return C2.Result.OK;
        }

        /// <summary>
        /// Machines with automatic tool exchange park at the pause position; all others end at the
        /// origin.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override C2.Result MoveToStartupDonePosition()
        {
            if (m_Pritalio.HasAutoToolExchange)
                return m_Pritalio.Movement.MoveToPause();

            // Bug 17328: Move away from possible switch at 0 position
            C2.Result result = m_Pritalio.Movement.MoveAbs(0.5, 0.5);
            // The origin is not approached if the first move fails, and that result is passed on
            // to the caller.
            if (result != C2.Result.OK)
                return result;

            return m_Pritalio.Movement.MoveAbs(0.0, 0.0);
        }

        /// <summary>
        /// If creating the safe state fails, the tool state is not reloaded.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void enterSafeStateForClamp()
        {
            if (m_Pritalio.HasAutoToolExchange)
            {
                // It is necessary to check, if the tool already has been exchanged and was
                // placed into the tool storage with clamp closed. In this case it must be
                // put to safe state.
                if (m_Pritalio.ToolController.ToolExchangeState == ToolExchangeState.InMagazineWithClampClosed)
                {
                    C2.Result result = m_Pritalio.CreateSafeStateForClamp();
                    if (result != C2.Result.OK)
                        return;
                }

                // Call checkToolForSafeStateNeeded() to load the state correctly
                m_Pritalio.ToolController.checkToolForSafeStateNeeded();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override C2.Result setStartupValues()
        {
            // Nothing extra is needed for this controller, so both overrides just report success.
            return C2.Result.OK;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override C2.Result StopProcesses()
        {
            return C2.Result.OK;
        }
    }
}
