/*
 * Stores an axis-aligned box as min/max extents on X, Y and Z, where the derived class's is3D
 * decides whether Z takes part in the sign, containment and emptiness tests. Containment overloads
 * for 2D, 4D and raw coordinates all funnel into the epsilon-based Point3D test. The Enwrap
 * methods grow only the X and Y extents. The Z extents are set only through the constructor or
 * CopyTo.
 */
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Utility.Maths
{
    public abstract class RectangleBase
    {
        #region private static members and methods...

        // Tolerance to check if rectangle is empty
        protected static double _EmptyTolerance;

        #endregion

        #region protected members

        protected double m_XMin;
        protected double m_XMax;
        protected double m_YMin;
        protected double m_YMax;
        protected double m_ZMin;
        protected double m_ZMax;

        /// <summary>
        /// When false, the Z extents are ignored by AreAllValuesPositive, IsInside and IsVoid.
        /// </summary>
        protected abstract bool is3D { get; }

        public double XMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_XMin; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_XMin = value;
            }
        }

        public double XMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_XMax; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_XMax = value;
            }
        }

        public double YMin
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_YMin; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_YMin = value;
            }
        }

        public double YMax
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_YMax; }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                m_YMax = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected RectangleBase(double theXMin, double theXMax, double theYMin, double theYMax, double theZMin, double theZMax)
        {
            m_XMin = theXMin;
            m_XMax = theXMax;
            m_YMin = theYMin;
            m_YMax = theYMax;
            m_ZMin = theZMin;
            m_ZMax = theZMax;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CopyTo(RectangleBase aOutput)
        {
            if (aOutput != null)
            {
                aOutput.m_XMin = m_XMin;
                aOutput.m_XMax = m_XMax;
                aOutput.m_YMin = m_YMin;
                aOutput.m_YMax = m_YMax;
                aOutput.m_ZMin = m_ZMin;
                aOutput.m_ZMax = m_ZMax;
            }
        }

        #endregion

        #region public methods and properties...

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool AreAllValuesPositive()
        {
            if (!(m_XMin >= 0) || !(m_XMax >= 0) || !(m_YMin >= 0) || !(m_YMax >= 0))
                return false;
            if (is3D)
                return m_ZMax >= 0 && m_ZMin >= 0;
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInside(Point3D thePoint, double theEpsilon)
        {
            if (!(thePoint.X + theEpsilon >= m_XMin))
                return false;
            if (!(thePoint.X - theEpsilon <= m_XMax))
                return false;
            if (!(thePoint.Y + theEpsilon >= m_YMin))
                return false;
            if (!(thePoint.Y - theEpsilon <= m_YMax))
                return false;
            if (is3D)
            {
                if (!(thePoint.Z + theEpsilon >= m_ZMin))
                    return false;
                return thePoint.Z - theEpsilon <= m_ZMax;
            }
            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInside(Point3D thePoint)
        {
            return IsInside(thePoint, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInside(Point4D thePoint)
        {
            return IsInside(new Point3D(thePoint.X, thePoint.Y, thePoint.Z));
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInside(Point2D thePoint)
        {
            return IsInside(thePoint, 0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInside(Point2D thePoint, double theEpsilon)
        {
            // Using m_ZMin as Z makes the Z test pass for a 3D box whenever m_ZMin <= m_ZMax and
            // theEpsilon is not negative, so in that case only X and Y decide the result.
            return IsInside(new Point3D(thePoint.X, thePoint.Y, m_ZMin), theEpsilon);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsInside(double theX_mm, double theY_mm)
        {
            return IsInside(new Point2D(theX_mm, theY_mm));
        }

        /// <summary>
        /// Determines whether the specified Rectangle is a void rectangle, ie. all of its extents are within the empty tolerance.
        /// </summary>
        /// <returns>
        /// TRUE if it's a void rectangle, otherwise FALSE
        /// </returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool IsVoid()
        {
            if (!(System.Math.Abs(m_XMax - m_XMin) < _EmptyTolerance))
                return false;
            if (!(System.Math.Abs(m_YMax - m_YMin) < _EmptyTolerance))
                return false;
            if (is3D)
                return System.Math.Abs(m_ZMax - m_ZMin) < _EmptyTolerance;
            return true;
        }

        /// <summary>
        /// Not an absolute value, so it is negative when XMin exceeds XMax.
        /// </summary>
        public double Width
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_XMax - m_XMin; }
        }

        public double Height
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return m_YMax - m_YMin; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnwrapTheRect(Rect2D theRectangle)
        {
            XMin = System.Math.Min(theRectangle.XMin, XMin);
            XMax = System.Math.Max(theRectangle.XMax, XMax);
            YMin = System.Math.Min(theRectangle.YMin, YMin);
            YMax = System.Math.Max(theRectangle.YMax, YMax);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EnwrapThePoint(Point2D thePoint)
        {
            XMin = System.Math.Min(thePoint.X, XMin);
            XMax = System.Math.Max(thePoint.X, XMax);
            YMin = System.Math.Min(thePoint.Y, YMin);
            YMax = System.Math.Max(thePoint.Y, YMax);
        }

        #endregion

        #region private members and methods...

        [MethodImpl(MethodImplOptions.NoInlining)]
        static RectangleBase()
        {
            _EmptyTolerance = 1e-9;
        }

        #endregion
    };
}
