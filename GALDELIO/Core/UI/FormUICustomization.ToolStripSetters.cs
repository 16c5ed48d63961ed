using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Description of FormUICustomization.
    /// </summary>
    public partial class FormUICustomization : OperationView
    {
        /// <summary>
        /// Add a new toolstrip in the list
        /// </summary>
        /// <param name="theToolStripName">name of the toolstrip</param>
        /// <param name="theToolStripDisplayName">displayname of the toolstrip</param>
        public void AddNewToolStrip(string theToolStripName, string theToolStripDisplayName)
        {
            ListViewItem toolStripListItem = new ListViewItem(theToolStripDisplayName);
            toolStripListItem.Tag = theToolStripName;
            // New toolstrips start as visible; the ItemChecked event may fire for this item when
            // it is added.
            toolStripListItem.Checked = true;
            myToolbarsLv.Items.Add(toolStripListItem);
        }

        /// <summary>
        /// Select the checkbox, to show or hide the tooltips on the toolbars
        /// </summary>
        /// <param name="theShowItemToolTips"></param>
        public void SetShowScreenTipsOnToolbarsChb(bool theShowItemToolTips)
        {
            if (theShowItemToolTips)
            {
                myShowScreenTipsOnToolbarsChb.Checked = true;
            }
            else if (!theShowItemToolTips)
            {
                myShowScreenTipsOnToolbarsChb.Checked = false;
            }
        }

        /// <summary>
        /// Select the checkbox, to show or hide the shortcut keys in the tooltips on the toolbars
        /// </summary>
        /// <param name="isShow"></param>
        public void SetShowShortCutKeysOnScreenTipsChb(bool isShow)
        {
            if (isShow)
            {
                myShowShortCutKeysOnScreenTipsChb.Checked = true;
            }
            else if (!isShow)
            {
                myShowShortCutKeysOnScreenTipsChb.Checked = false;
            }
        }

        /// <summary>
        /// Set the zumboBox drop down to the given index
        /// </summary>
        /// <param name="theIndex">index in the range from 0 to n</param>
        public void SetSymbolScalingCbb(int theIndex)
        {
            // Out-of-range indexes, including negative ones and any index on an empty list, are
            // ignored and leave the current selection unchanged.
            if ((theIndex >= 0) && (theIndex < mySymbolScalingCbb.Items.Count))
            {
                mySymbolScalingCbb.SelectedIndex = theIndex;
            }
        }

        /// <summary>
        /// Set the zumboBox drop down to the given index
        /// </summary>
        /// <param name="theIndex">index in the range from 0 to n</param>
        public void SetToolStripButtonStyleIndexCbb(int theIndex)
        {
            // Same range rule as the symbol scaling box: an invalid index keeps the current
            // selection.
            if ((theIndex >= 0) && (theIndex < myToolbarButtonStyleCbb.Items.Count))
            {
                myToolbarButtonStyleCbb.SelectedIndex = theIndex;
            }
        }

        /// <summary>
        /// Set the toolbars with states on the view
        /// </summary>
        /// <param name="theToolStripNamesAndVisibility"></param>
        public void SetToolStripsToListView(IDictionary<string, bool> theToolStripNamesAndVisibility)
        {
            // ItemChecked fires for each item added below; the flag lets the handler ignore these
            // programmatic changes so loading the list is not taken as user edits.
            myOnToolbarsItemCheckedEnabled = false;
            myToolbarsLv.Items.Clear();
            ListViewItem toolStripListItem;

            foreach (var keyValuePair in theToolStripNamesAndVisibility)
            {
                toolStripListItem = new ListViewItem(keyValuePair.Key);
                // Display text and Tag both hold the dictionary key here, unlike AddNewToolStrip
                // where the display name and the internal name differ.
                toolStripListItem.Tag = keyValuePair.Key;
                toolStripListItem.Checked = keyValuePair.Value;
                myToolbarsLv.Items.Add(toolStripListItem);
            }
            // Re-enabled only after every item is added, so later checkbox changes by the user are
            // handled again.
            myOnToolbarsItemCheckedEnabled = true;
        }

        /// <summary>
        /// TabControl on Select, unassignes the listview method 
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onTabControlChanged(object theSender, EventArgs theArgs)
        {
            // Runs only on the first selection of the toolbars tab; after that the flag is false
            // and the handler stays as it is.
            if(this.tabControl.SelectedTab == this.tabPageToolbars && myFirstTabPageToolbarsSelection)
            {
                //Change listview content, thus system calls the "IsChecked" event, the event must be blocked here, and push the method latter by user access
                myToolbarsLv.ItemChecked -= new ItemCheckedEventHandler(onToolbarsItemChecked);
                // Handed on again once the tab page has shown its items.
                BeginInvoke(new Action(() => AddItemCheckedHandler(myToolbarsLv, new ItemCheckedEventHandler(onToolbarsItemChecked))));
                // Cleared so the ItemChecked handler is removed only once, not on every return to
                // this tab.
                myFirstTabPageToolbarsSelection = false;
            }

        }

        #region * EventHandler

        /// <summary>
        /// Initiate drag and drop operation
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onSeparatorMouseDown(object theSender, MouseEventArgs theArgs)
        {
            // The same separator object from the controller is the drag payload each time.
            MenuItemGaldelio dragedObject = UICustomizationController.Separator;

            // No drag starts when the controller has no separator.
            if (dragedObject != null)
            {
                // Starts drag and drop
                DoDragDrop(dragedObject, DragDropEffects.Move | DragDropEffects.Copy | DragDropEffects.Link | DragDropEffects.Scroll);
            }
        }
        #endregion

    }
}
