using System;
using System.Collections.Generic;
using System.Drawing.Design;
using System.Collections;
using System.Runtime.InteropServices;
using System.ComponentModel;
using GALDELIO.Core.Utility;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.OCC.Common;


namespace GALDELIO.Pritalio.OCC.Algo {
#region Mill2D JobEntry

  /// <summary>
  /// Display property wrapper to adapt entries to interact with PropertyGird
  /// </summary>
  [DefaultProperty ("Type")]
  [TypeConverter (typeof (IndexedRuntimePropertyConverter))]
  public partial class PropertyGeom : PropertyIObject, ISortable {

#region Constructors

    /// <summary>public constructor</summary>
    public unsafe PropertyGeom () : base (ViewType.VIEW_PROP_GRID) {
      // The native measurement pointer starts null so that freeMeasurement, reached from Dispose
      // or Detach, has nothing to release until one is assigned.
      mypMeasurement = null;
      try {
        myPointModifiedHandler = new EventHandler (onPointModified);
        myBndWidth = 0;
        myBndHeight = 0;
        myPoints = new Dictionary<Point2D, int> ();
      } catch {
        base.Dispose (true);
        throw;
      }
    }


    /// <summary>
    /// Disposes objects, must be overriden by derived class. 
    /// </summary>
    /// <param name="disposing">
    /// True when call from <see cref="M:Dispose">Dispose</see> False when call from 'Finalize'.
    /// If called from <see cref="M:Dispose">Dispose</see> then free all allocated objects
    /// that support the <see cref="IDisposable">IDisposable</see> interface.
    /// If called from 'Finalize' free all unmanaged objects, because the other objects were
    /// already destroyed.</param>
    /// 
    protected override void Dispose (bool disposing) {
      // Only an explicit Dispose releases the measurement; from the finalizer the base is told
      // disposing is false and the pointer is left alone.
      if(disposing) {
        try {
          // The base dispose runs in finally so that a throw while freeing the measurement still
          // releases the base resources.
          freeMeasurement ();
        } finally {
          base.Dispose (true);
        }
      } else
        base.Dispose (false);
    }


    /// <summary>
    /// overriden
    /// </summary>
    public override void Detach () {

      // Resetting the box to zero and clearing the cached points makes the next bounding-box read
      // recompute from the newly attached object instead of reusing stale values.
      myBndWidth = 0;
      myBndHeight = 0;
      myPoints.Clear ();

      // The measurement is freed before base.Detach so no native buffer outlives the object it was
      // computed for.
      freeMeasurement ();

      base.Detach ();
    }
#endregion

#region ISortable interface

    /// <summary>
    /// ISortable
    /// </summary>
    public virtual IDictionary<string, bool> GetSortedCategories () {

      IDictionary<string, bool> aCategories = null;


      // The category flags depend on the object type: the elements and bounding-box categories are
      // only expanded for polygons, compared against the localized polygon label.
      bool bIsPolygon = string.Compare (Type, TranslationController.tr ("LBL_POLYGON_TYPE", this)) == 0;

      // Insertion order is the display order of the categories; the bool says whether that
      // category starts expanded. Adding the same translated name twice would throw.
      aCategories = new Dictionary<string, bool> (8);
      aCategories.Add (TranslationController.tr ("CAT_OBJECT_DATA", "PropertyGeom"), true);
      aCategories.Add (TranslationController.tr ("CAT_DIMENSIONS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), true);
      aCategories.Add (TranslationController.tr ("CAT_ELEMENTS", "PropertyGeom"), bIsPolygon);
      aCategories.Add (TranslationController.tr ("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), bIsPolygon);
      aCategories.Add (TranslationController.tr ("CAT_LOCATION", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), true);
      aCategories.Add (TranslationController.tr ("CAT_TRANSFORMATION", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), false);
      aCategories.Add (TranslationController.tr ("CAT_POINTS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), false);
      aCategories.Add (TranslationController.tr ("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

      return aCategories;
    }
#endregion

#region Properties
    /// <summary>Returns the number of selected elements ( Plot elements not PrimitiveElements )</summary>
    [Browsable (false)]
    public int SelectedCountGetter {
      set { mySelectedCount = value; }
      get { return mySelectedCount; }
    }


    /// <summary><see langword="true"/> if the aperture is not defined.</summary>
    [Browsable (false)]
    public bool ApertureNotDefined {
      // Marshalled as a one-byte boolean for callers across the native boundary.
      [return: MarshalAs (UnmanagedType.U1)]
      get { return Aperture == BaseModel.InvalidID; }
    }


    /// <summary>Width of the bounding box</summary>
    [LocalizedCategory ("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [LocalizedDisplayName ("PR_X_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [LocalizedDescription ("PR_X_BOUND_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [PropertyOrder (33)]
    [RuntimeChanger (typeof (BrowsableAttribute), "HasElements")]
    [TypeConverter (typeof (DoubleTypeConverter))]
    [MeasureType (MeasureType.MT_DIMENSION)]
    public double XBndSize {
      get {
        // The box is computed lazily on each read; width, height and area all share the same
        // cached values.
        computeBox ();

        return myBndWidth;
      }
    }


    /// <summary>Height of the bounding box</summary>
    [TypeConverter (typeof (DoubleTypeConverter))]
    [MeasureType (MeasureType.MT_DIMENSION)]
    [LocalizedCategory ("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [RuntimeChanger (typeof (BrowsableAttribute), "HasElements")]
    [LocalizedDisplayName ("PR_Y_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [LocalizedDescription ("PR_Y_BOUND_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [PropertyOrder (34)]
    public double YBndSize {
      get {
        computeBox ();

        return myBndHeight;
      }
    }


    /// <summary>Area of the bounding box</summary>
    [TypeConverter (typeof (DoubleTypeConverter))]
    [LocalizedDescription ("PR_BOUND_AREA_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [MeasureType (MeasureType.MT_AREA)]
    [PropertyOrder (35)]
    [LocalizedDisplayName ("PR_AREA_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    [RuntimeChanger (typeof (BrowsableAttribute), "HasElements")]
    [LocalizedCategory ("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
    public double BndArea {
      get {
        computeBox ();

        // Area is width times height of the box, e.g. 20 by 5 gives 100 in area units.
        return myBndWidth * myBndHeight;
      }
    }
#endregion

    /// <summary> The Object was modified, because its attach state changed.</summary>
    private void updateGeomObject () {
      // Both the 3D text and 3D object views are notified, since an attach-state change affects
      // each of them.
      RaiseObjectModified (ViewType.VIEW_3D_TEXT);
      RaiseObjectModified (ViewType.VIEW_3D_OBJECT);
    }
  #region Pointer deallocation

    private unsafe void freeMeasurement () {
      if(mypMeasurement != null) {
        // The second argument is passed as 1; the pointer is nulled afterwards so a second call
        // does nothing.
        Module1.crl (mypMeasurement, 1u);
        mypMeasurement = null;
      }
    }
  #endregion
  }
#endregion

}
