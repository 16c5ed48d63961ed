namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// This controller encapsulate the logic for managing the tool strip customization.
    /// </summary>
    public partial class ToolStripController : UICustomazationBase
    {
        #region Public

        /// <summary>
        /// Update Tooltips of all Toolstrips.
        /// </summary>
        public void UpdateTooltips()
        {
            // Both settings are read once so every toolstrip in this pass gets the same values,
            // even if a setting changes meanwhile.
            bool theIsShow = ShowToolTipsOnToolbars;
            bool theIsAppendShortCuts = ShowShortCutKeysOnToolTips;
            foreach (System.Windows.Forms.ToolStrip toolstrip in myToolStrips)
            {
                // All toolstrips are suspended first and resumed only after every strip has been
                // updated, so layout runs once per strip at the end instead of after each tooltip
                // change.
                toolstrip.SuspendLayout();
                changeShowToolTips(
            
                theIsShow, 

                theIsAppendShortCuts, 

                toolstrip, 
                
                false);
            }

            foreach (System.Windows.Forms.ToolStrip toolstrip in mySecondaryToolStrips)
            {
                toolstrip.SuspendLayout();
                changeShowToolTips(
                    theIsShow, 
                    
                    theIsAppendShortCuts, 
                    
                    toolstrip, 
                    
                    true);
            }

            // Every SuspendLayout above needs a matching ResumeLayout here, including for
            // secondary strips that changeShowToolTips skipped.
            foreach (System.Windows.Forms.ToolStrip toolstrip in myToolStrips)
            {
                toolstrip.ResumeLayout();
            }

            foreach (System.Windows.Forms.ToolStrip toolstrip in mySecondaryToolStrips)
            {
                toolstrip.ResumeLayout();
            }

        }

        /// <summary>
        /// Function for setting the affect tooltip in the toolstrip and its items.
        /// </summary>
        /// <param name="theIsShow">Determines if the tooltips in the toolstrip is activated.</param>
        /// <param name="theIsAppendShortcuts">Determines if keyaccelerators should be appended to thei tooltip text.</param>
        /// <param name="theToolstrip">The affected toolstrip.</param>
        /// <param name="theIsSecondary">Determines if the toolstrip is a secondary toolstrip.</param>
        private void changeShowToolTips(bool theIsShow, bool theIsAppendShortcuts, System.Windows.Forms.ToolStrip theToolstrip, bool theIsSecondary)
        {
            // Only secondary toolstrips are checked for the prohibit flag, as for the symbol size
            // and button style; primary toolstrips are always updated.
            if(theIsSecondary && isChangeProhibited(theToolstrip.Tag, ToolstripModificationFlags.ProhibitChangeShowToolTips))
            {
                return;
            }
            //Get all Items and change the mytooltipflags
            theToolstrip.ShowItemToolTips = theIsShow;
            System.Windows.Forms.KeysConverter theKeyConverter = new System.Windows.Forms.KeysConverter();
            foreach (System.Windows.Forms.ToolStripItem theItem in theToolstrip.Items)
            {
                // Items without a string Tag, such as separators, have no command key and keep
                // their tooltip as it is.
                if (string.IsNullOrEmpty((string)theItem.Tag))
                {
                    continue;
                }
                if(myUICustCtrl.MenuItems.ContainsKey((string)theItem.Tag))
                {
                    MenuItemGaldelio theMenuItemGaldelio = myUICustCtrl.MenuItems[(string)theItem.Tag];
                    // An empty command tooltip leaves the item's current text, so the shortcut may
                    // be appended to whatever text the item already had.
                    if (!string.IsNullOrEmpty(theMenuItemGaldelio.Tooltip))
                    {
                        theItem.ToolTipText = theMenuItemGaldelio.Tooltip.Trim();
                    }
                    if (theIsAppendShortcuts)
                    {
                        // With no shortcut assigned the conversion gives null, and the tooltip is
                        // left without the bracketed suffix.
                        object o = theKeyConverter.ConvertFrom(theMenuItemGaldelio.ShortCut);
                        if (o != null)
                        {
                            // Appends the readable shortcut, for example "Open" becomes "Open
                            // (Ctrl+O)".
                            theItem.ToolTipText = theItem.ToolTipText + " (" + theKeyConverter.ConvertToString((System.Windows.Forms.Keys)o) + ")";
                        }
                    }

                }
            }
        }

        /// <summary>
        /// Connects Methodes to toolstrip events.
        /// </summary>
        public void ConnectEvents()
        {
            foreach (System.Windows.Forms.ToolStrip toolStrip in myToolStrips)
            {
                toolStrip.DragDrop += myStripHandlerDragDrop;
                toolStrip.DragOver += myStripHandlerDragOver;
                // Item handlers are attached only to items present at this moment; items added
                // later are not wired here.
                foreach (System.Windows.Forms.ToolStripItem item in toolStrip.Items)
                {
                    item.MouseDown += myItemHandlerMouseDown;
                    item.DragDrop += myItemHandlerDragDrop;
                    item.DragOver += myItemHandlerDragOver;
                }
            }
            CustomizedForm.DragDrop += myFormHandlerDragDrop;
            CustomizedForm.DragOver += myFormHandlerDragOver;
            // AllowDrop on the form lets buttons be dropped outside any toolstrip, which the form
            // handlers then process.
            CustomizedForm.AllowDrop=true;
        }

        /// <summary>
        /// Disconnects Methodes from toolstrip events.
        /// </summary>
        public void DisconnectEvents()
        {
            foreach (System.Windows.Forms.ToolStrip toolStrip in myToolStrips)
            {
                toolStrip.DragDrop -= myStripHandlerDragDrop;
                toolStrip.DragOver -= myStripHandlerDragOver;
                foreach (System.Windows.Forms.ToolStripItem item in toolStrip.Items)
                {
                    item.MouseDown -= myItemHandlerMouseDown;
                    item.DragDrop -= myItemHandlerDragDrop;
                    item.DragOver -= myItemHandlerDragOver;
                }


            }

            // AllowDrop on the form stays true after the handlers are removed.
            CustomizedForm.DragDrop -= myFormHandlerDragDrop;
            CustomizedForm.DragOver -= myFormHandlerDragOver;
        }

        /// <summary>
        /// Determines, if the toolstrip with the given name already exists.
        /// </summary>
        /// <param name="theName">The toolstrip name to control.</param>
        /// <returns>True if the name already exists.</returns>
        private bool isToolStripNameExists(string theName)
        {
            foreach (System.Windows.Forms.ToolStrip myTollStrip in myToolStrips)
            {
                if (myTollStrip.Name == theName)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns true if the toolstrip name with the given name is part of the custom toolstrips.
        /// </summary>
        /// <param name="theName">The given toolstrip name.</param>
        /// <returns>True if the name marks a custom toolstrip.</returns>
        private bool isCustomToolStrip(string theName)
        {
            // A substring test, so any name containing the custom prefix counts as custom, not
            // just names generated by GetNewToolStripName.
            return theName.Contains(CUSTOM_TOOLSTRIP_LOCAL_NAME);
        }

        /// <summary>
        /// Calculates a new toolstrip name.
        /// </summary>
        /// <returns>A numbered custom toolstrip name, or a date string with millisecond appended if none is free.</returns>
        public string GetNewToolStripName()
        {
            // Numbering starts after the current count, so with 3 toolstrips the first candidate
            // is the prefix plus 4; taken numbers are skipped up to 999.
            int i = myToolStrips.Count + 1;
            while (i<1000)
            {
                string theNewName = CUSTOM_TOOLSTRIP_LOCAL_NAME + i;
                if(!isToolStripNameExists(theNewName))
                {
                    return theNewName;
                }
                i++;
            }
            // Fallback when every number up to 999 is taken; this name is not checked against
            // existing toolstrips.
            System.DateTime theTime = System.DateTime.Now;
            return theTime.ToLongDateString() + System.DateTime.Now.Millisecond;
        }


        /// <summary>
        /// Creates a new toolstrip.
        /// </summary>
        /// <param name="theToolStripName">The name of the new toolstrip.</param>
        /// <returns>False, if the name is in use, true ifthe toolstrip is added.</returns>
        public bool CreateNewToolStrip(string theToolStripName)
        {
            // Names are compared case-sensitively, so a name differing only in case counts as
            // free.
            if(isToolStripNameExists(theToolStripName))
            {
                return false;
            }
            System.Windows.Forms.ToolStrip theToolStrip = new GALDELIO.Core.UI.Common.CoreResources.Controls.Menu.CProFocusThroughToolStrip(getDefaultSize());
            // Moving the new strip raises LayoutModifiedEventHandler so its position is treated as
            // a layout change.
            theToolStrip.LocationChanged += LayoutModifiedEventHandler;
            theToolStrip.Name = theToolStripName;
            theToolStrip.AllowDrop = true;
            // Only the strip-level drag handlers are attached here because a new strip has no
            // items yet.
            theToolStrip.DragDrop += myStripHandlerDragDrop;
            theToolStrip.DragOver += myStripHandlerDragOver;
            changeSymbolSize(getSymbolScaling(), theToolStrip,false);
            System.Windows.Forms.ToolStripPanel panel = getParentPanel(System.Windows.Forms.DockStyle.Top);
            // The strip joins the top panel after its last position, so it appears at the end of
            // the existing rows.
            panel.Join(theToolStrip, getLastPosition(panel));
            // Adding to myToolStrips makes the strip visible to name lookup, tooltip updates and
            // ConnectEvents.
            myToolStrips.Add(theToolStrip);
            return true;
        }

        /// <summary>
        /// Returns a toolstrip with a given name.
        /// </summary>
        /// <param name="theToolStripName">The Name of the toolstrip to search for.</param>
        /// <returns>The toolstrip that matches the given name.</returns>
        public System.Windows.Forms.ToolStrip GetToolStripByName(string theToolStripName)
        {
            foreach (System.Windows.Forms.ToolStrip theToolStrip in myToolStrips)
            {
                if (theToolStrip.Name == theToolStripName)
                {
                    return theToolStrip;
                }
            }
            return null;
        }

        /// <summary>
        /// Removes a toolstrip with a given name.
        /// </summary>
        /// <param name="theToolStripName">The Name of the toolstrip to remove.</param>
        public void RemoveToolStrip(string theToolStripName)
        {
            System.Windows.Forms.ToolStrip theToolstrip = GetToolStripByName(theToolStripName);
            if (theToolstrip == null)
            {
                return;
            }

            foreach (System.Windows.Forms.ToolStripItem theItem in theToolstrip.Items)
            {
                // Items are detached from the tracker before the strip is dropped from the list
                // and its parent.
                DisconnectFromTracker(theItem);
            }
            myToolStrips.Remove(theToolstrip);
            // Parent must be set, which holds for strips joined to a panel by CreateNewToolStrip.
            theToolstrip.Parent.Controls.Remove(theToolstrip);
        }


        /// <summary>
        /// Renames a toolstrip with a given name.
        /// </summary>
        /// <param name="theToolStripName">The Name of the toolstrip to rename.</param>
        /// <param name="theNewToolStripDisplayName">The new name of the toolstrip.</param>
        public bool RenameToolStrip(string theToolStripName, string theNewToolStripDisplayName)
        {
            System.Windows.Forms.ToolStrip theToolstrip = GetToolStripByName(theToolStripName);
            if (theToolstrip == null)
            {
                return false;
            }
            // Renaming to a name already in use, including the strip's own current name, returns
            // false.
            if(isToolStripNameExists(theNewToolStripDisplayName))
            {
                return false;
            }
            // Toolstrips whose name contains the custom prefix cannot be renamed through this
            // method.
            if(isCustomToolStrip(theToolStripName))
            {
                return false;
            }
            // Name and Text are both changed, so later lookups must use the new name.
            theToolstrip.Name = theNewToolStripDisplayName;
            theToolstrip.Text = theNewToolStripDisplayName;
            return true;
        }

        #endregion
    }
}
