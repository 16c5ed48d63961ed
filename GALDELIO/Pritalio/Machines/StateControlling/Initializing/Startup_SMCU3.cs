/*
 * Startup for SMCU3 machines. Most hooks return IsOK or do nothing, so no startup values, safe
 * states or process stops are applied. Axes use the standard initialization, and the startup-done
 * position is the pause position.
 */
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Pritalio.Machines.StateControlling.Initializing
{
  public class Startup_SMCU3 : Startup
  {
    public Startup_SMCU3(PritalioController thePritalio) : base(thePritalio) { }

    protected override bool referenceYBeforeX { get { return false; } }

    protected override Result setStartupValues()
    {
      return Result.IsOK;
    }

    public override Result MoveToStartupDonePosition()
    {
      // Returns the Result of the movement's pause move.
      return m_Pritalio.Movement.MoveToPause();
    }

    protected override Result moveToSafePositionAfterReferenceX()
    {
      return Result.IsOK;
    }

    /// <summary>
    /// Left empty, so no safe state is entered for the clamp.
    /// </summary>
    protected override void enterSafeStateForClamp()
    {

    }

    public override Result StopProcesses()
    {
      return Result.IsOK;
    }

    internal override Result InitializizeAxes()
    {
      // Delegates to the standard axis initialization with no SMCU3-specific steps.
      return initializizeAxes_Standard();
    }


    protected override Result createSafeStateForStartup()
    {
      return Result.IsOK;
    }
  }
}
