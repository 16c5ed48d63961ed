/*
 * Drives a partial Z axis on Z1 through the shared moveable-axis logic of ZAxis_Moveable and adds
 * limit switch control by a script command to MotionIO. Measuring the axis size needs the limit
 * switches on, so the measurement is bracketed by switching them on and then off again.
 */
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes
{
   /// <summary>
   /// Used for SMCU axis type H100.
   /// </summary>
   public class ZAxis_SMCU2_H100 : ZAxis_Moveable
   {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public ZAxis_SMCU2_H100(PritalioController thePritalio) : base(thePritalio) { }

      /// <summary>
      /// Not a full axis, so a move only has to pass the Z range check and skips the working-area
      /// rules, and referencing leaves the pen state untouched.
      /// </summary>
      public override bool IsFullAxis { 
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return false; } }

      #region ZAxis Interface-Methods

      public override GALDELIO.Machines.Pritalio.Common.Axis ZAxisCode 
      { 
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return Axis.Z1; } 
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result EnableLimitSwitches(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState)
      {
         int anSMCUSwitchState = 0;
         // ON sends 3; OFF and any other state send 0.
         switch (theState)
         {
            case GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.ON:
               anSMCUSwitchState = 3;
               break;

            default:
            case GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.OFF:
               anSMCUSwitchState = 0;
               break;
         }
         // A negative return from the script command is reported as a busy warning, not as a move
         // error.
         int retVal = m_Pritalio.MotionIO.PutScriptCommand(string.Format("set_parameter(smcu.dmc1.mc.limit_switch_enable[0],[{0}]);", anSMCUSwitchState));
         if (retVal < 0)
         { return Result.MachineBusyWarning; }

         return Result.Ok;
      }

      /// <summary>
      /// With this false, SetAcceleration returns NotSupported without reaching MotionIO.
      /// </summary>
      public override bool SupportsSpeedAndAcceleration
      {
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return false; }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result MeasureAxisSizeZ(ref double theZ_mm)
      {
         // If switching on fails, nothing moves and theZ_mm keeps its value.
         Result aResult = EnableLimitSwitches(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.ON);
         if (Result.Ok != aResult) { return aResult; }

         Result result = this.executeMeasureAxisSizeZ(ref theZ_mm);

         // Runs even when the measurement failed; its own result is ignored, so the caller sees
         // the measurement's result.
         EnableLimitSwitches(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.OFF);
         return result;
      }

      #endregion ZAxis Interface-Methods
   }
}
