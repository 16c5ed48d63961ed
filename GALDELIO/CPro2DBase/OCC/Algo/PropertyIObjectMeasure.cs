namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System.ComponentModel;
    using System.Runtime.InteropServices;
    using System.Windows.Forms;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.Utility;
    using GALDELIO.Core.Utility.Localization;
    using GALDELIO.Core.Utility.Properties;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief Functionality relating to OpenGl display
    [TypeConverter(typeof(RuntimePropertyConverter))]
    public class PropertyIObjectMeasure : PropertyIObject
    {
        /// @brief Holds whether the Measurement should be shown
        private bool myShowMeasurement;

        /// @brief Initializes the base
        /// @param theDefaultViewType States how the object should be assigned into the viewport
        public PropertyIObjectMeasure(ViewType theDefaultViewType)
            : base(theDefaultViewType)
        {
        }

        /// @brief Gets whether the measurement should be shown
        [LocalizedDescription("PR_MEASUREMENT1_DESCR", "GALDELIO.Pritalio.OCC.Algo.PropertyIObjectMeasure")]
        [LocalizedDisplayName("PR_SHOW_MEASUREMENT_NAME", "PropertyIObjectMeasure")]
        [LocalizedCategory("CAT_MEASUREMENT", "PropertyIObjectMeasure")]
        [TypeConverter(typeof(LocalizedBooleanConverter))]
        public bool ShowMeasurement
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                // Defaults to false, so the measurement is hidden until switched on.
                return this.myShowMeasurement;
            }

            [param: MarshalAs(UnmanagedType.U1)]
            set
            {
                // Marshalled as one byte for native callers.
                this.myShowMeasurement = value;
            }
        }
    }
    /// @}
    /// @}
    /// @}
}
