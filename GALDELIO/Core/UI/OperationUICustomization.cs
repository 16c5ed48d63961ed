using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using TR = GALDELIO.Core.Utility.TranslationController;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Operation that lets the user customize layouts, tool strips and shortcuts.
    /// </summary>
    public class OperationUICustomization : OperationController
    {

        #region callbacks

        /// <summary>
        /// Fills the list box with the user defined layouts.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs"> LayoutEventArgs stored the ListBox to fill.</param>
        private void onAddLayoutsToListBox(object theSender, LayoutEventArgs theArgs)
        {
            ListBox l_ListBox = (ListBox)theArgs.ListBox;
            l_ListBox.Items.Clear();
            // The list is cleared first, so calling this again rebuilds it without duplicates.
            foreach (string l_LayoutName in UILogicController.UICustomizer.GetUserLayouts())
            {
                l_ListBox.Items.Add(l_LayoutName);
            }
        }

        /// <summary>
        /// Changes the visibility of a tool strip.
        /// </summary>
        /// <param name="TheSender"> Sender object.</param>
        /// <param name="theArgs">ListViewItemEventArgs stored the item which check box is pressed.</param>
        private void onChangeToolStripVisibility(object TheSender, ListViewItemEventArgs theArgs)
        {
            // The Tag is the tool strip name; the Checked state becomes its new visibility.
            UILogicController.ToolStripCustomizer.SetToolstripVisibility(theArgs.ListViewItem.Tag as string, theArgs.ListViewItem.Checked);
            // Called with null arguments only to notify that the layout changed.
            UILogicController.ToolStripCustomizer.LayoutModifiedEventHandler(null, null);
        }

        /// <summary>
        /// Create a new tool strip and add it to layout.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">System.EventArgs stored davailable arguments / parameters</param>
        private void onCreateNewToolStrip(object theSender, EventArgs theArgs)
        {
            FormNewToolStrip l_FormNewTS = new FormNewToolStrip(UILogicController.ToolStripCustomizer.GetNewToolStripName());
            if (DialogResult.OK == l_FormNewTS.ShowDialog(UILogicController.MainFrame))
            {
                string l_NewToolStripName = l_FormNewTS.NewToolStripName;
                // A false result shows the error message and adds nothing to the view, so the list
                // only shows tool strips that were really created.
                if (UILogicController.ToolStripCustomizer.CreateNewToolStrip(l_NewToolStripName))
                {
                    (OperationView as FormUICustomization).AddNewToolStrip(l_NewToolStripName, l_NewToolStripName);
                    UILogicController.ToolStripCustomizer.LayoutModifiedEventHandler(null, null);
                }
                else
                {
                    CProMessageBox.ShowDialogOn(OperationView as FormUICustomization, StringTable.ToolstripErrMsgTitle,
                        StringTable.ToolstripErrMsgText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Delete a layout.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">LayoutEventArgs stored ListBox just for access</param>
        private void onDeleteSelectedLayout(object theSender, LayoutEventArgs theArgs)
        {
            string l_LayoutName = (string)theArgs.LayoutName;
            // Deletes nothing when the name is unknown, so a stale or empty selection is ignored.
            if (true == UILogicController.LayoutController.IsLayoutNameExists(l_LayoutName))
            {
                UILogicController.UICustomizer.RemoveLayout(l_LayoutName);
                (theArgs.ListBox).Items.Remove(l_LayoutName);
                // Refreshes the custom layout items after removal so deleted layouts no longer
                // appear; rename and save-as follow the same step.
                UILogicController.LayoutController.UpdateCustomLayoutsItems();
            }
        }

        /// <summary>
        /// Removes the tool strip from the current layout and its list item.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">ListViewItemEventArgs</param>
        private void onDeleteToolStrip(object theSender, ListViewItemEventArgs theArgs)
        {
            string l_ToolStripName = (string)TR.format("ProCAM.Core.UI.OperationUICustomization.QueryDelToolstr",
                this, new object[] { theArgs.ListViewItem.Text });

            DialogResult l_DiaRes = CProMessageBox.ShowDialogOn(OperationView as FormUICustomization,
                TR.tr("GALDELIO.ProCAM.Core.UI.OperationUICustomization.txtDelTitle", this),
                l_ToolStripName, MessageBoxButtons.YesNo, MessageBoxIcon.Question);

            if (DialogResult.Yes == l_DiaRes)
            {
                // The Tag holds the tool strip's internal name; the Text is only the displayed
                // label used in the question.
                UILogicController.LayoutController.DeleteToolbarFromCurrentLayout((string)theArgs.ListViewItem.Tag);
                // The list item is removed only after the user confirmed and the tool strip was
                // deleted, so the list stays in step with the layout.
                theArgs.ListViewItem.Remove();
                UILogicController.ToolStripCustomizer.LayoutModifiedEventHandler(null, null);
            }
        }

        /// <summary>
        /// Displays short cut of the selected command in text box.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">System.EventArgs stored available arguments / parameters</param>
        private void onFillShortCutTextBox(object theSender, EventArgs theArgs)
        {
            FormUICustomization l_FormUICustomization = (FormUICustomization)OperationView;
            // Shows the shortcut of the command currently selected in the view.
            l_FormUICustomization.SetShortCut(UILogicController.UICustomizer.GetShortCut(l_FormUICustomization.SelectedCommand));
        }

        /// <summary>
        /// Rename a layout.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">LayoutEventArgs stored just for access</param>
        private void onRenameLayout(object theSender, LayoutEventArgs theArgs)
        {
            // Without a selection there is nothing to rename, so no dialog is shown.
            if (null != theArgs.ListBox.SelectedItem)
            {
                object l_OldLayout = theArgs.ListBox.SelectedItem;
                FormRenameLayout l_FormRenameLayout = new FormRenameLayout(
                    new FormRenameLayout.IsLayoutNameOk(this.isLayoutNameOk), l_OldLayout.ToString());
                
                if (DialogResult.OK == l_FormRenameLayout.ShowDialog())
                {
                    // The index is read after the modal dialog returns; the selection is assumed
                    // unchanged while the dialog was open.
                    int l_Index = theArgs.ListBox.SelectedIndex;
                    UILogicController.UICustomizer.RenameLayout(l_OldLayout.ToString(), l_FormRenameLayout.LayoutName);
                    // The list item is replaced at the saved index so the renamed layout keeps its
                    // position and the list is not re-sorted or duplicated.
                    theArgs.ListBox.Items.RemoveAt(l_Index);
                    theArgs.ListBox.Items.Insert(l_Index, l_FormRenameLayout.LayoutName);
                    UILogicController.LayoutController.UpdateCustomLayoutsItems();
                }
            }
        }

        /// <summary>
        /// Renames the tool strip in the current layout and updates the list view item text.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">ListViewItemEventArgs stored selected item text as string</param>
        private void onRenameToolStrip(object theSender, ListViewItemEventArgs theArgs)
        {
            FormRenameToolStrip l_FormRename = new FormRenameToolStrip((string)theArgs.ListViewItem.Text);
            if (DialogResult.OK == l_FormRename.ShowDialog(UILogicController.MainFrame))
            {
                // A false result leaves the item untouched and shows the read-only message; Text
                // and Tag are changed only on success.
                if (UILogicController.LayoutController.RenameToolbarInCurrentLayout((string)theArgs.ListViewItem.Tag, l_FormRename.NewToolStripName))
                {
                    theArgs.ListViewItem.Text = l_FormRename.NewToolStripName;
                    // The Tag is updated too, because later rename, delete and visibility calls
                    // look the tool strip up by the Tag.
                    theArgs.ListViewItem.Tag = l_FormRename.NewToolStripName;
                    UILogicController.ToolStripCustomizer.LayoutModifiedEventHandler(null, null);
                }
                else
                {
                    CProMessageBox.ShowDialogOn(OperationView as FormUICustomization, StringTable.ToolstripErrMsgTitle,
                            StringTable.TxtToolstrErrReadonly, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
            }
        }

        /// <summary>
        /// Saves the current layout and adds it to the list of layouts.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">LayoutEventArgs stored the layout name and the ListBox of layouts.</param>
        private void onSaveLayout(object theSender, LayoutEventArgs theArgs)
        {
            string l_LayoutName = (string)theArgs.LayoutName;
            // An empty or null name falls back to a generated custom layout name, so a layout is
            // always saved under some name.
            if (true == string.IsNullOrEmpty(l_LayoutName))
            {
                l_LayoutName = (string)UILogicController.LayoutController.GetCustomLayoutName();
            }
            UILogicController.LayoutController.SaveToLayout(l_LayoutName);

            // Saving under an existing name overwrites that layout, so the item is only added when
            // it is not listed yet, to avoid duplicates.
            if (false == theArgs.ListBox.Items.Contains(l_LayoutName))
            {
                theArgs.ListBox.Items.Add(l_LayoutName);
            }
            // Selecting the item also covers the case where the name already existed and the
            // layout was overwritten, so the list always shows the saved layout as current.
            theArgs.ListBox.SelectedItem = l_LayoutName;
        }

        /// <summary>
        /// Save the current layout with a user defined name.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">LayoutEventArgs stored the ListBox of layouts.</param>
        private void onSaveLayoutAs(object theSender, LayoutEventArgs theArgs)
        {
            // Show dialog to enter new layout name
            FormSaveLayoutAs l_FormSaveLayoutAs = new FormSaveLayoutAs(
                new FormSaveLayoutAs.IsLayoutNameOk(this.isLayoutNameOk), (string)UILogicController.LayoutController.GetCustomLayoutName());

            if (DialogResult.OK == l_FormSaveLayoutAs.ShowDialog())
            {
                // Reuses the plain save path; the name was already checked by isLayoutNameOk, so
                // it is non-empty and not an existing layout.
                this.onSaveLayout(theSender, new LayoutEventArgs(
                    (string)l_FormSaveLayoutAs.LayoutName, (ListBox)theArgs.ListBox));
            }
        }

        /// <summary>
        /// Is enter new layout name ok?, can not exist twice
        /// </summary>
        /// <param name="theLayoutName">New layout name</param>
        /// <returns>true, if layout name does not already exist</returns>
        private bool isLayoutNameOk(string theLayoutName)
        {
            // Empty names and names of existing layouts are both rejected, so rename and save-as
            // can never overwrite or create a nameless layout.
            return !(string.IsNullOrEmpty(theLayoutName) || UILogicController.LayoutController.IsLayoutNameExists(theLayoutName));
        }

        /// <summary>
        /// Changed maybe, fill the submenus then.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">MsgEventArgs stored available arguments / parameters</param>
        private void onCategoryChanged(object theSender, GALDELIO.Core.Utility.EventArgs.MsgEventArgs theArgs)
        {
            (OperationView as FormUICustomization).SetCommandNames(((UICustomizationController)UILogicController.UICustomizer).MenuItems.Values);
        }

        /// <summary>
        /// Set kyeboard commands.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">stem.EventArgs stored available arguments / parameters</param>
        private void onSetKeyboardCommands(object theSender, EventArgs theArgs)
        {
            (OperationView as FormUICustomization).SetKeyboardNodesInListBox(((UICustomizationController)UILogicController.UICustomizer).MenuItems.Values);
        }

        /// <summary>
        /// Set the new short cut to UI view.
        /// </summary>
        /// <param name="theSender">Sender</param>
        /// <param name="theArgs">Event argument the new short cut.</param>
        private void onSetNewShortCut(object theSender, NewShortCutEventArgs theArgs)
        {
            UILogicController.MenuCustomizer.SetShortCut(theArgs.Item.Name, theArgs.ShortCut);
            // Tooltips of both menus and tool strips are refreshed because they can show the
            // shortcut keys.
            UILogicController.MenuCustomizer.UpdateTooltips();
            UILogicController.ToolStripCustomizer.UpdateTooltips();
        }

        /// <summary>
        /// Shows a tool tip, if the mouse is over the button.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">System.CheckStateEventArgs stored available arguments / parameters</param>
        private void onShowToolTipsOnToolStrips(object theSender, CheckStateEventArgs theArgs)
        {
            UILogicController.ToolStripCustomizer.ShowToolTipsOnToolbars = theArgs.CheckState;
        }

        /// <summary>
        /// Shows short cut info on tool strips and menu items.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">System.CheckStateEventArgs stored available arguments / parameters</param>
        private void onShowShortCutKeysOnScreenTips(object theSender, CheckStateEventArgs theArgs)
        {
            UILogicController.ToolStripCustomizer.ShowShortCutKeysOnToolTips = theArgs.CheckState;
            // The shortcut display setting goes to both tool strips and menus so both stay
            // consistent.
            UILogicController.MenuCustomizer.ShowShortCutKeysOnScreenTips(theArgs.CheckState);
        }

        /// <summary>
        /// Changes the symbol size of tool strips and menus.
        /// </summary>
        /// <param name="theSender"> Tool strip customizer controller object</param>
        /// <param name="theArgs">State stored DropDownInitializeEventArgs has the value of display symbol size.</param>
        private void onSymbolSizeChanged(object theSender, StateIndexEventArgs theArgs)
        {
            // The layout-modified notification fires only when the scaling really changes, to
            // avoid needless relayouts.
            if (UILogicController.ToolStripCustomizer.SymbolScaling != theArgs.State)
            {
                UILogicController.ToolStripCustomizer.SymbolScaling = theArgs.State;
                UILogicController.ToolStripCustomizer.LayoutModifiedEventHandler(null, null);
            }

            // The menu symbol size is always passed on; the menu refreshes only when
            // ChangeSymbolSize reports a change.
            bool l_Refresh = UILogicController.MenuCustomizer.ChangeSymbolSize(theArgs.State);

            if (l_Refresh)
            {
                UILogicController.MenuCustomizer.LayoutModifiedEventHandler(null, null);
            }
        }

        /// <summary>
        ///	Changed the style of toolbar buttons.
        /// </summary>
        /// <param name="theSender">The sender.</param>
        /// <param name="theArgs">State stored DropDownInitializeEventArgs has the value of button style.</param>
        private void onToolbarButtonStyleChanged(object theSender, StateIndexEventArgs theArgs)
        {
            // Like symbol size, the notification fires only on a real change of button style.
            if (UILogicController.ToolStripCustomizer.ButtonStyle != theArgs.State)
            {
                UILogicController.ToolStripCustomizer.ButtonStyle = theArgs.State;
                UILogicController.ToolStripCustomizer.LayoutModifiedEventHandler(null, null);
            }
        }

        #endregion

        #region Operation methods

        /// <summary>
        /// Stuff to do before Operation starts, especially set callbacks now.
        /// </summary>
        protected override void startOperation()
        {
            // Events are connected before the view is filled and shown, so selections made while
            // filling the lists already reach the callbacks.
            UILogicController.ToolStripCustomizer.ConnectEvents();
            UILogicController.MenuCustomizer.ConnectEvents();

            ((FormUICustomization)OperationView).SetToolStripsToListView(((ToolStripController)UILogicController.ToolStripCustomizer).GetToolstripNameAndVisibility());
            // After establishing connection, then to get the last selected item.
            ((FormUICustomization)OperationView).UpdateCategoriesAndLayoutsListBoxes(((UICustomizationController)UILogicController.UICustomizer).GetCategories());

            // Shown only after the lists are filled, so the dialog never opens with empty lists.
            OperationView.ShowView(UILogicController.MainFrame);
        }

        /// <summary>
        /// Nothing to abort here...
        /// </summary>
        protected override void abortOperation()
        {
        }

        /// <summary>
        /// Nothing to commit here...
        /// </summary>
        protected override void commitOperation()
        {
        }

        /// <summary>
        /// Stuff to do after a completed Operation, especially disconnect events.
        /// Do not save here changes of operation settings, do them in Operation, because other Operations can also change the
        /// value, and therefore is more easy to manager this stuff in Operation.
        /// </summary>
        protected override void stopOperation()
        {
            // Layouts and customizer settings are saved before the events are disconnected, so
            // changes made during the dialog are persisted when it closes.
            UILogicController.LayoutController.Save();
            UILogicController.UICustomizer.Save();
            UILogicController.ToolStripCustomizer.DisconnectEvents();
            UILogicController.MenuCustomizer.DisconnectEvents();
            // Runs last so the transient preference values reflect everything saved above.
            UILogicController.PreferencesController.SynchronizeToTransientValues(true);
        }

        /// <summary>
        /// Nothing to suspende here...
        /// </summary>
        protected override void suspendOperation()
        {
        }

        /// <summary>
        /// Nothing to resume here...
        /// </summary>
        protected override void resumeOperation()
        {
        }

        /// <summary>
        /// Creates operation dependend strings for OperationStack.ToString().
        /// Creates valid name, Description-Text and Tooltip-Text.
        /// These strings do not get saved in storage, but regenerated each time.
        /// </summary>
        /// <returns>The converted member variables of memento as string.</returns>
        public override string ToString()
        {
            return OperationStack.ToString(this);
        }
        #endregion
    } //class
} // ns
