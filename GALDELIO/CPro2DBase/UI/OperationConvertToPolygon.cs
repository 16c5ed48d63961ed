/*
 * Converts the 2D-selected polygon objects into polygons or contours inside a document
 * transaction. On start, the 2D selection is filtered to POLYGON and POLYGON_COLLECTION ids. The
 * algorithm object checks those ids against a tolerance from preferences, and the user may be
 * asked whether to drop the invalid ones. The algorithm then fills three id lists (created,
 * modified and erased), which drive display erasing, the raised events, the info message and the
 * new selection. On failure or an exception, the transaction is rolled back and the previous
 * selection is restored.
 */
namespace GALDELIO.CPro2DBase.UI
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.IContracts.EventArgs;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.EventArgs;
    using GALDELIO.Core.UI;
    using GALDELIO.CPro2DBase.OCC.Algo;

    internal sealed partial class OperationConvertToPolygon : OperationTransaction, IObjectsCreator, IObjectsModifier
    {
        /// <summary>
        /// Does both the checking and the conversion; its Document is kept in step with the
        /// controller's current document by OnDocumentSet.
        /// </summary>
        private ConvertGeomObjectModel myAlgo;

        public OperationConvertToPolygon(int theOperationID)
            : base(theOperationID)
        {
            // The as cast leaves the algorithm with a null document if the current document is not
            // an OccDocument; the DocumentSet subscription below updates it when the document
            // changes later.
            myAlgo = new ConvertGeomObjectModel(UILogicController.Document as OccDocument);
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        /// <summary>
        /// Backing delegates for the explicit events at the end of the class; startOperation
        /// invokes them directly after null checks.
        /// </summary>
        private EventHandler<ObjectModifiedEventArgs> myObjectsModified;
        private EventHandler<ObjectCollectionEventArgs> myNewObjectsCreated;

        #region Functions

        /// <summary>
        /// Null args, or a document that is not an OccDocument, sets the algorithm's document to
        /// null.
        /// </summary>
        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument azomDocument = null;
            if (args != null)
            {
                azomDocument = args.Document as OccDocument;
            }

            myAlgo.Document = azomDocument;
        }

        protected override void startOperation()
        {
            var aMessageController = UILogicController.MessageController;
            // Kept so the selection can be restored on the failure paths after it is cleared
            // below.
            var aPrevSelectedObjs = UILogicController.SelectionController.Selected(ViewType.RV_2D);
            var actSelectedContours = filterSelected(aPrevSelectedObjs);

            // filterSelected returns an empty list rather than null, so this aborts when no
            // polygon objects were selected, before any transaction is opened.
            if (actSelectedContours == null || actSelectedContours.Count == 0)
            {
                aMessageController.AddMessage(MSG_TYPE.MT_ERROR,
                    TranslationController.tr("TID_NO_OBJECTS_TO_CONVERT", this));
                Abort();
                return;
            }

            // The selection stays cleared if nothing is produced; it is reset to the previous ids
            // on failure, or to the new ids on success.
            UILogicController.SelectionController.ClearSelected();

            IList<int> resultCont = new List<int>();
            var acreatedContours = new List<int>();
            var aErasedObjs = new List<int>();
            // The same tolerance is used for both the validity check and the conversion.
            double tol = UILogicController.PreferencesController.GetDoubleValue(null, 1037);
            // The ConvertToPolygon id converts into polygons; any other id converts into contours. The
            // flag also chooses the check rules and the warning text.
            bool intoPolygon = ID == (int)OperationID2DBase.ConvertToPolygon;

            // The check may remove invalid ids from actSelectedContours in place, so Convert only
            // sees the ids that remain. The transaction opens only after it passes, so a cancelled
            // dialog leaves nothing to roll back.
            if (checkObjectsValidity(actSelectedContours, intoPolygon, tol))
            {
                openTransaction();

                bool aConverted;
                try
                {
                    // Convert fills acreatedContours with new ids, resultCont with modified ids,
                    // and aErasedObjs with ids to remove from display.
                    aConverted = myAlgo.Convert(actSelectedContours, tol, intoPolygon,
                        acreatedContours, resultCont, aErasedObjs);
                }
                catch (Exception ex)
                {
                    abortTransaction();
                    UILogicController.SelectionController.SetSelected(aPrevSelectedObjs);
                    aMessageController.AddMessage(MSG_TYPE.MT_EXCEPTION,
                        TranslationController.tr("TID_CONVERSION_FAILED", this), ex);
                    Abort();
                    return;
                }

                // A false result rolls back the transaction, restores the prior selection and
                // reports the algorithm's own ErrorMessage.
                if (!aConverted)
                {
                    abortTransaction();
                    UILogicController.SelectionController.SetSelected(aPrevSelectedObjs);
                    aMessageController.AddMessage(MSG_TYPE.MT_ERROR, myAlgo.ErrorMessage);
                    Abort();
                }
                else
                {
                    commitTransaction();

                    // A successful run that produced nothing still commits and only posts an info
                    // message; the selection is left cleared.
                    if (resultCont.Count < 1 && acreatedContours.Count < 1)
                    {
                        aMessageController.AddMessage(MSG_TYPE.MT_INFO,
                            TranslationController.tr("TID_NO_OBJECTS_CONVERTED", this));
                        Commit();
                        return;
                    }

                    // Ids of the objects that result from the conversion
                    var aNewSelection = new List<int>();
                    if (acreatedContours.Count > 0)
                    {
                        aNewSelection.AddRange(acreatedContours);
                    }
                    if (resultCont.Count > 0)
                    {
                        aNewSelection.AddRange(resultCont);
                    }

                    aMessageController.AddMessage(MSG_TYPE.MT_INFO,
                        TranslationController.tr("TID_OBJECTS_CONVERTED", this), aNewSelection);

                    // Erasing happens after commitTransaction, so the erased ids are those the
                    // committed conversion reported.
                    UILogicController.DisplayController.EraseObjects(aErasedObjs);

                    // This fires for both views whenever a handler is attached, even if resultCont
                    // is empty; the created event below also requires at least one created id.
                    if (myObjectsModified != null)
                    {
                        // For correct undo operation we need to do this
                        myObjectsModified(this, new ObjectModifiedEventArgs(ViewType.RV_2D, resultCont));
                        myObjectsModified(this, new ObjectModifiedEventArgs(ViewType.RV_3D, resultCont));
                    }

                    if (myNewObjectsCreated != null && acreatedContours.Count > 0)
                    {
                        // For correct undo operation we need to do this
                        myNewObjectsCreated(this, new ObjectCollectionEventArgs(acreatedContours));
                    }

                    // The new selection lists the created ids first, then the modified ones.
                    UILogicController.SelectionController.SetSelected(aNewSelection);
                    Commit();
                }
            }
            else
            {
                Abort();
            }
        }

        /// <summary>
        /// Returns false when the operation must stop; otherwise it may shrink theSourceIDs.
        /// Example: with 5 ids and 2 invalid, the user is asked; Continue removes the 2 and returns
        /// true with 3 left. With 5 ids and 5 invalid, a warning is shown and false is returned.
        /// </summary>
        private bool checkObjectsValidity(IList<int> theSourceIDs, bool theIntoPolygon, double theTolerance)
        {
            var aMessageController = UILogicController.MessageController;
            IList<int> aInvalidObj = new List<int>();
            myAlgo.CheckObjects(theSourceIDs, theTolerance, theIntoPolygon,
                aInvalidObj);
            if (aInvalidObj != null && aInvalidObj.Count > 0)
            {
                // Object checking failed
                string aMessage = TranslationController.tr(theIntoPolygon
                    ? "TID_CHECK_SELECTED_OBJECTS_FOR_POLYGON"
                    : "TID_CHECK_SELECTED_OBJECTS_FOR_CONTOUR", this);
                string aDetailsStr = string.Empty;

                // When every id is invalid, no choice is offered, because nothing would be left to
                // convert.
                if (aInvalidObj.Count == theSourceIDs.Count)
                {
                    aDetailsStr = TranslationController.tr("TID_SELECTION_WILL_REMAIN", this);
                    CProMessageBox.ShowWarning(aMessage, aDetailsStr);
                    return false;
                }
                else
                {
                    // TRANSLATORS: ContinueButtonName is used in lines like: "Delete'Continue'" or "Reset'Continue'"
                    string aContinueButtonName = TranslationController.tr("TID_CONTINUE", this);
                    string aCancelButtonName = TranslationController.tr("TID_CANCEL_THIS_OPERATION_CAP", this);
                    aDetailsStr = TranslationController.format("TID_CONTINUE_REMOVE", this, aContinueButtonName,
                        aCancelButtonName);

                    var res2 = CProMessageBox.ShowDialog(aMessage, aDetailsStr, aContinueButtonName,
                        aCancelButtonName,
                        MessageBoxIcon.Question);
                    // Only Cancel stops the operation; any other dialog result continues with the
                    // invalid ids removed.
                    if (res2 == DialogResult.Cancel)
                    {
                        aMessageController.AddMessage(MSG_TYPE.MT_INFO,
                            TranslationController.format("TID_OP_ABORT_OBJECT_CHECK_FAILED", this, aMessage));
                        return false;
                    }
                    // Removal is by value: each invalid entry drops the first matching id from the
                    // caller's list.
                    for (int i = 0; i < aInvalidObj.Count; i++)
                    {
                        theSourceIDs.Remove(aInvalidObj[i]);
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Filter polygon objects from selected IDs
        /// </summary>
        /// <param name="selectedObjs">selected object ids</param>
        /// <returns>list of polygon ids from the selected ones, empty if none</returns>
        private IList<int> filterSelected(IList<int> selectedObjs)
        {
            var doc = UILogicController.Document;
            IList<int> res = new List<int>();
            // A null selection yields an empty list rather than null.
            if (selectedObjs != null)
            {
                ObjectType objType;
                foreach (int objId in selectedObjs)
                {
                    // The object type is read from the controller's current document at call time.
                    objType = doc.GetObjectType(objId);
                    if (objType == ObjectType.POLYGON ||
                        objType == ObjectType.POLYGON_COLLECTION)
                    {
                        res.Add(objId);
                    }
                }
            }
            return res;
        }

        #endregion

        /// <summary>
        /// Explicit accessors route subscriptions to the private delegates that startOperation
        /// raises after a successful conversion.
        /// </summary>
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified
        {
            add { myObjectsModified += value; }
            remove { myObjectsModified -= value; }
        }

        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated
        {
            add { myNewObjectsCreated += value; }
            remove { myNewObjectsCreated -= value; }
        }
    }
}
