using System;

using System.Windows.Forms;
namespace GALDELIO.Core.UI
{
    /// <summary>
    /// This class represents the Eventargs of a listviewitem
    /// </summary>
    public class ListViewItemEventArgs : EventArgs
    {
      
        /// <summary>
        /// The item is held by reference, so changes a handler makes to it show in its list view;
        /// it may be null.
        /// </summary>
        private ListViewItem myListViewItem;

        /// <summary>
        /// This Property returns the ListViewItem
        /// </summary>
        public ListViewItem ListViewItem
        {
            get
            {
                return this.myListViewItem;
            }
        }
        /// <summary>
        /// The Constructor
        /// </summary>
        public ListViewItemEventArgs(ListViewItem aListViewItem)
        {
            this.myListViewItem = aListViewItem;
        }
    }
}
