using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    public class EditPathModel : BaseModel
    {
        #region public methods

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public EditPathModel(OccDocument doc) :
            base(doc)
        {
        }

        /// <summary>
        /// Returns the IDs of the objects that were not processed.
        /// </summary>
        public IList<int> UnprocessedIDs
        {
            get { return myUnprocessedIDs; }
        }

        #endregion

        #region private methods
        #endregion


        #region member variables

        IList<int> myUnprocessedIDs;

        /// <summary>
        /// Field initializers run before the base constructor, so this native call happens before
        /// BaseModel sets up the document.
        /// </summary>
        double myArcTol = PEX_IChainMakerSpecification.cuz();

        #endregion
    }
}
