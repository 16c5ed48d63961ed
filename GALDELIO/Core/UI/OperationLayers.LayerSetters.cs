using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALDELIO.Core.OCC.Common;
using System.Drawing;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.IContracts;
using data = GALDELIO.Core.IContracts.ObjectType;

namespace GALDELIO.Core.UI {
    /// <summary>
    /// Operation to handle the LayerModel and the PhaseModel
    /// </summary>
    public class OperationLayers : OperationTransaction, GALDELIO.Core.IContracts.IObjectsModifier {
        /// <inherit />
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;
        /// <summary>
        /// The layer-model
        /// </summary>
        public LayerModel Model {
            get { return myModel; }
        }
        /// <summary>
        /// The phase-model
        /// </summary>
        public PhaseModel PhaseModel {
            get { return myPhaseModel; }
        }
        /// <summary>
        /// Instance of the layer-model
        /// </summary>
        private LayerModel myModel = null;
        /// <summary>
        /// Instance of the phase-model
        /// </summary>
        private PhaseModel myPhaseModel = null;
        /// <summary>
        /// Default ctor.
        /// </summary>
        public OperationLayers()
            : base((int)OperationID.Layers) {
            myModel = new LayerModel(UILogicController.Document as OccDocument);
            myPhaseModel = new PhaseModel(UILogicController.Document as OccDocument);
        }
        /// <summary>
        /// Set the document for the model.
        /// </summary>
        /// <param name="theDocument">Target document.</param>
        public void SetDocument(OccDocument theDocument)
        {
            myModel.Document = theDocument;
            myPhaseModel.Document = theDocument;
        }
        /// <summary>
        /// Sets the colorof the filler of a layer.
        /// </summary>
        /// <param name="theLayerID">The layer-id.</param>
        /// <param name="theColor">The requested color.</param>
        public void SetFColor(int theLayerID, Color theColor)
        {
            openTransaction();
            if(myModel.SetFColor(theLayerID, theColor)) {
                commitTransaction();
            }
            else {
                abortTransaction();
            }
        }
        /// <summary>
        /// Sets the colorof the drawing of a layer.
        /// </summary>
        /// <param name="theLayerID">The layer-id.</param>
        /// <param name="theColor">The requested color.</param>
        public void SetDColor(int theLayerID, Color theColor)
        {
            openTransaction();
            if(myModel.SetDColor(theLayerID, theColor)) {
                commitTransaction();
            }
            else {
                abortTransaction();
            }
        }
        /// <summary>
        /// Set visibility of a layer.
        /// </summary>
        /// <param name="theLayerID">The layer-id.</param>
        /// <param name="theIs">The visibility state.</param>
        public void SetIsVisible(int theLayerID, bool theIs)
        {
            // Hiding a layer also makes it unselectable, so both changes land in one transaction
            // and are undone together; if the visibility call reports no change, the whole
            // transaction is aborted.
            openTransaction();
            bool retVal = myModel.SetIsVisible(theLayerID, theIs);
            if(retVal && !theIs) {
                myModel.SetIsSelectable(theLayerID, false);
            }
            if(retVal) {
                commitTransaction();
            }
            else {
                abortTransaction();
            }
        }
        /// <summary>
        /// Sets the selectability of a layer.
        /// </summary>
        /// <param name="theLayerID">The layer-id.</param>
        /// <param name="theIs">The selectability state.</param>
        public void SetIsSelectable(int theLayerID, bool theIs)
        {
            // Making a layer selectable also forces it visible, so a selectable layer is never
            // hidden. Clearing selectability leaves visibility as it is.
            openTransaction();
            bool retVal = myModel.SetIsSelectable(theLayerID, theIs);
            if(retVal) {
                if(theIs) {
                    myModel.SetIsVisible(theLayerID, true);
                }
            }
            if(retVal) {
                commitTransaction();
            }
            else {
                abortTransaction();
            }
        }
        /// <summary>
        /// Sets the layer for a list of objects.
        /// </summary>
        /// <param name="theLayerID">The layer-id.</param>
        /// <param name="theObjects">The objectlist.</param>
        public void SetObjectsLayer(int theLayerID, IList<int> theObjects)
        {
            openTransaction();
            myModel.SetObjectsLayer(theObjects, theLayerID);
            commitTransaction();
        }
        /// <summary>
        /// Sets the inversion state of a layer.
        /// </summary>
        /// <param name="theLayerID">The layer-id.</param>
        /// <param name="theIs">The new inversion state.</param>
        public void SetInverse(int theLayerID, bool theIs)
        {
            openTransaction();
            if(myModel.SetIsInversed(theLayerID, theIs)) {
                commitTransaction();
            }
            else {
                abortTransaction();
            }
        }
        /// <summary>
        /// Sets the technology of a layer.
        /// </summary>
        /// <param name="theLayerID">The layer-id.</param>
        /// <param name="theTech">The new technology.</param>
        public void SetTechnology(int theLayerID, int theTech)
        {
            openTransaction();
            if(myModel.SetTechnology(theLayerID, theTech)) {
                commitTransaction();
            }
            else {
                abortTransaction();
            }
        }
        /// <summary>
        /// Sets the visu-mode of a layer.
        /// </summary>
        /// <param name="theLayerID">The layer-id.</param>
        /// <param name="theMode">The new visu-mode.</param>
        public void SetVisuMode(int theLayerID, int theMode)
        {
            openTransaction();
            if(myModel.SetVisuMode(theLayerID, theMode)) {
                commitTransaction();
            }
            else {
                abortTransaction();
            }
        }
        /// <summary>
        /// Changes the phase-id of a layer.
        /// </summary>
        /// <param name="theLayerID">The layer-id.</param>
        /// <param name="thePhaseID">The new phase-id.</param>
        public void SetPhaseID(int theLayerID, int thePhaseID)
        {
            IList<int> objectsModified = new List<int>();
            // The old phase id is read before the change so the ObjectsModified event can name
            // both the phase the layer left and the one it joined; an invalid id is left out of
            // that list.
            int oldPhaseID = myModel.GetPhaseID(theLayerID);
            if(oldPhaseID != LayerModel.InvalidID) {
                objectsModified.Add(oldPhaseID);
            }
            openTransaction();
            if(myModel.SetPhaseID(theLayerID, thePhaseID)) {
                {
                    // Get referenced objects
                    IList<int> contours = myModel.GetReferencedObjects(theLayerID);
                    bool phaseChanged = false;
                    if(contours != null && contours.Count > 0) {
                        // Only referenced objects of type PLOTS are moved to the new phase; other
                        // referenced objects keep their phase assignment.
                        PhaseModel phaseModel = new PhaseModel(myModel.Document);
                        foreach(int contour in contours) {
                            if(myModel.Document.GetObjectType(contour) == data.PLOTS) {
                                phaseModel.AssignToolpathToPhase(contour, thePhaseID);
                                phaseChanged = true;
                            }
                        }
                    }
                    // The transaction is committed even when no toolpath was reassigned, because
                    // the layer's own phase id has already changed.
                    commitTransaction();
                    // The event fires only after the commit and only if at least one toolpath
                    // moved. With old phase 2 and new phase 5 the list is {2, 5}.
                    if(phaseChanged) {
                        objectsModified.Add(thePhaseID);
                        if(ObjectsModified != null) {
                            ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.PCB, ObjectModifiedEventArgs.ViewUpdateType.Phase, objectsModified));
                        }
                    }
                }
            }
            else {
                abortTransaction();
            }
        }
        /// <summary>
        /// Creates a new layer.
        /// </summary>
        /// <param name="theNewZ">Z-position of the new layer.</param>
        /// <param name="theUpdateLayers">List of all layers which should be updated due to the new layer.</param>
        /// <returns>The layer-id of the new layer.</returns>
        public int CreateNewLayer(int theNewZ, out IList<int> theUpdateLayers)
        {
            theUpdateLayers = new List<int>();
            openTransaction();
            int newId = myModel.CreateNewLayer("NewLayer");
            if (newId != LayerModel.InvalidID)
            {
                // A z-position of zero or less keeps whatever z-order CreateNewLayer assigned, and
                // no other layer is shifted.
                if (theNewZ > 0)
                {
                    myModel.SetZOrder(newId, theNewZ);
                    theUpdateLayers = updateZOrder(newId, theNewZ);
                }
                commitTransaction();
            }
            else
                abortTransaction();
            return newId;
        }
        /// <summary>
        /// Updates the z-position after inserting/changing a Layer.
        /// </summary>
        private IList<int> updateZOrder(int theSaveID, int theZOrder)
        {
            // Every other layer at or above the insert position moves up by one to make room. With
            // the new layer at 3 and layers at 1, 3, 4, these become 1, 4, 5, and the ones at 3
            // and 4 are returned.
            IList<int> retVal = new List<int>();
            IList<int> layers = myModel.Document.GetObjects(data.LAYER);
            int id;
            foreach (int layer in layers)
            {
                if (layer != theSaveID)
                {
                    id = myModel.GetZOrder(layer);
                    if (id >= theZOrder)
                    {
                        myModel.SetZOrder(layer, ++id);
                        retVal.Add(layer);
                    }
                }
            }
            return retVal;
        }

        /// <summary>
        /// Changes the name of a layer.
        /// </summary>
        /// <param name="theObjectID">The layer-id.</param>
        /// <param name="theNewName">The new name of the layer.</param>
        /// <param name="theError">Contains an error-message.</param>
        /// <returns>The used new name.</returns>
        public string Rename(int theObjectID, string theNewName, out string theError)
        {
            theError = string.Empty;
            openTransaction();
            string oldName = myModel.Document.GetObjectName(theObjectID);
            myModel.Document.SetObjectName(theObjectID, theNewName);
            string newName = myModel.Document.GetObjectName(theObjectID);
            // SetObjectName may hand back a changed name, for example with a suffix added. A
            // result that does not start with the requested name counts as a failure, so the old
            // name is returned and the document's error message is passed out.
            if(newName.StartsWith(theNewName) == false) {
                // fatal error
                abortTransaction();
                theError = string.Format(TranslationController.tr("MSG_LAYER_RENAME_FAILED", this), myModel.Document.ErrorMessage);
                newName = oldName;
            }
            else if(newName.Equals(oldName) == false) {
                commitTransaction();
            }
            else {
                abortTransaction();
            }
            return newName;
        }
        /// <summary>
        /// Move layers up or down the Z-order-axis.
        /// </summary>
        /// <param name="theZValues">The list of z-values sorted by id.</param>
        public void SetZOrder(Dictionary<int, int> theZValues) {
            openTransaction();
            bool modified = false;
            // Every pair is applied even after one fails, and the transaction commits if at least
            // one layer's z-order changed.
            foreach(KeyValuePair<int, int> pair in theZValues) {
                bool retVal = myModel.SetZOrder(pair.Key, pair.Value);
                if(retVal && modified == false) {
                    modified = true;
                }
            }
            if(modified) {
                commitTransaction();
            }
            else {
                abortTransaction();
            }
        }

        /// <summary>
        /// Moves one layer to a new z-position and shifts every layer between the old and new
        /// positions one step toward the gap it leaves. Positions below 1 are clamped to 1, and the
        /// position actually used is returned.
        /// </summary>
        public int SetZOrder(int theLayerID, int theZOrder, out IList<int> theUpdateLayers) {
            theUpdateLayers = new List<int>();
            int newZOrder = theZOrder < 1 ? 1 : theZOrder;
            int zOrder = myModel.GetZOrder(theLayerID);
            if (zOrder != newZOrder) {
                // Moving up shifts the layers in between down by one, and moving down shifts them
                // up. For example, going from 2 to 5 moves layers at 3, 4 and 5 down to 2, 3 and
                // 4.
                int i = newZOrder > zOrder ? -1 : 1;
                openTransaction();
                IList<int> layers = myModel.Document.GetObjects(data.LAYER);
                int curZ;
                foreach (int layer in layers)
                {
                    curZ = myModel.GetZOrder(layer);
                    // The range includes the moving layer itself, so it is shifted here too and
                    // then set to its final value below.
                    if (curZ >= Math.Min(zOrder, newZOrder) && curZ <= Math.Max(zOrder, newZOrder))
                    {
                        myModel.SetZOrder(layer, curZ + i);
                        theUpdateLayers.Add(layer);
                    }
                }
                // This must follow the loop, or the loop would shift the layer again away from its
                // target.
                myModel.SetZOrder(theLayerID, newZOrder);
                commitTransaction();
            }
            return newZOrder;
        }

    } // class OperationLayers
} // namespace GALDELIO.Core.UI
