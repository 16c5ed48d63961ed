using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;

namespace GALDELIO.Core.UI
{
    /// <summary>Implementation of the delete operation.</summary>
    public partial class OperationDelete : OperationTransaction, IParameterizable, IObjectsModifier, IObjectsDeleter
    {
        #region Types

        public enum DeleteResult
        {
            NoObjectsDeleted = 0,
            SomeObjectsDeletedSomeFailed = 1,
            AllObjectsDeleted = 2,
            Failure = NoObjectsDeleted,
        }

        /// <summary>Delete parameter.</summary>
        public sealed class DeleteParameter
        {
            #region Members

            /// <summary>Sets and gets the objects to delete.</summary>
            public IEnumerable<int> ObjectsToDelete { get; set; }

            /// <summary>Sets and gets a flag for the usage of a progressable.</summary>
            public bool UseProgressable { get; set; }

            /// <summary>Sets and gets a flag for the re-display of dependent objects.</summary>
            public bool DoRedisplayOfDependentObjects { get; set; }

            #endregion Members

            #region Constructors

            /// <summary>Initializes a new instance of the <see cref="DeleteParameter"/> class.</summary>
            /// <param name="theObjectsToDelete">Indices of the objects that should be deleted.</param>
            /// <param name="theUseProgressable">Flag if a progressable should be used.</param>
            /// <param name="theDoRedisplayOfDependentObjects">Flag if a re-display of the dependent objects is required.</param>
            public DeleteParameter(IEnumerable<int> theObjectsToDelete, bool theUseProgressable,
                bool theDoRedisplayOfDependentObjects)
            {
                ObjectsToDelete = theObjectsToDelete;
                UseProgressable = theUseProgressable;
                DoRedisplayOfDependentObjects = theDoRedisplayOfDependentObjects;
            }

            #endregion Constructors
        }

        #endregion Types

        #region Members

        /// <summary>Event for objects deleted.</summary>
        public event EventHandler<ObjectDeletedEventArgs> ObjectsDeleted;

        /// <summary>Event for objects modified.</summary>
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        /// <summary>Progress string for the progressable.</summary>
        private static string DeletingProgressMessage;

        private List<int> myObjectsToDelete;
        private List<ObjectWithComponents> myComponentsToDelete;
        private List<int> myDependentObjects;
        private IList<int> myObjectsDeleted;
        private List<int> myObjectsModified;
        private List<int> myNotDeletedObjects;
        private List<ObjectWithComponents> myNotDeletedComponents;

        private OperationParametersContainer myParameterContainer;

        private DeleteResult myLastDeleteResult;

        public OperationDelete()
            : base((int)OperationID.Delete)
        {
            myObjectsToDelete = new List<int>();
            myComponentsToDelete = new List<ObjectWithComponents>();
            myDependentObjects = new List<int>();
            myObjectsDeleted = new List<int>();
            myObjectsModified = new List<int>();
            myNotDeletedObjects = new List<int>();
            myNotDeletedComponents = new List<ObjectWithComponents>();

            myParameterContainer = new OperationParametersContainer();
        }

        /// <summary>Gets the last delete result.</summary>
        public DeleteResult LastDeleteResult
        {
            get
            {
                return myLastDeleteResult;
            }
        }

        #endregion Members

        #region Constructors

        /// <summary>Initializes the static members of the <see cref="OperationDelete"/> class.</summary>
        static OperationDelete()
        {
            DeletingProgressMessage = TranslationController.tr("DeletingProgressMessage", "GALDELIO.Core.UI.OperationDelete");
        }

        #endregion Constructors

        #region Methods

        #region Operaton Overrides

        /// <summary>Mandatory method to be implemented for every operation class.</summary>
        /// <remarks>Called when the operation should be started.</remarks>
        protected override void startOperation()
        {
            myLastDeleteResult = DeleteResult.NoObjectsDeleted;
            myObjectsToDelete.Clear();
            myComponentsToDelete.Clear();
            myDependentObjects.Clear();
            myObjectsDeleted.Clear();
            myObjectsModified.Clear();
            myNotDeletedObjects.Clear();
            myNotDeletedComponents.Clear();
            OccDocument doc = UILogicController.Document as OccDocument;
            if (doc == null)
            {
                Abort();
                return;
            }
            SelectionController selController = UILogicController.SelectionController;
            IList<ObjectWithComponents> selected = selController.SelectedExtended(); // the selected objects
            IList<ObjectWithComponents> objectsToRemove = null; // the objects to remove
            object parameter = myParameterContainer.GetLastParameter(); // check for parameters
            // Any DeleteParameter in the container means a non-interactive run: no dialogs or
            // messages, and the ids come from the parameter instead of the selection.
            bool isQuietMode = parameter != null && parameter is DeleteParameter; // immediate deletion triggered by MacroRecorder
            // Interactive runs always show progress; quiet runs use the flag from the parameter.
            bool useProgressable = !isQuietMode; // should a progressable be used?
            bool doRedisplay = true; // should the dependent objects be re-displayed?
            if (isQuietMode)
            {
                DeleteParameter deleteParameter = parameter as DeleteParameter;
                objectsToRemove = Util.ConvertToSelectedObjectList(deleteParameter.ObjectsToDelete);
                useProgressable = deleteParameter.UseProgressable;
                doRedisplay = deleteParameter.DoRedisplayOfDependentObjects;
            }
            else
            {
                objectsToRemove = new List<ObjectWithComponents>(selected);
            }
            var objToType = new Dictionary<int, ObjectType>(); // for each object to delete store its object type
            var typeToObj = new Dictionary<ObjectType, List<int>>(); // for each object type store the affected objects
            var typeToComp = new Dictionary<ObjectType, List<ObjectWithComponents>>(); // for each object type store the affected components
            // fill collection of objects to delete
            addObjects(objectsToRemove, doc, objToType, typeToObj, typeToComp);
            bool result = true;
            // when no parameters are given -> fill collection of objects to delete interactively
            if (!isQuietMode)
            {
                result = getObjectsToRemoveInteractively(objectsToRemove, objToType, typeToObj, typeToComp);
                if (!result)
                {
                    // When the user cancels or everything was excluded, both lists are emptied so
                    // the empty check below aborts the operation.
                    myObjectsToDelete.Clear();
                    myComponentsToDelete.Clear();
                }
            }
            // remove dependent objects
            if (result)
            {
                // Extra dependents are added only after the user's choice, so they are never
                // offered in the confirmation dialog.
                addAdditionalDependentObjectsToDelete(objToType, typeToObj, doc);
            }
            // stop when there is nothing to delete
            if ((myObjectsToDelete == null || myObjectsToDelete.Count == 0) &&
                (myComponentsToDelete == null || myComponentsToDelete.Count == 0))
            {
                Abort();
                return;
            }
            IList<int> objectsToRedraw = null;
            if (doRedisplay)
            {
                // Objects to redraw are gathered before deletion, because the aperture users can
                // no longer be found once the apertures are gone.
                objectsToRedraw = getObjectsToRedraw(doc, objToType, typeToObj);
            }
            var phaseModel = new PhaseModel(doc);
            // Phases are read before deletion so that their old order is known when renumbering.
            IList<PhaseDescriptorObject> phases = phaseModel.GetPhases(false);
            if (isQuietMode)
            {
                // select the given objects that are currently selected
                var selectedToDelete = new List<ObjectWithComponents>();
                foreach (ObjectWithComponents owc in objectsToRemove)
                {
                    if (selected.Contains(owc))
                    {
                        selectedToDelete.Add(owc);
                    }
                }
                UILogicController.SelectionController.SetSelectedExtended(selectedToDelete, true);
            }
            else
            {
                selController.ClearSelected();
            }
            // perform the deletion
            openTransaction();
            bool success = doDelete(doc, objToType, typeToObj, typeToComp, isQuietMode, useProgressable);
            if (!success)
            {
                abortOperation();
                // After a rollback the original selection is restored, since it was cleared or
                // changed above.
                selController.SetSelectedExtended(new List<ObjectWithComponents>(selected));
                Abort();
                return;
            }
            // renumber the remaining phases
            if (typeToObj.ContainsKey(ObjectType.OT_PHASE))
            {
                var deletedPhases = new List<int>();
                foreach (int phaseID in typeToObj[ObjectType.OT_PHASE])
                {
                    if (myObjectsDeleted.Contains(phaseID))
                    {
                        deletedPhases.Add(phaseID);
                    }
                }
                // Each remaining phase moves down by the number of deleted phases before it; with
                // orders 1 to 4 and phases 1 and 3 deleted, phase 2 gets 1 and phase 4 gets 2.
                int deletedCount = 0;
                // This relies on GetPhases returning phases sorted by order.
                foreach (PhaseDescriptorObject phase in phases)
                {
                    if (deletedPhases.Contains(phase.ID))
                    {
                        deletedCount++;
                    }
                    else if (deletedCount > 0)
                    {
                        phaseModel.SetOrder(phase.ID, phase.Order - deletedCount);
                        if (objectsToRedraw != null)
                        {
                            objectsToRedraw.Add(phase.ID);
                        }
                    }
                }
            }
            // The commit comes after renumbering so the new phase orders are part of the same
            // transaction.
            commitTransaction();
            if (doRedisplay)
            {
                redrawDependentObjects(objectsToRedraw);
            }
            // select the selected objects that could not be deleted
            IList<ObjectWithComponents> notDeleted = new List<ObjectWithComponents>();
            if (myNotDeletedObjects.Count > 0)
            {
                foreach (int objID in myNotDeletedObjects)
                {
                    // Whole objects are matched against the selection as entries with both
                    // component indices -1.
                    var owc = new ObjectWithComponents(objID, -1, -1);
                    if (selected.Contains(owc))
                    {
                        notDeleted.Add(owc);
                    }
                }
            }
            if (myNotDeletedComponents.Count > 0)
            {
                foreach (ObjectWithComponents owc in myNotDeletedComponents)
                {
                    if (selected.Contains(owc))
                    {
                        notDeleted.Add(owc);
                    }
                }
            }
            if (isQuietMode)
            {
                selController.SetSelectedExtended(notDeleted, true);
            }
            else
            {
                selController.SetSelectedExtended(notDeleted);
            }
            Commit();
        }/*****************************************************************************/

        /// <summary>Adds additional objects that should be deleted... later on.</summary>
        /// <param name="theObjToType">Mapping table from object to type.</param>
        /// <param name="theTypeToObj">Mapping table from type to object.</param>
        /// <param name="theDocument">The airy document object.</param>
        private void addAdditionalDependentObjectsToDelete(Dictionary<int, ObjectType> theObjToType,
            Dictionary<ObjectType, List<int>> theTypeToObj, OccDocument theDocument)
        {
            // add the apertures of an aperture list
            if (theTypeToObj.ContainsKey(ObjectType.OT_APERTURE_LIST))
            {
                // for each aperture list
                var apList = new ApertureListModel(theDocument, string.Empty);
                // add the apertures
                foreach (int apListID in theTypeToObj[ObjectType.OT_APERTURE_LIST])
                {
                    addObjects(apList.GetApertureIDs(apListID), theDocument, theObjToType, theTypeToObj);
                }
            }
            // add the groups of toolpaths whose toolpaths are all deleted -> grouped toolpath elements
            if (theTypeToObj.ContainsKey(ObjectType.OT_TOOLPATH))
            {
                // fill the mapping table
                var tpMDL = new ToolpathModel(theDocument);
                var markedGroups = new Dictionary<int, IList<int>>();
                foreach (var tpID in theTypeToObj[ObjectType.OT_TOOLPATH])
                {
                    // check for a toolpath in a group
                    if (tpMDL.IsGrouped(tpID))
                    {
                        // find the group
                        int group = tpMDL.GetGroup(tpID);
                        if (!markedGroups.ContainsKey(group))
                        {
                            markedGroups[group] = new List<int>();
                        }
                        markedGroups[group].Add(tpID);
                    }
                }
                List<int> tpRemoveList = null;
                if (markedGroups.Count > 0)
                {
                    tpRemoveList = new List<int>();
                    foreach (var groupEntry in markedGroups)
                    {
                        var tpList = tpMDL.GetToolpaths(groupEntry.Key);
                        // A group whose toolpaths are all being deleted is added too, so no empty
                        // group is left; the group id goes through the same type lookup as any
                        // object.
                        if (tpList.Count <= groupEntry.Value.Count)
                        {
                            tpRemoveList.Add(groupEntry.Key);
                        }
                    }

                    if (tpRemoveList.Count > 0)
                    {
                        addObjects(tpRemoveList, theDocument, theObjToType, theTypeToObj);
                    }
                }
            }

            // special case: P5-teardrop
            if (theTypeToObj.ContainsKey(ObjectType.OT_GEOM25))
            {
                bool noP5TearDrop = false;
                var geom25Model = new GeomModel(theDocument);
                foreach (var objectId in theTypeToObj[ObjectType.OT_GEOM25])
                {
                    // One geometry that is not a 3D curve is enough to add every 3D BRep of the
                    // document to the deletion.
                    if (geom25Model.GetType(objectId) != Geom25Type.CURVE_3D)
                    {
                        noP5TearDrop = true;
                        break;
                    }
                }
                if (noP5TearDrop)
                {
                    var brepList = new List<int>();
                    var brepModel = new BRepModel(theDocument);
                    foreach (int brpID in theDocument.GetObjects(ObjectType.OT_BREP))
                    {
                        if (BRepType.BR_3DOBJ == brepModel.GetType(brpID))
                        {
                            brepList.Add(brpID);
                        }
                    }
                    addObjects(brepList, theDocument, theObjToType, theTypeToObj);
                }
            }
            // special case: 2-dim entities
            if (theTypeToObj.ContainsKey(ObjectType.OT_AIRY))
            {
                List<int> tempObjects = new List<int>();
                foreach (int curveId in theTypeToObj[ObjectType.OT_AIRY])
                {
                    // Temporary objects built for a 2-dim entity are deleted with it.
                    IList<int> tempObjs = AlgoModel.GetTempObjects(theDocument, curveId);
                    if (tempObjs != null && tempObjs.Count > 0)
                    {
                        tempObjects.AddRange(tempObjs);
                    }
                }
                addObjects(tempObjects, theDocument, theObjToType, theTypeToObj);
            }
        }/*****************************************************************************/

        /// <summary>Sets the last delete result.</summary>
        /// <param name="theObjectsDeleted">Objects that were deleted completely.</param>
        /// <param name="theObjectsNotDeleted">Objects that could not be deleted.</param>
        /// <param name="theObjectsModified">Objects that were modified.</param>
        /// <param name="thePartsNotDeleted">Parts of objects that could not be deleted.</param>
        private void setLastDeleteResult(IList<int> theObjectsDeleted, IList<int> theObjectsNotDeleted,
            IList<int> theObjectsModified, IList<ObjectWithComponents> thePartsNotDeleted)
        {
            // Modified objects count as progress: a run that only trimmed toolpath elements is not
            // reported as nothing deleted.
            if ((theObjectsDeleted == null || theObjectsDeleted.Count == 0) &&
                (theObjectsModified == null || theObjectsModified.Count == 0))
            {
                myLastDeleteResult = DeleteResult.NoObjectsDeleted;
            }
            else if ((theObjectsNotDeleted == null || theObjectsNotDeleted.Count == 0) &&
                (thePartsNotDeleted == null || thePartsNotDeleted.Count == 0))
            {
                myLastDeleteResult = DeleteResult.AllObjectsDeleted;
            }
            else
            {
                myLastDeleteResult = DeleteResult.SomeObjectsDeletedSomeFailed;
            }
        }

        private bool doDeleteInternal(OccDocument theDocument, Dictionary<int, ObjectType> theObjToType, IList<int> theObjectsToDelete,
            Dictionary<ObjectType, bool> theTypesDeleted, bool theIsQuietMode, out bool theOutCommitResult)
        {
            var objectsDeleted = new List<int>();
            IList<int> objectsNotDeleted;
            // delete all objects in the list
            bool result = theDocument.DeleteObjects(theObjectsToDelete, objectsDeleted, out objectsNotDeleted);
            // mark all types of objects deleted as having been deleted (only these can be re-displayed later)
            if (objectsDeleted.Count > 0)
            {
                foreach (var objID in objectsDeleted)
                {
                    // The value stored is not read; only the keys are used, as the list of deleted
                    // types passed to listeners.
                    theTypesDeleted[theObjToType[objID]] = false;
                    // remember the deleted object
                    myObjectsDeleted.Add(objID);
                }
            }
            if (objectsNotDeleted != null && objectsNotDeleted.Count > 0)
            {
                myNotDeletedObjects.AddRange(objectsNotDeleted);
            }
            // A failed batch that deleted something is committed with the earlier batches, so all of them
            // are reported; one that deleted nothing is rolled back with them, so none is.
            processDeleteResult(result, false, theDocument, objectsDeleted.Count > 0 ? myObjectsDeleted : objectsDeleted, objectsDeleted.Count > 0 ? theTypesDeleted.Keys : null, objectsNotDeleted, null, null, theIsQuietMode);
            // The commit flag is true as soon as this call deleted at least one object, even when
            // other objects failed.
            theOutCommitResult = objectsDeleted.Count > 0;

            return result;
        }

        private bool doDeleteInternal(OccDocument theDocument, IList<ObjectWithComponents> theItemsToDelete,
            bool theIsQuietMode, out bool theOutCommitResult)
        {
            IList<int> objectsModified = new List<int>();
            IList<ObjectWithComponents> objectsNotDeleted = new List<ObjectWithComponents>();
            var tpModel = new ToolpathModel(theDocument);
            // Partial toolpath deletion is delegated to the model, which reports the changed
            // toolpaths and the elements it could not remove.
            bool result = tpModel.DeleteToolpathElements(theItemsToDelete, out objectsModified, out objectsNotDeleted);
            myNotDeletedComponents.AddRange(objectsNotDeleted);
            if (result)
            {
                // remember the modified objects
                myObjectsModified.AddRange(objectsModified);
            }
            processDeleteResult(result, false, theDocument, null, null, null, objectsModified, objectsNotDeleted, theIsQuietMode);

            // A call that modified at least one toolpath counts as a change worth committing, even
            // if some elements failed.
            theOutCommitResult = objectsModified.Count > 0;

            return result;
        }

        /// <summary>Reports the result of a deletion step and stores it.</summary>
        /// <param name="theDeleteResult">Result of the deletion.</param>
        /// <param name="theFinalCall">True if this is the report of the whole deletion.</param>
        /// <param name="theDocument">The Airy document.</param>
        /// <param name="theObjectsDeleted">Objects that were deleted.</param>
        /// <param name="theTypesDeleted">Object types that were deleted.</param>
        /// <param name="theObjectsNotDeleted">Objects that could not be deleted.</param>
        /// <param name="theObjectsModified">Objects that were modified.</param>
        /// <param name="thePartsNotDeleted">Parts of objects that could not be deleted.</param>
        /// <param name="theIsQuietMode">Quiet mode, no messages are shown.</param>
        private void processDeleteResult(bool theDeleteResult, bool theFinalCall, OccDocument theDocument, IList<int> theObjectsDeleted,
            IEnumerable<ObjectType> theTypesDeleted, IList<int> theObjectsNotDeleted, IList<int> theObjectsModified,
            IList<ObjectWithComponents> thePartsNotDeleted, bool theIsQuietMode)
        {
            if (!theIsQuietMode)
            {
                IMessageController messageController = UILogicController.MessageController;
                if (!theDeleteResult)
                {
                    string errorMsg = theDocument.ErrorMessage;
                    if (string.IsNullOrEmpty(errorMsg))
                    {
                        errorMsg = TranslationController.tr("DeleteErrorMessage", this);
                    }
                    // Nothing changed in this step, so only the error text is shown; otherwise the
                    // failed objects are selected and listed with a warning.
                    if ((theObjectsDeleted == null || theObjectsDeleted.Count == 0) &&
                        (theObjectsModified == null || theObjectsModified.Count == 0))
                    {
                        // nothing was deleted at all
                        messageController.AddMessage(MSG_TYPE.ERROR, errorMsg);
                    }
                    else if ((theObjectsNotDeleted != null && theObjectsNotDeleted.Count > 0) ||
                        (thePartsNotDeleted != null && thePartsNotDeleted.Count > 0))
                    {
                        // select the objects that could not be deleted
                        var failedObjects = new List<int>();
                        UILogicController.SelectionController.ClearSelected();
                        if (theObjectsNotDeleted != null && theObjectsNotDeleted.Count > 0)
                        {
                            failedObjects.AddRange(theObjectsNotDeleted);
                            UILogicController.SelectionController.SetSelected(theObjectsNotDeleted);
                        }
                        if (thePartsNotDeleted != null && thePartsNotDeleted.Count > 0)
                        {
                            failedObjects.AddRange(Util.ConvertToIntList(thePartsNotDeleted));
                            UILogicController.SelectionController.SetSelectedExtended(thePartsNotDeleted, true);
                        }
                        messageController.AddMessage(MSG_TYPE.WARNING, errorMsg, failedObjects);
                    }
                }
                else if (theFinalCall)
                {
                    // The final call always passes non-null deleted and modified lists, so Count
                    // is read here without a null check.
                    if (theObjectsDeleted.Count > 0)
                    {
                        messageController.AddMessage(MSG_TYPE.INFO, TranslationController.format("DeletionFinishedMessage", this, new object[] { theObjectsDeleted.Count }));
                    }
                    if (theObjectsModified.Count > 0)
                    {
                        messageController.AddMessage(MSG_TYPE.INFO, TranslationController.format("ModificationFinishedMessage", this, new object[] { theObjectsModified.Count }));
                    }
                }
            }
            // Intermediate successful steps neither store a result nor raise events; only a
            // failure or the final call does, so listeners are not told once per chunk.
            if (!theDeleteResult || theFinalCall)
            {
                setLastDeleteResult(theObjectsDeleted, theObjectsNotDeleted, theObjectsModified, thePartsNotDeleted);
                raiseObjectsDeleted(theTypesDeleted, theObjectsDeleted);
                raiseObjectsModified(theObjectsModified);
            }
        }

        /// <summary>Re-displays the objects depending on the deleted objects.</summary>
        /// <param name="theObjectsToRedraw">The objects to re-display.</param>
        private void redrawDependentObjects(IList<int> theObjectsToRedraw)
        {
            if (ObjectsModified != null)
            {
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.VT_UNKNOWN, theObjectsToRedraw));
            }
            foreach (IDisplayView view in UILogicController.DisplayController.DisplayViews(ViewType.VT_LAYER))
            {
                (view as LayerViewController).UpdateNumberOfObjects();
            }
        }

        /// <summary>Gets the objects that have to be re-displayed after the deletion.</summary>
        /// <param name="theDocument">The Airy document.</param>
        /// <param name="theObjToType">Mapping table from object id to type.</param>
        /// <param name="theTypeToObj">Mapping table from type to object.</param>
        /// <returns>The objects to re-display.</returns>
        protected virtual IList<int> getObjectsToRedraw(OccDocument theDocument, Dictionary<int, ObjectType> theObjToType,
            Dictionary<ObjectType, List<int>> theTypeToObj)
        {
            var objectsToRedraw = new List<int>();
            // objects using a deleted aperture
            if (theTypeToObj.ContainsKey(ObjectType.OT_APERTURE))
            {
                var apModel = new ApertureListModel(theDocument, string.Empty);
                foreach (int apertureID in theTypeToObj[ObjectType.OT_APERTURE])
                {
                    objectsToRedraw.AddRange(apModel.GetObjectsWithAperture(apertureID));
                }
            }
            return objectsToRedraw;
        }

        /// <summary>Performs the delete operation.</summary>
        /// <param name="theDocument">The Airy document.</param>
        /// <param name="theObjToType">Object to type match up.</param>
        /// <param name="theTypeToObj">Objects that should be deleted by type.</param>
        /// <param name="theTypeToComp">Components that should be deleted by type.</param>
        /// <param name="theIsQuietMode">Quiet mode display a message if configured.</param>
        /// <param name="theUseProgressable">Indicates if a progressable should be used.</param>
        /// <returns>Status of the deletion. False if it failed, true otherwise</returns>
        private bool doDelete(OccDocument theDocument, Dictionary<int, ObjectType> theObjToType,
            Dictionary<ObjectType, List<int>> theTypeToObj, Dictionary<ObjectType, List<ObjectWithComponents>> theTypeToComp,
            bool theIsQuietMode, bool theUseProgressable)
        {
            IProgressable progressable = UILogicController.Progressable;
            // get size and reset progressable
            if (theUseProgressable)
            {
                progressable.Reset(DeletingProgressMessage, theObjToType.Count);
            }
            // Object types are deleted in this fixed order, so apertures go before aperture lists
            // and toolpaths, and phases and layers come last; reordering changes which dependents
            // still exist when a later type is deleted.
            var keys = new[] { ObjectType.OT_APERTURE, ObjectType.OT_APERTURE_LIST, ObjectType.OT_CUTLAYER_GROUP, ObjectType.OT_CANVAS,
                ObjectType.OT_TOOLPATH, ObjectType.OT_FIDUCIAL, ObjectType.OT_BREP, ObjectType.OT_IMAGE,ObjectType.OT_ARTWORK_LAYER_GROUP,
                ObjectType.OT_UV_COORD_SYSTEM, ObjectType.OT_AIRY,ObjectType.OT_TEST_CUT,ObjectType.OT_AIR_COORD_SYSTEM,
                ObjectType.OT_PHASE,ObjectType.OT_LAYER};
            var objTypesDeleted = new Dictionary<ObjectType, bool>();
            // variable for the delete result
            bool success = false;
            var result = true;
            foreach (var key in keys)
            {
                // remove by object index
                if (theTypeToObj.ContainsKey(key))
                {
                    result = false;
                    if (theUseProgressable)
                    {
                        // align step size to object count
                        var objectsToDelete = theTypeToObj[key];

                        var total = objectsToDelete.Count;
                        var step = 1;
                        var start = 0;
                        // With step fixed at 1 each object is deleted in its own call, so the
                        // progress value moves after every object; a total of 5 gives five calls
                        // with ranges of one.
                        while (start < total)
                        {
                            var count = Math.Min(total - start, step);
                            var range = objectsToDelete.GetRange(start, count);
                            start = (start + count);
                            result = doDeleteInternal(theDocument, theObjToType, range, objTypesDeleted, theIsQuietMode, out success);
                            // Progress counts deleted plus modified objects, while the range was
                            // set from the number of entries in the object-to-type map.
                            progressable.SetValue(myObjectsDeleted.Count + myObjectsModified.Count);
                            if (!result)
                            {
                                // A failed chunk stops the loop for this type, and the outer break
                                // below then stops all remaining types.
                                break;
                            }
                        }
                    }
                    else
                    {
                        result = doDeleteInternal(theDocument, theObjToType, theTypeToObj[key], objTypesDeleted, theIsQuietMode, out success);
                    }
                    // give up if delete operation failed
                    if (!result)
                    {
                        break;
                    }
                }

                // Components of a type are deleted after the whole objects of the same type, and
                // this runs even when the type has no whole objects.
                if (theTypeToComp.ContainsKey(key))
                {
                    result = doDeleteInternal(theDocument, theTypeToComp[key], theIsQuietMode, out success);
                    if (theUseProgressable)
                    {
                        progressable.SetValue(myObjectsDeleted.Count + myObjectsModified.Count);
                    }
                    // give up if delete operation failed
                    if (!result)
                    {
                        break;
                    }
                }
            }

            // check if there are objects left.
            if (result && (myObjectsToDelete.Count > myObjectsDeleted.Count))
            {
                // remove already deleted objects
                foreach (int o in myObjectsDeleted)
                {
                    myObjectsToDelete.Remove(o);
                }
                // try to delete rest
                result = doDeleteInternal(theDocument, theObjToType, myObjectsToDelete, objTypesDeleted, theIsQuietMode, out success);
            }
            // remove objects from display
            UILogicController.DisplayController.EraseObjects(myObjectsDeleted);

            // set progressable to default values
            if (theUseProgressable)
            {
                progressable.Reset();
            }
            // On failure the commit flag from the last internal call is returned, so the caller
            // rolls back only when that call changed nothing.
            if (!result)
            {
                // don't signal success or failure for empty activation
                return success;
            }
            // The final report covers every object deleted or modified across all calls and raises
            // the deleted and modified events once.
            processDeleteResult(true, true, theDocument, myObjectsDeleted, objTypesDeleted.Keys, null, myObjectsModified, null, theIsQuietMode);

            return true;
        }/*****************************************************************************/
        #endregion Operaton Overrides

        #region local methods

        /// <summary>Should objects of a certain type be removed from the object list?</summary>
        /// <param name="theType">The type to delete.</param>
        /// <param name="theObjectsToDelete">The current list of object to delete.</param>
        /// <param name="theComponentsToDelete">The current list of components to delete.</param>
        /// <param name="theObjToType">Mapping table from object id to type.</param>
        /// <param name="theTypeToObj">Mapping table from type to object.</param>
        /// <param name="theTypeToComp">Mapping table from type to component.</param>
        /// <param name="theWarningMsg">Warning message if not null or empty.</param>
        private static void excludeObjectsOfType(ObjectType theType, List<int> theObjectsToDelete, List<ObjectWithComponents> theComponentsToDelete,
            Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj,
            Dictionary<ObjectType, List<ObjectWithComponents>> theTypeToComp, object theWarningMsg)
        {
            IList<int> removedObjects = null;
            // Removing a type drops its ids from the delete list, from the id-to-type map and, at
            // the end, the whole type entry, so later steps no longer see that type.
            if (theTypeToObj != null && theTypeToObj.ContainsKey(theType))
            {
                foreach (int id in theTypeToObj[theType])
                {
                    // remove object list
                    theObjectsToDelete.Remove(id);
                    // remove object in mapping table
                    theObjToType.Remove(id);
                    // store removed objectid if warning is necessary
                    if (!string.IsNullOrEmpty((string)theWarningMsg))
                    {
                        if (removedObjects == null)
                        {
                            removedObjects = new List<int>();
                        }
                        removedObjects.Add(id);
                    }
                }
                // and the complete type
                theTypeToObj.Remove(theType);
            }
            if (theTypeToComp != null && theTypeToComp.ContainsKey(theType))
            {
                foreach (var owc in theTypeToComp[theType])
                {
                    // remove object list
                    theComponentsToDelete.Remove(owc);
                    // remove object in mapping table
                    if (theObjToType.Remove(owc.ID) && !string.IsNullOrEmpty((string)theWarningMsg))
                    {
                        // store removed objectid if warning is necessary
                        if (removedObjects == null)
                        {
                            removedObjects = new List<int>();
                        }
                        removedObjects.Add(owc.ID);
                    }
                }
                // and the complete type
                theTypeToComp.Remove(theType);
            }
            if (!string.IsNullOrEmpty((string)theWarningMsg) && removedObjects != null)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, (string)theWarningMsg, removedObjects);
            }
        }/*****************************************************************************/

        /// <summary>
        /// Checks if an aperture has objects.
        /// </summary>
        /// <param name="theObjectsToDelete">Objects to delete.</param>
        /// <param name="theType">Object type of the deleting object.</param>
        /// <param name="theModel">The aperture list model.</param>
        /// <param name="theObjToType">Mapping table from object to type.</param>
        /// <param name="theTypeToObj">Mapping table from type to object.</param>
        /// <param name="theIDs">The apertures to check.</param>
        /// <param name="theAperListName">Name of the aperture list.</param>
        /// <returns>True, if there are objects with apertures.</returns>
        private static bool checkApertureObjects(List<int> theObjectsToDelete, ObjectType theType, object theModel, Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj, IList<int> theIDs, object theAperListName)
        {
            bool result = false;
            // save the object id
            int count = 0;
            string name = string.Empty;
            // find all objects with the id
            foreach (var id in theIDs)
            {
                // If there are apertures in aperture collection, remove them and throw error
                if (((ApertureListModel)theModel).GetObjectsWithAperture(id).Count > 0)
                {
                    name = ((BaseModel)theModel).Document.GetObjectName(id);
                    count += 1;
                    // Cannot remove aperture, reset
                    if (theType != ObjectType.OT_APERTURE_LIST)
                    {
                        theObjectsToDelete.Remove(id);
                        // remove object in mapping table
                        theObjToType.Remove(id);
                        if (theType == ObjectType.OT_APERTURE)
                        {
                            theTypeToObj[ObjectType.OT_APERTURE].Remove(id);
                        }
                    }
                    result = true;
                }
            }

            if (count != 0)
            {
                var oms = UILogicController.MessageController;

                // With one blocked aperture the message takes its name; with more, the same text
                // takes the count.
                if (count == 1)
                {
                    if (theType == ObjectType.OT_APERTURE)
                    {
                        oms.AddMessage(MSG_TYPE.WARNING,
                            string.Format(TranslationController.tr("ApertureHasObjects", "GALDELIO.Core.UI.OperationDelete"), name));
                    }
                    else
                    {
                        oms.AddMessage(MSG_TYPE.WARNING,
                            string.Format(TranslationController.tr("ApertureListHasObjects", "GALDELIO.Core.UI.OperationDelete"), name,
                                theAperListName));
                    }
                }
                else
                {
                    if (theType == ObjectType.OT_APERTURE)
                    {
                        oms.AddMessage(MSG_TYPE.WARNING,
                                                   string.Format(TranslationController.tr("ApertureHasObjects", "GALDELIO.Core.UI.OperationDelete"), count));
                    }
                    else
                    {
                        oms.AddMessage(MSG_TYPE.WARNING,
                            string.Format(TranslationController.tr("ApertureListHasObjects", "GALDELIO.Core.UI.OperationDelete"), count,
                                theAperListName));
                    }
                }
            }
            return result;
        }

        /// <summary>Should aperture or aperture lists be removed from the object list?</summary>
        /// <param name="theObjectsToDelete">The objects to delete.</param>
        /// <param name="theObjToType">Mapping table from object id to type.</param>
        /// <param name="theTypeToObj">Mapping table from type to object.</param>
        private static void excludeApertureObjects(List<int> theObjectsToDelete, Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj)
        {
            var doc = UILogicController.Document as OccDocument;
            var apModel = new ApertureListModel(doc, string.Empty);
            // remove all aperture lists with apertures and store it removed objects for a warning
            if (theTypeToObj.ContainsKey(ObjectType.OT_APERTURE_LIST))
            {
                //Take a copy of the list first, since we are removing from it, as we enumerate thw list...
                var aperListCopy = new List<int>(theTypeToObj[ObjectType.OT_APERTURE_LIST]);
                if (aperListCopy != null && aperListCopy.Count > 0)
                {
                    IList<int> allAperIDs;
                    string aperName;
                    foreach (int aperListID in aperListCopy)
                    {
                        allAperIDs = new List<int>(apModel.GetApertureIDs(aperListID));
                        aperName = doc.GetObjectName(aperListID);
                        // Cannot delete aperture-list, remove
                        if (checkApertureObjects(theObjectsToDelete, ObjectType.OT_APERTURE_LIST, apModel, theObjToType, theTypeToObj, allAperIDs, aperName))
                        {
                            theObjectsToDelete.Remove(aperListID);
                            // remove object in mapping table
                            theObjToType.Remove(aperListID);
                            theTypeToObj[ObjectType.OT_APERTURE_LIST].Remove(aperListID);
                        }
                    }
                }
            }

            // remove aperture or aperture lists
            if (theTypeToObj.ContainsKey(ObjectType.OT_APERTURE))
            {
                var apList = new List<int>(theTypeToObj[ObjectType.OT_APERTURE]);
                checkApertureObjects(theObjectsToDelete, ObjectType.OT_APERTURE, apModel, theObjToType, theTypeToObj, apList, string.Empty);
            }
        }

        /// <summary>Should negative objects be removed from the object list.</summary>
        /// <param name="theObjectsToDelete">The objects to delete.</param>
        /// <param name="theObjToType">Mapping table from object id to type.</param>
        /// <param name="theTypeToObj">Mapping table from type to object.</param>
        private static void excludeNegativeObjects(List<int> theObjectsToDelete, Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj)
        {
            // remove objects with negative numbers and store it removed objects for the warning
            IList<int> removedObjs = null;
            if (theTypeToObj.ContainsKey(ObjectType.OT_UNKNOWN))
            {
                foreach (int id in theTypeToObj[ObjectType.OT_UNKNOWN])
                {
                    // Only negative ids of unknown type are removed; non-negative ids of unknown
                    // type stay in the delete list.
                    if (id < 0)
                    {
                        if (removedObjs == null)
                        {
                            removedObjs = new List<int>();
                        }
                        removedObjs.Add(id);
                    }
                }
            }

            if (removedObjs != null)
            {
                // if at least one object to be deleted has a negative id, remove it from the object to delete list...
                foreach (int id in removedObjs)
                {
                    // remove object list
                    theObjectsToDelete.Remove(id);
                    // remove object in mapping table
                    theObjToType.Remove(id);
                    // and the type...
                    theTypeToObj[ObjectType.OT_UNKNOWN].Remove(id);
                }
                // if collection is empty - also remove the collection itself
                if (theTypeToObj[ObjectType.OT_UNKNOWN].Count == 0)
                {
                    theTypeToObj.Remove(ObjectType.OT_UNKNOWN);
                }
            }
        }/*****************************************************************************/

        /// <summary>Adds the given objects with the given type.</summary>
        /// <param name="theObjectsToAdd">The objects to add.</param>
        /// <param name="theDocument">The airy document.</param>
        /// <param name="theObjToType">Mapping table from object id to type.</param>
        /// <param name="theTypeToObj">Mapping table from type to object.</param>
        protected void addObjects(IEnumerable<int> theObjectsToAdd, IDocument theDocument, Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj)
        {
            // remove objects and build up mapping table objid <-> type
            if (theObjectsToAdd != null)
            {
                foreach (int objID in theObjectsToAdd)
                {
                    // An id already in the map is skipped, so the same object is never added twice
                    // to the delete list.
                    if (!theObjToType.ContainsKey(objID))
                    {
                        var objType = theDocument.GetObjectType(objID);
                        theObjToType[objID] = objType;
                        if (!theTypeToObj.ContainsKey(objType))
                        {
                            theTypeToObj[objType] = new List<int>();
                        }
                        theTypeToObj[objType].Add(objID);
                        myObjectsToDelete.Add(objID);
                    }
                }
            }
        }/*****************************************************************************/

        /// <summary>
        /// Adds the given objects with the given type.
        /// </summary>
        /// <param name="theObjectsToAdd">The objects to add with their components.</param>
        /// <param name="theDocument">The airy document.</param>
        /// <param name="theObjToType">Mapping table from object id to type.</param>
        /// <param name="theTypeToObj">Mapping table from type to object.</param>
        /// <param name="theTypeToComp">Mapping table from type to component.</param>
        private void addObjects(IList<ObjectWithComponents> theObjectsToAdd, IDocument theDocument,
                                Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj,
                                Dictionary<ObjectType, List<ObjectWithComponents>> theTypeToComp)
        {
            // remove objects and build up mapping table objid <-> type
            if (theObjectsToAdd != null)
            {
                foreach (ObjectWithComponents owc in theObjectsToAdd)
                {
                    // One id may appear both as a whole object and with components; its type is
                    // looked up only once.
                    var objType = ObjectType.OT_UNKNOWN;
                    bool isObjectInMap = false;
                    if (theObjToType.ContainsKey(owc.ID))
                    {
                        isObjectInMap = true;
                        objType = theObjToType[owc.ID];
                    }
                    else
                    {
                        objType = theDocument.GetObjectType(owc.ID);
                        theObjToType[owc.ID] = objType;
                    }
                    // no_components
                    if (owc.CurveIndex == -1)
                    {
                        if (!isObjectInMap)
                        {
                            if (!theTypeToObj.ContainsKey(objType))
                            {
                                theTypeToObj[objType] = new List<int>();
                            }
                            theTypeToObj[objType].Add(owc.ID);
                            myObjectsToDelete.Add(owc.ID);
                        }
                    }
                    else
                    {
                        if (!theTypeToComp.ContainsKey(objType))
                        {
                            theTypeToComp[objType] = new List<ObjectWithComponents>();
                        }
                        theTypeToComp[objType].Add(owc);
                        myComponentsToDelete.Add(owc);
                    }
                }
                // Toolpath parts are merged after each add, so parts that together cover a whole
                // toolpath or curve become one entry.
                combineComponents(theObjectsToAdd, theDocument, theObjToType, theTypeToObj, theTypeToComp);
            }
        }

        /// <summary>
        /// Searches for collections of components of an object that can be removed by Parts.
        /// </summary>
        /// <param name="theObjectsToAdd">The objects.</param>
        /// <param name="theDocument">The document.</param>
        /// <param name="theObjToType">The object to type.</param>
        /// <param name="theTypeToObj">The type to object.</param>
        /// <param name="theTypeToComp">The type to component.</param>
        private void combineComponents(IList<ObjectWithComponents> theObjectsToAdd, IDocument theDocument,
            Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj, Dictionary<ObjectType, List<ObjectWithComponents>> theTypeToComp)
        {
            if (!theTypeToComp.ContainsKey(ObjectType.OT_TOOLPATH))
            {
                return;
            }
            // currently it is only important to merge toolpath toolpaith elements
            var deleteCandidates = new Dictionary<int, bool>();
            if (theTypeToObj.ContainsKey(ObjectType.OT_TOOLPATH))
            {
                foreach (int objID in theTypeToObj[ObjectType.OT_TOOLPATH])
                {
                    deleteCandidates[objID] = true;
                }
            }
            var map = new Dictionary<int, IList<ObjectWithComponents>>();
            var map2 = new Dictionary<ObjectWithComponents, IList<ObjectWithComponents>>();
            var toDelete = new List<ObjectWithComponents>();
            foreach (ObjectWithComponents comp in theTypeToComp[ObjectType.OT_TOOLPATH])
            {
                // Parts of a toolpath already deleted as a whole are dropped.
                if (deleteCandidates.ContainsKey(comp.ID))
                {
                    toDelete.Add(comp);
                    continue;
                }
                if (!map.ContainsKey(comp.ID))
                {
                    map.Add(comp.ID, new List<ObjectWithComponents>());
                }
                map[comp.ID].Add(comp);
                // check grouping
                if (comp.ElementIndex == -1)
                {
                    if (map2.ContainsKey(comp) && map2[comp] != null)
                    {
                        toDelete.AddRange(map2[comp]);
                    }
                    map2[comp] = null;
                    continue;
                }
                ObjectWithComponents compTmp = new ObjectWithComponents(comp.ID, comp.CurveIndex, -1);
                if (map2.ContainsKey(compTmp))
                {
                    if (map2[compTmp] != null)
                    {
                        map2[compTmp].Add(comp);
                        continue;
                    }
                    // The curve itself is already in the list, so the single element is dropped.
                    toDelete.Add(comp);
                    continue;
                }
                map2.Add(compTmp, new List<ObjectWithComponents>());
                map2[compTmp].Add(comp);
            }
            var mdl = new ToolpathModel(theDocument as OccDocument);
            foreach (var entry in map)
            {
                var tpElements = mdl.GetElementsCount(new ObjectWithComponents(entry.Key, -1, -1));
                var selectedCount = 0;
                foreach (var comp in entry.Value)
                {
                    selectedCount += mdl.GetElementsCount(comp);
                }
                // A toolpath is deleted as a whole only when its selected parts together have at
                // least as many elements as the toolpath; otherwise its parts stay.
                if (selectedCount < tpElements)
                {
                    continue;
                }
                deleteCandidates[entry.Key] = false;
                foreach (var comp in entry.Value)
                {
                    toDelete.Add(comp);
                }
                if (!theTypeToObj.ContainsKey(ObjectType.OT_TOOLPATH))
                {
                    theTypeToObj[ObjectType.OT_TOOLPATH] = new List<int>();
                }
                theTypeToObj[ObjectType.OT_TOOLPATH].Add(entry.Key);
                myObjectsToDelete.Add(entry.Key);
            }
            foreach (var entry in map2)
            {
                if (entry.Value == null)
                {
                    continue;
                }
                if (deleteCandidates.ContainsKey(entry.Key.ID))
                {
                    continue;
                }
                int tpElements = mdl.GetElementsCount(entry.Key);
                // A curve whose elements were all selected becomes one curve entry in place of its
                // elements.
                if (entry.Value.Count < tpElements)
                {
                    continue;
                }
                toDelete.AddRange(entry.Value);
                theTypeToComp[ObjectType.OT_TOOLPATH].Add(entry.Key);
                myComponentsToDelete.Add(entry.Key);
            }
            if (toDelete.Count > 0)
            {
                foreach (var comp in toDelete)
                {
                    myComponentsToDelete.Remove(comp);
                    theTypeToComp[ObjectType.OT_TOOLPATH].Remove(comp);
                }
                if (theTypeToComp[ObjectType.OT_TOOLPATH].Count == 0)
                {
                    theTypeToComp.Remove(ObjectType.OT_TOOLPATH);
                }
            }
        }

        /// <summary>
        /// Gets the objects to delete filling the object and the component to delete list with additional objects.
        /// </summary>
        private bool getObjectsToRemoveInteractively(IList<ObjectWithComponents> theSelected,
            Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj, Dictionary<ObjectType, List<ObjectWithComponents>> theTypeToComp)
        {
            var doc = UILogicController.Document;
            IList<IDisplayView> views = UILogicController.DisplayController.DisplayViews();
            foreach (var owc in theSelected)
            {
                if (owc.CurveIndex == -1)
                {
                    foreach (var dataview in views)
                    {
                        // Dependents are collected only from data views that show the object, and
                        // only for whole objects.
                        if (dataview is DataViewController && dataview.IsDisplayed(owc.ID))
                        {
                            addObjectsToDeleteAndTheirDependents(theObjToType, theTypeToObj, doc, owc.ID, dataview as DataViewController);
                        }
                    }
                }
            }
            // remove all canvases and layers (bugs 360 and 680)
            excludeNonRemovableObjects(myObjectsToDelete, myComponentsToDelete, theObjToType, theTypeToObj, theTypeToComp);
            // remove all canvases and layers to avoid to delete dependet objects but not dependent object
            excludeNonRemovableObjects(myDependentObjects, null, theObjToType, theTypeToObj, null);
            // check for interrest in deletion now
            if (myObjectsToDelete.Count == 0 && myComponentsToDelete.Count == 0)
            {
                return false;
            }
            // ask for the deletion of the dependent objects
            int count = myDependentObjects.Count;
            if (count != 0)
            {
                DialogResult dlgResult = CProMessageBox.ShowDialog(
                    TranslationController.tr("ConfirmDeletionDlgTitle", this),
                    TranslationController.format("ConfirmDeletionDlgMessage", this, new object[] { count }),
                    MessageBoxButtons.YesNoCancel,
                    MessageBoxIcon.Exclamation);
                if (dlgResult == DialogResult.Yes)
                {
                    // With No, dependents are left out but the selected objects are still deleted;
                    // only Cancel stops the operation.
                    addObjects(myDependentObjects, doc, theObjToType, theTypeToObj);
                }
                else if (dlgResult == DialogResult.Cancel)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Cancels deletion of all special object types that should remain by excluding from the list of objects to be deleted.
        /// </summary>
        private void excludeNonRemovableObjects(List<int> theObjectsToDelete, List<ObjectWithComponents> theComponentsToDelete,
            Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj, Dictionary<ObjectType, List<ObjectWithComponents>> theTypeToComp)
        {
            // remove all layers
            excludeLayerObjects(theObjectsToDelete, theComponentsToDelete, theObjToType, theTypeToObj, theTypeToComp, null);
            // remove all canvases and layers (bugs 360 and 680)
            excludeObjectsOfType(ObjectType.OT_CANVAS, theObjectsToDelete, theComponentsToDelete, theObjToType, theTypeToObj, theTypeToComp,
                TranslationController.tr("SomeObjectsWereNotRemoved", typeof(OperationDelete)));
            excludeObjectsOfType(ObjectType.OT_AIR_COORD_SYSTEM, theObjectsToDelete, theComponentsToDelete, theObjToType, theTypeToObj, theTypeToComp,
                    TranslationController.tr("SomeObjectsWereNotRemoved", typeof(OperationDelete)));
            // remove virtual objects with negative indices
            excludeNegativeObjects(theObjectsToDelete, theObjToType, theTypeToObj);
            // remove apertures and aperture lists (bug 649)
            excludeApertureObjects(theObjectsToDelete, theObjToType, theTypeToObj);
        }/*****************************************************************************/

        /// <summary>Should other layers be removed from the object list?</summary>
        /// <param name="theObjectsToDelete">The objects to delete.</param>
        /// <param name="theComponentsToDelete">The components to delete.</param>
        /// <param name="theObjToType">Mapping table from object id to type.</param>
        /// <param name="theTypeToObj">Mapping table from type to object.</param>
        /// <param name="theTypeToComp">Mapping table from type to component.</param>
        /// <param name="theWarningMsg">Warning message if not null or empty.</param>
        protected virtual void excludeLayerObjects(List<int> theObjectsToDelete, List<ObjectWithComponents> theComponentsToDelete,
                                                   Dictionary<int, ObjectType> theObjToType,
                                                   Dictionary<ObjectType, List<int>> theTypeToObj,
                                                   Dictionary<ObjectType, List<ObjectWithComponents>> theTypeToComp, string theWarningMsg)
        {
            excludeObjectsOfType(ObjectType.OT_LAYER, theObjectsToDelete, theComponentsToDelete, theObjToType, theTypeToObj, theTypeToComp, null);
        }/*****************************************************************************/

        /// <summary>Adds objects from data view related to the object id that are marked for deletion and their dependants.</summary>
        /// <param name="theObjToType">Mapping table from object id to type.</param>
        /// <param name="theTypeToObj">Mapping table from type to object.</param>
        /// <param name="theDocument">The airy document.</param>
        /// <param name="theObjectID">The object id to check.</param>
        /// <param name="theDataView">The data view.</param>
        protected virtual void addObjectsToDeleteAndTheirDependents(Dictionary<int, ObjectType> theObjToType, Dictionary<ObjectType, List<int>> theTypeToObj, IDocument theDocument, int theObjectID, DataViewController theDataView)
        {
            var isObjPip = false;
            var childObjs = theDataView.ChildObjects(theObjectID);
            // always take child objects except if its a pip
            if (theDataView.Type() == ViewType.VT_PIP)
            {
                var objectType = theDocument.GetObjectType(theObjectID);
                if (objectType == ObjectType.OT_TEST_CUT)
                {
                    isObjPip = true;
                }
            }
            if (!isObjPip && childObjs != null && childObjs.Count > 0)
            {
                var isObjApList = theDocument.GetObjectType(theObjectID) == ObjectType.OT_APERTURE_LIST;
                var childIsVirtual = theObjToType.ContainsKey(theObjectID) && theObjToType[theObjectID] == ObjectType.OT_AIR_COORD_SYSTEM;
                if (isObjApList)
                {
                    // Children of an aperture list are added only when the list itself is to be
                    // deleted.
                    if (myObjectsToDelete.Contains(theObjectID))
                    {
                        addObjects(childObjs, theDocument, theObjToType, theTypeToObj);
                    }
                }
                else if (theObjectID < 0 || childIsVirtual)
                {
                    addObjects(childObjs, theDocument, theObjToType, theTypeToObj);
                }
                else
                {
                    myDependentObjects.AddRange(childObjs);
                }
                // The recursion follows children to any depth; it assumes the child structure has
                // no cycles.
                foreach (var objId in childObjs)
                {
                    addObjectsToDeleteAndTheirDependents(theObjToType, theTypeToObj, theDocument, objId, theDataView);
                }
            }
        }/*****************************************************************************/

        /// <summary>Handles a change of the deletion scope.</summary>
        /// <param name="theSender">The slider widget.</param>
        /// <param name="theArgs">Event arguments containing the position of the slider.</param>
        private void onDeleteScopeChanged(object theSender, IdEventArgs theArgs)
        {
            UILogicController.SelectionController.SetSelected(myObjectsToDelete);
            UILogicController.SelectionController.SetSelectedExtended(myComponentsToDelete, true);
            // include the dependent objects
            if (theArgs.ID == 1)
            {
                UILogicController.SelectionController.SetSelected(myDependentObjects, true);
            }
        }/*****************************************************************************/
        /// <summary>Raise the objects deleted event.</summary>
        /// <param name="theTypes">The object types.</param>
        /// <param name="theDeletedObjectIDs">The deleted object IDs.</param>
        private void raiseObjectsDeleted(IEnumerable<ObjectType> theTypes, IEnumerable<int> theDeletedObjectIDs)
        {
            if (ObjectsDeleted != null)
            {
                ObjectsDeleted(this, new ObjectDeletedEventArgs(theTypes, theDeletedObjectIDs));
            }
        }

        /// <summary>Raise the objects modified event.</summary>
        /// <param name="theModifiedObjectIDs">The modified object IDs.</param>
        private void raiseObjectsModified(IEnumerable<int> theModifiedObjectIDs)
        {
            if (ObjectsModified != null)
            {
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.VT_UNKNOWN, theModifiedObjectIDs));
            }
        }

        #endregion local methods

        #region Base overrides

        /// <summary>Mandatory method to be implemented for every operation class.</summary>
        /// <remarks>Called when the operation should be stopped.</remarks>
        protected override void stopOperation()
        {
            // clear objects to delete
            myObjectsToDelete.Clear();
            myDependentObjects.Clear();
            base.stopOperation();
        }
        /*****************************************************************************/

        /// <summary>
        /// Sets the Parameter/s according to the following types:
        /// * IList&lt;int&gt; is a collection of objects to remove.
        /// * IEnumerable&lt;int&gt; is a collection of objects to remove.
        /// * DeleteParameter holds all parameters.
        /// any other type is ignored.
        /// </summary>
        /// <param name="theParameter">Parameter to be set</param>
        public void SetParameter(object theParameter)
        {
            DeleteParameter parameter = null;
            if (theParameter is IList<int>)
            {
                // A plain id list means a quiet deletion without progress and with redisplay of
                // dependents.
                parameter = new DeleteParameter(theParameter as IList<int>, false, true);
            }
            else if (theParameter is IEnumerable<int>)
            {
                // Any other sequence is copied into a list first.
                parameter = new DeleteParameter(new List<int>(theParameter as IEnumerable<int>), false, true);
            }
            else if (theParameter is DeleteParameter)
            {
                parameter = theParameter as DeleteParameter;
            }
            if (parameter != null)
            {
                myParameterContainer.AddParameter(parameter);
            }
        }
        #endregion Base overrides
        #endregion Methods
    }
}
