using System;
using System.ComponentModel;
using System.Globalization;

namespace GALDELIO.Core.ToolLibrary
{
    /// <summary>
    /// Shows a bool property as Yes or No in the property grid.
    /// </summary>
    public class YesNoConverter : BooleanConverter
    {
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is bool)
                return (bool)value ? BoolConverter.YES : BoolConverter.NO;
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            if (value is string)
                return (string)value == BoolConverter.YES;
            return base.ConvertFrom(context, culture, value);
        }
    }
}
