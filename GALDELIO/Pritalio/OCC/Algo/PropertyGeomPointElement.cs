/*
 * Wraps native geometry elements for display in a property grid. The point, line and arc variants
 * read their values on every property read by dereferencing the base class's myElement pointer.
 * Each wrapper keeps reusable Point2D objects whose Modified events go to the base class's
 * OnPointModified. Each wrapper sets its mySync flag true only while a refresh copies coordinates.
 * Arc values are read only when the native element reports the arc type; otherwise they show a
 * cleared center, NaN or a default direction. ArcDirectionConverter maps the arc's boolean
 * direction to and from the strings "Clockwise" and "Counter-clockwise".
 */
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;
using System;
using System.ComponentModel;

namespace GALDELIO.Pritalio.OCC.Algo
{
    [TypeConverter(typeof(ElementTypeConverter))]
    public class PropertyGeomPointElement : PropertyGeomElement
    {
        /// <summary>
        /// Reused instance returned by Location; its coordinates are overwritten on every read.
        /// </summary>
        protected Point2D myPoint = null;
        protected bool mySync;

        /// <summary>
        /// Every property dereferences the native pointer kept by the base class, so it must stay
        /// valid for as long as this wrapper is read.
        /// </summary>
        public unsafe PropertyGeomPointElement(PropertyGeom theParent, PhGeom_Element* theElement)
            : base(theParent, theElement)
        {
            myPoint = new Point2D();
            // Changes to the point are routed to the base class's OnPointModified.
            myPoint.Modified += new EventHandler(OnPointModified);

            mySync = false;
        }

        #region Properties
        [LocalizedDescriptionAttribute("PR_COORDINATES_OF_ELEMENT_POINT_DESCR", "PropertyGeomPointElement")]
        [PropertyOrder(11)]
        public unsafe Point2D Location
        {
            get
            {
                // Any Modified event that SetCoords raises fires while mySync is true; the flag is
                // reset right after the copy.
                mySync = true;
                // Reads vertex 0 of the native element, calling GetPoint once for each coordinate.
                myPoint.SetCoords(myElement->GetPoint(0).X(), myElement->GetPoint(0).Y());
                mySync = false;

                return myPoint;
            }
        }

        #endregion

    }

    [TypeConverter(typeof(ElementTypeConverter))]
    public class PropertyGeomLineElement : PropertyGeomElement
    {
        /// <summary>
        /// Reused points behind StartPoint and EndPoint; each getter refreshes its point from
        /// vertex 0 or vertex 1.
        /// </summary>
        protected Point2D myPoint1 = null;
        protected Point2D myPoint2 = null;
        protected bool mySync;

        public unsafe PropertyGeomLineElement(PropertyGeom theParent, PhGeom_Element* theElement)
            : base(theParent, theElement)
        {
            myPoint1 = new Point2D();
            myPoint1.Modified += new EventHandler(OnPointModified);

            myPoint2 = new Point2D();
            myPoint2.Modified += new EventHandler(OnPointModified);

            mySync = false;
        }

        #region Properties

        [PropertyOrder(11)]
        [LocalizedDescriptionAttribute("PR_START_POINT_OF_THE_ELEMENT_DESCR", "PropertyGeomLineElement")]
        public unsafe Point2D StartPoint
        {
            get
            {
                mySync = true;
                myPoint1.SetCoords(myElement->GetPoint(0).X(), myElement->GetPoint(0).Y());
                mySync = false;

                return myPoint1;
            }
        }

        [LocalizedDescriptionAttribute("PR_END_POINT_OF_THE_ELEMENT_DESCR", "PropertyGeomLineElement")]
        [PropertyOrder(12)]
        public unsafe Point2D EndPoint
        {
            get
            {
                mySync = true;
                // Vertex 1 is the end, so the native element is expected to hold at least two
                // points.
                myPoint2.SetCoords(myElement->GetPoint(1).X(), myElement->GetPoint(1).Y());
                mySync = false;

                return myPoint2;
            }
        }
        #endregion
    }

    /// <summary>
    /// Presents the arc's bool Direction as a drop-down list, where true shows "Clockwise" and
    /// false shows "Counter-clockwise".
    /// </summary>
    public class ArcDirectionConverter : System.ComponentModel.StringConverter
    {
        public override bool GetStandardValuesSupported(System.ComponentModel.ITypeDescriptorContext context)
        {
            // The list is offered only for an instance of exactly PropertyGeomArcElement; a
            // subclass or a null context gets none.
            if (context != null && context.Instance != null &&
                context.Instance.GetType() == typeof(PropertyGeomArcElement))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

    	public override System.ComponentModel.TypeConverter.StandardValuesCollection GetStandardValues(System.ComponentModel.ITypeDescriptorContext context) 
        {
            String[] values = null;

            if (context != null &&  context.Instance != null &&
                context.Instance.GetType() == typeof(PropertyGeomArcElement))
            {         
                // These strings must match those in ConvertTo and ConvertFrom, or a picked value
                // won't round-trip to the same bool.
                values = new String[] { "Clockwise", "Counter-clockwise" };
                return new System.ComponentModel.TypeConverter.StandardValuesCollection(values);
            }
            else
            {
                return null;
            }
	    }

	    public override bool GetStandardValuesExclusive(System.ComponentModel.ITypeDescriptorContext context) 
        {
            // Marks the list as exclusive: the user can only pick one of the listed values, not
            // type free text.
            return true;
	    }

	    public override bool CanConvertTo(System.ComponentModel.ITypeDescriptorContext context, Type destinationType) 
        {
		    if ((destinationType == typeof(string))) 
            {
		    	return true;	 
		    }

		    return base.CanConvertTo(context, destinationType);
	    }

        public override object ConvertTo(System.ComponentModel.ITypeDescriptorContext context,
                                         System.Globalization.CultureInfo culture,
                                         object value, Type destinationType)
        {
            // Only bool values are mapped here, with true giving "Clockwise"; any other value goes
            // to the StringConverter base.
            if (destinationType == typeof(string) && value is bool)
            {
                return (bool)value ? "Clockwise" : "Counter-clockwise";
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override bool CanConvertFrom(System.ComponentModel.ITypeDescriptorContext context, Type destinationType)
        {
            if ((destinationType == typeof(string)))
            {
                return true;
            }

            return base.CanConvertFrom(context, destinationType);
        }

	    public override object ConvertFrom(System.ComponentModel.ITypeDescriptorContext context, 
                                           System.Globalization.CultureInfo culture,
                                           object value) 
        {
		    // Expects a non-null value, since GetType is called on it before any check.
		    if (value.GetType() == typeof(String)) 
            {
			    String strValue = null;
			    bool useValue = false;

			    strValue = value as String;
			    useValue = true;
			    
                // Uses a culture-sensitive, case-respecting comparison, so only "Clockwise" gives
                // true; "Counter-clockwise", "clockwise" or any other text gives false.
                if (strValue.CompareTo("Clockwise") != 0)
                {
					useValue = false;			    	
			    }

			    return useValue;
		    }

		    return base.ConvertFrom(context, culture, value);
	    }
    }


    [TypeConverter(typeof(ElementTypeConverter))]
    public class PropertyGeomArcElement : PropertyGeomElement
    {
        /// <summary>
        /// Reused center point returned by Center.
        /// </summary>
        protected Point2D myCenter = null;
        protected bool mySync;

        public unsafe PropertyGeomArcElement(PropertyGeom theParent, PhGeom_Element* theElement)
            : base(theParent, theElement)
        {
            myCenter = new Point2D();
            myCenter.Modified += new EventHandler(OnPointModified);

            mySync = false;
        }

        #region Properties

        [PropertyOrder(21)]
        [LocalizedDescriptionAttribute("PR_CENTER_POINT_OF_THE_CIRCLE_BEARING_THE_ARC_DESCR", "PropertyGeomArcElement")]
        public unsafe Point2D Center
        {
            get
            {
                mySync = true;
                // The cast to PhGeom_Arc is made only after this type check; a non-arc element
                // gets a cleared center instead.
                if (myElement->Type() == PhGeom_TypeElem.TypeElem_Arc)
                {
                    PhGeom_Arc* arc = (PhGeom_Arc*)myElement;
                    // Circle() is called twice, once for X and once for Y.
                    myCenter.SetCoords(arc->Circle().X(), arc->Circle().Y());
                }
                else
                {
                    myCenter.Clear();
                }
                mySync = false;

                return myCenter;
            }
        }

        [PropertyOrder(22)]
        [LocalizedDescriptionAttribute("PR_ARC_RADIUS_DESCR", "PropertyGeomArcElement")]
        [TypeConverterAttribute(typeof(DoubleTypeConverter))]
        [MeasureTypeAttribute(MeasureType.Metric)]
        public unsafe double Radius
        {
            get
            {
                // NaN is returned when the element is not an arc.
                double r = double.NaN;

                if (myElement->Type() == PhGeom_TypeElem.TypeElem_Arc)
                {
                    PhGeom_Arc* arc = (PhGeom_Arc*)myElement;
                    r = arc->Radius();
                }

                return r;
            }
        }

        [PropertyOrder(23)]
        [TypeConverterAttribute(typeof(DoubleTypeConverter))]
        [MeasureTypeAttribute(MeasureType.Angle)]
        [Precision(1)]
        [LocalizedDescriptionAttribute("PR_THE_ANGULAR_COORDINATE_OF_THE_BEGINNING_OF_THE_ARC_DESCR", "PropertyGeomArcElement")]
        public unsafe double StartAngle
        {
            get
            {
                double s = double.NaN;

                if (myElement->Type() == PhGeom_TypeElem.TypeElem_Arc)
                {
                    PhGeom_Arc* arc = (PhGeom_Arc*)myElement;
                    // Angle index 0 is the start of the arc; EndAngle reads index 1.
                    s = arc->GetAngle(0);
                }

                return s;
            }
        }

        [PropertyOrder(24)]
        [TypeConverterAttribute(typeof(DoubleTypeConverter))]
        [MeasureTypeAttribute(MeasureType.Angle)]
        [Precision(1)]
        [LocalizedDescriptionAttribute("PR_THE_ANGULAR_COORDINATE_OF_THE_END_OF_THE_ARC_DESCR", "PropertyGeomArcElement")]
        public unsafe double EndAngle
        {
            get
            {
                double e = double.NaN;

                if (myElement->Type() == PhGeom_TypeElem.TypeElem_Arc)
                {
                    PhGeom_Arc* arc = (PhGeom_Arc*)myElement;
                    e = arc->GetAngle(1);
                }

                return e;
            }
        }

        [PropertyOrder(25)]
        [LocalizedDescriptionAttribute("PR_ARC_DIRECTION_DESCR", "PropertyGeomArcElement")]
        [TypeConverterAttribute(typeof(ArcDirectionConverter))]
        public unsafe bool Direction
        {
            get
            {
                // A non-arc element keeps this default of true, which the converter shows as
                // "Clockwise".
                bool d = true;

                if (myElement->Type() == PhGeom_TypeElem.TypeElem_Arc)
                {
                    PhGeom_Arc* arc = (PhGeom_Arc*)myElement;

                    // True when the end angle exceeds the start angle: start 30 and end 90 give
                    // true, shown as "Clockwise". Start 90 and end 30, or equal angles, give
                    // false.
                    if (arc->GetAngle(1) > arc->GetAngle(0))
                    {
                        d = true;
                    }
                    else
                    {
                        d = false;
                    }
                }
                return d;
            }
        }
        #endregion
    }
}
