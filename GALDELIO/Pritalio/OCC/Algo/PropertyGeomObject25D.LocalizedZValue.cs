/*
 * Exposes the height of a 2.5D object to a property grid as a read-only value under a localized
 * dimensions category. The constructor passes the 2.5D view type to the base class and sets the
 * value to zero. Detach sets it to zero again before the base class detaches, so a detached
 * instance reports 0.
 */
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo
{
    [TypeConverter(typeof(RuntimePropertyConverter))]
    public class PropertyGeomObject25D :PropertyIObject, ISortable
    {

        #region Constructor

        public PropertyGeomObject25D()
            : base(ViewType.View25D)
        {
            reset();
        }
        #endregion

        #region ISortableImplementation

        /// <summary>
        /// Maps each translated category name to a flag: the dimensions category gets true and the
        /// general category gets false. Dictionary keys must be unique, so Add throws if both names
        /// translate to the same text.
        /// </summary>
        public virtual IDictionary<string, bool> GetSortedCategories()
        {
            IDictionary<string, bool> result = null;
            result = new Dictionary<string, bool>(2);
            result.Add(TranslationController.tr("CAT_DIMENSIONS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"), true);
            result.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
            return result;
        }


		[Browsable(false)]
		public int SelectedCountGetter
		{
			get
			{
				return mySelectedCount;
			}
			set
			{
				mySelectedCount = value;
			}
		}
        #endregion

		#region Properties

        /// <summary>
        /// The property has only a getter, so the grid shows it read-only. The MeasureType and
        /// Precision attributes pass length and one-digit settings to the DoubleTypeConverter that
        /// formats it.
        /// </summary>
        [MeasureType(MeasureType.Length),
		PrecisionAttribute(1),
		LocalizedDisplayNameAttribute("PR_ZVALUE_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"),
		LocalizedDescriptionAttribute("PR_ZVALUE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"),
		LocalizedCategoryAttribute("CAT_DIMENSIONS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"),
        TypeConverterAttribute(typeof(DoubleTypeConverter)),
        PropertyOrderAttribute(1)]
		public double ZValue
		{
			get
			{
                return myZValue;
            }
        }
        #endregion

        public override void Detach()
        {
            reset();
            base.Detach();
        }

        private void reset()
        {
            myZValue = 0.0;
        }
    }
}
