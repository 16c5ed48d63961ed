/*
 * Inverts the selection in every selection view registered for the view type given at
 * construction, then refreshes that view type through the selection controller and commits at
 * once. The whole operation therefore finishes inside startOperation, and the other lifecycle
 * overrides have nothing left to do.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// 反向选择
    /// </summary>
    internal sealed class OperationInvertSelection : OperationController
    {
        ViewType myViewType;

        public OperationInvertSelection(ViewType theViewType)
            : base((int)OperationID.InvertSelection2D, GALDELIO.Core.IContracts.TransactionSupport.None)
        {
            myViewType = theViewType;
        }

        protected override void startOperation()
        {
            DisplayController displayController = UILogicController.DisplayController;

            var selectionController = UILogicController.SelectionController;
            var views = selectionController.SelectionViews(myViewType);
            foreach (ISelectionView view in views)
            {
                view.InvertSelection();
            }
            // Runs once after every view has inverted, so the refresh sees the final state of all
            // views rather than each one separately.
            selectionController.UpdateSelection(myViewType);

            Commit();
        }

        protected override void stopOperation()
        {
        }

        protected override void abortOperation()
        {
        }

        protected override void commitOperation()
        {
        }

        protected override void suspendOperation()
        {
        }

        protected override void resumeOperation()
        {
        }
    }
}
