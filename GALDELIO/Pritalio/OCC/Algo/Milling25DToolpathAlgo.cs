/*
 * 2.5D milling toolpath algorithm that adds only a constructor taking the document.
 */
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    public class Milling25DToolpathAlgo : ContourRoutingAlgo
    {
        #region Constructor
        public Milling25DToolpathAlgo(OccDocument theDocument) : base(theDocument)
        { }
        #endregion
    }
}
