using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.ZAxes
{
   /// <summary>
   /// Used for machines with no Z axis or Z1 axis at all. Methods will not do anything or return neutral values.
   /// </summary>
   public class ZAxis_None : ZAxis
   {
      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public ZAxis_None(PritalioController thePritalio) : base(thePritalio) { }

      public override bool IsFullAxis { 
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return false; } }

      #region ZAxis Interface-Methods

      public override GALDELIO.Machines.Pritalio.Common.Axis ZAxisCode 
      { 
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return Axis.NONE; } 
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result MoveAbsZ(double theZ_mm)
      {
         // A move to 0 (within 1 µm) succeeds, since a missing axis counts as being at 0.
         if (System.Math.Abs(theZ_mm) < 0.001)
         { return Result.Ok; }
         else
         { return Result.ErrorUnspecified; }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result MoveRelZ(double theZ_mm)
      {
         // A zero offset is a no-op; any real offset cannot be done.
         if (System.Math.Abs(theZ_mm) < 0.001)
         { return Result.Ok; }
         else
         { return Result.ErrorUnspecified; }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetAxisLimitsZ(double theZmin, double theZmax)
      {
         // Only the limits 0..0 match an axis that does not exist.
         if (System.Math.Abs(theZmin) < 0.001 && System.Math.Abs(theZmax) < 0.001)
         { return Result.Ok; }
         else
         { return Result.ErrorUnspecified; }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      internal override bool isZPositionValid(double theZ_mm, bool theIsRelative)
      {
         // Only a target of 0 is valid, for both absolute and relative moves.
         if (System.Math.Abs(theZ_mm) < 0.001)
         {
            return true;
         }
         else
         {
            return false;
         }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result MeasureAxisSizeZ(ref double theZ_mm)
      {
         // The missing axis measures as zero length.
         theZ_mm = 0;
         return Result.Ok;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override Result MoveToReference()
      {
         return Result.Ok;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override Result ReadMachinePosition(ref double theZ_mm)
      {
         // Reports 0 so ExpectedZPosition_mm never falls back to the cached movement position.
         theZ_mm = 0;
         return Result.Ok;
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result EnableLimitSwitches(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState)
      {
         // Succeeds for any state because there are no switches to set.
         return Result.Ok;
      }

      public override bool IsMoveableAxis { 
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return false; } }

      public override bool SupportsSpeedAndAcceleration
      {
         [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
         get { return false; }
      }

      [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
      public override GALDELIO.Core.Client.IContracts.Enumerations.Result SetAcceleration(double theAcceleration_m_s_s)
      {
         // Returns Ok although no acceleration is supported, unlike the moveable axis which
         // refuses the call.
         return Result.Ok;
      }

      #endregion ZAxis Interface-Methods
   }
}
