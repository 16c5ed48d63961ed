using System;
using System.Collections;
using System.Globalization;
using System.Windows.Forms;

namespace GALDELIO.CAAManager.UI
{
    /// <summary>
    /// Sorts list view rows by the text of one column: as numbers when both texts are numbers,
    /// else as text.
    /// </summary>
    public class ListViewItemComparer : IComparer
    {
        public int Column { get; set; }

        public bool IsAscending { get; set; } = true;

        public int Compare(object theFirst, object theSecond)
        {
            string aFirst = cellText((ListViewItem)theFirst);
            string aSecond = cellText((ListViewItem)theSecond);
            double aFirstValue, aSecondValue;
            int aResult = double.TryParse(aFirst, NumberStyles.Float, CultureInfo.CurrentCulture, out aFirstValue)
                && double.TryParse(aSecond, NumberStyles.Float, CultureInfo.CurrentCulture, out aSecondValue)
                ? aFirstValue.CompareTo(aSecondValue)
                : String.Compare(aFirst, aSecond, StringComparison.CurrentCulture);
            return IsAscending ? aResult : -aResult;
        }

        private string cellText(ListViewItem theItem)
        {
            return Column < theItem.SubItems.Count ? theItem.SubItems[Column].Text : string.Empty;
        }
    }
}
