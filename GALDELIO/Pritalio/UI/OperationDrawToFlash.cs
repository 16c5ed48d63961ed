/*
 * Converts selected polylines into flashes that reference an aperture list, within one document
 * transaction. startOperation keeps only the selected polylines, records their layers, and picks
 * an aperture list: the current one, the only one in the document, the user's choice when there
 * are several, or a newly created "Default" list. It then calls FlashModel.ConvertIntoFlash with
 * the tolerance preference; a failure or exception rolls back and aborts. On success it commits,
 * erases the removed objects from the display, notifies listeners, updates the layer object counts
 * and selects the resulting polylines. OnDocumentSet keeps both models on the current document.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.UI;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Converts drawn polylines into flashes
    /// </summary>
    internal sealed class OperationDrawToFlash : OperationTransaction, IObjectsCreator, IObjectsModifier
    {
        /// <summary>
        /// Performs the conversion into flashes.
        /// </summary>
        private FlashModel myModel;
        /// <summary>
        /// Lists and creates aperture lists; OnDocumentSet updates its Document together with
        /// myModel's.
        /// </summary>
        private ApertureListModel myApListModel;
        /// <summary>
        /// Name given to the aperture list created when none can be found or chosen.
        /// </summary>
        private string myDefaultApListName;

        public event System.EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        public event System.EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        /// <summary>
        /// Constructor
        /// </summary>
        public OperationDrawToFlash() : base((int)OperationType.OPERATION_DRAW_TO_FLASH)
        {
            myModel = new FlashModel(UILogicController.Document as OccDocument);
            myApListModel = new ApertureListModel(UILogicController.Document as OccDocument, string.Empty);
            OperationView = new FormDrawToFlash();
            myDefaultApListName = "Default";
            UILogicController.Instance.DocumentSet += new EventHandler<Core.Utility.EventArgs.DocumentEventArgs>(OnDocumentSet);
        }

        /// <summary>
        /// Reacts on a document set event
        /// </summary>
        private void OnDocumentSet(object sender, Core.Utility.EventArgs.DocumentEventArgs args)
        {
            OccDocument theDocument = null;
            if (args != null)
            {
                theDocument = args.Document as OccDocument;
            }
            myModel.Document = theDocument;
            // A null args, or a document that is not an OccDocument, leaves both models with a
            // null Document.
            myApListModel.Document = theDocument;
        }

        /// <summary>
        /// Control for start operation 
        /// </summary>
        protected override void startOperation()
        {
            IMessageController aController = UILogicController.MessageController;

            IList<int> aSelected = UILogicController.SelectionController.Selected(ViewType.PRITALIO_VIEW);
            IList<int> aObjsForFlash = filterSelected(aSelected);
            // If no polyline is selected, an info message is shown and the operation aborts before
            // any aperture list is chosen or created.
            if (aObjsForFlash == null || aObjsForFlash.Count == 0)
            {
                aController.AddMessage(MSG_TYPE.INFO,
                    TranslationController.tr("MSG_CONVERSION_FAILED_NO_APPROPRIATE_SELECTED_OBJECTS", "OperationDrawToFlash"));
                Abort();
                return;
            }

            // collect the layers of the objects to convert
            LayerModel aLayerModel = new LayerModel(UILogicController.Document as OccDocument);
            // Each layer is recorded once and InvalidID layers are skipped; for example, objects
            // on layers 2, 2 and 5 give [2, 5]. These layers are refreshed after the commit.
            IList<int> aLayerIds = new List<int>();
            foreach (int aObjID in aObjsForFlash)
            {
                int aLayerId = aLayerModel.GetObjectLayer(aObjID);
                if (aLayerId != BaseModel.InvalidID && !aLayerIds.Contains(aLayerId))
                {
                    aLayerIds.Add(aLayerId);
                }
            }

            // determine the aperture list to use
            int anApListId = UILogicController.InstanceRP.GetCurrentObject(ObjectType.APERTURE_LIST);
            // With no current aperture list, the list is taken from the document: a single list is
            // used directly, and zero lists leave the ID invalid so that a new list is created
            // below.
            if (anApListId == BaseModel.InvalidID)
            {
                IList<int> anApLists = UILogicController.Document.GetObjects(ObjectType.APERTURE_LIST);
                if (anApLists.Count > 0)
                {
                    if (anApLists.Count == 1)
                    {
                        anApListId = anApLists[0];
                    }
                    else
                    {
                        // The dialog is shown modally only when two or more lists exist; Cancel
                        // aborts before any transaction is opened, and onViewOk closes the dialog
                        // with OK.
                        FormDrawToFlash aDialog = OperationView as FormDrawToFlash;
                        aDialog.InitApertureLists(myApListModel.GetApertureLists().ToArray());
                        if (aDialog.ShowDialog(UILogicController.MainFrame) == DialogResult.Cancel)
                        {
                            Abort();
                            return;
                        }
                        anApListId = (aDialog.ApertureList as ApertureListDescriptorObject).ID;
                    }
                }
            }

            if (anApListId == BaseModel.InvalidID)
            {
                // The fallback list is created before openTransaction, outside the transaction
                // opened below.
                anApListId = myApListModel.CreateNewApertureList(myDefaultApListName);
            }

            bool aRetVal = false;
            IList<int> aNewObjs = null;
            IList<int> aModObjs = null;
            IList<int> aErasedObjs = null;

            double aTolerance = UILogicController.PreferencesController.GetDoubleValue(null, (int)PreferenceGroupKeys.FLASH_CONVERSION_TOLERANCE);

            // Opened before the try block, so the catch rolls back only failures that come from
            // ConvertIntoFlash itself.
            openTransaction();
            try
            {
                // The three out lists receive the new, modified and erased object IDs.
                aRetVal = myModel.ConvertIntoFlash(aObjsForFlash, anApListId, aTolerance, out aNewObjs, out aModObjs, out aErasedObjs);
            }
            catch (System.Exception ex)
            {
                abortTransaction();
                aController.AddMessage(MSG_TYPE.ERROR,
                    TranslationController.tr("MSG_EXCEPTION_CONVERTING_INTO_FLASH", "OperationDrawToFlash"), ex);
                Abort();
                return;
            }

            // A false result rolls back and shows the model's ErrorMessage as info.
            if (!aRetVal)
            {
                abortTransaction();
                aController.AddMessage(MSG_TYPE.INFO, myModel.ErrorMessage);
                Abort();
                return;
            }

            if (aNewObjs == null)
            {
                aNewObjs = new List<int>();
            }
            // The aperture list ID is always appended, so NewObjectsCreated listeners receive it
            // whether the list existed already or was created above.
            aNewObjs.Add(anApListId);

            commitTransaction();

            aController.AddMessage(MSG_TYPE.SUCCESS,
                TranslationController.tr("MSG_CONVERSION_TO_FLASH_IS_DONE", "OperationDrawToFlash"));

            // Erasure from the display happens only after the commit, using the erased IDs
            // reported by the model.
            UILogicController.DisplayController.EraseObjects(aErasedObjs);

            if (ObjectsModified != null)
            {
                // The same modified IDs are sent to the object list, Pritalio and aperture list
                // views in turn.
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.OBJECT_LIST_VIEW, aModObjs));
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.PRITALIO_VIEW, aModObjs));
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.APERTURE_LIST_VIEW, aModObjs));
            }

            // Raised once, after commit, with the new objects and the aperture list id.
            if (aNewObjs.Count > 0 && NewObjectsCreated != null)
            {
                // After the append above the list is never empty, so in practice only the presence
                // of subscribers decides whether this fires.
                NewObjectsCreated(this, new ObjectCollectionEventArgs(aNewObjs));
            }
            // From here on, aNewObjs holds the document's AddedObjects list, and this is what the
            // selection below uses.
            aNewObjs = UILogicController.Document.AddedObjects();

            // update the object counters of the affected layers
            IList<IDisplayView> aLayerViews = UILogicController.DisplayController.DisplayViews(ViewType.LAYER_VIEW);
            // Every layer view refreshes the object count of every layer recorded before the
            // conversion.
            foreach (IDisplayView aLayerView in aLayerViews)
            {
                foreach (int aLayerId in aLayerIds)
                {
                    (aLayerView as LayerViewController).UpdateNumberOfObjects(aLayerId);
                }
            }

            // Modified objects come first, then added ones; filterSelected then drops everything
            // that is not a polyline, including the aperture list ID, before the selection is set.
            List<int> aToSelect = new List<int>();
            if (aModObjs != null && aModObjs.Count > 0)
            {
                aToSelect.AddRange(aModObjs);
            }
            if (aNewObjs != null && aNewObjs.Count > 0)
            {
                aToSelect.AddRange(aNewObjs);
            }
            UILogicController.SelectionController.SetSelected(filterSelected(aToSelect));

            Commit();
        }

        /// <summary>
        /// Filter selected objects
        /// </summary>
        /// <param name="selectedObjs">The selected</param>
        private IList<int> filterSelected(IList<int> selectedObjs)
        {
            // Keeps the input order and any duplicates, drops every ID that is not a POLYLINE, and
            // returns an empty list for null input.
            IDocument aDocument = UILogicController.Document;
            IList<int> aRetVal = new List<int>();
            if (selectedObjs != null)
            {
                foreach (int aObjID in selectedObjs)
                {
                    if (ObjectType.POLYLINE == aDocument.GetObjectType(aObjID))
                    {
                        aRetVal.Add(aObjID);
                    }
                }
            }

            return aRetVal;
        }

        /// <summary>
        /// Closes the aperture list dialog with OK
        /// </summary>
        /// <param name="sender">The sender</param>
        /// <param name="e">Event data</param>
        protected override void onViewOk(object sender, System.EventArgs e)
        {
            // Setting DialogResult to OK closes the modal ShowDialog call in startOperation with a
            // non-Cancel result.
            if (OperationView != null)
            {
                (OperationView as FormDrawToFlash).DialogResult = DialogResult.OK;
            }
        }
    }
}
