using System;

namespace GALDELIO.Core.OCC.Common
{
    /// <summary>
    /// Adds no state of its own beyond the split model it extends.
    /// </summary>
    public class MeasureModel : BaseSplitModel
    {
        public MeasureModel(OccDocument theDocument) : base(theDocument)
        {
        }

        private void dispose(bool theIsExplicitDestruction)
        {
        }

        /// <summary>
        /// Follows the base split model: local cleanup first, then base disposal, run through
        /// finally.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Take yourself off the Finalization queue 
                // to prevent finalization code for this object
                // from executing a second time.
                try
                {
                    dispose(true);
                    GC.SuppressFinalize(this);
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                try
                {
                    dispose(false);
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
