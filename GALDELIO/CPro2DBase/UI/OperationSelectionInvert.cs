/*
 * Inverts the selection in each selection view that the selection controller returns for one view
 * type, as a single step. Starting the operation flips every such view, asks the controller to
 * update that view type's selection, then commits. The stop, abort, commit, suspend and resume
 * hooks are empty, since all work happens on start.
 */
using System.Runtime.CompilerServices;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.CPro2DBase.UI
{
    internal sealed class OperationSelectionInvert : OperationController
    {
        /// <summary>
        /// Chooses which views are inverted and whose selection is updated.
        /// </summary>
        private readonly ViewType myViewType;

        public OperationSelectionInvert(ViewType theViewType)
            : base((int)OperationID2DBase.InvertSelection2D)
        {
            myViewType = theViewType;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            foreach(ISelectionView view in UILogicController.SelectionController.SelectionViews(myViewType))
            {
                view.InvertSelection();
            }
                
            // Updates once, after every view has been inverted.
            UILogicController.SelectionController.UpdateSelection(myViewType);    
            // Commits within startOperation, so no later input is awaited.
            Commit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void stopOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void abortOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void commitOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void suspendOperation()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void resumeOperation()
        {
        }
    }
}
