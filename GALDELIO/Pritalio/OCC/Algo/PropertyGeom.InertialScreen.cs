using System;
using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
	/// <summary>
	///     Property class for a geom object.
	///     This class is the PropertyClass of the GEOM Object which manages
	///     the displayed properties of a view for a geom object.
	///     This class manages:
	///     <list type="bullet">
	///         <item>The type of the geom-object</item>
	///         <item>The dimension of a given object</item>
	///     </list>
	/// </summary>
	[TypeConverter(typeof(IndexedRuntimePropertyConverter))]
	[DefaultProperty("Type")]
	public partial class PropertyGeom : PropertyIObject, ISortable
	{
		#region Miscellaneous functions

		/// <summary>
		///     Constructor.
		///     For detailed informations see <see cref="GeomControl" />
		/// </summary>
		public unsafe PropertyGeom() : base(ViewType.VT_INERTIAL_SCREEN)
		{
			// No measurement exists until one is created, so releaseMeasurement and Detach test
			// for null before deleting.
			mypMeasurement = null;

			// The flag is set only as the last step of the try block. Any exception before that
			// leaves it false, and the finally block then disposes the base before the exception
			// propagates.
			bool isCompleted = false;
			try {
				// The handler is created once and kept in a field, so the same delegate instance
				// can be used both to subscribe and to unsubscribe.
				myPointModifiedHandler = new EventHandler(onPointModified);
				// A zero bounding box gives a zero BndArea until computeBox has run.
				myBndWidth = myBndHeight = 0;
				myPoints = new Dictionary<Point2D, int>();
				isCompleted = true;
			}
			finally {
				if (!isCompleted)
					base.Dispose(true);
			}
		}

		/// <summary>
		///     Deletes the measurement, if any.
		/// </summary>
		private unsafe void releaseMeasurement()
		{
			// Clearing the pointer after deletion makes a second call do nothing, so the
			// measurement is never deleted twice.
			if (mypMeasurement != null)
			{
				deleteMeasurement(mypMeasurement);
				mypMeasurement = null;
			}
		}

		public virtual IDictionary<string, bool> GetSortedCategories()
		{
			IDictionary<string, bool> theCategories = null;
			// This is an ordinal comparison against the translated polygon label. Only polygons
			// open the element and bounding-box categories, so the result depends on the current
			// language.
			bool showPointProps = (string.Compare(this.Type, TranslationController.tr("LBL_POLYGON_TYPE", this)) == 0);

			// Insertion order is the display order of the categories. Each value tells whether
			// that category starts expanded.
			theCategories = new Dictionary<string, bool>(8);
			theCategories.Add(TranslationController.tr("CAT_OBJECT_DATA", "PropertyGeom"), true);
			theCategories.Add(TranslationController.tr("CAT_DIMENSIONS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), true);
			theCategories.Add(TranslationController.tr("CAT_ELEMENTS", "PropertyGeom"), showPointProps);
			theCategories.Add(TranslationController.tr("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), showPointProps);
			theCategories.Add(TranslationController.tr("CAT_LOCATION", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), true);
			theCategories.Add(TranslationController.tr("CAT_TRANSFORMATION", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), false);
			theCategories.Add(TranslationController.tr("CAT_POINTS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom"), false);
			theCategories.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);

			return theCategories;
		}
		#endregion

		#region Getter/Setter

		[Browsable(false)]
		public int SelectedCountGetter
		{
			get { return myNbSelected; }
			set { myNbSelected = value; }
		}

		/// <summary>
		///     Aperture not defined property.
		///     This property has public access.
		/// </summary>
		[Browsable(false)]
		public bool ApertureNotDefined
		{
			// The aperture counts as undefined only when it equals the invalid ID, not for other
			// unused values.
			get { return (Aperture == BaseModel.InvalidID); }
		}

		/// <summary>
		///     X Bnd Size property.
		///     This property has public access.
		/// </summary>
		[LocalizedDisplayName("PR_X_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
		[MeasureType(MeasureType.MT_LENGTH)]
		[RuntimeChanger(typeof (BrowsableAttribute), "HasElements")]
		[TypeConverter(typeof (DoubleTypeConverter))]
		[LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
		[LocalizedDescription("PR_X_BOUND_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
		[PropertyOrder(33)]
		public double XBndSize
		{
			get
			{
				// The box is recomputed on every read, so each getter shows the current geometry
				// rather than a cached value.
				computeBox();
				return myBndWidth;
			}
		}

		/// <summary>
		///     Y Bnd Size property.
		///     This property has public access.
		/// </summary>
		[LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
		[RuntimeChanger(typeof (BrowsableAttribute), "HasElements")]
		[MeasureType(MeasureType.MT_LENGTH)]
		[PropertyOrder(34)]
		[TypeConverter(typeof (DoubleTypeConverter))]
		[LocalizedDisplayName("PR_Y_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
		[LocalizedDescription("PR_Y_BOUND_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
		public double YBndSize
		{
			get
			{
				computeBox();
				return myBndHeight;
			}
		}

		/// <summary>
		///     BndArea property.
		///     This property has public access.
		/// </summary>
		[TypeConverter(typeof (DoubleTypeConverter))]
		[RuntimeChanger(typeof (BrowsableAttribute), "HasElements")]
		[PropertyOrder(35)]
		[LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
		[LocalizedDisplayName("PR_AREA_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
		[LocalizedDescription("PR_BOUND_AREA_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeom")]
		[MeasureType(MeasureType.MT_AREA)]
		public double BndArea
		{
			get
			{
				computeBox();
				// The area is width times height of the bounding box, for example 10 by 4 gives
				// 40. It is zero if either side is zero.
				return myBndWidth*myBndHeight;
			}
		}

		#endregion

		#region Overriden functions

		/// <summary>
		///     Method to uninstall special handlings.
		///     Method to uninstall special handlings.
		///     Prepares this class to be a zombie.
		/// </summary>
		public override unsafe void Detach()
		{
			// The cached geometry is reset before the base detaches, so a detached object reports
			// no box and no points.
			myBndWidth = 0;
			myBndHeight = 0;
			myPoints.Clear();

			if (mypMeasurement != null)
			{
				deleteMeasurement(mypMeasurement);
				mypMeasurement = null;
			}

			base.Detach();
		}

		#endregion

		#region Observer functions

		/// <summary>
		///     Recompute the geometry model.
		///     This method leads to global recalculation after shifts
		///     and similar operations.
		///     Raise the NIS and IS modified signals.
		/// </summary>
		private void updateGeomObject()
		{
			// The non-inertial screen is notified before the inertial screen.
			RaiseObjectModified(ViewType.VT_NON_INERTIAL_SCREEN);
			RaiseObjectModified(ViewType.VT_INERTIAL_SCREEN);
		}

		#endregion

		#region Dispose pattern

		protected override void Dispose(bool _disposing)
		{
			if (_disposing)
			{
				try
				{
					// The finally block makes sure the base is always disposed, even if deleting
					// the measurement throws.
					releaseMeasurement();
				}
				finally
				{
					base.Dispose(true);
				}
			}
			else
				base.Dispose(false);
		}

		#endregion
	}
}
