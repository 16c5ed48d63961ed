/*
 * Keeps a table from integer operation IDs to an availability flag and uses it to enable or
 * disable menu items. IDs registered through SetOperationIDs start as available, and SetAvailable
 * or the protected setIsAvailable overloads change a flag in both the local table and the
 * OperationTracker. On a selection change, UpdateCommandAvailability passes a snapshot of all
 * known IDs to the virtual updateCommandAvailability hook, which does nothing here, so a subclass
 * recomputes the flags there. When a popup is about to open, OnPopupBeforeShow asks the tracker
 * which ID belongs to each item and applies the stored flag.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// This class handles the availability of menu items and tool buttons
    /// </summary>
    public class CommandAvailabilityController
    {
        #region ++++++++++++  A T T R I B U T E S  +++++++++++++++++++++
        //-------------------------------------------------------------------------------
        protected Dictionary<int, bool> myOperationAvailability;
        /// <summary>
        /// The tracker is told of every flag written through setIsAvailable, and it maps menu items
        /// back to operation IDs for OnPopupBeforeShow.
        /// </summary>
        protected OperationTracker myOperationTracker;
        //-------------------------------------------------------------------------------
        #endregion +++++++++++++++++++++++++++++++++++++++++++++++++++++


        #region ++++++++++++  P R O P E R T I E S  +++++++++++++++++++++
        //-------------------------------------------------------------------------------
        private IDocument myDocument;
        /// <summary>
        /// Virtual, so a subclass can react when the current document changes; OnDocumentSet
        /// assigns it.
        /// </summary>
        public virtual IDocument Document
        {
            get { return this.myDocument; }
            set { this.myDocument = value; }
        }

        //-------------------------------------------------------------------------------
        #endregion++++++++++++++++++++++++++++++++++++++++++++++++++++++

        #region ++++++++++  C O N S T R U C T O R   ++++++++++++++++++++
        //-------------------------------------------------------------------------------
        public CommandAvailabilityController(OperationTracker theOperationTracker)
        {
            myOperationTracker = theOperationTracker;
            myOperationAvailability = new Dictionary<int, bool>();
        }
        //-------------------------------------------------------------------------------
        #endregion+++++++++++++++++++++++++++++++++++++++++++++++++++++++

        #region +++++++ P U B L I C   M E T H O D S +++++++++++++++++++
        /// <summary>
        /// Supports large numbers of updates.
        /// </summary>
        /// <param name="theOperationIDs"></param>
        public void SetOperationIDs(IEnumerable<int> theOperationIDs)
        {
            foreach (int aOpID in theOperationIDs)
            {
                // An ID that is already present is forced back to true, so calling this again
                // resets earlier false flags; the tracker is not informed here, only the local
                // table changes.
                myOperationAvailability[aOpID] = true; // first set all available, until specific combinations overwrite this default flag.
            }
        }

        /// <summary>
        /// Handler for the selection changed events (for document or cockpit)
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        public void OnSelectionChanged(Object theSender, EventArgs theArgs)
        {
            // Every selection change recomputes the flags for all known IDs, not just the affected
            // ones.
            this.UpdateCommandAvailability();
        }

        public bool IsAvailable(int theOperationID)
        {
            // An ID that was never registered or set reports false rather than throwing, so its
            // items end up disabled.
            return (this.myOperationAvailability.ContainsKey(theOperationID) && this.myOperationAvailability[theOperationID]);
        }

        public bool IsAvailable(int theOperationID, int theOperationModeIndex)
        {
            // The mode variant looks up the single key that GetOperationPlusModeID builds, so it
            // is true only if that combined key was registered or set.
            return this.IsAvailable(OperationTracker.GetOperationPlusModeID(theOperationID, theOperationModeIndex));
        }

        public void SetAvailable(int theOperationID, bool theIsAvailable)
        {
            // Goes through the virtual setter so that overrides in subclasses also apply to public
            // calls.
            this.setIsAvailable(theOperationID, theIsAvailable);       
        }
        /// <summary>
        /// Passes all known operation IDs to the virtual method 'updateCommandAvailability()'.
        /// </summary>
        public void UpdateCommandAvailability()
        {
            // The keys are copied first so that the override can call setIsAvailable, which may
            // add new keys, without changing the collection it is iterating.
            List<int> aOperationIDsAsList = new List<int>(this.myOperationAvailability.Keys);
            this.updateCommandAvailability(aOperationIDsAsList);
        }
        #endregion +++++++++++++++++++++++++++++++++++++++++++++++++++++

        #region ++++++ P R O T E C T E D   M E T H O D S +++++++++++++++
        //-------------------------------------------------------------------------------
        /// <summary>
        /// Updates the availability of the given operations.
        /// </summary>
        protected virtual void updateCommandAvailability(IList<int> theOperationIDs)
        { /* do nothing here; override in child */ }
        //-------------------------------------------------------------------------------
        protected virtual void setIsAvailable(int theOperationID, bool theIsAvailable)
        {
            // Setting an unknown ID adds it to the table, so it is included in later
            // UpdateCommandAvailability snapshots.
            this.myOperationAvailability[theOperationID] = theIsAvailable;
            this.myOperationTracker.SetAvailabilityOfOperation(theIsAvailable, theOperationID); 
        }
        //-------------------------------------------------------------------------------
        protected virtual void setIsAvailable(int theOperationID, int theModeIndex, bool theIsAvailable)
        {
            // Mode-specific flags share the same table under the combined key and go through the
            // two-argument overload, so its overrides apply here too.
            setIsAvailable(OperationTracker.GetOperationPlusModeID(theOperationID, theModeIndex), theIsAvailable);
        }
        //-------------------------------------------------------------------------------
        #endregion +++++++++++++++++++++++++++++++++++++++++++++++++++++

        #region ++++++ E V E N T   H A N D L E R +++++++++++++++++++++++
        //-------------------------------------------------------------------------------
        public void OnDocumentSet(Object theSender, DocumentEventArgs theArgs)
        {
            // Only stores the document; no availability update is started here.
            this.Document = theArgs.Document;
        }
        //-------------------------------------------------------------------------------
        public void OnPopupBeforeShow(object theSender, PopupController.MenuEventArgs theArgs)
        {
            // If the args, the menu or its item collection is null, the popup is left unchanged.
            if ((theArgs != null) && (theArgs.Menu != null) && (theArgs.Menu.Items != null))
            {
                int aOpID;
                foreach (ToolStripItem aMenu in theArgs.Menu.Items)
                {
                    aOpID = myOperationTracker.GetOperationIDForObject(aMenu);
                    // -1 marks an item with no operation mapped; such items keep their current
                    // Enabled state.
                    if (-1 != aOpID)
                    {
                        // The stored flag is used as it is; for example, an item mapped to an ID
                        // absent from the table is disabled.
                        aMenu.Enabled = this.IsAvailable(aOpID);
                    }
                }
            }
        }
        //-------------------------------------------------------------------------------
        #endregion +++++++++++++++++++++++++++++++++++++++++++++++++++++
    }
}
