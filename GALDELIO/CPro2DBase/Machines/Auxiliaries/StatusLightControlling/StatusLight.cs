namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling
{
  #region Using Directives

  using System.Collections.Generic;
  using GALDELIO.Core.MotionIO.Enumerations;
  using GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing;
  using GALDELIO.CPro2DBase.Machines.Controller;
  using GALDELIO.CPro2DBase.Machines.Enumerations;

  using System.Runtime.InteropServices;

  #endregion

  /// <summary>
  /// Abstract base class for machine ports used as status light.
  /// </summary>
  [ComVisible(false)]
  public abstract class StatusLight
  {
    /// <summary>
    /// Machine (to get and handle access to port).
    /// </summary>
    protected Machine2D m_Machine;

    /// <summary>
    /// Available colors.
    /// </summary>
    protected StatusLightColor m_CurrentLight;
    /// <summary>
    /// Port id to be used for represantation of green lamp.
    /// </summary>
    protected uint m_PortId_Green;

    /// <summary>
    /// Port id to be used for representation of yellow lamp.
    /// </summary>
    protected uint m_PortId_Yellow;

    /// <summary>
    /// Gets the current light that the StatusLight class takes as being present.
    /// </summary>
    /// <summary>
    /// The machine state the status light's LEDs show; a light without LEDs only keeps it.
    /// </summary>
    protected LEDStatus m_CurrentLEDStatus;

    public virtual LEDStatus CurrentLEDStatus
    {
      get { return m_CurrentLEDStatus; }
      set { m_CurrentLEDStatus = value; }
    }

    /// <summary>
    /// The machine is going through its normal start-up (set by the tool clamp while it initialises).
    /// </summary>
    public bool IsNormalStartingUp { get; set; }

    public StatusLightColor CurrentLight
    {
      get
      {
        return m_CurrentLight;
      }
      set
      {
        m_CurrentLight = value;
      }
    }

    /// <summary>
    /// Sets the status light without waiting for the machine.
    /// </summary>
    /// <param name="theLightColor">Color to be set.</param>
    /// <returns>Success or error value.</returns>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result SetLight(StatusLightColor theLightColor) // LPMP-90 : Faster synchronous handling of transactions.
    {
      return SetLight(theLightColor, true);
    }

    /// <summary>
    /// Sets the status light.
    /// </summary>
    /// <param name="theLightColor">Color to be set.</param>
    /// <param name="theForceAsynchronous">ignores to check the MachineProcessingMode (and forces not to wait for machine)</param>
    /// <returns>Success or error value.</returns>
    public abstract GALDELIO.Core.Client.IContracts.Enumerations.Result SetLight(StatusLightColor theLightColor, bool theForceAsynchronous);

    /// <summary>
    /// Updates status light with respect to current machine state. This function must be called in specific intervals to update outside state monitor.
    /// </summary>
    /// <returns>Result.Success, if operation is succesful. Result.Failed otherwise.</returns>
    public virtual GALDELIO.Core.Client.IContracts.Enumerations.Result UpdateStatusLight()
    {
      // Call periodically; a port write happens only when the derived color differs from the
      // cached one.
      if (false == m_Machine.IsConnected)
      {
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.NotConnected;
      }

      StatusLightColor color = StatusLightColor.Unknown;
      // Priority order: errors or not started give red, fast stop or starting up give yellow, else
      // green.
      if (m_Machine.HasUnclearedError || Startup2DBase.StartupState.NotStartedUp == m_Machine.Startup.IsMachineReady)
      {
        color = StatusLightColor.Red;
      }
      else if (m_Machine.Cover.IsFastStopActive || Startup2DBase.StartupState.StartingUp == m_Machine.Startup.IsMachineReady)
      {
        color = StatusLightColor.Yellow;
      }
      else
      {
        color = StatusLightColor.Green;
      }

      // The cache is only updated after a successful change, so a failed write is retried on the
      // next call.
      if (color == m_CurrentLight)
      {
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
      }

      return SetLight(color);
    }
    
    /// <summary>
    /// Switches MotionIO port values - high level operation.
    /// </summary>
    /// <param name="theStatusLightColor">Color to be set.</param>
    /// <param name="theForceAsynchronous">ignores to check the MachineProcessingMode (and forces not to wait for machine)</param>
    /// <returns>Success or error value.</returns>
    protected GALDELIO.Core.Client.IContracts.Enumerations.Result executeLightChange(StatusLightColor theStatusLightColor, bool theForceAsynchronous)
    {
      if (false == m_Machine.IsConnected)
      {
        return GALDELIO.Core.Client.IContracts.Enumerations.Result.NotConnected;
      }

      GALDELIO.Core.Client.IContracts.Enumerations.Result err = GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
      // Both ports are always written so no stale lamp stays lit; red is both off, with no port of
      // its own.
      Dictionary<uint, int> lightdata
        = new Dictionary<uint, int>();

      switch (theStatusLightColor)
      {
        case StatusLightColor.Green:
          lightdata.Add(m_PortId_Yellow, 0);
          lightdata.Add(m_PortId_Green, 1);
          break;

        case StatusLightColor.Yellow:
          lightdata.Add(m_PortId_Yellow, 1);
          lightdata.Add(m_PortId_Green, 0);
          break;

        case StatusLightColor.Red:
          lightdata.Add(m_PortId_Yellow, 0);
          lightdata.Add(m_PortId_Green, 0);
          break;

        default:
          return GALDELIO.Core.Client.IContracts.Enumerations.Result.ParameterError;
      }

      foreach (KeyValuePair<uint, int> pair in lightdata)
      {
        // Stops writing after the first failure; the light can then be half switched and the
        // cached color is kept.
        if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success == err)
        {
          err = m_Machine.SetIOPort((MotionIOConstants.DigitalPorts)pair.Key, pair.Value);
        }
      }

      if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success != err)
      {
        return err;
      }

      {
        // Waits only when not forced and the machine runs synchronously.
        if (false == theForceAsynchronous && ProcessingMode.Synchronous == m_Machine.ProcessingMode)
        {
          GALDELIO.Core.Client.IContracts.Enumerations.Result syncResult = m_Machine.SynchronizeMachine();
          if (GALDELIO.Core.Client.IContracts.Enumerations.Result.Success != syncResult)
          {
            return syncResult;
          }
        }

        m_CurrentLight = theStatusLightColor;

        return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
      }
    }

    /// <summary>
    /// Gets the color of the status light.
    /// </summary>
    /// <param name="theStatusLightColor">Color of status light (in case of success).</param>
    /// <returns>Success, if operation is succesful, Failed otherwise.</returns>
    public virtual GALDELIO.Core.Client.IContracts.Enumerations.Result GetStatusLightColor(ref StatusLightColor theStatusLightColor)
    {
      theStatusLightColor = m_CurrentLight;
      return GALDELIO.Core.Client.IContracts.Enumerations.Result.Success;
    }

    #region Construction and Destruction

    /// <summary>
    /// constructor
    /// </summary>
    /// <param name="thePritalio"></param>
    protected StatusLight(Machine2D theMachine)
    {
      m_Machine = theMachine;
      // Unknown ensures the first update always writes the ports.
      m_CurrentLight = StatusLightColor.Unknown;
      m_PortId_Green = 0;
      m_PortId_Yellow = 0;
    }

    #endregion
  }
}
