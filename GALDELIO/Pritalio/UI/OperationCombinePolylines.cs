/*
 * Combines the polylines selected in the Pritalio view into a new object inside one document
 * transaction. startOperation keeps only the polyline IDs from the selection, reads the
 * simplification preference and passes both to EditPathModel.CombinePath, which fills lists of
 * added, deleted and modified IDs. If that call throws, returns false or adds no object, the
 * transaction is rolled back and the operation aborted. Otherwise the modified objects are
 * deleted, the transaction is committed, and ObjectsModified listeners receive the added IDs for
 * two views. OnDocumentSet keeps the model pointed at whichever document the controller announces.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.OCC.Algo;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.View3D;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// CombinePolylines objects operation
    /// </summary>
    internal sealed class OperationCombinePolylines : OperationTransaction, IObjectsModifier
    {
        /// <summary>
        /// Combining model; OnDocumentSet replaces its Document whenever the controller announces a
        /// new document.
        /// </summary>
        private EditPathModel myCombineAlgo;

        public event System.EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        /// <summary>
        /// Constructor
        /// </summary>
        public OperationCombinePolylines(): base((int)OperationType.OPERATION_COMBINE_OBJECTS)
        {
            myCombineAlgo = new EditPathModel(UILogicController.Document as OccDocument);
            // Without this subscription the model would keep the document that was current at
            // construction time.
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
            // A null args, or a document that is not an OccDocument, leaves the model with a null
            // Document.
            myCombineAlgo.Document = theDocument;
        }

        /// <summary>
        /// Control for start operation 
        /// </summary>
        protected override void startOperation()
        {
	        IMessageController aController = UILogicController.MessageController;

            // Only the selection of PRITALIO_VIEW is considered, not that of other views.
            IList<int> aSelected = UILogicController.SelectionController.Selected(ViewType.PRITALIO_VIEW);
            IList<int> aObjsForCombine = filterSelected(aSelected);
            // filterSelected returns an empty list rather than null, so the count test does the
            // work: if no polyline is selected, an info message is shown and the operation aborts
            // before any transaction is opened.
            if (aObjsForCombine == null || aObjsForCombine.Count == 0)
            {
                aController.AddMessage(MSG_TYPE.INFO,
                    TranslationController.tr("MSG_CAN_NOT_COMBINE_OPENED_PATH", this));

                Abort();
		        return;
	        }

            bool aRetVal = false;
            IList<int> aModObjs = new List<int>();
            IList<int> aModAddObjs = new List<int>();
            IList<int> aModDelObjs = new List<int>();

            double simplifyValue = UILogicController.PreferencesController.GetDoubleValue(null, (int)PreferenceGroupKeys.COMBINE_OBJECT_SIMPLIFICATION);

            try
            {
                // The transaction is opened before combining so that all changes made by
                // CombinePath can be rolled back as one unit.
                openTransaction();

                // CombinePath writes into the three lists passed in: aModAddObjs receives the
                // created objects and aModObjs the objects it reports as modified.
                aRetVal = myCombineAlgo.CombinePath(aObjsForCombine, simplifyValue, aModAddObjs, aModDelObjs, false, aModObjs);
            }
            catch (System.Exception ex)
            {
                abortTransaction();
                aController.AddMessage(MSG_TYPE.ERROR,
                    TranslationController.tr("MSG_EXCEPTION_COMBINING_POLYLINES", this), ex);
                        Abort();
        		return;
	        }

            // there were some errors...
            if (!aRetVal || aModAddObjs.Count == 0)
            {
                // A true result with no added object is also treated as a failure: the changes are
                // rolled back and the model's ErrorMessage is shown as a warning.
                abortTransaction();
                aController.AddMessage(MSG_TYPE.WARNING, myCombineAlgo.ErrorMessage);
                Abort();
                return;
            }

            // A non-null UnprocessedIDs means a partial result: the skipped IDs are reported in a
            // warning, but the combine still goes on to commit.
            if (myCombineAlgo.UnprocessedIDs != null)
            {
                aController.AddMessage(MSG_TYPE.WARNING, myCombineAlgo.ErrorMessage, myCombineAlgo.UnprocessedIDs);
            }


	        // Deleting before commitTransaction makes the removal of the modified objects part of
	        // the same transaction as the combine.
	        deleteObjects(aModObjs);

            commitTransaction();

	        // The reported count is aModObjs.Count + 1; for example, two IDs in aModObjs produce a
	        // message showing 3.
	        aController.AddMessage(MSG_TYPE.SUCCESS, string.Format(TranslationController.tr
                ("MSG_SELECTED_POLYLINES", "OperationCombinePolylines"), (aModObjs.Count + 1)), aModAddObjs);

	      
			// Listeners are notified only after the commit, once for the Pritalio view and once
			// for the aperture list view, each time with the added IDs.
			if (ObjectsModified != null)
			{
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.PRITALIO_VIEW, aModAddObjs));
                ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.APERTURE_LIST_VIEW, aModAddObjs));
			}

            Commit();
        }

        /// <summary>
        /// Filter selected objects
        /// </summary>
        /// <param name="selectedObjs">The selected</param>
        private IList<int> filterSelected(IList<int> selectedObjs)
        {
            // Keeps the input order and any duplicates, drops every ID whose document type is not
            // POLYLINE, and returns an empty list for null input.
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
        /// Checks weather this operation is valid in combination with another operation
        /// </summary>
        /// <param name="theOtherOperationID">The other operation</param>
        /// <returns>The result</returns>
        public override bool IsValid(int theOtherOperationID)
        {
            // Only OPERATION_CREATE_APERTURE is accepted as a companion operation; every other ID
            // returns false.
            return (int)OperationType.OPERATION_CREATE_APERTURE == theOtherOperationID;
        }
    }
}
