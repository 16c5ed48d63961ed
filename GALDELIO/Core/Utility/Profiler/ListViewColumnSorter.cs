using System;
using System.Collections;
using System.Windows.Forms;
using GALDELIO.Core.Utility.Profiler;

namespace GALDELIO.Core.Utility.Profiler
{
  /// <summary>
  /// This class is an implementation of the 'IComparer' interface.
  /// </summary>
  public class ListViewColumnSorter : IComparer
  {
    /// <summary>
    /// Specifies the column to be sorted
    /// </summary>
    private int ColumnToSort;
    /// <summary>
    /// Specifies the order in which to sort (i.e. 'Ascending').
    /// </summary>
    private SortOrder OrderOfSort;
    /// <summary>
    /// Case insensitive comparer object
    /// </summary>
    private CaseInsensitiveComparer ObjectCompare;

    /// <summary>
    /// Class constructor.  Initializes various elements
    /// </summary>
    public ListViewColumnSorter()
    {
      // Initialize the column to '0'
      ColumnToSort = 0;

      // Initialize the sort order to 'none'
      OrderOfSort = SortOrder.None;

      // Initialize the CaseInsensitiveComparer object
      ObjectCompare = new CaseInsensitiveComparer();
    }
    /// <summary>
    /// This method is inherited from the IComparer interface.  It compares the two objects passed according to the type of the sorted column.
    /// </summary>
    /// <param name="x">First object to be compared</param>
    /// <param name="y">Second object to be compared</param>
    /// <returns>The result of the comparison. "0" if equal, negative if 'x' is less than 'y' and positive if 'x' is greater than 'y'</returns>
    public int Compare(object x, object y)
    {
      int compareResult;
      ListViewItem listviewX, listviewY;

      // Cast the objects to be compared to ListViewItem objects
      listviewX = (ListViewItem)x;
      listviewY = (ListViewItem)y;

      int intX, intY;
      double doubleX, doubleY;

      // Compare the two items
      switch ((ProfilingViewForm.MyColumnHeader)ColumnToSort)
      {
        // Names compare as ordinal-culture strings through String.CompareTo, so the
        // case-insensitive comparer field is never used here.
        case ProfilingViewForm.MyColumnHeader.Name: compareResult = listviewX.SubItems[ColumnToSort].Text.CompareTo(listviewY.SubItems[ColumnToSort].Text);
          break;
        // A failed parse leaves zero, so non-numeric counts sort as if they were 0.
        case ProfilingViewForm.MyColumnHeader.Count: int.TryParse(listviewX.SubItems[ColumnToSort].Text, out intX);
          int.TryParse(listviewY.SubItems[ColumnToSort].Text, out intY);
          compareResult = intX.CompareTo(intY);
          break;
        // Decimal columns parse with the current culture; text that fails parses as 0 and sorts
        // alongside real zeros.
        case ProfilingViewForm.MyColumnHeader.Total: double.TryParse(listviewX.SubItems[ColumnToSort].Text, out doubleX);
          {
            double.TryParse(listviewY.SubItems[ColumnToSort].Text, out doubleY);
            compareResult = doubleX.CompareTo(doubleY);
          }
          break;
        case ProfilingViewForm.MyColumnHeader.Mean: double.TryParse(listviewX.SubItems[ColumnToSort].Text, out doubleX);
          double.TryParse(listviewY.SubItems[ColumnToSort].Text, out doubleY);
          compareResult = doubleX.CompareTo(doubleY);
          break;
        case ProfilingViewForm.MyColumnHeader.Minimum: double.TryParse(listviewX.SubItems[ColumnToSort].Text, out doubleX);
          double.TryParse(listviewY.SubItems[ColumnToSort].Text, out doubleY);
          compareResult = doubleX.CompareTo(doubleY);
          break;
        case ProfilingViewForm.MyColumnHeader.Maximum: double.TryParse(listviewX.SubItems[ColumnToSort].Text, out doubleX);
          double.TryParse(listviewY.SubItems[ColumnToSort].Text, out doubleY);
          compareResult = doubleX.CompareTo(doubleY);
          break;
        case ProfilingViewForm.MyColumnHeader.Median: double.TryParse(listviewX.SubItems[ColumnToSort].Text, out doubleX);
          double.TryParse(listviewY.SubItems[ColumnToSort].Text, out doubleY);
          compareResult = doubleX.CompareTo(doubleY);
          break;
        // The last character is dropped as the percent sign, so "12.5%" compares as 12.5. Empty
        // text makes Substring throw, because its length would be -1.
        case ProfilingViewForm.MyColumnHeader.PercentTotal: string stringX = listviewX.SubItems[ColumnToSort].Text;
          double.TryParse(stringX.Substring(0, stringX.Length - 1), out doubleX);
          string stringY = listviewY.SubItems[ColumnToSort].Text;
          double.TryParse(stringY.Substring(0, stringY.Length - 1), out doubleY);
          compareResult = doubleX.CompareTo(doubleY);
          break;
        case ProfilingViewForm.MyColumnHeader.InterquartilRange: double.TryParse(listviewX.SubItems[ColumnToSort].Text, out doubleX);
          double.TryParse(listviewY.SubItems[ColumnToSort].Text, out doubleY);
          compareResult = doubleX.CompareTo(doubleY);
          break;
        // Column indexes with no matching header compare equal, so those columns keep whatever
        // order the sort algorithm leaves.
        default: compareResult = 0;
          break;
      }

      // Calculate correct return value based on object comparison
      if (OrderOfSort == SortOrder.Ascending)
      {
        // Ascending sort is selected, return normal result of compare operation
        return compareResult;
      }
      else if (OrderOfSort == SortOrder.Descending)
      {
        // Descending sort is selected, return negative result of compare operation
        return (-compareResult);
      }
      else
      {
        // Return '0' to indicate they are equal
        return 0;
      }
    }

    /// <summary>
    /// Gets or sets the number of the column to which to apply the sorting operation (Defaults to '0').
    /// </summary>
    public int SortColumn
    {
      // Sets which column is read and also which comparison rule applies, because the index is
      // cast to the header enum.
      set
      {
        ColumnToSort = value;
      }
      get
      {
        return ColumnToSort;
      }
    }

    /// <summary>
    /// Gets or sets the order of sorting to apply (for example, 'Ascending' or 'Descending').
    /// </summary>
    public SortOrder Order
    {
      // With SortOrder.None every pair compares equal, whatever the column.
      set
      {
        OrderOfSort = value;
      }
      get
      {
        return OrderOfSort;
      }
    }
  }
}
