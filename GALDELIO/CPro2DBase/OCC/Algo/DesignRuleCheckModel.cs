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

        /// <summary>
        /// Checks the spacing of the sources' objects (to each other, or to the additional
        /// sources') against the minimum and puts the violations into the result layer. The check
        /// is the kernel's; the stand-in kernel computes none, so no violation is found, nothing is
        /// created or removed, and the call reports false.
        /// </summary>
        public bool DesignRuleCheck(System.Collections.Generic.IList<int> theSources, System.Collections.Generic.IList<int> theAdditionalSources,
            int theResultLayerID, double theMinSpacing, out System.Collections.Generic.IList<int> theNewObjects, out System.Collections.Generic.IList<int> theRemovedObjects)
        {
            theNewObjects = new System.Collections.Generic.List<int>();
            theRemovedObjects = new System.Collections.Generic.List<int>();
            return false;
        }
    }
}
