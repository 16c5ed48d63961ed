using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo {
  /// <summary>The property of the contour routing algorithm.</summary>
  internal partial class PropertyContourRouting : PropertyIObject {

    /// <summary>Public constructor.</summary>
    public PropertyContourRouting () :
      base(ViewType.VIEW_3D_MACHINE) {
      try {
        // The model starts without a document; Detach resets the link to null.
        myModel = new ContourRoutingAlgo(null);
      } catch {
        Dispose(true);
        throw;
      }
    }
    #region Detach

    /// <summary>
    /// Called by the property device; Detach property; set model's document to null!
    /// </summary>
    public override void Detach() {
      // Clearing the document after the base detach keeps the model from holding on to the old
      // document.
      base.Detach();
      myModel.Document = null;
    }
    #endregion
  }
}
