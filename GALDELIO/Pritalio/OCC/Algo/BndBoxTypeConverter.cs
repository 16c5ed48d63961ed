using System;
using System.ComponentModel;
using System.Globalization;

using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// This class converts the properties of a bounding box that is formatted as "(MinAngleX,MinAngleY) (MaxAngleX,MaxAngleY)")
    /// </summary>
    public class BndBoxTypeConverter : PropertySorter
    {
        /// <summary>
        /// Only conversion to a string is added here. Every other target type is passed on to the
        /// base converter.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
                return true;
            else
                return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Writes the box as "(minX,minY) (maxX,maxY)" in the current user length unit. With
        /// millimetres stored and inch shown, a corner at 25.4 appears as 1.
        /// </summary>
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            // Convert the BndBox to a string with the minangle and
            // the maxangle seperated by a space.
            if (destinationType == typeof(string) &&
                value != null && value.GetType() == typeof(PropertyBndBox))
            {
                // The exact type check above means that subclasses of PropertyBndBox fall through
                // to the base conversion.
                PropertyBndBox box = value as PropertyBndBox;
                if (box != null)
                {
                    PropertyDescriptorCollection properties = GetProperties(context, value, null);
                    object[] args =
					{
						// convet the point to current user units
						DoubleTypeConverter.DoubleToString(UnitSystem.ConvertToUserValue(box.MinAngle.X, MeasureType.Length), context),
						// convet the point to current user units
						DoubleTypeConverter.DoubleToString(UnitSystem.ConvertToUserValue(box.MinAngle.Y, MeasureType.Length), context),
						// convet the point to current user units
						DoubleTypeConverter.DoubleToString(UnitSystem.ConvertToUserValue(box.MaxAngle.X, MeasureType.Length), context),
						// convet the point to current user units
						DoubleTypeConverter.DoubleToString(UnitSystem.ConvertToUserValue(box.MaxAngle.Y, MeasureType.Length), context)
					};

                    return String.Format("({0},{1}) ({2},{3})", args);
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
