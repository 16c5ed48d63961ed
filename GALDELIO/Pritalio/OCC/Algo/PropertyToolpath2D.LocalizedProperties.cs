/*
 * Shows read-only statistics of a 2D toolpath in a property grid. The values are split between a
 * toolpath-properties category and an elements category, and GetSortedCategories supplies the
 * category order. Each value is read from a backing field, and reset sets those fields to zero or
 * an empty string at construction and again after Detach. No setters are defined here, so the
 * values change only when the backing fields are written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo
{
    [DefaultProperty("Algorithm")]
    [TypeConverter(typeof(RuntimePropertyConverter))]
    public class PropertyToolpath2D : PropertyToolpath, ISortable
    {

        #region Constructor

        public PropertyToolpath2D()
        {
            reset();
        }

        #endregion

		/// <summary>
		/// The dictionary is sized for its three entries. Both toolpath categories carry true, and
		/// the general category taken from PropertyIObject carries false. If two names translate to
		/// the same text, Add throws.
		/// </summary>
		public virtual IDictionary<string, bool> GetSortedCategories()
		{
			IDictionary<string, bool> result = null;
			result = new Dictionary<string, bool>(3);
			result.Add(TranslationController.tr("CAT_TOOLPATH_PROPERTIES", "PropertyToolpath"), true);
			result.Add(TranslationController.tr("CAT_ELEMENTS", "PropertyToolpath"), true);
			result.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
			return result;
		}


		/// <summary>
		/// Browsable(false) hides this from the grid, but it can still be read and written, so
		/// callers can store and fetch a selection count through mySelectedCount.
		/// </summary>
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


		#region Properties

		[LocalizedCategoryAttribute("CAT_ELEMENTS", "PropertyToolpath"),
		LocalizedDescriptionAttribute("PR_ELEMENTS1_DESCR", "PropertyToolpath")]
		public int Segments
		{
			get
			{
				return myElementsSeg;
			}
		}

		[LocalizedCategoryAttribute("CAT_ELEMENTS", "PropertyToolpath"),
		LocalizedDescriptionAttribute("PR_ELEMENTS2_DESCR", "PropertyToolpath")]
		public int Arcs
		{
			get
			{
				return myElementsArc;
			}
		}


		[LocalizedCategoryAttribute("CAT_ELEMENTS", "PropertyToolpath"),
		LocalizedDescriptionAttribute("PR_ELEMENTS3_DESCR", "PropertyToolpath")]
		public int Points
		{
			get
			{
				return myElementsPnt;
			}
		}


		/// <summary>
		/// Computed on every read instead of being stored: with 3 segments, 2 arcs and 1 point it
		/// returns 6.
		/// </summary>
		[LocalizedCategoryAttribute("CAT_ELEMENTS", "PropertyToolpath"),
		LocalizedDescriptionAttribute("PR_ELEMENTS4_DESCR", "PropertyToolpath")]
		public int All
		{
			get
			{
				return myElementsSeg + myElementsArc + myElementsPnt;
			}
		}

		[LocalizedCategoryAttribute("CAT_TOOLPATH_PROPERTIES", "PropertyToolpath"),
		LocalizedDescriptionAttribute("PR_TOOLPATH_PROPERTIES5_DESCR", "PropertyToolpath")]
		public String Group
		{
			get
			{
				return myGroup;
			}
		}

		/// <summary>
		/// The PropertyOrderAttribute values 1, 2 and 3 on this property and the two length
		/// properties set their order within the toolpath category.
		/// </summary>
		[LocalizedCategoryAttribute("CAT_TOOLPATH_PROPERTIES", "PropertyToolpath"),
		LocalizedDisplayNameAttribute("PR_NUMBER_OF_CURVES_NAME", "PropertyToolpath"),
		LocalizedDescriptionAttribute("PR_TOOLPATH_PROPERTIES6_DESCR", "PropertyToolpath"),
        PropertyOrderAttribute(1)]
		public int NbChildren
		{
			get
			{
				return myChildCount;
			}
		}


		[LocalizedCategoryAttribute("CAT_TOOLPATH_PROPERTIES", "PropertyToolpath"),
		LocalizedDescriptionAttribute("PR_TOOLPATH_PROPERTIES7_DESCR", "PropertyToolpath"),
		LocalizedDisplayNameAttribute("PR_PEN_DOWN_LENGTH_NAME", "PropertyToolpath"),
		MeasureType(MeasureType.Length),
		Precision(1),
		TypeConverterAttribute(typeof(DoubleTypeConverter)),
        PropertyOrderAttribute(2)
		]
		public double LengthDown
		{
			get
			{
                return myLengthDown;
            }
        }


		[LocalizedCategoryAttribute("CAT_TOOLPATH_PROPERTIES", "PropertyToolpath"),
		LocalizedDescriptionAttribute("PR_TOOLPATH_PROPERTIES8_DESCR", "PropertyToolpath"),
		LocalizedDisplayNameAttribute("PR_PEN_UP_LENGTH_NAME", "PropertyToolpath"),
		MeasureType(MeasureType.Length),
		Precision(1),
		TypeConverterAttribute(typeof(DoubleTypeConverter)),
        PropertyOrderAttribute(3)]
		public double LengthUp
		{
			get
			{
                return myLengthUp;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Detach all
        /// </summary>
        public override void Detach()
        {
            // Here the base class detaches first and the fields are cleared afterwards, the
            // reverse of the 2.5D property class. While base.Detach runs, the fields still hold
            // their previous values.
            base.Detach();
            reset();
        }
        #endregion

        
        private void reset()
        {
            myChildCount = 0;
            myLengthDown = 0.0;
            myLengthUp = 0.0;
            myElementsAll = 0;
            myElementsSeg = 0;
            myElementsArc = 0;
            myElementsPnt = 0;
            // Group is reset to an empty string rather than null, so reading Group after a reset
            // gives a non-null value.
            myGroup = string.Empty;
        }
    }
}
