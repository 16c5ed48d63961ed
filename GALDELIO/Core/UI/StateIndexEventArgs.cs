using System;
namespace GALDELIO.Core.UI
{
    /// <summary>
    /// This class represents the EventArgs of the Schematic site component (Network)
    /// </summary>
    public class StateIndexEventArgs : EventArgs
    {
    
        /// <summary>
        /// The index is stored unchecked, so a value of -1 for no selection, or any other integer,
        /// reaches handlers as it was passed.
        /// </summary>
        private int myComboboxIndex;

        /// <summary>
        /// This property returns the combobox index
        /// </summary>
        public int State
        {
            get
            {
                return this.myComboboxIndex;
            }
        }

        /// <summary>
        /// The Constructor
        /// </summary>
        /// <param name="aIndex"></param>
        public StateIndexEventArgs(int aIndex)
        {
            this.myComboboxIndex = aIndex;
        }
    }
}
