/*
 * Exposes an aperture's shape label and four dimensions in a property grid. The constructor builds
 * a table of translated shape names and an ApertureListModel with no document. A to D read and
 * write through getDimension and setDimension with indexes 0 to 3. The hidden PropsB/C/D getters
 * return getMeasureType for indexes 1 to 3, so B, C and D can switch measure type at runtime
 * through RuntimeChanger. GetSortedCategories gives the grid its category list, and Detach unhooks
 * the model from its document.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.CPro2DBase.OCC.Algo {
    [TypeConverter(typeof(IndexedRuntimePropertyConverter))]
    [DefaultProperty("ApertureList")]
    public partial class PropertyAperture : PropertyIObjectMeasure, ISortable {

        #region Constructors

        /// <summary>
        /// Default c'tor
        /// </summary>
        /// <exception cref="PresentationObjectException">
        /// Thrown on error situations. If possible, don't catch - not possible in runtime
        /// </exception>
        public PropertyAperture() : base(ViewType.PropertyView) {
            // Set only as the last step of the try. If any earlier statement throws, the flag
            // stays false and the finally disposes the half-built object before the exception
            // leaves the constructor, since no caller holds a reference that could dispose it.
            bool sc = false; // statement completed flag
            try {
				// Initialize myTypes
				myTypes = new Dictionary<int, string>();
				// Keys run 0 to 9, then 11 and 12, and 10 gets no entry. Each label is translated
				// once here, so later reads return the text produced at construction.
				myTypes[0]	= TranslationController.tr("LBL_UNDEFINED_SHAPE", this);
				myTypes[1]	= TranslationController.tr("LBL_CIRCLE_SHAPE", this);
				myTypes[2]	= TranslationController.tr("LBL_SQUARE_SHAPE", this);
				myTypes[3]	= TranslationController.tr("LBL_RECTANGLE_SHAPE", this);
				myTypes[4]	= TranslationController.tr("LBL_OVAL_SHAPE", this);
				myTypes[5]	= TranslationController.tr("LBL_REGULAR_POLYGON_SHAPE", this);
				myTypes[6]	= TranslationController.tr("LBL_OCTAGON_SHAPE", this);
				myTypes[7]	= TranslationController.tr("LBL_ROUND_RECTANGLE_SHAPE", this);
				myTypes[8]	= TranslationController.tr("LBL_BEVEL_RECTANGLE_SHAPE", this);
				myTypes[9]	= TranslationController.tr("LBL_CUSTOM_SHAPE", this);
				myTypes[11]	= TranslationController.tr("LBL_SEGMENT_SHAPE", this);
				myTypes[12]	= TranslationController.tr("LBL_COMPLEX_SHAPE", this);

				// Initialize myModel
				myModel = new ApertureListModel(null, string.Empty);

                sc = true; // statement completed
            } finally {
                if (!sc) {
                    Dispose(true);
                }
            } // try/finally
        } // .ctor()

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Clears the model from this property
        /// </summary>
        public override void Detach() {
            // Base detach runs first, then the model's document link is set to null while the
            // model object itself stays in place.
            base.Detach();
            myModel.Document = null;
        } // Detach()

        #region Implementation of ISortable

        /// <summary>
        /// Gets the sort order of the categories
        /// This is an implementation of the interface ISortable
        /// </summary>
        /// <returns>Sorted Categories</returns>
        public virtual IDictionary<string, bool> GetSortedCategories() {
            IDictionary<string, bool> result = null;

			// Maps each translated category title to a flag, and CAT_GENERAL is the only one set
			// false. The second argument to tr names the class whose translations hold the key, so
			// the measurement and general titles come from the base classes. Dictionary.Add throws
			// if two translations ever yield the same text.
			result = new Dictionary<string, bool>(4);
			result.Add(TranslationController.tr("CAT_APERTURE_PROPERTIES", "PropertyAperture"),	true );
			result.Add(TranslationController.tr("CAT_DIMENSIONS",          "PropertyAperture"), 	true );
			result.Add(TranslationController.tr("CAT_MEASUREMENT",         "PropertyIObjectMeasure"),  true );
			result.Add(TranslationController.tr("CAT_GENERAL",             "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

            return result;
        } // GetSortedCategories()

        #endregion Implementation of ISortable

        #endregion Methods

        #region Props

		#region Browsable

		/// <summary>
		/// Hidden from the grid but readable and writable by code; it passes straight through to
		/// sel_count.
		/// </summary>
		[Browsable(false)]
		public int 		SelectedCountGetter 		{ get { return sel_count;	}	set { sel_count = value;}		}

		#endregion Browsable

		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedCategory("CAT_DIMENSIONS"				, "PropertyAperture")]
		[LocalizedDescription("CAT_DIMENSIONS_A_DESCR"	, "PropertyAperture")]
		[MeasureType(MeasureType.Length)]
		[PropertyOrder(20)]
		public double 		A 					{ get {
			return getDimension(0);
			}
			set {
			setDimension(0, value);
		}}
		/// <summary>
		/// B uses index 1, C index 2 and D index 3, matching the indexes their own getters pass to
		/// getDimension. These getters are named as strings in the RuntimeChanger attributes below,
		/// so renaming one means changing that string too.
		/// </summary>
		[Browsable(false)]
		public Enum 		PropsBTypeConverter { get {
			return getMeasureType(1);
		}}

		[Browsable(false)]
		public Enum 		PropsDTypeConverter { get {
			return getMeasureType(3);
		}}

		[Browsable(false)]
		public Enum 		PropsCTypeConverter { get {
			return getMeasureType(2);
		}	}

		/// <summary>
		/// A keeps the static Length measure type, but B carries a RuntimeChanger that swaps its
		/// MeasureType attribute for the value of PropsBTypeConverter; C and D do the same with
		/// their own getters. PropertyOrder 20 to 23 keeps A to D in sequence.
		/// </summary>
		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedCategory("CAT_DIMENSIONS"				, "PropertyAperture")]
		[LocalizedDescription("CAT_DIMENSIONS_B_DESCR"	, "PropertyAperture")]
		[RuntimeChanger(typeof(MeasureTypeAttribute), "PropsBTypeConverter")]
		[MeasureType(MeasureType.Length)]
		[PropertyOrder(21)]
		public double 		B 					{ get {
			return getDimension(1);
			}
			set {
			setDimension(1, value);
		}	}

		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedCategory("CAT_DIMENSIONS", "PropertyAperture")]
		[LocalizedDescription("CAT_DIMENSIONS_C_DESCR", "PropertyAperture")]
		[RuntimeChanger(typeof(MeasureTypeAttribute), "PropsCTypeConverter")]
		[MeasureType(MeasureType.Length)]
		[PropertyOrder(22)]
		public double 		C 					{ get {
			return getDimension(2);
			}
			set {
			setDimension(2, value);
		}}

		[TypeConverter(typeof(DoubleTypeConverter))]
		[LocalizedCategory("CAT_DIMENSIONS", "PropertyAperture")]
		[LocalizedDescription("CAT_DIMENSIONS_D_DESCR", "PropertyAperture")]
		[RuntimeChanger(typeof(MeasureTypeAttribute), "PropsDTypeConverter")]
		[MeasureType(MeasureType.Length)]
		[PropertyOrder(23)]
		public double 		D 					{ get {
			return getDimension(3);
			}
			set {
			setDimension(3, value);
		}}

        #endregion Props
    } // PropertyAperture
} // GALDELIO.CPro2DBase.OCC.Algo
