using System;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.UI
{
    internal class OperationAnchorPoint : OperationTransaction, OperationStackLocationProvider
    {
        public OperationAnchorPoint()
            : base((int)OperationID2DBase.AnchorPoint)
        {
            OperationView = new FormAnchorPoint();
        }

        /// <summary>
        /// Is called by the operation controller after the operation was created, the view was set and 
        /// all preconditions for the operation have been validated successfully.
        /// </summary>
        protected override void startOperation()
        {
            // The dialog opens showing the stored anchor point, so the value must be read before
            // the view is shown.
            Point2D configuredValue = OperationAnchorPointProvider.GetAnchorPoint();

            FormAnchorPoint dlg = OperationView as FormAnchorPoint;
            dlg.AnchorPoint = configuredValue;

            // Show the view only after AnchorPoint is assigned, or the dialog opens without the
            // current value.
            OperationView.ShowView(UILogicController.MainFrame);
        }

        /// <summary>
        /// this event was called when the user clicks on apply or ok-button in the view
        /// </summary>
        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            // The view must be a FormAnchorPoint. The as-cast otherwise gives null and the
            // property access throws.
            FormAnchorPoint dlg = OperationView as FormAnchorPoint;

            double x = dlg.AnchorPoint.X;
            double y = dlg.AnchorPoint.Y;

            // The operation stack entry must be an OperationAnchorPointProvider for SetAnchorPoint
            // to be reached.
            OperationAnchorPointProvider oap = UILogicController.OperationStack.GetOperation((int)OperationID2DBase.AnchorPointProvider) as OperationAnchorPointProvider;
            oap.SetAnchorPoint(x, y);
        }
    }
}
