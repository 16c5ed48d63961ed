using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;

namespace GALDELIO.Pritalio.Machines.Auxiliaries
{
    /// <summary>
    /// Drilling CMU
    /// </summary>
    public class Drilling_Laser_SMCU4 : Drilling
    {
        /// <summary>
        /// Default constructor to ensure everything is set
        /// </summary>
        public Drilling_Laser_SMCU4(PritalioController thePritalio,long theDefaultMotorRotationDrill_rpm)
            : base(thePritalio, theDefaultMotorRotationDrill_rpm)
        {            
        }

        /// <summary>
        /// In laser mode no drilling at point (Drilling by name), only cutting
        /// </summary>
        /// <returns>Result.NotSupported</returns>
        public override Result DrillReferenceHole(Point2D thePoint)
        {
            // Laser mode only cuts, so point drilling of reference holes is refused.
            return Result.NotSupported;
        }

        /// <summary>
        /// Goto a specified point and drills a hole.
        /// </summary>
        /// <param name="thePosition">the position where is to drill.</param>
        public Result Drill(Point2D thePosition)
        {
            // -1 asks for the default motor rotation.
            return Drill(thePosition, -1);
        }

        /// <summary>
        /// Goto a specified point and drills a hole.
        /// </summary>
        /// <param name="thePosition">The position where is to drill.</param>
        /// <param name="theMotorRotation_rpm">The motor rotation per minute in which is to drill. Use -1 for default</param>
        public Result Drill(Point2D thePosition,int theMotorRotation_rpm)
        {
            Result aResult = Result.Ok;

            // Woraround for #3278 - For identifying cutting of kerf mode cuts.
            // Use a normal processing mode. An Enlarged or Reduced processing mode would use
            // cut start adaption which may cause problems.
            var aProcessingMode = m_Pritalio.ProcessingMode;
            // Forces Normal mode for the whole hole. The previous mode is kept in aProcessingMode
            // for the finally block.
            m_Pritalio.ProcessingMode = ProcessingMode.Normal;
            // The transaction id is reserved before any motion but only made current after the
            // laser is on, so only the down/up stroke runs under it.
            uint transactionId = m_Pritalio.Transactions.GetTransactionIdForLaterUse();
            try
            {
                // Laser head up
                aResult = m_Pritalio.Pen.SetPenState(PenState.Up);
                if (Result.Ok != aResult)
                {
                    return aResult;
                }

                // A move is skipped when both axes are within 0.001 mm. For example, a target X of
                // 10.0005 against a current 10.0 differs by 0.0005, so the head stays put.
                if ((Math.Abs(thePosition.X - m_Pritalio.Movement.CurrentPosition_mm.X) > 0.001) ||
                    (Math.Abs(thePosition.Y - m_Pritalio.Movement.CurrentPosition_mm.Y) > 0.001))
                {
                    // move beam to target position
                    aResult = m_Pritalio.Movement.MoveAbs(thePosition.X, thePosition.Y);
                    if (Result.Ok != aResult)
                    {
                        return aResult;
                    }
                }

                aResult = m_Pritalio.PritalioLaser.Connect();
                if (Result.Ok != aResult)
                {
                    return aResult;
                }

                aResult = m_Pritalio.PritalioLaser.EnableLaser(true, 1, true);
                if (Result.Ok != aResult)
                {
                    return aResult;
                }

                m_Pritalio.Transactions.CurrentTransactionId = transactionId;

                // Laser head down
                aResult = m_Pritalio.Pen.SetPenState(PenState.Down);
                if (Result.Ok != aResult)
                {
                    m_Pritalio.PritalioLaser.EnableLaser(false, 0);
                    m_Pritalio.PritalioLaser.Disconnect();
                    return aResult;
                }

                // Laser head up
                aResult = m_Pritalio.Pen.SetPenState(PenState.Up);
                if (Result.Ok != aResult)
                {
                    m_Pritalio.PritalioLaser.EnableLaser(false, 0);
                    m_Pritalio.PritalioLaser.Disconnect();
                    return aResult;
                }

                // switch the laser off - such that the machine is
                // not constantly burning
                m_Pritalio.PritalioLaser.EnableLaser(false, 0);
                m_Pritalio.PritalioLaser.Disconnect();

                // The machine is synchronized only when the caller had no processing mode active.
                // The result of that sync becomes the return value.
                if (ProcessingMode.None == aProcessingMode)
                {
                    aResult = m_Pritalio.SynchronizeMachine();
                }

                return aResult;
            }
            finally
            {
                // Runs on every exit, including the early returns, so the caller's processing mode
                // is always restored.
                m_Pritalio.ProcessingMode = aProcessingMode;
            }
        }
    }
}
