/*
 * Stands in for a machine that has no such axis, so every call works only with a height of 0.
 * Moves and limits within 1 µm of zero report Ok without doing anything, and any other value gives
 * NotSupported. Position reads and axis size measurements always yield 0. Referencing, limit
 * switches, acceleration and MoveToMax report success with no action.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes
{
   /// <summary>
   /// A machine without this axis: it stays at 0.
   /// </summary>
   public class ZAxis_None : ZAxis2DBase
   {
      public ZAxis_None(Machine2D theMachine) : base(theMachine) { }

      public override bool IsFullAxis { get { return false; } }

      public override AxisID ZAxisCode { get { return AxisID.Axis_None; } }

      public override Result MoveAbsZ(double theZ_mm)
      {
         // A target of 0.0004 mm counts as zero and succeeds, while 0.5 mm returns NotSupported.
         if (System.Math.Abs(theZ_mm) < 0.001)
         { return Result.Ok; }
         else
         { return Result.NotSupported; }
      }

      public override Result MoveRelZ(double theZ_mm)
      {
         // Only an offset within 1 µm of zero is accepted, which keeps the axis at 0.
         if (System.Math.Abs(theZ_mm) < 0.001)
         { return Result.Ok; }
         else
         { return Result.NotSupported; }
      }

      public override Result SetAxisLimitsZ(double theZmin, double theZmax)
      {
         // Both bounds must be near zero, so a range of 0 to 10 mm is NotSupported.
         if (System.Math.Abs(theZmin) < 0.001 && System.Math.Abs(theZmax) < 0.001)
         { return Result.Ok; }
         else
         { return Result.NotSupported; }
      }

      internal override bool isZPositionValid(double theZ_mm, bool theIsRelative)
      {
         // theIsRelative is ignored because the axis reads as 0, so an absolute target and a
         // relative offset reduce to the same test.
         return System.Math.Abs(theZ_mm) < 0.001;
      }

      public override Result MeasureAxisSizeZ(ref double theZ_mm)
      {
         theZ_mm = 0;
         return Result.Ok;
      }

      public override Result MoveToReference()
      {
         return Result.Ok;
      }

      public override Result ReadMachinePosition(ref double theZ_mm)
      {
         theZ_mm = 0;
         return Result.Ok;
      }

      public override Result EnableLimitSwitches(SwitchState theState)
      {
         return Result.Ok;
      }

      public override bool IsMoveableAxis { get { return false; } }

      public override bool SupportsSpeedAndAcceleration { get { return false; } }

      public override Result SetAcceleration(double theAcceleration_m_s_s)
      {
         return Result.Ok;
      }

      public override bool IsIn25DMode { get { return false; } }

      public override Result MoveToMax()
      {
         return Result.Ok;
      }
   }
}
