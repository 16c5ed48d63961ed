using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System.Diagnostics.CodeAnalysis;




using GALDELIO.CPro2DBase.Machines.Auxiliaries.TransactionHandling;

using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Core.MotionIO;

using GALDELIO.Core.MotionIO.Enumerations;

using GALDELIO.Pritalio.Machines.Machine;



namespace GALDELIO.Pritalio.Machines.Auxiliaries.PenController
{
  /// <summary>
  /// Pen_SMCU4_PW104
  /// Auxiliaries.PenController
  /// </summary>
  public class Pen_SMCU4_PW104: Pen_SMCU4
  {
    /// <summary>
    /// Initializes a new instance of the <see cref="Pen_SMCU4_PW104"/> class.
    /// </summary>
    /// <param name="thePritalio">The pritalio.</param>
    public Pen_SMCU4_PW104(PritalioController thePritalio) : base(thePritalio)
    {
    }

    /// <summary>
    /// Executes the pen down.
    /// </summary>
    /// <param name="thePenUpHeight_mm">The pen up height_mm.</param>
    /// <param name="thePenDownHeight_mm">The pen down height_mm.</param>
    /// <param name="theTransaction">The transaction.</param>
    /// <returns>Result</returns>
    protected override GALDELIO.Core.Client.IContracts.Enumerations.Result ExecutePenDown(double thePenUpHeight_mm, double thePenDownHeight_mm, TransactionData theTransaction)
    {
      // Keep the Z axis at its current position while the pen moves
      if (m_Pritalio.MotionIO.SetAxisLimits(m_Pritalio.ZAxis.ZAxisCode, m_Pritalio.ZAxis.ExpectedZPosition_mm * 1000,
                          m_Pritalio.ZAxis.ExpectedZPosition_mm * 1000) != Result.Success)
      {
        return Result.ERR_PEN_DOWN;
      }

      MotionIOConstants.PenState myPenState = MotionIOConstants.PenState.Unknown;
      Result myLastResult = m_Pritalio.MotionIO.GetPenState(ref myPenState);

      // Synchronize the expected state with the state reported by the pen controller
      if (myLastResult == Result.Success)
      {
        if (myPenState == MotionIOConstants.PenState.Up)
        {
          ExpectedState = State.PenState.Up;
        }
        else if (myPenState == MotionIOConstants.PenState.Down)
        {
          ExpectedState = State.PenState.Down;
        }
      }

      // The forced pen-up runs only when the readback failed and the cached state still says Up; a
      // successful readback has already set the state from the controller.
      if ((ExpectedState == State.PenState.Up) && (myLastResult != Result.Success))
      {
        m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
        m_Pritalio.Transactions.SetTransactionIdInMotionIO();

        if (m_Pritalio.MotionIO.SetPenState(MotionIOConstants.PenState.Up) == Result.Success)
        {
          ExpectedState = State.PenState.Up;
        }
      }

      synchronizeWorkingMode();

      // The transaction is set again here because the forced pen-up above may have run, and every
      // pen command should carry the current job id.
      m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
      m_Pritalio.Transactions.SetTransactionIdInMotionIO();

      // On failure the Z heights are resynchronised so the next move does not start from a stale
      // expected Z position.
      if (m_Pritalio.MotionIO.SetPenState(MotionIOConstants.PenState.Down) != Result.Success)
      {
        this.SynchronizeZValuesSoftFrame(m_Pritalio, m_Pritalio.PritalioSettings, true);
        return Result.ERR_PEN_DOWN;
      }

      ExpectedState = State.PenState.Down;

      return Result.Success;
    }

    /// <summary>
    /// Executes the pen down.
    /// </summary>
    /// <param name="theTransaction">The transaction.</param>
    /// <returns></returns>
    protected override GALDELIO.Core.Client.IContracts.Enumerations.Result ExecutePenDown(TransactionData theTransaction)
    {
      // Both heights are passed as zero; the override above never reads them and clamps Z at the
      // expected position instead.
      return ExecutePenDown(0.0, 0.0, theTransaction);
    }

    /// <summary>
    /// Gets the height z coordinates of pen in down state
    /// </summary>
    /// <param name="theHeight_mm">the height_mm in millimeters.</param>
    /// <returns></returns>
    internal override GALDELIO.Core.Client.IContracts.Enumerations.Result GetCurrentPenDownHeight(out double theHeight_mm)
    {
      // The pen-down height is taken as the expected Z position, in millimetres, because the
      // limits are clamped there before lowering.
      theHeight_mm = m_Pritalio.ZAxis.ExpectedZPosition_mm;
      return Result.Success;
    }

    /// <summary>
    /// Executes the pen up.
    /// </summary>
    /// <param name="theTransaction">The transaction.</param>
    /// <returns></returns>
    protected override GALDELIO.Core.Client.IContracts.Enumerations.Result ExecutePenUp(TransactionData theTransaction)
    {
      // The pen is not driven when it is already expected to be up, so no command or Z
      // resynchronisation happens in that case.
      if (ExpectedState == State.PenState.Up)
      {
        return Result.Success;
      }

      m_Pritalio.Transactions.CurrentTransactionData = theTransaction;
      m_Pritalio.Transactions.SetTransactionIdInMotionIO();

      Result myResult = m_Pritalio.MotionIO.SetPenState(MotionIOConstants.PenState.Up);
      if (myResult != Result.Success)
      {
        return myResult;
      }

      // The expected state is set before resynchronising Z, so it stays Up even if the
      // resynchronisation returns an error.
      ExpectedState = State.PenState.Up;

      myResult = this.SynchronizeZValuesSoftFrame(m_Pritalio, m_Pritalio.PritalioSettings, true);
      return myResult;
    }
  }
}
