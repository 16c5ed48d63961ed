using System.Runtime.InteropServices;

namespace DraveLor
{
    public partial class EvreBexChainErrorSender
    {
        /// <summary>
        /// Registers OnErrorCallback with the grabber's callback object; the handle keeps the
        /// delegate alive while native code holds it.
        /// </summary>
        private unsafe EvreBexChainErrorSender()
        {
            m_lock = new object();
            m_pErrorCallback = new ErrorCallback(OnErrorCallback);
            m_hErrorCallbackHandle = GCHandle.Alloc(m_pErrorCallback);
            m_poCBObject = CLPKFGrabberCallbacks.Create(Marshal.GetFunctionPointerForDelegate(m_pErrorCallback));
        }
    }
}
