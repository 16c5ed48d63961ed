using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security.Permissions;
using System.Xml.Serialization;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;


namespace GALDELIO.Pritalio.OCC.Algo
{
    /*!
    * @ingroup OCC2DADMIN
    * @brief The properties for the GeomObject 2.5D OCC class
    */
    [TypeConverterAttribute(typeof(RuntimePropertyConverter))]
    public class PropertyGeomObject25D : PropertyIObject, ISortable
    {
        /*!
        * @brief Default constructor
        */
        public PropertyGeomObject25D()
            : base(ViewType.View25D)
        {

            // If reset throws, the half-built object is disposed and the exception is rethrown
            // unchanged.
            try
            {
                reset();
            }
            catch
            {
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
            catSortList = new Dictionary<String, Boolean>(2);
            // Dimensions come first and open expanded; the shared general category follows,
            // collapsed.
            catSortList.Add(TranslationController.tr("CAT_DIMENSIONS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"), true);
            catSortList.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
            
            return catSortList;
        }

        #region Public-Properties -------------------------------------------------
        /*!
        * Get or set the selected count
        */
        [Browsable (false)]
        public int SelectedCountGetter { get { return dsw; } set { dsw = value; } }
        /*!
            * Get the Z value of the object as a double value in machine units
            */
        [Precision(1), MeasureType(MeasureType.CadDistance), LocalizedCategory ("CAT_DIMENSIONS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"), LocalizedDescription ("PR_ZVALUE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"), LocalizedDisplayName ("PR_ZVALUE_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"), TypeConverterAttribute (typeof (DoubleTypeConverter)), PropertyOrder (1)]
        public Double ZValue { get { return myZValue; } }
        #endregion

        #region Public-Methods ----------------------------------------------------

        /*!
        * @brief Detach the properties from the connected data
        */
        public override void Detach()
        {
            // Here the height is cleared before the base detaches, the opposite order from the
            // toolpath panel, so ZValue already reads 0.0 while the base detaches.
            reset();
            base.Detach();
        }
        #endregion

        #region Privat-Methods ----------------------------------------------------
        /*!
        * Reset the properties to their startup values
        */
        private void reset()
        {
            // The height returns to 0.0 whenever the panel is built or detached.
            myZValue = 0.0;
        }
        #endregion
    }
}
