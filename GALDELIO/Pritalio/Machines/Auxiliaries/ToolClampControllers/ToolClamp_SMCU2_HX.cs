/*
 * Drives a tool clamp through one digital output port, waiting a fixed settling time after each
 * switch, and keeps its clamp cycle count in the machine's lifetime settings. Opening the clamp
 * during a top-down tool exchange also sets the tool controller's active tool id to 0. The clamp
 * state cannot be read back from the machine, and creating a safe state only reports success.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Client.IContracts;

using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;


namespace GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers
{
   public class ToolClamp_SMCU2_HX : ToolClamp
   {
       public ToolClamp_SMCU2_HX(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
           : base(thePritalio)
       {
       }

      #region Methodes
      protected override Result executeSetClampState(bool theOpen, bool theForceAsynchronous)
      {
         // Switches the port, then waits m_SettlingTime_ms (1000 ms) before the port call's result
         // comes back.
         Result aResult = setClampStateByIoPort(MotionIOConstants.DigitalPorts.General_Purpose_IO_Port_1, theOpen, m_SettlingTime_ms);

         // The tool id changes only when a tool controller exists, the clamp is opening and the
         // exchange type is TOPDOWN; the port result is returned either way.
         if (m_Pritalio.ToolController != null
            && theOpen
            && m_Pritalio.TypeOfToolExchange == ToolExchangeType.TOPDOWN)
         {
            m_Pritalio.ToolController.ActiveToolId = 0;
         }

         return aResult;
      }

      #endregion

      #region private variables
      protected const int m_SettlingTime_ms = 1000;
      public const MotionIOConstants.DigitalPorts IO_PORT_FOR_CLAMP = MotionIOConstants.DigitalPorts.General_Purpose_IO_Port_1;
      #endregion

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

      public override Result ReadClampStateFromMachine(out ToolClampState theState)
      {
         theState = ToolClampState.Unknown;
         return Result.FAILED;
      }

      internal override Result CreateSafeStateForClamp()
      {
         return Result.SUCCESSFUL;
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
