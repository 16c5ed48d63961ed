/*
 * Lets the user view and change the anchor point. When the operation starts, it loads the current
 * point from the provider into the form and shows the form over the main frame. On apply, it reads
 * the form's coordinates and passes them to the provider operation found on the operation stack.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI;

namespace GALDELIO.Pritalio.UI
{
	internal class OperationAnchorPoint: OperationTransaction
	{
		public OperationAnchorPoint()
            : base(CommandIDs.AnchorPoint)
		{
			base.OperationView = new FormAnchorPoint();
		}
        		
		protected override void startOperation()
		{
			GALDELIO.Core.Utility.Point2D anchorPoint = OperationAnchorPointProvider.GetAnchorPoint();
			FormAnchorPoint form = base.OperationView as FormAnchorPoint;

			form.AnchorPoint = anchorPoint;
			base.OperationView.ShowView(UILogicController.MainFrame);
		}

		protected override void onViewApply(object theSender, EventArgs theArgs)
		{    
			FormAnchorPoint form = base.OperationView as FormAnchorPoint;
			double x = form.AnchorPoint.X;
			double y = form.AnchorPoint.Y;
			OperationAnchorPointProvider anchorPointModel = UILogicController.OperationStack.GetOperation(CommandIDs.AnchorPointProvider) as OperationAnchorPointProvider;
			anchorPointModel.SetAnchorPoint(x, y);
		}
	}
}
