using System;

namespace GALDELIO.Core.Utility {
    /// <summary>
    /// A point with three coordinates.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(Properties.PropertyConverter_Point3D))]
    public class Point3D : IPoint3D {
        /// <summary>
        /// Storage variable for <see cref="X"/>.
        /// </summary>
        private double m_X;
        /// <summary>
        /// Storage variable for <see cref="Y"/>.
        /// </summary>
        private double m_Y;
        /// <summary>
        /// Storage variable for <see cref="Z"/>.
        /// </summary>
        private double m_Z;

        /// <summary>
        /// Is thrown if data changes.
        /// </summary>
        [System.Xml.Serialization.XmlIgnore()]
        public EventHandler Modified;

        /// <summary>
        /// Create a new point.
        /// </summary>
        public Point3D() {
            // Goes through the setters, but no handler can be attached yet, so Modified has no
            // effect here.
            X = 0.0;
            Y = 0.0;
            Z = 0.0;
        }

        /// <summary>
        /// Create a new point.
        /// </summary>
        /// <param name="theX">X coordinate.</param>
        /// <param name="theY">Y coordinate.</param>
        /// <param name="theZ">Z coordinate.</param>
        public Point3D(double theX, double theY, double theZ) {
            X = theX;
            Y = theY;
            Z = theZ;
        }

        /// <summary>
        /// First coordinate of the point.
        /// </summary>
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.TypeConverter(typeof(Properties.DoubleTypeConverter))]
        public double X {
            get { return m_X; }
            set { m_X = value; raiseModified(); }
        }

        /// <summary>
        /// Second coordinate of the point.
        /// </summary>
        [System.ComponentModel.TypeConverter(typeof(Properties.DoubleTypeConverter))]
        [System.ComponentModel.NotifyParentProperty(true)]
        public double Y {
            get { return m_Y; }
            set { m_Y = value; raiseModified(); }
        }

        /// <summary>
        /// Third coordinate of the point.
        /// </summary>
        [System.ComponentModel.NotifyParentProperty(true)]
        [System.ComponentModel.TypeConverter(typeof(Properties.DoubleTypeConverter))]
        public double Z {
            get { return m_Z; }
            set { m_Z = value; raiseModified(); }
        }

        /// <summary>
        /// Set new coordinates for the point,
        /// </summary>
        /// <param name="theX">New first coordinate.</param>
        /// <param name="theY">New second coordinate.</param>
        /// <param name="theZ">New third coordinate.</param>
        public void SetCoords(double theX, double theY, double theZ) {
            // Writes the fields directly, so unlike the property setters this does not raise
            // Modified.
            m_X = theX;
            m_Y = theY;
            m_Z = theZ;
        }

        public Point2D ToPoint2D() {
            // Z is dropped.
            return new Point2D(m_X, m_Y);
        }

        /// <summary>
        /// Create a true copy of the point.
        /// </summary>
        /// <returns>A point with the same values but not a reference to the old one.</returns>
        public IPoint3D DeepCopy() {
            // The copy starts with no Modified subscribers. Only the coordinates are carried over.
            Point3D p  = new Point3D();
            p.X = m_X;
            p.Y = m_Y;
            p.Z = m_Z;
            return p;
        }

        /// <summary>
        /// If any of the values are changed, this method is called.
        /// </summary>
        void raiseModified() {
            // With no subscribers, a change is silent.
            if (Modified != null)
                Modified(this, new System.EventArgs());
        }

        /// <summary>
        /// Convert the object to a string.
        /// </summary>
        /// <returns>Text representation of the point.</returns>
        public override string ToString() {
            // Six decimals are formatted with the current culture. The delimiters come from the
            // type converter, so this text stays in step with its parsing.
            return String.Format("{0}{1:F6}{2}{3:F6}{4}{5:F6}{6}",
                Properties.PropertyConverter_Point3D.DelimeterStrings[0],
                m_X,
                Properties.PropertyConverter_Point3D.DelimeterStrings[1],
                m_Y,
                Properties.PropertyConverter_Point3D.DelimeterStrings[2],
                m_Z,
                Properties.PropertyConverter_Point3D.DelimeterStrings[3]
                );
        }

        /// <summary>
        /// Determine the sign of a value.
        /// </summary>
        /// <param name="theValue">Value to check .</param>
        /// <returns>1 if the value is positive, otherwise 0.</returns>
        private ulong getSign(double theValue) {
            // Zero counts as positive. NaN compares false and so counts as negative.
            return theValue >= 0.0 ? 1ul : 0ul;
        }

        /// <summary>
        /// Hash value of the point.
        /// </summary>
        /// <returns>Whole number where the last digit gives the signs and the digits before hold the coordinates in steps of 1/10000.</returns>
        public ulong HashValue() {
            // Bit flags for the signs: X adds 4, Y adds 2, Z adds 1, and zero counts as positive.
            // For example, (1.5, -2, 0.25) gives s = 5.
            ulong s = getSign(m_X) * 4ul + getSign(m_Y) * 2ul + getSign(m_Z);
            // Coordinates are truncated to steps of 1/10000 and stored without sign. For the
            // example, x = 15000, y = 20000 and z = 2500.
            ulong x = (ulong)(Math.Abs(m_X) * 10000);
            ulong y = (ulong)(Math.Abs(m_Y) * 10000);
            ulong z = (ulong)(Math.Abs(m_Z) * 10000);
            // Places X from digit 14 up, Y from digit 8 and Z from digit 1, with the sign flags in
            // the last digit. The example gives 1500000000000000000 + 2000000000000 + 25000 + 5.
            return s + x * 100000000000000ul + y * 100000000ul + z * 10ul;
        }

        /// <summary>
        /// Set the coordinates to the ones coded in the given hash value.
        /// </summary>
        /// <param name="theHashValue">Hash value to decode.</param>
        public void FromHash(ulong theHashValue) {
            // The last decimal digit holds the sign flags written by HashValue.
            ulong s = theHashValue % 10;
            double xSign;
            double ySign;
            double zSign;

            ulong x = theHashValue / 100000000000000ul;
            ulong y = (theHashValue / 100000000) % 1000000;
            ulong z = (theHashValue / 10) % 10000000;

            // Sign flags below 4 mean the X bit (4) is not set.
            if (s < 4) {
                xSign = -1.0;
            } else {
                xSign = 1.0;
            }

            // Bit 2 of the flags holds the sign of Y.
            if ((s % 4) > 1) {
                ySign = 1.0;
            } else {
                ySign = -1.0;
            }

            // Bit 1 of the flags holds the sign of Z.
            if (s % 2 != 0) {
                zSign = 1.0;
            } else {
                zSign = -1.0;
            }

            // Writes the fields directly, so Modified is not raised.
            m_X = (double)x / 10000 * xSign;
            m_Y = (double)y / 10000 * ySign;
            m_Z = (double)z / 10000 * zSign;
        }

        /// <summary>
        /// Determine the euclidean distance to another point.
        /// </summary>
        /// <param name="theOtherPoint">Point to check.</param>
        /// <returns>Distance value.</returns>
        public double DistanceTo(Point3D theOtherPoint) {
            // A missing point yields NaN rather than an exception.
            if (theOtherPoint == null) {
                return double.NaN;
            } else {
                return Math.Sqrt((theOtherPoint.X - X) * (theOtherPoint.X - X) + (theOtherPoint.Y - Y) * (theOtherPoint.Y - Y) + (theOtherPoint.Z - Z) * (theOtherPoint.Z - Z));
            }
        }

        /// <summary>
        /// Determine the max distance in one coordinate to another point.
        /// </summary>
        /// <param name="theOtherPoint">Point to check.</param>
        /// <returns>Distance value.</returns>
        public double ChebyshevDistanceTo(Point3D theOtherPoint) {
            if (theOtherPoint == null) {
                return double.NaN;
            } else {
                return Math.Max(Math.Abs(theOtherPoint.X - X), Math.Max(Math.Abs(theOtherPoint.Y - Y), Math.Abs(theOtherPoint.Z - Z)));
            }
        }

        public double Dot(Point3D theOtherPoint) {
            // A missing point yields 0, unlike the distance methods, which yield NaN.
            return theOtherPoint == null ? 0.0 : X * theOtherPoint.X + Y * theOtherPoint.Y + Z * theOtherPoint.Z;
        }

        /// <summary>
        /// Either operand being null throws NullReferenceException. The result is a new point, and
        /// neither operand is changed.
        /// </summary>
        public static Point3D operator +(Point3D thePoint1, Point3D thePoint2) {
            return new Point3D(thePoint1.X + thePoint2.X, thePoint1.Y + thePoint2.Y, thePoint1.Z + thePoint2.Z);
        }

        public static Point3D operator -(Point3D thePoint1, Point3D thePoint2) {
            return new Point3D(thePoint1.X - thePoint2.X, thePoint1.Y - thePoint2.Y, thePoint1.Z - thePoint2.Z);
        }
    }
}
