using System;

using System.Windows.Forms;
namespace GALDELIO.Core.UI
{
    /// <summary>
    /// This class represents the Eventargs of the schematic layout management
    /// </summary>
    public class LayoutEventArgs : EventArgs
    {
     
        /// <summary>
        /// Storage variables
        /// </summary>
        private ListBox myListBox;


        /// <summary>
        /// Both fields are set only in the constructor and never checked for null, so handlers may
        /// receive a null name or list box.
        /// </summary>
        private string myLayoutName;

        /// <summary>
        /// This property returns the listbox
        /// </summary>
        public ListBox ListBox
        {
            get
            {
                return this.myListBox;
            }
        }

        /// <summary>
        /// This property returns the layout name
        /// </summary>
        public string LayoutName
        {
            get
            {
                return this.myLayoutName;
            }
        }

        /// <summary>
        /// The Constructor
        /// </summary>
        public LayoutEventArgs(string LayoutName, ListBox ListBox)
        {
            // The list box is held by reference, so handlers act on the live control rather than a
            // snapshot of its items.
            this.myListBox = ListBox;
            this.myLayoutName = LayoutName;

        }
    }
}
