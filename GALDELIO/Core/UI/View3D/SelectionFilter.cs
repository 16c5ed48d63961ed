using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.UI.View3D
{
    /// <summary>
    /// Allows to register the own filter that helps to control the objects in the interactive context
    /// behaviour during mouse-over and selection.
    /// </summary>
    public abstract class SelectionFilter: IDisposable
    {
        /// <summary>
        /// Defines a filter function. Return TRUE if theObj is accepted by the filter.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        protected unsafe abstract bool IsOK(NIS_InteractiveObject* theObj);

        /// <summary>
        /// Returns the filter.
        /// </summary>
        /// <returns></returns>
        public unsafe Handle_NIS_SelectFilter* GetFilter()
        {
            // The handle belongs to myFilter, and Dispose disposes myFilter, so the returned
            // pointer must not be used after this filter is disposed.
            return myFilter.Inst();
        }

        /// <summary>
        /// Releases the resources held by the filter.
        /// </summary>
        public void ReleaseResources()
        {
        }

        /// <summary>
        /// Implements the Dispose pattern to destroy unmanaged resources.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool isDisposing)
        {
            // Only an explicit Dispose touches myFilter, because on the finalizer path other
            // managed objects may already have been finalized.
            if (isDisposing)
            {
                // The finally block disposes myFilter even when ReleaseResources throws.
                try
                {
                    ReleaseResources();
                }
                finally
                {
                    ((IDisposable)myFilter).Dispose();
                }
            }
        }

        #region IDisposable Members

        /// <summary>
        /// Implements the Dispose pattern to destroy unmanaged resource.
        /// </summary>
        public void Dispose()
        {
            // Dispose(true) runs before SuppressFinalize, so the finalizer stays queued if
            // disposing throws.
            Dispose(true);

            //Take this object off the finalization queue.
            GC.SuppressFinalize(this);
        }

        #endregion

        /// <summary>
        /// Helpful helper function that call IsOk function member.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        private unsafe delegate bool IsOkDelegate(NIS_InteractiveObject* theObj);

        /// <summary>
        /// An attempt to name the reason of this filter in order to destroy it or sometinhg like this.
        /// Because this is a managed class, we need to protect a filter from being destroyed manually in order to
        /// avoid failure of GC.
        /// </summary>
        private IsOkDelegate myFunction;
        /// <summary>
        /// This is assigned once, so GetFilter and Dispose always work on the same filter object.
        /// </summary>
        readonly private SelectFilterHandle myFilter;
    }
}
