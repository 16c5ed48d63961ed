using System;
using System.ComponentModel;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public class PhaseTypeConverter : TypeConverter
    {
        /// <summary>
        /// A value list is offered only when the grid is editing a PropertyIObject. With no context
        /// or instance, the property shows as plain text.
        /// </summary>
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            bool result = false;
            if (context != null && context.Instance != null && typeof(PropertyIObject).IsInstanceOfType(context.Instance))
            {
                result = true;
            }
            return result;
        }
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
        /// <summary>
        /// Declares both directions of string conversion so the grid lets the value be edited as
        /// text. The base class writes the text; ConvertFrom reads it back.
        /// </summary>
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertFrom(context, destinationType);
        }
        /// <summary>
        /// Text from the grid is read back by the converter of the edited property's own type.
        /// </summary>
        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string && context != null && context.PropertyDescriptor != null)
            {
                return TypeDescriptor.GetConverter(context.PropertyDescriptor.PropertyType).ConvertFrom(context, culture, value);
            }
            return base.ConvertFrom(context, culture, value);
        }
    }
}
