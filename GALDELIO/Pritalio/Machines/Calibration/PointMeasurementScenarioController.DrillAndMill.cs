/*
 * Drives the machine to drill and mill test marks for a point measurement scenario. drillHole
 * either drills one mirrored hole or a ring of holes around the point. It then raises
 * m_NumberOfValuesThatWerePerfectlyCentered and passes the point to checkDrillExtraHole, which
 * reads that running count to decide whether one extra, half-grid-offset hole is due. millCircle
 * mirrors the center and may transform it, moves to the circle's right edge, lowers the pen, cuts
 * a full arc and raises the pen. On failure each method shows a message and clears doContinue so
 * the caller stops the scenario.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
  using System;

  using GALDELIO.Core.Utility;

  using GALDELIO.Core.Client.IContracts.Enumerations;
  using GALDELIO.Core.Client.IContracts.Enumerations.State;
  using GALDELIO.CPro2DBase.Machines.Enumerations;
  using GALDELIO.Pritalio.Machines.Common;
  using GALDELIO.Pritalio.Machines.UI;
  using GALDELIO.Pritalio.Machines.Properties;

  /// <summary>
  /// This controller manages the tests from PointMeasurementScenario.
  /// </summary>
  public partial class PointMeasurementScenarioController : SetUpStepController
  {
    /// <summary>
    /// Drill the holes for the point
    /// </summary>
    /// <param name="doContinue">Set to false when the scenario has to stop</param>
    /// <param name="aPoint">The point where to drill</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void drillHole(ref bool doContinue, SinglePointToMeasure aPoint)
    {
      Result result;

      // Drilling is refused when the expected spindle rotation is below 10000.
      if (Pritalio.SpindleMotor.ExpectedMotorRotation < 10000d)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, Resources.MachineCalibError, Resources.Error);
        doContinue = false;
        return;
      }

      if ((Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST) || (Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID))
      {
        // With no tool loaded, a dummy spiral drill is registered under the active tool id,
        // clamped to at least 0.
        if (Pritalio.ToolController.CurrentlyLoadedTool == null)
          Pritalio.ToolController.SetCurrentlyLoadedTool(Math.Max(Pritalio.ToolController.ActiveToolId, 0), new DummyTools(DummyTools.DummyToolTypes.SpiralDrill1_0, Pritalio));

        // In these two modes a single hole is drilled at the point after mirrorPoint applies the
        // drill mirroring flag; a failed mirror stops without a further message here.
        if (mirrorPoint(m_DoCircleTestMirrorForDrills, aPoint, out Point2D mirroredPoint) == false)
        {
          doContinue = false;
          return;
        }

        result = Pritalio.Drilling.Drill(mirroredPoint);
        if (result != Result.SUCCESS)
        {
          UIHelper.ShowServiceInfo(m_Form, m_Form, Resources.MachineMoveError, Resources.Error);

          doContinue = false;
          return;
        }
      }
      else
      {
        // Holes are spread evenly on a circle, offset by half a step. For example, 4 holes give a
        // step of π/2 and angles π/4, 3π/4, 5π/4 and 7π/4; with a diameter of 10 the first hole
        // lies about (3.54, 3.54) from the point. A count of 0 drills no ring.
        double angle = 2.0 * Math.PI / m_Configuration.NumberOfDrillPointsAroundCenter;
        int holenumber = 0;
        while (holenumber < m_Configuration.NumberOfDrillPointsAroundCenter)
        {
          Point2D targetPoint = new Point2D();
          double phi = (0.5 + holenumber) * angle;
          // With Y-axis mirroring the whole ring is turned a quarter turn.
          if (Pritalio.MirroringAxis == MirroringAxisType.YAxis)
            phi += Math.PI / 2;

          targetPoint.X = aPoint.PointToMeasure_mm.X + 0.5 * m_Configuration.CircleDiameterOfDrillPointsAroundCenter * Math.Cos(phi);
          targetPoint.Y = aPoint.PointToMeasure_mm.Y + 0.5 * m_Configuration.CircleDiameterOfDrillPointsAroundCenter * Math.Sin(phi);

          // The move to the hole passes through the point shifted by
          // PointToComeFrom_Difference_mm, so the final approach comes from that side; only the
          // second move's result is checked.
          result = Pritalio.Movement.MoveAbs(targetPoint.X + aPoint.PointToComeFrom_Difference_mm.X, targetPoint.Y + aPoint.PointToComeFrom_Difference_mm.Y);
          result = Pritalio.Movement.MoveAbs(targetPoint.X, targetPoint.Y);
          if (result != Result.SUCCESS)
          {
            UIHelper.ShowServiceInfo(m_Form, m_Form, Resources.MachineMoveError, Resources.Error);

            doContinue = false;
            return;
          }

          // A hole outside the working area ends this method without an error and leaves
          // doContinue true. It also skips the remaining holes, the counter update and the extra
          // hole, except in the position-check and camera-offset-grid modes.
          if (Pritalio.PritalioSettings.WorkingArea_mm.IsInside(targetPoint) == false)
          {
            if ((m_Configuration.Mode != ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK) && (m_Configuration.Mode != ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID))
              return;

            // In those two modes an outside hole is still drilled unless it reaches the tool
            // magazine. That is the upper half of the magazine area, or at or above the Y of
            // magazine entry [1].
            if (Pritalio.HasAutoToolExchange)
            {
              if (Pritalio.ToolController.ToolHolderMagazine.IsMagazineDefined)
              {
                if (Pritalio.ToolController.ToolHolderMagazine.Area != null
                  && targetPoint.Y >= Pritalio.ToolController.ToolHolderMagazine.Area.YMax - 0.5 * Pritalio.ToolController.ToolHolderMagazine.Area.Height)
                  return;

                if (Pritalio.ToolController.ToolHolderMagazine != null
                  && Pritalio.ToolController.ToolHolderMagazine.Count > 0
                  && targetPoint.Y >= Pritalio.ToolController.ToolHolderMagazine[1].Position.Y)
                  return;
              }
              else if (Pritalio.TypeOfToolExchange == ToolExchangeType.TOPDOWN
                && Pritalio.ToolController.ToolHolderMagazine != null
                && Pritalio.ToolController.ToolHolderMagazine.Count > 0
                && targetPoint.Y >= Pritalio.ToolController.ToolHolderMagazine[1].Position.Y)
              {
                return;
              }
            }
          }

          result = Pritalio.Drilling.Drill(targetPoint);
          if (result != Result.SUCCESS)
          {
            UIHelper.ShowServiceInfo(m_Form, m_Form, Resources.MachineMoveError, Resources.Error);

            doContinue = false;
            return;
          }

          holenumber++;
        }
      }

      // A negative count is reset before counting this point, so the first point drilled brings
      // the count to 1.
      if (m_NumberOfValuesThatWerePerfectlyCentered < 0)
        m_NumberOfValuesThatWerePerfectlyCentered = 0;

      m_NumberOfValuesThatWerePerfectlyCentered++;

      checkDrillExtraHole(ref doContinue, aPoint);
    }

    /// <summary>
    /// Check if there is an extra hole needed
    /// </summary>
    /// <param name="doContinue">Set to false when the scenario has to stop</param>
    /// <param name="aPoint"></param>
    /// <returns>false if the extra hole could not be drilled</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool checkDrillExtraHole(ref bool doContinue, SinglePointToMeasure aPoint)
    {
      // Starts as a deep copy of the given point so the approach offset carries over, and is set
      // to null when no extra hole is due at this count.
      SinglePointToMeasure point2MeasureX = null;
      Result result;

      // With extra holes switched off this reports success without drilling.
      if (m_Configuration.DrillExtraHole == false)
        return true;

      point2MeasureX = aPoint.DeepCopy();

      if (m_Configuration.GridConfiguration.UseAdjustOrigin == GridDefinition.AdjustOrigin.UpperRight)
      {
        // For an upper-right origin the extra hole follows the last grid point, at count
        // NumberOfPointsX × NumberOfPointsY (12 for a 3×4 grid). It lies half a grid step down and
        // left.
        if (m_NumberOfValuesThatWerePerfectlyCentered == m_Configuration.GridConfiguration.NumberOfPointsX * m_Configuration.GridConfiguration.NumberOfPointsY)
        {
          point2MeasureX.PointToMeasure_mm = (new Point2D(aPoint.PointToMeasure_mm.X - 0.5 * m_Configuration.GridConfiguration.DistanceBetweenPointsX_mm,
            aPoint.PointToMeasure_mm.Y - 0.5 * m_Configuration.GridConfiguration.DistanceBetweenPointsY_mm));
        }
        else
        {
          point2MeasureX = null;
        }
      }
      else if (Pritalio.MirroringAxis == MirroringAxisType.YAxis)
      {
        // With Y-axis mirroring the extra hole is due at count NumberOfPointsX − 1. It lies half a
        // step up and right.
        if (m_NumberOfValuesThatWerePerfectlyCentered == m_Configuration.GridConfiguration.NumberOfPointsX - 1)
        {
          point2MeasureX.PointToMeasure_mm = (new Point2D(aPoint.PointToMeasure_mm.X + 0.5 * m_Configuration.GridConfiguration.DistanceBetweenPointsX_mm,
            aPoint.PointToMeasure_mm.Y + 0.5 * m_Configuration.GridConfiguration.DistanceBetweenPointsY_mm));
        }
        else
        {
          point2MeasureX = null;
        }
      }
      else
      {
        // Otherwise the extra hole follows the first point. With spacings of 20 and 10 it is
        // drilled at (x + 10, y + 5).
        if (m_NumberOfValuesThatWerePerfectlyCentered == 1)
        {
          point2MeasureX.PointToMeasure_mm = (new Point2D(aPoint.PointToMeasure_mm.X + 0.5 * m_Configuration.GridConfiguration.DistanceBetweenPointsX_mm,
            aPoint.PointToMeasure_mm.Y + 0.5 * m_Configuration.GridConfiguration.DistanceBetweenPointsY_mm));
        }
        else
        {
          point2MeasureX = null;
        }
      }

      if (point2MeasureX == null)
        return true;

      // The extra hole is mirrored with the same drill flag as the ring-free drilling path before
      // it is drilled.
      if (mirrorPoint(m_DoCircleTestMirrorForDrills, point2MeasureX, out Point2D mirroredPoint) == false)
      {
        doContinue = false;
        return false;
      }

      result = Pritalio.Drilling.Drill(mirroredPoint);
      if (result != Result.SUCCESS)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, Resources.MachineMoveError, Resources.Error);
        doContinue = false;
        return false;
      }

      return true;
    }

    /// <summary>
    /// Mill a circle for the circle test
    /// </summary>
    /// <param name="doContinue">Set to false when the scenario has to stop</param>
    /// <param name="aPoint"></param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void millCircle(ref bool doContinue, SinglePointToMeasure aPoint)
    {
      Point2D targetPoint;
      Result result;

      // Milling is refused only when the spindle is slow and the pen's tool is not a milling tool
      // at the same time.
      if (Pritalio.SpindleMotor.ExpectedMotorRotation < 10000d
        && Pritalio.Pen.CurrentToolType != PritalioToolType.MILLING)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, Resources.MachineCalibError, Resources.Error);
        doContinue = false;
        return;
      }

      // The circle center is mirrored with the milling flag, which is separate from the drill
      // flag.
      if (mirrorPoint(DoCircleTestMirrorForMilling, aPoint, out Point2D center) == false)
      {
        doContinue = false;
        return;
      }

      // The cut starts on the circle's right side, one radius from the center in +X.
      targetPoint = new Point2D(center.X + 0.5 * m_Configuration.CircleDiameter_mm, center.Y);

      if (m_TransformationForAlignment != null)
      {
        double xIn = center.X;
        double xOut = center.X;
        double yIn = center.Y;
        double yOut = center.Y;

        // The center is passed as both the input and output pairs, and the aligned values are read
        // back from xOut and yOut. The start point is then rebuilt from the aligned center.
        if (m_TransformationForAlignment.Transform(ref xIn, ref yIn, ref xOut, ref yOut) == false)
        {
          UIHelper.ShowServiceInfo(Pritalio.ApplicationMainForm, Resources.TransformationCalculationError);
          doContinue = false;
          return;
        }

        center.X = xOut;
        center.Y = yOut;
        targetPoint = new Point2D(center.X + 0.5 * m_Configuration.CircleDiameter_mm, center.Y);
      }

      // A start point or center outside the working area skips this circle silently and leaves
      // doContinue true.
      if (Pritalio.PritalioSettings.WorkingArea_mm.IsInside(targetPoint) == false)
        return;

      if (Pritalio.PritalioSettings.WorkingArea_mm.IsInside(center) == false)
        return;

      SinglePointToMeasure startPosition = new SinglePointToMeasure();
      startPosition.PointToMeasure_mm = (targetPoint);
      // The start position keeps the measured point's approach offset, so moveToMeasurePoint
      // approaches the edge the same way as the drilled holes.
      startPosition.PointToComeFrom_Difference_mm = aPoint.PointToComeFrom_Difference_mm;

      result = moveToMeasurePoint(startPosition);
      if (result != Result.SUCCESS)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, Resources.MachineMoveError);
        doContinue = false;
        return;
      }

      // The pen must be down before the arc; otherwise the move would only travel.
      result = Pritalio.Pen.SetPenState(PenState.Down);
      if (result != Result.SUCCESS)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, Resources.MachineCalibError);
        doContinue = false;
        return;
      }

      // In circle-test mode with the MaxiHead92Laser head, the arc center is given relative to the
      // grid's LowerLeftPoint instead of in absolute coordinates.
      if ((m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST) && (Pritalio.Head.ActiveHead == HeadTypes.MaxiHead92Laser))
      {
        result = Pritalio.Movement.MoveArcAbsolute(center.X - m_Configuration.GridConfiguration.LowerLeftPoint.X,
          center.Y - m_Configuration.GridConfiguration.LowerLeftPoint.Y,
          -2.0 * Math.PI);
      }
      else
      {
        // An angle of −2π cuts one full turn and ends back at the start point.
        result = Pritalio.Movement.MoveArcAbsolute(center.X, center.Y, -2.0 * Math.PI);
      }

      if (result != Result.SUCCESS)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, Resources.MachineMoveError);
        doContinue = false;
        return;
      }

      // The pen is raised after the arc. A failure here clears doContinue, and the method ends
      // either way.
      result = Pritalio.Pen.SetPenState(PenState.Up);
      if (result != Result.SUCCESS)
      {
        UIHelper.ShowServiceInfo(m_Form, m_Form, Resources.MachineCalibError);
        doContinue = false;
      }
    }
  }
}
