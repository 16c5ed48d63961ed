using System;
using System.Collections.Generic;
using System.Linq;
using GALDELIO.Core.OCC.UnmanagedCommon;

namespace GALDELIO.Core.OCC.Common
{
    /// <summary>
    /// Adds no state of its own beyond the split model it extends.
    /// </summary>
    public class MeasureModel : BaseSplitModel
    {
        public MeasureModel(OccDocument theDocument) : base(theDocument)
        {
        }

        /// <summary>
        /// Has the kernel intersect the ray from the point along the direction with the bodies;
        /// on a hit the point holds the intersection.
        /// </summary>
        public bool GetIntersectionPoint(IEnumerable<int> theObjectIDs, ref double theX, ref double theY, ref double theZ, ref double theDirX, ref double theDirY, ref double theDirZ, bool theIsNearest)
        {
            int hit;
            return intersect("IntersectionPoint", theObjectIDs, ref theX, ref theY, ref theZ, ref theDirX, ref theDirY, ref theDirZ, theIsNearest, out hit);
        }

        /// <summary>
        /// The same for 3D toolpaths; gives the hit toolpath, or -1 when the ray hits none.
        /// </summary>
        public int GetIntersectionPointToolpath3D(IEnumerable<int> theObjectIDs, ref double theX, ref double theY, ref double theZ, ref double theDirX, ref double theDirY, ref double theDirZ, bool theIsNearest)
        {
            int hit;
            return intersect("IntersectionPointToolpath3D", theObjectIDs, ref theX, ref theY, ref theZ, ref theDirX, ref theDirY, ref theDirZ, theIsNearest, out hit) ? hit : -1;
        }

        private unsafe bool intersect(string theOperation, IEnumerable<int> theObjectIDs, ref double theX, ref double theY, ref double theZ, ref double theDirX, ref double theDirY, ref double theDirZ, bool theIsNearest, out int theHit)
        {
            theHit = -1;
            double[] values = { theX, theY, theZ, theDirX, theDirY, theDirZ, theIsNearest ? 1 : 0 };
            if (!checkModelValidity() || Occ.native_geometryOperation(Document.Model(), theOperation, theObjectIDs.ToArray(), values) == 0)
            {
                return false;
            }
            theX = values[0]; theY = values[1]; theZ = values[2];
            theDirX = values[3]; theDirY = values[4]; theDirZ = values[5];
            theHit = (int)values[6];
            return true;
        }

        private void dispose(bool theIsExplicitDestruction)
        {
        }

        /// <summary>
        /// Follows the base split model: local cleanup first, then base disposal, run through
        /// finally.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Take yourself off the Finalization queue 
                // to prevent finalization code for this object
                // from executing a second time.
                try
                {
                    dispose(true);
                    GC.SuppressFinalize(this);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    dispose(false);
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
