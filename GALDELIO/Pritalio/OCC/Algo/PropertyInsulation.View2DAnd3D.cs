/*
 * Holds the property-grid state for insulation in both 2D and 3D views. The constructor creates an
 * InsulationAlgo model with no document, and Detach clears that document after the base class
 * detaches. GetSortedCategories lists seven categories in display order. Only the general category
 * is flagged false.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using System.Collections.Generic;

namespace GALDELIO.Pritalio.OCC.Algo {
  [DefaultProperty("SrcObjects")]
  partial class PropertyInsulation : PropertyIObjectMeasure, ISortable {

    public PropertyInsulation()
      : base(GALDELIO.Core.IContracts.ViewType.VT_2DVIEW | GALDELIO.Core.IContracts.ViewType.VT_3DVIEW) {

      try {
        // The model starts without a document and receives one elsewhere. Detach sets it back to
        // null.
        myModel = new InsulationAlgo(null);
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

    public virtual IDictionary<string, bool> GetSortedCategories() {
      IDictionary<string, bool> Result = null;

      // The capacity of 7 matches the seven categories added. The order of insertion is the grid
      // order, running from source and destination through the two insulation groups to
      // computation settings, measurement and general.
      Result = new Dictionary<string, bool>(7);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_SOURCE", "PropertyInsulation"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_DESTINATION", "PropertyInsulation"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_PRIMARY_INSULATION", "PropertyInsulation"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_SECONDARY_INSULATION", "PropertyInsulation"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_COMPUTATION_SETTINGS", "PropertyInsulation"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_MEASUREMENT", "PropertyIObjectMeasure"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

      return Result;
    }// GetSortedCateories

    [Browsable(false)]
    public int SelectedCountGetter {
      // This only stores and returns the count; nothing in this class changes it.
      get { return mySelectedCount; }
      set { mySelectedCount = value; }
    }// SelectedCountGetter
  }// class PropertyInsulation

}// GALDELIO.Pritalio.OCC.Algo
