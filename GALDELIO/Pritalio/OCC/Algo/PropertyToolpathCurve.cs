/*
 * Properties of one curve inside a toolpath: the inherited tool name plus the number of elements
 * and the curve length, grouped under the toolpath, child curve and general categories. Reset
 * clears these two figures before chaining to the base reset. The constructor sets the same zero
 * values under the dispose-on-failure pattern its base uses. SelectedCountGetter holds a count
 * that is hidden from the grid.
 */
using System.Collections.Generic;
using System;
using GALDELIO.Core.Utility;
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility.Properties;
namespace GALDELIO.Pritalio.OCC.Algo
{
  /// <summary>
  /// The Routing Contour Curve Properties.
  /// </summary
  [TypeConverter(typeof(RuntimePropertyConverter))]
  public class PropertyToolpathCurve : PropertyToolpathComponents, ISortable
  {
    public PropertyToolpathCurve()
    {
      // Runs after the base constructor has set the tool name to empty; if this setup throws, the
      // object is disposed before the exception leaves.
      bool completed = false;
      try
      {
        myElementsCount = 0;
        myCurveLenght = 0.0;
        completed = true;
      }
      finally
      {
        if (!completed)
          Dispose(true);
      }
    }

    #region ISortable Members
    /// <summary>
    /// The Categories in the sorting order for the property grid.
    /// </summary>
    /// <returns>Dictionary with the Categories.</returns>
    public virtual IDictionary<String, Boolean> GetSortedCategories()
    {
      // Toolpath properties and child curve come first, flagged true, and the general category
      // last, flagged false.
      IDictionary<String, Boolean> ret = null;
      ret = new Dictionary<String, Boolean>(3);
      ret.Add(TranslationController.tr("CAT_TOOLPATH_PROPERTIES", "PropertyToolpathComponents"), true);
      ret.Add(TranslationController.tr("CAT_CHILD_CURVE", "PropertyToolpathCurve"), true);
      ret.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
      return ret;
    }
    #endregion

    /// <summary>
    /// Hidden from the grid and not touched by Reset, so its value survives a detach.
    /// </summary>
    [Browsable(false)]
    public Int32 SelectedCountGetter
    {
      get { return mySelectedCount; }
      set { mySelectedCount = value; }
    }

    /// <summary>
    /// Number of elements in the curve.
    /// </summary
    [LocalizedCategory("CAT_CHILD_CURVE", "PropertyToolpathCurve"),
     LocalizedDisplayName("PR_NUMBER_OF_ELEMENTS_NAME", "PropertyToolpathCurve"),
     LocalizedDescription("PR_NUMBER_OF_ELEMENTS_IN_THE_CURVE_DESCR", "PropertyToolpathCurve")]
    public Int32 ElementsCount { get { return myElementsCount; } }
    /// <summary>
    /// length of the current curve.
    /// </summary
    [LocalizedCategory("CAT_CHILD_CURVE", "PropertyToolpathCurve"),
     TypeConverter(typeof(DoubleTypeConverter)),
     MeasureType(MeasureType.Length),
     LocalizedDescription("PR_LENGHT_OF_THE_CURVE_DESCR", "PropertyToolpathCurve")]
    public Double Length { get { return myCurveLenght; } }
    #region Implementation
    /// <summary>
    /// Called through the base Detach. It clears this level first, then base.Reset empties the tool
    /// name, e.g. a curve of 5 elements and length 12.5 reads 0 and 0.0 after detaching.
    /// </summary>
    protected override void Reset()
    {
      myElementsCount = 0;
      myCurveLenght = 0.0;
      base.Reset();
    }

    Int32 mySelectedCount;
    Int32 myElementsCount;
    Double myCurveLenght;
    #endregion
  } // PropertyToolpathCurve
}
