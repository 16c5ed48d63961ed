using System.Runtime.CompilerServices;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio;

namespace GALDELIO.Pritalio.UI
{
	/// <summary>
	/// Inverts the polygon selection in all selected layers.
	/// </summary>
	internal sealed class OperationSelectedLayersInvertSelection : OperationController
	{
		#region Constructor
		/// <summary>
		/// Default constructor
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public OperationSelectedLayersInvertSelection()
			: base((int)IconIndex.PritalioLayerSelectionInvert, TransactionSupport.None)
		{}
		#endregion // Constructor

		#region Override methods
		/// <summary>
		/// Starts this operation controller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void startOperation()
		{
			// invert selection in displayed layer views.
			foreach(IDisplayView displayView in UILogicController.DisplayController.DisplayViews(ViewType.LayerView))
			{
				// The cast assumes every view returned for ViewType.LayerView is a
				// LayerViewController; any other type throws InvalidCastException.
				LayerViewController lView = (LayerViewController) displayView;
				// Each layer view inverts the selection only in its own selected layers.
				lView.SelectedLayersInvertSelection();
			}

			// finish operation
			Commit();
		}

		/// <summary>
		/// Aborts this operation controller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void abortOperation()
		{
		}

		/// <summary>
		/// Commit this operation controller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void commitOperation()
		{
		}

		/// <summary>
		/// Stop this operation controller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void stopOperation()
		{
		}

		/// <summary>
		/// Resume this operation controller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void resumeOperation()
		{
		}

		/// <summary>
		/// Suspend this operation controller.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void suspendOperation()
		{
		}
		#endregion // Override methods
	}
}
