/*
 * Shows a statistics object and its input in two property grids beside a list of rows that outside
 * code fills through StatisticsList. The constructor builds the controls, then attaches one
 * comparer as the list's sorter. Each header click sets that comparer's column and direction to
 * match the list's Sorting value, then sorts again.
 */
using System;

using System.Windows.Forms;

namespace GALDELIO.CAAManager
{
    public partial class ControlStatisticsForSelectedData : UserControl
    {
        public ControlStatisticsForSelectedData()
        {
            InitializeComponent();
            m_ListViewItemComparer = new GALDELIO.CAAManager.UI.ListViewItemComparer();
            // Must follow InitializeComponent, which creates the list this sorter is attached to.
            this.listViewStatistics.ListViewItemSorter = m_ListViewItemComparer;
        }

        public StatisticsObject Statistics
        {
            set
            {
                propertyGridStatistics.SelectedObject = value;
            }
        }

        public StatisticsInput InputOfStatistics
        {
            set
            {
                propertyGridStatisticsInput.SelectedObject = value;
            }
        }

        public ListView StatisticsList
        {
            get
            {
                return listViewStatistics;
            }
        }

        private void listViewStatistics_ColumnClick(object sender, ColumnClickEventArgs theEventArgs)
        {
            // Clicking the column already sorted flips direction: Ascending becomes Descending,
            // and Descending or None becomes Ascending.
            if (theEventArgs.Column == m_ListViewItemComparer.Column)
            {
                if (this.listViewStatistics.Sorting == SortOrder.Ascending)
                {
                    m_ListViewItemComparer.IsAscending = false;
                    this.listViewStatistics.Sorting = SortOrder.Descending;
                }
                else
                {
                    m_ListViewItemComparer.IsAscending = true;
                    this.listViewStatistics.Sorting = SortOrder.Ascending;
                }
           }
           else
           {
                // A newly clicked column always starts ascending.
                m_ListViewItemComparer.IsAscending = true;
                m_ListViewItemComparer.Column = theEventArgs.Column;
                this.listViewStatistics.Sorting = SortOrder.Ascending;               
           }
           this.listViewStatistics.ListViewItemSorter = m_ListViewItemComparer;
           this.listViewStatistics.Sort();
        }
    }
}
