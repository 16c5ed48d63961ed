/*
 * Exposes a geometry object's properties in the 3D view. The category layout depends on whether
 * the object's type matches the translated polygon label. The bounding-box properties call
 * computeBox on every read, which refreshes the cached width and height. Detach resets that cache
 * and the point map before the base class detaches. updateGeomObject raises modification notices
 * for the property view and then for the property and 2D views together.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.Utility.UnitConverter;

namespace GALDELIO.Pritalio.OCC.Algo {
  [DefaultProperty("Type")]
  [TypeConverter(typeof(GALDELIO.Core.Utility.Properties.IndexedRuntimePropertyConverter))]
  public partial class PropertyGeom : GALDELIO.Core.OCC.Common.PropertyIObject, GALDELIO.Core.IContracts.ISortable {
    private int mySelectedCount;
    /// <summary>
    /// One handler instance is built in the constructor and kept here, so the same delegate is
    /// reused wherever point changes are hooked.
    /// </summary>
    private EventHandler myPointModifiedHandler;
    /// <summary>
    /// The cached bounding-box size. It is filled by computeBox and reset to zero by Detach.
    /// </summary>
    private double myBndWidth;
    private double myBndHeight;
    private IDictionary<Point2D, int> myPoints;

    public PropertyGeom()
      : base(GALDELIO.Core.IContracts.ViewType.VT_3DVIEW) {
      try {
        myPointModifiedHandler = new EventHandler(onPointModified);

        myBndWidth = 0;
        myBndHeight = 0;

        myPoints = new Dictionary<Point2D, int>();
      }// try
      catch(Exception) {
        Dispose();
        throw;
      }// catch
    }// ctor

    public virtual IDictionary<string, bool> GetSortedCategories() {
      IDictionary<string, bool> Result = null;

      // String.Compare here is culture-sensitive and case-sensitive against the translated label,
      // so any difference in case or translation makes IsPolygon false.
      bool IsPolygon = (String.Compare(Type, GALDELIO.Core.Utility.TranslationController.tr("LBL_POLYGON_TYPE", this)) == 0) ? (true) : (false);
      Result = new Dictionary<string, bool>(8);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_OBJECT_DATA", "PropertyGeom"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_DIMENSIONS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), true);
      // The elements and bounding-box categories take their flag from IsPolygon. The others are
      // fixed, for example a non-polygon type gives false for both.
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_ELEMENTS", "PropertyGeom"), IsPolygon);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), IsPolygon);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_LOCATION", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), true);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_TRANSFORMATION", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), false);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_POINTS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), false);
      Result.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

      return Result;
    }// GetSortedCateories

    [Browsable(false)]
    public int SelectedCountGetter {
      get { return mySelectedCount; }
      set { mySelectedCount = value; }
    }// SelectedCountGetter

    [Browsable(false)]
    public bool ApertureNotDefined {
      // This is true only when the Aperture ID equals BaseModel.InvalidID.
      get { return Aperture == GALDELIO.Core.OCC.Common.BaseModel.InvalidID; }
    }// ApertureNotDefined

    [TypeConverter(typeof(GALDELIO.Core.Utility.Properties.DoubleTypeConverter))]
    [RuntimeChanger(typeof(BrowsableAttribute), "HasElements")]
    [LocalizedDescription("PR_X_BOUND_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [PropertyOrder(33)]
    [MeasureType(MeasureType.MT_LENGTH)]
    [LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [LocalizedDisplayName("PR_X_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    public double XBndSize {
      get {
        // The box is recomputed before every read, so the value shown is never an older cached
        // width.
        computeBox();
        return myBndWidth;
      }// get
    }// XBndSize

    [MeasureType(MeasureType.MT_LENGTH)]
    [PropertyOrder(34)]
    [LocalizedDisplayName("PR_Y_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [LocalizedDescription("PR_Y_BOUND_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [TypeConverter(typeof(GALDELIO.Core.Utility.Properties.DoubleTypeConverter))]
    [RuntimeChanger(typeof(BrowsableAttribute), "HasElements")]
    public double YBndSize {
      get {
        computeBox();
        return myBndHeight;
      }// get
    }// YBndSize

    [RuntimeChanger(typeof(BrowsableAttribute), "HasElements")]
    [PropertyOrder(35)]
    [LocalizedDisplayName("PR_AREA_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [TypeConverter(typeof(GALDELIO.Core.Utility.Properties.DoubleTypeConverter))]
    [LocalizedDescription("PR_BOUND_AREA_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [MeasureType(MeasureType.MT_AREA)]
    public double BndArea {
      get {
        computeBox();
        // The area is width times height of the freshly computed box. For example, 4 by 2.5 gives
        // 10.
        return myBndWidth * myBndHeight;
      }
    }// BndArea

    public override void Detach() {
      // The cache and point map are cleared before base.Detach, so reads made after detaching see
      // zero sizes.
      myBndWidth = 0.0;
      myBndHeight = 0.0;

      myPoints.Clear();

      base.Detach();
    }// Detach

    private void updateGeomObject() {
      RaiseObjectModified(GALDELIO.Core.IContracts.ViewType.VT_PROPERTYVIEW);
      // Two notices are sent: the first for the property view alone and the second for the
      // property and 2D views together.
      RaiseObjectModified(GALDELIO.Core.IContracts.ViewType.VT_PROPERTYVIEW | GALDELIO.Core.IContracts.ViewType.VT_2DVIEW);
    }// updateGeomObject
  }// PropertyGeom

}// GALDELIO.Pritalio.OCC.Algo
