/*
 * Supplies property-grid data for a geometry object: a cached bounding-box width and height, a
 * point map and a native measurement handle. The bounding-box properties call computeBox on each
 * read and then take the cached width and height. Detach and Dispose both free the measurement
 * handle and zero it, so whichever runs first frees it and the other skips it. The grid's category
 * flags come from GetSortedCategories, which turns on elements and bounding box only for polygons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.InteropServices;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Localization;
using GALDELIO.Core.Utility.Properties;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.Machines;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    [TypeConverter(typeof(IndexedRuntimePropertyConverter))]
    [DefaultProperty("Type")]
    public partial class PropertyGeom : PropertyIObject, ISortable
    {
        #region Public Functions

        /// <summary>
        /// Built on the graphic view type; if any field setup throws, the finally block disposes
        /// the base before the exception leaves, so a half-built object releases the base's
        /// resources.
        /// </summary>
        public PropertyGeom()
            : base(ViewType.ViewGraphic)
        {
			// Starts with no native measurement; DisposeManaged and Detach only delete it when the
			// pointer is nonzero.
			mypMeasurement = IntPtr.Zero;
            bool isSuccess = false;
            
			try
            {
                myPointModifiedHandler = new EventHandler(onPointModified);
                myBndWidth = 0.0;
                myBndHeight = 0.0;
                // Emptied again by Detach.
                myPoints = new Dictionary<Point2D, int>();

                isSuccess = true;
            }
            finally
            {
                if (!isSuccess)
                {
                    base.Dispose(true);
                }
            }
        }

    /// <summary>
    /// Frees the native measurement and zeroes the pointer, so a later Detach or a repeated call
    /// does not delete it twice.
    /// </summary>
    private void DisposeManaged()
    {
		if (mypMeasurement != IntPtr.Zero)
        {       
            NativeMethods.DeleteMeasurement(mypMeasurement);
            mypMeasurement = IntPtr.Zero;
        }
    }

        /// <summary>
        /// Builds eight entries in a fixed order, mapping category name to flag. Object data,
        /// dimensions and location are always true, while transformation, points and general are
        /// always false. Elements and bounding box are true only when Type equals the translated
        /// polygon label, and because that comparison uses translated text, it follows the current
        /// language.
        /// </summary>
        public virtual IDictionary<string, bool> GetSortedCategories()
        {
            IDictionary<string, bool> aCategoryDict = null;
            bool isPoly = (String.Compare(Type, TranslationController.tr("LBL_POLYGON_TYPE", this)) == 0)
                ? true : false;

            // Capacity 8 matches the eight entries added below.
            aCategoryDict = new Dictionary<string, bool>(8);
            aCategoryDict.Add(TranslationController.tr("CAT_OBJECT_DATA", "PropertyGeom"), true);
            aCategoryDict.Add(TranslationController.tr("CAT_DIMENSIONS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), true);
            aCategoryDict.Add(TranslationController.tr("CAT_ELEMENTS", "PropertyGeom"), isPoly);
            aCategoryDict.Add(TranslationController.tr("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), isPoly);
            aCategoryDict.Add(TranslationController.tr("CAT_LOCATION", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), true);
            aCategoryDict.Add(TranslationController.tr("CAT_TRANSFORMATION", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), false);
            aCategoryDict.Add(TranslationController.tr("CAT_POINTS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), false);
            aCategoryDict.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
            return aCategoryDict;
        }

    [Browsable(false)]
        public int SelectedCountGetter
        {
            get { return mySelectedCount; }
            set { mySelectedCount = value; }
        }

        [PropertyOrder(33)]
        [RuntimeChanger(typeof(BrowsableAttribute), "HasElements")]
        [LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
        [LocalizedDisplayName("PR_X_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
        [LocalizedDescription("PR_X_BOUND_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Length)]
        public double XBndSize
        {
            get
            {
                // Calls computeBox before each read, so the width is whatever computeBox last
                // stored; after construction or Detach it is 0 until computeBox sets it.
                computeBox();
                double aRetValue = myBndWidth;
                return aRetValue;
            }
        }
        
        [PropertyOrder(34)]
        [RuntimeChanger(typeof(BrowsableAttribute), "HasElements")]
        [LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
        [LocalizedDisplayName("PR_Y_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
        [LocalizedDescription("PR_Y_BOUND_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Length)]
        public double YBndSize
        {
            get
            {
                // Same pattern as the width: computeBox first, then the cached height.
                computeBox();
                double aRetValue = myBndHeight;
                return aRetValue;
            }
        }
        
        [PropertyOrder(35)]
        [RuntimeChanger(typeof(BrowsableAttribute), "HasElements")]
        [LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
        [LocalizedDisplayName("PR_AREA_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
        [LocalizedDescription("PR_BOUND_AREA_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Area)]
        public double BndArea
        {
            get
            {
                computeBox();
                // Area of the box, not of the shape: a 10 by 4 box gives 40 whatever outline lies
                // inside it.
                double aRetValue = myBndWidth * myBndHeight;
                return aRetValue;
            }
        }

        #endregion Public Functions

        #region Special Functions

        /// <summary>
        /// Detaches the data pointer; deletes additional data; resets variables
        /// </summary>
        public override void Detach()
        {
            // Clears the cached box size and the point map and frees the measurement before
            // base.Detach runs, so no derived data outlives the detached object.
            myBndWidth = 0.0;
            myBndHeight = 0.0;
            myPoints.Clear();
			if (mypMeasurement != IntPtr.Zero)
            {       
                NativeMethods.DeleteMeasurement(mypMeasurement);
                mypMeasurement = IntPtr.Zero;
            }
            base.Detach();
        }

        /// <summary>
        /// Notifies the geometry view and then the ISO view that this object changed.
        /// </summary>
        private void updateGeomObject()
        {
            this.RaiseObjectModified(ViewType.ViewGeom);
            this.RaiseObjectModified(ViewType.ViewISO);
        }

        /// <summary>
        /// When disposing, frees the measurement first, and base.Dispose(true) still runs in the
        /// finally block if that throws; otherwise only base.Dispose(false) runs.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManaged();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        
        #endregion
    }
}
