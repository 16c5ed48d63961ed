/*
 * A dialog that turns clicks on its step buttons into teaching-step values and raises them through
 * one event. It also shows a parameter object in a property grid, appends status lines to a log
 * box, and hides the advanced set/move controls by mode. The constructor builds the controls, then
 * maps each button to its step and wires a shared click handler. A subscriber to OperationCalled
 * drives the steps and reports back through AddToLog, AdjusterTeachingParameters,
 * SetControllerMode and InCameraCall. Those members go through ThreadSafeAccess or
 * InvokeIfRequired.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Core.Utility.UI;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.Machines.UI
{
  public partial class AutomatedMillingDepthAdjusterTeaching : FormBase
  {
    /// <summary>
    /// Holds all fifteen buttons, each keyed to the step it raises; its keys also serve as the set
    /// of buttons that SetControlsEnabled switches.
    /// </summary>
    private Dictionary<Button, AutomatedAdjusterTeachingController.AdjusterTeachingSteps> m_Buttons;

    public AutomatedMillingDepthAdjusterTeaching()
    {
      InitializeComponent();
      // Must follow InitializeComponent: before it the button fields are null, and Dictionary.Add
      // throws on a null key.
      initButtons();
    }

    public event EventHandler<AutomatedAdjusterTeachingController.AdjusterTeachingStepsEventArgs> OperationCalled;

    private void fireOperationCalled(AutomatedAdjusterTeachingController.AdjusterTeachingSteps theStep)
    {
      // The null-conditional drops the click when no handler is attached, so clicks before
      // subscription raise nothing.
      OperationCalled?.Invoke(this, new AutomatedAdjusterTeachingController.AdjusterTeachingStepsEventArgs(theStep));
    }

    private void initButtons()
    {
      m_Buttons = new Dictionary<Button, AutomatedAdjusterTeachingController.AdjusterTeachingSteps>();
      m_Buttons.Add(buttonSetUpper, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.SetUpperPosition);
      m_Buttons.Add(buttonMoveUpper, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.MoveToUpperPosition);
      m_Buttons.Add(buttonSetLower, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.SetLowerPosition);
      m_Buttons.Add(buttonMoveLower, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.MoveToLowerPosition);
      m_Buttons.Add(buttonMoveDropDepth, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.MoveToDropDepth);
      m_Buttons.Add(buttonMoveToPickUp, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.MoveToPickHeight);
      m_Buttons.Add(buttonSetDropDepth, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.SetDropDepth);
      m_Buttons.Add(buttonSetAsPickUpDepth, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.SetPickHeight);
      m_Buttons.Add(buttonTeachZOffset25D, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.TeachZOffset25D);
      m_Buttons.Add(buttonTeachEndMill, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.TeachEndMill);
      m_Buttons.Add(buttonTeachUni, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.TeachUniCutter);
      m_Buttons.Add(buttonTeachMicroCutter, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.TeachMicroCutter);
      m_Buttons.Add(buttonSaveAndClose, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.SaveAndClose);
      m_Buttons.Add(buttonSetCurrentAsNextLine, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.SetCurrentPosAsNextLine);
      m_Buttons.Add(buttonAbort, AutomatedAdjusterTeachingController.AdjusterTeachingSteps.AbortOperation);

      // Every mapped button gets the same handler; the step comes from the map, not from the
      // sender's text or name.
      foreach (var aKey in m_Buttons.Keys)
      {
        aKey.Click += OperationButton_Click;
      }
    }

    private void OperationButton_Click(object sender, EventArgs e)
    {
      // A sender that is not a Button, or a button absent from the map, is ignored rather than
      // throwing KeyNotFoundException.
      if ((sender is Button) && (m_Buttons.ContainsKey(sender as Button)))
      {
        fireOperationCalled(m_Buttons[sender as Button]);
      }
    }

    public AutomatedAdjusterTeachingParameters AdjusterTeachingParameters
    {
      // Write-only; the object is handed to the grid through ThreadSafeAccess instead of being
      // assigned to the grid directly.
      set => ThreadSafeAccess.SetPropertyGridObject(this, propertyGridParameters, value);
    }

    public void AddToLog(string theMessage)
    {
      // Each message is prefixed with a newline, so after ClearLog the text starts with an empty
      // line; for example, logging "A" then "B" gives newline, A, newline, B.
      ThreadSafeAccess.InvokeIfRequired(textBoxStatus, () => textBoxStatus.Text += Environment.NewLine + theMessage);
    }

    public void ClearLog()
    {
      ThreadSafeAccess.SetControlText(textBoxStatus, string.Empty);
    }

    internal void SetControllerMode(SetUpControllerMode theMode)
    {
      // Any mode other than Advanced hides the eight set/move buttons and the grid; the teach,
      // abort, save and next-line buttons are never touched here.
      bool isAdvanced = theMode == SetUpControllerMode.Advanced;
      ThreadSafeAccess.SetVisible(buttonMoveDropDepth, isAdvanced);
      ThreadSafeAccess.SetVisible(buttonMoveLower, isAdvanced);
      ThreadSafeAccess.SetVisible(buttonMoveToPickUp, isAdvanced);
      ThreadSafeAccess.SetVisible(buttonMoveUpper, isAdvanced);
      ThreadSafeAccess.SetVisible(buttonSetAsPickUpDepth, isAdvanced);
      ThreadSafeAccess.SetVisible(buttonSetDropDepth, isAdvanced);
      ThreadSafeAccess.SetVisible(buttonSetLower, isAdvanced);
      ThreadSafeAccess.SetVisible(buttonSetUpper, isAdvanced);
      ThreadSafeAccess.SetVisible(propertyGridParameters, isAdvanced);
    }

    /// <summary>
    /// Set while a step drives the camera from this dialog; meanwhile the step buttons (all but
    /// Abort) are off.
    /// </summary>
    internal bool InCameraCall
    {
      get => m_InCameraCall;
      // Enabling follows the flag directly, so clearing it re-enables the step buttons even if
      // something else had disabled them.
      set { m_InCameraCall = value; SetControlsEnabled(!value); }
    }

    private bool m_InCameraCall;

    /// <summary>
    /// The step buttons can be switched on again while the dialog is open.
    /// </summary>
    internal bool CanEnableControls => !IsDisposed;

    internal void SetControlsEnabled(bool isEnabled)
    {
      foreach (var aButton in m_Buttons.Keys)
      {
        // Abort is skipped so it stays clickable whichever value is passed.
        if (aButton != buttonAbort)
          this.InvokeIfRequired(() => aButton.Enabled = isEnabled);
      }
    }

    protected override void Dispose(bool disposing)
    {
      // The designer code never assigns components, so it can be null here.
      if (disposing && (components != null))
      {
        components.Dispose();
      }

      base.Dispose(disposing);
    }
  }
}
