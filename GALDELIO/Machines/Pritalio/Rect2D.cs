using System;
using System.ComponentModel;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.InteropServices;

using GALDELIO.Core.Utility;

namespace GALDELIO.Machines.Pritalio
{
    /// <summary>
    /// The converter lets a property editor show and edit a Rect3D as text. XmlInclude lets a
    /// Rect3D be serialized wherever a Rect2D is declared.
    /// </summary>
    [TypeConverter(typeof( Rect2DConverter))]
    [ComVisible(false)]
    [XmlInclude(typeof(Rect3D))]
    public class Rect2D
    {
	#region Fields

		/// <summary>
		/// Extents whose absolute difference is below this count as zero in IsVoid. It is shared by
		/// Rect3D for the Z extent.
		/// </summary>
		protected static double _EmptyTolerance = 0.000000001;
        /// <summary>
        /// The fields are protected so that Rect3D.ToString can read them directly. Nothing
        /// enforces XMin &lt;= XMax or YMin &lt;= YMax.
        /// </summary>
        protected double m_XMin = 0;
        protected double m_XMax = 0;
        protected double m_YMin = 0;
        protected double m_YMax = 0;

	#endregion Fields

	#region Properties

	/// <summary>
	/// X coordinate of bottom left corner of 2D-rectangle.
	/// </summary>
        public double XMin { get { return m_XMin; } set { m_XMin = value; } }

        /// <summary>
	/// X coordinate of top right corner of 2D-rectangle.
	/// </summary>
        public double XMax { get { return m_XMax; } set { m_XMax = value;} }

	/// <summary>
	/// Y coordinate of bottom left corner of 2D-rectangle.
	/// </summary>
        public double YMin { get { return m_YMin; } set { m_YMin = value; } }
        
	/// <summary>
	/// Y coordinate of top right corner of 2D-rectangle.
	/// </summary>
        public double YMax { get { return m_YMax; } set { m_YMax = value; } }
        
	#endregion Properties

	#region Methods

	/// <summary>
	/// default constructor
	/// </summary>
        public Rect2D()
		{
		}

	/// <summary>
	/// constructor of Rectangle
	/// </summary>
	/// <param name="theXMin">minimum X-coordinate</param>
	/// <param name="theXMax">maximum X-coordinate</param>
	/// <param name="theYMin">minimum Y-coordinate</param>
	/// <param name="theYMax">maximum Y-coordinate</param>
        public Rect2D(double theXMin, double theXMax, double theYMin, double theYMax)
        {
            // The values are stored as given, without ordering. Swapped arguments give a rect with
            // negative Width or Height, and then every IsInside test fails.
            m_XMax = theXMax;
            m_XMin = theXMin;
            m_YMax = theYMax;
            m_YMin = theYMin;
        }

        /// <summary>
        /// To string
        /// </summary>
        /// <returns>string</returns>
        public override string ToString()
        {
            // The output looks like (( XMin; YMin ); ( XMax; YMax )), for example (( 0; 0 ); ( 10;
            // 5 )). Numbers are formatted with the current culture.
            StringBuilder sb = new StringBuilder("(( ");
            sb = sb.Append(m_XMin);
            sb = sb.Append("; ");
            sb = sb.Append(m_YMin);
            sb = sb.Append(" ); ( ");
            sb = sb.Append(m_XMax);
            sb = sb.Append("; ");
            sb = sb.Append(m_YMax);
            sb = sb.Append(" ))");
            return sb.ToString();
        }

        #region DeepCopy

        /// <summary>
        /// Creates a deep copy of this rect2D
        /// </summary>
        /// <returns>The deep copy of this rect2d</returns>
        public virtual Rect2D DeepCopy()
        {
            // Only the four coordinates are copied. Rect3D overrides this method so that Z is not
            // lost.
            return new Rect2D() { XMin = this.XMin, XMax = this.XMax, YMin = this.YMin, YMax = this.YMax };
        }

        #endregion DeepCopy
		
        /// <summary>
        /// tests whether the point denoted by (theX, theY) is within the rectangle
        /// using theEpsilon tolerance.
        /// </summary>
        /// <param name="theX">x-coordinate - abscissa</param>
        /// <param name="theY">y-coordinate - ordinate</param>
        /// <param name="theEpsilon">epsilon tolerance</param>
        /// <returns>true if value is inside</returns>
        public bool IsInside(double theX, double theY, double theEpsilon)
        {
            // The point is tested against the rect grown by theEpsilon on every side, and the
            // bounds are inclusive. For XMin=0, XMax=10 and epsilon 0.1, x=-0.05 counts as inside.
            return (((theX + theEpsilon) >= m_XMin) &&
                    ((theX - theEpsilon) <= m_XMax) &&
                    ((theY + theEpsilon) >= m_YMin) &&
                    ((theY - theEpsilon) <= m_YMax));
        }

        /// <summary>
        /// tests whether the point denoted by (theX, theY) is within the rectangle.
        /// NO epsilon - tolerance is used. if you need to use an epsilon, you should rather use
        /// the overload IsInside(double theX, double theY, double theEpsilon)
        /// </summary>
        /// <param name="theX">x-coordinate - abscissa</param>
        /// <param name="theY">y-coordinate - ordinate</param>
        /// <returns>true if value is inside</returns>
        public bool IsInside(double theX, double theY)
        {
            // All four bounds are inclusive, so points exactly on an edge count as inside.
            return ((theX >= m_XMin) &&
                    (theX <= m_XMax) &&
                    (theY >= m_YMin) &&
                    (theY <= m_YMax));
        }

        /// <summary>
        /// tests whether the point denoted by (thePoint.X, thePoint.Y) is within the rectangle.
        /// NO epsilon - tolerance is used. if you need to use an epsilon, you should rather use
        /// the overload IsInside(double theX, double theY, double theEpsilon)
        /// </summary>
        /// <param name="thePoint">point to be checked if it's inside the rectangle</param>
        /// <returns>true if value is inside</returns>
        public bool IsInside(Point2D thePoint)
        {
            // thePoint must not be null; it is dereferenced without a check.
            return (IsInside(thePoint.X, thePoint.Y));
        }

        /// <summary>
        /// tests whether the point denoted by (thePoint.X, thePoint.Y) is within the rectangle.
        /// NO epsilon - tolerance is used. if you need to use an epsilon, you should rather use
        /// the overload IsInside(double theX, double theY, double theEpsilon)
        /// </summary>
        /// <param name="thePoint">point to be checked in 3D if it's inside the rectangle</param>
        /// <returns>true if value is inside</returns>
        public bool IsInside(Point3D thePoint)
        {
            // Only X and Y are tested. Z is ignored even when this rect is a Rect3D.
            return (IsInside(thePoint.X, thePoint.Y));
        }

        /// <summary>
        /// moves this rectangle by the given delta x and delta y values
        /// </summary>
        /// <param name="theDX">delta X</param>
        /// <param name="theDY">delta Y</param>
        public void Move(double theDX, double theDY)
        {
            // Both bounds of each axis shift together, so Width and Height stay unchanged.
            m_XMax += theDX;
            m_XMin += theDX;
            m_YMax += theDY;
            m_YMin += theDY;
        }

        /// <summary>
        /// Are all values >= 0?
        /// </summary>
        /// <returns>true if all values are >= 0</returns>
        public bool AreAllValuesPositive()
        {
            // Zero counts as positive here, so a rect touching the axes at 0 returns true.
            if ((m_XMin >= 0) && (m_XMax >= 0) && (m_YMin >= 0) && (m_YMax >= 0))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// void is true if no area is spanned i.e. XMin and XMax as well as
        /// YMin and YMax have the same values.
        /// Attention: Derived classes might have to overwrite this
        /// </summary>
        /// <returns>true if rect is empty</returns>
        public virtual bool IsVoid()
        {
            // Both extents must be near zero. A rect that is a line, for example width 10 and
            // height 0, is not void.
            return ((Math.Abs(m_XMax - m_XMin) < _EmptyTolerance) && (Math.Abs(m_YMax - m_YMin) < _EmptyTolerance));
        }

        /// <summary>
        /// tests whether the given rect lies completely inside this rect (no epsilon tolerance)
        /// </summary>
        /// <param name="theArea">rect to be tested for location</param>
        /// <returns>true if the given rect lies completely inside this</returns>
        public bool IsInside(Rect2D theArea)
        {
            // The edges are inclusive, so an identical rect counts as inside. theArea must not be
            // null.
            return ((theArea.XMax <= XMax) &&
                    (theArea.XMin >= XMin) &&
                    (theArea.YMax <= YMax) &&
                    (theArea.YMin >= YMin));
        }
        /// <summary>
        /// Tests whether the given area and this area overlap by at least a single point
        /// </summary>
        /// <param name="theArea">rect to be tested for overlapping</param>
        /// <returns>true if both rects overlap</returns>
        public bool OverlapsWith(Rect2D theArea)
        {
            // A null area never overlaps anything.
            if (theArea == null)
            {
                return false;
            }
            // This is a separating-axis test. The rects are disjoint only if one lies strictly
            // beyond the other on some axis, so rects that merely touch at an edge or corner still
            // count as overlapping. Z is not compared.
            if ((theArea.XMin > XMax) ||
                (theArea.YMin > YMax) ||
                (this.XMin > theArea.XMax) ||
                (this.YMin > theArea.YMax))
            {
                return false;
            }

            // Neither rect lies strictly beyond the other on X or Y.
            return true;
        }

	#endregion Methods

	#region Extensions

        /// <summary>
        /// Center is derived from the bounds, so it is left out of XML to avoid storing the same
        /// data twice.
        /// </summary>
        [XmlIgnore]
        /// <summary>
        /// Returns or Sets the center (midpoint) of this rect
        /// </summary>
        public Point2D Center
        {
            // The midpoint of each axis: for X from 2 to 6, the centre X is 4.
            get
            {
                return new Point2D(0.5 * (XMin + XMax), 0.5 * (YMin + YMax));
            }
            // The setter keeps the current width and height and recentres the rect. With width 4,
            // setting X=10 gives XMin=8 and XMax=12.
            set
            {
                // The extents are captured before any bound is overwritten. Otherwise the later
                // lines would compute them from half-updated values.
                double w = this.XMax - this.XMin;
                double h = this.YMax - this.YMin;
                XMax = value.X + w * 0.5;
                XMin = value.X - w * 0.5;
                
                YMax = value.Y + h*0.5;
                YMin = value.Y - h*0.5;
            }
        }
        
        /// <summary>
        /// Gets the width of this rect (in X direction)
        /// </summary>
        public double Width { get { return (XMax - XMin); } }

        /// <summary>
        /// Gets the height of this rect (in Y direction)
        /// </summary>
        public double Height { get { return (YMax - YMin); } }

	#endregion Extensions
    }
    
    /// <summary>
    /// XmlInclude on Rect2D allows instances of this class to be serialized through Rect2D-typed
    /// members.
    /// </summary>
    [TypeConverter(typeof(Rect3DConverter))]
    [ComVisible(false)]
    public class Rect3D : Rect2D
    {
	#region Fields

        /// <summary>
        /// These fields are private, unlike the X and Y ones, so further subclasses must go through
        /// ZMin and ZMax.
        /// </summary>
        private double m_ZMin;
        private double m_ZMax;
        
	#endregion Fields

	#region Properties

	/// <summary>
	/// minimum value of z-axis
	/// </summary>
	public double ZMin { get { return m_ZMin; } set { m_ZMin = value; } }
        /// <summary>
	/// maximum value of z-axis
	/// </summary>
        public double ZMax { get { return m_ZMax; } set { m_ZMax = value; } }
        
	#endregion Properties

	#region Methods
        /// <summary>
        /// Default constructor
        /// </summary>
        public Rect3D()
        {
            // Explicit zero, matching the X and Y defaults in the base class.
            this.m_ZMax = 0;
            this.m_ZMin = 0;
        }

	/// <summary>
	/// constructor of 3D-Rect
	/// </summary>
	/// <param name="theXMin">minimum x-coordinate</param>
	/// <param name="theXMax">maximum x-coordinate</param>
	/// <param name="theYMin">minimum y-coordinate</param>
	/// <param name="theYMax">maximum y-coordinate</param>
	/// <param name="theZMin">minimum z-coordinate</param>
	/// <param name="theZMax">maximum z-coordinate</param>
	public Rect3D(double theXMin, double theXMax, double theYMin, double theYMax, double theZMin, double theZMax)
	    : base(theXMin, theXMax, theYMin, theYMax)
	    {
		// Z values are stored unordered, just like X and Y in the base constructor.
		this.m_ZMax = theZMax;
		this.m_ZMin = theZMin;
	    }

	/// <summary>
	/// string version of this Rect3D
	/// </summary>
	/// <returns>serialized Rect3D</returns>
        public override string ToString()
        {
            // The output is six values in the order XMin; XMax; YMin; YMax; ZMin; ZMax. This order
            // and format differ from GetConversionString.
            StringBuilder sb = new StringBuilder("(");
            sb = sb.Append(m_XMin);
            sb = sb.Append("; ");
            sb = sb.Append(m_XMax);
            sb = sb.Append("; ");
            sb = sb.Append(m_YMin);
            sb = sb.Append("; ");
            sb = sb.Append(m_YMax);
            sb = sb.Append("; ");
            sb = sb.Append(m_ZMin);
            sb = sb.Append("; ");
            sb = sb.Append(m_ZMax);
            sb = sb.Append(")");
            return sb.ToString();
        }


        #region DeepCopy

        /// <summary>
        /// Creates a deep copy of this Rect2D
        /// </summary>
        /// <returns>The deep copy of this Rect2D</returns>
        public override Rect2D DeepCopy()
        {
            // A Rect3D is created so the override returns the real type with Z intact. Callers
            // holding only a Rect2D still get the full copy.
            Rect2D newRect = new Rect3D();
            newRect.XMin = this.XMin;
            newRect.XMax = this.XMax;
            newRect.YMin = this.YMin;
            newRect.YMax = this.YMax;
            (newRect as Rect3D).ZMin = this.ZMin;
            (newRect as Rect3D).ZMax = this.ZMax;
            return newRect;
        }

        /// <summary>
        /// Creates a deep copy of this Rect3D
        /// </summary>
        /// <returns>The deep copy of this rect3d</returns>
        public Rect3D DeepCopy3D()
        {
            // Same result as DeepCopy, but typed as Rect3D so callers need no cast.
            return new Rect3D() { XMin = this.XMin, XMax = this.XMax, YMin = this.YMin, YMax = this.YMax, ZMin = this.ZMin, ZMax = this.ZMax };
        }

        #endregion DeepCopy

	/// <summary>
	/// void is true if no volume is spanned in X, Y and Z direction.
	/// </summary>
	/// <returns>true if void</returns>
        public override bool IsVoid()
        {
            // Volume is empty only when the X, Y and Z extents are all below the tolerance.
            return (base.IsVoid()) && (Math.Abs(m_ZMax - m_ZMin) < _EmptyTolerance);
        }
        #endregion Methods
    }

    /// <summary>Provides a unified way of converting Rect3D values to 
    /// other types, as well as for accessing standard values and 
    /// sub-properties.</summary>
    [ComVisible(false)]
    internal class Rect3DConverter : System.ComponentModel.ExpandableObjectConverter
    {
        /// <summary>
        /// The entries line up with GetConversionString: index 0 precedes XMin and index 6 follows
        /// ZMax. As split separators with RemoveEmptyEntries, the duplicate "; " entries make no
        /// difference.
        /// </summary>
        private static string[] myDelimeterStrings = new string[] { "(( ", "; ", "; ", " ); ( ", "; ", "; ", " ))" };

        /// <summary>Returns whether this converter can convert the object to 
        /// the specified type, using the specified context.</summary>
        /// <param name="theContext">An System.ComponentModel.ITypeDescriptorContext
        /// that provides a format context.</param>
        /// <param name="theDestinationType">A System.Type that represents the type 
        /// you want to convert to.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext theContext, Type theDestinationType)
        {
            // Only Rect3D is a declared target. Conversion to string for display is left to the
            // base ConvertTo.
            return theDestinationType == typeof(Rect3D);
        }

        /// <summary>Returns whether this converter can convert an object of the given 
        /// type to the type of this converter, using the specified context.</summary>
        /// <param name="rheContext">An System.ComponentModel.ITypeDescriptorContext 
        /// that provides a format context.</param>
        /// <param name="theSourceType">A System.Type that represents the type you want to convert from.</param>
        /// <returns>true if this converter can perform the conversion; otherwise, false.</returns>
        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext rheContext, Type theSourceType)
        {
            // Only text typed into the property editor is accepted as a source.
            return theSourceType == typeof(string);
        }

        /// <summary>Converts the given object to the type of this converter, using the 
        /// specified context and culture information.</summary>
        /// <param name="theContext">An System.ComponentModel.ITypeDescriptorContext that 
        /// provides a format context.</param>
        /// <param name="theCulture">The System.Globalization.CultureInfo to use as the current culture.</param>
        /// <param name="theValue">The System.Object to convert.</param>
        /// <returns>The converted value.</returns>
        public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext theContext, System.Globalization.CultureInfo theCulture, object theValue)
        {
            // Any failure, such as a null context or descriptor, or a property holding no Rect3D,
            // is swallowed. The base conversion is then tried instead.
            try
            {
                // The parsed values are written into the rect the property already holds, not into
                // a new instance. The edited object is changed in place.
                if (theValue is string)
                {
                    // the rect currently held by the property receives the parsed values
                    Rect3D defaultRect = theContext.PropertyDescriptor.GetValue(theContext.Instance) as Rect3D;

                    // For "(( 1; 2; 3 ); ( 4; 5; 6 ))" the split gives six fields: 1,2,3,4,5,6.
                    string[] values = (theValue as string).Split(myDelimeterStrings, StringSplitOptions.RemoveEmptyEntries);
                    // Each field is parsed with the current culture, not theCulture.
                    double xMin, xMax, yMin, yMax, zMin, zMax;

                    // The field order is XMin, YMin, ZMin, XMax, YMax, ZMax, as written by
                    // GetConversionString. Fields past the sixth are ignored. If any field fails
                    // to parse, none of them is applied.
                    if ((values != null) && (values.Length >= 6) &&
                        double.TryParse(values[0], out xMin) && double.TryParse(values[1], out yMin) && double.TryParse(values[2], out zMin) &&
                        double.TryParse(values[3], out xMax) && double.TryParse(values[4], out yMax) && double.TryParse(values[5], out zMax))
                    {
                        // These assignments run only after all six fields have parsed, so the rect
                        // is never left half updated.
                        defaultRect.XMin = xMin;
                        defaultRect.YMin = yMin;
                        defaultRect.ZMin = zMin;
                        defaultRect.XMax = xMax;
                        defaultRect.YMax = yMax;
                        defaultRect.ZMax = zMax;
                        return defaultRect;
                    }
                }
            }
            catch
            {
            }
            // This is reached for non-string input or for text that did not parse.
            return base.ConvertFrom(theContext, theCulture, theValue);
        }

        /// <summary>String converter for rectangles that uses a notation like:
        /// (( 12.34; 23.45; 34.56 ); ( 12.24; 23.34; 34.44 )).</summary>
        /// <param name="theRect">The rect to make a string of</param>
        /// <returns>Conversion result</returns>
        public static string GetConversionString(Rect3D theRect)
        {
            // The format is (( XMin; YMin; ZMin ); ( XMax; YMax; ZMax )), which ConvertFrom reads
            // back in the same order. The default number formatting uses the current culture.
            string result = string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}{9}{10}{11}{12}",
                myDelimeterStrings[0],
                theRect.XMin,
                myDelimeterStrings[1],
                theRect.YMin,
                myDelimeterStrings[2],
                theRect.ZMin,
                myDelimeterStrings[3],
                theRect.XMax,
                myDelimeterStrings[4],
                theRect.YMax,
                myDelimeterStrings[5],
                theRect.ZMax,
                myDelimeterStrings[6]);
            return result;
        }

        /// <summary>Converts the given value object to the specified type, 
        /// using the specified context and culture information.</summary>
        /// <param name="theContext">An System.ComponentModel.ITypeDescriptorContext that
        /// provides a format context.</param>
        /// <param name="theCulture">A System.Globalization.CultureInfo. If null is passed, 
        /// the current culture is assumed.</param>
        /// <param name="theValue">The System.Object to convert.</param>
        /// <param name="theDestinationType">The System.Type to convert the value 
        /// parameter to.</param>
        /// <returns>The converted value.</returns>
        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext theContext, System.Globalization.CultureInfo theCulture, object theValue, Type theDestinationType)
        {
        // A Rect3D shown as text uses the notation that ConvertFrom reads back; other cases go to the base converter.
        if (theDestinationType == typeof(string) && theValue is Rect3D)
        {
            return GetConversionString(theValue as Rect3D);
        }
        return base.ConvertTo(theContext, theCulture, theValue, theDestinationType);
        }
    }
}
