/*
 * Exposes toolpath and 2.5D geometry values to a property grid through two read-only view classes.
 * PropertyToolpath2D shows element counts, pen-up and pen-down lengths, group and curve count, and
 * PropertyGeomObject25D shows a single Z value. Each class builds a map from translated category
 * names to flags for ISortable and hides its selected-count property from browsing. Both zero
 * their displayed values through a private Reset, once in the constructor and again on Detach,
 * though the two Detach methods call Reset in opposite order relative to the base call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Pritalio.OCC;

namespace GALDELIO.Pritalio.OCC.Algo
{
	#region PropertyToolpath2D

	/// <summary>
	/// Every browsable property here only reads a field, and within this class the fields are
	/// written only by Reset.
	/// </summary>
	[TypeConverter(typeof(RuntimePropertyConverter))]
	[DefaultProperty("Algorithm")]
	public class PropertyToolpath2D : PropertyToolpath, ISortable
	{
		/// <summary>
		/// Written and read solely through SelectedCountGetter; nothing else in this class uses it.
		/// </summary>
		private Int32 mySelectedCount;

		public PropertyToolpath2D()
		{
			Reset();
		}

		/// <summary>
		/// The two toolpath categories map to true and the general category maps to false; if two
		/// translations return the same text, Add throws ArgumentException.
		/// </summary>
		public virtual IDictionary<string, bool> GetSortedCategories()
		{
			IDictionary<string, bool> categories = null;

			categories = new Dictionary<string, bool>(3);
			categories.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_TOOLPATH_PROPERTIES","PropertyToolpath"), true);
			categories.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_ELEMENTS","PropertyToolpath"), true);
			categories.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_GENERAL","GALDELIO.Core.OCC.Common.PropertyIObject"), false);
			return categories;
		}

		[Browsable(false)]
		public Int32 SelectedCountGetter
		{
			get
			{
				return this.mySelectedCount;
			}
			set
			{
				this.mySelectedCount = value;
			}
		}

		[LocalizedCategory("CAT_ELEMENTS","PropertyToolpath")]
		[LocalizedDescription("PR_ELEMENTS1_DESCR","PropertyToolpath")]
		public Int32 Segments
		{
			get
			{
				return this.myElementsSeg;
			}
		}

		[LocalizedCategory("CAT_ELEMENTS","PropertyToolpath")]
		[LocalizedDescription("PR_ELEMENTS2_DESCR","PropertyToolpath")]
		public Int32 Arcs
		{
			get
			{
				return this.myElementsArc;
			}
		}

		[LocalizedCategory("CAT_ELEMENTS","PropertyToolpath")]
		[LocalizedDescription("PR_ELEMENTS3_DESCR","PropertyToolpath")]
		public Int32 Points
		{
			get
			{
				return this.myElementsPnt;
			}
		}

		[LocalizedCategory("CAT_ELEMENTS","PropertyToolpath")]
		[LocalizedDescription("PR_ELEMENTS4_DESCR","PropertyToolpath")]
		public Int32 All
		{
			// Sums the three per-type counters on every read rather than storing a total, for
			// example 4 segments, 2 arcs and 1 point give 7.
			get
			{
				return this.myElementsSeg + this.myElementsArc + this.myElementsPnt;
			}
		}

		[LocalizedCategory("CAT_TOOLPATH_PROPERTIES","PropertyToolpath")]
		[LocalizedDescription("PR_TOOLPATH_PROPERTIES5_DESCR","PropertyToolpath")]
		public String Group
		{
			get
			{
				return this.myGroup;
			}
		}

		[LocalizedCategory("CAT_TOOLPATH_PROPERTIES","PropertyToolpath")]
		[PropertyOrder(1)]
		[LocalizedDescription("PR_TOOLPATH_PROPERTIES6_DESCR","PropertyToolpath")]
		[LocalizedDisplayName("PR_NUMBER_OF_CURVES_NAME","PropertyToolpath")]
		public int NbChildren
		{
			get
			{
				return this.myChildCount;
			}
		}

		[LocalizedCategory("CAT_TOOLPATH_PROPERTIES","PropertyToolpath")]
        [PropertyOrderAttribute(2)]
		[Precision(1)]
		[MeasureType(MeasureType.XYLength)]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDisplayName("PR_PEN_DOWN_LENGTH_NAME","PropertyToolpath")]
		[LocalizedDescription("PR_TOOLPATH_PROPERTIES7_DESCR","PropertyToolpath")]
		public double LengthDown
		{
			get
			{
				return this.myLengthDown;
			}
		}

		[LocalizedCategory("CAT_TOOLPATH_PROPERTIES","PropertyToolpath")]
        [PropertyOrderAttribute(3)]
		[Precision(1)]
		[MeasureType(MeasureType.XYLength)]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDisplayName("PR_PEN_UP_LENGTH_NAME","PropertyToolpath")]
		[LocalizedDescription("PR_TOOLPATH_PROPERTIES8_DESCR","PropertyToolpath")]
		public double LengthUp
		{
			get
			{
				return this.myLengthUp;
			}
		}

		/// <summary>
		/// Detach-Methode überschreiben
		/// </summary>
		public override void Detach()
		{
			// Reset runs after base.Detach, so the shown values end at zero or empty even if the
			// base call changed them.
			base.Detach();
			Reset();
		}

		/// <summary>
		/// Group is set to String.Empty rather than null, so the Group property never returns null
		/// after a reset.
		/// </summary>
		private void Reset()
		{
			this.myChildCount = 0;
			this.myLengthDown = 0;
			this.myLengthUp = 0;
			this.myElementsAll = 0;
			this.myElementsSeg = 0;
			this.myElementsArc = 0;
			this.myElementsPnt = 0;
			this.myGroup = String.Empty;
		}
	}

	#endregion PropertyToolpath2D

	#region PropertyGeomObject25D

	[TypeConverter(typeof(RuntimePropertyConverter))]
	public class PropertyGeomObject25D : PropertyIObject, ISortable
	{
		private Int32 mySelectedCount;

		/// <summary>
		/// View3D is passed to the base, and then Reset zeroes the Z value before the object is
		/// shown.
		/// </summary>
		public PropertyGeomObject25D() : base(ViewType.View3D)
		{
			Reset();
		}

		/// <summary>
		/// Only the dimensions category maps to true; as in the toolpath map, matching translations
		/// make Add throw.
		/// </summary>
		public virtual IDictionary<string, bool> GetSortedCategories()
		{
			IDictionary<string, bool> categories = null;

			categories = new Dictionary<string, bool>(2);
			categories.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_DIMENSIONS","GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"), true);
			categories.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_GENERAL","GALDELIO.Core.OCC.Common.PropertyIObject"), false);
			return categories;
		}

		[Browsable(false)]
		public Int32 SelectedCountGetter
		{
			get
			{
				return this.mySelectedCount;
			}
			set
			{
				this.mySelectedCount = value;
			}
		}

		/// <summary>
		/// ZValue
		/// </summary>
		[Precision(1)]
		[MeasureType(MeasureType.XYLength)]
		[PropertyOrder(1)]
		[LocalizedCategory("CAT_DIMENSIONS","GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedDescription("PR_ZVALUE_DESCR","GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D")]
		[LocalizedDisplayName("PR_ZVALUE_NAME","GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D")]
		public double ZValue
		{
			get
			{
				return this.myZValue;
			}
		}

		/// <summary>
		/// Werte zurücksetzen
		/// </summary>
		public override void Detach()
		{
			// Unlike the toolpath class, Reset runs before base.Detach, so anything the base call
			// sets on the Z value is kept.
			Reset();
			base.Detach();
		}

		private void Reset()
		{
			this.myZValue = 0;
		}
	}

	#endregion PropertyGeomObject25D
}
