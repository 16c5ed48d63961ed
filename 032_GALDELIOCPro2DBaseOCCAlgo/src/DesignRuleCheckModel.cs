using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.Message;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Only passes the document to BaseModel.
    /// </summary>
    public class DesignRuleCheckModel : BaseModel
    {
        public DesignRuleCheckModel(OccDocument doc)
            : base(doc)
        {
        }
    }
}
