/*
 * Sorts ListView rows by the text of one column. Each constructor call flips two static direction
 * signs shared by all instances, so each new comparer reverses the order of the one before it, and
 * the first one sorts ascending. Compare reads the chosen sub-item of both rows and sends spindle
 * types to an integer comparison and materials to a case-sensitive culture comparison, each scaled
 * by its sign.
 */
#region Using Directives

using System.Collections;
using System.Globalization;
using System.Windows.Forms;

using GALDELIO.Core.UI.Common.CoreResources.Forms;

#endregion Using Directives


namespace GALDELIO.Core.ToolLibrary
  {
  /// <summary>
  /// Comparer class used in the <see cref="FormToolParameters"/>
  /// </summary>
  internal class ListViewItemComparer: IComparer
    {

    #region Private Fields

    private FormToolParameters.ColumnsEnum m_SubItem;

    /// <summary>
    /// Both start at -1 so that the first constructor call flips them to 1 (ascending). Being
    /// static, they keep their value from one sort to the next.
    /// </summary>
    private static int m_CompareIntDirection = -1;
    private static int m_CompareStringDirection = -1;

    private static System.StringComparer m_StringComparer;

    #endregion

    /// <summary>
    /// INIT
    /// </summary>
    /// <param name="theSubItem">The subItem that will be compared</param>
    public ListViewItemComparer(FormToolParameters.ColumnsEnum theSubItem)
    {
      try
      {
        // The flip happens here, not in Compare, so one sort keeps one direction throughout.
        // Creating a new comparer for each sort alternates the order.
        if (m_CompareIntDirection == 1)
          m_CompareIntDirection = -1;
        else
          m_CompareIntDirection = 1;

        if (m_CompareStringDirection == 1)
          m_CompareStringDirection = -1;
        else
          m_CompareStringDirection = 1;

        m_SubItem = theSubItem;

        // The comparer is rebuilt on every construction, and false keeps case significant.
        m_StringComparer = System.StringComparer.Create(new CultureInfo(string.Empty), false);
      }
      catch (System.Exception e)
      {
        CProMessageBox.ShowError(MDataResources.eRC_Error, e.Message);
      }
    }

    /// <summary>
    /// Comparer
    /// 
    /// Two items invoke this function: x / y
    /// 
    /// return:
    ///   0 = same
    ///  -1 = x is before y
    ///   1 = x is after y
    /// </summary>
    /// <param name="theX">left item</param>
    /// <param name="theY">right item</param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public int Compare(object theX, object theY)
    {
      ListViewItem theXListViewItem = (ListViewItem)theX;
      ListViewItem theYListViewItem = (ListViewItem)theY;
      // The enum value is used as the sub-item index, so the enum order must match the column
      // order.
      string theXName = theXListViewItem.SubItems[(int)this.m_SubItem].Text;
      string theYName = theYListViewItem.SubItems[(int)this.m_SubItem].Text;

      if (m_SubItem == FormToolParameters.ColumnsEnum.SpindlesType)
      {
        return ListViewItemComparer.CompareInt(theXName, theYName);
      }
      if (m_SubItem == FormToolParameters.ColumnsEnum.Materials)
      {
        return ListViewItemComparer.CompareString(theXName, theYName);
      }
      
      // Any other column makes every pair compare equal.
      return 0;
    }

    /// <summary>
    /// Compare strings
    /// </summary>
    /// <param name="theXName"></param>
    /// <param name="theYName"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static int CompareString(object theXName, object theYName)
    {
      // When the direction is -1, the sign of the culture result is negated, which reverses the
      // order.
      return ListViewItemComparer.m_StringComparer.Compare((string)theXName, (string)theYName) *
        ListViewItemComparer.m_CompareStringDirection;
    }

    /// <summary>
    /// Compare integer
    /// </summary>
    /// <param name="theXName"></param>
    /// <param name="theYName"></param>
    /// <returns></returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    static int CompareInt(object theXName, object theYName)
    {
      // Parsing as integers puts "3" before "10" when the direction is 1, because 3 < 10 returns
      // -1. Text that is not an integer makes ToInt32 throw.
      int theX = System.Convert.ToInt32((string)theXName);
      int theY = System.Convert.ToInt32((string)theYName);

      if (theX < theY)
        return -1 * ListViewItemComparer.m_CompareIntDirection;
      else if (theX > theY)
        return ListViewItemComparer.m_CompareIntDirection;

      return 0;
    }
    }
  }
