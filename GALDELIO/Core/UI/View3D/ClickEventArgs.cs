/*
 * Carries a clicked point as three double coordinates plus two integer pixel coordinates. The
 * values are set once by a constructor and exposed only through read-only properties, so an
 * instance never changes after creation.
 */
using System;
using GALDELIO.Core.IContracts.EventArgs;

namespace GALDELIO.Core.UI.View3D
{
    public class ClickEventArgs : GALDELIO.Core.IContracts.EventArgs.EventArgs
    {
        private double myX;
        private double myY;
        private double myZ;

        private int   myXPix;
        private int   myYPix;

        /// <summary>
        /// Pixel coordinates are set to 0 here, so a handler cannot tell a click at pixel (0,0)
        /// from one created without pixel data.
        /// </summary>
        public ClickEventArgs (double theX, double theY, double theZ)
        {
            myX = theX;
            myY = theY;
            myZ = theZ;
            myXPix = 0;
            myYPix = 0;
        }

        public ClickEventArgs (double theX, double theY, double theZ, int theXPix, int theYPix)
        {
            myX = theX;
            myY = theY;
            myZ = theZ;
            myXPix = theXPix;
            myYPix = theYPix;
        }
        public double X
        {
            get
            {
                return myX;
            }
        }

        public double Y
        {
            get
            {
                return myY;
            }
        }
        public double Z
        {
            get
            {
                return myZ;
            }
        }

        public int XPixel
        {
            get
            {
                return myXPix;
            }
        }

        public int YPixel
        {
            get
            {
                return myYPix;
            }
        }
    }
}
