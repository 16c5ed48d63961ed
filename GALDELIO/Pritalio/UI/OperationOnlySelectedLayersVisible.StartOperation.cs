/*
 * Makes the selected layers visible in every view of type ViewType.DateStructureTree, then commits
 * straight away, so the whole operation completes inside startOperation without a transaction; the
 * other lifecycle hooks do nothing.
 */
using GALDELIO.Core.UI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Pritalio.UI
{
    internal sealed class OperationOnlySelectedLayersVisible : OperationController
    {

		public OperationOnlySelectedLayersVisible()
			:base(Operations.OnlySelectedLayersVisible, TransactionSupport.NoTransaction)
		{
		}
		#region Protected members
		

		protected override void startOperation()
		{
            // The direct cast expects every view of this type to be a LayerViewController.
            foreach( IDisplayView cView in UILogicController.DisplayController.DisplayViews(ViewType.DateStructureTree))
            {
                ((LayerViewController)(cView)).MakeSelectedVisible();
            }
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
