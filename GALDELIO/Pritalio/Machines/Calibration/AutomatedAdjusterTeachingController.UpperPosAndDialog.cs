namespace GALDELIO.Pritalio.Machines.Calibration
{
  using System.Windows.Forms;
  using GALDELIO.Core.Client.IContracts.Enumerations.Type;
  using GALDELIO.Core.Utility;
  using GALDELIO.Pritalio.Machines.Machine;
  using GALDELIO.Pritalio.Machines.SettingsManagement;
  using GALDELIO.Pritalio.Machines.UI;
  using GALDELIO.Core.Utility.UI;

  public partial class AutomatedAdjusterTeachingController : SetUpStepController
  {
    /// <summary>
    /// Searches for the upper position of the tool.
    /// </summary>
    /// <param name="theHolder">The holder.</param>
    /// <param name="theToolAngle">The tool angle.</param>
    /// <param name="theStartDistance_mm">The starting distance.</param>
    /// <param name="aHasLowerPosFound">Set if both positions were found.</param>
    private bool searchForUpperPos(
      int theHolder,
      ToolShapeType theToolAngle,
      double theStartDistance_mm,
      out bool aHasLowerPosFound)
    {
      double lowerPosY_mm;
      double lowerPosX_mm;
      bool hasUpperPos;
      double upperPosY_mm;
      double upperPosX_mm;
      aHasLowerPosFound = false;
      // The two inner bounds sit 20% of the wanted width range in from each end. For example, a
      // minimum of 0.1 mm and a maximum of 0.3 mm give 0.14 mm and 0.26 mm.
      if (!this.searchForPos(
        true,
        theHolder,
        theToolAngle,
        theStartDistance_mm,
        m_Parameters.MinWantedWidthForCurrentTool_mm,
        m_Parameters.MinWantedWidthForCurrentTool_mm + 0.2 * (m_Parameters.MaxWantedWidthForCurrentTool_mm - m_Parameters.MinWantedWidthForCurrentTool_mm),
        m_Parameters.MaxWantedWidthForCurrentTool_mm - 0.2 * (m_Parameters.MaxWantedWidthForCurrentTool_mm - m_Parameters.MinWantedWidthForCurrentTool_mm),
        m_Parameters.MaxWantedWidthForCurrentTool_mm,
        out lowerPosY_mm,
        out lowerPosX_mm,
        out hasUpperPos,
        out upperPosY_mm,
        out upperPosX_mm))
      {
        return false;
      }

      // Written as !(x >= 0) so that a NaN coordinate is rejected as well as a negative one.
      if (!(lowerPosY_mm >= 0) || !(lowerPosX_mm >= 0))
      {
        return false;
      }

      // The lowest position is stored even when no usable upper position follows, and the method
      // still returns true in that case.
      m_Parameters.WidthAtUpperPosition_mm = lowerPosX_mm;
      m_Parameters.DistanceAtUpperTeachedPosition_mm = lowerPosY_mm;
      // The out flag becomes true only when an upper position was reported and both of its
      // coordinates are non-negative. Otherwise the previously stored highest position is left
      // unchanged.
      if (hasUpperPos)
      {
        if (upperPosY_mm >= 0)
        {
          if (upperPosX_mm >= 0)
          {
            m_Parameters.WidthAtLowerPosition_mm = upperPosX_mm;
            m_Parameters.DistanceAtLowerPosition_mm = upperPosY_mm;
            aHasLowerPosFound = true;
          }
        }
      }

      return true;
    }

    /// <summary>
    /// Updates the view and set the controls to the correct value.
    /// </summary>
    private void updateView()
    {
      // The dialog may be closed and disposed while this controller lives on, so it is updated
      // only when it still exists.
      if (this.m_Dialog != null)
      {
        if (!this.m_Dialog.IsDisposed)
        {
          this.m_Dialog.AdjusterTeachingParameters = this.m_Parameters;
          this.m_Dialog.SetControllerMode(this.m_Mode);
        }
      }
    }

    /// <summary>
    /// Is called if the dialog is closed by the user. Evaluates the taught adjuster ramp settings and reports the step as done.
    /// </summary>
    /// <param name="sender">
    /// The sender.
    /// </param>
    /// <param name="e">
    /// The event args.
    /// </param>
    private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
    {
      PritalioSettings_AdjusterRamp adjusterRampSettings = null;
      if (this.Pritalio != null && this.Pritalio.PritalioSettings != null)
      {
        adjusterRampSettings = this.Pritalio.PritalioSettings.MillingWidthAdjusterConfig;
      }

      // Without settings to judge, the step counts as failed rather than staying Unknown.
      if (adjusterRampSettings == null)
      {
        this.m_LastExecutionResult = ExecutionResult.Failed;
      }
      else if (adjusterRampSettings.IsRampWellDefined
        && adjusterRampSettings.Is60DegWellDefined
        && adjusterRampSettings.Is90DegWellDefined)
      {
        this.m_LastExecutionResult = ExecutionResult.Succeeded;
      }
      else
      {
        this.m_LastExecutionResult = ExecutionResult.Failed;
      }

      // Raised for every close, whether the result is Succeeded or Failed.
      this.fireStepDone();
    }

    #region prestep implementation

    /// <summary>
    /// Gets the currently shown dialog.
    /// </summary>
    protected override Form StepDialog
    {
      get { return this.m_Dialog; }
    }

    /// <summary>
    /// Executes the steps that must be executed before the dialog is shown.
    /// </summary>
    protected override void executePreShowSteps()
    {
      // A dialog is created and wired only once per lifetime. Re-wiring an existing one would
      // attach the handlers twice and fire the step done twice on close.
      if (this.m_Dialog == null || this.m_Dialog.IsDisposed)
      {
        this.m_Dialog = new AutomatedMillingDepthAdjusterTeaching();
        this.m_Dialog.OperationCalled += this.Dialog_OperationCalled;
        this.m_Dialog.FormClosed += new FormClosedEventHandler(this.Dialog_FormClosed);
        // The result resets only with a new dialog, so reshowing a live dialog keeps the last
        // result.
        this.m_LastExecutionResult = ExecutionResult.Unknown;
      }

      this.updateView();
    }
    #endregion prestep implementation
  }
}
