/*
 * Runs one undo or redo step on the current document and reports what changed. startOperation
 * picks the direction from the operation ID and lets BeforeUndo or BeforeRedo subscribers cancel.
 * It then has the document undo or redo, erases removed objects, raises the deleted, created and
 * modified events, writes a summary message, restores the earlier selection and commits. A static
 * local transaction mode, switched on while an OperationTransaction is current, replaces the
 * document's own undo and redo availability with two shared counters. UpdateAvailableStatus pushes
 * the resulting availability to the operation tracker after each step and each mode change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Text;
using System.Linq;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
namespace GALDELIO.Core.UI
{

    public sealed class OperationUndoRedo : OperationController, IObjectsCreator, IObjectsModifier, IObjectsDeleter
    {
        /// <summary>
        /// The IDs that choose the direction in startOperation. An instance built with any other ID
        /// runs no step and takes the warning branch with the "UndoNotPossible" key.
        /// </summary>
        private const int UndoOperationId = 18;
        private const int RedoOperationId = 19;

        /// <summary>
        /// Static, so every instance shares it. While true, hasAvailableUndos and hasAvailableRedos
        /// read the two counters below instead of asking the document.
        /// </summary>
        private static bool myMarkerIsSet = false;
        /// <summary>
        /// Steps that can be undone and redone in local mode. For example, after two commits the
        /// counts are undo 2 and redo 0; one undo makes them 1 and 1.
        /// </summary>
        private static int myUndoCounter;
        private static int myRedoCounter;

        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs> NewObjectsCreated;
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs> ObjectsModified;
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectDeletedEventArgs> ObjectsDeleted;

        public event EventHandler<CancelEventArgs> BeforeUndo;
        public event EventHandler<CancelEventArgs> BeforeRedo;

        public OperationUndoRedo(int theOperationID) : base(theOperationID)
        {
        }

        protected override void startOperation()
        {
            // Becomes true only when the document reports a step was done; while false, the
            // warning branch runs instead of the change reporting.
            bool undogetted = false;
            // the name of the step undone or redone, read before the document takes it back or does it again
            string aStepName = string.Empty;

            IList<int> addedObjects;
            IList<int> modifiedObjects;
            IList<int> removedObjects;

            IDocument document = UILogicController.Document;
            // The selection is captured before the step so it can be restored once the display and
            // listeners have processed the changes.
            IList<int> selectedObjects = UILogicController.SelectionController.Selected();

            if (ID == UndoOperationId && document.HasUndos())
            {
                CancelEventArgs undoArgs = new CancelEventArgs(false);
                if (this.BeforeUndo != null)
                {
                    this.BeforeUndo.Invoke(this, undoArgs);
                }
                // A cancelled step aborts and returns before UpdateAvailableStatus and Commit run.
                if (undoArgs.Cancel)
                {
                    Abort();
                    return;
                }
                aStepName = (document as GALDELIO.Core.OCC.Common.OccDocument).GetLastTransactionName();
                undogetted = document.Undo();
            }

            if (ID == RedoOperationId && document.HasRedos())
            {
                CancelEventArgs redoArgs = new CancelEventArgs(false);
                if (this.BeforeRedo != null)
                {
                    this.BeforeRedo.Invoke(this, redoArgs);
                }
                if (redoArgs.Cancel)
                {
                    Abort();
                    return;
                }
                aStepName = (document as GALDELIO.Core.OCC.Common.OccDocument).GetNextTransactionName();
                undogetted = document.Redo();
            }

            if (undogetted)
            {
                // Read after Undo or Redo, so these lists describe the effect of the step just
                // done.
                removedObjects = document.RemovedObjects();
                modifiedObjects = document.ModifiedObjects();
                addedObjects = document.AddedObjects();

                // Removed objects leave the display before any listener hears of the deletion.
                UILogicController.DisplayController.EraseObjects(removedObjects);

                if (this.ObjectsDeleted != null && removedObjects.Count > 0)
                {
                    // Only the IDs are passed; the type list is null.
                    this.ObjectsDeleted.Invoke(this, new GALDELIO.Core.IContracts.EventArgs.ObjectDeletedEventArgs((IEnumerable<ObjectType>)null, removedObjects));
                }

                if (this.NewObjectsCreated != null && addedObjects.Count > 0)
                {
                    this.NewObjectsCreated.Invoke(this, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs(addedObjects));
                }

                Dictionary<int, ObjectType> dictobjecttype;
                Dictionary<ObjectType, IList<int>> dictObject;
                // Modified objects of type Path are treated as replacements: they are erased from
                // the display and announced through NewObjectsCreated. They still appear in the
                // ObjectsModified list raised next.
                ObjectsUtilities.SortObjectsByType(document, modifiedObjects, out dictobjecttype, out dictObject);

                if (dictObject.ContainsKey(ObjectType.Path))
                {
                    UILogicController.DisplayController.EraseObjects(dictObject[ObjectType.Path]);
                    if (this.NewObjectsCreated != null)
                    {
                        this.NewObjectsCreated.Invoke(this, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs(dictObject[ObjectType.Path]));
                    }
                }

                if (this.ObjectsModified != null && modifiedObjects.Count > 0)
                {
                    // The modified event carries the default ViewType together with all modified
                    // IDs, paths included.
                    GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs args = new GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs(default(ViewType), modifiedObjects);
                    this.ObjectsModified.Invoke(this, args);
                }

                outputMessage(aStepName, addedObjects, modifiedObjects, removedObjects);

                // Puts back the selection read before the step.
                UILogicController.SelectionController.SetSelected(selectedObjects);

                // The counters move only in local mode, where undo shifts one step from the undo
                // count to the redo count and redo shifts it back. Outside that mode the
                // document's own state decides availability.
                if (OperationUndoRedo.myMarkerIsSet)
                {
                    if (ID == UndoOperationId)
                    {
                        OperationUndoRedo.myUndoCounter--;
                        OperationUndoRedo.myRedoCounter++;
                    }
                    else
                    {
                        OperationUndoRedo.myUndoCounter++;
                        OperationUndoRedo.myRedoCounter--;
                    }
                }
            }
            else
            {
                // These are translation keys, resolved through TranslationController.tr before the
                // warning is posted.
                string message = "UndoNotPossible";
                if (ID == RedoOperationId)
                {
                    message = "RedoNotPossible";
                }
                UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, TranslationController.tr(message, this));
            }

            // Runs on both the success and warning paths, so the tracker reflects the document
            // after this step; only cancellation skips it.
            OperationUndoRedo.UpdateAvailableStatus();
            Commit();
        }
        /// <summary>
        /// Builds a single notification. It starts with the direction and step name, then adds one
        /// counted phrase each for the added, modified and removed lists, skipping null or empty
        /// ones and joining them with "and". For example, 1 added and 3 modified objects give the
        /// singular added phrase, "and", then the plural modified phrase formatted with 3. All IDs
        /// are gathered in that order and attached to the message.
        /// </summary>
        private void outputMessage(string theStepName, IList<int> theAddedObjects, IList<int> theModifiedObjects, IList<int> theRemovedObjects)
        {
            System.Text.StringBuilder sb = new StringBuilder();
            List<int> iList = new List<int>();
            // "Rückgängig" or "Wiederherstellen"
            if (ID == UndoOperationId)
            {
                sb.Append(string.Format(TranslationController.tr("Undoing {0} operation type: ", this), theStepName));
            }
            else
            {
                sb.Append(string.Format(TranslationController.tr("Redoing {0} operation type: ", this), theStepName));
            }
           
            sb.Append(TranslationController.tr("UndoOperation", this)); sb.Append(" ");

            if (theAddedObjects != null)
                if (theAddedObjects.Count > 0)
                {
                    iList.AddRange(theAddedObjects);
                    if (theAddedObjects.Count == 1) { sb.Append(TranslationController.tr("AddedOject", this)); }
                    else
                    {
                        sb.Append(string.Format(TranslationController.tr("AddedObjects", this), theAddedObjects.Count));
                    }
                }
            if (theModifiedObjects != null)
                if (theModifiedObjects.Count > 0)
                {
                    iList.AddRange(theModifiedObjects);

                    // The joining word appears only if the added phrase was written before this
                    // one.
                    if (theAddedObjects != null)
                    {
                        if (theAddedObjects.Count > 0)
                        {
                            sb.Append(TranslationController.tr("and", this));
                            sb.Append(" ");
                        }
                    }
                    if (theModifiedObjects.Count == 1)
                    {
                        sb.Append(TranslationController.tr("ModifiedObject", this));
                    }
                    else
                    {
                        sb.Append(string.Format(TranslationController.tr("ModifiedObjects", this), theModifiedObjects.Count));
                    }
                }
            if (theRemovedObjects != null)
                if (theRemovedObjects.Count > 0)
                {
                    iList.AddRange(theRemovedObjects);

                    // The removed phrase is joined if either earlier phrase was written.
                    if ((theAddedObjects != null && theAddedObjects.Count > 0) ||
                        (theModifiedObjects != null && theModifiedObjects.Count > 0))
                    {
                        sb.Append(TranslationController.tr("and", this));
                        sb.Append(" ");
                    }

                    if (theRemovedObjects.Count == 1)
                    {
                        sb.Append(TranslationController.tr("RemovedObject", this));
                    }
                    else
                    {
                        sb.Append(string.Format(TranslationController.tr("RemovedObjects", this), theRemovedObjects.Count));
                    }
                }
            sb.Append(TranslationController.tr("Undone", this));
            UILogicController.MessageController.AddMessage(MSG_TYPE.NOTIFY, sb.ToString(), iList);

           
        }
        /// <summary>
        /// Refreshes undo and redo availability when the operation stops.
        /// </summary>
        protected override void stopOperation()
        {
            OperationUndoRedo.UpdateAvailableStatus();
                 }

        protected override void abortOperation()
        {
            // do nothing.
        }

        protected override void commitOperation()
        {
            // do nothing.
        }

        protected override void resumeOperation()
        {
            // do nothing.
        }

        protected override void suspendOperation()
        {
            // do nothing.
        }

        /// <summary>
        /// Does nothing if the operation tracker or access controller is null. With no document, or
        /// if access rejects either operation, both are disabled. Otherwise each one follows
        /// hasAvailableUndos or hasAvailableRedos.
        /// </summary>
        public static void UpdateAvailableStatus()
        {
            OperationTracker ot = UILogicController.OperationTracker;
            AccessController ac = UILogicController.AccessController;
            if (ot != null)
            {
                if (ac != null)
                {
                    if (UILogicController.Document != null
                        && ac.IsOperationValid(UndoOperationId)
                        && ac.IsOperationValid(RedoOperationId))
                    {
                        ot.SetAvailabilityOfOperation(OperationUndoRedo.hasAvailableUndos(), UndoOperationId);
                        ot.SetAvailabilityOfOperation(OperationUndoRedo.hasAvailableRedos(), RedoOperationId);
                    }
                    else
                    {
                        ot.SetAvailabilityOfOperation(false, UndoOperationId);
                        ot.SetAvailabilityOfOperation(false, RedoOperationId);
                    }
                }
            }
        }

        public override string ToString()
        {
            return OperationStack.ToString(this);
        }

        /// <summary>
        /// Acts only when the current operation is an OperationTransaction; otherwise nothing
        /// changes. It zeroes both counters and counts each later commit of that transaction
        /// through onMarkeredOperationCommitTransaction.
        /// </summary>
        public static void SetLocalTransactionMode()
        {
            IOperationController operationController = UILogicController.OperationStack.CurrentOperation;

            if (operationController is OperationTransaction)
            {
                OperationUndoRedo.myMarkerIsSet = true;
                OperationUndoRedo.myUndoCounter = 0;
                OperationUndoRedo.myRedoCounter = 0;

                (operationController as OperationTransaction).TransactionCommitted +=
                    new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(OperationUndoRedo.onMarkeredOperationCommitTransaction);

                OperationUndoRedo.UpdateAvailableStatus();
            }
        }

        /// <summary>
        /// Clears the flag and detaches the commit handler. The counters keep their values but are
        /// ignored until local mode is set again.
        /// </summary>
        public static void ResetLocalTransactionMode()
        {
            IOperationController operationController = UILogicController.OperationStack.CurrentOperation;

            if (operationController is OperationTransaction)
            {
                OperationUndoRedo.myMarkerIsSet = false;

                (operationController as OperationTransaction).TransactionCommitted -=
                    new EventHandler<GALDELIO.Core.IContracts.EventArgs.EventArgs>(OperationUndoRedo.onMarkeredOperationCommitTransaction);

                OperationUndoRedo.UpdateAvailableStatus();
            }
        }

        /// <summary>
        /// Each commit adds one undoable step and clears the redo count, but only while the undo
        /// count is below the integer preference read here. For example, with a limit of 3 and undo
        /// at 3, a commit changes neither counter.
        /// </summary>
        private static void onMarkeredOperationCommitTransaction(Object theSender, Object theArgs)
        {
            int transactionSize = UILogicController.PreferencesController.GetIntegerValue(null, 14);
            if (OperationUndoRedo.myUndoCounter < transactionSize)
            {
                OperationUndoRedo.myUndoCounter++;
                OperationUndoRedo.myRedoCounter = 0;
            }
        }

        /// <summary>
        /// Local mode answers from the counter alone; otherwise the document is asked, so a
        /// document must be present.
        /// </summary>
        private static bool hasAvailableUndos()
        {
            if (OperationUndoRedo.myMarkerIsSet)
            {
                return OperationUndoRedo.myUndoCounter > 0;
            }
            return UILogicController.Document.HasUndos();
        }

        /// <summary>
        /// Mirrors hasAvailableUndos for the redo direction.
        /// </summary>
        private static bool hasAvailableRedos()
        {
            if (OperationUndoRedo.myMarkerIsSet)
            {
                return OperationUndoRedo.myRedoCounter > 0;
            }
            return UILogicController.Document.HasRedos();
        }
        /// <summary>
        /// Starts the process outside local mode, so availability comes from the document until
        /// SetLocalTransactionMode is called.
        /// </summary>
        static OperationUndoRedo()
        {
            OperationUndoRedo.myMarkerIsSet = false;
        }
    }
}
