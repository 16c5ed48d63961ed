/*
 * Runs a calibration scenario on the machine and saves its measured points as tab-separated text.
 * RunScenario registers the operations the mode needs on Pritalio. It then repeats rounds over
 * m_Configuration.PointsToMeasure, milling, drilling or measuring each point, and measured values
 * collect in each point's MeasuredValues list. SaveData later reads those lists, may mirror X, and
 * writes lines through addDataPointToFile; spindle modes also write a second Glasmaster file and
 * pass the main file's name to m_CreateCalibrationController.CreateSpindleData. RunScenario's
 * finally block removes the operations it added and clears m_IsScenarioRunning on every exit path,
 * including its early returns.
 */
using ID = GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using DeviceError;
using Laser;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIOProcessingBase;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.Calibration
{
  public partial class PointMeasurementScenarioController : SetUpStepController
  {
    /// <summary>
    /// Returns CommandDenied for a null or empty name, CommandFailed after showing a message when
    /// any exception is thrown, and OK otherwise. In spindle modes the outcome of spindle data
    /// creation appears only in m_LastExecutionResult, not in the returned value. With
    /// theSaveLastRoundOnly set, only the last entry of each point's MeasuredValues is written, and
    /// points without values add no line.
    /// </summary>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result SaveData(
      string theFileName,
      bool theSaveLastRoundOnly)
    {
      if (string.IsNullOrEmpty(theFileName))
        return Result.CommandDenied;
      string aGlasmasterFileName = string.Empty;
      if (m_Configuration.Mode == ScenarioMode.SpindleX || m_Configuration.Mode == ScenarioMode.SpindleY)
      {
        // The extension check ignores case, so "run" becomes "run.txt" while "RUN.TXT" is kept
        // unchanged.
        if (!theFileName.ToLower().EndsWith(".txt"))
          theFileName = theFileName + ".txt";
        aGlasmasterFileName = theFileName;
        // The suffix goes in before the last dot, which at this point starts the .txt extension:
        // "run.txt" gives "run_Glasmaster.txt".
        aGlasmasterFileName = aGlasmasterFileName.Insert(theFileName.LastIndexOf("."), "_Glasmaster");
      }
      else if (!theFileName.ToLower().EndsWith(".txt"))
        theFileName = theFileName + ".txt";
      StreamWriter streamWriter = (StreamWriter) null;
      StreamWriter aGlasmasterWriter = (StreamWriter) null;
      try
      {
        List<SinglePointToMeasure> thePoints = m_Configuration.PointsToMeasure;
        // In spindle X mode with X as the inverted axis, points are written mirrored and in
        // reverse order as built by invertXAxis.
        if (m_Configuration.Mode == ScenarioMode.SpindleX && Pritalio.InvertedAxis == ID.AxisID.X)
          thePoints = invertXAxis(thePoints);
        // The decimal separator is set to '.' so the written numbers do not depend on the culture
        // of the machine.
        NumberFormatInfo aFormatProvider = new NumberFormatInfo();
        aFormatProvider.NumberDecimalSeparator = ".";
        aFormatProvider.NumberGroupSeparator = string.Empty;
        aFormatProvider.NumberGroupSizes = new int[1]{ 3 };
        // This constructor creates the file or overwrites an existing one.
        streamWriter = new StreamWriter(theFileName);
        // Only the spindle modes set aGlasmasterFileName, so the second file is opened only for
        // them.
        if (!string.IsNullOrEmpty(aGlasmasterFileName))
          aGlasmasterWriter = new StreamWriter(aGlasmasterFileName);
        foreach (SinglePointToMeasure singlePointToMeasure in thePoints)
        {
          if (!theSaveLastRoundOnly)
          {
            foreach (Point2D aMeasuredPoint in singlePointToMeasure.MeasuredValues)
            {
              // Every measured value becomes one line: in the scenario's own format for the main
              // file and in the six-column GLASMASTER format for the second file.
              PointMeasurementScenarioController.addDataPointToFile((object) streamWriter, (object) aFormatProvider, (object) singlePointToMeasure, (object) aMeasuredPoint, m_Configuration.Mode);
              if (aGlasmasterWriter != null)
                PointMeasurementScenarioController.addDataPointToFile((object) aGlasmasterWriter, (object) aFormatProvider, (object) singlePointToMeasure, (object) aMeasuredPoint, ScenarioMode.GLASMASTER);
            }
          }
          else if (singlePointToMeasure.MeasuredValues.Count > 0)
          {
            // The last entry of MeasuredValues is taken as the value from the final round.
            PointMeasurementScenarioController.addDataPointToFile((object) streamWriter, (object) aFormatProvider, (object) singlePointToMeasure, (object) singlePointToMeasure.MeasuredValues[singlePointToMeasure.MeasuredValues.Count - 1], m_Configuration.Mode);
            if (aGlasmasterWriter != null)
              PointMeasurementScenarioController.addDataPointToFile((object) aGlasmasterWriter, (object) aFormatProvider, (object) singlePointToMeasure, (object) singlePointToMeasure.MeasuredValues[singlePointToMeasure.MeasuredValues.Count - 1], ScenarioMode.GLASMASTER);
          }
        }
        // The main file is closed before its name is passed to CreateSpindleData, and nulled so
        // the finally block skips it.
        streamWriter.Flush();
        streamWriter.Close();
        streamWriter = (StreamWriter) null;
        if (aGlasmasterWriter != null)
          aGlasmasterWriter.WriteLine();
        if (m_Configuration.Mode == ScenarioMode.SpindleX || m_Configuration.Mode == ScenarioMode.SpindleY)
        {
          // Success needs both the returned Result to be OK and the controller's own
          // LastExecutionResult to be Succeeded.
          Result theConvertedResult = m_CreateCalibrationController.CreateSpindleData(theFileName);
          if (m_CreateCalibrationController.LastExecutionResult == SetUpStepController.ExecutionResult.Succeeded && theConvertedResult == Result.OK)
            m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
          else
            m_LastExecutionResult = SetUpStepController.ExecutionResult.Failed;
        }
        return Result.OK;
      }
      catch (Exception ex)
      {
        UIHelper.ServiceExceptionMessage((object) this, ex, "An unexpected exception has been caught.", new object[0]);
        return Result.CommandFailed;
      }
      finally
      {
        // Closes writers left open by an exception, and the Glasmaster writer on the normal path.
        if (streamWriter != null)
        {
          streamWriter.Flush();
          streamWriter.Close();
        }
        if (aGlasmasterWriter != null)
        {
          aGlasmasterWriter.Flush();
          aGlasmasterWriter.Close();
        }
      }
    }

    /// <summary>
    /// Mirrors each point about SoftFrame_mm.XMax, with x becoming XMax - x (XMax 500 and x 120
    /// gives 380), for the target and every measured value. Walking the input backwards reverses
    /// the order, so points in ascending X stay ascending after mirroring. Returns the input list
    /// as is when the settings chain is incomplete, an empty list for null or empty input, and
    /// drops null entries and entries without a target.
    /// </summary>
    private List<SinglePointToMeasure> invertXAxis(
      List<SinglePointToMeasure> thePoints)
    {
      List<SinglePointToMeasure> singlePointToMeasureList = new List<SinglePointToMeasure>();
      if (Pritalio == null || Pritalio.PritalioSettings == null || Pritalio.PritalioSettings.Dimensions == null || Pritalio.PritalioSettings.Dimensions.SoftFrame_mm == null)
        return thePoints;
      double xMax = Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax;
      if (thePoints == null || thePoints.Count < 1)
        return singlePointToMeasureList;
      for (int index = thePoints.Count - 1; index >= 0; --index)
      {
        if (thePoints[index] != null && thePoints[index].PointToMeasure_mm != null)
        {
          // The mirroring is applied to the object returned by DeepCopy, not to the entry in
          // thePoints.
          SinglePointToMeasure singlePointToMeasure = thePoints[index].DeepCopy();
          singlePointToMeasure.PointToMeasure_mm.X = xMax - singlePointToMeasure.PointToMeasure_mm.X;
          if (singlePointToMeasure.MeasuredValues != null)
          {
            foreach (Point2D measuredValue in singlePointToMeasure.MeasuredValues)
            {
              if (measuredValue != null)
                measuredValue.X = xMax - measuredValue.X;
            }
          }
          singlePointToMeasureList.Add(singlePointToMeasure);
        }
      }
      return singlePointToMeasureList;
    }

    /// <summary>
    /// Spindle modes write two columns for their axis: target and measured. GLASMASTER,
    /// STENCIL_BOARD_MEASUREMENT and MEASURE_CAMERA_OFFSET_GRID write six columns: target X,
    /// measured X, target Y, measured Y, then measured minus target for X and for Y. For example,
    /// target (10, 20) measured at (10.5, 19.75) gives 10, 10.5, 20, 19.75, 0.5, -0.25. Any other
    /// mode leaves text empty and writes nothing.
    /// </summary>
    private static void addDataPointToFile(
      object aStream,
      object aFormatProvider,
      object aPoint,
      object aMeasuredPoint,
      ScenarioMode theSaveMode)
    {
      string text = string.Empty;
      switch (theSaveMode)
      {
        case ScenarioMode.SpindleX:
          text = PointMeasurementScenarioController.formatSpindleData(aFormatProvider, ((SinglePointToMeasure) aPoint).PointToMeasure_mm.X, ((Point2D) aMeasuredPoint).X);
          break;
        case ScenarioMode.SpindleY:
          text = PointMeasurementScenarioController.formatSpindleData(aFormatProvider, ((SinglePointToMeasure) aPoint).PointToMeasure_mm.Y, ((Point2D) aMeasuredPoint).Y);
          break;
        case ScenarioMode.GLASMASTER:
        case ScenarioMode.STENCIL_BOARD_MEASUREMENT:
        case ScenarioMode.MEASURE_CAMERA_OFFSET_GRID:
          // Index {0} is the tab used between columns, and {1} to {6} are the six values in column
          // order.
          text = string.Format("{1}{0}{2}{0}{3}{0}{4}{0}{5}{0}{6}", (object) "\t", (object) ((SinglePointToMeasure) aPoint).PointToMeasure_mm.X.ToString((IFormatProvider) aFormatProvider), (object) ((Point2D) aMeasuredPoint).X.ToString((IFormatProvider) aFormatProvider), (object) ((SinglePointToMeasure) aPoint).PointToMeasure_mm.Y.ToString((IFormatProvider) aFormatProvider), (object) ((Point2D) aMeasuredPoint).Y.ToString((IFormatProvider) aFormatProvider), (object) (((Point2D) aMeasuredPoint).X - ((SinglePointToMeasure) aPoint).PointToMeasure_mm.X).ToString((IFormatProvider) aFormatProvider), (object) (((Point2D) aMeasuredPoint).Y - ((SinglePointToMeasure) aPoint).PointToMeasure_mm.Y).ToString((IFormatProvider) aFormatProvider));
          break;
      }
      if (string.IsNullOrEmpty(text))
        return;
      ((StreamWriter) aStream).WriteLine(text);
    }

    /// <summary>
    /// Joins target and measured value with a tab, for example 100 and 100.5 give "100\t100.5".
    /// </summary>
    private static string formatSpindleData(
      object aFormatProvider,
      double aPoint_mm,
      double aMeasuredPoint_mm)
    {
      return string.Format("{0}\t{1}", (object) aPoint_mm.ToString((IFormatProvider) aFormatProvider), (object) aMeasuredPoint_mm.ToString((IFormatProvider) aFormatProvider));
    }

    /// <summary>
    /// Returns CommandDenied without Pritalio, and OK at once while a run is in progress. It passes
    /// on a non-OK result from the tool check or from preparation, and returns
    /// RequestedCommandCurrentlyNotAllowed if LaserMarking cannot be added. Otherwise it returns
    /// OK, and the outcome of the run is kept in m_LastExecutionResult.
    /// </summary>
    public GALDELIO.Core.Client.IContracts.Enumerations.Result RunScenario()
    {
      if (Pritalio == null)
        return Result.CommandDenied;
      if (m_IsScenarioRunning)
        return Result.OK;
      try
      {
        Result theLoadedToolError;
        // Modes that do not measure are the milling and drilling modes, and only they check the
        // loaded tool first.
        if (!isMeasuringScenario())
        {
          theLoadedToolError = checkLoadedTool();
          if (theLoadedToolError != Result.OK)
            return theLoadedToolError;
          if (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID)
            Pritalio.ActiveOperations.Add(ActiveOperation.PatternRecognition);
        }
        else
        {
          if (m_Configuration.Mode == ScenarioMode.GLASMASTER || m_Configuration.Mode == ScenarioMode.SpindleX || m_Configuration.Mode == ScenarioMode.SpindleY)
          {
            Pritalio.ActiveOperations.Add(ActiveOperation.Detect);
            loadGlasmasterCameraParameters();
          }
          if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK || m_Configuration.Mode == ScenarioMode.STENCIL_BOARD_MEASUREMENT || m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID)
          {
            // A false from Add refuses the run before the form is created or the running flag is
            // set.
            if (!Pritalio.ActiveOperations.Add(ActiveOperation.LaserMarking))
              return Result.RequestedCommandCurrentlyNotAllowed;
          }
          if (m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID)
            Pritalio.ActiveOperations.Add(ActiveOperation.PatternRecognition);
        }
        if (m_Form == null || m_Form.IsDisposed)
          initForm();
        m_Form.Text = "Calibration";
        // The flag is set before preparation, so a second call during the run returns OK without
        // starting again.
        m_IsScenarioRunning = true;
        Result theLoadedToolError1 = doOperationsPreScenarioRun();
        if (theLoadedToolError1 != Result.OK)
          return theLoadedToolError1;
        // For circle test milling with alignment requested but no transformation yet, the user is
        // asked to confirm. Any answer other than Yes marks the run aborted, so the round loop
        // does not start.
        if (m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST && this.m_Configuration.UseAlignmentForCircleTest && m_TransformationForAlignment == null && UIHelper.ShowServiceMessageBox(m_Form, m_Form, "Align against lens. Please note that to increase repeatability the outer circle of the lens will be aligned.", "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Hand) != DialogResult.Yes)
          m_HasExecutionBeenAborted = true;
        if (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK || m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID)
        {
          if (this.StepOfController == SetUpSteps.DrillCalibrationPattern)
            Pritalio.ActiveOperations.Add(ActiveOperation.Drilling);
        }
        bool doContinue = true;
        m_RoundCount = 0;
        // Each round walks all points. The loop ends after NumberOfMeasurements rounds, after a
        // round that set doContinue to false, or on abort.
        while (m_RoundCount < this.m_Configuration.NumberOfMeasurements && doContinue && !m_HasExecutionBeenAborted)
        {
          // aList and start carry over from point to point within a round and are reset for each
          // new round.
          List<CAADataPoint> aList = new List<CAADataPoint>();
          int start = 0;
          int aMeasuringRange = 0;
          if (m_Configuration.Mode == ScenarioMode.SpindleX || m_Configuration.Mode == ScenarioMode.SpindleY)
            aMeasuringRange = 10;
          m_NumberOfPointsMeasured = 0;
          for (int index1 = 0; index1 < this.m_Configuration.PointsToMeasure.Count; ++index1)
          {
            SinglePointToMeasure singlePoint = this.m_Configuration.PointsToMeasure[index1];
            Point2D aPointForHolder = (Point2D) null;
            // In CIRCLETEST_CHECK with alignment, the original target is saved in aPointForHolder
            // for measureValue. The configured target is then replaced by its mirrored point and
            // run through the alignment transformation. If mirroring fails, the round ends as
            // failed.
            if (m_TransformationForAlignment != null && m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK && singlePoint != null && singlePoint.PointToMeasure_mm != null)
            {
              aPointForHolder = new Point2D();
              singlePoint.PointToMeasure_mm.CopyValuesTo(ref aPointForHolder);
              Point2D theMirroredPoint_mm;
              if (!mirrorPoint(DoCircleTestMirrorForMilling, singlePoint, out theMirroredPoint_mm))
              {
                doContinue = false;
                break;
              }
              singlePoint.PointToMeasure_mm = theMirroredPoint_mm;
              m_TransformationForAlignment.TransformPoint2D(singlePoint.PointToMeasure_mm);
            }
            m_CurrentPointToMeasure = singlePoint.PointToMeasure_mm;
            if (singlePoint.MeasuredValues == null && isMeasuringScenario())
              singlePoint.MeasuredValues = new List<Point2D>();
            // Only modes outside this list move to the point here; the listed modes go straight to
            // millCircle, drillHole or measureValue.
            if (m_Configuration.Mode != ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST && m_Configuration.Mode != ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK && (m_Configuration.Mode != ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST && m_Configuration.Mode != ScenarioMode.DRILL_HOLES_FOR_LASER_OFFSET_GRID) && (m_Configuration.Mode != ScenarioMode.MEASURE_CAMERA_OFFSET_GRID && m_Configuration.Mode != ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID))
            {
              Result theMoveResult = moveToMeasurePoint(singlePoint);
              if (theMoveResult != Result.OK)
              {
                // An abort reported by the move leaves doContinue unchanged, so the round ends without
                // being marked failed.
                if (theMoveResult != Result.ScenarioAborted)
                  doContinue = false;
                break;
              }
            }
            if (!isMeasuringScenario())
            {
              if (m_Configuration.Mode == ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST)
                millCircle(ref doContinue, singlePoint);
              else
                drillHole(ref doContinue, singlePoint);
            }
            else
            {
              CAADataPoint aPoint;
              measureValue(ref doContinue, singlePoint, aList, ref start, aMeasuringRange, aPointForHolder, out aPoint);
              if (aPoint != null)
              {
                Point2D theCompensatingPosition_mm = (Point2D) null;
                // On the first point of a spindle round, a negative delta turns into a shift of at
                // least 0.001 mm in size. In SpindleX, DeltaY -0.0002 gives (-0.001, 0) and DeltaY
                // -0.05 gives (-0.05, 0); SpindleY places the shift, taken from DeltaX, on Y.
                if (index1 == 0 && m_Configuration.Mode == ScenarioMode.SpindleX && aPoint.DeltaY_mm < 0.0)
                  theCompensatingPosition_mm = new Point2D(Math.Min(aPoint.DeltaY_mm, -0.001), 0.0);
                else if (index1 == 0 && m_Configuration.Mode == ScenarioMode.SpindleY && (aPoint.DeltaX_mm < 0.0))
                  theCompensatingPosition_mm = new Point2D(0.0, Math.Min(aPoint.DeltaX_mm, -0.001));
                else
                {
                  // Measured points without a shift are kept in aList, which holds at most the
                  // three most recent.
                  aList.Add(aPoint);
                  if (aList.Count > 3)
                    aList.RemoveAt(0);
                }
                // When a shift is applied, every configured target moves by it and the first
                // point's values are cleared. index1 is decremented so the loop measures the same
                // point again, and the count is decremented to cancel the increment below.
                if (theCompensatingPosition_mm != null && theCompensatingPosition_mm.Distance(new Point2D(0.0, 0.0)) >= 0.0005)
                {
                  singlePoint.MeasuredValues.Clear();
                  --index1;
                  foreach (SinglePointToMeasure current in this.m_Configuration.PointsToMeasure)
                    current.PointToMeasure_mm = current.PointToMeasure_mm + theCompensatingPosition_mm;
                  --m_NumberOfPointsMeasured;
                }
              }
            }
            writeCurrentState();
            ++m_NumberOfPointsMeasured;
            if (!doContinue || m_HasExecutionBeenAborted)
              break;
          }
          // The result is set after every round for all steps except Unknown and the two spindle
          // steps, so the last round decides it; spindle steps get their result in SaveData.
          if (StepOfController != SetUpSteps.Unknown && StepOfController != SetUpSteps.SpindleCalibX && StepOfController != SetUpSteps.SpindleCalibY)
          {
            if (doContinue && !m_HasExecutionBeenAborted)
              m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
            else if (m_HasExecutionBeenAborted)
              m_LastExecutionResult = SetUpStepController.ExecutionResult.Aborted;
            else
              m_LastExecutionResult = SetUpStepController.ExecutionResult.Failed;
          }
          doOperationsForEndOfRound();
          ++m_RoundCount;
        }
        // The finally block repeats this removal for these modes.
        if (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK || m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID)
          Pritalio.ActiveOperations.Remove(ActiveOperation.Drilling);
        doEndOfScenarioOperations();
        writeCurrentState();
      }
      finally
      {
        // Removes the operations the mode added, also after early returns and exceptions.
        if (m_Configuration.Mode == ScenarioMode.GLASMASTER || m_Configuration.Mode == ScenarioMode.SpindleX || m_Configuration.Mode == ScenarioMode.SpindleY)
          Pritalio.ActiveOperations.Remove(ActiveOperation.Detect);
        else if (m_Configuration.Mode == ScenarioMode.CIRCLETEST_CHECK || m_Configuration.Mode == ScenarioMode.STENCIL_BOARD_MEASUREMENT || m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID)
          Pritalio.ActiveOperations.Remove(ActiveOperation.LaserMarking);
        else if (m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_POSITION_CHECK || m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID)
          Pritalio.ActiveOperations.Remove(ActiveOperation.Drilling);
        if (m_Configuration.Mode == ScenarioMode.MEASURE_CAMERA_OFFSET_GRID || m_Configuration.Mode == ScenarioMode.DRILL_HOLES_FOR_CAMERA_OFFSET_GRID)
          Pritalio.ActiveOperations.Remove(ActiveOperation.PatternRecognition);
        // Clearing the flag lets a later call start a new run.
        m_IsScenarioRunning = false;
        updateButtonAvailability();
        // Clears the current target so nothing keeps pointing at a point after the run has ended.
        m_CurrentPointToMeasure = (Point2D) null;
      }
      return Result.OK;
    }
  }
}
