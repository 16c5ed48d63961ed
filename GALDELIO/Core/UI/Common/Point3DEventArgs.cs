namespace GALDELIO.Core.UI.Common
{
    /// <summary>
    /// The Point3D EventArgs with double number precision.
    /// </summary>
    public class Point3DEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
    {
        private double myX = 0;

        private double myY = 0;

        private double myZ = 0;
        /// <summary>
        /// Stays -1 when the three-coordinate constructor is used, so callers can tell that no ID
        /// was passed.
        /// </summary>
        private int myID = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="Point3DEventArgs"/> class.
        /// </summary>
        /// <param name="theX">The X coordinate.</param>
        /// <param name="theY">The Y coordinate.</param>
        /// <param name="theZ">The Z coordinate.</param>
        public Point3DEventArgs(double theX, double theY, double theZ)
        {
            // The coordinates are set only here or in the other constructor, since the properties
            // have no setters, so the values never change after construction.
            myX = theX;
            myY = theY;
            myZ = theZ;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Point3DEventArgs"/> class.
        /// </summary>
        /// <param name="theX">The X coordinate.</param>
        /// <param name="theY">The Y coordinate.</param>
        /// <param name="theZ">The Z coordinate.</param>
        /// <param name="theID">A random ID.</param>
        public Point3DEventArgs(double theX, double theY, double theZ, int theID)
        {
            myX = theX;
            myY = theY;
            myZ = theZ;
            // Any int is accepted unchecked, including -1, which then cannot be told apart from
            // the default.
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
        public GALDELIO.Core.Utility.Point3D Point
        {
            get
            {
                // A new point is built from the stored doubles on every read, so changing the
                // returned point never changes these event args.
                return (new GALDELIO.Core.Utility.Point3D(myX, myY, myZ));
            }
        }
    }
}
