using System;
using System.Collections.Generic;

using System.Text;
using System.Xml.Serialization;
using System.ComponentModel;


using System.Drawing.Design;

namespace GALDELIO.Core.Utility.Maths
{
    /// <summary>
    /// Representation of a rectangle in the 2D-Space (XY).
    /// </summary>
    [TypeConverter(typeof(Rect2DConverter))]
    public class Rect2D : RectangleBase
    {
        /// <summary>
        /// Bounding box is two dimensional => Rect is always 2 dimensional.
        /// </summary>
        protected override bool is3D
        {
            // This is always false, so the Z extent passed to the base stays at 0.0.
            get { return false; }
        }


        /// <summary>
        /// Default-Constructor.
        /// </summary>
        public Rect2D()
            : this(0.0, 0.0, 0.0, 0.0)
        {
        }


        /// <summary>
        /// Constructor, sets properties.
        /// </summary>
        /// <param name="theXMin">The minimal horizontal extension of the bounding box.</param>
        /// <param name="theXMax">The maximal horizontal extension of the bounding box.</param>
        /// <param name="theYMin">The minimal vertical extension of the bounding box.</param>
        /// <param name="theYMax">The maximal vertical extension of the bounding box.</param>
        public Rect2D(double theXMin, double theXMax, double theYMin, double theYMax)
            : base(theXMin, theXMax, theYMin, theYMax, 0.0, 0.0)
        {
        }


        /// <summary>
        /// Maps the bounding box to a human readable format.
        /// </summary>
        /// <returns>The string with the mapping of the bounding box.</returns>
        public override string ToString()
        {
            StringBuilder tmp = null;

            tmp = new StringBuilder("[Rect2D(");

            // The output lists the minimum corner first, then the maximum corner, each as X then
            // Y. Example: [Rect2D(0; 1)/(4; 5)].
            tmp.Append(m_XMin);
            tmp.Append("; ");
            tmp.Append(m_YMin);

            tmp.Append(")/(");
            tmp.Append(m_XMax);
            tmp.Append("; ");
            tmp.Append(m_YMax);

            tmp.Append(")]");

            return tmp.ToString();
        }


        /// <summary>
        /// Returns a deep copy of this Rect2D object.
        /// </summary>
        /// <returns>A deep copy of this Rect2D object.</returns>
        public Rect2D DeepCopy()
        {
            // The target starts at all zeros, and CopyTo then overwrites its fields.
            Rect2D tmpRect = new Rect2D();
            this.CopyTo(tmpRect);
            return tmpRect;
        }


        /// <summary>
        /// Returns a deep copy of the input object.
        /// </summary>
        /// <param name="theInput">
        /// The Rect2D to copy from.
        /// </param>
        /// <param name="theOutput">
        /// The Rect2D to copy to.
        /// </param>
        public static void DeepCopy(Rect2D theInput, ref Rect2D theOutput)
        {
            // A null input gives a null output rather than an empty rectangle.
            if(theInput != null)
            {
                theOutput = theInput.DeepCopy();
            }
            else
            {
                theOutput = null;
            }
        }


        /// <summary>
        /// Moves this 2D-Rectangle.
        /// </summary>
        /// <param name="theDX">Amount in X to move.</param>
        /// <param name="theDY">Amount in Y to move.</param>
        public void Move(double theDX, double theDY)
        {
            // Both edges on each axis shift by the same amount, so width and height do not change.
            m_XMin += theDX;
            m_XMax += theDX;
            m_YMin += theDY;
            m_YMax += theDY;
        }


        /// <summary>
        /// Checks if the input Rect is completely inside this Rect.
        /// </summary>
        /// <param name="theArea">
        /// The Rect we have to check if it is inside.
        /// </param>
        /// <returns>
        /// True if the input Rect is completely inside this Rect,
        /// False otherwise
        /// </returns>
        public bool IsInside(Rect2D theArea)
        {
            // Uses inclusive bounds, so an equal rectangle and one touching the border from inside
            // both count as inside. A null argument is not checked here.
            if((theArea.XMax <= XMax) && (theArea.XMin >= XMin) &&
               (theArea.YMax <= YMax) && (theArea.YMin >= YMin))
            {
                return true;
            }

            return false;
        }


        /// <summary>
        /// Checks if this rect overlaps another rect.
        /// </summary>
        /// <param name="theArea">
        /// The Rect we have to check if we are overlapping with.
        /// </param>
        /// <returns>
        /// True if this Rect is overlapping another Rect,
        /// False otherwise
        /// </returns>
        public bool OverlapsWith(Rect2D theArea)
        {
            // A null area never overlaps, so this returns false instead of throwing.
            if(theArea == null)
            {
                return false;
            }

            // The tests use strict comparisons, so rectangles that only share an edge or a corner
            // count as overlapping.
            if(XMin > theArea.XMax)
            {
                return false;
            }
            
            if(XMax < theArea.XMin)
            {
                return false;
            }

            if(YMin > theArea.YMax)
            {
                return false;
            }
            
            if(YMax < theArea.YMin)
            {
                return false;
            }

            return true;
        }


        /// <summary>
        /// Gets/Sets the X-coordinate of the center of the rectangle.
        /// </summary>
        [XmlIgnore]
        public double CenterX
        {
            get
            {
                return 0.5 * (m_XMin + m_XMax);
            }
            set
            {
                // Width is read before either edge is written; reading it after m_XMin changes
                // would give a wrong width. Example: X 2..6 (width 4), CenterX = 10 gives 8..12.
                double tmpWidth = Width;
                m_XMin = value - (tmpWidth * 0.5);
                m_XMax = value + (tmpWidth * 0.5);
            }
        }


        /// <summary>
        /// Gets/Sets the Y-coordinate of the center of the rectangle.
        /// </summary>
        [XmlIgnore]
        public double CenterY
        {
            get
            {
                return 0.5 * (m_YMin + m_YMax);
            }
            set
            {
                // Height is captured before the edges move, so the height stays the same. Example:
                // Y 0..2, CenterY = 5 gives 4..6.
                double tmpHeight = Height;
                m_YMin = value - (tmpHeight * 0.5);
                m_YMax = value + (tmpHeight * 0.5);
            }
        }


        /// <summary>
        /// Gets/Sets the center of this rectangle.
        /// </summary>
        [Browsable(false), XmlIgnore]
        public Point2D Center
        {
            get
            {
                // A new Point2D is built on every read, so changing the returned point does not
                // move the rectangle.
                return new Point2D(CenterX, CenterY);
            }
            // X is set before Y, and each axis keeps its own extent. The point is read through X
            // and Y, so a null value fails.
            set
            {
                CenterX = value.X;
                CenterY = value.Y;
            }
        }

        #region Edge names the product UI layer (034) reads
        public double Left { get { return XMin; } }
        public double Right { get { return XMax; } }
        public double Bottom { get { return YMin; } }
        public double Top { get { return YMax; } }
        #endregion
    }
}
