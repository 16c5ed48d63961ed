/*
 * Specializes 2D movement for this machine: it gates XY moves on cover state, pen state, tool
 * type, dispenser mode and the working area, and it inserts detours or Z lifts before moves that
 * could collide. createAndMoveSafePath first tries a soft-frame detour built by the dispenser or
 * the tool exchange, and falls back to makeSafetyMovementWorkingArea only when no detour was
 * driven. Laser offsets come either from a fixed setting or from a zero-stretch transformation
 * that InitLaserOffsetCalibration loads into m_LaserOffset. GetLaserOffset reads that shared
 * state, and ReverseLaserOffset inverts it through a shared routine. Decisions about correction
 * and the camera offset grid depend on whether a point lies in the working area and which
 * operations are active.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.CAAManager.Algorithms.ZeroStretch;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;

namespace GALDELIO.Pritalio.Machines.Auxiliaries
{
   /// <summary>
   /// Abstract; concrete movement classes derive from it and reach the machine through m_Pritalio
   /// rather than the base member.
   /// </summary>
   public abstract class Movement : Movement2DMachines
   {
      protected Movement(Machine.PritalioController thePritalio)
         : base(thePritalio)
      {
      }

      /// <summary>
      /// Hides the base member of the same name and re-types m_Machine with an 'as' cast, so it
      /// yields null when m_Machine is not a PritalioController.
      /// </summary>
      protected new Machine.PritalioController m_Pritalio
         {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
            {
            return m_Machine as Machine.PritalioController;
            }
         }

      #region Overrides of Movement2D

      /// <summary>
      /// Applies the surface thickness of the material to the line width. 
      /// Only angled tools reduce the line width. 
      /// </summary>
      /// <param name="theLineWidth_mm">The line width mm.</param>
      /// <param name="theType"></param>
      /// <returns>The new line width.</returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      internal override double applyCopperThicknessToLineWidth( double theLineWidth_mm, ToolShapeType theType )
      {
         // The angle stays 0 for every shape other than EN10 and EN20, so those shapes fall
         // through to the unchanged width at the end.
         double anAngle_rad = 0;

         // Zero or negative widths pass through unchanged, as does any width when no surface
         // thickness is specified below.
         if( theLineWidth_mm <= 0 )
            return theLineWidth_mm;

         if( m_Pritalio.PritalioSettings.Material.SurfaceThickness_mmSpecified == false )
            return theLineWidth_mm;

         // A threshold below -0.001 disables this exit; otherwise material at least as thick as
         // the threshold keeps the full width.
         if( m_Pritalio.PritalioSettings.Camera.MinSurfaceThicknessForUsingInnerLines_mm >= -0.001
              && m_Pritalio.PritalioSettings.Material.SurfaceThickness_mm >= m_Pritalio.PritalioSettings.Camera.MinSurfaceThicknessForUsingInnerLines_mm )
            return theLineWidth_mm;

         switch( theType )
            {
            // Pi/4 is 45 degrees; the EN20 constant below equals pi/5, which is 36 degrees.
            case ToolShapeType.EN10:
               anAngle_rad = Math.PI / 4;
               break;
            case ToolShapeType.EN20:
               anAngle_rad = 0.62831853072;
               break;
            }

         if( anAngle_rad > 0 )
            {
            // The decrease is 2·tan(angle)·thickness; for EN10 with 0.035 mm thickness that is
            // 2·1·0.035 = 0.07 mm, and for EN20 it is 2·0.7265·0.035 ≈ 0.051 mm.
            double aLineWidthDecrease = 2.0 * Math.Tan( anAngle_rad ) * m_Pritalio.PritalioSettings.Material.SurfaceThickness_mm;

            // Clamped at 0, so a thick surface turns a 0.05 mm EN10 width into 0 rather than a
            // negative value.
            return Math.Max( theLineWidth_mm - aLineWidthDecrease, 0 );
            }

         return theLineWidth_mm;
         }

      /// <summary>
      /// Gets the radius limit for center correction.
      /// </summary>
      /// <value>The radius limit for center correction.</value>
      public override double RadiusLimitForCenterCorrection_mm
         {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
            {
            // A constant for this class that no setting changes.
            return 12.5;
            }
         }

      #endregion

      #region Overrides of Machine2DControllerBase

      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override bool isCheckSafePathNeeded()
         {
         // True only when a pen exists and its current tool type is anything other than NONE.
         if(m_Pritalio.Pen != null && m_Pritalio.Pen.CurrentToolType != PritalioToolType.NONE )
            return true;

         return false;
         }

      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override Result CheckMovementAllowed( Point2D thePosition_mm )
         {
         Result aResult;
         Point2D aPosition;

         // The cover is checked first, and any cover error is returned before the pen and area
         // rules are applied.
         aResult = m_Pritalio.Cover.IsOperatonAllowed( false );

         if( aResult != Result.NoError )
            return aResult;

         // Without a pen, or with the pen not expected down, every target is allowed once the
         // cover check passes.
         if( m_Pritalio.Pen == null )
            return Result.NoError;

         if( m_Pritalio.Pen.ExpectedState != PenState.Down )
            return Result.NoError;

         // With the pen down, both drilling tool types and dispense mode refuse every XY move with
         // InvalidSetting.
         if( m_Pritalio.Pen.CurrentToolType == PritalioToolType.DRILLING )
            return Result.InvalidSetting;

         if( m_Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING )
            return Result.InvalidSetting;

         if( m_Pritalio.Dispenser.IsInDispenseMode )
            return Result.InvalidSetting;

         // The expected position is the start of the move and is compared with the target below.
         aPosition = GetExpectedPosition();

         // With no working area, bounds that are not all positive, or a start position failing the
         // positivity test, the area rule is skipped and the move is allowed.
         if( m_Pritalio == null || m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.WorkingArea_mm == null )
            return Result.NoError;

         if( !m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive() )
            return Result.NoError;

         if( !aPosition.AreAllValuesPositive( true ) )
            return Result.NoError;

         // A start outside the area refuses every target; from a start inside, only targets inside
         // are allowed, so moving from (10,10) to (-5,10) gives MovementNotAllowed.
         if( !m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside( aPosition ) )
            return Result.MovementNotAllowed;

         if( m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside( thePosition_mm.X, thePosition_mm.Y ) )
            return Result.NoError;

         return Result.MovementNotAllowed;
         }

      /// <summary>
      /// Lifts the pen and the z axis when the movement crosses the border
      /// of the working area.
      /// </summary>
      /// <param name="theX_mm">destination x</param>
      /// <param name="theY_mm">destination y</param>
      [MethodImpl(MethodImplOptions.NoInlining)]
      private Result makeSafetyMovementWorkingArea( double theX_mm, double theY_mm )
      {
         Point2D anExceptedPoint;
         Result aResult;
         Result aZResult;
         Point2D aLaserOffset;
         bool isCheckNeeded;

         // Only a full Z axis gets this safety lift; any other axis returns NoError at once.
         if( !m_Pritalio.ZAxis.IsFullAxis )
            return Result.NoError;

         // isCheckNeeded stays false when there is no tool exchange, so the method then returns
         // NoError without any further test.
         anExceptedPoint = m_Pritalio.Movement.GetExpectedPosition();
         isCheckNeeded = false;
         aResult = Result.NoError;

         if( m_Pritalio.ToolController.ToolExchange != null )
            aResult = m_Pritalio.ToolController.ToolExchange.CheckSafetyMovementWorkingArea( anExceptedPoint, new Point2D( theX_mm, theY_mm ), out isCheckNeeded );

         if( aResult != Result.NoError )
            return aResult;

         if( !isCheckNeeded )
            return aResult;

         // During TRACK the lift is done only when a milling depth adjuster with a ramp is
         // present.
         if( m_Pritalio.ActiveOperations.Contains( ActiveOperation.TRACK ) )
            {
            if( m_Pritalio.ToolController.MillingDepthAdjuster == null )
               return Result.NoError;

            if( !m_Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp )
               return Result.NoError;
            }

         if( !m_Pritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive() )
            return Result.NoError;

         // With the laser head active, both points are shifted by the one offset computed for the
         // destination, so the crossing test compares laser-spot positions.
         if( m_Pritalio.Head.ActiveHead == HeadTypes.Laser )
            {
            aResult = GetLaserOffset( new Point2D( theX_mm, theY_mm ), out aLaserOffset );

            if( aResult != Result.NoError )
               return aResult;

            anExceptedPoint.X = anExceptedPoint.X + aLaserOffset.X;
            anExceptedPoint.Y = anExceptedPoint.Y + aLaserOffset.Y;

            theX_mm += aLaserOffset.X;
            theY_mm += aLaserOffset.Y;
            }

         // no border of the working area is crossed
         if( m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside( anExceptedPoint ) == m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside( theX_mm, theY_mm ) )
            return Result.NoError;

         // A crossing in either direction, from inside to outside or the reverse, raises the pen
         // if it is expected down and then drives Z to 0 mm.
         if( m_Pritalio.Pen.ExpectedState == PenState.Down )
            m_Pritalio.Pen.SetPenState( PenState.Up );

         // Only a failure of the Z move is returned; the result of the pen change is not checked.
         aZResult = m_Pritalio.ZAxis.MoveAbsZ( 0.0 );

         if( aZResult != Result.NoError )
            return aZResult;

         return Result.NoError;
        }

       /// <summary>
      /// Creates the and move safe path.
      /// </summary>
      /// <param name="theX_mm">The x_ mm.</param>
      /// <param name="theY_mm">The y_ mm.</param>
      /// <param name="theForceChecking"></param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override Result createAndMoveSafePath( double theX_mm, double theY_mm, bool theForceChecking )
      {
           bool isSafePathMoved;
           List<Point2D> aListSoftFrame;
           bool isSoftFrameMovementNeeded;
           Result aResult;
           Point2D aPoint2D;
           Result pathError;
           Result safetyMovementResult;
           Double zPosition;
           Result returner;

           // Activate safety checking
           theForceChecking = theForceChecking || m_Pritalio.Dispenser.IsInDispenseMode;
           // Records whether the soft-frame detour was driven; if it was, the working-area
           // fallback at the end is skipped.
           isSafePathMoved = false;

           // During TAKE_POSITIVE_IMAGE no detour and no working-area lift happen at all.
           if( m_Pritalio.ActiveOperations.Contains( ActiveOperation.TAKE_POSITIVE_IMAGE ) )
              return Result.NoError;

           if( theForceChecking )
              {
              // Filled either by the dispenser or by the tool exchange, in that order of
              // precedence.
              aListSoftFrame = new List<Point2D>();

              if( m_Pritalio.Dispenser.IsInDispenseMode )
                 {
                 // Dispense mode always forces checking, so this branch runs whenever the
                 // dispenser is in dispense mode.
                 aResult = createSafePathDispenser( theX_mm, theY_mm, aListSoftFrame, out isSoftFrameMovementNeeded );

                 if( aResult != Result.NoError )
                    return aResult;
                 }
              else if( m_Pritalio != null && m_Pritalio.ToolController != null && m_Pritalio.ToolController.ToolExchange != null )
                 {
                 // Get the current position of the head
                 aPoint2D = GetExpectedPosition();

                 // A start with a negative coordinate gets no tool-exchange path and is treated as
                 // needing no detour.
                 if( aPoint2D.X >= 0 && aPoint2D.Y >= 0 )
                    {
                    // Taking care of collisions using moving in several ways
                    pathError = m_Pritalio.ToolController.ToolExchange.createSafePath( aPoint2D, new Point2D( theX_mm, theY_mm ), ref aListSoftFrame, out isSoftFrameMovementNeeded );

                    if( pathError != Result.NoError )
                       return pathError;
                    }
                 else
                    isSoftFrameMovementNeeded = false;
                 }
              else
                 isSoftFrameMovementNeeded = false;

              // The detour runs only when it is flagged as needed and the list holds at least one
              // point.
              if( isSoftFrameMovementNeeded && aListSoftFrame != null && aListSoftFrame.Count > 0 )
                 {
                 // The Z height is saved so that a positive height can be lowered to 0 for the
                 // detour and restored afterwards; for example, 3.5 mm goes to 0, the path runs,
                 // then Z returns to 3.5 mm.
                 zPosition = m_Pritalio.ZAxis.ExpectedZPosition_mm;

                 // A height of exactly 0 needs no Z move, and a negative height refuses the detour
                 // with InvalidSetting.
                 if( zPosition > 0 )
                    {
                    returner = m_Pritalio.ZAxis.MoveAbsZ( 0.0 );

                    if( returner != Result.NoError )
                       return returner;
                    }
                 else if( zPosition < 0 )
                    return Result.InvalidSetting;

                 // Move to soft frame
                 aResult = base.MovePath( aListSoftFrame );

                 // Any path failure is returned before the saved height is restored.
                 if( aResult != Result.NoError )
                    return aResult;

                 isSafePathMoved = true;

                 if( zPosition > 0 )
                    {
                    returner = m_Pritalio.ZAxis.MoveAbsZ( zPosition );

                    if( returner != Result.NoError )
                       return returner;
                    }
                 }
              }

           // A driven detour replaces the working-area lift.
           if( isSafePathMoved )
              return Result.NoError;

           // The fallback needs a movable Z axis; makeSafetyMovementWorkingArea additionally
           // requires a full axis.
           if( !m_Pritalio.ZAxis.IsMoveableAxis )
              return Result.NoError;

           safetyMovementResult = makeSafetyMovementWorkingArea(theX_mm, theY_mm);

           if( safetyMovementResult != Result.NoError )
              return safetyMovementResult;

           return Result.NoError;
         }

      [MethodImpl(MethodImplOptions.NoInlining)]
      private Result createSafePathDispenser( double theX_mm, double theY_mm, List<Point2D> aPointList, out bool isSafePathNeeded )
         {
         Point3D aCurrentPoint;
         // The current XY stage position is the start of the move; if it cannot be read, no detour
         // is flagged and the error is returned.
         Result result = m_Pritalio.Head.GetHeadPosition( HeadTypes.XYStage, CurrentPosition.Current, out aCurrentPoint );

         if( result != Result.NoError )
            {
            isSafePathNeeded = false;
            return result;
            }

         // check if dispenser allows move to
         if( m_Pritalio.Dispenser.IsValidPositionForDispenser( theX_mm, theY_mm ) == false ||
            m_Pritalio.Dispenser.IsValidPositionForDispenser( aCurrentPoint.X, aCurrentPoint.Y ) == false )
            {
            // position not valid for the dispenser
            isSafePathNeeded = false;
            // Both the target and the current position must be valid for the dispenser, otherwise
            // the move is refused with InvalidSetting.
            return Result.InvalidSetting;
            }

         // A squared distance of at most 2 means within √2 ≈ 1.41 mm of the pause position; this
         // flag tests the target point.
         bool isStartPointPausePoint = Point2D.DistanceSqr( new Point2D( m_Pritalio.PritalioSettings.Dimensions.PausePosition_mm ), new Point2D( theX_mm, theY_mm ) ) <= 2;
         bool isCurrentPositionInPausePosition = Point2D.DistanceSqr( new Point2D( m_Pritalio.PritalioSettings.Dimensions.PausePosition_mm ), new Point2D( aCurrentPoint ) ) <= 2;
         // XOR: a detour is needed only when exactly one end is at the pause position, so leaving
         // it for (50,50) or entering it sets the flag, while moving between two other points does
         // not.
         isSafePathNeeded = isStartPointPausePoint ^ isCurrentPositionInPausePosition;
         if( isSafePathNeeded )
            {
            // The middle corner uses the soft-frame X maximum with the working-area Y maximum; the
            // destination corner uses both soft-frame maxima.
            Point2D aMiddlePoint = new Point2D( m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax, m_Pritalio.PritalioSettings.WorkingArea_mm.YMax );
            Point2D aDestinationPoint = new Point2D( m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax, m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.YMax );

            // For a target inside the working area, the soft-frame corner comes first and the
            // middle corner second; otherwise the order is reversed, so entering and leaving use
            // mirrored paths.
            if( m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside( theX_mm, theY_mm ) )
               {
               aPointList.Add( aDestinationPoint );
               aPointList.Add( aMiddlePoint );
               }
            else
               {
               aPointList.Add( aMiddlePoint );
               aPointList.Add( aDestinationPoint );
               }
            }
         return Result.NoError;
         }

      /// <summary>
      /// Checks whether an XY movement is allowed with the current pen state and tool.
      /// </summary>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override bool checkXYMovementAllowed()
         {
         // Applies the same pen, drilling and dispense rules as CheckMovementAllowed, but without
         // the cover and working-area checks.
         if( m_Pritalio.Pen == null )
            return true;

         if( m_Pritalio.Pen.ExpectedState != PenState.Down )
            return true;

         if( m_Pritalio.Pen.CurrentToolType == PritalioToolType.DRILLING )
            return false;

         if( m_Pritalio.Pen.CurrentToolType == PritalioToolType.REFHOLEDRILLING )
            return false;

         return !m_Pritalio.Dispenser.IsInDispenseMode;
         }

      /// <summary>
      /// Checks whether the specified point is to be corrected.
      /// </summary>
      /// <param name="thePoint2D">The point.</param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override bool isPointToBeCorrected(Point2D thePoint2D)
         {
         // With correction inactive no point is corrected, whatever its position.
         if( !IsCorrectionActive )
            return false;

         // Points inside the working area, or every point when no area is set, are corrected.
         if( m_Pritalio.PritalioSettings.WorkingArea_mm == null || m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside( thePoint2D ) )
            return true;

         // if machine is in dispenser mode do not correct outside
         if( m_Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.DISPENSE) )
            return false;

         // if machine is in CP mode do not correct outside
         if ( m_Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.CONTACT_POINTS) )
            return false;

         // Outside the area, LASER, TAKE_POSITIVE_IMAGE and MARK operations still correct the
         // point.
         if ( m_Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.LASER) )
            return true;

         if ( m_Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TAKE_POSITIVE_IMAGE) )
            return true;

         if ( m_Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.MARK) )
            return true;

         // In every other case, the point's laser coordinate must lie inside the working area.
         if( !m_Pritalio.Head.IsHeadAvailableForMachine( HeadTypes.Laser ) )
            return false;

         Point2D aLaserPoint = m_Pritalio.Laser.GetLaserCoordinate( thePoint2D );

         if( aLaserPoint == null )
            return false;

         // Written as a negated less-than so that a NaN distance, for which every comparison is
         // false, also returns false.
         if( !( aLaserPoint.DistanceTo( Point2D.Zero ) < 9999 ) )
            return false;

         if( m_Pritalio.PritalioSettings.WorkingArea_mm == null )
            return false;

         return m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside( aLaserPoint.X, aLaserPoint.Y );
         }

      /// <summary>
      /// Checks whether the camera offset grid is to be used for the specified point.
      /// </summary>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override bool useCameraOffsetGrid(Point2D thePoint2D)
         {
         // The grid must be both loaded and enabled in the calibration settings.
         if( !IsCameraOffsetGridDefined )
            return false;

         // Use the offset grid if available and requested
         if( !m_Machine.Settings2D.Calibration.UseCameraOffsetGrid )
            return false;

         // Mirrors isPointToBeCorrected, except that outside the area only LASER or
         // TAKE_POSITIVE_IMAGE use the grid, and there is no MARK or laser-coordinate case.
         if( m_Pritalio.PritalioSettings.WorkingArea_mm == null || m_Pritalio.PritalioSettings.WorkingArea_mm.IsInside( thePoint2D ) )
            return true;

         if( m_Pritalio.ActiveOperations.Contains( GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.DISPENSE ) )
            return false;

         if( m_Pritalio.ActiveOperations.Contains( GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.CONTACT_POINTS ) )
            return false;

         if ( m_Pritalio.ActiveOperations.Contains( GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.LASER ) )
            return true;

         return m_Pritalio.ActiveOperations.Contains( GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.TAKE_POSITIVE_IMAGE );
         }
      #endregion

      #region Overrides of Movement2DMachines
      
      /// <summary>
      /// Prepares the special movement: pen up.
      /// </summary>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      protected override Result prepareSpecialMovement()
         {
         // Raises the pen if one exists; NotSupported counts as success, so a pen that cannot
         // change state does not block the special movement.
         Result aResult = m_Pritalio.Pen != null ? m_Pritalio.Pen.SetPenState( PenState.Up ) : Result.NoError;

         if( aResult == Result.NoError || aResult == Result.NotSupported )
            return Result.NoError;

         return aResult;
         }

      /// <summary>
      /// Gets the laser offset.
      /// </summary>
      /// <param name="thePosition_mm">The position from where the laser is coming.</param>
      /// <param name="anOffset_mm">The offset_mm.</param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override Result GetLaserOffset( Point2D thePosition_mm, out Point2D anOffset_mm )
         {
         double y;
         double x;
         double positionInMillimeterX;
         double positionInMillimeterY;
         bool didTransform;

         // A real machine without the laser available gets NotSupported; a virtual machine
         // continues regardless of availability.
         if( !m_Pritalio.IsVirtual && m_Machine.DefaultLaserAvailability != OptionState.Available )
            {
            anOffset_mm = new Point2D( -9999, -9999 );
            return Result.NotSupported;
            }

         // Preset to the -9999 sentinel that every failure path below leaves behind.
         anOffset_mm = new Point2D( -9999, -9999 );

         // With the grid disabled, the fixed offset from the settings is used for every position.
         if( m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid == false )
            {
            m_Pritalio.PritalioSettings.Laser.OffsetXY_mm.CopyValuesTo( ref anOffset_mm );

            return Result.NoError;
            }

         // The grid is enabled but nothing is loaded, so the result is OffsetGridNotDefined with
         // the sentinel offset.
         if ( IsLaserOffsetGridDefined == false)
            {
            return Result.OffsetGridNotDefined;
            }

         positionInMillimeterX = thePosition_mm.X;
         positionInMillimeterY = thePosition_mm.Y;

         x = thePosition_mm.X;
         y = thePosition_mm.Y;

         // The transformation writes the mapped position into x and y and reports whether it
         // succeeded.
         didTransform = m_LaserOffset.Transform(ref positionInMillimeterX, ref positionInMillimeterY, ref x, ref y);

         // The offset is the grid shift plus the fixed offset; for a position of (100,50) mapped
         // to (99.8,50.1) with a fixed offset of (20,-5), it is (0.2,-0.1)+(20,-5) = (20.2,-5.1).
         anOffset_mm = ( thePosition_mm - new Point2D( x, y ) ) + m_Pritalio.PritalioSettings.Laser.OffsetXY_mm;

         if(didTransform)
            {
            return Result.NoError;
            }

         // A failed transform replaces the computed offset with the sentinel and returns
         // ValueOutOfRange.
         anOffset_mm = new Point2D(-9999,-9999);
         return Result.ValueOutOfRange;
         }

      /// <summary>
      /// Reverse Laser Offset Function
      /// Because of a non linear measurement field it cant fully repaired with a 
      /// simple deducting of the offset. So we using the generic implementation of
      /// CP2D
      /// </summary>
      /// <param name="theLaserCoordinate_mm"></param>
      /// <param name="anOutput_mm"></param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override Result ReverseLaserOffset( Point2D theLaserCoordinate_mm, out Point2D anOutput_mm )
         {
         // Filled by ReverseOffset through the ref argument and used to derive the output.
         Point2D old_holePosition = null;

         // Wraps GetLaserOffset so the shared routine always receives a point, with the -9999
         // sentinel standing in for any error.
         Func<Point2D, Point2D> getLaserOffset_fcn = new Func<Point2D, Point2D>( (Point2D theInput) =>
            {
            Point2D anOffset_mm;
            Result aRet = GetLaserOffset( theInput, out anOffset_mm );

            if( aRet != Result.NoError )
            return new Point2D(-9999,-9999);

            return anOffset_mm;
            } );

         // The starting estimate is the laser coordinate minus the fixed offset; the offset
         // function supplies the grid-dependent correction.
         Result aResult = GALDELIO.CPro2DBase.Machines.Auxiliaries.HeadController.ReverseOffset( theLaserCoordinate_mm, theLaserCoordinate_mm - m_Pritalio.PritalioSettings.Laser.OffsetXY_mm, getLaserOffset_fcn, ref old_holePosition );

         // The output is the laser coordinate minus the position found by ReverseOffset, and the
         // routine's own result is returned unchanged.
         anOutput_mm = theLaserCoordinate_mm - old_holePosition;

         return aResult;
         }

      /// <summary>
      /// Inits the the laser offset calibration.
      /// </summary>
      /// <param name="theFileName">Name of the file.</param>
      /// <param name="isForceReload"></param>
      /// <returns></returns>
      [MethodImpl(MethodImplOptions.NoInlining)]
      public override Result InitLaserOffsetCalibration( String theFileName, bool isForceReload )
         {
         String fileName;

         // do not use the laser offset grid
         if( m_Pritalio.PritalioSettings.Laser.UseLaserOffsetGrid == false )
            theFileName = string.Empty;

         // do not specify laser offset grid
         if( string.IsNullOrEmpty( theFileName ) == true)
            {
            // An empty name, which is forced when the grid is disabled, clears the loaded grid and
            // the remembered file name and counts as success.
            m_LaserOffset = null;
            m_LastLoadedLaserOffsetFile = string.Empty;
            return Result.NoError;
            }

         // If load laser offset grid is not forced, we check for the same file name as already loaded
         if(!isForceReload && theFileName == m_LastLoadedLaserOffsetFile)
            {
            // The memo comparison uses the name as passed, before path information is added, so an
            // identical name skips the reload unless a reload is forced.
            return Result.NoError;
            }

         fileName = theFileName;
         // The existence check uses this extended name, while the memo below stores the name as
         // passed.
         m_Machine.AddPathInformation(ref fileName);

         // try to find the mesh file
         if ( File.Exists( fileName ) == false )
            {
            // A missing file clears the grid and the memo, so a later call with the same name
            // tries to load it again.
            m_LaserOffset = null;
            m_LastLoadedLaserOffsetFile = string.Empty;
            return Result.InvalidLaserFieldFile;
            }

         CAATransformationBuilder aTransformation = new CAATransformationBuilder();

         // Load the laser offset grid
         // Initializing ZeroStretchAlgorithm
         ZeroStretchAlgorithm aZeroStretch = new ZeroStretchAlgorithm();
         // Setting the data file is followed directly by the calibration check; an uncalibrated
         // result clears the state exactly like a missing file.
         aZeroStretch.FileWithData = fileName;
         if(aZeroStretch.IsCalibrated == false)
            {
            m_LaserOffset = null;
            m_LastLoadedLaserOffsetFile = string.Empty;
            return Result.InvalidLaserFieldFile;
            }

         // The builder holds this single zero-stretch transformation, and the memo and
         // m_LaserOffset are replaced only after a full successful load.
         aTransformation.AddTransformation(aZeroStretch);

         m_LastLoadedLaserOffsetFile = theFileName;

         m_LaserOffset = aTransformation;

         return Result.NoError;                   
         }

      /// <summary>
      /// Gets the true, if LaserOffsetGrid is defined.
      /// </summary>
      /// <value><c>true</c> if [is laser offset grid defined]; otherwise, <c>false</c>.</value>
      public bool IsLaserOffsetGridDefined
         {
         [MethodImpl(MethodImplOptions.NoInlining)]
         get
            {
            // True only when a builder exists and holds at least one transformation; otherwise a
            // grid-based GetLaserOffset returns OffsetGridNotDefined.
            return m_LaserOffset != null && m_LaserOffset.Transformations != null && m_LaserOffset.Transformations.Count > 0;
            }
         }

      #endregion
   }
}
