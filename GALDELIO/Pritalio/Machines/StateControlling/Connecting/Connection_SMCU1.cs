/*
 * Connection behaviour for SMCU1 machines. Standby and wake-up report ErrorNotImplemented, and
 * every other connection hook overridden here succeeds at once with no device traffic.
 */
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;


namespace GALDELIO.Pritalio.Machines.StateControlling.Connecting
{
  public class Connection_SMCU1 : Connection_Common
  {
    public Connection_SMCU1(PritalioController thePritalio) : base(thePritalio) { }

    #region INIT-Handling
    public override Result DeviceStandby()
    {
      return Result.ErrorNotImplemented; 
    }
    public override Result DeviceWakeUp()
    {
      return Result.ErrorNotImplemented; 
    }
    /// <summary>
    /// No step verification is done, so step checking never fails the connection sequence.
    /// </summary>
    protected override Result checkExecutedSteps() { return Result.IsOK; }
    #endregion

    protected override Result prepareLightInConnection() { return Result.IsOK; }

    protected override Result adaptSettingsToFWVersion()
    {
      return Result.IsOK;
    }
  }
}
