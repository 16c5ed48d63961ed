/*
 * Model for importing 3D content into the document's data model. It holds a tolerance, which is
 * 0.0 until SetTolerance is called, and a pre-import check that reports the first failed
 * precondition through myErrorMessage.
 */
using System.IO;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// Import the 3D content to the data model.
    /// </summary>
    public class Import3DModel : BaseModel
    {
        #region public methods

        /// <summary>
        /// Standard Constructor
        /// </summary>
        public Import3DModel(OccDocument theDocument) :
            base(theDocument)
        {
            myTolerance = 0.0;
        }

        /// <summary>
        /// Set the tolerance to be used.
        /// </summary>
        public void SetTolerance(double theTolerance)
        {
            // The value is stored as given, with no range check, so a negative value is accepted.
            myTolerance = theTolerance;
        }

        /// <summary>
        /// Standard check for availabilty of needed information.
        /// Fills the error message.
        /// </summary>
        private bool checkForImport(string theFileName)
        {
            bool myResult = false;

            // The checks run in a fixed order (file name, file existence, document, data model)
            // and stop at the first failure, so only one message is set. A null name is caught
            // before File.Exists is called.
            if (null == theFileName)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_FILE_NAME", this);
                myResult = false;
            }
            else if (!File.Exists(theFileName))
            {
                myErrorMessage = TranslationController.tr("MSG_FILE_DOES_NOT_EXIST", this);
                myResult = false;
            }
            else if (null == Document)
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_DOCUMENT_INSTANCE", this);
                myResult = false;
            }
            else if (null == Document.Model() || (0 != DataModel_IModel.art(ModelNative.ata(Document.Model()))))
            {
                myErrorMessage = TranslationController.tr("MSG_INVALID_INTERNAL_DATA_MODEL", this);
                myResult = false;
            }
            else
                myResult = true;

            return myResult;
        }

        /// <summary>
        /// Private, so the constructor and SetTolerance are its only writers.
        /// </summary>
        private double myTolerance;

        #endregion
    }
}
