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
        public OperationUICustomization(ToolStripController theToolStripController, MenuStripController theMenuStripController, UICustomizationController theUICustomizationController): base((int)LogicCommandStates.Id.ID_CMD_UICUSTOMIZATION) {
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
            aFormUICust.SetCommands += OnSetCommands;
            aFormUICust.SetKeyboardCommands += OnSetKeyboardCommands;
            aFormUICust.FillShortCutTextBoxes += OnFillShortCutTextBox;
            aFormUICust.SetNewShortCut += OnSetNewShortCut;
            aFormUICust.ShowToolTipsOnToolStrips += OnShowToolTipsOnToolStrips;
            aFormUICust.SymbolSizeChanged += OnSymbolSizeChanged;
            aFormUICust.ToolbarButtonStyleChanged += OnToolbarButtonStyleChanged;

            // Initial contents are filled from current controller state; startOperation refreshes
            // the strips and list boxes again on each start.
            aFormUICust.FillListBoxes(myUICustomizationController.GetEditableNodes(), myUICustomizationController.Categories);
            aFormUICust.SetShowScreenTipsOnToolbarsChb(myToolStripController.GetShowToolTipsOnToolStripsState());
            aFormUICust.SetSymbolScalingCbb(myToolStripController.GetSymbolScaling());
            aFormUICust.SetToolStripButtonStyleIndexCbb(myToolStripController.GetToolStripDisplayStyle());
            aFormUICust.SetToolStripsToListView(myToolStripController.ToolStrips);
        }

        #endregion Construction

        #region Events

        /// <summary>
        /// On add layout to the list box handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void OnAddLayoutsToListBox(object theSender, LayoutEventArgs theArgs) {
            PreferencesController aPrefController = UILogicController.PreferencesController;
            ListBox aListBox = theArgs.ListBox;
            aListBox.Items.Clear();

            List<string> aLayoutKeys = UILogicController.LayoutController.LayoutKeys;
            bool isDefaultLayoutEditable = UILogicController.LayoutController.DefaultLayoutsEditable;

            // The list box holds display names, not keys; the other handlers map back through
            // GetLayoutKey.
            foreach (string aLayoutKey in aLayoutKeys) {
                // default layouts are only added if default layouts are editable,
                // else they are hidden for the enduser.
                bool isDefaultLayout = UILogicController.LayoutController.GetLayoutDefaultFlag(aLayoutKey);
                if (isDefaultLayout && !isDefaultLayoutEditable) {
                    continue;
                }

                // then add the layout name which should be displayed in combobox
                String aDisplayName = UILogicController.LayoutController.GetLayoutName(aLayoutKey);
                aListBox.Items.Add(aDisplayName);
            }
        }

        /// <summary>
        /// On change toolstrip visibility handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The listview item event arguments.</param>
        private void OnChangeToolStripVisibility(object TheSender, ListViewItemEventArgs theArgs) {
            myToolStripController.ChangeToolStripVisibility(theArgs.ListViewItem);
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
                // Create a new Toolbar and save it under "<Name of Toolstrip>_current"
                String aKey = aFrm.NewToolStripName + "_current"; // formatting the newToolStripName the correct way, so that it's recognizable in the Serializing methods
                String aName = aFrm.NewToolStripName;
                bool aSuccess = UILogicController.LayoutController.CreateNewToolbar(aKey, aName);
                // The list view is only updated when the layout controller accepted the new
                // toolbar, keeping both in step.
                if (aSuccess) {
                    ((FormUICustomization)OperationView).AddNewToolStrip(aFrm.NewToolStripName + "_current", aFrm.NewToolStripName);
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

            // get the technical name based on display name
            if (!UILogicController.LayoutController.LayoutNameExists(aDisplayName)) {
                return;
            }
            string aKey = UILogicController.LayoutController.GetLayoutKey(aDisplayName);

            UILogicController.LayoutController.RemoveLayout(aKey);

            theArgs.ListBox.Items.Remove(aDisplayName);
            PreferencesController aPrefController = UILogicController.PreferencesController;

            // remove layout also as last layout 
            if (UILogicController.LayoutController.LastLayout == aKey) {
                UILogicController.LayoutController.LastLayout = LayoutController.ModifiedLayoutKey;
            }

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
            (OperationView as FormUICustomization).FillShortCutsInTextBox(myUICustomizationController.GetEditableNodes());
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

            // IsLayoutNameOk is passed to the rename dialog to validate the new name; SelectedItem
            // must be non-null here.
            FormRenameLayout aFrm = new FormRenameLayout(IsLayoutNameOk, aSelectedItem.ToString());
            if (aFrm.ShowDialog() == DialogResult.OK) {
                PreferencesController aPrefController = UILogicController.PreferencesController;

                // The key is looked up by the old display name before renaming, since the new name
                // does not map to a key yet.
                String aLayoutKey = UILogicController.LayoutController.GetLayoutKey(aSelectedItem.ToString());
                UILogicController.LayoutController.SetLayoutName(aLayoutKey, aFrm.LayoutName);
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
            // An empty name is replaced by a freshly created layout key so the layout is always
            // saved under some name.
            if (string.IsNullOrEmpty(aLayoutName)) {
                aLayoutName = UILogicController.LayoutController.CreateNewLayoutKey();
            }

            UILogicController.LayoutController.SaveCurrentLayout(aLayoutName);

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
            return (!string.IsNullOrEmpty(theLayoutName) && !UILogicController.LayoutController.LayoutNameExists(theLayoutName));
        }

        /// <summary>
        /// On set commands handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void OnSetCommands(object theSender, EventArgs theArgs) {
            (OperationView as FormUICustomization).SetNodesInListBox(myUICustomizationController.GetEditableNodes());
        }

        /// <summary>
        /// On keyboard set commands handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void OnSetKeyboardCommands(object theSender, EventArgs theArgs) {
            (OperationView as FormUICustomization).SetKeyboardNodesInListBox(myUICustomizationController.GetEditableNodes());
        }

        /// <summary>
        /// On set new shortcut handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The new shortcut event arguments.</param>
        private void OnSetNewShortCut(object theSender, NewShortCutEventArgs theArgs) {
            Keys aShortCut = theArgs.ShortCut;
            DisplayItemContainer aDisplayItemContainer = theArgs.DisplayItemContainer;

            // The shortcut is stored as the Keys enum text, e.g. Keys.Control | Keys.S becomes "S,
            // Control".
            aDisplayItemContainer.ShortCut = aShortCut.ToString();
            myMenuStripController.SetNewShortCut(aDisplayItemContainer);
        }

        /// <summary>
        /// On show tooltips on toolstrips.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The event arguments.</param>
        private void OnShowToolTipsOnToolStrips(object theSender, CheckStateEventArgs theArgs) {
            myToolStripController.ShowScreenTipsOnToolbars(theArgs.CheckState);
        }

        /// <summary>
        /// On change symbol size handler.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">The state index event arguments.</param>
        private void OnSymbolSizeChanged(object theSender, StateIndexEventArgs theArgs) {
            // Tool strips and menus are resized independently; each raises its own modified
            // notification only when its change succeeded.
            bool success = myToolStripController.ChangeSymbolSize(theArgs.State);
            if (success) {
                myToolStripController.LayoutModifiedEventHandler(null, null);
            }
            success = myMenuStripController.ChangeSymbolSize(theArgs.State);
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
            bool success = myToolStripController.ChangeToolBarButtonStyle(theArgs.State);
            if (success) {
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

            ((FormUICustomization)OperationView).SetToolStripsToListView(myToolStripController.ToolStrips);
            ((FormUICustomization)OperationView).UpdateListBoxes(myUICustomizationController.GetEditableNodes(), myUICustomizationController.Categories);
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
            myToolStripController.Save();
            myToolStripController.DisconnectEvents();

            myMenuStripController.Save();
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
