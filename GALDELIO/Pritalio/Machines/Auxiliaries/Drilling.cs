/*
 * Drills single holes through a shared controller: lift the pen, move to the target if needed,
 * pick a spindle speed and switch on the exhaust, then lower and raise the pen once. The
 * controller's processing mode is forced to Job for the whole sequence and always restored
 * afterwards. Any step that returns something other than Ok ends the sequence with that result.
 * Subclasses define how a reference hole is drilled.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries
{
    using System;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Utility;
    using GALDELIO.Pritalio.Machines.Machine;

    public abstract class Drilling
    {
        /// <summary>
        /// Controller that every pen, movement, spindle, vacuum and transaction call goes through.
        /// </summary>
        protected PritalioController m_Pritalio;
        /// <summary>
        /// Fallback speed, used only when no speed is passed, no tool default is set, and the
        /// expected spindle rotation is at most 10000.
        /// </summary>
        protected long m_DefaultMotorRotationDrill_rpm;

        public abstract Result DrillReferenceHole(Point2D thePoint);

        public Drilling(PritalioController thePritalio, long theDefaultMotorRotationDrill_rpm)
        {
            m_Pritalio = thePritalio;
            m_DefaultMotorRotationDrill_rpm = theDefaultMotorRotationDrill_rpm;
        }

        public Result Drill(Point2D thePosition)
        {
            // -1 means no explicit speed, so the speed is chosen from the settings or the
            // defaults.
            return Drill(thePosition, -1);
        }

        public Result Drill(Point2D thePosition, int theMotorRotation_rpm)
        {
            // Saved so it can be restored in finally, and checked at the end to decide whether to
            // synchronize.
            CPro2DBase.Machines.Enumerations.ProcessingMode processingMode =
                m_Pritalio.ProcessingMode;
            m_Pritalio.ProcessingMode = CPro2DBase.Machines.Enumerations.ProcessingMode.Job;
            // The id is fetched before any command is issued, but it is made current only just
            // before the pen-down stroke.
            var transactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();
            try
            {
                Result result = m_Pritalio.Pen.SetPenState(Core.Client.IContracts.Enumerations.State.PenState.PenUp);
                if (result != Result.Ok)
                {
                    return result;
                }
                // 0.001 tolerance per axis; for example, X 10.0005 against a current 10.0 skips
                // the move.
                if (Math.Abs(thePosition.X - m_Pritalio.Movement.CurrentPosition_mm.X) > 0.001 ||
                    Math.Abs(thePosition.Y - m_Pritalio.Movement.CurrentPosition_mm.Y) > 0.001)
                {
                    result = m_Pritalio.Movement.MoveAbs(thePosition.X, thePosition.Y);
                    if (result != Result.Ok)
                    {
                        return result;
                    }
                }

                if (theMotorRotation_rpm > 0)
                {
                    result = m_Pritalio.SpindleMotor.SetRotation(theMotorRotation_rpm);
                    m_Pritalio.VacuumCleaner.SetVacuumStatus(Core.Client.IContracts.Enumerations.State.ExhaustState
                        .ExhaustOn);
                }
                else
                {
                    // An explicit speed takes priority, then the tool default from settings, then
                    // the fallback.
                    if (m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0)
                    {
                        result = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings
                            .DefaultRotationForCurrentTool_rpm);
                    }
                    else
                    {
                        // If the expected rotation is already above 10000, the spindle is left
                        // alone and the result is still Ok from the pen-up or the move.
                        if (m_Pritalio.SpindleMotor.ExpectedMotorRotation <= 10000)
                        {
                            result = m_Pritalio.SpindleMotor.SetRotation(m_DefaultMotorRotationDrill_rpm);
                            m_Pritalio.VacuumCleaner.SetVacuumStatus(Core.Client.IContracts.Enumerations.State.ExhaustState
                                .ExhaustOn);
                        }
                    }
                }

                if (result != Result.Ok)
                {
                    return result;
                }
                m_Pritalio.Transactions.CurrentTransactionId = transactionId;
                // Pen down followed by pen up forms the drilling stroke itself.
                result = m_Pritalio.Pen.SetPenState(Core.Client.IContracts.Enumerations.State.PenState.PenDown);
                if (result != Result.Ok)
                {
                    return result;
                }
                result = m_Pritalio.Pen.SetPenState(Core.Client.IContracts.Enumerations.State.PenState.PenUp);
                if (result != Result.Ok)
                {
                    return result;
                }
                // Synchronization happens only when the caller was in Direct mode, because the
                // steps above ran in Job mode.
                if (processingMode == CPro2DBase.Machines.Enumerations.ProcessingMode.Direct)
                {
                    result = m_Pritalio.SynchronizeMachine();
                }
                return result;
            }
            finally
            {
                // Runs on early returns and on exceptions too, so the caller's mode always comes
                // back.
                m_Pritalio.ProcessingMode = processingMode;
            }
        }
    }
}
