using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Message;
using GALDELIO.CPro2DBase.Backend.Machines;
using Trees = GALDELIO.CPro2DBase.OCC.Common;
using GALDELIO.CPro2DBase.Machines.VirtualMachine;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Only passes the document to BaseModel.
    /// </summary>
    public class ConvertInto2DAlgo : BaseModel
    {
        public ConvertInto2DAlgo(OccDocument theDocument)
            :
            base(theDocument)

        {
        }
    }
}
