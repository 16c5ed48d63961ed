/*
 * Converts a Point3D property to and from the "X=.. | Y=.. | Z=.." text shown in a property grid,
 * and exposes its X, Y and Z as child properties. The shared DelimeterStrings array drives both
 * directions: ConvertTo puts the delimiters around the formatted coordinates, and ConvertFrom
 * splits typed text on them. ConvertFrom writes the parsed values into the Point3D the property
 * already holds. GetProperties passes the parent's read-only and precision attributes on to the
 * child rows.
 */
using System;
using System.ComponentModel;
using System.Linq;

namespace GALDELIO.Core.Utility.Properties
{
    public class PropertyConverter_Point3D : PropertySorter
    {
        #region Constructors and Destructors

        /// <summary>
        /// Static constructor
        /// </summary>
        static PropertyConverter_Point3D()
        {
            // Four entries: the label before X, the separators before Y and Z, and an empty
            // trailer after Z. ConvertTo places them at even positions of its format pieces, and
            // ConvertFrom both filters characters and splits text with them.
            DelimeterStrings = new string[4];
            DelimeterStrings[0] = "X=";
            DelimeterStrings[1] = " | Y=";
            DelimeterStrings[2] = " | Z=";
            DelimeterStrings[3] = string.Empty;
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// This field is public and static, so a change here alters the text format and the parsing
        /// of every Point3D property at once.
        /// </summary>
        public static string[] DelimeterStrings;


        #endregion

        #region Protected Methods

        /// <summary>
        /// converts from the specifed type
        /// </summary>
        /// <param name="theContext">the context</param>
        /// <param name="theCulture">the culture</param>
        /// <param name="theValue">the value</param>
        /// <returns>the object</returns>
        public override object ConvertFrom(ITypeDescriptorContext theContext, System.Globalization.CultureInfo theCulture, object theValue)
        {
            try
            {
                // A null context throws here, and the catch sends the call to the base converter.
                // On success the method returns this existing instance, changed in place, not a
                // new Point3D.
                Point3D aPoint3D = theContext.PropertyDescriptor.GetValue(theContext.Instance) as Point3D;
                // Non-string input is not parsed; the current point is returned unchanged.
                if (theValue is string)
                {
                    char[] aCharArray = theValue.ToString().ToCharArray();
                    int count = 0;
                    string theString = string.Empty;
                    string[] theStrings = null;
                    while (count < aCharArray.Length)
                    {
                        string tempString = aCharArray[count].ToString();
                        int aNumber = 0;
                        // Keeps only characters that occur in some delimiter (X, Y, Z, '=', '|',
                        // space), digits, '.', ',' and '-'. All other characters are dropped, so
                        // "X=1a.5" becomes "X=1.5". A lowercase "x" or an exponent "E" is dropped
                        // in the same way.
                        if (DelimeterStrings.Any(d => d != null && d.Contains(tempString))
                            || tempString.Equals(".")
                            || tempString.Equals(",")
                            || tempString.Equals("-")
                            || int.TryParse(tempString, out aNumber))
                        {
                            theString = theString + tempString;
                        }

                        count++;
                    }

                    // Adding "X=" and then removing every "X=" strips the label whether or not the
                    // user typed it. "1 | Y=2 | Z=3" and "X=1 | Y=2 | Z=3" both become "1 | Y=2 |
                    // Z=3".
                    theString = string.Format("{0}{1}", DelimeterStrings[0], theString);
                    theString = theString.Replace(DelimeterStrings[0], string.Empty);
                    // For "1.5 | Y=2 | Z=-3" the split on " | Y=" and " | Z=" gives "1.5", "2" and
                    // "-3". Text without these exact separators, such as "1 2 3", stays as one
                    // piece.
                    theStrings = theString.Split(DelimeterStrings, StringSplitOptions.RemoveEmptyEntries);
                    if (theStrings != null)
                    {
                        double aX = 0;
                        double aY = 0;
                        double aZ = 0;
                        // Fewer than three pieces leaves the point unchanged. Any extra pieces
                        // after the third are ignored.
                        if (theStrings.Length >= 3)
                        {
                            if (NumberProvider.StringToDouble(theStrings[0], out aX))
                            {
                                if (NumberProvider.StringToDouble(theStrings[1], out aY))
                                {
                                    if (NumberProvider.StringToDouble(theStrings[2], out aZ))
                                    {
                                        // The point is written only after all three values parse.
                                        // If one fails, X, Y and Z all keep their old values, so a
                                        // half-updated point is never produced.
                                        aPoint3D.X = aX;
                                        aPoint3D.Y = aY;
                                        aPoint3D.Z = aZ;
                                    }
                                }
                            }
                        }
                    }
                    return aPoint3D;
                }
                else
                {
                    return aPoint3D;
                }
            }
            catch
            {
                // Reached on any exception, including a null context or a null current Point3D
                // when all three values parse.
                return base.ConvertFrom(theContext, theCulture, theValue);
            }
        }

        /// <summary>
        /// Converts to the specified type
        /// </summary>
        /// <param name="theContext">the context</param>
        /// <param name="theCulture">the culture</param>
        /// <param name="theValue">the value</param>
        /// <param name="theDestinationType">the destination type</param>
        /// <returns>the object</returns>
        public override object ConvertTo(ITypeDescriptorContext theContext, System.Globalization.CultureInfo theCulture, object theValue, Type theDestinationType)
        {
            // Any Point3D value becomes a string here, whatever theDestinationType is. Other
            // values go to the base converter.
            if (theValue is Point3D)
            {
                string[] theStrings = new string[7];
                Attribute theAttribute = null;
                if (theContext != null)
                {
                    if (theContext.PropertyDescriptor != null)
                    {
                        theAttribute = theContext.PropertyDescriptor.Attributes[typeof(PrecisionAttribute)];
                    }
                }

                // The indices 1, 3 and 5 select X, Y and Z from the argument list of the
                // string.Format below. With no PrecisionAttribute the result is, for example,
                // "X=1.50 | Y=2.00 | Z=-3.00".
                string precisionX = "{1:F2}";
                string precisionY = "{3:F2}";
                string precisionZ = "{5:F2}";
                if (theAttribute != null)
                {
                    // The attribute's FormatString refers to its value as "{0". It is renumbered
                    // so each copy reads its own coordinate argument.
                    precisionX = (theAttribute as PrecisionAttribute).FormatString.Replace("{0", "{1");
                    precisionY = (theAttribute as PrecisionAttribute).FormatString.Replace("{0", "{3");
                    precisionZ = (theAttribute as PrecisionAttribute).FormatString.Replace("{0", "{5");
                }

                // The delimiters are written straight into the format text. The delimiter
                // arguments at even positions of string.Format are therefore never referenced.
                theStrings[0] = DelimeterStrings[0];
                theStrings[1] = precisionX;
                theStrings[2] = DelimeterStrings[1];
                theStrings[3] = precisionY;
                theStrings[4] = DelimeterStrings[2];
                theStrings[5] = precisionZ;
                theStrings[6] = DelimeterStrings[3];
                Point3D aPoint3D = theValue as Point3D;

                // No provider is passed, so numbers use the current thread culture rather than
                // theCulture.
                return string.Format(string.Concat(theStrings), DelimeterStrings[0], aPoint3D.X, DelimeterStrings[1], aPoint3D.Y, DelimeterStrings[2], aPoint3D.Z, DelimeterStrings[3]);
            }
            else
            {
                return base.ConvertTo(theContext, theCulture, theValue, theDestinationType);
            }
        }

        /// <summary>
        /// Checks whether this converter CanConvertTo
        /// </summary>
        /// <param name="theContext">the context</param>
        /// <param name="theDestinationType">the destiantion type</param>
        /// <returns>true if it can convert to, otherwise false</returns>
        public override bool CanConvertTo(ITypeDescriptorContext theContext, Type theDestinationType)
        {
            // Reporting string support lets the grid show and edit the point as one line of text.
            if (theDestinationType == typeof(string))
            {
                return true;
            }
            else
            {
                return base.CanConvertTo(theContext, theDestinationType);
            }
        }

        /// <summary>
        /// Checks whether this converter CanConvertFrom
        /// </summary>
        /// <param name="theContext">the context</param>
        /// <param name="theSourceType">the source type</param>
        /// <returns>true if it can convert from, otherwise false</returns>
        public override bool CanConvertFrom(ITypeDescriptorContext theContext, Type theSourceType)
        {
            if (theSourceType == typeof(string))
            {
                return true;
            }
            else
            {
                return base.CanConvertFrom(theContext, theSourceType);
            }
        }

        /// <summary>
        /// Returns whether the converter supports the specified context
        /// </summary>
        /// <param name="context">the context</param>
        /// <returns>True, if the converter supports the specified </returns>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            if (context != null)
            {
                if (context.PropertyDescriptor != null)
                {
                    // Only a property declared as Point3D gets expandable child rows. In other
                    // cases the base converter decides.
                    if (context.PropertyDescriptor.PropertyType == typeof(Point3D))
                    {
                        return true;
                    }
                }
            }

            return base.GetPropertiesSupported(context);
        }

        /// <summary>
        /// Returns the properties
        /// </summary>
        /// <param name="context">the context</param>
        /// <param name="value">the value</param>
        /// <param name="attributes">the attribute</param>
        /// <returns>the propertydecsriptorcollection</returns>
        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context, object value, Attribute[] attributes)
        {
            // There are at most two inherited attributes: read-only, and one precision attribute.
            Attribute[] newAttributes = new Attribute[2];

            int count = 0;
            Attribute theAttribute = null;

            if (context != null)
            {
                if (context.PropertyDescriptor != null)
                {
                    theAttribute = context.PropertyDescriptor.Attributes[typeof(ReadOnlyAttribute)];

                    if (theAttribute != null)
                    {
                        newAttributes[count++] = new ReadOnlyAttribute((theAttribute as ReadOnlyAttribute).IsReadOnly);
                    }

                    theAttribute = context.PropertyDescriptor.Attributes[typeof(ExpandablePrecisionAttribute)];

                    if (theAttribute != null)
                    {
                        // ExpandablePrecisionAttribute takes priority over a plain
                        // PrecisionAttribute. Either way, the children receive a
                        // PrecisionAttribute, which ConvertTo and other converters read.
                        newAttributes[count++] = new PrecisionAttribute((theAttribute as ExpandablePrecisionAttribute).Precision);
                    }
                    else
                    {
                        theAttribute = context.PropertyDescriptor.Attributes[typeof(PrecisionAttribute)];

                        if (theAttribute != null)
                        {
                            newAttributes[count++] = new PrecisionAttribute((theAttribute as PrecisionAttribute).Precision);
                        }
                    }
                }
            }

            // When only one attribute was found, the array is trimmed so CreateProperty gets no
            // null entry. With none found it is never used.
            if (count > 0 && count < 2)
            {
                Array.Resize(ref newAttributes, count);
            }

            // The base converter supplies the child descriptors. They are wrapped below only when
            // there is something to pass on.
            PropertyDescriptorCollection theCollection = base.GetProperties(context, value, attributes);

            if (count > 0)
            {
                PropertyDescriptor[] properties = new PropertyDescriptor[theCollection.Count];
                count = 0;
                foreach (PropertyDescriptor p in theCollection)
                {
                    // Each child descriptor is copied with the parent's read-only and precision
                    // attributes added. For example, a read-only parent yields read-only X, Y and
                    // Z rows. The count variable is reused here as the array index.
                    properties[count++] = TypeDescriptor.CreateProperty(p.ComponentType, p, newAttributes);
                }

                theCollection = new PropertyDescriptorCollection(properties);
            }

            return theCollection;
        }

        #endregion
    }
}
