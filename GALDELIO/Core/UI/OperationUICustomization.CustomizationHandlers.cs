using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.Customization;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI {

    /// <summary>
    /// OperationUICustomization
    /// </summary>
    public class OperationUICustomization: OperationController {

        #region Variables

        /// <summary>
        /// The tool strip controller.
        /// </summary>
        private ToolStripController myToolStripController;

        /// <summary>
        /// The menu strip controller.
        /// </summary>
        private MenuStripController myMenuStripController;

        /// <summary>
        /// The ui customization controller.
        /// </summary>
        private UICustomizationController myUICustomizationController;

        #endregion Variables

        #region Construction

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public OperationUICustomization(ToolStripController theToolStripController, MenuStripController theMenuStripController, UICustomizationController theUICustomizationController): base((int)OperationID.UICustomization) {
            myToolStripController = theToolStripController;
            myMenuStripController = theMenuStripController;
            myUICustomizationController = theUICustomizationController;

            // The form is created once per operation instance and reused on every start, so
            // handlers are attached here exactly once.
            FormUICustomization aFormUICust = new FormUICustomization();
            base.OperationView = aFormUICust;

            aFormUICust.AddLayoutsToListBox += OnAddLayoutsToListBox;
            aFormUICust.ChangeToolStripVisibility += OnChangeToolStripVisibility;
            aFormUICust.CreateNewToolStrip += OnCreateNewToolStrip;
            aFormUICust.DeleteSelectedLayout += OnDeleteSelectedLayout;
            aFormUICust.DeleteToolStrip += OnDeleteToolStrip;
            aFormUICust.RenameLayout += OnRenameLayout;
            aFormUICust.RenameToolStrip += OnRenameToolStrip;
            aFormUICust.SaveLayout += OnSaveLayout;
            aFormUICust.SaveLayoutAs += OnSaveLayoutAs;
            aFormUICust.CategoryChanged += OnSetCommands;
            aFormUICust.SetKeyboardCommands += OnSetKeyboardCommands;
            aFormUICust.FillShortCutTextBoxes += OnFillShortCutTextBox;
            aFormUICust.SetNewShortCut += OnSetNewShortCut;
            aFormUICust.ShowToolTipsOnToolStrips += OnShowToolTipsOnToolStrips;
            aFormUICust.ShowShortCutKeysOnScreenTips += OnShowShortCutKeysOnScreenTips;
            aFormUICust.SymbolSizeChanged += OnSymbolSizeChanged;
            aFormUICust.ToolbarButtonStyleChanged += OnToolbarButtonStyleChanged;

            // Initial contents are filled from current controller state; startOperation refreshes
            // the strips and list boxes again on each start.
            aFormUICust.FillCategoriesAndLayoutsListBoxes(myUICustomizationController.GetCategories());
            aFormUICust.SetShowScreenTipsOnToolbarsChb(myToolStripController.ShowToolTipsOnToolbars);
            aFormUICust.SetShowShortCutKeysOnScreenTipsChb(myToolStripController.ShowShortCutKeysOnToolTips);
            aFormUICust.SetSymbolScalingCbb(myToolStripController.SymbolScaling);
            // The form reports the button style as its combo index plus one.
            aFormUICust.SetToolStripButtonStyleIndexCbb(myToolStripController.ButtonStyle - 1);
            aFormUICust.SetToolStripsToListView(myToolStripController.GetToolstripNameAndVisibility());
        }

        #endregion Construction

        #region Events

        /// <summary>
        /// On add layout to the list box handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void OnAddLayoutsToListBox(object theSender, LayoutEventArgs theArgs) {
            ListBox aListBox = theArgs.ListBox;
            aListBox.Items.Clear();

            // The list box holds the names of the user layouts.
            foreach (string aLayoutName in myUICustomizationController.GetUserLayouts()) {
                aListBox.Items.Add(aLayoutName);
            }
        }

        /// <summary>
        /// On change toolstrip visibility handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The listview item event arguments.</param>
        private void OnChangeToolStripVisibility(object TheSender, ListViewItemEventArgs theArgs) {
            myToolStripController.SetToolstripVisibility(theArgs.ListViewItem.Tag as string, theArgs.ListViewItem.Checked);
            // Notifies that the layout changed so it is treated as modified.
            myToolStripController.LayoutModifiedEventHandler(null, null);
        }

        /// <summary>
        /// On create new toolstrip handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void OnCreateNewToolStrip(object theSender, EventArgs theArgs) {
            FormNewToolStrip aFrm = new FormNewToolStrip(myToolStripController.GetNewToolStripName());
            DialogResult aResult = aFrm.ShowDialog(UILogicController.MainFrame);

            if (aResult == DialogResult.OK) {
                // The list view is only updated when the tool strip controller accepted the new
                // toolbar, keeping both in step.
                if (myToolStripController.CreateNewToolStrip(aFrm.NewToolStripName)) {
                    ((FormUICustomization)OperationView).AddNewToolStrip(aFrm.NewToolStripName, aFrm.NewToolStripName);
                    myToolStripController.LayoutModifiedEventHandler(null, null);
                }
            }
        }

        /// <summary>
        /// On delete selected layout handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The layout event arguments.
        /// </param>
        private void OnDeleteSelectedLayout(object theSender, LayoutEventArgs theArgs) {
            String aDisplayName = theArgs.LayoutName;

            if (!UILogicController.LayoutController.IsLayoutNameExists(aDisplayName)) {
                return;
            }

            myUICustomizationController.RemoveLayout(aDisplayName);

            theArgs.ListBox.Items.Remove(aDisplayName);

            // Update the list of available custom layouts
            UILogicController.LayoutController.UpdateCustomLayoutsItems();
        }

        /// <summary>
        /// On delete toolstrip handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The listview item event arguments.</param>
        private void OnDeleteToolStrip(object theSender, ListViewItemEventArgs theArgs) {

            String aMessage = string.Format(TranslationController.tr("MSG_DELETE_TOOLSTRIP", this), theArgs.ListViewItem.Text);
            DialogResult aResult = CProMessageBox.ShowDialogOn(OperationView as FormUICustomization, TranslationController.tr("FRM_DELETE_TOOLSTRIP", this), aMessage, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (aResult == DialogResult.Yes) {
                // The list view item's Tag holds the toolbar key; its Text is only the display
                // name.
                UILogicController.LayoutController.DeleteToolbarFromCurrentLayout((string)theArgs.ListViewItem.Tag);
                theArgs.ListViewItem.Remove();

                myToolStripController.LayoutModifiedEventHandler(null, null);
            }
        }

        /// <summary>
        /// On fill shortcut combobox handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void OnFillShortCutTextBox(object theSender, EventArgs theArgs) {
            FormUICustomization aForm = (FormUICustomization)OperationView;
            aForm.SetShortCut(myUICustomizationController.GetShortCut(aForm.SelectedCommand));
        }

        /// <summary>
        /// On rename layout handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The layout event arguments.
        /// </param>
        private void OnRenameLayout(object theSender, LayoutEventArgs theArgs) {
            ListBox aListBox = theArgs.ListBox;
            object aSelectedItem = aListBox.SelectedItem;

            // Without a selection there is nothing to rename. IsLayoutNameOk is passed to the
            // rename dialog to validate the new name.
            if (aSelectedItem == null) {
                return;
            }
            FormRenameLayout aFrm = new FormRenameLayout(IsLayoutNameOk, aSelectedItem.ToString());
            if (aFrm.ShowDialog() == DialogResult.OK) {
                myUICustomizationController.RenameLayout(aSelectedItem.ToString(), aFrm.LayoutName);
                int aIndex = aListBox.SelectedIndex;

                // Remove and insert at the same index keeps the entry's position and reselect
                // order in the list box.
                aListBox.Items.RemoveAt(aIndex);
                aListBox.Items.Insert(aIndex, aFrm.LayoutName);

                UILogicController.LayoutController.UpdateCustomLayoutsItems();
            }
        }

        /// <summary>
        /// On rename toolstrip handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The listview item event arguments.</param>
        private void OnRenameToolStrip(object theSender, ListViewItemEventArgs theArgs) {
            FormRenameToolStrip aFrm = new FormRenameToolStrip(theArgs.ListViewItem.Text);
            DialogResult aResult = aFrm.ShowDialog(UILogicController.MainFrame);

            if (aResult == DialogResult.OK) {
                // Rename Toolstrip with aFrm.NewToolStripName

                // if ToolStrip with aFrm.NewToolStripName already exists don't rename, else OnClose lock will be hold till error-Msg is confirmed
                bool success = myToolStripController.RenameToolStrip((string)theArgs.ListViewItem.Tag, aFrm.NewToolStripName);
                if (!success) {
                    MessageBox.Show("This name is already in use.", "Information",MessageBoxButtons.OK, MessageBoxIcon.Information);
                } else {
                    theArgs.ListViewItem.Text = aFrm.NewToolStripName;
                    // The Tag is the strip's name, by which visibility, rename and delete find it.
                    theArgs.ListViewItem.Tag = aFrm.NewToolStripName;
                    myToolStripController.LayoutModifiedEventHandler.Invoke(null, null);
                }
            }
        }

        /// <summary>
        /// On save layout handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The layout event arguments.
        /// </param>
        private void OnSaveLayout(object theSender, LayoutEventArgs theArgs) {
            String aLayoutName = theArgs.LayoutName;
            // An empty name is replaced by a generated custom layout name so the layout is always
            // saved under some name.
            if (string.IsNullOrEmpty(aLayoutName)) {
                aLayoutName = UILogicController.LayoutController.GetCustomLayoutName();
            }

            UILogicController.LayoutController.SaveToLayout(aLayoutName);

            // Avoid duplicate entries when overwriting an existing layout with the same name.
            if (!theArgs.ListBox.Items.Contains(aLayoutName)) {
                theArgs.ListBox.Items.Add(aLayoutName);
            }

            theArgs.ListBox.SelectedItem = aLayoutName;
        }

        /// <summary>
        /// On save layout as handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The layout event arguments.
        /// </param>
        private void OnSaveLayoutAs(object theSender, LayoutEventArgs theArgs) {
            string aOldLayoutName = string.Empty;
            // Save As reuses OnSaveLayout with the chosen name; the dialog rejects empty or
            // existing names through IsLayoutNameOk.
            FormSaveLayoutAs aFrm = new FormSaveLayoutAs(IsLayoutNameOk, UILogicController.LayoutController.GetCustomLayoutName());
            if (aFrm.ShowDialog() == DialogResult.OK) {
                OnSaveLayout(theSender, new LayoutEventArgs(aFrm.LayoutName, theArgs.ListBox));
            }
        }

        /// <summary>
        /// Layout name already exists handler.
        /// </summary>
        /// <param name="theLayoutName">The layout name.</param>
        /// <returns>
        /// Return true on success, else false.
        /// </returns>
        private bool IsLayoutNameOk(string theLayoutName) {
            // A name is acceptable only if non-empty and not already used by another layout.
            return (!string.IsNullOrEmpty(theLayoutName) && !UILogicController.LayoutController.IsLayoutNameExists(theLayoutName));
        }

        /// <summary>
        /// On set commands handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void OnSetCommands(object theSender, EventArgs theArgs) {
            (OperationView as FormUICustomization).SetCommandNames(myUICustomizationController.MenuItems.Values);
        }

        /// <summary>
        /// On keyboard set commands handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void OnSetKeyboardCommands(object theSender, EventArgs theArgs) {
            (OperationView as FormUICustomization).SetKeyboardNodesInListBox(myUICustomizationController.MenuItems.Values);
        }

        /// <summary>
        /// On set new shortcut handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The new shortcut event arguments.</param>
        private void OnSetNewShortCut(object theSender, NewShortCutEventArgs theArgs) {
            myMenuStripController.SetShortCut(theArgs.Item.Name, theArgs.ShortCut);
            // Tooltips of both menus and tool strips are refreshed because they can show the
            // shortcut keys.
            myMenuStripController.UpdateTooltips();
            myToolStripController.UpdateTooltips();
        }

        /// <summary>
        /// On show tooltips on toolstrips.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void OnShowToolTipsOnToolStrips(object theSender, CheckStateEventArgs theArgs) {
            myToolStripController.ShowToolTipsOnToolbars = theArgs.CheckState;
        }

        /// <summary>
        /// Shows short cut info on tool strips and menu items.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The check state event arguments.</param>
        private void OnShowShortCutKeysOnScreenTips(object theSender, CheckStateEventArgs theArgs) {
            myToolStripController.ShowShortCutKeysOnToolTips = theArgs.CheckState;
            myMenuStripController.ShowShortCutKeysOnScreenTips(theArgs.CheckState);
        }

        /// <summary>
        /// On change symbol size handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The state index event arguments.</param>
        private void OnSymbolSizeChanged(object theSender, StateIndexEventArgs theArgs) {
            // Tool strips and menus are resized independently; each raises its own modified
            // notification only when its change succeeded.
            // The layout-modified notification fires only when the scaling really changes.
            if (myToolStripController.SymbolScaling != theArgs.State) {
                myToolStripController.SymbolScaling = theArgs.State;
                myToolStripController.LayoutModifiedEventHandler(null, null);
            }
            bool success = myMenuStripController.ChangeSymbolSize(theArgs.State);
            if (success) {
                myMenuStripController.LayoutModifiedEventHandler(null, null);
            }

        }

        /// <summary>
        /// On change button style handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The state index event arguments.</param>
        private void OnToolbarButtonStyleChanged(object theSender, StateIndexEventArgs theArgs) {
            if (myToolStripController.ButtonStyle != theArgs.State) {
                myToolStripController.ButtonStyle = theArgs.State;
                myToolStripController.LayoutModifiedEventHandler(null, null);
            }
        }

        #endregion Events

        #region OperationController

        /// <summary>
        /// Internally called when a operation is about to be started.
        /// </summary>
        protected override void startOperation() {
            
            // Events are connected for the dialog's lifetime and disconnected in stopOperation.
            myToolStripController.ConnectEvents();
            myMenuStripController.ConnectEvents();

            ((FormUICustomization)OperationView).SetToolStripsToListView(myToolStripController.GetToolstripNameAndVisibility());
            ((FormUICustomization)OperationView).UpdateCategoriesAndLayoutsListBoxes(myUICustomizationController.GetCategories());
            OperationView.ShowView(UILogicController.MainFrame);
        }

        /// <summary>
        /// Internally called when a operation is aborted.
        /// </summary>
        protected override void abortOperation() {
        }

        /// <summary>
        /// Internally called when a operation is about to be commited.
        /// </summary>
        protected override void commitOperation() {
        }

        /// <summary>
        /// Internally called when a operation is about to be stopped.
        /// </summary>
        protected override void stopOperation() {
            // All persistence happens on stop, not commit, so changes are saved whether the dialog
            // ended by commit or abort.
            UILogicController.LayoutController.Save();
            myUICustomizationController.Save();
            myToolStripController.DisconnectEvents();
            myMenuStripController.DisconnectEvents();

            // The serialized menu tree is stored in preferences before the final synchronize so it
            // is included in the persisted values.
            UILogicController.PreferencesController.MenuNode = UIFactory.Instance.Serialize();
            UILogicController.PreferencesController.SynchronizeToTransientValues(true);
        }

        /// <summary>
        /// Internally called when a operation is about to be resumed.
        /// </summary>
        protected override void resumeOperation() {
        }

        /// <summary>
        /// Internally called when a operation is about to be suspended.
        /// </summary>
        protected override void suspendOperation() {
        }

        /// <summary>
        /// The return value of the operation as a <see cref="string"/>.
        /// </summary>
        /// <returns></returns>
        public override string ToString() {
            return OperationStack.ToString(this);
        }
        #endregion OperationController         
    }
}
