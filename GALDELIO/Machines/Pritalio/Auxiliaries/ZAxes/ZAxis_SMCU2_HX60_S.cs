/*
 * Drives a full Z axis on Z through the shared moveable-axis logic and supports speed and
 * acceleration. Its limit switches are never switched by command: the method only reports whether
 * a requested state is accepted, and the axis size is measured without any switching around it.
 */
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

#region UC H-003
namespace GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes
{
   /// <summary>
   /// Used for SMCU axis type HX60_S.
   /// </summary>
   public class ZAxis_SMCU2_HX60_S : ZAxis_Moveable
   {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public ZAxis_SMCU2_HX60_S(PritalioController thePritalio) : base(thePritalio) { }

      /// <summary>
      /// As a full axis, moves are checked against the working-area rules after the range check,
      /// and referencing sets the pen state to up.
      /// </summary>
      public override bool IsFullAxis { 
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return true; } }

      #region ZAxis Interface-Methods

      public override GALDELIO.Machines.Pritalio.Common.Axis ZAxisCode 
      { 
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return Axis.Z; } 
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result EnableLimitSwitches(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState)
      {
         // Sends nothing to the machine; only ON is accepted, so OFF and any other state give
         // ErrorUnspecified.
         switch (theState)
         {
            case GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.ON:
               return Result.Ok;

            default:
               return Result.ErrorUnspecified;
         }
      }

      /// <summary>
      /// With this true, SetAcceleration is forwarded to MotionIO for this axis.
      /// </summary>
      public override bool SupportsSpeedAndAcceleration
      {
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return true; }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result MeasureAxisSizeZ(ref double theZ_mm)
      {
         // The range move, synchronization and limit readout run directly, and the maximum limit
         // in µm becomes the size in mm, e.g. 48000 gives 48.0.
         return executeMeasureAxisSizeZ(ref theZ_mm);
      }

      #endregion ZAxis Interface-Methods
   }
}
#endregion UC H-003
