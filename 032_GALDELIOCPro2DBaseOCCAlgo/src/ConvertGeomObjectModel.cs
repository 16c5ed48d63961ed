using System.Windows.Forms;
using System.Drawing.Design;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.Message;
using GALDELIO.Core.UI.SysUtil;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.Client;
using GALDELIO.Core.CAAManager;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Carries only a document; holds no state of its own.
    /// </summary>
    public class ConvertGeomObjectModel : BaseModel
    {
        public ConvertGeomObjectModel(OccDocument doc)
            : base(doc)
        {
        }
    }
}
