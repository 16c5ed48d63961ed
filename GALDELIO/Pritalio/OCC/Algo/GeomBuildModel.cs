/*
 * Base model for geometry-building operations, with a null-and-validity test for points and a
 * helper that picks the translated operation name for a polyline.
 */
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// Common class for adding geometry elements.
    /// </summary>
    public class GeomBuildModel : BaseModel
    {
        #region public methods

        public GeomBuildModel(OccDocument theDocument) :
            base(theDocument)
        {
        }

        /// <summary>
        /// Checks if point is there and is valid.
        /// </summary>
        public static bool IsDefined(Point2D thePoint)
        {
            bool myResult;

            // Null is checked first, so IsValid is never called on a null point.
            if ((null == thePoint) || (!thePoint.IsValid()))
                myResult = false;
            else
                myResult = true;

            return myResult;
        }

        /// <summary>
        /// Get operation name for polyline.
        /// </summary>
        private string getPolylineOperationName(bool theClosed, bool theIsAreaFill)
        {
            string myOpName = null;

            myOpName = string.Empty;

            // Area fill takes precedence over the closed flag, so (closed false, fill true) still
            // gives MSG_CREATE_POLYGON; only without fill does theClosed choose between the closed
            // and open path texts.
            if (true == theIsAreaFill)
                myOpName = GALDELIO.Core.Utility.TranslationController.tr("MSG_CREATE_POLYGON", this);
            else
                myOpName = true == theClosed ? TranslationController.tr("MSG_CREATE_CLOSED_PATH", this) : TranslationController.tr("MSG_CREATE_OPEN_PATH", this);

            return myOpName;
        }

        #endregion
    }
}
