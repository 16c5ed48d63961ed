using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Core.UI
{
    /// <summary>
    /// Controller class for the Layer View
    /// </summary>
    public sealed partial class LayerViewController : SelectionView, IDisplayView
    {
        #region Methods

        /// <summary>
        /// Update the layer's object count for a given list of layers
        /// </summary>
        /// <param name="theLayerIDs"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateNumberOfObjects(IList<int> theLayerIDs)
        {
            // Each id is refreshed in turn. An empty list changes nothing.
            foreach (int aID in theLayerIDs)
                UpdateNumberOfObjects(aID);
        }

        /// <summary>
        /// Method that returns the number of objects on a layer
        /// </summary>
        /// <param name="theLayerId"></param>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private int getLayersObjectsCount(int theLayerId)
        {
            // A null object list from the model counts as zero objects.
            int aNoOfObjects = 0;
            IList<int> anObjectsList = myGetModel.GetReferencedObjects(theLayerId);
            if (anObjectsList != null)
                aNoOfObjects = anObjectsList.Count;
            return aNoOfObjects;
        }

        /// <summary>
        /// Update the layer's Z order
        /// </summary>
        /// <param name="theLayerId"></param>
        /// <param name="theUpdate"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateZOrderOfObjects(int theLayerId, bool theUpdate)
        {
            // Layers without a row in the grid are ignored.
            if (myIdToRowMap.ContainsKey(theLayerId))
            {
                int aZOrder = myGetModel.GetZOrder(theLayerId);
                // The rewritten cell is no user change (Mono reports an equal value as changed too)
                UserChange = false;
                myIdToRowMap[theLayerId].Cells[(int)LayerViewColumns.cLayerOrder].Value = aZOrder;
                UserChange = true;
                // The presentation is refreshed only when the caller asks for it, so a batch of
                // updates can defer it.
                if (theUpdate == true)
                    processPresentationChanged(theLayerId, false, false, false, true);
            }
        }

        /// <summary>
        /// Method that updates the number of objects for all layers
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateNumberOfObjects()
        {
            foreach (int aLayerId in myIdToRowMap.Keys)
                UpdateNumberOfObjects(aLayerId);
        }

        /// <summary>
        /// Method that updates the processing phase of the layers
        /// </summary>
        /// <param name="theLayerId">Id of the layer for updating</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateProcessingPhase(int theLayerId)
        {
            String aPhaseToBeDisplayed = "-";
            if (myIdToRowMap.ContainsKey(theLayerId))
            {
                int aPhaseId = myGetModel.GetPhaseID(theLayerId);
                foreach (KeyValuePair<String, int> aPair in myPhasesMap)
                {
                    if (aPair.Value == aPhaseId)
                    {
                        aPhaseToBeDisplayed = aPair.Key;
                        break;
                    }
                }
                // A phase id found in myPhasesMap is written as its name string. A layer whose
                // phase id is unknown falls through with the "-" default.
                if (aPhaseToBeDisplayed != "-")
                {
                    myIdToRowMap[theLayerId].Cells[(int)LayerViewColumns.cPhase].Value = aPhaseToBeDisplayed;
                    return;
                }

                // For an unknown phase, the cell gets the combo item whose text is "-". If no item
                // matches, the cell is set to null.
                DataGridViewComboBoxColumn aColumn = myLayerView.Columns[(int) LayerViewColumns.cPhase] as DataGridViewComboBoxColumn;
                CProTranslatedItem<String> toBeModifyValue = null;
                foreach (CProTranslatedItem<String> anItem in aColumn.Items)
                {
                    if (anItem.ToString() == aPhaseToBeDisplayed)
                    {
                        toBeModifyValue = anItem;
                        break;
                    }
                }
                myIdToRowMap[theLayerId].Cells[(int)LayerViewColumns.cPhase].Value = toBeModifyValue;
            }
        }

        /// <summary>
        /// Method that updates the processing phases
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateProcessingPhases()
        {
            // The map is rebuilt from scratch so that renamed or removed phases do not linger.
            // NO_PHASE is always the first entry, mapped to -1.
            myPhasesMap.Clear();
            //add the phases names in the dictionary
            myPhasesMap.Add(UI.LAYER.NO_PHASE, -1);
            if (mySetModel != null && mySetModel.PhaseModel.GetPhases(true) != null)
            {
                foreach (PhaseDescriptorObject aPhaseDescriptor in mySetModel.PhaseModel.GetPhases(true))
                    if (!myPhasesMap.ContainsKey(aPhaseDescriptor.Name))
                        myPhasesMap.Add(aPhaseDescriptor.Name, aPhaseDescriptor.ID);
            }

            // UserChange is cleared while cells are rewritten, so these programmatic edits are not
            // handled as user input. It is set back to true only after every layer row has been
            // refreshed.
            UserChange = false;
            if (myLayerView != null)
            {
                // We are sending just the strings
                myLayerView.AddProcessingPhases(myPhasesMap.Keys);

            }

            // Rows are refreshed after the combo items are replaced, so each phase name already
            // exists in the column's list.
            foreach (int aLayerId in myIdToRowMap.Keys)
                UpdateProcessingPhase(aLayerId);
            UserChange = true;
        }

        /// <summary>
        /// Get method to the layer columns order
        /// </summary>
        /// <returns></returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public String GetLayerColumnsOrder()
        {
            return myLayerView.GetDisplayedColumnsOrder();
        }

        /// <summary>
        /// set method to the layer columns order
        /// </summary>
        /// <param name="theColumnOrder"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SetLayerColumnsOrder(String theColumnOrder)
        {
            // An order string the grid cannot apply is logged as an error rather than thrown. An
            // empty order leaves the current column layout unchanged.
            try
            {
                if (!string.IsNullOrEmpty(theColumnOrder))
                    myLayerView.SetDisplayedColumnsOrder(theColumnOrder);
            }
            catch (Exception)
            {
                String anErrorMessage  = this.GetToString("Bad parameter received - <" + theColumnOrder + " > ");
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR, anErrorMessage);
            }
        }

        /// <summary>
        /// Method that occurs when the context menu of the layer tab is request
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        void onPopupRequested(object theSender, MouseEventArgs theArgs)
        {
            raisePopupRequested(theSender as Control, theArgs.X, theArgs.Y);
        }

        /// <summary>
        /// Method which makes all entities visible/invisible
        /// </summary>
        /// <param name="isSetVis">if true then all entities are set visible</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateVisProp(bool isSetVis)
        {
            int aLayerIndex;
            // Moving the current cell to column 0 ends any pending edit on the current row before
            // its properties are changed.
            if (myLayerView.CurrentRow != null)
                myLayerView.CurrentCell = myLayerView.CurrentRow.Cells[0];

            for (aLayerIndex = 0; aLayerIndex < myLayerView.Rows.Count; aLayerIndex++)
            {
                if (myLayerView.Rows[aLayerIndex].Selected)
                {
                    updateVisPropForRow(isSetVis, aLayerIndex);
                }
            }
        }
        /// <summary>
        /// Method which makes the selected entities selectable or not
        /// </summary>
        /// <param name="isSetSel">if true then the skelected entities are set selectable</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void UpdateSelProp(bool isSetSel)
        {
            int aLayerNo;
            if (myLayerView.CurrentRow != null)
                myLayerView.CurrentCell = myLayerView.CurrentRow.Cells[0];

            for (aLayerNo = 0; aLayerNo < myLayerView.Rows.Count; aLayerNo++)
            {
                if (myLayerView.Rows[aLayerNo].Selected)
                {
                    updateSelPropForRow(isSetSel, aLayerNo);
                }
            }
        }

        /// <summary>
        /// Method that makes a layer visible
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void MakeSelectedVisible()
        {
            int aLayerNo;
            if (myLayerView.CurrentRow != null)
                myLayerView.CurrentCell = myLayerView.CurrentRow.Cells[0];

            for (aLayerNo = 0; aLayerNo < myLayerView.Rows.Count; aLayerNo++)
            {
                // Every row is updated: selected layers are shown and all the others are hidden.
                if (myLayerView.Rows[aLayerNo].Selected)
                    updateVisPropForRow(true, aLayerNo);
                else
                    updateVisPropForRow(false, aLayerNo);
            }

            // The selection is cleared afterwards.
            myLayerView.ClearSelection();
        }

        /// <summary>
        /// Method that selects the invert of the selected layers
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void SelectedLayersInvertSelection()
        {
            if (myLayerView.CurrentRow != null)
                myLayerView.CurrentCell = myLayerView.CurrentRow.Cells[0];

            List<int> aComplementList = new List<int>();
            foreach (DataGridViewRow aRow in myLayerView.Rows)
            {
                // Rows whose Tag is not an int layer id are skipped.
                if (aRow.Selected && aRow.Tag is int)
                {
                    // Duplicate object ids may be collected when an object belongs to several
                    // selected layers.
                    IList<int> anObjectsList = myGetModel.GetReferencedObjects((int)aRow.Tag);
                    if (anObjectsList != null)
                        aComplementList.AddRange(anObjectsList);
                }
            }
            IList<int> aSelectedObjects = GetSelectionController().Selected();
            // The new selection is the objects of the selected layers minus those currently
            // selected. For example, layer objects {1,2,3} with selection {2} give {1,3}. Selected
            // objects outside these layers are dropped from the selection.
            IList<int> objectsToUnselect = ObjectsUtilities.Subtract(aComplementList, aSelectedObjects);
            GetSelectionController().SetSelected(objectsToUnselect);
        }
        #endregion
    }
}
