using System;
using System.Xml.Serialization;
using GALDELIO.Core.Utility.Maths;

namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// A point with two coordinates; a new point without coordinates is not valid (NaN).
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(Properties.PointTypeConverter))]
    public class Point2D
    {
        protected double m_X;
        protected double m_Y;

        [XmlIgnore]
        public EventHandler Modified;

        public event EventHandler Changed
        {
            add { Modified += value; }
            remove { Modified -= value; }
        }

        public Point2D()
        {
            m_X = Double.NaN;
            m_Y = Double.NaN;
        }

        public Point2D(double theX, double theY)
        {
            m_X = theX;
            m_Y = theY;
        }

        public Point2D(Point2D thePoint) : this(thePoint.X, thePoint.Y) { }

        public Point2D(Point3D thePoint) : this(thePoint.X, thePoint.Y) { }

        public Point2D(Point4D thePoint) : this(thePoint.X, thePoint.Y) { }

        public double X
        {
            get { return m_X; }
            set { m_X = value; raiseModified(); }
        }

        public double Y
        {
            get { return m_Y; }
            set { m_Y = value; raiseModified(); }
        }

        public static Point2D Zero
        {
            get { return new Point2D(0, 0); }
        }

        [XmlIgnore]
        public bool IsSet
        {
            get { return IsValid(); }
        }

        public bool IsValid()
        {
            return !(Double.IsNaN(m_X) || Double.IsNaN(m_Y) || m_X <= Double.MinValue || m_Y <= Double.MinValue);
        }

        /// <summary>As IsValid(); with theZeroIsInvalid the origin (0, 0) does not count as valid.</summary>
        public bool IsValid(bool theZeroIsInvalid)
        {
            return IsValid() && !(theZeroIsInvalid && m_X == 0 && m_Y == 0);
        }

        public static bool IsValid(Point2D thePoint)
        {
            return thePoint != null && thePoint.IsValid();
        }

        public void Clear()
        {
            SetCoords(Double.NaN, Double.NaN);
        }

        public void SetCoords(double theX, double theY)
        {
            m_X = theX;
            m_Y = theY;
            raiseModified();
        }

        public void Set(double theX, double theY)
        {
            SetCoords(theX, theY);
        }

        public void Assign(Point2D thePoint)
        {
            SetCoords(thePoint.X, thePoint.Y);
        }

        public void CopyFrom(Point2D thePoint)
        {
            SetCoords(thePoint.X, thePoint.Y);
        }

        public void CopyTo(Point2D thePoint)
        {
            thePoint.SetCoords(m_X, m_Y);
        }

        public void CopyValuesTo(ref Point2D thePoint)
        {
            thePoint.SetCoords(m_X, m_Y);
        }

        /// <summary>Copies the coordinates of theSource into theTarget; nothing when either is null.</summary>
        public static void DeepCopyValues(Point2D theSource, Point2D theTarget)
        {
            if (theSource != null && theTarget != null)
                theTarget.SetCoords(theSource.X, theSource.Y);
        }

        public bool AreAllValuesPositive(bool theZeroIsPositive)
        {
            return theZeroIsPositive ? (m_X >= 0 && m_Y >= 0) : (m_X > 0 && m_Y > 0);
        }

        public double DistanceTo(Point2D theOtherPoint)
        {
            return theOtherPoint == null ? double.NaN : Math.Sqrt(DistanceSqr(this, theOtherPoint));
        }

        public double Distance(Point2D theOtherPoint)
        {
            return DistanceTo(theOtherPoint);
        }

        public static double Distance(Point2D thePoint1, Point2D thePoint2)
        {
            return thePoint1.DistanceTo(thePoint2);
        }

        public static double DistanceSqr(Point2D thePoint1, Point2D thePoint2)
        {
            double dx = thePoint2.X - thePoint1.X;
            double dy = thePoint2.Y - thePoint1.Y;
            return dx * dx + dy * dy;
        }

        public double ChebyshevDistanceTo(Point2D theOtherPoint)
        {
            return theOtherPoint == null ? double.NaN : Math.Max(Math.Abs(theOtherPoint.X - m_X), Math.Abs(theOtherPoint.Y - m_Y));
        }

        /// <summary>Distance to the line y = theSlope * x + theIntercept.</summary>
        public double DistanceToLine(double theSlope, double theIntercept)
        {
            return Math.Abs(theSlope * m_X - m_Y + theIntercept) / Math.Sqrt(theSlope * theSlope + 1.0);
        }

        /// <summary>Mirrors thePoint on the axis through theAxisPoint1 and theAxisPoint2.</summary>
        public static Point2D MirrorPoint(Point2D thePoint, Point2D theAxisPoint1, Point2D theAxisPoint2)
        {
            return new Segment2D(theAxisPoint1, theAxisPoint2).MirrorPoint(thePoint);
        }

        public Point2D Translated(Vector2D theVector)
        {
            return this + theVector;
        }

        public static Point2D operator +(Point2D thePoint, Vector2D theVector)
        {
            return new Point2D(thePoint.X + theVector.X, thePoint.Y + theVector.Y);
        }

        public static Point2D operator +(Point2D thePoint1, Point2D thePoint2)
        {
            return new Point2D(thePoint1.X + thePoint2.X, thePoint1.Y + thePoint2.Y);
        }

        public static Point2D operator -(Point2D thePoint1, Point2D thePoint2)
        {
            return new Point2D(thePoint1.X - thePoint2.X, thePoint1.Y - thePoint2.Y);
        }

        public static Point2D operator *(double theFactor, Point2D thePoint)
        {
            return new Point2D(theFactor * thePoint.X, theFactor * thePoint.Y);
        }

        public static Point2D operator *(Point2D thePoint, double theFactor)
        {
            return theFactor * thePoint;
        }

        public static Point2D operator /(Point2D thePoint, double theDivisor)
        {
            return new Point2D(thePoint.X / theDivisor, thePoint.Y / theDivisor);
        }

        public override string ToString()
        {
            return String.Format("({0}; {1})", m_X, m_Y);
        }

        private void raiseModified()
        {
            if (Modified != null) Modified(this, System.EventArgs.Empty);
        }
    }
}
