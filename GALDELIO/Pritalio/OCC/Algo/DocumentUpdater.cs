/*
 * Decides whether a document must be backed up before it is updated. It answers true only for an
 * OccDocument whose model is present, for which DataModel_IModel.art returns 0, and whose asz
 * state equals PartlyProcessed.
 */
using System;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    public class DocumentUpdater : IDocumentUpdater
    {
        #region constructors + destructors

        public DocumentUpdater()
        {
        }

        #endregion


        #region public methods

        /// <summary>
        /// Get whether the backup is needed to update the document.
        /// </summary>
        public virtual bool IsBackupNeeded(IDocument theDocument)
        {
            OccDocument myOccDocument = null;
            if (null != theDocument)
            {
                myOccDocument = theDocument as OccDocument;
                if (null != myOccDocument)
                {
                    // The short-circuit keeps art and asz from being called on a default model
                    // pointer; a null argument or any other document type falls through to false.
                    if ((default(System.IntPtr) != myOccDocument.Model()) && (0 == DataModel_IModel.art<Handle_Standard_Transient>(ModelNative.ata(myOccDocument.Model()))))
                    {
                        return (DataModel_EProcessState.DataModel_EProcessState_PartlyProcessed == (DataModel_IModel.asz(ModelNative.ata(myOccDocument.Model()))));
                    }
                }
            }
            return false;
        }

        #endregion
    }
}
