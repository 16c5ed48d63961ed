/*
 * Compares one selected flash, single row of flashes or pad stack against the document's flash
 * objects, using the tolerance and angle entered in a dialog. The constructor creates one
 * FlashModel and keeps its document in step with the controller through the DocumentSet event.
 * startOperation checks the selection, stores its ID and shows the dialog. onViewApply then runs
 * the comparison in a new transaction. It reports mismatches, raises ObjectsModified and commits,
 * or aborts when nothing differs.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core;
using GALDELIO.Core.Drawing;
using GALDELIO.Core.OCC;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.IContracts.EventArgs;
using EventArgs = System.EventArgs;

namespace GALDELIO.CPro2DBase.UI
{
    public partial class OperationCompareToFlash : OperationTransaction, IObjectsModifier
    {
        /// <summary>
        /// -1 means no accepted selection. It is reset on every start and set only after the
        /// selection passes all checks.
        /// </summary>
        private int mySelectedObjID;
        /// <summary>
        /// Shared by the document handler and both operation steps; created once per operation
        /// instance.
        /// </summary>
        private FlashModel myCompareModel;

        public OperationCompareToFlash()
            : base((int)OperationID2DBase.CompareToFlash)
        {
            myCompareModel = new FlashModel(UILogicController.Document as OccDocument);
            mySelectedObjID = -1;
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }

        //============================================================================
        //
        public event EventHandler<ObjectModifiedEventArgs> ObjectsModified;

        #region "Onstartup"

        //============================================================================
        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
            OccDocument theDoc = null;
            if (args != null)
            {
                theDoc = args.Document as OccDocument;
            }
            // A null args or a document that is not an OccDocument leaves the model with a null
            // document.
            myCompareModel.Document = theDoc;
        }

        //============================================================================
        /// <summary>
        /// Is called right after execute was called.
        /// </summary>
        protected override void startOperation()
        {
            mySelectedObjID = -1;

            // A null result and any count other than exactly one both abort with the same warning.
            IList<int> theList = UILogicController.SelectionController.Selected();

            if (theList == null)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("Please select flash, single row of flashes or pad stack objects.", this));
                Abort();
                return;
            }

            if (theList.Count != 1)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("Please select flash, single row of flashes or pad stack objects.", this));
                Abort();
                return;
            }

            // The model decides which object kinds are valid for this comparison.
            if (!myCompareModel.IsValidObjectForComparisonToFlash(theList[0]))
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("Please select flash, single row of flashes or pad stack objects.", this));
                Abort();
                return;
            }

            mySelectedObjID = theList[0];

            // Aborts when the document contains no flash objects to compare against.
            IList<int> theObjects = UILogicController.Document.GetObjects(ObjectType.FLASH);

            if (theObjects.Count == 0)
            {
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("More then one object is selected.", this));
                Abort();
                return;
            }

            GALDELIO.Pritalio.UI.FormCompareToFlash theView = OperationView as GALDELIO.Pritalio.UI.FormCompareToFlash;

            // The comparison itself runs later, in onViewApply.
            theView.Show(UILogicController.MainFrame);
        }


        #endregion "Onstartup"

        #region "Event handlers"

        //============================================================================
        protected override void onViewApply(Object theSender, EventArgs theArgs)
        {
            GALDELIO.Pritalio.UI.FormCompareToFlash theView = OperationView as GALDELIO.Pritalio.UI.FormCompareToFlash;

            IList<int> deleteList;
            IList<int> listOfObjects;

            // A transaction left open by an earlier apply is dropped, so each apply runs in its
            // own transaction.
            if (hasOpenTransaction())
            {
                abortTransaction();
            }
            openTransaction();

            bool hasPassed;
            // True means mismatches were found: deleteList receives the mismatched IDs reported to
            // listeners, and listOfObjects the objects erased from the display.
            hasPassed = myCompareModel.CompareToFlash(mySelectedObjID, theView.Tollerance, theView.Angle,
                                                        out deleteList, out listOfObjects);
            if (hasPassed)
            {
                if (ObjectsModified != null && deleteList != null)
                {
                    ObjectsModified(this, new ObjectModifiedEventArgs(ViewType.VIEW2D, deleteList));
                }

                // Joins the names with commas, so the mismatched objects A, B and C produce "A, B,
                // C".
                string deletedNames = myCompareModel.Document.GetObjectName(deleteList[0]);

                for (int index = 1; index < deleteList.Count; index++)
                {
                    deletedNames = deletedNames + ", " + myCompareModel.Document.GetObjectName(deleteList[index]);
                }

                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_INFORMATION, TranslationController.format("{0} objects are mismatched. Please check the screen.", this, deletedNames));

                UILogicController.DisplayController.EraseObjects(listOfObjects);

                // Both the data transaction and the operation itself are committed.
                commitTransaction();
                Commit();
            }
            else
            {
                // False means every object compared within tolerance, so the transaction is rolled
                // back and the operation aborted.
                UILogicController.MessageController.AddMessage(MSG_TYPE.MSG_WARNING, TranslationController.tr("Everything compared within tollerance.", this));
                abortTransaction();
                Abort();
            }
        }

        #endregion "Event handlers"
    }
}
