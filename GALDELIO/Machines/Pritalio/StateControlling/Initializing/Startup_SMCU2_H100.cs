/*
 * Sets the start-up values for this machine type in a fixed order. It applies the shared values,
 * defaults the soft-frame Z maximum, sends five homing and motion parameters as script commands to
 * the motion controller, and then synchronizes the machine. Each step returns its error at once,
 * so later steps are skipped and commands already sent are not undone.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Communication.Interfaces;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.StateControlling.Connecting;
using GALDELIO.Machines.Pritalio.StateControlling.Messages;
using GALDELIO.Machines.Pritalio.StateControlling.Updating;
using GALDELIO.Machines.Pritalio.UI;

namespace GALDELIO.Machines.Pritalio.StateControlling.Initializing
{
  public class Startup_SMCU2_H100 : Startup_SMCU2_HX
  {
    public Startup_SMCU2_H100(PritalioController thePritalio)
      : base(thePritalio)
    {
    }

    protected override Result setStartupValues()
    {
      Result commonValuesResult = this.setCommonStartupValues();
      if (commonValuesResult != Result.NoError)
        return commonValuesResult;
      // A ZMax of zero or below counts as unset: the 2.2 default is written to the settings and
      // then pushed to the machine through SettingSynchronization.
      if (this.m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax <= 0.0)
      {
        this.m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax = 2.2;
        Result softFrameResult = SettingSynchronization.setSoftFrame(this.m_Pritalio, this.m_Pritalio.PritalioSettings);
        if (softFrameResult != Result.NoError)
          return softFrameResult;
      }
      string theScript = "_set_parameter(smcu.dmc1.mc.home_offset, 20);";
      int returnValue = this.m_Pritalio.MotionIO.PutScriptCommand(theScript);
      // A negative return value is converted to a Result and ends the method; zero or positive
      // values are treated as success.
      if (returnValue < 0)
        return returnValue.ConvertMotionIOReturnValue();
      theScript = "set_parameter(smcu.dmc1.mc.home_mode, 1);";
      returnValue = this.m_Pritalio.MotionIO.PutScriptCommand(theScript);
      if (returnValue < 0)
        return returnValue.ConvertMotionIOReturnValue();
      theScript = "set_parameter(smcu.dmc1.mc.home_velocity,[0.04;0.02]);";
      returnValue = this.m_Pritalio.MotionIO.PutScriptCommand(theScript);
      if (returnValue < 0)
        return returnValue.ConvertMotionIOReturnValue();
      theScript = "_set_parameter(smcu.dmc1.mv.velocity, 0.06);";
      returnValue = this.m_Pritalio.MotionIO.PutScriptCommand(theScript);
      if (returnValue < 0)
        return returnValue.ConvertMotionIOReturnValue();
      theScript = "_set_parameter(smcu.dmc1.mv.acceleration, 0.007);";
      returnValue = this.m_Pritalio.MotionIO.PutScriptCommand(theScript);
      if (returnValue < 0)
        return returnValue.ConvertMotionIOReturnValue();
      // Synchronization runs only after every parameter command has succeeded.
      Result syncResult = this.m_Pritalio.SynchronizeMachine();
      if (syncResult != Result.NoError)
        return syncResult;
      return Result.NoError;
    }
  }
}
