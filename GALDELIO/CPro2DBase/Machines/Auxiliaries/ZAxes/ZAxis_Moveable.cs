using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes
{
   /// <summary>
   /// Shared logic for axes that really move through MotionIO; subclasses supply the axis code,
   /// full-axis flag, limit switch handling and the working-area rules of their machine.
   /// </summary>
   public abstract class ZAxis_Moveable : ZAxis2DBase
   {
      protected ZAxis_Moveable(Machine2D theMachine) : base(theMachine) { }

      protected ZAxis_Moveable(Machine2D theMachine, AxisID theAxisID) : base(theMachine, theAxisID) { }

      #region ZAxis Interface-Methods

      public override Result MoveAbsZ(double theZ_mm)
      {
         // Values within 1 µm below zero snap to 0 so a move to the surface is not rejected by the
         // soft frame check.
         if (theZ_mm < 0 && theZ_mm > -0.001) { theZ_mm = 0; }

         if (null == m_Machine.MotionIO) { return Result.MachineNotConnected; }

         Result permission = isZMovementAllowed(theZ_mm, false);
         if (Result.Ok != permission)
         { return permission; }
         permission = m_Machine.Cover.IsOperatonAllowed(false);
         if (Result.Ok != permission) { return permission; }

         permission = checkPenState(theZ_mm);
         if (Result.Ok != permission) { return permission; }

         m_Machine.BaseTransactionController.SetTransactionIdInMotionIO();

         // MotionIO takes micrometres: 2.5 mm is sent as 2500.
         Result aMoveResult = Result.MoveError;
         ThreadSafeAccess.InvokeIfRequired(m_Machine.MotionIO, () => aMoveResult = m_Machine.MotionIO.MoveAxisAbsolute(ZAxisCode, theZ_mm * 1000));
         if (aMoveResult != Result.Ok)
         {
            return Result.MoveError;
         }

         if (ProcessingMode.Synchronous == m_Machine.ProcessingMode)
         {
            Result aWaitResult = Result.MoveError;
            ThreadSafeAccess.InvokeIfRequired(m_Machine.MotionIO, () => aWaitResult = m_Machine.SynchronizeMachine());
            if (aWaitResult != Result.Ok)
            {
               return aWaitResult;
            }
         }
         return Result.Ok;
      }

      public override Result MoveRelZ(double theZ_mm)
      {
         // Offsets under 0.5 µm skip the permission check but are still sent to MotionIO.
         if (System.Math.Abs(theZ_mm) >= 0.0005)
         {
            Result permission = isZMovementAllowed(theZ_mm, true);
            if (Result.Ok != permission) { return permission; }
         }

         Result aResult = m_Machine.Cover.IsOperatonAllowed(false);
         if (Result.Ok != aResult) { return aResult; }

         m_Machine.BaseTransactionController.SetTransactionIdInMotionIO();
         if (m_Machine.MotionIO.MoveAxisRelative(ZAxisCode, theZ_mm * 1000) != Result.Ok)
         {
            return Result.MoveError;
         }

         if (ProcessingMode.Synchronous == m_Machine.ProcessingMode)
         {
            return m_Machine.SynchronizeMachine();
         }
         return Result.Ok;
      }

      public override Result SetAxisLimitsZ(double theZmin, double theZmax)
      {
         // Limits are passed unscaled, unlike moves which are multiplied by 1000.
         Result aResult = m_Machine.MotionIO.SetAxisLimits(ZAxisCode, theZmin, theZmax);
         if (aResult != Result.Ok) { return aResult; }
         return m_Machine.SynchronizeMachine();
      }

      /// <summary>
      /// The target (absolute, or relative to the current position) lies within the soft frame's Z range;
      /// axes that use the second Z axis' maximum take that as their upper bound.
      /// </summary>
      internal override bool isZPositionValid(double theZ_mm, bool theIsRelative)
      {
         double wantedPosition = theZ_mm;
         if (theIsRelative)
         {
            double oldPosition = 0;
            if (Result.Ok != ReadMachinePosition(ref oldPosition)) { return false; }
            wantedPosition = oldPosition + theZ_mm;
         }

         Rect3D aSoftFrame = m_Machine.Settings2D == null ? null : m_Machine.Settings2D.Dimensions.SoftFrame_mm;
         // Without a soft frame only negative heights are refused.
         if (aSoftFrame == null)
         {
            return wantedPosition >= 0;
         }
         double aMax = getUseMaxZ2AsMaxValue() ? m_Machine.Settings2D.Dimensions.MaxZ2_mm : aSoftFrame.ZMax;
         return wantedPosition <= aMax && wantedPosition >= aSoftFrame.ZMin;
      }

      public override Result MoveToReference()
      {
         Result aResult = m_Machine.Cover.IsOperatonAllowed(false);
         if (Result.Ok != aResult) { return aResult; }

         aResult = m_Machine.MotionIO.MoveAxisToReference(ZAxisCode);
         if (aResult != Result.Ok) { return aResult; }

         if (ProcessingMode.Synchronous == m_Machine.ProcessingMode)
         {
            aResult = m_Machine.SynchronizeMachine();
            if (aResult != Result.Ok) { return aResult; }
         }

         // After referencing, a full axis stands at its top with the pen up.
         if (IsFullAxis)
         { setPenStateToUp(); }
         return Result.Ok;
      }

      public override Result ReadMachinePosition(ref double theZ_mm)
      {
         if (null == m_Machine.MotionIO) { return Result.MachineNotConnected; }

         // MotionIO returns µm: 12500 µm becomes 12.5 mm.
         Result aResult = m_Machine.MotionIO.GetAxisPosition(ZAxisCode, ref theZ_mm);
         if (aResult != Result.Ok) { return aResult; }
         theZ_mm = theZ_mm / 1000.0;
         return Result.Ok;
      }

      public override bool IsMoveableAxis { get { return true; } }

      public override Result SetAcceleration(double theAcceleration_m_s_s)
      {
         // Axes without speed and acceleration support reject the call without touching MotionIO.
         if (!SupportsSpeedAndAcceleration)
         {
            return Result.NotSupported;
         }
         return m_Machine.MotionIO.SetAxisAcceleration(ZAxisCode, theAcceleration_m_s_s);
      }

      #endregion ZAxis Interface-Methods

      #region Properties and Methods which are used by the derived classes

      /// <summary>
      /// The axis' upper bound is the second Z axis' maximum rather than the soft frame's.
      /// </summary>
      protected virtual bool getUseMaxZ2AsMaxValue()
      {
         return false;
      }

      /// <summary>
      /// Sets the pen state after the axis has gone up to its reference.
      /// </summary>
      protected virtual void setPenStateToUp()
      {
      }

      /// <summary>
      /// Checks, if the pen state allows going to theZ_mm.
      /// </summary>
      protected virtual Result checkPenState(double theZ_mm)
      {
         return Result.NoError;
      }

      /// <summary>
      /// Checks if the specified position or a relative movement to it is allowed: out of the Z range it is not;
      /// a full axis then follows the rules inside or outside the working area.
      /// </summary>
      protected virtual Result isZMovementAllowed(double theZ_mm, bool theIsRelative)
      {
         if (!isZPositionValid(theZ_mm, theIsRelative))
         { return Result.OutOfZArea; }

         if (!IsFullAxis)
         { return Result.Ok; }

         double aTarget_mm = theIsRelative ? ExpectedZPosition_mm + theZ_mm : theZ_mm;
         Point2D anExpectedPosition = m_Machine.Movement.GetExpectedPosition();
         // An unknown XY position is handled as outside the working area, the stricter case.
         if (anExpectedPosition != null && m_Machine.Settings2D.WorkingArea_mm.IsInside(anExpectedPosition))
         {
            return isMovementAllowedInsideWorkingArea(aTarget_mm);
         }
         return isZMovementAllowedOutsideWorkingArea(aTarget_mm);
      }

      protected abstract Result isMovementAllowedInsideWorkingArea(double thePositionToMoveTo_mm);

      protected abstract Result isZMovementAllowedOutsideWorkingArea(double thePositionToMoveTo_mm);

      protected Result executeMeasureAxisSizeZ(ref double theZ_mm)
      {
         double aMin = .0;
         double aMax = .0;
         double aVelocity = .0;
         double aResolution = .0;

         // Starts a motion range measurement, then waits for it to end before reading the limits.
         Result aResult = m_Machine.MotionIO.MoveMeasureAxisMotionRange(ZAxisCode, MotionIOConstants.MeasureTypes.RANGE);
         if (aResult != Result.Ok) { return aResult; }

         aResult = m_Machine.SynchronizeMachine();
         if (aResult != Result.Ok) { return aResult; }

         aResult = m_Machine.MotionIO.GetAxisLimits(ZAxisCode, ref aMin, ref aMax, ref aVelocity, ref aResolution);
         // The maximum limit in µm is the axis size: 48000 becomes 48.0 mm.
         theZ_mm = aMax / 1000.0;
         return aResult;
      }

      #endregion Properties and Methods which are used by the derived classes
   }
}
