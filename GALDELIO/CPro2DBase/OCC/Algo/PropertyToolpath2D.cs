/*
 * Shows read-only statistics of a 2D toolpath in a property grid: element counts, child curve
 * count, pen-down and pen-up lengths, and group name. Each is a getter over a field set elsewhere.
 * reset zeroes all of them and is called both by the constructor and after base detach. A detached
 * object therefore reports zeros and an empty group instead of the last toolpath's values.
 */
using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.CPro2DBase.OCC.Algo {
	using tr = TranslationController;

	[TypeConverter(typeof(RuntimePropertyConverter))]
	[DefaultProperty("Algorithm")]
	public partial class PropertyToolpath2D : PropertyToolpath, ISortable {
		#region Constructors

		/// <summary>
		/// Default c'tor
		/// </summary>
		/// <exception cref="PresentationObjectException">
		/// Thrown on error situations. If possible, don't catch - not possible!
		/// </exception>
		public PropertyToolpath2D() {
			// Only reset runs inside the try. If it throws, the flag stays false and the finally
			// disposes the object before the exception leaves the constructor.
			bool sc = false; // statement completed flag
			try {
                reset();

                sc = true; // statement completed
			} finally {
				if (!sc) {
					Dispose(true); // call Dispose because we reach
									// m-helper here
				}
			} // try/finally
		} // .ctor()

		#endregion Constructors

		#region Methods

		#region Implementation of ISortable

		/// <summary>
		/// Gets the sort order of the categories
		/// This is an implementation of the interface ISortable
		/// </summary>
		/// <returns>Sorted Categories</returns>
		public virtual IDictionary<string, bool> GetSortedCategories() {
			IDictionary<string, bool> result = null;

            // The toolpath and element categories use PropertyToolpath's translations and the
            // general one uses PropertyIObject's; only general is false.
            result = new Dictionary<string, bool>(3);
            result.Add(tr.tr("CAT_TOOLPATH_PROPERTIES" , "PropertyToolpath"), 	            true	);
            result.Add(tr.tr("CAT_ELEMENTS"            , "PropertyToolpath"),              true    );
			result.Add(tr.tr("CAT_GENERAL"             , "GALDELIO.Core.OCC.Common.PropertyIObject"), false 	);

			return result;
		} // GetSortedCategories()

		#endregion Implementation of ISortable

		/// <summary>
		/// Clears the model from this property
		/// </summary>
		public override void Detach() {
			base.Detach();
			// Runs after base detach so the counters are cleared last, leaving no figures from the
			// detached toolpath.
			reset();
		}	// Detach()

		/// <summary>
		/// Counts go to 0, lengths to 0.0 and the group to an empty string, not null, so Group
		/// never returns null after a reset.
		/// </summary>
		private void reset() {
			myChildCount 	= 0;
			myLengthDown 	= 0.0;
			myLengthUp 		= 0.0;
			myElementsAll 	= 0;
			myElementsSeg 	= 0;
			myElementsArc 	= 0;
			myElementsPnt 	= 0;
			myGroup			= string.Empty;
		}

		#endregion Methods

		#region Props

		/// <summary>
		/// Hidden pass-through to sel_count for code that tracks the selection count.
		/// </summary>
		[Browsable(false)]
		public int 		SelectedCountGetter 		{ get { return sel_count;}		set { sel_count = value;}		}

		/// <summary>
		/// There is no setter, so the grid shows these counts read-only.
		/// </summary>
		[LocalizedDisplayName("PR_ELEMENTS1_NAME" 			, "PropertyToolpath")]
		[LocalizedDescription("PR_ELEMENTS1_DESCR"			, "PropertyToolpath")]
		[LocalizedCategory("CAT_ELEMENTS"	, "PropertyToolpath")]
		public int 		Segments 					{ get { return myElementsSeg;}		}

		[LocalizedDescription("PR_ELEMENTS2_DESCR"			, "PropertyToolpath")]
		[LocalizedDisplayName("PR_ELEMENTS2_NAME" 			, "PropertyToolpath")]
		[LocalizedCategory("CAT_ELEMENTS"	, "PropertyToolpath")]
		public int 		Arcs						{ get { return myElementsArc;}		}

		[LocalizedDisplayName("PR_ELEMENTS3_NAME" 			, "PropertyToolpath")]
		[LocalizedCategory("CAT_ELEMENTS"	, "PropertyToolpath")]
		[LocalizedDescription("PR_ELEMENTS3_DESCR"			, "PropertyToolpath")]
		public int 		Points						{ get { return myElementsPnt;}		}

		/// <summary>
		/// Computed from the three counters on every read. For example, 3 segments, 2 arcs and 1
		/// point give 6, and after reset it is 0.
		/// </summary>
		[LocalizedDisplayName("PR_ELEMENTS4_NAME" 			, "PropertyToolpath")]
		[LocalizedCategory("CAT_ELEMENTS"	, "PropertyToolpath")]
		[LocalizedDescription("PR_ELEMENTS4_DESCR"			, "PropertyToolpath")]
		public int 		All 						{ get { return myElementsSeg + myElementsArc + myElementsPnt;}		}

		[LocalizedDescription("PR_TOOLPATH_PROPERTIES5_DESCR" , "PropertyToolpath")]
		[LocalizedCategory("CAT_TOOLPATH_PROPERTIES"  	    , "PropertyToolpath")]
		[LocalizedDisplayName("PR_TOOLPATH_PROPERTIES5_NAME"  , "PropertyToolpath")]
		public string 	Group						{ get { return myGroup;}		}

		/// <summary>
		/// PropertyOrder 1 to 3 puts the curve count before the two lengths within the toolpath
		/// category; Group carries no order.
		/// </summary>
		[LocalizedCategory("CAT_TOOLPATH_PROPERTIES",               "PropertyToolpath")]
		[LocalizedDisplayName("PR_NUMBER_OF_CURVES_NAME" , 			"PropertyToolpath")]
		[LocalizedDescription("PR_TOOLPATH_PROPERTIES6_DESCR" , "PropertyToolpath")]
		[PropertyOrder(1)]
		public int 		NbChildren					{ get { return myChildCount;}		}

		/// <summary>
		/// Both lengths are tagged MeasureType.Length and converted by DoubleTypeConverter, the
		/// same pairing the aperture dimensions use.
		/// </summary>
		[LocalizedDisplayName("PR_PEN_DOWN_LENGTH_NAME" , "PropertyToolpath")]
		[LocalizedDescription("PR_TOOLPATH_PROPERTIES7_DESCR" , "PropertyToolpath")]
		[LocalizedCategory("CAT_TOOLPATH_PROPERTIES",               "PropertyToolpath")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[MeasureType(MeasureType.Length)]
		[PropertyOrder(2)]
		public double 	LengthDown					{ get { return myLengthDown;}		}

		[LocalizedDisplayName("PR_PEN_UP_LENGTH_NAME" , "PropertyToolpath")]
		[LocalizedDescription("PR_TOOLPATH_PROPERTIES8_DESCR" , "PropertyToolpath")]
		[LocalizedCategory("CAT_TOOLPATH_PROPERTIES",               "PropertyToolpath")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[MeasureType(MeasureType.Length)]
		[PropertyOrder(3)]
		public double 	LengthUp					{ get { return myLengthUp;}			}

		#endregion Props
	} // PropertyToolpath2D
} // GALDELIO.CPro2DBase.OCC.Algo
