namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System;
    using System.ComponentModel;
    using System.Runtime.InteropServices;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    
    /// @brief Type converter for aperture's geometrical type
    public class ApertureGeomTypeConverter : TypeConverter
    {
        /// @brief Suporting standard values
        /// @param context Interface derived context object
        /// @return Whether the type converter is supporting standard values
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            // true means show a combobox
            bool retVal = true;
            // True makes the property grid show a dropdown list.
            return retVal;
        }

        /// @brief Standard values are provided exclusively
        /// @param context Interface derived context object
        /// @return Whether the type converter is using standard values exclusively (true)
        [return: MarshalAs(UnmanagedType.U1)]
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            // dropdown is not editable
            bool retVal = true;
            // True means only the listed values can be picked; free text is not accepted.
            return retVal;
        }

        /// @brief Provides standard values
        /// @param context Interface derived context object
        /// @return Strings describing the available standard values
        public override StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            string[] values = null;

            PropertyAperture apert = null;
            // Values come only from an exact PropertyAperture instance; any other instance gets an
            // empty list.
            if (context != null && context.Instance != null && context.Instance.GetType() == typeof(PropertyAperture))
            {
                apert = context.Instance as PropertyAperture;
                values = new string[apert.myTypes.Count];
                // The list follows the order of the instance's type dictionary values.
                apert.myTypes.Values.CopyTo(values, 0);
                return new StandardValuesCollection(values);
            }
            else
            {
                return new StandardValuesCollection(null);
            }
        }
    }
    /// @}
    /// @}
    /// @}
}
