/*
 * Tool properties for the grid: extends the common PropertyTool with its own category order and a
 * hidden selected-count value.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
  /// <summary>
  /// The Tool Properties.
  /// </summary>
  [DefaultProperty("Diameter")]
  public class PropertyTool : GALDELIO.Core.OCC.Common.PropertyTool, ISortable
  {
    public PropertyTool()
    {
    }

    #region ISortable Members
    /// <summary>
    /// The Categories in the sorting order for the property grid.
    /// </summary>
    /// <returns>Dictionary with the Categories.</returns>
    public virtual IDictionary<String, Boolean> GetSortedCategories()
    {
      IDictionary<String, Boolean> ret = null;
      ret = new Dictionary<String, Boolean>(2);
      // Tool properties come first and are flagged true; the general category comes second and is
      // flagged false.
      ret.Add(TranslationController.tr("CAT_TOOL_PROPERTIES", "GALDELIO.Core.OCC.Common.PropertyBasisTool"), true);
      ret.Add(TranslationController.tr("CAT_GENERAL", "GALDELIO.Core.OCC.Common.PropertyIObject"), false);
      return ret;
    }
    #endregion

    /// <summary>
    /// Hidden from the grid; it only stores whatever count a caller sets, with no check on the
    /// value.
    /// </summary>
    [Browsable(false)]
    public int SelectedCountGetter { get => mySelectedCount; set => mySelectedCount = value; }

    int mySelectedCount;
  }
}
