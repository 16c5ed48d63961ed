namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// The Point4D EventArgs with double number precision.
    /// </summary>
    public class Point4DEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
    {
        private double myX = 0;

        private double myY = 0;

        private double myZ = 0;

        /// <summary>
        /// Second Z value, kept separately from myZ and passed as the fourth coordinate of the
        /// point.
        /// </summary>
        private double myZ2 = 0;

        /// <summary>
        /// Stays -1 when the four-coordinate constructor is used, so callers can tell that no ID
        /// was passed.
        /// </summary>
        private int myID = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="Point4DEventArgs"/> class.
        /// </summary>
        /// <param name="theX">The X coordinate.</param>
        /// <param name="theY">The Y coordinate.</param>
        /// <param name="theZ">The Z coordinate.</param>
        /// <param name="theZ2">The Second Z coordinate.</param>
        public Point4DEventArgs(double theX, double theY, double theZ, double theZ2)
        {
            // Values are set only in the constructors, since no property has a setter, so they
            // stay fixed after construction. Argument order is X, Y, Z, then Z2.
            myX = theX;
            myY = theY;
            myZ = theZ;
            myZ2 = theZ2;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Point4DEventArgs"/> class.
        /// </summary>
        /// <param name="theX">The X coordinate.</param>
        /// <param name="theY">The Y coordinate.</param>
        /// <param name="theZ">The Z coordinate.</param>
        /// <param name="theZ2">The Second Z coordinate.</param>
        /// <param name="theID">A random ID.</param>
        public Point4DEventArgs(double theX, double theY, double theZ, double theZ2, int theID)
        {
            myX = theX;
            myY = theY;
            myZ = theZ;
            myZ2 = theZ2;
            // Any int is accepted unchecked, including -1, which then matches the default for an
            // omitted ID.
            myID = theID;
        }

        /// <summary>
        /// Gets the X coordinate.
        /// </summary>
        /// <value>The X.</value>
        public double X
        {
            get
            {
                return myX;
            }
        }

        /// <summary>
        /// Gets the Y coordinate.
        /// </summary>
        /// <value>The Y.</value>
        public double Y
        {
            get
            {
                return myY;
            }
        }

        /// <summary>
        /// Gets the Z coordinate.
        /// </summary>
        /// <value>The Z.</value>
        public double Z
        {
            get
            {
                return myZ;
            }
        }

        /// <summary>
        /// Gets the Second Z coordinate.
        /// </summary>
        /// <value>The Z2.</value>
        public double Z2
        {
            get
            {
                return myZ2;
            }
        }

        /// <summary>
        /// Gets the ID.
        /// </summary>
        /// <value>The ID.</value>
        public double ID
        {
            get
            {
                return myID;
            }
        }

        /// <summary>
        /// Gets the point.
        /// </summary>
        /// <value>The point.</value>
        public GALDELIO.Core.Utility.Point4D Point
        {
            get
            {
                // A fresh point is made on each read, in the order X, Y, Z, Z2, so changing it
                // leaves these event args unchanged. Reordering the arguments here would swap the
                // two Z values in the point.
                return (new GALDELIO.Core.Utility.Point4D(myX, myY, myZ, myZ2));
            }
        }
    }
}
