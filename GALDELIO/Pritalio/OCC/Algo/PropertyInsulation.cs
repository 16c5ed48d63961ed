using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo {
  /// <summary>The property of the insulation algorithm.</summary>
  [DefaultProperty ("SrcObjects")]
  partial class PropertyInsulation : PropertyIObjectMeasure, ISortable {

    /// <summary>Public constructor.</summary>
    public PropertyInsulation () :
      base(ViewType.VIEW_3D_MACHINE) {
      // A failed model creation disposes the partly built property and rethrows.
      try {
        // The model is created without a document; one is attached later and removed again by
        // Detach.
        myModel = new InsulationAlgo(null);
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
      // The document link is cleared after the base detach, so the algorithm model does not keep
      // the old document.
      base.Detach();
      myModel.Document = null;
    }
    #endregion

    #region ISortable interface

    /// <summary>
    /// Returns a dictionary holding the categories in sorting order.
    /// </summary>
    public virtual IDictionary<string, bool> GetSortedCategories() {

      IDictionary<string, bool> aCategories = null;
      
      // Categories appear in this order; all but the general category start expanded.
      aCategories = new Dictionary<string, bool>(7);
      aCategories.Add(TranslationController.tr("CAT_SOURCE", "PropertyInsulation"), true);
      aCategories.Add(TranslationController.tr("CAT_DESTINATION", "PropertyInsulation"), true);
      aCategories.Add(TranslationController.tr("CAT_PRIMARY_INSULATION", "PropertyInsulation"), true);
      aCategories.Add(TranslationController.tr("CAT_SECONDARY_INSULATION", "PropertyInsulation"), true);
      aCategories.Add(TranslationController.tr("CAT_COMPUTATION_SETTINGS", "PropertyInsulation"), true);
      aCategories.Add(TranslationController.tr("CAT_MEASUREMENT", "PropertyIObjectMeasure"), true);
      aCategories.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
     
      return aCategories;
    }
    #endregion
    #region Properties

    /// <summary>Returns the number of selected elements ( Plot elements not PrimitiveElements )</summary>
    [System.ComponentModel.Browsable(false)]
    public int SelectedCountGetter {
      set { mySelectedCount = value; }
      get { return mySelectedCount; }
    }
    #endregion
  }
}
