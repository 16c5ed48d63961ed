using System;
using System.Windows.Forms;
namespace GALDELIO.Core.UI
{
    /// <summary>
    /// This class represents the Eventargs of the listview 
    /// </summary>
    public class ListViewEventArgs : EventArgs
    {
        
        /// <summary>
        /// The list view is held by reference and never replaced, so handlers see its current
        /// contents, not those at the time of the event.
        /// </summary>
        private ListView myListview;

        /// <summary>
        /// This property returns the listview
        /// </summary>
        public ListView ListView
        {
            get
            {
                return this.myListview;
            }
        }
        /// <summary>
        /// The Constructor
        /// </summary>
        public ListViewEventArgs(ListView aListView)
        {
            this.myListview = aListView;
        }
    }
}
