namespace GALDELIO.CPro2DBase.OCC.Algo
{
    using System;
    using System.Linq;
    using System.Runtime;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.Utility;

    /// @addtogroup GALDELIO_CPro2DBase
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC
    /// @{
    /// @addtogroup GALDELIO_CPro2DBase_OCC_Algo
    /// @{
    /// @brief Algorithmic model of base class for all OCC objects
    public class MeasurementModel : BaseModel
    {
        /// @brief Standard constructor taking an owning OccDocument
        /// @param doc Object of class OccDocument from which this object belongs
        public MeasurementModel(OccDocument doc)
            : base(doc)
        {
        }
    }
    /// @}
    /// @}
    /// @}
}
