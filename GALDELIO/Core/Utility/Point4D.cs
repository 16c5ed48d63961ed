/*
 * A mutable point with four coordinates (X, Y, Z, Z2), where NaN marks a coordinate that has not
 * been set. The property setters, SetCoords and Clear raise Modified after changing the state, but
 * the constructors write the fields directly and raise nothing. IsValid checks only X and Y, so a
 * point built with the three-argument constructor (Z2 = NaN) can still be valid.
 */
using System;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Core.Utility
{
    public class Point4D : IPoint4D
    {
        #region Protected Member
        protected double m_X;
        protected double m_Y;
        protected double m_Z;
        protected double m_Z2;
        #endregion

        #region Public Property
        [LocalizedDescription("PR_X_COORD_DESCR", "GALDELIO.Core.Utility.Point2D")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Length)]
        [DefaultValue(Double.MinValue)]
        [NotifyParentProperty(true)]
        public double X
        {
            get { return m_X; }
            set
            {
                m_X = value;
                raiseModified();
            }
        }

        [LocalizedDescription("PR_Y_COORD_DESCR", "GALDELIO.Core.Utility.Point2D")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Length)]
        [DefaultValue(Double.MinValue)]
        [NotifyParentProperty(true)]
        public double Y
        {
            get { return m_Y; }
            set
            {
                m_Y = value;
                raiseModified();
            }
        }

        [LocalizedDescription("PR_Z_COORD_DESCR", "GALDELIO.Core.Utility.Point3D")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Length)]
        [DefaultValue(Double.MinValue)]
        [NotifyParentProperty(true)]
        public double Z
        {
            get { return m_Z; }
            set
            {
                m_Z = value;
                raiseModified();
            }
        }

        [LocalizedDescription("PR_Z_COORD_DESCR", "GALDELIO.Core.Utility.Point3D")]
        [TypeConverter(typeof(DoubleTypeConverter))]
        [MeasureType(MeasureType.Length)]
        [DefaultValue(Double.MinValue)]
        [NotifyParentProperty(true)]
        public double Z2
        {
            get { return m_Z2; }
            set
            {
                m_Z2 = value;
                raiseModified();
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Writes all four fields first and then raises Modified once. Setting the four properties
        /// one by one would raise it four times.
        /// </summary>
        public void SetCoords(double theX, double theY, double theZ, double theZ2)
        {
            m_X = theX;
            m_Y = theY;
            m_Z = theZ;
            m_Z2 = theZ2;
            raiseModified();
        }

        #endregion

        #region Construction

        /// <summary>
        /// Every coordinate starts as NaN, so IsValid returns false until both X and Y are
        /// assigned.
        /// </summary>
        public Point4D()
        {
            m_X = Double.NaN;
            m_Y = Double.NaN;
            m_Z = Double.NaN;
            m_Z2 = Double.NaN;
        }

        public Point4D(double theX, double theY, double theZ, double theZ2)
        {
            m_X = theX;
            m_Y = theY;
            m_Z = theZ;
            m_Z2 = theZ2;
        }

        public Point4D(double theX, double theY, double theZ)
        {
            m_X = theX;
            m_Y = theY;
            m_Z = theZ;
            m_Z2 = Double.NaN;
        }

        #endregion


        #region IPoint4D Members

        public bool IsValid()
        {
            // NaN fails every comparison, so it needs this explicit check: the MinValue test below
            // would not catch it.
            if (Double.IsNaN(m_X) || Double.IsNaN(m_Y))
            {
                return false;
            }
            else if (m_X <= Double.MinValue || m_Y <= Double.MinValue)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Resets the point to the state the parameterless constructor gives and notifies
        /// subscribers, unlike the constructor.
        /// </summary>
        public void Clear()
        {
            m_X = Double.NaN;
            m_Y = Double.NaN;
            m_Z = Double.NaN;
            m_Z2 = Double.NaN;
            raiseModified();
        }
        #endregion
        
        #region IPointBase Members

        public Point2D ToPoint2D()
        {
            // Z and Z2 are dropped.
            return new Point2D(m_X, m_Y);
        }

        #endregion
        /// <summary>
        /// A public delegate field rather than an event, so outside code can also assign or invoke
        /// it. XmlIgnore keeps it out of XML serialization.
        /// </summary>
        [XmlIgnore]
        public EventHandler Modified;
        private void raiseModified()
        {
            // With no subscribers nothing happens.
            if (Modified != null) Modified(this, new System.EventArgs());
        }

        public static Point4D Zero
        {
            // Builds a new instance on each call, so a caller that changes the result does not
            // affect the next caller.
            get { return new Point4D(0, 0, 0, 0); }
        }

        public override string ToString()
        {
            // The output looks like "(1 2 3 NaN)" for new Point4D(1, 2, 3). The numbers use the
            // current culture's formatting.
            StringBuilder theToString = new StringBuilder("(");
            theToString.Append(m_X);
            theToString.Append(" ");
            theToString.Append(m_Y);
            theToString.Append(" ");
            theToString.Append(m_Z);
            theToString.Append(" ");
            theToString.Append(m_Z2);
            theToString.Append(")");
            return theToString.ToString();
        }

        /// <summary>
        /// thePoint must not be null. Because each coordinate goes through a setter, the target
        /// raises its own Modified four times.
        /// </summary>
        public void CopyValuesTo(ref Point4D thePoint)
        {
            thePoint.X = m_X;
            thePoint.Y = m_Y;
            thePoint.Z = m_Z;
            thePoint.Z2 = m_Z2;
        }

        public IPoint4D DeepCopy()
        {
            // The new instance has no Modified subscribers, so the setter calls below raise
            // nothing.
            Point4D thePoint4d = new Point4D();
            thePoint4d.X = m_X;
            thePoint4d.Y = m_Y;
            thePoint4d.Z = m_Z;
            thePoint4d.Z2 = m_Z2;
            return thePoint4d;
        }
    }
}
