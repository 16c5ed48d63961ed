/*
 * Adds a selection-mode drop-down button to the toolstrip of the 2D CAM view and another to the 2D
 * machining view, so that the user picks how toolpaths are selected in each. Each button is built
 * from three exclusive menu items, each tagged with its ToolpathSelectionMode, and opens on the
 * mode last stored in the preferences. Picking an item pushes the mode to every ViewController of
 * that view type, refreshes the tooltips of both buttons and saves the mode back under that view's
 * preference key.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
using GALDELIO.Core.UI.View3D;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.CPro2DBase;
namespace GALDELIO.CPro2DBase.UI {
  public class ToolpathSelectionController {
    /// <summary>
    /// Null until the constructor has applied the machining view's initial mode, so that first call
    /// skips the tooltip refresh for this button.
    /// </summary>
    private CProStackedToggleButton myMachiningViewSelectionModeSwitcher;

    /// <summary>
    /// Set only after the CAM view's initial mode is applied, so during that first call both fields
    /// are still null and no button is refreshed.
    /// </summary>
    private CProStackedToggleButton myCamViewSelectionModeSwitcher;

    public ToolpathSelectionController() {
      IControlWithToolstrip camView = (IControlWithToolstrip)((FormMainFrame)UILogicController.MainFrame).ViewFrame2D.View;
      CProStackedToggleButton camSwitcher = createModeSwitcherControl(Parameter2DBase.ToolpathSelectionModeCamView);
      camView.Toolstrip.Items.Add(camSwitcher);
      camSwitcher.NotifyDropDownItem += onModeChangedCamView;
      // The focused item's Tag holds the mode read from preferences, so the views start in the
      // stored mode and the same value is written back.
      switchSelectionMode(ViewType.cam, (ToolpathSelectionMode)camSwitcher.FocusedItem.Tag, Parameter2DBase.ToolpathSelectionModeCamView);
      myCamViewSelectionModeSwitcher = camSwitcher;

      IControlWithToolstrip machiningView = (IControlWithToolstrip)((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine.View;
      CProStackedToggleButton machiningSwitcher = createModeSwitcherControl(Parameter2DBase.ToolpathSelectionModeMachView);
      machiningView.Toolstrip.Items.Add(machiningSwitcher);
      machiningSwitcher.NotifyDropDownItem += onModeChangedMachView;
      switchSelectionMode(ViewType.Machine_GDS, (ToolpathSelectionMode)machiningSwitcher.FocusedItem.Tag, Parameter2DBase.ToolpathSelectionModeMachView);
      myMachiningViewSelectionModeSwitcher = machiningSwitcher;
    }

    /// <summary>
    /// Only moves the check mark and the focus to the item tagged with theMode; it does not call
    /// switchSelectionMode, so the views and the stored preference stay as they were. A mode with
    /// no matching item leaves every item unchecked.
    /// </summary>
    public void SetSelectionModeOfMachiningView(ToolpathSelectionMode theMode) {
      foreach (CProToggleToolStripMenuItem item in myMachiningViewSelectionModeSwitcher.DropDown.Items) {
        item.Checked = false;
        if ((ToolpathSelectionMode)item.Tag == theMode) {
          myMachiningViewSelectionModeSwitcher.FocusedItem = item;
          item.Checked = true;
        }
      }
    }

    /// <summary>
    /// Write-only; it enables or disables only the machining view's button, never the CAM one.
    /// </summary>
    public bool EnableSelectionModeOfMachiningView {
      set {
        myMachiningViewSelectionModeSwitcher.Enabled = value;
      }
    }

    private void onModeChangedCamView(object theSender, ToolStripItemClickedEventArgs theArgs) {
      switchSelectionMode(ViewType.cam, (ToolpathSelectionMode)theArgs.ClickedItem.Tag, Parameter2DBase.ToolpathSelectionModeCamView);
    }

    private void onModeChangedMachView(object theSender, ToolStripItemClickedEventArgs theArgs) {
      switchSelectionMode(ViewType.Machine_GDS, (ToolpathSelectionMode)theArgs.ClickedItem.Tag, Parameter2DBase.ToolpathSelectionModeMachView);
    }

    /// <summary>
    /// Applies theMode to every ViewController of theViewType, skipping other display views, then
    /// stores it as an integer under theParameterToSave. The preference is saved even when no view
    /// of that type exists.
    /// </summary>
    private void switchSelectionMode(ViewType theViewType, ToolpathSelectionMode theMode, Parameter2DBase theParameterToSave) {
      foreach (IDisplayView view in UILogicController.DisplayController.DisplayViews(theViewType)) {
        ViewController viewController = view as ViewController;
        if (viewController == null) {
          continue;
        }
        viewController.ToolpathSelection = theMode;
        // Both buttons are refreshed, not only the one for theViewType, and this is repeated for
        // each view found. If no view is found, neither button is refreshed.
        if (myCamViewSelectionModeSwitcher != null) {
          myCamViewSelectionModeSwitcher.LocKey = (string.Empty);
          myCamViewSelectionModeSwitcher.Text = string.Empty;
          // The button copies its tooltip from the checked item; if more than one item were
          // checked, the last one wins.
          foreach (CProToggleToolStripMenuItem item in myCamViewSelectionModeSwitcher.DropDownItems) {
            if (item.Checked) {
              myCamViewSelectionModeSwitcher.LocKeyToolTip = item.LocKeyToolTip;
              myCamViewSelectionModeSwitcher.ToolTipText = item.ToolTipText;
            }
          }
        }
        if (myMachiningViewSelectionModeSwitcher != null) {
          myMachiningViewSelectionModeSwitcher.LocKey = (string.Empty);
          myMachiningViewSelectionModeSwitcher.Text = string.Empty;
          foreach (CProToggleToolStripMenuItem item in myMachiningViewSelectionModeSwitcher.DropDownItems) {
            if (item.Checked) {
              myMachiningViewSelectionModeSwitcher.LocKeyToolTip = item.LocKeyToolTip;
              myMachiningViewSelectionModeSwitcher.ToolTipText = item.ToolTipText;
            }
          }
        }
      }
      UILogicController.PreferencesController.SetValue(null, (int)theParameterToSave, (int)theMode);
    }

    /// <summary>
    /// Builds a button with one item for each of the three modes. Each item gets CheckOnClick and
    /// its mode as Tag, which the click handlers and SetSelectionModeOfMachiningView cast back.
    /// </summary>
    private static CProStackedToggleButton createModeSwitcherControl(Parameter2DBase theDefaultValueParameter) {
      Dictionary<ToolpathSelectionMode, CProToggleToolStripMenuItem> items = new Dictionary<ToolpathSelectionMode, CProToggleToolStripMenuItem>(3);

      items[ToolpathSelectionMode.AllCurves] = new CProToggleToolStripMenuItem();
      items[ToolpathSelectionMode.AllCurves].LocKey = "UNREADABLE_STRING_1";
      items[ToolpathSelectionMode.AllCurves].Name = "CProToggleToolStripMenuItemSelectAllContoursMode";
      items[ToolpathSelectionMode.AllCurves].ImageChecked = GALDELIO.Core.UI.Common.CoreResources.Icons.Select_Toolpath_AllCurves.ToBitmap();
      items[ToolpathSelectionMode.AllCurves].ImageUnchecked = GALDELIO.Core.UI.Common.CoreResources.Icons.Select_Toolpath_AllCurves.ToBitmap();
      items[ToolpathSelectionMode.AllCurves].LocKeyToolTip = "IDS_TB_ALL_CURVES";

      items[ToolpathSelectionMode.SingleCurve] = new CProToggleToolStripMenuItem();
      items[ToolpathSelectionMode.SingleCurve].LocKey = "IDS_TB_SINGLE_CURVE";
      items[ToolpathSelectionMode.SingleCurve].Name = "UNREADABLE_STRING_2";
      items[ToolpathSelectionMode.SingleCurve].ImageChecked = GALDELIO.Core.UI.Common.CoreResources.Icons.Select_Toolpath_SingleCurve.ToBitmap();
      items[ToolpathSelectionMode.SingleCurve].ImageUnchecked = GALDELIO.Core.UI.Common.CoreResources.Icons.Select_Toolpath_SingleCurve.ToBitmap();
      items[ToolpathSelectionMode.SingleCurve].LocKeyToolTip = "IDS_TB_SINGLE_CURVE";

      items[ToolpathSelectionMode.Element] = new CProToggleToolStripMenuItem();
      items[ToolpathSelectionMode.Element].LocKey = "UNREADABLE_STRING_3";
      items[ToolpathSelectionMode.Element].Name = "UNREADABLE_STRING_4";
      items[ToolpathSelectionMode.Element].ImageChecked = GALDELIO.Core.UI.Common.CoreResources.Icons.Select_Toolpath_Element.ToBitmap();
      items[ToolpathSelectionMode.Element].ImageUnchecked = GALDELIO.Core.UI.Common.CoreResources.Icons.Select_Toolpath_Element.ToBitmap();
      items[ToolpathSelectionMode.Element].LocKeyToolTip = "UNREADABLE_STRING_5";

      CProStackedToggleButton toReturn = new CProStackedToggleButton();
      // Exclusive toggling keeps one item checked at a time, which the tooltip copy in
      // switchSelectionMode depends on.
      toReturn.ToggleMode = ToggleMode.Exclusive;
      toReturn.LocKeyToolTip = "UNREADABLE_STRING_6";
      toReturn.Name = "UNREADABLE_STRING_7";

      foreach (KeyValuePair<ToolpathSelectionMode, CProToggleToolStripMenuItem> entry in items) {
        entry.Value.CheckOnClick = true;
        entry.Value.Tag = entry.Key;
        toReturn.DropDownItems.Add(entry.Value);
      }

      // SingleCurve is the default when no value is stored for this parameter.
      ToolpathSelectionMode selectedMode = ToolpathSelectionMode.SingleCurve;
      PreferencesController preferences = UILogicController.PreferencesController;
      if (preferences.IsValueFound(null, (int)theDefaultValueParameter)) {
        selectedMode = (ToolpathSelectionMode)preferences.GetIntegerValue(null, (int)theDefaultValueParameter);
      }
      // A stored integer must map to one of the three dictionary keys; any other value makes this
      // lookup throw KeyNotFoundException.
      items[selectedMode].Checked = true;
      toReturn.FocusedItem = items[selectedMode];

      // The label is cleared so the button shows only the focused item's image, the same state
      // that switchSelectionMode restores on each change.
      toReturn.LocKey = string.Empty;
      toReturn.Text = string.Empty;
      return toReturn;
    }

    #region Point picking of the polygon editor
    /// <summary>Whether the polygon editor picks a document's third point; this build has no such picking.</summary>
    public static bool IsPoint3PickingEnabled {
      get { return false; }
    }

    /// <summary>
    /// Plain auto-property; setting it does not change the views, the buttons or the stored
    /// preferences.
    /// </summary>
    public ToolpathSelectionMode PointSelectionMode { get; set; }

    /// <summary>
    /// Plain auto-property; nothing in this class reads it before setting a selection mode.
    /// </summary>
    public bool IsPickingLocked { get; set; }
    #endregion
  }
}
