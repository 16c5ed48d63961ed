/*
 * Selects everything in the scene, board and outline views at once. startOperation calls SelectAll
 * on each selection view whose type is in that list. It then passes the same list to
 * UpdateSelection and commits straight away, so the operation needs no user input. That is why the
 * other lifecycle overrides are empty.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using System;
using System.Collections.Generic;

namespace GALDELIO.CPro2DBase.UI

{
    internal sealed class OperationSelectAll : OperationController
    {
        public OperationSelectAll()
            : base((int)OperationID2DBase.SelectAll)
        {
        }

        #region ----------  operation control methods  ----------
        protected override void startOperation()

        {
            SelectionController sel = UILogicController.SelectionController;
            IList<ViewType> selTypes = new List<ViewType>(new ViewType[] {ViewType.SCENE_VIEW, ViewType.BOARD_VIEW, ViewType.OUTLINE_VIEW});

            foreach (ISelectionView sv in UILogicController.SelectionController.SelectionViews())
                if (selTypes.Contains(sv.Type()))
                    sv.SelectAll();
            sel.UpdateSelection(selTypes);
            Commit();
        }

        protected override void abortOperation() { }

        protected override void commitOperation() { }

        protected override void stopOperation() { }

        protected override void resumeOperation() { }

        protected override void suspendOperation() { }
        #endregion
    }
}
