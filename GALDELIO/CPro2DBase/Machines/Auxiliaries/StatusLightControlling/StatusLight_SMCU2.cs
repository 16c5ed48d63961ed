namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling
{
  #region Using Directives

  using GALDELIO.CPro2DBase.Machines.Controller;
  using GALDELIO.CPro2DBase.Machines.Enumerations;

  #endregion
  
  /// <summary>
  /// StatusLight using the SMCU2 port layout.
  /// </summary>
  public class StatusLight_SMCU2 : StatusLight
  {
    #region Construction and Destruction

    /// <summary>
    /// Construction by port id. (I don't know why, that's this port order, it's simply the way it is.)
    /// </summary>
    /// <param name="theMachine"></param>
    public StatusLight_SMCU2(Machine2D theMachine)
      : base(theMachine)
    {
      // REMARK: When testing on machine, it may first seem, that the Port Numbering is wrongly designed,
      // but NO, it's the only correct way like that!
      m_PortId_Yellow = 6;
      m_PortId_Green = 5;
    }

    #endregion

    /// <summary>
    /// Sets the status light by switching the port values.
    /// </summary>
    /// <param name="theStatusLightColor">Color to be set.</param>
    /// <param name="theForceAsynchronous">ignores to check the MachineProcessingMode (and forces not to wait for machine)</param>
    /// <returns>Success or error value.</returns>
    public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetLight(StatusLightColor theStatusLightColor, bool theForceAsynchronous)
    {
      return executeLightChange(theStatusLightColor, theForceAsynchronous);
    }
  }
}
