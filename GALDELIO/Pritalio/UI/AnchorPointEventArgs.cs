/*
 * Carries an object id, handed to the IdEventArgs base, together with a pair of coordinates. Both
 * coordinates are set once in the constructor and are exposed read-only through X and Y.
 */
using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.UI
{
    public class AnchorPointEventArgs : IdEventArgs
    {
        [System.Runtime.CompilerServices.MethodImplAttribute(
            System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public AnchorPointEventArgs(int theObjectID, double theX, double theY)
            : base(theObjectID)
        {
            myX = theX;
            myY = theY;
        }

        public double X
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return myX;
            }
        }

        public double Y
        {
            [System.Runtime.CompilerServices.MethodImplAttribute(
                System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return myY;
            }
        }

        /// <summary>
        /// Backing fields for X and Y. Only the constructor assigns them, so the values stay fixed
        /// for the life of the event args.
        /// </summary>
        private double myX;
        private double myY;
    }
}
