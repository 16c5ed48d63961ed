/*
 * Lets the user pick a fiducial layer and its fiducial objects, edit alignment parameters, and
 * drive manual centering. The host fills the layer combo with InitializeFiducialLayers and the
 * object list with SetFiducialObjects; every combo selection change is relayed as
 * FiducialLayerChanged carrying the selected layer ID. IsManualCenteringMode switches between
 * editing mode (OK/Cancel shown, selectors enabled) and centering mode (the four operation buttons
 * shown), where each button click raises ManualCenteringOperationCalled with an integer operation
 * code. The Parameters property copies values between the input controls and an
 * AlignmentParameters object in both directions.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.UI
{
  public partial class FormAlignment : OperationView
  {
    /// <summary>
    /// Subscribers receive these values as the plain integer in IdEventArgs, e.g. the retry button
    /// arrives as 2, so renumbering changes what existing handlers see.
    /// </summary>
    public enum OperationsForManualCentering
    {
      AcceptPosition = 0,
      SearchAndCenter = 1,
      Retry = 2,
      Abort = 3
    }

    /// <summary>
    /// Maps each operation button to its code; its key set is also the group of buttons that
    /// updateViewMode shows or hides together.
    /// </summary>
    private Dictionary<Button, OperationsForManualCentering> myManualCenteringOperations;
    /// <summary>
    /// One delegate instance is kept and attached to every button, so all four clicks go through
    /// ManualCenteringButton_Click.
    /// </summary>
    private EventHandler myManualCenteringButton_Clicked;

    public event EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs> ManualCenteringOperationCalled;

    private bool myIsManualCenteringMode;

    public bool IsManualCenteringMode
    {
      get
      {
        return myIsManualCenteringMode;
      }
      set
      {
        // The setter always calls updateViewMode, so assigning the current value again still
        // refreshes visibility and the message text.
        myIsManualCenteringMode = value;
        updateViewMode();
      }
    }

    /// <summary>
    /// Occurs whenever the selected fiducial layer changes.
    /// </summary>
    public event EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs> FiducialLayerChanged;

    public FormAlignment()
    {
      InitializeComponent();
      myIsManualCenteringMode = false;
      // Must run before updateViewMode, which iterates myManualCenteringOperations and would fail
      // on a null dictionary.
      initManualCenteringOperations();
      updateViewMode();
      labelStepAndRepeat.Visible = true;
    }

    private void initManualCenteringOperations()
    {
      myManualCenteringButton_Clicked = new EventHandler(ManualCenteringButton_Click);

      myManualCenteringOperations = new Dictionary<Button, OperationsForManualCentering>();

      myManualCenteringOperations.Add(myAbortBtn, OperationsForManualCentering.Abort);
      myManualCenteringOperations.Add(myAcceptPositionBtn, OperationsForManualCentering.AcceptPosition);
      myManualCenteringOperations.Add(myFindAndCenterBtn, OperationsForManualCentering.SearchAndCenter);
      myManualCenteringOperations.Add(myRestartSpiralSearchButton, OperationsForManualCentering.Retry);

      foreach (Button lButton in myManualCenteringOperations.Keys)
      {
        lButton.Click += myManualCenteringButton_Clicked;
      }
    }

    private void ManualCenteringButton_Click(object sender, System.EventArgs e)
    {
      Button lButton = sender as Button;

      // Nothing is raised if the sender is not one of the registered buttons or no one has
      // subscribed.
      if (lButton != null && myManualCenteringOperations.ContainsKey(lButton) && ManualCenteringOperationCalled != null)
      {
        ManualCenteringOperationCalled(this, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)myManualCenteringOperations[lButton]));
      }
    }

    private void updateViewMode()
    {
      // When called off the UI thread it re-enters itself through Invoke and returns, so the
      // control updates below run only on the UI thread.
      if (InvokeRequired)
      {
        ThreadSafeAccess.ParameterlessVoidFunctionDelegate Function = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(updateViewMode);
        Invoke(Function);
        return;
      }
      // The operation buttons are visible only in centering mode, while OK/Cancel and the fiducial
      // selectors are the exact inverse, so the layer and objects cannot change during centering.
      foreach (Button lButton in myManualCenteringOperations.Keys)
      {
        lButton.Visible = myIsManualCenteringMode;
      }

      myOkBtn.Visible = !myIsManualCenteringMode;
      myCancelBtn.Visible = !myIsManualCenteringMode;
      myFiducialsCombo.Enabled = !myIsManualCenteringMode;
      myFiducialsLst.Enabled = !myIsManualCenteringMode;
      radioButtonStepAndRepeatFiducialsNo.Enabled = !myIsManualCenteringMode;
      radioButtonStepAndRepeatFiducialsYes.Enabled = !myIsManualCenteringMode;
      // The message key depends on the mode and is translated before display.
      string lselectfiducialtext = "MSG_SELECT_FIDUCIALS";
      if (myIsManualCenteringMode)
        lselectfiducialtext = "MSG_MANUAL_CENTERING";
      string lMessageText = TranslationController.tr(lselectfiducialtext, this);
      myMessageTextBox.Text = lMessageText;

    }

    /// <summary>
    /// Initializes the layer combo box of the FormAlignment.
    /// </summary>
    /// <param name="theObjects">The layers of the document.</param>
    public void InitializeFiducialLayers(object[] theObjects)
    {
      myFiducialsCombo.Items.Clear();
      // Re-initializing layers also empties the fiducial object list, so previously chosen objects
      // are dropped.
      myFiducialsLst.Items.Clear();

      if (theObjects != null && theObjects.Length > 0)
      {
        myFiducialsCombo.Items.AddRange(theObjects);
        // Because SelectedIndexChanged is wired to onFiducialLayerChanged, selecting the first
        // layer here raises FiducialLayerChanged; a null or empty array leaves both controls empty
        // with nothing selected.
        myFiducialsCombo.SelectedItem = theObjects[0];
      }
    }

    /// <summary>
    /// Selects the fiducials layer with the given unique descriptor object ID as fiducial layer.
    /// </summary>
    /// <param name="theDescriptorObjectID">Unique descriptor object ID that specifies the fiducial layer.</param>
    public void SetFiducialLayer(int theDescriptorObjectID)
    {
      foreach (object lObject in myFiducialsCombo.Items)
      {
        // Items that are not BaseDescriptorObject are skipped; if no ID matches, the current
        // selection stays unchanged.
        if (lObject is BaseDescriptorObject && (lObject as BaseDescriptorObject).ID == theDescriptorObjectID)
        {
          myFiducialsCombo.SelectedItem = lObject;
          return;
        }
      }
    }

    public void SetFiducialObjects(object[] theObjects)
    {
      ThreadSafeAccess.InvokeIfRequired(this, () =>
              {
                myFiducialsLst.Items.Clear();
                if (theObjects != null && theObjects.Length > 0)
                {
                  myFiducialsLst.Items.AddRange(theObjects);
                }
                // With exactly one descriptor object, the combo moves to the layer having that
                // object's ID, e.g. a single object with ID 7 selects the combo item with ID 7; a
                // changed selection then raises FiducialLayerChanged.
                if (theObjects != null && theObjects.Length == 1 && theObjects[0] is BaseDescriptorObject)
                  foreach (object lObject in myFiducialsCombo.Items)
                  {
                    if (lObject is BaseDescriptorObject && (lObject as BaseDescriptorObject).ID == (theObjects[0] as BaseDescriptorObject).ID)
                    {
                      myFiducialsCombo.SelectedItem = lObject;
                      break;
                    }
                  }
              });
    }

    /// <summary>
    /// Fetches the ID of the descriptor object chosen as fiducial layer.
    /// </summary>
    /// <returns>The ID of the descriptor object chosen as fiducial layer or the invalid ID if no such layer exists.</returns>
    public int GetFiducialLayer()
    {
      // Returns BaseModel.InvalidID when nothing is selected or the selected item is not a
      // BaseDescriptorObject.
      if (myFiducialsCombo.SelectedItem != null && myFiducialsCombo.SelectedItem is BaseDescriptorObject)
      {
        return (myFiducialsCombo.SelectedItem as BaseDescriptorObject).ID;
      }
      return BaseModel.InvalidID;
    }

    public IEnumerable<int> GetFiducialObjects()
    {
      List<int> lId;
      // Capacity is the item count, but non-descriptor items are skipped, so the result can be
      // shorter; an empty list yields an empty sequence.
      lId = new List<int>(myFiducialsLst.Items.Count);
      foreach (object lObject in myFiducialsLst.Items)
      {
        if (lObject is BaseDescriptorObject)
        {
          lId.Add((lObject as BaseDescriptorObject).ID);
        }
      }
      return lId;
    }

    /// <summary>
    /// Relays to the FiducialLayerChanged event.
    /// </summary>
    private void onFiducialLayerChanged(object sender, EventArgs e)
    {
      // Runs for programmatic selections too, including those made by InitializeFiducialLayers,
      // SetFiducialLayer and SetFiducialObjects.
      if (this.FiducialLayerChanged != null)
      {
        this.FiducialLayerChanged(this, new GALDELIO.Core.Utility.EventArgs.IdEventArgs(GetFiducialLayer()));
      }
    }

    public AlignmentParameters Parameters
    {
      get
      {
        // Each read builds a new object from the current control values, so changing the returned
        // object does not affect the form.
        AlignmentParameters lSettings = new AlignmentParameters();
        lSettings.SearchAreaLength_mm = (double)numericUpDownAreaLength.Value;
        lSettings.MinFiducialQuality_percent = (double)numericUpDownMinQuality.Value;
        // The control has zero decimal places, so the cast to int keeps the shown whole number.
        lSettings.MaxCenteringTries = (int)numericUpDownMaxCenteringTries.Value;
        lSettings.DistanceForDirectAcceptance_mm = (double)numericUpDownDistanceDirect.Value;
        lSettings.ShowFiducialTime_s = (double)numericUpDownShowFiducialTime.Value;
        // Each flag is read from the Yes button alone; if neither Yes nor No is checked the flag
        // reads false.
        lSettings.ManualCentering = radioButtonManualCenteringYes.Checked;
        lSettings.AskForAcceptance = radioButtonAskForAccYes.Checked;
        lSettings.StepAndRepeatFiducials = radioButtonStepAndRepeatFiducialsYes.Checked;
        lSettings.DiameterTolerance_mm = (double)numericUpDownDiameterTolerance.Value;

        return lSettings;
      }
      set
      {
        // A null value is ignored and all controls keep their current values.
        if (value != null)
        {
          CProNumericUpDown.SetValue(numericUpDownAreaLength, value.SearchAreaLength_mm);
          CProNumericUpDown.SetValue(numericUpDownMinQuality, value.MinFiducialQuality_percent);
          CProNumericUpDown.SetValue(numericUpDownMaxCenteringTries, value.MaxCenteringTries);
          CProNumericUpDown.SetValue(numericUpDownDistanceDirect, value.DistanceForDirectAcceptance_mm);
          CProNumericUpDown.SetValue(numericUpDownShowFiducialTime, value.ShowFiducialTime_s);
          CProNumericUpDown.SetValue(numericUpDownDiameterTolerance, value.DiameterTolerance_mm);
          // Yes and No of each pair get opposite states from the same flag, so the getter reads
          // back the value set here.
          this.SetCheckedState(radioButtonManualCenteringYes, value.ManualCentering);
          this.SetCheckedState(radioButtonManualCenteringNo, !value.ManualCentering);
          this.SetCheckedState(radioButtonAskForAccYes, value.AskForAcceptance);
          this.SetCheckedState(radioButtonAskForAccNo, !value.AskForAcceptance);
          this.SetCheckedState(radioButtonStepAndRepeatFiducialsYes, value.StepAndRepeatFiducials);
          this.SetCheckedState(radioButtonStepAndRepeatFiducialsNo, !value.StepAndRepeatFiducials);
          // The unit captions are translated and applied each time parameters are assigned, after
          // the values themselves.
          CProNumericUpDown.SetUserUnit(numericUpDownMinQuality, TranslationController.tr("IT_PERCENT_UNIT", this));
          CProNumericUpDown.SetUserUnit(numericUpDownShowFiducialTime, TranslationController.tr("IT_SECOND_UNIT", this));
        }
      }
    }
  }
}
