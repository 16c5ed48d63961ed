using System;
using System.ComponentModel;
using System.Globalization;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.Utility.Properties
{
    /// <summary>
    /// The <see cref="T:System.ComponentModel.TypeConverter"/> to convert doubles into strings.
    /// </summary>
    public class DoubleTypeConverter : TypeConverter
    {
        /// <summary>
        /// Determines whether is <paramref name="destinationType"/> converteable.
        /// </summary>
        /// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="destinationType">A <see cref="T:System.Type"/> that represents the type you want to convert to.</param>
        /// <returns>
        /// True if the <paramref name="destinationType"/> is an <see cref="string"/>,
        /// otherwise the <see cref="T:System.Object"/>s<see cref="M:System.ComponentModel.TypeConverter.CanConvertTo()"/> is called.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            // Only string output is handled here. Other targets fall through to the base
            // converter.
            if (destinationType == typeof(string))
            {
                return true;
            }

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// Converts the double <paramref name="value"/> to a <see cref="string"/>.
        /// </summary>
        /// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">An <see cref="T:System.Globalization.CultureInfo"/> object. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <param name="destinationType">The <see cref="T:System.Type"/> to convert the value parameter to.</param>
        /// <returns>A <see cref="T:System.Object"/> that represents the converted value.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // Exact type match: only a boxed double is formatted here. A boxed float or int
                // goes to the base converter.
                if (value.GetType() == typeof(double))
                {
                    string result = string.Empty;
                    double val = (double)value;

                    // NaN and infinity have no unit conversion. They are shown as the translated
                    // placeholder text instead of a number.
                    if (!double.IsNaN(val) && !double.IsInfinity(val))
                    {
                        // Without a MeasureTypeAttribute on the property, or without a descriptor
                        // in the context, the value is formatted with MeasureType.None.
                        MeasureType measure = MeasureType.None;

                        if (context != null && context.PropertyDescriptor != null)
                        {
                            Attribute ma = context.PropertyDescriptor.Attributes[typeof(MeasureTypeAttribute)];
                            if (ma != null)
                            {
                                measure = ((MeasureTypeAttribute)ma).UnitType;
                            }
                        }

                        // NumberProvider applies the user's measurement unit for the given
                        // measure, so the text can differ from the stored internal value.
                        result = NumberProvider.DoubleToString(val, measure);
                    }
                    else
                    {
                        result = TranslationController.tr("<Value>", "GALDELIO.Core.Utility.Properties.ReadOnlyPointTypeConverter");
                    }

                    return result;
                }
            }

            return base.ConvertTo(context, culture, value, destinationType);
        }

        /// <summary>
        /// Determines whether is <paramref name="sourceType"/> converteable.
        /// </summary>
        /// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="sourceType">A <see cref="T:System.Type"/> that represents the type you want to convert from.</param>
        /// <returns>
        /// True if the type is a <see cref="string"/>, 
        /// otherwise the <see cref="T:System.Object"/>s<see cref="M:System.ComponentModel.TypeConverter.CanConvertTo()"/> is called.
        /// </returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            // Lets the property grid accept typed-in text. Parsing happens in ConvertFrom.
            if (sourceType == typeof(string))
            {
                return true;
            }

            return base.CanConvertFrom(context, sourceType);
        }

        /// <summary>
        /// Converts the given value object to the specified type, using the specified context and culture information.
        /// </summary>
        /// <param name="context">A <see cref="T:System.ComponentModel.ITypeDescriptorContext"/> that provides a format context.</param>
        /// <param name="culture">An <see cref="T:System.Globalization.CultureInfo"/> object. If null is passed, the current culture is assumed.</param>
        /// <param name="value">The <see cref="T:System.Object"/> to convert.</param>
        /// <returns>An <see cref="T:System.Object"/> that represents the converted value.</returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            // Whatever StringToDouble leaves in result is returned even when parsing fails, so
            // invalid text yields a double rather than an exception.
            double result = 0;

            if (value is string)
            {
                string theValue = value as string;

                // Text is parsed in the user's unit. Conversion back to internal units happens
                // only for finite numbers.
                if (NumberProvider.StringToDouble(theValue, out result))
                {
                    // NaN or infinity is returned as parsed, without unit conversion.
                    if (!double.IsNaN(result))
                    {
                        if (!double.IsInfinity(result))
                        {
                            MeasureType measure = MeasureType.None;

                            if (context != null && context.PropertyDescriptor != null)
                            {
                                Attribute ma = context.PropertyDescriptor.Attributes[typeof(MeasureTypeAttribute)];
                                if (ma != null)
                                {
                                    measure = ((MeasureTypeAttribute)ma).UnitType;
                                }
                            }

                            // The measure is looked up the same way as in ConvertTo, so a value
                            // round-trips through the same unit. With MeasureType.None the parsed
                            // number is stored as typed.
                            if (measure != MeasureType.None)
                            {
                                result = UnitSystem.ConvertFromUserValue(result, measure);
                            }
                        }
                    }
                }

                // A string input always returns a boxed double here, never null.
                return result;
            }

            if (value == null)
            {
                return null;
            }

            // Non-string values use NumberProvider.CurrentCulture, not the culture argument, so
            // they follow the same culture as the number formatting above.
            return base.ConvertFrom(context, NumberProvider.CurrentCulture, value);
        }
    }
}
