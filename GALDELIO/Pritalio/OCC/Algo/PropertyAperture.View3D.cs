/*
 * Holds the 3D-view property-grid state for apertures. The constructor fills a lookup from numeric
 * aperture type codes to display names and creates an aperture list model with no document.
 * Properties A to D read and write dimension slots 0 to 3, and GetSortedCategories gives the
 * property grid its category order. Detach releases the model's document after the base class has
 * detached.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.Utility.UnitConverter;

namespace GALDELIO.Pritalio.OCC.Algo {
  [TypeConverter(typeof(PropertySorter))]
  [DefaultProperty("ApertureList")]
  public partial class PropertyAperture : PropertyIObjectMeasure, ISortable {

    #region Kostruktor
    public PropertyAperture()
      : base(GALDELIO.Core.IContracts.ViewType.VT_3DVIEW) {
      try {
        // Keys run from 0 to 12 with no entry for 10, so a lookup of code 10 would find nothing
        // here.
        myTypes = new Dictionary<int, string>();
        myTypes[0] = "Undefined";
        myTypes[1] = "Circle";
        myTypes[2] = "Square";
        myTypes[3] = "Rectangle";
        myTypes[4] = "Oval";
        myTypes[5] = "Regular polygon";
        myTypes[6] = "Octagon";
        myTypes[7] = "Rounded rectangle";
        myTypes[8] = "Bevelled rectangle";
        myTypes[9] = "Custom";
        myTypes[11] = "Linewidth";
        myTypes[12] = "Complex";


        // The model starts with no document and an empty name. Detach sets its Document back to
        // null later.
        myModel = new GALDELIO.Core.OCC.Common.ApertureListModel(null, string.Empty);
      }// try
      catch(Exception) {
        Dispose();
        throw;
      }// catch
    }// ctor
    #endregion

    public override void Detach() {
      base.Detach();
      // The base class detaches first. Only after that is the model's reference to the document
      // dropped.
      myModel.Document = null;
    }// Detach

    public virtual IDictionary<string, bool> GetSortedCategories() {
      IDictionary<string, bool> Result = null;

      // The capacity of 4 matches the four categories added. The order of insertion is the display
      // order, and the general category is the only one flagged false.
      Result = new Dictionary<string, bool>(4);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_APERTURE_PROPERTIES", "PropertyAperture"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_DIMENSIONS", "PropertyAperture"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_MEASUREMENT", "PropertyIObjectMeasure"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

      return Result;
    }// GetSortedCateories

    [Browsable(false)]
    public int SelectedCountGetter {
      get { return mySelectedCount; }
      set { mySelectedCount = value; }
    }// SelectedCountGetter

    [LocalizedDescription("CAT_DIMENSIONS_A_DESCR", "PropertyAperture")]
    [PropertyOrder(20)]
    [MeasureType(MeasureType.MT_LENGTH)]
    [LocalizedCategory("CAT_DIMENSIONS", "PropertyAperture")]
    [TypeConverter(typeof(GALDELIO.Core.Utility.Properties.DoubleTypeConverter))]
    public double A {
      // A to D each map to a fixed slot: A is 0, B is 1, C is 2 and D is 3. The PropertyOrder
      // values 20 to 23 keep them in that order in the grid.
      get { return getDimension(0); }
      set { setDimension(0, value); }
    }// A

    [TypeConverter(typeof(GALDELIO.Core.Utility.Properties.DoubleTypeConverter))]
    [LocalizedDescription("CAT_DIMENSIONS_B_DESCR", "PropertyAperture")]
    [PropertyOrder(21)]
    [LocalizedCategory("CAT_DIMENSIONS", "PropertyAperture")]
    [MeasureType(MeasureType.MT_LENGTH)]
    public double B {
      get { return getDimension(1); }
      set { setDimension(1, value); }
    }// B

    [LocalizedCategory("CAT_DIMENSIONS", "PropertyAperture")]
    [TypeConverter(typeof(GALDELIO.Core.Utility.Properties.DoubleTypeConverter))]
    [LocalizedDescription("CAT_DIMENSIONS_C_DESCR", "PropertyAperture")]
    [MeasureType(MeasureType.MT_LENGTH)]
    [PropertyOrder(22)]
    public double C {
      get { return getDimension(2); }
      set { setDimension(2, value); }
    }// C

    [LocalizedCategory("CAT_DIMENSIONS", "PropertyAperture")]
    [LocalizedDescription("CAT_DIMENSIONS_D_DESCR", "PropertyAperture")]
    [MeasureType(MeasureType.MT_LENGTH)]
    [PropertyOrder(23)]
    [TypeConverter(typeof(GALDELIO.Core.Utility.Properties.DoubleTypeConverter))]
    public double D {
      get { return getDimension(3); }
      set { setDimension(3, value); }
    }// D
  }// class PropertyAperture

}// namespace GALDELIO.Pritalio.OCC.Algo
