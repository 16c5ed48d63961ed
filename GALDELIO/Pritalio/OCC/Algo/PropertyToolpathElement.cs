/*
 * Properties of one element inside a toolpath: the inherited tool name plus the element's type
 * name and length, grouped under the toolpath, element and general categories. The constructor and
 * Reset both set the type to empty and the length to 0.0. Reset then chains to the base, so the
 * tool name is cleared too. A hidden SelectedCountGetter stores a count set from outside.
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
  /// The Routing Contour Element Properties.
  /// </summary
  [TypeConverter(typeof(RuntimePropertyConverter))]
  public class PropertyToolpathElement : PropertyToolpathComponents, ISortable
  {
    public PropertyToolpathElement()
    {
      // If setting the defaults throws, the finally block disposes the object before the exception
      // propagates.
      bool completed = false;
      try
      {
        myElementType = String.Empty;
        myLenght = 0.0;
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
      // Insertion order is the display order: toolpath properties and element are flagged true,
      // and general comes last, flagged false.
      IDictionary<String, Boolean> ret = null;
      ret = new Dictionary<String, Boolean>(3);
      ret.Add(TranslationController.tr("CAT_TOOLPATH_PROPERTIES", "PropertyToolpathComponents"), true);
      ret.Add(TranslationController.tr("CAT_ELEMENT", "PropertyToolpathElement"), true);
      ret.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
      return ret;
    }
    #endregion

    /// <summary>
    /// Not shown in the grid and not touched by Reset, so it keeps its value across a detach and
    /// reattach.
    /// </summary>
    [Browsable(false)]
    public Int32 SelectedCountGetter
    {
      get { return mySelectedCount; }
      set { mySelectedCount = value; }
    }

    /// <summary>
    /// Name of the type of the selected element.
    /// </summary
    [LocalizedCategory("CAT_ELEMENT", "PropertyToolpathElement"),
     LocalizedDescription("PR_TYPE_OF_THE_ELEMENT_DESCR", "PropertyToolpathElement")]
    public String Type { get { return myElementType; } }
    /// <summary>
    /// length of the current element.
    /// </summary
    [LocalizedCategory("CAT_ELEMENT", "PropertyToolpathElement"),
     TypeConverter(typeof(DoubleTypeConverter)),
     MeasureType(MeasureType.Length),
     LocalizedDescription("PR_LENGHT_OF_THE_CURRENT_ELEMENT_DESCR", "PropertyToolpathElement")]
    public Double Length { get { return myLenght; } }
    #region Implementation
    /// <summary>
    /// Reached through the base Detach; afterwards Type reads an empty string and Length reads 0.0,
    /// and base.Reset empties the tool name.
    /// </summary>
    protected override void Reset()
    {
      myElementType = String.Empty;
      myLenght = 0.0;
      base.Reset();
    }

    Int32 mySelectedCount;
    String myElementType;
    Double myLenght;
    #endregion
  }
}
