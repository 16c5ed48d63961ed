/*
 * Adds a three-way toolpath selection mode switcher to the toolbars of the 2D CAM view and the
 * machining view, and pushes the chosen mode into the matching view controllers. Each switcher
 * starts on the mode read from preferences, or on separated curve when nothing is stored. The
 * constructor then applies that mode at once, so the views match the button. Clicks go through one
 * handler per view into switchSelectionMode, which updates the views and saves the mode under that
 * view's own parameter. Only the machining switcher is kept in a field, so it alone can be set or
 * enabled from outside.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.Pritalio.UI
{
    internal class ToolpathSelectionController
    {
        /// <summary>
        /// Assigned at the end of the constructor; SetSelectionModeOfMachiningView and
        /// EnableSelectionModeOfMachiningView both use it.
        /// </summary>
        private CProStackedToggleButton myMachiningViewSelectionModeSwitcher;

        public ToolpathSelectionController()
        {
            var camToolStrip = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2D.View;
            var camToolpathSelectionModeSwitcher = createModeSwitcherControl(Parameter.ToolpathSelectionModeCamView);
            camToolStrip.Toolstrip.Items.Add(camToolpathSelectionModeSwitcher);
            camToolpathSelectionModeSwitcher.NotifyDropDownItem += onModeChangedCamView;

            // FocusedItem was already set to the stored or default mode by
            // createModeSwitcherControl. This call pushes that mode into the 2D views and writes
            // it back to preferences before any click happens.
            switchSelectionMode(
                ViewType.ViewType2D,
                (ToolpathSelectionMode)camToolpathSelectionModeSwitcher.FocusedItem.Tag,
                Parameter.ToolpathSelectionModeCamView);

            var machiningToolStrip = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine.View;
            var machiningToolpathSelectionModeSwitcher = createModeSwitcherControl(Parameter.ToolpathSelectionModeMachView);
            machiningToolStrip.Toolstrip.Items.Add(machiningToolpathSelectionModeSwitcher);
            machiningToolpathSelectionModeSwitcher.NotifyDropDownItem += onModeChangedMachView;

            switchSelectionMode(
                ViewType.ViewTypeMachining,
                (ToolpathSelectionMode)machiningToolpathSelectionModeSwitcher.FocusedItem.Tag,
                Parameter.ToolpathSelectionModeMachView);

            myMachiningViewSelectionModeSwitcher = machiningToolpathSelectionModeSwitcher;
        }

        public void SetSelectionModeOfMachiningView(ToolpathSelectionMode theMode)
        {
            // Every item is unchecked first, and only the item whose Tag equals theMode is checked
            // and focused. A mode with no item leaves all items unchecked and the focus unchanged.
            // This method does not itself call switchSelectionMode or save the preference.
            foreach (CProToggleToolStripMenuItem aUiElement in myMachiningViewSelectionModeSwitcher.DropDown.Items)
            {
                ((ToolStripMenuItem)aUiElement).Checked = false;

                if ((ToolpathSelectionMode)aUiElement.Tag == theMode)
                {
                    myMachiningViewSelectionModeSwitcher.FocusedItem = aUiElement;
                    ((ToolStripMenuItem)aUiElement).Checked = true;
                }
            }
        }

        /// <summary>
        /// Write-only; toggles whether the machining switcher can be used, and leaves the CAM
        /// switcher unaffected.
        /// </summary>
        public bool EnableSelectionModeOfMachiningView
        {
            set { myMachiningViewSelectionModeSwitcher.Enabled = value; }
        }

        private void onModeChangedCamView(object theSender, ToolStripItemClickedEventArgs theArgs)
        {
            switchSelectionMode(
                ViewType.ViewType2D,
                (ToolpathSelectionMode)theArgs.ClickedItem.Tag,
                Parameter.ToolpathSelectionModeCamView);
        }

        private void onModeChangedMachView(object theSender, ToolStripItemClickedEventArgs theArgs)
        {
            switchSelectionMode(
                ViewType.ViewTypeMachining,
                (ToolpathSelectionMode)theArgs.ClickedItem.Tag,
                Parameter.ToolpathSelectionModeMachView);
        }

        private void switchSelectionMode(ViewType theViewType, ToolpathSelectionMode theMode, Parameter theParameterToSave)
        {
            // Views returned for the view type that are not ViewController are skipped. The
            // preference is written with a null section, the same way createModeSwitcherControl
            // reads it, so the next switcher built for this parameter starts on this mode.
            foreach (var aView in UILogicController.DisplayController.DisplayViews(theViewType))
            {
                if (aView is ViewController)
                {
                    ((ViewController)aView).ToolpathSelection = theMode;
                }
            }

            // Store the value of the toggle-switcher into a config file.
            UILogicController.PreferencesController.SetValue(null, (int)theParameterToSave, (int)theMode);
        }

        private static CProStackedToggleButton createModeSwitcherControl(Parameter theDefaultValueParameter)
        {
            #region cool stuff

            // One menu item per mode. Each item uses the same icon whether checked or unchecked,
            // so only the Checked state tells them apart.
            var items = new Dictionary<ToolpathSelectionMode, CProToggleToolStripMenuItem>
            {
                {ToolpathSelectionMode.WholeToolpath, new CProToggleToolStripMenuItem()},
                {ToolpathSelectionMode.SeperatedCurve, new CProToggleToolStripMenuItem()},
                {ToolpathSelectionMode.Element, new CProToggleToolStripMenuItem()},
            };
            items[ToolpathSelectionMode.WholeToolpath].Text = "MNU_OBJECT_TEXT";
            items[ToolpathSelectionMode.WholeToolpath].Name = "mnuObjectText";
            items[ToolpathSelectionMode.WholeToolpath].ImageChecked =
                Core.UI.Common.CoreResources.Icons.Select_Toolpath_AllCurves.ToBitmap();
            items[ToolpathSelectionMode.WholeToolpath].ImageUnchecked =
                Core.UI.Common.CoreResources.Icons.Select_Toolpath_AllCurves.ToBitmap();
            items[ToolpathSelectionMode.WholeToolpath].ToolTipText =
                "MNU_SET_TOOLPATH_SELECTION_MODE_WHOLE_TOOLPATH_OBJECT_SELECTION_TOOL_TIP_TEXT";

            items[ToolpathSelectionMode.SeperatedCurve].Text = "MNU_CURVE_TEXT";
            items[ToolpathSelectionMode.SeperatedCurve].Name = "mnuCurveText";
            items[ToolpathSelectionMode.SeperatedCurve].ImageChecked =
                Core.UI.Common.CoreResources.Icons.Select_Toolpath_SingleCurve.ToBitmap();
            items[ToolpathSelectionMode.SeperatedCurve].ImageUnchecked =
                Core.UI.Common.CoreResources.Icons.Select_Toolpath_SingleCurve.ToBitmap();
            items[ToolpathSelectionMode.SeperatedCurve].ToolTipText =
                "MNU_SET_TOOLPATH_SELECTION_MODE_SEPARATED_CURVE_SELECTION_TOOL_TIP_TEXT";

            items[ToolpathSelectionMode.Element].Text = "MNU_ELEMENT_TEXT";
            items[ToolpathSelectionMode.Element].Name = "mnuElementText";
            items[ToolpathSelectionMode.Element].ImageChecked =
                Core.UI.Common.CoreResources.Icons.Select_Toolpath_Element.ToBitmap();
            items[ToolpathSelectionMode.Element].ImageUnchecked =
                Core.UI.Common.CoreResources.Icons.Select_Toolpath_Element.ToBitmap();
            items[ToolpathSelectionMode.Element].ToolTipText =
                "MNU_SET_TOOLPATH_SELECTION_MODE_ELEMENTAL_SELECTION_TOOL_TIP_TEXT";
            #endregion

            var switcher = new CProStackedToggleButton();
            switcher.ToggleMode = ToggleMode.KeepLastSelection;
            switcher.ToolTipText = "MNU_SET_TOOLPATH_SELECTION_MODE_TOOL_TIP_TEXT";
            switcher.Name = "mnuSetSoolpathSelectionSodeTooltipText";

            var mainFrame = (FormMainFrame)UILogicController.MainFrame;

            foreach (var aToolpathMode in items)
            {
                aToolpathMode.Value.CheckOnClick = true;
                // The Tag carries the mode. The click handlers, the constructor and
                // SetSelectionModeOfMachiningView cast it back to ToolpathSelectionMode, so every
                // item must be tagged before it is used.
                aToolpathMode.Value.Tag = aToolpathMode.Key;
                switcher.DropDownItems.Add(aToolpathMode.Value);
            }

            // Separated curve is the fallback when no integer is stored under the parameter. A
            // stored integer is cast to ToolpathSelectionMode and looked up in items, so it must
            // be one of the three modes or the dictionary lookup throws KeyNotFoundException.
            var currentMode = ToolpathSelectionMode.SeperatedCurve;
            var preferences = UILogicController.PreferencesController;
            if (preferences.IsValueFound(null, (int)theDefaultValueParameter))
            {
                currentMode = (ToolpathSelectionMode)preferences.GetIntegerValue(null, (int)theDefaultValueParameter);
            }

            var currentModeMenuItem = items[currentMode];
            currentModeMenuItem.Checked = true;
            // The constructor reads FocusedItem.Tag right after this method returns, so the
            // focused item must be set here.
            switcher.FocusedItem = currentModeMenuItem;
            switcher.ToolTipText = switcher.ToolTipText;

            return switcher;
        }
    }
}
