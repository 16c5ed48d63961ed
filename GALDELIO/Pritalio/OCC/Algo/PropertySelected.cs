/*
 * Holds read-only summary figures for a multi-selection for display in a property grid: counts of
 * objects by kind, counts of arcs and lines, and the bounding box size. GetSortedCategories groups
 * them as objects, elements and bounding box, and the PropertyOrder values (11 to 17, 21 to 22, 31
 * to 33) fix the order inside each group. Detach, from IReusable, resets every stored figure to
 * zero through clearInternal so the same instance can be reused. BndArea is not stored but
 * computed from the two stored sides each time it is read.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
namespace GALDELIO.Pritalio.OCC.Algo
{
  /// <summary>
  /// Properties of some selected elements.
  /// </summary
  [TypeConverter(typeof(RuntimePropertyConverter)),
   DefaultProperty("Total")]
  public class PropertySelected : IReusable, ISortable
  {
    /// <summary>
    /// Fields start at their default zero values, the same state that clearInternal restores.
    /// </summary>
    public PropertySelected()
    {
    }

    #region IReusable Members
    /// <summary>
    /// Detaches the object from the current document.
    /// </summary>
    public virtual void Detach()
    {
      // Clearing on detach keeps figures from the previous selection from showing once the object
      // is used again.
      clearInternal();
    }
    #endregion

    #region ISortable Members
    /// <summary>
    /// The Categories in the sorting order for the property grid.
    /// </summary>
    /// <returns>Dictionary with the Categories.</returns>
    public virtual IDictionary<String, Boolean> GetSortedCategories()
    {
      // A new dictionary is built on every call, so a caller may change the returned one without
      // affecting later calls.
      IDictionary<String, Boolean> ret = null;
      ret = new Dictionary<String, Boolean>(3);
      // Insertion order is the display order: objects, then elements, then bounding box, each
      // flagged true. The names are translated with the same keys and context string as the
      // LocalizedCategory attributes on the properties, so each property lands under the matching
      // heading.
      ret.Add(TranslationController.tr("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"), true);
      ret.Add(TranslationController.tr("CAT_ELEMENTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"), true);
      ret.Add(TranslationController.tr("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"), true);
      return ret;
    }
    #endregion

    #region Objects Properties

    /// <summary>
    /// Counts the selected paths.
    /// </summary
    [PropertyOrder(11),
     LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_PATH_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_PATH_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Int32 PathCount { get { return myPathCount; } }
    /// <summary>
    /// Counts the selected flashes.
    /// </summary
    [PropertyOrder(12),
     LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_FLASH_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_FLASH_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Int32 FlashCount { get { return myFlashCount; } }
    /// <summary>
    /// Counts the selected polygons.
    /// </summary
    [PropertyOrder(13),
     LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_POLYGON_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_POLYGON_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Int32 PolygonCount { get { return myPolyCount; } }
    /// <summary>
    /// Counts the selected rectangles.
    /// </summary
    [PropertyOrder(14),
     LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_RECT_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_RECT_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Int32 RectCount { get { return myRectCount; } }
    /// <summary>
    /// Counts the selected circles.
    /// </summary
    [PropertyOrder(15),
     LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_CIRCLES_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_CIRCLES_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Int32 CircleCount { get { return myCircleCount; } }
    /// <summary>
    /// Counts the selected texts.
    /// </summary
    [PropertyOrder(16),
     LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_TEXT_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_TEXT_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Int32 TextCount { get { return myTextCount; } }
    /// <summary>
    /// Counts the Total selected objects.
    /// </summary
    [PropertyOrder(17),
     LocalizedCategory("CAT_OBJECTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_TOTAL_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_TOTAL_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Int32 Total { get { return myCount; } }
    #endregion
    #region Elements Properties

    /// <summary>
    /// Counts the arcs of the selected objects.
    /// </summary
    [PropertyOrder(21),
     LocalizedCategory("CAT_ELEMENTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_ARCS_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_ARCS_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Int32 ArcsCount { get { return myArcsCount; } }
    /// <summary>
    /// Counts the lines of the selected objects.
    /// </summary
    [PropertyOrder(22),
     LocalizedCategory("CAT_ELEMENTS", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_LINES_COUNT_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_LINES_COUNT_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Int32 LinesCount { get { return myLinesCount; } }
    #endregion
    #region BndBox Properties

    /// <summary>
    /// Width of the Bounding box of the selected objects.
    /// </summary
    [PropertyOrder(31),
     MeasureType(MeasureType.Length),
     TypeConverter(typeof(DoubleTypeConverter)),
     LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_X_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_X_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Double XBndSize { get { return myBndWidth; } }
    /// <summary>
    /// Height of the Bounding box of the selected objects.
    /// </summary
    [PropertyOrder(32),
     MeasureType(MeasureType.Length),
     TypeConverter(typeof(DoubleTypeConverter)),
     LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_Y_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_Y_SIZE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Double YBndSize { get { return myBndHeight; } }
    /// <summary>
    /// Area of the Bounding box of the selected objects.
    /// </summary
    [PropertyOrder(33),
     MeasureType(MeasureType.Surface),
     TypeConverter(typeof(DoubleTypeConverter)),
     LocalizedCategory("CAT_BOUNDING_BOX", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDisplayName("PR_AREA_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertySelected"),
     LocalizedDescription("PR_AREA_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertySelected")]
    public Double BndArea { get { return myBndHeight * myBndWidth; } }
    #endregion

    #region Implementation

    /// <summary>
    /// Resets all nine counters and both bounding box sides; BndArea then reads 0.0 because it
    /// multiplies the two sides.
    /// </summary>
    private void clearInternal()
    {
      // The order of these assignments does not matter, since no stored figure is derived from
      // another; only BndArea is derived, and it is computed on read.
      myPathCount = 0;
      myFlashCount = 0;
      myPolyCount = 0;
      myRectCount = 0;
      myCircleCount = 0;
      myTextCount = 0;
      // myCount backs Total and is zeroed along with the per-kind counters, so Total does not keep
      // a stale value after a reset.
      myCount = 0;
      myArcsCount = 0;
      myLinesCount = 0;
      myBndWidth = 0.0;
      myBndHeight = 0.0;
    }

    /// <summary>
    /// Backing fields for the read-only properties above; each property returns one field as is,
    /// with no computation.
    /// </summary>
    Int32 myPathCount;
    Int32 myFlashCount;
    Int32 myPolyCount;
    Int32 myRectCount;
    Int32 myCircleCount;
    Int32 myTextCount;
    /// <summary>
    /// Backs Total; it is a figure of its own and not the sum of the per-kind counters, since
    /// nothing here adds them up.
    /// </summary>
    Int32 myCount;
    Int32 myArcsCount;
    Int32 myLinesCount;
    /// <summary>
    /// Width and height of the bounding box. BndArea is their product, e.g. 4.0 by 2.5 gives 10.0.
    /// Both sides are shown through DoubleTypeConverter as lengths, while the area is marked as a
    /// surface measure.
    /// </summary>
    Double myBndWidth;
    Double myBndHeight;
    #endregion
  }
}
