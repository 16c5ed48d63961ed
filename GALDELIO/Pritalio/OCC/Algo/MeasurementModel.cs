/*
 * Binds a measurement model to an OccDocument through BaseModel and adds no members of its own.
 */
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using System.Drawing.Design;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility.Properties;

namespace GALDELIO.Pritalio.OCC.Algo
{
    public class MeasurementModel : BaseModel
    {

        #region constructor
        public MeasurementModel(GALDELIO.Core.OCC.Common.OccDocument doc) : base(doc)
        { }
        #endregion
    }
}
