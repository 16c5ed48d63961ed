/*
 * Startup for HX60 machines. It applies only the common startup values, with no extra scripts or
 * soft-frame defaults, and references X before Y.
 */
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.SettingsManagement;

namespace GALDELIO.Pritalio.Machines.StateControlling.Initializing
{
  public class Startup_SMCU2_HX60 : Startup_SMCU2_HX
  {
    public Startup_SMCU2_HX60(PritalioController thePritalio) : base(thePritalio) { }

    protected override Result setStartupValues()
    {
      return setCommonStartupValues();
    }

    /// <summary>
    /// False selects referencing X before Y.
    /// </summary>
    protected override bool referenceYBeforeX { get { return false; } }

  }
}
