/*
 * Holds the property-grid state for contour routing in both 2D and 3D views; it creates a
 * ContourRoutingAlgo model without a document and clears the model's document after the base class
 * detaches.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo {
  partial class PropertyContourRouting : GALDELIO.Core.OCC.Common.PropertyIObject {

    public PropertyContourRouting()
      : base(GALDELIO.Core.IContracts.ViewType.VT_2DVIEW | GALDELIO.Core.IContracts.ViewType.VT_3DVIEW) {

      try {
        myModel = new ContourRoutingAlgo(null);
      }// try
      catch(Exception) {
        Dispose();
        throw;
      }// catch
    }// ctor

    public override void Detach() {
      base.Detach();
      myModel.Document = null;
    }// Detach
  }// class PropertyContourRouting

}// GALDELIO.Pritalio.OCC.Algo
