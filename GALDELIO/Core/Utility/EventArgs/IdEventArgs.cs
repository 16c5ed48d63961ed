#region

using System.Runtime.InteropServices;

#endregion

namespace GALDELIO.Core.Utility.EventArgs
{
    /// <summary>
    /// EventArgs class including IDs
    /// </summary>
    [ComVisible(false)]
    public class IdEventArgs : IContracts.EventArgs.EventArgs
    {
        #region Private Field

        /// <summary>
        /// ID of this EventArgs Class
        /// </summary>
        private int myID;

        #endregion

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theID">Current ID</param>
        public IdEventArgs(int theID)
        {
            // The ID is fixed at construction; there is no setter, so every listener receiving
            // this instance sees the same value. Any int is accepted, including zero and
            // negatives.
            myID = theID;
        }

        #endregion

        #region Properties - Get

        /// <summary>
        /// ID
        /// </summary>
        public int ID
        {
            // Read-only access keeps one listener from changing the ID seen by the others.
            get { return myID; }
        }

        #endregion
    }
}
