/*
 * Builds the form's toolbars from a named layout and finds their items again later. Load removes
 * every toolbar it built before, reads the layout's toolbars from myUICustCtrl, docks one new
 * strip per toolbar in the matching panel of the form's ToolStripContainer, and fills it through
 * createNewItem. Each strip it builds is kept in myToolStrips, which the lookup methods then
 * search. Items whose names are Keys member names are also recorded in myControlToolStripMap.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Controls.Menu;
using GALDELIO.Core.Utility;
using System.Linq;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Core.UI.Common
{
    public partial class ToolStripController : UICustomazationBase
    {
        /// <summary>
        /// Only direct children of the form are searched, and the first ToolStripContainer found
        /// wins; a container nested inside a panel is not found, and null is returned when there is
        /// none or no form is set.
        /// </summary>
        public ToolStripContainer getToolStripContainer()
        {
            if (CustomizedForm != null) foreach (Control aControl in CustomizedForm.Controls) if (aControl is ToolStripContainer) return (ToolStripContainer)aControl;
            return null;
        }

        #region publicMethods

        public bool Load(string theLayoutName)
        {
            // When global setting 0 equals 1, every toolbar built below is disabled.
            bool isLayoutProtected = getGlobalSetting(0) == 1;

            //old ToolStrip löschen
            foreach (ToolStrip aToolStrip in myToolStrips)
            {
                foreach (ToolStripItem aToolStripItem in aToolStrip.Items) DisconnectFromTracker(aToolStripItem);
                aToolStrip.Parent.Controls.Remove(aToolStrip);
            }
            myToolStrips.Clear();

            if (!myUICustCtrl.Layouts.ContainsKey(theLayoutName)) { ErrorMessage = TranslationController.tr(myUICustCtrl.ErrorMessageInvalidLayoutName, this); return false; }
            Size aSymbolScaling = getSymbolScaling();

            foreach (var aToolstrip in myUICustCtrl.Layouts[theLayoutName].Toolbars)
            {
                ToolStrip aNewToolStrip = new CProFocusThroughToolStrip(getDefaultSize());
                aNewToolStrip.ImageScalingSize = getSymbolScaling(aToolstrip.Key, aSymbolScaling, false);
                aNewToolStrip.LocationChanged += this.LayoutModifiedEventHandler;
                aNewToolStrip.Name = aToolstrip.Key;
                aNewToolStrip.Tag = aToolstrip.Key;
                aNewToolStrip.RenderMode = ToolStripRenderMode.Professional;
                aNewToolStrip.Enabled = !isLayoutProtected;
                // Join places the strip in the given row of the panel chosen from the toolbar's
                // dock value.
                getParentPanel(aToolstrip.Value.DockValue).Join(aNewToolStrip, aToolstrip.Value.RowValue);
                aNewToolStrip.Stretch = aToolstrip.Value.Stretch;
                myToolStrips.Add(aNewToolStrip);

                ToolStripItem aNewToolStripItem = null;
                // Items are added in layout order; separators and drop-down children are handled
                // inside createNewItem.
                foreach (MenuItemStructure aMenuItem in aToolstrip.Value.Items)
                {
                    aNewToolStripItem = createNewItem(aMenuItem);
                    aNewToolStrip.Items.Add(aNewToolStripItem);
                }
                aNewToolStrip.Padding = new Padding(4);
            }
            UpdateTooltips();
            return true;
        }

        /// <summary>
        /// Only top-level items are passed to the predicate; items inside drop-downs are not
        /// visited. Returns an empty list when nothing matches.
        /// </summary>
        public IList<ToolStripItem> GetToolStripItems(Predicate<string> theNameAnalyzer)
        {
            List<ToolStripItem> aRetVal = new List<ToolStripItem>();
            foreach (ToolStrip aToolStrip in myToolStrips)
                foreach (ToolStripItem aToolStripItem in aToolStrip.Items)
                    if (theNameAnalyzer.Invoke(aToolStripItem.Name)) aRetVal.Add(aToolStripItem);
            return aRetVal;
        }

        /// <summary>
        /// Returns the first top-level item, in toolbar order, whose menu item is connected to the
        /// operation; unnamed items and names missing from MenuItems are skipped.
        /// </summary>
        public ToolStripItem GetToolStripItem(int theOperationID)
        {
            foreach (ToolStrip aToolStrip in myToolStrips)
                foreach (ToolStripItem aToolStripItem in aToolStrip.Items)
                {
                    if (String.IsNullOrEmpty(aToolStripItem.Name)) continue;
                    if (!myUICustCtrl.MenuItems.ContainsKey(aToolStripItem.Name)) continue;
                    MenuItemGaldelio theCurrentMenuItem = myUICustCtrl.MenuItems[aToolStripItem.Name];
                    if (!isConnectedToOperation(theCurrentMenuItem, theOperationID)) continue;
                    return aToolStripItem;
                }
            return null;
        }

        /// <summary>
        /// Returns null for an empty name or one missing from MenuItems; otherwise each toolbar's
        /// top-level Items collection is searched by key and the first match is returned. A toolbar
        /// with no items is never searched.
        /// </summary>
        public ToolStripItem GetToolStripItem(string theToolStripItemName)
        {
            foreach (ToolStrip aToolStrip in myToolStrips)
                foreach (ToolStripItem aToolStripItem in aToolStrip.Items)
                {
                    if (String.IsNullOrEmpty(theToolStripItemName)) continue;
                    if (!myUICustCtrl.MenuItems.ContainsKey(theToolStripItemName)) continue;
                    ToolStripItem aFoundItem = aToolStrip.Items[theToolStripItemName];
                    if (aFoundItem != null) return aFoundItem;
                }
            return null;
        }

        #endregion publicMethods

        #region privateMethods

        /// <summary>
        /// Builds a drop-down button or a plain button; only a plain button can toggle its check
        /// state on click.
        /// </summary>
        private ToolStripItem createNewItem(string theText, string theToolTip, string theImageKey, bool theIsDropDown, bool theIsCheckable, string theName)
        {
            ToolStripItem theNewToolstripItem;

            if (theIsDropDown) theNewToolstripItem = new ToolStripDropDownButton();
            else
            {
                theNewToolstripItem = new ToolStripButton();
                ((ToolStripButton)theNewToolstripItem).CheckOnClick = theIsCheckable;
            }

            theNewToolstripItem.Name = theName;
            // Text and tooltip are translated only when given, so empty values leave the defaults.
            if (!string.IsNullOrEmpty(theText)) theNewToolstripItem.Text = TranslationController.tr(theText);
            if (!string.IsNullOrEmpty(theToolTip)) theNewToolstripItem.ToolTipText = TranslationController.tr(theToolTip);
            if (!string.IsNullOrEmpty(theImageKey))
            {
                var aImage = IconUtilities.GetResourceIcon(theImageKey);
                // The image is set only when the resource lookup yields an Icon, which is turned
                // into a bitmap.
                if (aImage is Icon) theNewToolstripItem.Image = ((Icon)aImage).ToBitmap();
            }
            // Runs after the image is set, so the display style can take it into account.
            setDisplayStyle(theNewToolstripItem);

            return theNewToolstripItem;
        }

        private ToolStripItem createNewItem(MenuItemStructure theStructure)
        {
            // Separators accept drops and carry no command or image.
            if (theStructure.Name == UICustomazationBase.Separator)
            {
                ToolStripSeparator aNewToolchtripSeparator = new ToolStripSeparator();
                aNewToolchtripSeparator.AllowDrop = true;
                return aNewToolchtripSeparator;
            }

            // Every entry that is not a separator must be a MenuItemGaldelio, or this cast throws.
            MenuItemGaldelio aMenuItem = theStructure.Item;
            bool isDropDown = false;
            bool isCheckable = false;
            ToolStripItem aNewToolbarItem;
            CommandGaldelio aCommand = aMenuItem.CommandValue;

            // A missing or unreadable value such as "yes" leaves isCheckable false; only "true" or
            // "false" in any case parse.
            bool.TryParse(aMenuItem.Checkable, out isCheckable);

            isDropDown = aCommand == null ? false : (GALDELIO.Core.IContracts.CommandBinding.DropDown == aCommand.CommandBindingValue);

            aNewToolbarItem = createNewItem(aMenuItem.Text, aMenuItem.Tooltip, aMenuItem.ImageKey, isDropDown, isCheckable, aMenuItem.Name);
            // Names that are Keys member names, for example "F5", are mapped to their item. A
            // later item with the same name replaces the earlier entry, so the last one built
            // wins.
            if (!string.IsNullOrEmpty(aMenuItem.Name) && Enum.IsDefined(typeof(Keys), aMenuItem.Name))
            {
                if (myControlToolStripMap.ContainsKey(aMenuItem.Name)) myControlToolStripMap.Remove(aMenuItem.Name);
                myControlToolStripMap.Add(aMenuItem.Name, aNewToolbarItem);
            }

            if (aCommand != null) connectItemToOperation(aNewToolbarItem, aCommand.CommandBindingValue, aCommand.OperationIDValue, aCommand.Parameter, isCheckable);

            // The initial check state is read only for checkable plain buttons, again with false
            // for anything unreadable.
            if (isCheckable && aNewToolbarItem is ToolStripButton)
            {
                bool IsChecked = false;
                bool.TryParse(aMenuItem.Checked, out IsChecked);
                ((ToolStripButton)aNewToolbarItem).Checked = IsChecked;
            }

            // Children are built only for drop-down items, and they are built by recursion, so
            // nested drop-downs and separators work at any depth; children of other items are
            // ignored.
            if (!isDropDown || theStructure.ChildItems == null) return aNewToolbarItem;
            foreach (MenuItemStructure aChildStructure in theStructure.ChildItems) ((ToolStripDropDownButton)aNewToolbarItem).DropDownItems.Add(createNewItem(aChildStructure));
            return aNewToolbarItem;
        }

        /// <summary>
        /// Left, Right and Bottom map to their panels; Top, Fill and None all fall through to the
        /// top panel. Returns null when the form has no container.
        /// </summary>
        private ToolStripPanel getParentPanel(DockStyle theDockStyle)
        {
            ToolStripContainer aToolStripContainer = getToolStripContainer();
            if (aToolStripContainer == null) return null;

            switch (theDockStyle)
            {
                case DockStyle.Left:   return aToolStripContainer.LeftToolStripPanel;
                case DockStyle.Right:  return aToolStripContainer.RightToolStripPanel;
                case DockStyle.Bottom: return aToolStripContainer.BottomToolStripPanel;
            }

            return aToolStripContainer.TopToolStripPanel;
        }
        #endregion privateMethods
    }
}
