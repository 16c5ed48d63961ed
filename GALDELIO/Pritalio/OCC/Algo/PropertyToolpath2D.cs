using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Permissions;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// Read-only property panel for a 2D toolpath; the runtime converter decides which of the
    /// properties below the grid shows.
    /// </summary>
    [DefaultProperty ("Algorithm"), TypeConverterAttribute (typeof (RuntimePropertyConverter))]
    public class PropertyToolpath2D : PropertyToolpath, ISortable
    {
        #region Class-Construction/-Destruction ------------------------------------
        /*!
        * Default constructor
        */
        public PropertyToolpath2D()
        {
            try
            {
                // Puts every count, length and the group into a known zero or empty state before
                // any data is attached.
                reset();
            }
            catch
            {
                // If reset throws, the half-built object is disposed and the same exception is
                // rethrown, so no caller ever gets an instance that was only partly set up.
                Dispose(true);
                throw;
            }
        }

        /*!
        * Method from ISortable which returns the sorted category list
        * @return a lits of sorted category strings as keys and as value a boolean if expanded
        */
        public virtual IDictionary<String, Boolean> GetSortedCategories()
        {
            IDictionary<String, Boolean> catSortList = null;

            //Sort List with Category names as Keys and with Expanded state value
            catSortList = new Dictionary<String, Boolean>(3);
            // Insertion order is the display order of the categories; the value says whether that
            // category opens expanded.
            catSortList.Add(TranslationController.tr("CAT_TOOLPATH_PROPERTIES", "PropertyToolpath"), true);
            catSortList.Add(TranslationController.tr("CAT_ELEMENTS", "PropertyToolpath"), true);
            // The general category is shared with the base object panel and starts collapsed,
            // below the toolpath-specific ones.
            catSortList.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

            return catSortList;
        }
        #endregion

        #region Public-Properties --------------------------------------------------

        /*!
        * Get or set the selected count
        */
        [Browsable (false)]
        public int SelectedCountGetter { get { return dst; } set { dst = value; } }
        /*!
            * Get number of segments
            */
        [LocalizedCategory ("CAT_ELEMENTS", "PropertyToolpath"), LocalizedDescription ("PR_ELEMENTS1_DESCR", "PropertyToolpath")]
        public int Segments { get { return myElementsSeg; } }
        /*!
            * Get the number of arcs
            */
        [LocalizedCategory ("CAT_ELEMENTS", "PropertyToolpath"), LocalizedDescription ("PR_ELEMENTS2_DESCR", "PropertyToolpath")]
        public int Arcs { get { return myElementsArc; } }
        /*!
            * Get the number of points
            */
        [LocalizedCategory ("CAT_ELEMENTS", "PropertyToolpath"), LocalizedDescription ("PR_ELEMENTS3_DESCR", "PropertyToolpath")]
        public int Points { get { return myElementsPnt; } }
        /*!
            * Get the total element count
            */
        [LocalizedCategory ("CAT_ELEMENTS", "PropertyToolpath"), LocalizedDescription ("PR_ELEMENTS4_DESCR", "PropertyToolpath")]
        public int All { get { return myElementsSeg + myElementsArc + myElementsPnt; } }
        /*!
            * Get the group
            */
        [LocalizedCategory ("CAT_TOOLPATH_PROPERTIES", "PropertyToolpath"), LocalizedDescription ("PR_TOOLPATH_PROPERTIES5_DESCR", "PropertyToolpath")]
        public String Group { get { return myGroup; } }
        /*!
            * Get the number of curves
            */
        [LocalizedCategory ("CAT_TOOLPATH_PROPERTIES", "PropertyToolpath"), LocalizedDescription ("PR_TOOLPATH_PROPERTIES6_DESCR", "PropertyToolpath")]
        [PropertyOrder (1), LocalizedDisplayName ("PR_NUMBER_OF_CURVES_NAME", "PropertyToolpath")]
        public Int32 NbChildren { get { return myChildCount; } }
        /*!
            * Get the overall length of all pen down sectors
            */
        [TypeConverterAttribute (typeof (DoubleTypeConverter)), LocalizedCategory ("CAT_TOOLPATH_PROPERTIES", "PropertyToolpath"), Precision (1), LocalizedDescription ("PR_TOOLPATH_PROPERTIES7_DESCR", "PropertyToolpath"), MeasureType(MeasureType.CadDistance), LocalizedDisplayName("PR_PEN_DOWN_LENGTH_NAME", "PropertyToolpath"), PropertyOrder(2)]
        public Double LengthDown { get { return myLengthDown; } }
        /*!
            * Get the overall length of all pen up sectors
            */
        [TypeConverterAttribute (typeof (DoubleTypeConverter)), LocalizedCategory ("CAT_TOOLPATH_PROPERTIES", "PropertyToolpath"), Precision (1), LocalizedDescription ("PR_TOOLPATH_PROPERTIES8_DESCR", "PropertyToolpath"), MeasureType(MeasureType.CadDistance), LocalizedDisplayName("PR_PEN_UP_LENGTH_NAME", "PropertyToolpath"), PropertyOrder(3)]
        public Double LengthUp { get { return myLengthUp; } }
        #endregion

        #region Public-Methods -----------------------------------------------------
        /*!
        * Detach the properties from the connected data
        */
        public override void Detach()
        {
            // The base detaches first and the local values are cleared after it, so no figures
            // from the previous toolpath survive.
            base.Detach();
            reset();
        }
        #endregion

        #region Privat-Methods ----------------------------------------------------

        /*!
        * Reset the properties to their startup values
        */
        private void reset()
        {
            myChildCount = 0;
            myLengthDown = 0.0;
            myLengthUp = 0.0;
            // myElementsAll is cleared here, but All sums the three element counts instead of
            // reading it, so Segments 4, Arcs 2 and Points 1 show All as 7.
            myElementsAll = 0;
            myElementsSeg = 0;
            myElementsArc = 0;
            myElementsPnt = 0;
            // Group becomes an empty string, never null, so the grid always has a string to show.
            myGroup = String.Empty;
        }
        #endregion
    } // class
}
