/*
 * Holds read-only summary figures for a multiple selection, for display in a property grid: counts
 * of paths, flashes, polygons, rectangles, circles, texts and their total, counts of arcs and
 * lines, and the bounding box width, height and area. Each value sits under one of three localized
 * categories and is ordered by PropertyOrder. GetSortedCategories lists those categories in the
 * same order. Detach zeroes every stored figure so the object can be reused.
 */
using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using System.ComponentModel;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
	/// <summary>
	/// RuntimePropertyConverter is the converter the grid uses for this object, and DefaultProperty
	/// makes Total the property selected first.
	/// </summary>
	[TypeConverter(typeof(RuntimePropertyConverter))]
	[DefaultProperty("Total")]
	public class PropertySelected : IReusable, ISortable
	{
		/// <summary>
		/// Backing fields for the read-only properties below; the grid can read them but not write
		/// them, because no property here has a setter.
		/// </summary>
		private int myPathCount;
		private int myFlashCount;
		private int myPolyCount;
		private int myRectCount;
		private int myCircleCount;
		private int myTextCount;
		private int myCount;
		private int myArcsCount;
		private int myLinesCount;
		/// <summary>
		/// Bounding box sizes in length units; BndArea is derived from both rather than stored.
		/// </summary>
		private double myBndWidth;
		private double myBndHeight;

		public PropertySelected()
		{
		}

		/// <summary>
		/// Detaching resets every figure to zero, so a reused instance shows no values from an
		/// earlier selection.
		/// </summary>
		public virtual void Detach()
		{
			clearInternal();
		}

		/// <summary>
		/// Returns the three category names in the order objects, elements, bounding box, each
		/// mapped to true. They are translated with the same keys and resource name as the
		/// LocalizedCategory attributes, so they match the grid's group titles.
		/// </summary>
		public virtual IDictionary<string, bool> GetSortedCategories()
		{
			IDictionary<string, bool> result = null;
			result = new Dictionary<string, bool>(3);
			result.Add(TranslationController.tr("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"), true);
			result.Add(TranslationController.tr("CAT_ELEMENTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"), true);
			result.Add(TranslationController.tr("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"), true);
			return result;
		}

		/// <summary>
		/// Object counts use orders 11 to 17, element counts 21 and 22, and bounding box figures 31
		/// to 33, so the grid keeps each group in a fixed sequence.
		/// </summary>
		[LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedDisplayName("PR_PATH_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedDescription("PR_PATH_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[PropertyOrder(11)]
		public int PathCount
		{
			get
			{
				return myPathCount;
			}
		}

		[PropertyOrder(12)]
		[LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedDisplayName("PR_FLASH_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedDescription("PR_FLASH_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		public int FlashCount
		{
			get
			{
				return myFlashCount;
			}
		}

		[PropertyOrder(13)]
		[LocalizedDescription("PR_POLYGON_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedDisplayName("PR_POLYGON_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		public int PolygonCount
		{
			get
			{
				return myPolyCount;
			}
		}

		[LocalizedDisplayName("PR_RECT_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[PropertyOrder(14)]
		[LocalizedDescription("PR_RECT_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		public int RectCount
		{
			get
			{
				return myRectCount;
			}
		}

		[LocalizedDisplayName("PR_CIRCLES_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[PropertyOrder(15)]
		[LocalizedDescription("PR_CIRCLES_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		public int CircleCount
		{
			get
			{
				return myCircleCount;
			}
		}

		[LocalizedDisplayName("PR_TEXT_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[PropertyOrder(16)]
		[LocalizedDescription("PR_TEXT_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		public int TextCount
		{
			get
			{
				return myTextCount;
			}
		}

		[LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedDisplayName("PR_TOTAL_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[PropertyOrder(17)]
		[LocalizedDescription("PR_TOTAL_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		public int Total
		{
			get
			{
				return myCount;
			}
		}

		[PropertyOrder(21)]
		[LocalizedDisplayName("PR_ARCS_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedCategory("CAT_ELEMENTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedDescription("PR_ARCS_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		public int ArcsCount
		{
			get
			{
				return myArcsCount;
			}
		}

		[PropertyOrder(22)]
		[LocalizedDisplayName("PR_LINES_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedCategory("CAT_ELEMENTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedDescription("PR_LINES_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		public int LinesCount
		{
			get
			{
				return myLinesCount;
			}
		}

		/// <summary>
		/// Length and area values are formatted by DoubleTypeConverter and tagged with their
		/// measure kind through MeasureType.
		/// </summary>
		[LocalizedDescription("PR_X_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[MeasureType(MeasureType.Length)]
		[LocalizedDisplayName("PR_X_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[PropertyOrder(31)]
		[TypeConverter(typeof(DoubleTypeConverter))]
		public double XBndSize
		{
			get
			{
				return myBndWidth;
			}
		}

		[LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedDescription("PR_Y_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedDisplayName("PR_Y_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[PropertyOrder(32)]
		[TypeConverter(typeof(DoubleTypeConverter))]
		[MeasureType(MeasureType.Length)]
		public double YBndSize
		{
			get
			{
				return myBndHeight;
			}
		}

		[LocalizedDisplayName("PR_AREA_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[PropertyOrder(33)]
		[MeasureType(MeasureType.Area)]
		[LocalizedDescription("PR_AREA_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
		[TypeConverter(typeof(DoubleTypeConverter))]
		public double BndArea
		{
			// Computed on every read as height times width: a box 10 wide and 4 high gives 40, and
			// zeroed sizes give 0.
			get
			{
				return myBndHeight * myBndWidth;
			}
		}

		/// <summary>
		/// Resets all eleven stored fields; BndArea follows automatically because it is computed.
		/// </summary>
		private void clearInternal()
		{
			myPathCount = 0;
			myFlashCount = 0;
			myPolyCount = 0;
			myRectCount = 0;
			myCircleCount = 0;
			myTextCount = 0;
			myCount = 0;
			myArcsCount = 0;
			myLinesCount = 0;
			myBndWidth = 0.0;
			myBndHeight = 0.0;
		}
	}
}
