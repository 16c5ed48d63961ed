using System;
namespace GALDELIO.Core.UI
{
    /// <summary>
    /// This class represents the Eventargs of a checkbox
    /// </summary>
    public class CheckStateEventArgs : EventArgs
    {
        /// <summary>
        /// The state is fixed when the event is raised and has no setter, so later changes to the
        /// checkbox are not reflected here.
        /// </summary>
        private bool myCheckboxState;
        /// <summary>
        /// This property returns the state of the checkbox
        /// </summary>
        public bool CheckState
        {
            get
            {
                return this.myCheckboxState;
            }
        }


        /// <summary>
        /// The Contructors
        /// </summary>
        /// <param name="aState"></param>
        public CheckStateEventArgs(bool aState)
        {
            this.myCheckboxState = aState;
        }

    }
}
