using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class ContourRoutingAlgo
    {
        /// <summary>
        /// Gets the algorithm objects of the document.
        /// </summary>
        public override IList<int> GetAlgoObjects()
        {
            return Document == null ? new List<int>() : Document.GetObjects(ObjectType.AlgoObject);
        }

        /// <summary>
        /// The contour routing algorithms run in the kernel itself; there is no driver of their
        /// own to register with the document.
        /// </summary>
        protected override void registerSpecificAlgos()
        {
        }
    }
}
