/*
 * An operation that, when started, tells each layer view the display controller returns to show
 * only its selected layers, then commits itself straight away.
 */
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common;

using GALDELIO.Core.UI;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Pritalio.UI {
	/// <summary>
	/// Command for making only the selected layers visible
	/// </summary>
  internal sealed class OperationOnlySelectedLayersVisible : OperationController {

    /// <summary>
    /// Passes the OnlySelectedLayersVisible ID to the base class and asks for no transaction
    /// support.
    /// </summary>
    public OperationOnlySelectedLayersVisible()
      :base((int)OperationID.OnlySelectedLayersVisible, GALDELIO.Core.IContracts.TransactionSupport.None)
    {
    }

    /// <summary>
    /// The lifecycle hooks stay empty because all the work happens in startOperation.
    /// </summary>
    protected override void abortOperation() {
    }
    protected override void startOperation() {

      // The foreach casts each returned view to LayerViewController, so a view of any other type
      // would throw InvalidCastException.
      foreach (LayerViewController layer in UILogicController.DisplayController.DisplayViews(ViewType.LayerView)) {
        layer.MakeSelectedVisible();
      }
      // Commits at once, so the operation needs no further input.
      this.Commit();
    }
    protected override void commitOperation() {
    }
    protected override void stopOperation() {
    }
    protected override void resumeOperation() {
    }
    protected override void suspendOperation() {
    }   
  }
 
  
}
