namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief Functionality to handle all ObjectTypes.CT_TOOL objects
    public class Milling25DTool
    {
        /// @brief Stores the internal tool identification number.
        private int myID;

        /// @brief The step (physical Z axis movement) between steps.
        /// This parameter amy only handle positive values.
        /// Negative values will be revert to the corresonding positives followed by a RuntimeException.
        private double myZStep;

        /// @brief Stores the total Z penetration depth of the machined cutting path.
        /// This parameter amy only handle positive values.
        /// Negative values will be revert to the corresonding positives followed by a RuntimeException.
        private double myDepthPenetration;

        /// @brief Gets or sets the internal tool identification number.
        public int ID
        {
            get
            {
                // Plain storage; no range is enforced here.
                return this.myID;
            }

            set
            {
                this.myID = value;
            }
        }

        /// @brief Gets or sets the step (physical Z axis movement) between steps.
        /// This parameter amy only handle positive values.
        /// Negative values will be revert to the corresonding positives followed by a RuntimeException.
        public double ZStep
        {
            get
            {
                return this.myZStep;
            }

            set
            {
                // The setter stores the value as given, negative included; no sign correction
                // happens in this class.
                this.myZStep = value;
            }
        }

        /// @brief Gets or sets the total Z penetration depth of the machined cutting path.
        /// This parameter amy only handle positive values.
        /// Negative values will be revert to the corresonding positives followed by a RuntimeException.
        public double DepthPenetration
        {
            get
            {
                return this.myDepthPenetration;
            }

            set
            {
                // Stored unchanged, like ZStep; any sign handling has to happen where the value is
                // consumed.
                this.myDepthPenetration = value;
            }
        }
    }
    /// @}
    /// @}
    /// @}
}
