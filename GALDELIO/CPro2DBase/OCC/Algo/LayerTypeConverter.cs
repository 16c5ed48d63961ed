/*
 * Offers a closed standard-value list only when the edited object is a PropertyIObject, and states
 * that values can be converted to and from strings. The conversions themselves are not overridden
 * here.
 */
using System;

using System.ComponentModel;

using GALDELIO.Core.OCC.Common;


namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// TypeConverter with standard value
    /// </summary>
    public class LayerTypeConverter : TypeConverter
    {
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // A null context or instance, or an instance of any other type, gives false.
            return context != null && context.Instance != null && context.Instance is PropertyIObject;
        }

        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // True for every context, so the editor allows only listed values.
            return true;
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(String))
                return true;

            return base.CanConvertTo(context, destinationType);
        }

        /// <summary>
        /// The parameter holds the source type here; a string source is accepted and any other type
        /// falls to the base check.
        /// </summary>
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(String))
                return true;

            return base.CanConvertFrom(context, destinationType);
        }

    }
}
