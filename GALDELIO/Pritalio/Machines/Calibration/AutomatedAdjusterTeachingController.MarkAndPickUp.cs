/*
 * Runs the steps of one milling depth teaching point against the shared Pritalio machine and the
 * m_Parameters settings. markAndMeasure cuts a mark, then moves the camera there, focuses it and
 * measures the mark. pickUpTool exchanges the tool unless it can reuse it, then loads the matching
 * dummy tool parameters. askForResult shows the tester a decision form and waits for an answer.
 * extrapolateFromPrevResults estimates the next X from the (X, measured width) pairs in
 * m_PreviousResults, and updateNextPosition moves the next line position forward.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
  {
  /// <summary>
  /// Controller with method operations for the Automated Milling Depth Adjuster Teaching.
  /// </summary>
  public partial class AutomatedAdjusterTeachingController
    : SetUpStepController
    {
    #region private methods

    /// <summary>
    /// The Mark and measure method.
    /// </summary>
    /// <param name="thePoint2D">Contains the marking.</param>
    /// <param name="theAutoFocusHeight">Only required by the measuring.</param>
    /// <param name="isLineFound">Line found or not.</param>
    /// <param name="theCurrentWidth">The Current marking width.</param>
    /// <returns>Mark and measure result.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result markAndMeasure(
      Point2D thePoint2D,
      double theAutoFocusHeight,
      out bool isLineFound,
      out double theCurrentWidth)
      {
      // The out values are set first, so any early return leaves the caller with "no line" and a
      // width of -1.
      isLineFound = false;
      theCurrentWidth = -1;

      #region Mark

      // If the mark fails, the method returns before the spindle or processing mode is changed, so
      // there is nothing to restore.
      var result = Pritalio.Drilling.Drill(thePoint2D);

      #endregion

      if (result != Result.Ok)
        {
        return result;
        }

      // The spindle is stopped and processing is turned off before any travel. The previous mode
      // is saved so the finally block can restore it on every later exit, including early returns
      // and exceptions.
      Pritalio.SpindleMotor.SwitchOff(true, true);
      var previousProcessingMode = Pritalio.ProcessingMode;
      Pritalio.ProcessingMode = ProcessingMode.Off;

      try
        {
        // The Z axis goes to 0 before the camera moves over the mark.
        result = Pritalio.ZAxis.MoveAbsZ(0);
        if (result != Result.Ok)
          {
          return result;
          }

        result = Pritalio.Camera.MoveCameraToPosition(thePoint2D);
        if (result != Result.Ok)
          {
          return result;
          }

        #region Focus

        // A negative height means no height is known, so a full autofocus runs. Otherwise the
        // search runs around the given height.
        result = theAutoFocusHeight < 0
          ? Pritalio.Camera.FocusController.AutoFocus()
          : Pritalio.Camera.FocusController.AutoFocusAround(theAutoFocusHeight);
        if (result != Result.Ok)
          {
          return result;
          }

        #endregion

        #region Scan For Result

        // measureMarking fills both out values, and its result becomes the method's return value.
        result = measureMarking(out isLineFound, out theCurrentWidth);

        #endregion
        }
      finally
        {
        Pritalio.ProcessingMode = previousProcessingMode;
        }

      return result;
      }

    /// <summary>
    /// The Pick up tool method.
    /// </summary>
    /// <param name="theHolder">The Holder Number.</param>
    /// <param name="theToolAngle">The required Tool angle.</param>
    /// <param name="aNextDistance_mm">The distance to the next point.</param>
    /// <returns>Tool result.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result pickUpTool(int theHolder, ToolShapeType theToolAngle, double aNextDistance_mm)
      {
      var result = Result.Ok;

      #region PickupTool

      // When dummy tool usage is on, no tool is removed or exchanged. result stays Ok, and only
      // the dummy parameters are loaded below.
      if (!m_Parameters.DummyToolUsage)
        {
        // The current tool is kept when the holder matches the active tool and the next distance
        // is not greater than the last used one. This return also skips loadDummyToolParameters.
        // Example: active tool 3, holder 3, last distance 20; a next distance of 15 keeps the
        // tool, and 25 forces a remove and exchange.
        if (theHolder == Pritalio.ToolController.ActiveToolId
          && !(aNextDistance_mm > Pritalio.ToolController.LastUsedDistanceForMillingDepthAdjustment_mm))
          {
          return result;
          }

        // The held tool is removed before the exchange. On failure, the service info is shown and
        // m_IsCurrentlyRunning is cleared, so the running state ends with the error.
        result = Pritalio.ToolController.RemoveTool();
        if (result != Result.Ok)
          {
          UIHelper.ShowServiceInfo(m_Dialog, "Pickup tool from holder");
          m_IsCurrentlyRunning = false;
          return result;
          }

        result = Pritalio.ToolController.ExchangeTool(theHolder, ToolTypeExtensions.ToolTypeForAdjusterTeaching(theToolAngle));
        }

      // This check can only fail after an exchange. On the dummy path, result is still Ok here.
      if (result != Result.Ok)
        {
        UIHelper.ShowServiceInfo(m_Dialog, "Pickup tool from holder");
        m_IsCurrentlyRunning = false;
        return result;
        }

      // The dummy tool parameters are loaded after every successful exchange, and on the dummy
      // path. An unsupported angle fails here with the same service info.
      result = loadDummyToolParameters(theToolAngle);
      if (result != Result.Ok)
        {
        UIHelper.ShowServiceInfo(m_Dialog, "Pickup tool from holder");
        m_IsCurrentlyRunning = false;
        }

      #endregion

      return result;
      }

    /// <summary>
    /// The ask for result method.
    /// </summary>
    /// <param name="isLineFound">Line found or not.</param>
    /// <param name="theMeasuredWidth_mm">The Measured with in mm.</param>
    /// <returns>Result that contains target width and tester decision.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private MillingDepthAdjustmentTeachingResult askForResult(bool isLineFound, double theMeasuredWidth_mm)
      {
      MillingDepthAdjustmentTeachingResult result;
      // On the UI thread, this method calls itself through a delegate on a pool thread, so the
      // polling loop below never blocks the form. This thread keeps pumping messages until that
      // call has completed, as its Invoke calls need it, and only then collects the result.
      if (!m_Dialog.InvokeRequired)
        {
        try
          {
          var askForResultCall = new askForResultDelegate(askForResult);
          var asyncResult = askForResultCall.BeginInvoke(isLineFound, theMeasuredWidth_mm, null, null);
          while (!asyncResult.IsCompleted)
            {
            Application.DoEvents();
            Thread.Sleep(250);
            }

          result = askForResultCall.EndInvoke(asyncResult);
          }
        catch (Exception exception)
          {
          // Any exception ends with a null result, so callers must handle null as well as the
          // tester's decision.
          UIHelper.ServiceExceptionMessage(this, exception, "Error in ShowTestResultForm");
          result = null;
          }
        }
      else
        {
        try
          {
          // The form asks for confirmation only when a line was found and the width is not
          // negative. The same condition is passed to CreateDialog.
          var message = theMeasuredWidth_mm >= 0 && isLineFound
            ? "Defined width and start position are correct?" + theMeasuredWidth_mm.ToString()
            : "Please select test result";
          message += string.Format("{0}Tester decision", Environment.NewLine);

          result = MillingDepthAdjustmentTeachingResult.CreateDialog(m_Dialog, theMeasuredWidth_mm >= 0 && isLineFound, message);
          // When CreateDialog returns null, nothing is shown and null goes back to the caller.
          if (result == null)
            {
            return null;
            }

          // This branch runs on a pool thread, so Show and Activate are marshalled to the dialog's
          // thread through Invoke.
          m_Dialog.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(result.Show));
          m_Dialog.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(result.Activate));

          #region Wait for the tester decision

          // The loop polls every 250 ms until the tester sets a DialogResult or the form is
          // disposed. A hidden form is shown again. The form itself is returned, and the caller
          // reads the decision from it.
          while (result.DialogResult == DialogResult.None && !result.IsDisposed && !result.Disposing)
            {
            if (!result.Visible && !result.IsDisposed)
              {
              m_Dialog.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(result.Show));
              m_Dialog.Invoke(new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(result.Activate));
              }

            Application.DoEvents();
            Thread.Sleep(250);
            }

          #endregion
          }
        catch (Exception exception)
          {
          UIHelper.ServiceExceptionMessage(this, exception, "Error in ShowTestResultForm");
          result = null;
          }
        }

      return result;
      }

    /// <summary>
    /// The load dummy tool parameters method.
    /// </summary>
    /// <param name="theToolAngle">The Tool angle.</param>
    /// <returns>Result of the method.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result loadDummyToolParameters(ToolShapeType theToolAngle)
      {
      DummyTools.DummyToolTypes dummyTool;
      // The angle is used as a number: 90 maps to UniCutter0_2, 60 to MicroCutter and 180 to
      // EndMill1_0. Every other value, -1 included, maps to Unknown.
      switch ((int)theToolAngle)
        {
          // UniCutter90
          case 90:
          {
          dummyTool = DummyTools.DummyToolTypes.UniCutter0_2;
          break;
          }

          // UniCutter60
          case 60:
          {
          dummyTool = DummyTools.DummyToolTypes.MicroCutter;

          break;
          }

        case 180:
          {
          dummyTool = DummyTools.DummyToolTypes.EndMill1_0;
          break;
          }

        case -1:
          {
          dummyTool = DummyTools.DummyToolTypes.Unknown;
          break;
          }

        default:
          {
          dummyTool = DummyTools.DummyToolTypes.Unknown;
          break;
          }
        }

      // An unknown tool returns an error before the tool controller is touched.
      if (dummyTool == DummyTools.DummyToolTypes.Unknown)
        {
        return Result.Error_InvalidTool_Vector;
        }

      // The new dummy tool becomes the currently loaded tool, and the result of the parameter sync
      // is returned.
      var dummyToolParameters = new DummyTools(dummyTool, Pritalio);

      Pritalio.ToolController.CurrentlyLoadedTool = dummyToolParameters;

      return Pritalio.ToolController.SyncToolParameters();
      }

    /// <summary>
    /// The expolate from previous results method.
    /// </summary>
    /// <param name="theValueToReach">The value to reach.</param>
    /// <returns>Extrapolated value.</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private double extrapolateFromPrevResults(double theValueToReach)
      {
      double result;
      // With no previous results, the estimate is -1.
      if (m_PreviousResults == null || m_PreviousResults.Count == 0)
        {
        result = -1;
        }
      else
        {
        double m, b;
        List<Point2D> previousResultsClone;

        result = -1;
        previousResultsClone = new List<Point2D>();
        // Only copies of points with a positive width (Y) are kept as valid points. The original
        // list is not changed.
        foreach (Point2D resultPoint in m_PreviousResults)
          {
          if (resultPoint.Y > 0)
            {
            var resultCopy = new Point2D();
            resultPoint.CopyValuesTo(ref resultCopy);
            previousResultsClone.Add(resultCopy);
            }
          }

        if (previousResultsClone.Count < 2)
          {
          if (previousResultsClone.Count == 1)
            {
            // With one valid point, the estimate steps 5 toward the target. Example: valid point
            // (-20, 0.3) and target 0.4 give -15, while target 0.2 gives -25.
            if (theValueToReach >= previousResultsClone[0].Y)
              {
              result = previousResultsClone[0].X + 5;
              }
            else
              {
              result = previousResultsClone[0].X - 5;
              }
            }
          }
        else
          {
          // The line is fitted to all of m_PreviousResults, not only the valid copies. Solving
          // target = m·X + b gives X. Example: m 0.02, b 0.8, target 0.4 give X = -20. A failed
          // fit, or a slope within 0.001 of zero, leaves -1.
          if (MathEx.GetBestFitLine(m_PreviousResults, out m, out b) && (Math.Abs(m) > 0.001))
            {
            result = (theValueToReach - b) / m;
            }
          }

        // For each earlier point with X ≤ 0 that the estimate does not pass, the estimate is
        // corrected. It becomes the midpoint between that X and the smallest valid X whose width
        // reached the target. If no valid point reached it, 9999 stays as the marker, and the
        // estimate becomes at least that X + 5. Example: earlier X -20, estimate -25, smallest
        // reaching X -10 give -15.
        foreach (Point2D previousResult in m_PreviousResults)
          {
          if (previousResult.X <= 0 && result <= previousResult.X)
            {
            double minimumResult = 9999;
            foreach (Point2D validResult in previousResultsClone)
              {
              if (validResult.Y >= theValueToReach)
                {
                minimumResult = Math.Min(minimumResult, validResult.X);
                }
              }

            result = minimumResult >= 9998
              ? Math.Max(result, previousResult.X + 5)
              : 0.5 * (previousResult.X + minimumResult);
            }
          }
        }

      return result;
      }

    /// <summary>
    /// The Update Next Position Method.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void updateNextPosition()
      {
      // The next line is one line spacing further in +Y. That position is converted with
      // MachineToCameraCoordinate and checked against the working area before it is accepted.
      var nextMachinePosition = Pritalio.Camera.MachineToCameraCoordinate(m_Parameters.PositionOfNextLine_mm + new Point2D(0, m_Parameters.DistanceBetweenLines_mm));
      if (Pritalio.PritalioSettings.WorkingArea_mm.IsInside(nextMachinePosition))
        {
        m_Parameters.PositionOfNextLine_mm = m_Parameters.PositionOfNextLine_mm + new Point2D(0, m_Parameters.DistanceBetweenLines_mm);
        }
      else
        {
        // If it falls outside, the next line starts a new column: X grows by 10 and Y is reset to
        // 30.
        m_Parameters.PositionOfNextLine_mm = new Point2D(m_Parameters.PositionOfNextLine_mm.X + 10, 30);
        }
      }

    #endregion
    }
  }
