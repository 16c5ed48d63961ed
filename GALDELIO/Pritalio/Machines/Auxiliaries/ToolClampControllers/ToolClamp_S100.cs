/*
 * Drives one machine variant's tool clamp through a single digital output port, with the base
 * ToolClamp calling these overrides. Setting the clamp delegates to the base port helper. Opening
 * it on a top-down tool exchange machine also clears the tool controller's active tool id. The
 * clamp cycle count lives in the controller's lifetime settings.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
  public class ToolClamp_S100 : ToolClamp
  {
      public ToolClamp_S100(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
          : base(thePritalio)
      {
      }

    public const MotionIOConstants.DigitalPorts IO_PORT_FOR_CLAMP = MotionIOConstants.DigitalPorts.DigitalPort_P1;
    protected const int m_SettlingTime_ms = 0;

    protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
    {
      Result success = Result.ERROR_FAILED;

      success = setClampStateByIoPort(IO_PORT_FOR_CLAMP, theOpen, m_SettlingTime_ms);

      // The active tool id is reset to 0 only when opening, with a tool controller present and
      // top-down exchange; the port result is returned unchanged either way.
      if (m_Pritalio.ToolController != null && theOpen)
      {
        if (m_Pritalio.TypeOfToolExchange == ToolExchangeType.TOPDOWN)
        {
          m_Pritalio.ToolController.ActiveToolId = 0;
        }
      }

      return success;
    }

    protected override uint ClampOperationCounter
    {
      get
      {
        return m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles;
      }
      set
      {
        m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles = value;
      }
    }
    
    /// <summary>
    /// Does not query the machine: the state is always Unknown, returned with an error result.
    /// </summary>
    public override Result ReadClampStateFromMachine(out ToolClampState theState)
    {
      theState = ToolClampState.Unknown;
      return Result.ERROR_ERROR_REASON_OBSOLETE;
    }

    internal override Result CreateSafeStateForClamp()
    {
      Result success = Result.ERROR_NONE;

      return success;
    }

    protected override int clampMaintenanceCycle
    {
      get
      {
        return 0;
      }
    }
  }
}
