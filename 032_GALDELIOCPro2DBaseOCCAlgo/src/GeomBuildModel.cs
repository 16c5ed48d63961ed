using GALDELIO.Core.OCC;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;

namespace GALDELIO.CPro2DBase.OCC.Algo
{
    /// <summary>
    /// Model for building geometry.
    /// </summary>
    public class GeomBuildModel : BaseModel
    {

        #region ctor/dtor

        /// <summary>
        /// Initializes an instance of the GeomBuildModel class.
        /// </summary>
        public GeomBuildModel(OccDocument theDocument)
            : base(theDocument)
        {

        }

        #endregion ctor/dtor


        #region Public methods

        /// <summary>
        /// Indicates whether the specified point is defined, i.e. has valid X and Y coordinates.
        /// </summary>
        /// <param name="thePoint">Point to be checked.</param>
        /// <returns>true if the given point is defined, false otherwise.</returns>
        public static bool IsDefined(Point2D thePoint)
        {
            /// If the argument is null, return false.
            if ((thePoint == null) || (!thePoint.IsValid()))
                return false;

            // Null is checked first, and || short-circuits, so IsValid is never called on a null
            // point.
            return true;
        }

        #endregion Public methods


        #region Private methods

        /// <summary>
        /// Returns the name of the operation that creates the polyline.
        /// </summary>
        /// <param name="IsClosed">Is polyline closed</param>
        /// <param name="theIsAreaFill">Polyline is an area fill</param>
        /// <returns>The translated operation name</returns>
        private string getPolylineOperationName(bool IsClosed, bool theIsAreaFill)
        {
            string theRetStr = null;

            theRetStr = string.Empty;

            /// Is polyline an area fill
            if (theIsAreaFill)
            {
                // An area fill is always named a polygon, whatever IsClosed says.
                theRetStr = TranslationController.tr("MSG_CREATE_POLYGON", this);
            }
            else
            {
                // Both names are looked up by key through TranslationController, with this model
                // passed as the context.
                theRetStr = (IsClosed == true) ? TranslationController.tr("MSG_CREATE_CLOSED_PATH", this) :
                                        TranslationController.tr("MSG_CREATE_OPEN_PATH", this);
            }

            return theRetStr;
        }

        #endregion Private methods

    }
}
