/*
 * Selects everything in the PCB, toolpath and OCC views in one step and then commits.
 * startOperation asks the selection controller for its views and calls SelectAll only on views
 * whose type is in that list. It then passes the same list to UpdateSelection. Declaring
 * TransactionSupport.None and leaving the remaining overrides empty means nothing is kept between
 * calls.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Pritalio.OCC.Algo;

namespace GALDELIO.Pritalio.UI
{
    sealed class OperationSelectAll : OperationController
    {
        public OperationSelectAll()
            : base((int)OperationType.SelectAll, TransactionSupport.None)
        {
        }

        private void OnDocumentSet(object sender, DocumentEventArgs args)
        {
        }
        #region Protected override methods

        protected override void startOperation()
        {
            SelectionController sc = UILogicController.SelectionController;
            // This list drives both which views get SelectAll and which view types UpdateSelection
            // is told about, so a type added here is handled in both places.
            List<ViewType> vs = new List<ViewType>(new ViewType[]
                                                 {ViewType.Pcb, ViewType.Toolpath, ViewType.OccView});
            foreach (ISelectionView v in UILogicController.SelectionController.SelectionViews())
            {
                if(vs.Contains(v.Type()))
                {
                    v.SelectAll();
                }
            }
            sc.UpdateSelection(vs);
            // The operation ends inside startOperation itself, so commitOperation and the other
            // overrides below have no state to act on.
            Commit();
        }

        protected override void abortOperation()
        {
        }

        protected override void commitOperation()
        {
        }

        protected override void stopOperation()
        {
        }

        protected override void resumeOperation()
        {
        }

        protected override void suspendOperation()
        {
        }

        #endregion
    }
}
