using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// A class to hold all tool strips and to control the custom layouts of these tool strips.
    /// </summary>
    public partial class ToolStripController : UICustomazationBase
    {
        #region Methods - General

        /// <summary>
        /// Copy of the Member's content but
        /// Handling during drag over is different to other tool strips and have to be handled separately.
        /// </summary>
        /// <param name="theSender">Sender object</param>
        /// <param name="theArgs">Drag event arguments</param>
        private void OnToolStripItemDragOver(object theSender, DragEventArgs theArgs)
        {
            string draggedItem = null;
            object senderObj = null;
            MenuItemGaldelio theMenuItem;

            string[] uiMenuItems;
            // By default, set to "None".
            theArgs.Effect = DragDropEffects.None;

            if (theArgs.Data != null)
            {
                // Get all formats of the dragged data.
                uiMenuItems = theArgs.Data.GetFormats();

                // Every format is checked and the effect is never reset inside the loop, so once
                // any format yields a menu item or tool strip item the move stays allowed.
                foreach (string intMenuItem in uiMenuItems)
                {
                    // Do all formats.
                    draggedItem = intMenuItem;

                    // Get the dragged item.
                    senderObj = theArgs.Data.GetData(draggedItem);
                    if ((senderObj is MenuItemGaldelio))
                    {
                        // It is a Menu item, register it in a variable
                        theMenuItem = (MenuItemGaldelio) senderObj;
                        if (theMenuItem != null)
                        {
                            // A menu item found in the data allows a move. Any other data leaves
                            // the effect at "None".
                            theArgs.Effect = DragDropEffects.Move;
                        }
                    }
                    else
                        if (senderObj is ToolStripItem)
                        {
                            // Handle the items that are having no own identity (e.g. move it anywhere).
                            theArgs.Effect = DragDropEffects.Move;
                        }
                }
            }
        }

        /// <summary>
        /// Copy of the Member's content but
        /// Handling during tool strip items is different to other tool strips and have to be handled separately.
        /// </summary>
        /// <param name="theSender">Sender object</param>
        /// <param name="theArgs">Mouse event arguments</param>
        private void OnToolStripItemMouseDown(object theSender, MouseEventArgs theArgs)
        {
            // Allow only when tool stip item
            if (theSender is ToolStripItem)
            {
                ((ToolStripItem) theSender).GetCurrentParent();

                // Init drag and drop
                CustomizedForm.DoDragDrop(theSender, DragDropEffects.All);
            }
        }

        /// <summary>
        /// Modification of the Member's content but
        /// Setting the display style is different to other tool strip buttons and have to be handled separately.
        /// </summary>
        /// <param name="theToolStripItem">Tool stip item to be prepared.</param>
        private void setDisplayStyle(ToolStripItem theToolStripItem)
        {
            if (theToolStripItem.Image == null)
            {
                // Without an image, show the text only.
                theToolStripItem.DisplayStyle = ToolStripItemDisplayStyle.Text;
            }
            else
            {
                // With an image, scale it and use the global tool button layout.
                theToolStripItem.ImageScaling = ToolStripItemImageScaling.SizeToFit;
                // The global setting is stored as a number and cast directly to the display style,
                // so it must hold a valid ToolStripItemDisplayStyle value.
                theToolStripItem.DisplayStyle = (ToolStripItemDisplayStyle) getGlobalSetting(UIGlobalSettIdx.eToolButtonLayout);
            }
        }

        #region Methods - Layout

        /// <summary>
        /// Retrieves the default size of a toolbar.
        /// </summary>
        /// <returns> The default size of a toolbar. </returns>
        private Size getDefaultSize()
        {
            if (myToolStrips.Count > 0)
            {
                // Existing toolbars set the height so that a new one lines up with them. The width
                // is fixed at 100.
                return new Size(100, myToolStrips[0].Size.Height);
            }
            // Use symbol size
            Size theIconSizeVariation = getSymbolScaling();
            // With no toolbar yet, the height is derived from the symbol size plus 7. Example: a
            // symbol height of 24 gives 31.
            return new Size(100, theIconSizeVariation.Height + 7);
        }

        /// <summary>
        ///  Update the separators at the toolstrips.
        /// </summary>
        public void UpdateToolbarsLayout()
        {
            int delta;
            // Updates the separator in all toolstrip.
            foreach (ToolStrip theStrip in myToolStrips)
            {
                // A new list per strip, because the indices only apply to the strip they were
                // collected from.
                IList<int> indicesToBeRemoved = new List<int>();
                // remove all unnecessary separators (sequences of separators and empty instances)
                if( theStrip.Items.Count > 0 && theStrip.Items[0] is ToolStripSeparator )
                {
                    indicesToBeRemoved.Add( 0 );
                }
                for( int i = 1; i < theStrip.Items.Count; i++ )
                {
                    // Add entry to be removed
                    if( 
                        (
                            theStrip.Items[i] is ToolStripSeparator )
                        && theStrip.Items[i-1] is ToolStripSeparator
                        || theStrip.Items[i] is ToolStripSeparator
                        && i==theStrip.Items.Count-1 )
                    {
                        // Only indices are collected here because removing inside the loop would
                        // shift the items and upset the check on the preceding item.
                        indicesToBeRemoved.Add( i );
                    }
                }
                // The offset must restart for each strip.
                delta = 0;
                // Remove all tools to be removed
                foreach( int i in indicesToBeRemoved )
                {
                    // Indices were collected in ascending order, and each earlier removal shifts
                    // the later items down by one, so the stored index is reduced by the number
                    // already removed. Example: stored indices 2 and 3 remove at 2, then at 3-1=2.
                    theStrip.Items.RemoveAt( i - (delta++ ) );
                }
            }
        }

        /// <summary>
        /// Adds a tool stip to the main tool strips.
        /// </summary>
        /// <param name="theToolStrip"> The tool strip to add. </param>
        public void AddSecondaryToolStrip(ToolStrip theToolStrip)
        {
            // A strip is only styled once. Adding it again has no effect.
            if (!mySecondaryToolStrips.Contains(theToolStrip))
            {
                mySecondaryToolStrips.Add(theToolStrip);

                // The symbol size is applied before the padding and display style, so those work
                // on the already scaled images.
                changeSymbolSize(getSymbolScaling(), theToolStrip, true);

                changePadding(new Padding(4), theToolStrip, true);
                changeButtonStyle(
                    (ToolStripItemDisplayStyle) getGlobalSetting(UIGlobalSettIdx.eToolButtonLayout),
                    theToolStrip, true);

                // The current tooltip and shortcut settings are applied so that a strip added
                // later matches the existing ones.
                changeShowToolTips(ShowToolTipsOnToolbars, ShowShortCutKeysOnToolTips, theToolStrip, true);
            }
        }

        /// <summary>
        /// Update all tool strip items (again).
        /// </summary>
        public void UpdateToolStripLanguage()
        {
            ToolStripItem theItem;
            MenuItemGaldelio theMenuItem;
            foreach (ToolStrip theStrip in myToolStrips)
            {
                foreach (object theUnknownItem in theStrip.Items)
                {
                    // The cast assumes every entry of Items is a ToolStripItem.
                    theItem = (ToolStripItem)theUnknownItem;
                    // Only items whose name matches a known menu item are updated. Unnamed or
                    // foreign items keep their text.
                    if (!string.IsNullOrEmpty(theItem.Name) && myUICustCtrl.MenuItems.ContainsKey(theItem.Name))
                    {
                        theMenuItem = myUICustCtrl.MenuItems[theItem.Name];
                        // An empty translation never clears an existing text or tooltip.
                        if (!string.IsNullOrEmpty(theMenuItem.Text))
                        {
                            theItem.Text = theMenuItem.Text;
                        }
                        if (!string.IsNullOrEmpty(theMenuItem.Tooltip))
                        {
                            theItem.ToolTipText = theMenuItem.Tooltip;
                        }
                    }
                }
            }

            // Update the Tool tip, too!
            UpdateTooltips();
        }

        /// <summary>
        /// Get the last position of a panel.
        /// </summary>
        /// <param name="thePanel"> The called panel.</param>
        /// <returns>  The last position used.</returns>
        private Point getLastPosition(ToolStripPanel thePanel)
        {
            Point thePoint;
            // A null panel or a panel without rows yields the origin.
            if (thePanel != null)
            {
                if (thePanel.Rows.Length > 0)
                {
                    thePoint = new Point(0, 0);
                    // Only the last row is examined, so the point is the right edge of its
                    // right-most control, at that control's vertical position.
                    ToolStripPanelRow theRow = thePanel.Rows[thePanel.Rows.Length - 1];
                    foreach (Control theCtlr in theRow.Controls)
                    {
                        Rectangle theRect = theCtlr.Bounds;
                        if (theRect.Right > thePoint.X)
                        {
                            thePoint.X = theCtlr.Bounds.Right;
                            thePoint.Y = theCtlr.Location.Y;
                        }
                    }
                }
                else
                {
                    thePoint = new Point(0, 0);
                }
            }
            else
            {
                thePoint = new Point(0, 0);
            }
            return thePoint;
        }

        #endregion

        #region Methods - CustomLayout

        /// <summary>
        /// Creates the Custom layouts for the Application based on its Ocations model. Moving the creation of the layouts
        /// from the UI assembly down to the API level to allow all Applications to customize their layouts despite equal OCC models.
        /// </summary>
        /// <param name="theSetLayoutOperationID"> ID of the setLayout Operation</param>
        /// <param name="theCurrentLayout"> Name of the currently applied layout</param>
        public void CreateCustomLayoutItems(int theSetLayoutOperationID, string theCurrentLayout)
        {
            // Assemble and construstruct the layout switching dropdown menu
            Dictionary<string, List<string>> Layouts = new Dictionary<string, List<string>>();

            foreach (KeyValuePair<string, LayoutGaldelio> theLayouts in myUICustCtrl.Layouts)
            {
                // Only layouts flagged as default are offered, grouped by their group name.
                if (theLayouts.Value.DefaultValue)
                {
                    if (!Layouts.ContainsKey(theLayouts.Value.Group))
                    {
                        Layouts[theLayouts.Value.Group] = new List<string>();
                    }

                    Layouts[theLayouts.Value.Group].Add(theLayouts.Key);
                }
            }

            // If more than one layout exists: construct the menu
            if (Layouts.Count > 1)
            {
                // Get the Tool strip
                ToolStrip theCustomLayoutStrip = getCustomLayoutsToolstrip();

                // Remove all previous items from the toolstrip
                theCustomLayoutStrip.Items.Clear();

                foreach (List<string> LayoutList in Layouts.Values)
                {
                    // A group with several layouts becomes one stacked toggle button with a
                    // drop-down entry per layout. A group with a single layout becomes a plain
                    // button.
                    if (LayoutList.Count > 1)
                    {
                        // Use and add two state toggle button
                        CProStackedToggleButton theStackedButton = new CProStackedToggleButton();
                        theStackedButton.AutoSize = false;
                        theStackedButton.ToggleMode = ToggleMode.DropDownToggle;
                        theStackedButton.Margin = new Padding(4);
                        foreach (string Layout in LayoutList)
                        {
                            // Add all items
                            CProToggleToolStripMenuItem editTheButton = new CProToggleToolStripMenuItem();
                            // Without a display name, the layout key is shown instead.
                            if (string.IsNullOrEmpty(myUICustCtrl.Layouts[Layout].Text))
                            {
                                // Use the layout key as text attribute
                                editTheButton.Text = Layout;
                            }
                            else
                            {
                                editTheButton.Text = myUICustCtrl.Layouts[Layout].Text;
                            }
                            editTheButton.ToolTipText = editTheButton.Text;
                            editTheButton.Margin = new Padding(4);

                            // Associate items to operation
                            connectItemToOperation(editTheButton, CommandBinding.ICaption, theSetLayoutOperationID, Layout, false);

                            theStackedButton.DropDownItems.Add(editTheButton);

                            if (theCurrentLayout == Layout)
                            {
                                // Select the currently applied layout
                                theStackedButton.SelectedItem = editTheButton;
                            }
                        }
                        // If the current layout is not in this group, the first entry is selected
                        // so that the button always has a selection. The group has more than one
                        // entry here, so index 0 exists.
                        if (theStackedButton.SelectedItem == null)
                        {
                            // Enforce selection on first item - better be straight-forward
                            theStackedButton.SelectedItem = (CProToggleToolStripMenuItem)theStackedButton.DropDownItems[0];
                        }

                        // Associate tool button
                        connectItemToOperation(theStackedButton, CommandBinding.ICaption, theSetLayoutOperationID,
                                               (string)((CProToggleToolStripMenuItem) theStackedButton.SelectedItem).Tag, false);

                        theCustomLayoutStrip.Items.Add(theStackedButton);
                    }
                    else
                    {
                        // Use a regular button
                        ToolStripButton theButton = new ToolStripButton();
                        
                        // Get the appropriate layout key
                        string LayoutKey = LayoutList[0];
                        
                        // Set button text to layout readable text
                        if ((myUICustCtrl.Layouts[LayoutKey].Text != null) && (myUICustCtrl.Layouts[LayoutKey].Text.Length > 0))
                        {
                            theButton.Text = myUICustCtrl.Layouts[LayoutKey].Text;
                        }
                        else
                        {
                            // If no readable text is given, set the text to the Layout key
                            theButton.Text = LayoutKey;
                        }
                        theButton.ToolTipText = theButton.Text;

                        theButton.Margin = new Padding(4);
                        
                        // Associate tool button
                        connectItemToOperation(theButton, CommandBinding.ICaption, theSetLayoutOperationID, LayoutKey, false);

                        theCustomLayoutStrip.Items.Add(theButton);
                    }
                }
            }
        }
        
        #endregion Methods - CustomLayout
        #endregion Methods - General
    }
}
