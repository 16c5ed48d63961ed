/*
 * Runs copy, cut and paste of document objects as one operation class, where the ID given at
 * construction picks the action. The clipboard contents live in a ClipboardModel that is kept
 * bound to whichever document the logic controller currently holds. Copy and cut take their
 * objects from getSelectedObjects, which prefers the layer view's selected layers over the general
 * selection. Cut and paste change the document inside a transaction and then notify listeners
 * through the ObjectsDeleted and NewObjectsCreated events. Cut also erases the objects from the
 * display first and shows again any it could not remove.
 */
using System;
using System.Collections.Generic;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.Customization;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.UI
{
    public sealed class OperationClipboard : OperationTransaction, IObjectsCreator, IObjectsDeleter
    {
        #region members
        /// <summary>
        /// Holds the copied data between operations; it is created once per operation instance and
        /// only its Document is replaced later.
        /// </summary>
        ClipboardModel myModel;
        #endregion

        #region IObjectsCreator Members

        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        #endregion

        #region IObjectsDeleter Members

        public event EventHandler<ObjectDeletedEventArgs> ObjectsDeleted;

        #endregion

        #region methods
        public OperationClipboard(int theID)
            : base(theID)
        {
            // The document can be null here when no document is loaded yet; OnDocumentSet later
            // fills it in.
            myModel = new ClipboardModel(UILogicController.Document as OccDocument);
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        /// <summary>
        /// Keeps the clipboard model pointing at the current document; null args or a document that
        /// is not an OccDocument leave the model with a null document.
        /// </summary>
        void OnDocumentSet(object sender, Utility.EventArgs.DocumentEventArgs args)
        {
            OccDocument doc = null;
            if (args != null)
            {
                doc = args.Document as OccDocument;
            }
            myModel.Document = doc;
        }

        public void SetCopyAvailableTypes(Dictionary<ObjectType, bool> theTypes)
        {
            myModel.SetAvailableTypes(theTypes);
        }

        public bool CanCopy(ObjectType theType)
        {
            return myModel.CanCopy(theType);
        }

        /// <summary>
        /// When the layer view is active and found, its selected layers are copied with their
        /// objects; otherwise the general selection is used. The result may be null.
        /// </summary>
        IList<int> getSelectedObjects()
        {
            IList<int> objectsToCopy = null;

            LayerViewController layerView = null;

            // The layer view is consulted only when it is the active view; in every other case the
            // general selection is used.
            if (UILogicController.MainFrame.ActiveViewType == ViewType.FiatVisibilityView)
            {
                //When layer view is focused and copy is pressed, copy the layer names
                //selected in LayerView.
                System.Collections.Generic.IList<IDisplayView> viewList =
                    UILogicController.DisplayController.DisplayViews(ViewType.FiatVisibilityView);

                // Only the first display view of that type is taken, and only if it is a
                // LayerViewController.
                if (viewList != null && viewList.Count > 0)
                {
                    layerView = viewList[0] as LayerViewController;
                }
            }

            if (layerView != null)
            {
                objectsToCopy = layerView.GetSelectedLayers();
                // with the objects on them, as the layer view hands them to the selection that delete takes
                LayerModel layerModel = new LayerModel(myModel.Document);
                // Iterates over a copy because objectsToCopy grows inside the loop; looping over
                // the list being extended would throw.
                foreach (int layerId in new List<int>(objectsToCopy))
                {
                    foreach (int objectId in layerModel.GetReferencedObjects(layerId))
                        objectsToCopy.Add(objectId);
                }
            }
            else
            {
                objectsToCopy = UILogicController.SelectionController.Selected();
            }

            return objectsToCopy;
        }

        void copy()
        {
            //object Id is a consistant constructable object
            IList<int> selected = getSelectedObjects();
            // With nothing selected the clipboard keeps its previous content and paste stays as it
            // was.
            if (selected == null || selected.Count == 0)
            {
                return;
            }

            myModel.Copy(selected);

            // Enables paste once something has been copied.
            UIFactory.Instance.EnableCommand((int)OperationID.Paste, true);
        }

        void cut()
        {
            IList<int> selected = getSelectedObjects();
            if (selected == null || selected.Count == 0)
            {
                return;
            }

            // Objects are erased from the display before the cut; the ones that cannot be removed
            // are displayed again further down.
            UILogicController.DisplayController.EraseObjects(selected);

            Dictionary<ObjectType, IList<int>> typeToObjectsMap;
            Dictionary<int, ObjectType> objectToTypeMap;
            // Builds both type maps from the full selection before the document changes, so the
            // type of every selected object, failed or not, can still be looked up in
            // objectToTypeMap.
            ObjectsUtilities.SortObjectsByType((IDocument)myModel.Document, selected, out objectToTypeMap, out typeToObjectsMap);

            openTransaction();

            IList<int> failedToRemove = null;
            //create clipBoard

            if (!myModel.Cut(selected, out failedToRemove))
            {
                UILogicController.MessageController.AddMessage(
                    MSG_TYPE.WARNING,
                    String.Format(TranslationController.tr("MSG_0_OBJECTS_WERE_NOT_REMOVED_DURING_CUT_OPERATION", this), failedToRemove.Count),
                    failedToRemove);
            }

            //clear known failed object
            List<int> objectsToBeDeleted = new List<int>(selected);
            //clear filded
            if (failedToRemove != null)
            {
                // Takes each failed object out of the delete list and the type map, and drops a
                // type once none of its objects remain, so the event reports only types that
                // really lost objects. Example: selected {1,2,3} with 2 failing and being the only
                // object of its type gives ids {1,3} and only the types of 1 and 3.
                foreach (int objectId in failedToRemove)
                {
                    objectsToBeDeleted.Remove(objectId);

                    ObjectType objType = objectToTypeMap[objectId];

                    if (typeToObjectsMap.ContainsKey(objType) && typeToObjectsMap[objType].Contains(objectId))
                    {
                        typeToObjectsMap[objType].Remove(objectId);

                        if (typeToObjectsMap[objType].Count == 0)
                        {
                            typeToObjectsMap.Remove(objType);
                        }
                    }
                }
            }

            //fire delete event
            if (objectsToBeDeleted.Count > 0)
            {
                if (ObjectsDeleted != null)
                {
                    ObjectsDeleted(this, new ObjectDeletedEventArgs(
                        typeToObjectsMap.Keys,
                        objectsToBeDeleted));
                }
                //save changes
                commitTransaction();

                // These were erased from the display at the start but are still in the document,
                // so they are shown again.
                if (failedToRemove != null && failedToRemove.Count > 0)
                {
                    UILogicController.DisplayController.Display(failedToRemove);
                }
            }
            else
            {
                // Nothing was removed, so the transaction is dropped and the whole erased
                // selection is redrawn.
                abortTransaction();

                UILogicController.DisplayController.Display(selected);
            }

            //enable paste
            UIFactory.Instance.EnableOperationNodes((int)OperationID.Paste, true);
        }

        void paste()
        {
            openTransaction();

            IMessageController messageController = UILogicController.MessageController;

            IList<int> newObjects = null;
            // A failed paste rolls back the transaction and reports a warning; no event is raised
            // and no info message is added.
            if (myModel.Paste(null, null, out newObjects) == false)
            {
                abortTransaction();
                messageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr("MSG_FAILED_TO_PASTE_OBJECTS_FROM_CLIPBOARD", this));
                return;
            }

            //save paste
            commitTransaction();

            // Adds one info message per object type, each with the count of pasted objects of that
            // type.
            addPastedMessage(newObjects);

            // Objects the document reports as modified by the paste are appended, so listeners of
            // NewObjectsCreated receive both the new and the changed objects.
            IList<int> modifiedObjects = UILogicController.Document.ModifiedObjects();

            (newObjects as List<int>).AddRange(modifiedObjects);

            //fire event only after commit operation. Otherwise some listener will call logic controller
            //and will result with invalid document casting
            if (NewObjectsCreated != null)
            {
                NewObjectsCreated(this, new ObjectCollectionEventArgs(newObjects));
            }
        }

        void addPastedMessage(IList<int> theNewInsertedObjects)
        {
            IDictionary<ObjectType, IList<int>> map = ObjectsUtilities.SortObjectsByType(UILogicController.Document, theNewInsertedObjects);
            if (map != null)
            {
                IMessageController messageController = UILogicController.MessageController;
                foreach (KeyValuePair<ObjectType, IList<int>> kvp in map)
                {
                    string msg = String.Format(TranslationController.tr("MSG_OBJECTS_WERE_PASTED_FROM_CLIPBOARD", this), kvp.Value.Count, kvp.Key);
                    messageController.AddMessage(MSG_TYPE.INFO, msg, kvp.Value);
                }
            }
        }

        protected override void startOperation()
        {
            // An ID other than Copy, Cut or Paste runs no action, but the operation still commits
            // below.
            switch (ID)
            {
                case (int)OperationID.Copy:
                    copy();
                    break;
                case (int)OperationID.Cut:
                    cut();
                    break;
                case (int)OperationID.Paste:
                    paste();
                    break;
            }

            // The operation commits in every case, including copy or cut returning early on an
            // empty selection and a failed paste.
            Commit();
        }

        /// <summary>
        /// Only the delete operation may run alongside this one.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            return (theOtherOperationID == (int)OperationID.Delete);
        }

        #endregion

    }
}
