/*
 * Property-grid wrapper for an aperture: the constructor fills a table from integer shape codes to
 * type names and creates an ApertureListModel with no document, and Detach clears that document
 * again after the base detach. The four dimensions A to D map to dimension slots 0 to 3 through
 * getDimension and setDimension. B, C and D each name a hidden Props*TypeConverter property whose
 * getter asks getMeasureType for the same slot, so their measure type can change at run time while
 * A keeps MT_DIMENSION. GetSortedCategories returns four translated categories, each paired with a
 * flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo {
  /// <summary>The properties of an aperture</summary>
  [DefaultProperty ("ApertureList")]
  [TypeConverter (typeof (IndexedRuntimePropertyConverter))]
  public partial class PropertyAperture : PropertyIObjectMeasure, ISortable {

  #region constructors

    /// <summary>
    /// Default constructor
    /// </summary>
    public PropertyAperture () :
      base (ViewType.VIEW_PROP_GRID) {
      // Code 10 gets no entry, so the table jumps from 9, Custom, to 11, Linewidth; only the codes
      // 0 to 9, 11 and 12 have a name here. The indexer assigns rather than adds, so a repeated
      // code would replace the earlier name instead of throwing.
      try {
        myTypes = new Dictionary<int, string> ();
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

        // The model starts with a null document and an empty string, the same document state that
        // Detach returns it to.
        myModel = new ApertureListModel (null, string.Empty);
      } catch {
        // If any step fails, the partly built object is disposed and the original exception is
        // rethrown, so no half-initialised instance reaches the caller.
        Dispose (true);
        throw;
      }
    }
  #endregion

  #region Detach

    /// <summary>
    /// Called by the property device; Detach property; set model's document to null!
    /// </summary>
    public override void Detach () {
      // The base detach runs first, while the model still holds its document; the cast reaches
      // Document through BaseModel.
      base.Detach ();
      ((BaseModel) myModel).Document = null;
    }
  #endregion

  #region ISortable interface

    /// <summary>
    /// Returns a dictionary holding the categories in sorting order.
    /// </summary>
    public virtual IDictionary<string, bool> GetSortedCategories () {

      IDictionary<string, bool> aCategories = null;

      // The capacity of 4 matches the four entries added, and Add throws if two translated labels
      // come out equal. Measurement and general are translated under the PropertyIObjectMeasure
      // and PropertyIObject contexts rather than this class's, and only general carries false.
      aCategories = new Dictionary<string, bool> (4);
      aCategories.Add (TranslationController.tr ("CAT_APERTURE_PROPERTIES", "PropertyAperture"), true);
      aCategories.Add (TranslationController.tr ("CAT_DIMENSIONS", "PropertyAperture"), true);
      aCategories.Add (TranslationController.tr ("CAT_MEASUREMENT", "PropertyIObjectMeasure"), true);
      aCategories.Add (TranslationController.tr ("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
      return aCategories;
    }
  #endregion

  #region Properties
  #region Entry display properties

    /// <summary>Returns the number of selected elements ( Plot elements not PrimitiveElements )</summary>
    [Browsable (false)]
    public int SelectedCountGetter {
      set { mySelectedCount = value; }
      get { return mySelectedCount; }
    }


    /// <summary>The A Value of the aperture</summary>
    [LocalizedCategory ("CAT_DIMENSIONS", "PropertyAperture")]			
    [MeasureType (MeasureType.MT_DIMENSION)]
    [PropertyOrder (20)]
    [LocalizedDescription ("CAT_DIMENSIONS_A_DESCR", "PropertyAperture")]
    [TypeConverter (typeof (DoubleTypeConverter))]
    public double A {
      // A reads and writes slot 0. Unlike B to D it has no RuntimeChanger, so its measure type
      // stays the declared MT_DIMENSION.
      get { return getDimension (0); }
      set { setDimension (0, value); }
    }


    /// <summary>Returns the mesaurement unit type</summary>
    [Browsable (false)]
    public Enum PropsBTypeConverter {
      // Slot 1 matches B, which names this property in its RuntimeChanger; the D and C converters
      // below use slots 3 and 2.
      get { return getMeasureType (1); }
    }


    /// <summary>Returns the mesaurement unit type</summary>
    [Browsable (false)]
    public Enum PropsDTypeConverter {
      get { return getMeasureType (3); }
    }


    /// <summary>Returns the mesaurement unit type</summary>
    [Browsable (false)]
    public Enum PropsCTypeConverter {
      get { return getMeasureType (2); }
    }


    /// <summary>The B Value of the aperture</summary>
    [LocalizedCategory ("CAT_DIMENSIONS", "PropertyAperture")]			
    [MeasureType (MeasureType.MT_DIMENSION)]
    [PropertyOrder (21)]
    [RuntimeChanger (typeof (MeasureTypeAttribute), "PropsBTypeConverter")]
    [LocalizedDescription ("CAT_DIMENSIONS_B_DESCR", "PropertyAperture")]
    [TypeConverter (typeof (DoubleTypeConverter))]
    public double B {
      get { return getDimension (1); }
      set { setDimension (1, value); }
    }


    /// <summary>The C Value of the aperture</summary>
    [LocalizedCategory ("CAT_DIMENSIONS", "PropertyAperture")]			
    [MeasureType (MeasureType.MT_DIMENSION)]
    [PropertyOrder (22)]
    [RuntimeChanger (typeof (MeasureTypeAttribute), "PropsCTypeConverter")]
    [LocalizedDescription ("CAT_DIMENSIONS_C_DESCR", "PropertyAperture")]
    [TypeConverter (typeof (DoubleTypeConverter))]
    public double C {
      get { return getDimension (2); }
      set { setDimension (2, value); }
    }


    /// <summary>The D Value of the aperture</summary>
    [LocalizedCategory ("CAT_DIMENSIONS", "PropertyAperture")]			
    [MeasureType (MeasureType.MT_DIMENSION)]
    [PropertyOrder (23)]
    [RuntimeChanger (typeof (MeasureTypeAttribute), "PropsDTypeConverter")]
    [LocalizedDescription ("CAT_DIMENSIONS_D_DESCR", "PropertyAperture")]
    [TypeConverter (typeof (DoubleTypeConverter))]
    public double D {
      get { return getDimension (3); }
      set { setDimension (3, value); }
    }
  #endregion
  #endregion
  }
}
