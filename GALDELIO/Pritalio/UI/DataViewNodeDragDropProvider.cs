/*
 * Lets a data-view tree drag a toolpath node and drop it on a phase node or another toolpath node,
 * turning each drop into operations started on the shared operation stack. The drag check stores
 * the dragged id, which the later drop check and drop action both read, so GetIsAllowToDrag must
 * succeed first. Type and phase lookups go through two models that the Document setter points at
 * the same document; until one is set, no object counts as a toolpath, so every drag is refused.
 */
namespace GALDELIO.Pritalio.UI
{
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.UI;
    using GALDELIO.CPro2DBase.OCC.Algo;
    using GALDELIO.CPro2DBase.UI;

    internal class DataViewNodeDragDropProvider : GALDELIO.Core.UI.Common.DataViewController.DefaultNodeDragDropProvider
    {
        private PhaseModel myPhaseModel;
        private ToolpathModel myToolpathModel;
        /// <summary>
        /// Id of the node last accepted for dragging; a drop does not clear it, only the next
        /// accepted drag replaces it.
        /// </summary>
        private int myDraggedId;

        public DataViewNodeDragDropProvider()
        {
            this.myPhaseModel = new PhaseModel(null);
            this.myToolpathModel = new ToolpathModelExt(null);
        }

        public override IDocument Document
        {
            set
            {
                base.Document = value;
                // The "as" cast gives null for a document that is not an OccDocument, which makes
                // isToolpathObject return false for every id.
                this.myPhaseModel.Document = value as OccDocument;
                this.myToolpathModel.Document = value as OccDocument;
            }
        }

        public override bool GetIsAllowToDrag(int theObjectID, int theParentObjectID)
        {
            if (this.isToolpathObject(theObjectID))
            {
                this.myDraggedId = theObjectID;
                return true;
            }

            return false;
        }

        public override bool GetIsAllowToDrop(int theTargetObjectID, int theParentObjectID)
        {
            bool rValue;

            // A node can never be dropped onto itself.
            rValue = theTargetObjectID != this.myDraggedId &&
                     this.isToolpathObject(this.myDraggedId);
            if (rValue && this.myPhaseModel != null)
            {
                if (this.isDataPhaseObject(theTargetObjectID))
                {
                    // A drop on a phase is refused when the toolpath already belongs to that
                    // phase.
                    rValue = this.myPhaseModel.GetPhaseOfToolpath(this.myDraggedId) != theTargetObjectID;
                }
                else
                {
                    // Any other target must be a toolpath whose parent node is a phase.
                    rValue = this.isToolpathObject(theTargetObjectID) &&
                             this.isDataPhaseObject(theParentObjectID);
                }
            }

            return rValue;
        }

        public override void DoDropAction(int theTargetObjectID, int theParentObjectID)
        {
            int draggedPhase;
            int targetPhase;
            if (!this.isToolpathObject(this.myDraggedId))
            {
                return;
            }

            if (this.isDataPhaseObject(theTargetObjectID))
            {
                var param = new OperationAssignToPhase.Parameters(theTargetObjectID, new[] { this.myDraggedId });
                UILogicController.OperationStack.StartOperation((int)OperationID.AssignToPhase, param);

                // After the assignment, the phase's toolpath list is read so its count can be used
                // as the step count: with four toolpaths in the list, the toolpath is moved up
                // four steps.
                var phaseToolpaths = this.myPhaseModel.GetToolpaths(theTargetObjectID, true);
                if (phaseToolpaths == null)
                {
                    return;
                }

                UILogicController.OperationStack.StartOperation(
                    (int)OperationID.MoveToolpathUp,
                    new OperationChangeToolpathProcessingOrder.Parameters(this.myDraggedId, phaseToolpaths.Count));
                return;
            }

            if (!this.isToolpathObject(theTargetObjectID))
            {
                return;
            }

            draggedPhase = this.myPhaseModel.GetPhaseOfToolpath(this.myDraggedId);
            targetPhase = this.myPhaseModel.GetPhaseOfToolpath(theTargetObjectID);
            // Reassign only when the phases differ and the target has a phase, -1 meaning it has
            // none.
            if (draggedPhase != targetPhase && targetPhase != -1)
            {
                var param = new OperationAssignToPhase.Parameters(targetPhase, new[] { this.myDraggedId });
                UILogicController.OperationStack.StartOperation((int)OperationID.AssignToPhase, param);
            }

            var toolpaths = this.myPhaseModel.GetToolpaths(targetPhase, true);
            if (toolpaths == null)
            {
                return;
            }

            int index = toolpaths.IndexOf(this.myDraggedId);
            int targetIndex = toolpaths.IndexOf(theTargetObjectID);
            // A toolpath coming from another phase targets the slot one past the target: dragged
            // at 5 and target at 2 gives targetIndex 3.
            if (draggedPhase != targetPhase)
            {
                targetIndex++;
            }

            if (index == targetIndex)
            {
                return;
            }

            // A positive difference moves up, a negative one moves down: dragged at 5 and target
            // at 2 moves up 3, dragged at 1 and target at 4 moves down 3.
            int steps = index - targetIndex;
            if (steps > 0)
            {
                UILogicController.OperationStack.StartOperation(
                    (int)OperationID.MoveToolpathUp,
                    new OperationChangeToolpathProcessingOrder.Parameters(this.myDraggedId, steps));
            }
            else
            {
                UILogicController.OperationStack.StartOperation(
                    (int)OperationID.MoveToolpathDown,
                    new OperationChangeToolpathProcessingOrder.Parameters(this.myDraggedId, -steps));
            }
        }

        /// <summary>
        /// Only objects of type ToolpathBase count, and only while the model has a document.
        /// </summary>
        private bool isToolpathObject(int theObjectID)
        {
            return ((this.myToolpathModel.Document != null) && (this.myToolpathModel.Document.GetObjectType(theObjectID) == ObjectType.ToolpathBase));
        }

        private bool isDataPhaseObject(int theObjectID)
        {
            return this.myPhaseModel.GetIsDataPhase(theObjectID);
        }
    }
}
