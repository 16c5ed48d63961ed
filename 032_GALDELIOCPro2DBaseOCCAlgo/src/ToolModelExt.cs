using System;
using System.Runtime.InteropServices;

using GALDELIO.Core.OCC.Common;

namespace GALDELIO.CPro2DBase.OCC.Algo 
{
    /// <summary>
    /// Extends the ToolModel
    /// </summary>
    public class ToolModelExt : ToolModel
    {
        public ToolModelExt(OccDocument theOccDocument) : base(theOccDocument) { }

        #region IDisposable Members

        /// <summary>
        /// The finally block makes base.Dispose(true) run even if managed cleanup throws. The
        /// finalizer path skips managed cleanup and only calls base.Dispose(false).
        /// </summary>
        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    DisposeManagedResource();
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

        private void DisposeManagedResource()
        {
        }
        #endregion
    }
}
