using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
    /// <summary>
    /// Algo model doing the flash stamp.
    /// </summary>
    public class FlashModel : BaseModel
    {
        #region public methods

        /// <summary>
        /// Standard constructor.
        /// </summary>
        public FlashModel(OccDocument doc) :
            base(doc)
        {
        }

        #endregion


        #region member methods

        #endregion
    }
}
