/*
 * Runs compare-to-flash as a transactional operation. startOperation accepts exactly one selected
 * object that the model allows for comparison, and also requires the document to hold at least one
 * aperture shape; if either check fails it reports an error and aborts before the form is shown.
 * When the form applies, onViewApply opens a fresh transaction and calls the model with the form's
 * tolerance and angle. It then either rolls back or announces the created objects, erases the
 * modified ones from the display and commits. The DocumentSet subscription keeps the model tied to
 * the current document.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
    public class OperationCompareToFlash : OperationTransaction, IObjectsModifier
    {
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        /// <summary>
        /// Holds the single object picked in startOperation. It is reset to InvalidID at every
        /// start so an id from an earlier run is never reused.
        /// </summary>
        private int mySelectedObjID;
        private FlashModel myCompareModel;

        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public OperationCompareToFlash()
            : base(1033)
        {
            this.OperationView = new FormCompareToFlash();
            this.myCompareModel = new FlashModel(UILogicController.Document as OccDocument);

            mySelectedObjID = BaseModel.InvalidID;

            // Keeps the model tracking the active document. The document becomes null when args is
            // null or the new document is not an OccDocument.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void OnDocumentSet(object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args)
        {
            OccDocument doc = null;
            if (args != null)
                doc = args.Document as OccDocument;
            myCompareModel.Document = doc;
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            mySelectedObjID = BaseModel.InvalidID;

            IMessageController aMessageController = UILogicController.MessageController;
            FormCompareToFlash aView = OperationView as FormCompareToFlash;

            //One single object has to be selected
            IList<int> aSelectedList = UILogicController.SelectionController.Selected();
            // A selection of zero, or of two or more objects, fails here just like one object the
            // model rejects.
            if (aSelectedList != null &&
                aSelectedList.Count == 1 &&
                myCompareModel.IsValidObjectForComparisonToFlash(aSelectedList[0]))
            {
                this.mySelectedObjID = aSelectedList[0];
            }
            else
            {
                aMessageController.AddMessage(MSG_TYPE.MSG_ERROR,
                    TranslationController.tr("MSG_COMPARE_TO_FLASH_FAILED_NO_OBJ", "OperationCompareToFlash"));
                this.Abort();
                return;
            }

            IList<int> apertures = UILogicController.Document.GetObjects(ObjectType.ApertureShape);
            if (apertures.Count == 0)
            {
                aMessageController.AddMessage(MSG_TYPE.MSG_ERROR,
                    TranslationController.tr("MSG_MSG_COMPARE_TO_FLASH_FAILED_NO_APERTURES", "OperationCompareToFlash"));
                this.Abort();
                return;
            }

            aView.Show(UILogicController.MainFrame);
        }

        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            FormCompareToFlash aView = OperationView as FormCompareToFlash;

            IList<int> createdIDs = new List<int>();
            IList<int> modifiedIDs = new List<int>();

            // Drops any transaction still open from an earlier apply so that each apply works in
            // its own transaction.
            if (this.hasOpenTransaction())
                this.abortTransaction();

            this.openTransaction();

            bool successFlash = myCompareModel.CompareToFlash(mySelectedObjID, aView.Tollerance, aView.Angle,
                out createdIDs, out modifiedIDs);

            // On failure both the transaction and the whole operation are aborted, so nothing from
            // this attempt is kept.
            if (!successFlash)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_ERROR,
                        TranslationController.tr("MSG_NOT_COMPARABLE", "OperationCompareToFlash"));

                this.abortTransaction();
                this.Abort();
                return;
            }

            // Only the created ids are announced, with ViewType.Reset. The modified ids are not
            // sent here and are only erased from the display further down.
            if (ObjectsModified != null && createdIDs != null)
            {
                ObjectsModified(this, new GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs(ViewType.Reset, createdIDs));
            }        

            // Builds a comma-separated list of names. For example, created objects named A, B and
            // C give "A, B, C". When nothing was created the list is empty.
            String objects = (createdIDs != null && createdIDs.Count > 0)
                ? myCompareModel.Document.GetObjectName(createdIDs[0]) : String.Empty;
            for (int i = 1; createdIDs != null && i < createdIDs.Count; ++i)
                objects += ", " + myCompareModel.Document.GetObjectName(createdIDs[i]);

            UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_HINT,
                       String.Format(TranslationController.tr("MSG_COMPARISON_IS_DONE", "OperationCompareToFlash"), objects));

            UILogicController.DisplayController.EraseObjects(modifiedIDs);

            // The transaction is committed before the operation itself is ended.
            this.commitTransaction();

            this.Commit();
        }
    }
}
