/*
 * Startup for H100 machines. It applies the common startup values and gives the soft frame a Z
 * maximum if it has none. It then sends five motion scripts in a fixed order and resynchronizes
 * the machine. The first failure ends the sequence and its Result is returned. Before that, the
 * safe startup state enables pneumatics and lowers the tool box ahead of the base class's own
 * safe-state steps.
 */
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Core.MotionIO;

namespace GALDELIO.Pritalio.Machines.StateControlling.Initializing
{
  public class Startup_SMCU2_H100 : Startup_SMCU2_HX
  {
    public Startup_SMCU2_H100(PritalioController thePritalio) : base(thePritalio) { }


    protected override Result setStartupValues()
    {
      Result myResult = setCommonStartupValues();
      string myScript;

      if (myResult != Result.IsOK)
        return myResult;

      // A Z maximum of zero or below counts as unset. It is replaced with 2.2 mm and pushed to the
      // machine before any script runs.
      if (m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax <= 0)
      {
        m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax = 2.2;
        myResult = SettingSynchronization.setSoftFrame(m_Pritalio, m_Pritalio.PritalioSettings);
        if (myResult != Result.IsOK)
          return myResult;
      }

      // Checking if the position of the Y-Axis is higher than our ZStart. If not then start script to move the Y-Axis up
      myScript = "<POINT-IN-BEZIER-SEGMENTS>";

      myResult = m_Pritalio.MotionIO.PutScriptCommand(myScript);
      if (myResult != Result.IsOK)
        return myResult;

      myScript = "<STARTUP-SCRIPT-2>";

      myResult = m_Pritalio.MotionIO.PutScriptCommand(myScript);
      // The second and third scripts fail the startup only on negative Results, so non-negative
      // non-OK results let the sequence go on. The other scripts need exactly IsOK.
      if (myResult < 0)
        return myResult;

      myScript = "<STARTUP-SCRIPT-3>";

      myResult = m_Pritalio.MotionIO.PutScriptCommand(myScript);
      if (myResult < 0)
        return myResult;

      myScript = "<STARTUP-SCRIPT-4>";

      myResult = m_Pritalio.MotionIO.PutScriptCommand(myScript);
      if (myResult != Result.IsOK)
        return myResult;

      myScript = "<STARTUP-SCRIPT-5>";

      myResult = m_Pritalio.MotionIO.PutScriptCommand(myScript);
      if (myResult != Result.IsOK)
        return myResult;

      // Resynchronizes once all scripts have been accepted.
      myResult = m_Pritalio.SynchronizeMachine();
      if (myResult != Result.IsOK)
        return myResult;

      return Result.IsOK;
    }

    protected override bool referenceYBeforeX { get { return false; } }

    protected override Result createSafeStateForStartup()
    {
      Result myResult = Result.Undefined;
      // With no controller, the pneumatic and tool box steps are skipped and only the base safe
      // state is applied.
      if (m_Pritalio != null)
      {
        myResult = m_Pritalio.ToolBox.SetPneumaticState(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Enable);
        if (myResult != Result.IsOK)
        {
          return myResult;
        }

        // Runs only after pneumatics were enabled successfully.
        myResult = m_Pritalio.ToolBox.MoveDown();
        if (myResult != Result.IsOK)
        {
          return myResult;
        }
      }
      return base.createSafeStateForStartup();
    }
  }
}
