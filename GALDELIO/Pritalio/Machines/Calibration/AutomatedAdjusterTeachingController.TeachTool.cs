using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
using Type = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType;

namespace GALDELIO.Pritalio.Machines.Calibration
{
  #region Objects/Symbols : Classes

  public partial class AutomatedAdjusterTeachingController : SetUpStepController
  {
    #region Start Execution Methods

    #region Methods

    ///<summary>This method is used to teach the desired ranges for micro tools in the components depth lut (180 degrees).</summary>
    ///<param name="theComponent">The component to teach (mind the orientation!).</param>
    private void executeTeachMicroCutter(PritalioSettings_AdjusterRamp theComponent)
    {
      Action action = null;
      // The flags are reset before the background work starts so an old abort doesn't stop the new
      // run at once.
      m_IsAborted = false;
      m_IsCurrentlyRunning = true;

      try
      {
        if (m_Parameters == null)
          m_Parameters = new AutomatedAdjusterTeachingParameters();

        // The micro cutter is measured by depth, and the shared width limits carry the depth band.
        m_Parameters.MinWantedWidthForCurrentTool_mm = m_Parameters.MinWantedDepth_cylindrical_mm;
        m_Parameters.MaxWantedWidthForCurrentTool_mm = m_Parameters.MaxWantedDepth_cylindrical_mm;

        // Runs on a thread pool thread so the dialog stays responsive; exceptions inside are
        // caught in executeTeachTool, not here.
        action = () => executeTeachTool(0, Type.Degree180, 0.1, theComponent, null);
        action.BeginInvoke(null, null);
      }
      catch (Exception e)
      {
        UIHelper.ServiceExceptionMessage(this, e, "Exception in executeTeachMicroCutter");
        return;
      }
    }

    ///<summary>This method is used to teach the desired ranges for a unimachining milling cutter (90 and 60
    ///degrees) in the components lut data table.</summary>
    ///<param name="theComponent">The component to be taught.</param>
    private void executeTeachUniCutter(PritalioSettings_AdjusterRamp theComponent)
    {
      Action action = null;
      m_IsAborted = false;
      m_IsCurrentlyRunning = true;

      try
      {
        if (m_Parameters == null)
          m_Parameters = new AutomatedAdjusterTeachingParameters();

        m_Parameters.MinWantedWidthForCurrentTool_mm = m_Parameters.MinWantedWidth_90deg_mm;
        m_Parameters.MaxWantedWidthForCurrentTool_mm = m_Parameters.MaxWantedWidth_90deg_mm;

        // Holder 1 and a 3.2 mm start distance; the micro cutter uses holder 0 and 0.1 mm.
        action = () => executeTeachTool(1, Type.Degree90, 3.2, theComponent, null);
        action.BeginInvoke(null, null);
      }
      catch (Exception e)
      {
        UIHelper.ServiceExceptionMessage(this, e, "Exception in executeTeachUniCutter");
      }
    }

    ///<summary>This method is used to execute the teaching of a tool.</summary>
    ///<param name="theHolder">The holder the tool is in.</param>
    ///<param name="theToolAngle">The angle of the tool to be taught.</param>
    ///<param name="theStartDistance_mm">The start distance for the teaching.</param>
    ///<param name="theComponent">The component to be taught.</param>
    ///<param name="thePreviousResults">Values which were already taught on a different angle.</param>
    private void executeTeachTool(int theHolder, Type theToolAngle, double theStartDistance_mm, PritalioSettings_AdjusterRamp theComponent, List<Point2D> thePreviousResults)
    {
      // Keeps the vacuum state from before teaching; the finally block puts it back unless the
      // user saved, in which case the taught state is kept.
      var activityState = theComponent.VacuumStateAtTeaching;

      try
      {
        //register the setup operation
        if (!Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.Setup))
          Pritalio.ActiveOperations.Add(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.Setup);

        if (m_IsAborted) {
          m_IsCurrentlyRunning = false;
          return;
        }

        // Without a positive copper thickness there is nothing to teach against, so the run ends
        // after clearing the log, and the finally block still undoes the setup registration.
        if (m_Parameters.UsedCopperThickness_mm > 0d)
          Pritalio.PritalioSettings.Material.SurfaceThickness_mm = m_Parameters.UsedCopperThickness_mm;
        else
        {
          ThreadSafeAccess.InvokeIfRequired(m_Dialog, () => m_Dialog.ClearLog());
          return;
        }

        m_AutoFocusHeight = -1d;
        m_Dialog.ClearLog();
        m_Dialog.AddToLog(string.Format("Teaching for holder: {0} and tool angle: {1}", theHolder, theToolAngle));
        m_Dialog.AddToLog(string.Format("Min desired width: {0} and max desired width: {1}", m_Parameters.MinWantedWidthForCurrentTool_mm, m_Parameters.MaxWantedWidthForCurrentTool_mm));

        // Vacuum is switched on for the whole milling sequence.
        theComponent.VacuumStateAtTeaching = GALDELIO.CPro2DBase.Machines.Enumerations.ActivityState.On;

        // Earlier results from another angle feed the start distance estimate in searchForPos;
        // null means there are none.
        m_PreviousResults = thePreviousResults;

        bool hasUpperPos;
        bool hasUpperFound = searchForUpperPos(theHolder, theToolAngle, theStartDistance_mm, out hasUpperPos);
        // Nothing is offered for saving unless an upper point was found.
        if (!hasUpperFound) { m_IsCurrentlyRunning = false; return; }

        if (!hasUpperPos) {
          // The lower search only runs when the upper search reports no upper position, and it
          // starts 10 mm beyond the upper taught distance.
          if (!searchForLowerPos(theHolder, theToolAngle, m_Parameters.DistanceAtUpperTeachedPosition_mm + 10)) { m_IsCurrentlyRunning = false; return; }
        }
        if (hasUpperFound) //keep the calibration values
        {
          // Saving happens only on Yes; otherwise the component keeps its old calibration.
          if (UIHelper.ShowServiceMessageBox(m_Dialog, "Do you want to save the calibration points?" + string.Format("\n\nFound settings: \\nUpper: distance: {0}{1}\\nWidth: {2} \\nLower distance: {3} \\nWidth: {4}",
            System.Environment.NewLine, "Distance: " + m_Parameters.DistanceAtUpperTeachedPosition_mm.ToString(),
            "Width: " + m_Parameters.WidthAtUpperPosition_mm.ToString(),
            "Distance: " + m_Parameters.DistanceAtLowerPosition_mm.ToString(),
            "Width: " + m_Parameters.WidthAtLowerPosition_mm.ToString()),

            "Save?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
          {
            //Save the values (in lut).
            activityState = theComponent.VacuumStateAtTeaching;
            switch (theToolAngle)
            {
              case Type.Degree90:
                theComponent.MillingWidthLowest_90deg_mm = m_Parameters.WidthAtLowerPosition_mm;
                theComponent.MillingWidthUpper_90deg_mm = m_Parameters.WidthAtUpperPosition_mm;
                theComponent.DistanceLowerCalibrationPoint_90deg_mm = m_Parameters.DistanceAtLowerPosition_mm;
                theComponent.DistanceUpperCalibrationPoint_90deg_mm = m_Parameters.DistanceAtUpperTeachedPosition_mm;
                break;
              case Type.Degree60:
                theComponent.MillingWidthLowest_60deg_mm = m_Parameters.WidthAtLowerPosition_mm;
                theComponent.MillingWidthUpper_60deg_mm = m_Parameters.WidthAtUpperPosition_mm;
                theComponent.DistanceLowerCalibrationPoint_60deg_mm = m_Parameters.DistanceAtLowerPosition_mm;
                theComponent.DistanceUpperCalibrationPoint_60deg_mm = m_Parameters.DistanceAtUpperTeachedPosition_mm;
                break;
              // For the 180 degree micro cutter the measured value is a depth, so the width
              // results go into the depth fields.
              case Type.Degree180:
                theComponent.DepthLowerPoint_mm = m_Parameters.WidthAtLowerPosition_mm;
                theComponent.DepthUpperPoint_mm = m_Parameters.WidthAtUpperPosition_mm;
                theComponent.DistanceLowerPoint_Depth_mm = m_Parameters.DistanceAtLowerPosition_mm;
                theComponent.DistanceUpperPoint_Depth_mm = m_Parameters.DistanceAtUpperTeachedPosition_mm;
                break;

              // Leaves without storing the copper thickness; the finally block still restores
              // vacuum and the setup registration.
              default:
                UIHelper.ShowServiceInfo(m_Dialog, "Unsupported tool type selected for this wizard");
                return;
            }
            // Kept with the points because they were measured on this copper thickness.
            theComponent.TeachingCopperThickness_mm = m_Parameters.UsedCopperThickness_mm;
          }
        }
      }
      catch (Exception e) { UIHelper.ServiceExceptionMessage(this, e, "Exception in executeTeachTool: theHolder = {0}, theToolAngle= {1}, theStartDistance_mm = {2}", theHolder, theToolAngle, theStartDistance_mm); }
      finally
      {
        // Runs on every exit path, including the early returns, so the setup operation never stays
        // registered.
        theComponent.VacuumStateAtTeaching = activityState;
        //unregister the setup operation
        m_IsCurrentlyRunning = false;
        if (Pritalio.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.Setup))
          Pritalio.ActiveOperations.Remove(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.Setup);
      }
    }

    ///<summary>Searches for the lower position as a refinement of the upper position (if that was found before).</summary>
    ///<param name="theHolder">the holder where the tool is in</param>
    ///<param name="theToolAngle">The tools angle</param>
    ///<param name="theStartDistance_mm">Start distance for the cut</param>
    private bool searchForLowerPos(int theHolder, Type theToolAngle, double theStartDistance_mm) {
      double distanceMatched, widthMatched;
      // Lower search window runs from the upper width down 20% of the gap to the minimum wanted
      // width. Example: upper 0.30, min 0.20 gives a window of 0.28 to 0.30. The -1 bounds switch
      // off the second-interval capture.
      if (searchForPos(true, theHolder, theToolAngle, theStartDistance_mm, m_Parameters.WidthAtUpperPosition_mm - (0.2 * (m_Parameters.WidthAtUpperPosition_mm - m_Parameters.MinWantedWidthForCurrentTool_mm)), m_Parameters.WidthAtUpperPosition_mm, -1, -1, out distanceMatched, out widthMatched, out _, out _, out _)
        && distanceMatched >= 0 && widthMatched >= 0) {
        m_Parameters.DistanceAtLowerPosition_mm = distanceMatched;
        m_Parameters.WidthAtLowerPosition_mm = widthMatched;
        return true;
      }
      return false;
    }

    ///<summary>Executes one milling and takes the mill width. If the line is not the desired one it finds out
    ///how much further (or not so far) the next milling should be from the laser.</summary>
    ///<param name="theDoMillLines">If true the lines will be milled.</param>
    ///<param name="theHolder">The holder in which the tool is.</param>
    ///<param name="theToolAngle">The angle of the tool.</param>
    ///<param name="theStartDistance_mm">The start distance for the first milling.</param>
    ///<param name="theMinWidthToReach">If that width (min) is found the line will be retained as teaching point.</param>
    ///<param name="theMaxWidthToReach">If that width (max) is found the line will be retained as teaching point.</param>
    ///<param name="theMinWidth2ndInterval">The minimum width (used for the interval search)</param>
    ///<param name="theMaxWidth2ndInterval">The maximum width (used for the interval search)</param>
    ///<param name="theDistance">The last tried distance.</param>
    ///<param name="theWidth">The last taught width.</param>
    ///<param name="theHasFoundValueFor2ndInterval">If true the 2nd point of the interval is found.</param>
    ///<param name="theDistanceFor2ndInterval">The "2nd position" for the interval.</param>
    ///<param name="theWidthFor2ndInterval">The "2nd width" for the interval.</param>
    private bool searchForPos(bool theDoMillLines, int theHolder, GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType theToolAngle, double theStartDistance_mm, double theMinWidthToReach, double theMaxWidthToReach, double theMinWidth2ndInterval, double theMaxWidth2ndInterval, out double theDistance, out double theWidth, out bool theHasFoundValueFor2ndInterval, out double theDistanceFor2ndInterval, out double theWidthFor2ndInterval)
    {
      // The out values default to -1 so callers can tell that no match was found.
      theDistance = -1;
      theWidth = -1;
      theHasFoundValueFor2ndInterval = false;
      theDistanceFor2ndInterval = -1;
      theWidthFor2ndInterval = -1;

      if (m_IsAborted) { m_IsCurrentlyRunning = false; return false; }

      bool isPosFound = false;//is the wanted teaching width found (line)?
      double millNextStep = theStartDistance_mm;//distance for next milling
      // The first fixed step is 10 mm away from the laser, used until a step is derived from the
      // measurements.
      double lastDistanceStep = 10;//projection of the last step
      double currentWidth_mm = 0;//width of the actual milling
      GALDELIO.Core.Client.IContracts.Enumerations.Result result = GALDELIO.Core.Client.IContracts.Enumerations.Result.Undefined;
      bool isLineFound = false;
      double extrapolatedNextStep = -10;

      // Aims at the middle of the wanted width band; a negative return means there is no estimate
      // from earlier results, and the start distance stays as given.
      double extrapolatedFromPrevResults = extrapolateFromPrevResults(0.5 * (theMinWidthToReach + theMaxWidthToReach));
      if (extrapolatedFromPrevResults >= 0)
      {
        millNextStep = extrapolatedFromPrevResults;
        // When a ramp length is set, the estimate is held just under it so the adjuster is never
        // sent to the very end of the ramp.
        if (Math.Abs(Pritalio.PritalioSettings.MillingWidthAdjusterConfig.LengthOfAdjustingRamp) > 0.001)
          millNextStep = Math.Min(millNextStep, Math.Abs(Pritalio.PritalioSettings.MillingWidthAdjusterConfig.LengthOfAdjustingRamp) - 0.001);
      }

      // Loops until the width lies in the band or an abort or failure clears the running flag.
      // Every pass mills a line, so a band that can't be reached ends only through those flags.
      while (!isPosFound && !m_IsAborted && m_IsCurrentlyRunning)
      {
        result = pickUpTool(theHolder, theToolAngle, millNextStep);
        // A failed tool pickup ends the search as not found.
        if (m_IsAborted || !m_IsCurrentlyRunning || result != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
          break;

        result = Pritalio.ToolController.MillingDepthAdjuster.AdjustAtDistance(millNextStep, true);
        if (result != GALDELIO.Core.Client.IContracts.Enumerations.Result.Success)
        {
          UIHelper.ShowServiceInfo(m_Dialog, "Could not move the adjuster to the milling distance.");
          m_IsCurrentlyRunning = false;
          break;
        }

        if (m_IsAborted || !m_IsCurrentlyRunning)
          break;

        m_Dialog.AddToLog("Milling at distance: " + millNextStep.ToString());
        isLineFound = false;
        millAndGetResult(theDoMillLines, theToolAngle, ref currentWidth_mm, ref result, ref isLineFound);

        if (m_IsAborted || !m_IsCurrentlyRunning)
          break;

        // The next distance is worked out before checkIfDone, which uses it only when it points in
        // the needed direction.
        extrapolatedNextStep = getNextStepDistance(theMinWidthToReach, theMaxWidthToReach, millNextStep, ref currentWidth_mm, isLineFound);

        // Only the first width that falls into the second interval is kept; later matches don't
        // overwrite it.
        if (theMinWidth2ndInterval >= 0 && theMaxWidth2ndInterval >= 0
          && currentWidth_mm <= theMaxWidth2ndInterval && currentWidth_mm >= theMinWidth2ndInterval
          && !theHasFoundValueFor2ndInterval)
        {
          theHasFoundValueFor2ndInterval = true;
          theWidthFor2ndInterval = currentWidth_mm;
          theDistanceFor2ndInterval = millNextStep;
        }

        checkIfDone(theMinWidthToReach, theMaxWidthToReach, currentWidth_mm, isLineFound, extrapolatedNextStep, ref isPosFound, ref millNextStep, ref lastDistanceStep);
      }

      if (!isPosFound)
        return false;

      m_Dialog.AddToLog(string.Format("Distance: {0} Width: {1}", millNextStep, currentWidth_mm));
      // The distance reported is the one the matching line was milled at.
      theDistance = millNextStep;
      theWidth = currentWidth_mm;
      return true;
    }

    /// <summary> Check if the optimum is found, calculate next step to continue if not </summary>
    /// <param name="theMinWidthToReach">If that width (min) is found the line will be retained as teaching point.</param>
    /// <param name="theMaxWidthToReach">If that width (max) is found the line will be retained as teaching point.</param>
    /// <param name="aCurrentWidth">The current width.</param>
    /// <param name="isLineFound">If true a line was found in the milling.</param>
    /// <param name="anExtrapolatedNextStep">The extrapolated next step.</param>
    /// <param name="isPosFound">If true the Pos is found.</param>
    /// <param name="aNextDistance_mm">The next distance</param>
    /// <param name="aLastDistanceStep">The last distance step</param>
    private void checkIfDone(double theMinWidthToReach, double theMaxWidthToReach, double aCurrentWidth, bool isLineFound, double anExtrapolatedNextStep, ref bool isPosFound, ref double aNextDistance_mm, ref double aLastDistanceStep)
    {
      // decide if we are too far away
      if (!isLineFound || aCurrentWidth < theMinWidthToReach)
      {
        // An extrapolated step is only taken when it lies on the ramp and moves further out;
        // otherwise the fixed step is used.
        if (anExtrapolatedNextStep >= 0 && anExtrapolatedNextStep < Math.Abs(Pritalio.PritalioSettings.MillingWidthAdjusterConfig.LengthOfAdjustingRamp) && anExtrapolatedNextStep > aNextDistance_mm)
        {
          aLastDistanceStep = anExtrapolatedNextStep - aNextDistance_mm;
          aNextDistance_mm = anExtrapolatedNextStep;
          return;
        }

        // Too narrow means the distance must grow, so the step is forced positive; a step halved
        // while overshooting keeps its reduced size.
        if (aLastDistanceStep < 0)
          aLastDistanceStep = aLastDistanceStep * -1;

        // Example: at 5.0 with a step of -1.25 the next milling is at 6.25.
        aNextDistance_mm = aNextDistance_mm + aLastDistanceStep;
        return;
      }

      // decide if we are too close.
      if (aCurrentWidth > theMaxWidthToReach)
      {
        // Too wide means the distance must shrink, so only an extrapolation below the current
        // distance is accepted; the stored step becomes negative.
        if (anExtrapolatedNextStep >= 0 && anExtrapolatedNextStep < Math.Abs(Pritalio.PritalioSettings.MillingWidthAdjusterConfig.LengthOfAdjustingRamp) && anExtrapolatedNextStep < aNextDistance_mm)
        {
          aLastDistanceStep = anExtrapolatedNextStep - aNextDistance_mm;
          aNextDistance_mm = anExtrapolatedNextStep;
          return;
        }

        // Each reversal from growing to shrinking halves the step, so the search narrows in on the
        // band. Example: step 10 at distance 13.2 gives -5 and a next distance of 8.2. A step that
        // is already negative is reused without halving.
        if (aLastDistanceStep > 0)
          aLastDistanceStep = -0.5 * aLastDistanceStep;

        aNextDistance_mm = aNextDistance_mm + aLastDistanceStep;
        return;
      }

      //Width is okay
      isPosFound = true;
    }
    #endregion // Methods

    #endregion // Start Execution Methods
  }

  #endregion // Objects/Symbols : Classes
}
