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

        /// <summary>
        /// Whether an object is one of the document's contour routing algorithm objects.
        /// </summary>
        public bool IsContourRoutingAlgo(int theID)
        {
            return GetAlgoObjects().Contains(theID);
        }

        /// <summary>
        /// Moves an algorithm object by the vector from point 1 to point 2; the kernel does the work.
        /// </summary>
        public bool Translate(int theAlgoID, double theX1, double theY1, double theZ1, double theX2, double theY2, double theZ2)
        {
            using (TransformModel aModel = new TransformModel(Document))
            {
                return aModel.Translate(new[] { theAlgoID }, theX1, theY1, theZ1, theX2, theY2, theZ2);
            }
        }
    }
}
