/*
 * Lets a property grid show an array of PropertyGeomElement as an expandable list.
 * ElementListTypeConverter gives the collapsed array a text equal to its element count. When the
 * array is expanded, the converter builds one GeomElementDescriptor per element over a list copied
 * from the array. Each descriptor is named by its index in brackets and reads its element from
 * that shared list by index. The descriptors are read-only, so edits made through them are
 * discarded.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo
{
    //
    // An element list 
    //
    public class ElementListTypeConverter : ArrayConverter
    {
        #region Type Conversion

        /// <summary>
        /// Reports string conversion as possible for any value; ConvertTo decides which values
        /// actually get the count text.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context,
                                          Type destinationType
                                         )
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            else
            {
                return base.CanConvertTo(context, destinationType);
            }
        }

        public override object ConvertTo(ITypeDescriptorContext context,
                                         System.Globalization.CultureInfo culture,
                                         object value,
                                         System.Type destinationType
                                        )
        {
            // Matches the exact runtime type, so null or an array of a derived element type goes
            // to the base conversion. For a three-element array the text is "3".
            if (destinationType == typeof(string) &&
                value      != null            &&
                value.GetType() == typeof(PropertyGeomElement[]))
            {
                PropertyGeomElement[] element = null;

                element = value as PropertyGeomElement[];
                return String.Format("{0}", element.Length);
            }
            else
            {
                return base.ConvertTo(context, culture, value, destinationType);
            }
        }

        #endregion

        #region Property Supporting

        /// <summary>
        /// Reports expandability only when the grid's property is declared exactly as a
        /// PropertyGeomElement array; a null context or a null descriptor defers to the base class.
        /// </summary>
        public override bool GetPropertiesSupported(ITypeDescriptorContext context)
        {
            if (context != null && context.PropertyDescriptor != null && 
                context.PropertyDescriptor.PropertyType == typeof(PropertyGeomElement[]))
            {
                return true;
            }
            else
            {
                return base.GetPropertiesSupported(context);
            }
        }

        public override PropertyDescriptorCollection GetProperties(ITypeDescriptorContext context,
                                                                   object value,
                                                                   Attribute[] attributes
                                                                  )
        {
            PropertyGeomElement[] theData = null;
            IList<PropertyGeomElement> theProperties = null;
            
            if (value != null && value.GetType() == typeof(PropertyGeomElement[]))
            {
                theData = value as PropertyGeomElement[];
                if (theData != null)
                {
                    
                    // The descriptors index into this copy rather than the array, so later
                    // assignments into the original array's slots are not seen by them.
                    theProperties = new List<PropertyGeomElement>(theData);

                    //
                    // Create a descriptor for each element
                    //
                    int lenProperties = theProperties.Count;
                    PropertyDescriptor[] theDescriptors = new PropertyDescriptor[lenProperties];

                    for (int cnt = 0; cnt < lenProperties; ++cnt)
                    {
                        theDescriptors[cnt] = new GeomElementDescriptor(theProperties, cnt);
                    }

                    // Passing true makes the returned collection read-only.
                    return new PropertyDescriptorCollection(theDescriptors, true);
                }
                else
                {
                    return base.GetProperties(context, value, attributes);
                }
            }
            else
            {
                return base.GetProperties(context, value, attributes);
            }
        }

        #endregion
    }

    /// <summary>
    /// Exposes one element of a shared list as a grid property. The index is fixed at construction
    /// and must stay within the list's bounds, or PropertyType and GetValue throw.
    /// </summary>
    public class GeomElementDescriptor : PropertyDescriptor
    {
        private IList<PropertyGeomElement> myValues;
        private int myIndex;

        public GeomElementDescriptor(IList<PropertyGeomElement> values, int index)
            : base(String.Format("[{0}]", index), null)
        {
            myValues = values;
            myIndex = index;
        }

        public override Type ComponentType
        {
            get { return typeof(PropertyGeomElement[]); }
        }

        public override TypeConverter Converter
        {
            // A new converter instance is created on each access.
            get { return new ElementTypeConverter(); }
        }

        public override string Description
        {
            get { return String.Format("Element [{0}]", myIndex); }
        }

        public override bool IsReadOnly
        {
            get {
                return true;
            }
        }

        public override Type PropertyType
        {
            // Uses the element's runtime type, so the grid sees the concrete subclass rather than
            // the base element type.
            get { return myValues[myIndex].GetType(); }
        }

        public override object GetValue(object component)
        {
            // The component argument is ignored; the value always comes from the captured list.
            return myValues[myIndex];
        }

        /// <summary>
        /// Writes are discarded, in line with IsReadOnly returning true.
        /// </summary>
        public override void SetValue(object component, object value)
        {
        }

        public override bool CanResetValue(object component)
        {
            return true;
        }

        public override void ResetValue(object component)
        {
        }

        public override bool ShouldSerializeValue(object component)
        {
            return true;
        }

    }
}
