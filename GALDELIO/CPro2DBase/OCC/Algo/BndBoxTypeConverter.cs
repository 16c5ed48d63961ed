namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System;
    using System.ComponentModel;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Properties;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief TypeConverter implementation for displaying the property's content as a text
    public class BndBoxTypeConverter : PropertySorter
    {
        /// @brief Checks if the type is convertible
        /// @param context Interface derived context object
        /// @param destinationType Type in which the property should be displayed with
        /// @return Whether this function acts as a type converter
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            bool ret;
            // Only string is added as a target; every other type is left to the base converter.
            if (destinationType == typeof(string))
            {
                ret = true;
            }
            else
            {
                ret = base.CanConvertTo(context, destinationType);
            }

            return ret;
        }

        /// @brief Converts a given value into a displayable string
        /// @param context Interface derived context object
        /// @param culture Locale information
        /// @param value Property which should be displayed
        /// @param destinationType Target type in which the value should be displayed with
        /// @return Displayable version of the property
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            PropertyBndBox box = null;

            object ret;
            // The exact type is required, so a subclass of PropertyBndBox falls through to the
            // base converter.
            if (destinationType == typeof(string) && value != null && value.GetType() == typeof(PropertyBndBox))
            {
                box = value as PropertyBndBox;
                if (box != null)
                {
                    // Shows the corners as (minX,minY) (maxX,maxY), each formatted as a coordinate
                    // by NumberProvider.
                    ret = string.Format("({0},{1}) ({2},{3})", NumberProvider.DoubleToString(box.MinAngle.X, MeasureType.CoordinateCoordinates), NumberProvider.DoubleToString(box.MinAngle.Y, MeasureType.CoordinateCoordinates), NumberProvider.DoubleToString(box.MaxAngle.X, MeasureType.CoordinateCoordinates), NumberProvider.DoubleToString(box.MaxAngle.Y, MeasureType.CoordinateCoordinates));
                }
                else
                {
                    ret = base.ConvertTo(context, culture, value, destinationType);
                }
            }
            else
            {
                ret = base.ConvertTo(context, culture, value, destinationType);
            }

            return ret;
        }
    }
    /// @}
    /// @}
    /// @}
}
