/*
 * Holds path-editing state on a document: the IDs left unprocessed, and an arc tolerance.
 */
using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.Message;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class EditPathModel : BaseModel
    {
        IList<int> myUnprocessedIDs;

        /// <summary>
        /// A field initializer cannot call instance methods, so getArcTolerance is static, and its
        /// value is taken once when the instance is created.
        /// </summary>
        double myArcTol = getArcTolerance();

        public EditPathModel(OccDocument doc)
            : base(doc)
        {
        }

        public IList<int> UnprocessedIDs
        {
            get
            {
                return myUnprocessedIDs;
            }
        }
    }
}
