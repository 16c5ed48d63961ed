using System.Runtime.InteropServices;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.Utility.EventArgs
{
    /// <summary>
    /// Event arguments for notifiation of a double change.
    /// </summary>
    [ComVisible(false)]
    public class DoubleEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
    {
        #region fields

        /// <summary>
        /// Set only in the constructor and exposed read-only, so every listener handling the same
        /// event sees the same value.
        /// </summary>
        private double myValue;

        #endregion

        #region Constructor + Destructor

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="theValue">Value</param>
        public DoubleEventArgs(double theValue)
        {
            // Stored as given; NaN and infinity are not rejected here.
            myValue = theValue;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <value>The value.</value>
        public double Value
        {
            get { return myValue; }
        }

        #endregion
    }
}
