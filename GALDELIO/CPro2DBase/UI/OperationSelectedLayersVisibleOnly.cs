using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.CPro2DBase.UI
{
	/// <summary>
	/// Operationsklasse. Lässt alle angezeigten 2D Views unsichtbar schalten, 
	/// außer die vom Benutzer ausgewählten.
	/// </summary>
	sealed internal class OperationSelectedLayersVisibleOnly : OperationController
	{
		public OperationSelectedLayersVisibleOnly()
			: base((int)OperationID2DBase.OnlySelectedLayersVisible)
		{
		}

		#region IOperation methods
		/// <summary>
		/// Each view is cast to LayerViewController without a check, so any other view type listed
		/// as View2dBase throws here.
		/// </summary>
		protected override void startOperation()
		{			
			// In allen aktiven 2dBase-Views nur die ausgewählten Layer sichtbar schalten
			foreach (IDisplayView theView in UILogicController.DisplayController.DisplayViews(ViewType.View2dBase))
			{
				((LayerViewController) theView).MakeSelectedVisible();
			}

			// Operation beenden
			this.Commit();
		}


		/// <summary>
		/// The operation commits itself straight after start, so these hooks have nothing left to
		/// do.
		/// </summary>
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
