using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    public partial class DocumentUpdater
    {
        /// <summary>
        /// Updates a document's data model to the current format, as the core document updater
        /// does; true for a document with a data model.
        /// </summary>
        public virtual bool Update(IDocument theDocument)
        {
            return new OccDocument.OccDocumentUpdater().Update(theDocument);
        }
    }
}
