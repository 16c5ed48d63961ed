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

        /// <summary>
        /// Converts paths into toolpaths made with a tool. The conversion is the kernel's; the
        /// stand-in kernel computes no toolpaths, so nothing is converted and the call reports false.
        /// </summary>
        public bool ConvertFromPaths(System.Collections.Generic.IList<int> thePaths, int theToolID, out System.Collections.Generic.IList<int> theToolpaths,
            out System.Collections.Generic.IList<int> theDrillings, out System.Collections.Generic.IList<int> theFinalPaths,
            out System.Collections.Generic.IList<int> theVoidAreas, out System.Collections.Generic.IList<int> theDrillHoles)
        {
            theToolpaths = new System.Collections.Generic.List<int>();
            theDrillings = new System.Collections.Generic.List<int>();
            theFinalPaths = new System.Collections.Generic.List<int>();
            theVoidAreas = new System.Collections.Generic.List<int>();
            theDrillHoles = new System.Collections.Generic.List<int>();
            return false;
        }
    }
}
