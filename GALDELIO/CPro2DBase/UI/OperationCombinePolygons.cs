/*
 * Combines the polygons and traces selected in the Gerber view into paths, then converts the
 * result to polygons, all inside one transaction. startOperation filters the selection, calls the
 * path model and then the conversion model, and deletes the objects each step reports as consumed.
 * A failure or exception in either step aborts the transaction and the operation. On success it
 * commits, selects the new polygons together with the originals, and raises the modification and
 * creation events. Both models share the current document, which OnDocumentSet updates when a new
 * document is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;
using System.Resources;
using System.IO;
using GALDELIO.CPro2DBase.ATE;
using GALDELIO.CPro2DBase.Machines;
using System.Diagnostics.Contracts;
using GALDELIO.Core.UI;

namespace GALDELIO.CPro2DBase.UI
{
    public sealed partial class OperationCombinePolygons : OperationTransaction,
        IObjectsModifier, IObjectsCreator
    {
        /// <summary>
        /// Both models stay bound to the same document: the constructor sets it, and OnDocumentSet
        /// replaces it on both together.
        /// </summary>
        private GALDELIO.CPro2DBase.OCC.Algo.EditPathModel myCombinePath;
        private GALDELIO.CPro2DBase.OCC.Algo.ConvertGeomObjectModel myConvertToPolygons;

        public OperationCombinePolygons()
            : base((int)OperationID2DBase.PolygonCombine)
        {
            // The as cast gives null when the current document is not an OccDocument, so the model
            // starts without a document.
            myCombinePath = new GALDELIO.CPro2DBase.OCC.Algo.EditPathModel(UILogicController.Document as OccDocument);
            myConvertToPolygons = new GALDELIO.CPro2DBase.OCC.Algo.ConvertGeomObjectModel(UILogicController.Document as OccDocument);
            // Subscribing here means each later document change reaches both models through
            // OnDocumentSet.
            UILogicController.Instance.DocumentSet += OnDocumentSet;
        }


        // signature: object sender, ObjectModifiedEventArgs e;
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs> ObjectsModified;

        // signature: object sender, ObjectCollectionEventArgs e;
        public event EventHandler<GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs> NewObjectsCreated;


        private void OnDocumentSet(object sender, GALDELIO.Core.Utility.EventArgs.DocumentEventArgs args) {
            // Null event args clear the document on both models instead of throwing.
            var doc = args == null ? (OccDocument)null : args.Document as OccDocument;
            myCombinePath.Document = doc;
            myConvertToPolygons.Document = doc;
        }

        /// <summary>
        /// Every exit path ends in Abort or Commit. The transaction is opened before step A and
        /// committed only after step B succeeds, so a failure in either step aborts everything done
        /// since then.
        /// </summary>
        protected override void startOperation() {
            var ctrl = UILogicController.MessageController;
            IList<int> initialSelected = filterSelected(UILogicController.SelectionController.Selected(ViewType.eGerber));
            if (initialSelected == null || initialSelected.Count == 0) {
                ctrl.AddMessage(MSG_TYPE.eWARNING, TranslationController.tr("WRNLogicController_CombinePolygonsNoSelection", this));
                Abort();
                return;
            }

            // (A) Combine Path
            bool succeeded = false;
            IList<int> potentialInnerPolygons = new List<int>();
            IList<int> deleteThese = new List<int>();
            IList<int> allOriginals = new List<int>();
            // This preference value is passed to CombinePath as its angle tolerance.
            double angleTol = UILogicController.PreferencesController.GetDoubleValue(null, 1036);
            openTransaction();
            try {
                succeeded = myCombinePath.CombinePath(initialSelected, angleTol,
                    allOriginals, potentialInnerPolygons, true, deleteThese);
            } catch (System.Exception e) {
                abortTransaction();
                ctrl.AddMessage(MSG_TYPE.eERROR, TranslationController.tr("ERRLogicController_CombinePolygons", this), e);
                Abort();
                return;
            }
            if (!succeeded) {
                abortTransaction();
                ctrl.AddMessage(MSG_TYPE.eWARNING, myCombinePath.ErrorMessage);
                Abort();
                return;
            }

            // (A.2) error messages
            if (myCombinePath.UnprocessedIDs != null) {
                // Objects the combine step could not process are reported, then dropped from the
                // selection so the conversion does not receive them.
                ctrl.AddMessage(MSG_TYPE.eMESSAGE, myCombinePath.ErrorMessage, myCombinePath.UnprocessedIDs);
                foreach (int id in myCombinePath.UnprocessedIDs) {
                    if (initialSelected.Contains(id)) initialSelected.Remove(id);
                }
            }

            // (A.3) delete the objects consumed by the combination
            foreach (int id in deleteThese) {
                // Consumed objects leave the selection before deletion, so step B never gets ids
                // that no longer exist.
                if (initialSelected.Contains(id)) initialSelected.Remove(id);
            }
            // This deletion happens within the open transaction, which the failure paths in step B
            // abort.
            deleteObjects(deleteThese);
            // The list is reused as the conversion's output of consumed ids. Clearing it keeps the
            // ids already deleted here out of the second deleteObjects call.
            deleteThese.Clear();

            // (B) Convert to Polygons
            IList<int> newPolygons = new List<int>();
            // The conversion takes the curve precision (1037), as the polygon conversion of its own
            // does, not the combine tolerance above.
            double floatPrec = UILogicController.PreferencesController.GetDoubleValue(null, 1037);
            try {
                succeeded = myConvertToPolygons.Convert(initialSelected, floatPrec, true,
                    newPolygons, allOriginals, deleteThese);
            } catch (System.Exception e) {
                abortTransaction();
                ctrl.AddMessage(MSG_TYPE.eERROR, TranslationController.tr("ERRLogicController_CombinePolygons", this), e);
                Abort();
                return;
            }
            if (!succeeded) {
                abortTransaction();
                ctrl.AddMessage(MSG_TYPE.eMESSAGE, myConvertToPolygons.ErrorMessage);
                Abort();
                return;
            }

            // (C) delete unused objects and select the rest...
            deleteObjects(deleteThese);
            // The commit happens only after both steps have succeeded and their consumed objects
            // have been deleted.
            commitTransaction();

            // The new polygons come first, then the originals reported by both steps. The count
            // shown in the message is the total of the two lists.
            List<int> toSelect = new List<int>();
            if (newPolygons != null && newPolygons.Count > 0) {
                toSelect.AddRange(newPolygons);
            }
            if (allOriginals != null && allOriginals.Count > 0) {
                toSelect.AddRange(allOriginals);
            }
            ctrl.AddMessage(MSG_TYPE.eINFO,
                TranslationController.format("TXTLogocController_ReprocessedSelection", this, new object[] { toSelect.Count }),
                toSelect);

            // (D) Events...
            if (this.ObjectsModified != null) {
                // The same modified originals are announced once for the Gerber view and once for
                // the production view.
                ObjectsModified(this, new GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs(
                    ViewType.eGerber, allOriginals));
                ObjectsModified(this, new GALDELIO.Core.IContracts.EventArgs.ObjectModifiedEventArgs(
                    ViewType.eProduction, allOriginals));
            }
            UILogicController.SelectionController.SetSelected(toSelect);
            // newPolygons is never null here because it is created above. Only the count check
            // decides whether the creation event fires.
            if (NewObjectsCreated != null && newPolygons.Count > 0) {
                NewObjectsCreated(this, new GALDELIO.Core.IContracts.EventArgs.ObjectCollectionEventArgs(newPolygons));
            }
            Commit();
        }

        /// <summary>
        ///  Filters the traces and polygons out of the given selection.
        /// </summary>
        private IList<int> filterSelected(IList<int> selectedObjs) {
            var doc = UILogicController.Document;
            IList<int> resultSelectedObjs = new List<int>();
            if (selectedObjs != null) {
                foreach (int selectedId in selectedObjs) {
                    // Only polygons and traces are kept; every other type is dropped without a
                    // message. For example, if 5 is a polygon, 7 a trace and 9 of another type,
                    // the input [5, 7, 9] returns [5, 7]. A null input returns an empty list,
                    // which startOperation treats as no selection.
                    if ((ObjectType.ePolygon == doc.GetObjectType(selectedId)) ||
                        (ObjectType.eTrace == doc.GetObjectType(selectedId))) {
                        resultSelectedObjs.Add(selectedId);
                    }
                }
            }
            return resultSelectedObjs;
        }


        public override bool IsValid(int theOtherOperationID) {
            const int lOperationIdEqual = 20;
            // Returns true only when the other operation's id equals this fixed value; every other
            // id gives false.
            return (theOtherOperationID == lOperationIdEqual);                      
        }
    }
}
