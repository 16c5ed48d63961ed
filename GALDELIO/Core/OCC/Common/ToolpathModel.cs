/*
 * Wraps a document for toolpath work. This part only covers construction and disposal, and
 * disposal runs the empty cleanUp hook before handing off to the base class.
 */
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.OCC.Common
{
    /// <summary>
    /// This class provides functions to manage toolpaths.
    /// </summary>
    public partial class ToolpathModel : BaseModel
    {
        #region Constructor/Destructor
        public ToolpathModel(OccDocument theDocument)
            : base(theDocument)
        { }

        private void cleanUp()
        {
        }

        /// <summary>
        /// When theDisposing is true, cleanUp runs and the finally still calls base.Dispose(true)
        /// if it throws. When it is false, only base.Dispose(false) runs.
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool theDisposing)
        {
            if (theDisposing)
            {
                try
                {
                    cleanUp();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }
        #endregion
    }
}
