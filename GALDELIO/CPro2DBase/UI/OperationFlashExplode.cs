/*
 * Splits the currently selected flash objects into new objects inside one document transaction.
 * startOperation takes the Flash entries from the selection and passes them to FlashModel.Explode.
 * On success it deletes the ids the model returns in its second list, raises NewObjectsCreated
 * with the new ids, commits and reports the count. On failure it aborts and shows any model error
 * message. A DocumentSet handler keeps the model bound to the controller's current document.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.IContracts.EventArgs;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.OCC.Algo;

namespace GALDELIO.CPro2DBase.UI
{
    public sealed partial class OperationFlashExplode : OperationTransaction, IObjectsCreator
    {
        private FlashModel myFlashModel;

        public OperationFlashExplode()
            : base((int)OperationID2DBase.FlashExplode)
        {
            myFlashModel = new FlashModel(UILogicController.Document as OccDocument);
            // The model gets the document once at construction, so this subscription is what keeps
            // it in step with later document changes.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        public event EventHandler<ObjectCollectionEventArgs> NewObjectsCreated;

        void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            // Null args, or a document that is not an OccDocument, leaves the model with a null
            // document.
            var doc = args != null ? args.Document as OccDocument : null;
            myFlashModel.Document = doc;
        }

        protected override void startOperation()
        {
            IMessageController msg = UILogicController.MessageController;
            IProgressable progress = UILogicController.MainFrame.Progressable;
            IDictionary<ObjectType, IList<int>> infos = UILogicController.SelectionController.SelectedByTypes();
            IList<int> selectedFlashes;
            // With no Flash entries selected, the operation aborts before any transaction is
            // opened.
            if (infos == null || !infos.TryGetValue(ObjectType.Flash, out selectedFlashes))
            {
                msg.AddMessage(MSG_TYPE.ERROR, TranslationController.tr("Error while executing %1", this));
                Abort();
                return;
            }
            int progressMax = 2;

            progress.Reset(TranslationController.tr("Operation in progress: %1", this), progressMax);
            progress.SetValue(1);

            IList<int> resList = new List<int>(), nullList = new List<int>();

            // Any leftover open transaction is aborted so the explode starts in a fresh one.
            if (hasOpenTransaction())
            {
                abortTransaction();
            }
            openTransaction();

            bool success = false;
            string errorMessage = string.Empty;

            try
            {
                // If Explode throws, success stays false and errorMessage stays empty, so the else
                // branch aborts with only the exception message shown.
                success = myFlashModel.Explode(selectedFlashes, out resList, out nullList);
                errorMessage = myFlashModel.ErrorMessage;
            }
            catch(Exception e)
            {
                string msgStr = TranslationController.tr("Error while executing %1", this);
                msg.AddMessage(MSG_TYPE.ERROR, msgStr, e);
            }

            progress.Reset();

            if (success)
            {
                progress.SetValue(progressMax);

                // Deletion and the event both happen before commitTransaction, so they fall inside
                // the same transaction.
                this.deleteObjects(nullList);

                if (resList.Count > 0)
                {
                    if(NewObjectsCreated != null)
                        NewObjectsCreated(this, new ObjectCollectionEventArgs(resList));
                }

                commitTransaction();

                msg.AddMessage(MSG_TYPE.INFORMATION, TranslationController.format("Flashes result: %1", this, resList.Count), resList);

                Commit();
            }
            else
            {
                abortTransaction();

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    msg.AddMessage(MSG_TYPE.WARNING, errorMessage);
                }

                Abort();
            }
        }

        /// <summary>
        /// This operation is valid alongside only the delete operation.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            // Returns true only for the Delete operation id.
            return theOtherOperationID == (int)OperationID.Delete;
        }
    }
}
