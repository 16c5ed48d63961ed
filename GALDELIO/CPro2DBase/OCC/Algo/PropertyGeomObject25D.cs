/*
 * Describes a 2.5D geometry object for the property grid: it shows a read-only Z value as a length
 * under the Dimensions category, which is listed before General. The constructor and Detach both
 * clear Z through reset.
 */
using System.Collections.Generic;
using System.ComponentModel;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
  [TypeConverter(typeof(RuntimePropertyConverter))]
  public partial class PropertyGeomObject25D:PropertyIObject,ISortable
  {
    /// <summary>
    /// constructor of a PropertyGeomObject25D
    /// </summary>
    public PropertyGeomObject25D()
      :base(ViewType.View3DOr2DAnd3DProperty)
    {
      try
      {
        reset();
      }
      catch
      {
        // Disposes the base part before rethrowing, because a caller never gets an object whose
        // constructor failed and so cannot dispose it.
        base.Dispose(true);
        throw;
      }
    }

    #region ISortable Member
    /// <summary>
    ///  Returns the categories from top to bottom.
    /// </summary>
    public virtual IDictionary<string,bool> GetSortedCategories()
    {
      IDictionary<string,bool> sortedCategory = null;
      // The capacity of 2 matches the two categories added below.
      sortedCategory = new Dictionary<string,bool>(2);
      
      sortedCategory.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_DIMENSIONS","GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"),true);
      sortedCategory.Add(GALDELIO.Core.Utility.TranslationController.tr("CAT_GENERAL",typeof(PropertyIObject).FullName),false);
     return sortedCategory;
    }

    #endregion

    #region Properties

    /// <summary>
    /// Hidden from the property grid, so the selected count is reachable only from code.
    /// </summary>
    [Browsable(false)]
    public  int SelectedCountGetter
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
      
   [ LocalizedDisplayName("PR_ZVALUE_NAME", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"),
     LocalizedCategory("CAT_DIMENSIONS", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"),
     LocalizedDescription("PR_ZVALUE_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyGeomObject25D"),
     PropertyOrder(1),
    TypeConverter(typeof(DoubleTypeConverter)),
    MeasureType(MeasureType.Length)]
    public double ZValue
    {
      // No setter exists, and reset only writes zero here, so Z reads 0.0 after construction and
      // after Detach.
      get { return myZValue; }
    }

    #endregion

    #region Public Methods
    /// <summary>
    /// detaches the PropertyIObject
    /// </summary>
    public override void Detach()
    {
      // Z is cleared before the base detach runs.
      reset();
      base.Detach();
    }

    #endregion
    # region private Methods

    void reset()
    {
      myZValue = 0.0;
    }

    #endregion
  }
}
