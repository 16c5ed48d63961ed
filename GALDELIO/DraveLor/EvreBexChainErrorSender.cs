/*
 * Turns fault reports from a native callback into error containers and raises them through one
 * event on a shared instance. OnErrorCallback maps fault code 0 to connection lost, 1 to
 * reconnect, and any other code to a critical error carrying the native description text. GetObj
 * creates the shared instance on its first call, and FreeObj disposes it and clears it so a later
 * GetObj builds a new one. Disposal, explicit or by the finalizer, frees the GC handle and deletes
 * the native callbacks object.
 */
using System;
using System.Runtime.InteropServices;

namespace DraveLor
{
    [ComVisible(true)]
    public partial class EvreBexChainErrorSender : IDisposable
    {
        /// <summary>
        /// Both char pointers are read by new string(char*), which copies UTF-16 characters up to
        /// the terminating null.
        /// </summary>
        private unsafe delegate void ErrorCallback(int nEventType, char* pszFaultTime, int nFaultCode, char* pszFaultDescription);

        private object m_lock;
        private GCHandle m_hErrorCallbackHandle;
        private ErrorCallback m_pErrorCallback;
        private unsafe CLPKFGrabberCallbacks* m_poCBObject;
        public event DeviceDelegates.Error OnGlobalImgChainError;

        private static EvreBexChainErrorSender m_pObj = null;

        private EvreBexChainErrorSender(EvreBexChainErrorSender obj)
        { }

        private unsafe void ReleaseResources()
        {
            // Freeing a GCHandle that was never allocated throws InvalidOperationException, so a
            // zero handle is skipped.
            if (GCHandle.ToIntPtr(m_hErrorCallbackHandle) != IntPtr.Zero)
            {
                m_hErrorCallbackHandle.Free();
            }
            if (m_poCBObject != null)
            {
                Module1.delete(m_poCBObject);
            }
            // Clearing the pointer makes a repeated release skip the delete.
            m_poCBObject = null;
            if (m_lock is IDisposable)
            {
                ((IDisposable)m_lock).Dispose();
            }
        }

        ~EvreBexChainErrorSender()
        {
            // Dispose(bool) ignores its flag, so the finalizer performs the same release as an
            // explicit Dispose.
            Dispose(false);
        }

        private unsafe void OnErrorCallback(int nEventType, char* pszFaultTime, int nFaultCode, char* pszFaultDescription)
        {
            DeviceError.CErrorContainer pErrCont = null;

            pErrCont = new DeviceError.CErrorContainer();

            if (nFaultCode == 0)
            {
                pErrCont.AddErr(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_CONNECTION_LOST));
            }
            else if (nFaultCode == 1)
            {
                pErrCont.AddErr(GenerateErrorCont(JallaNex.IImgChainErrors.IMGGRAB_RECONNECT));
            }
            else
            {
                DateTime nowTime = DateTime.Now;
                pErrCont.AddErr(new DeviceError.CError(new string(pszFaultDescription),
                        DeviceError.IError.ELevel.ERR_CRIT, nFaultCode, "",
                        nowTime, 60, ".\\EvreBexChainErrorSender.cpp"));
            }

            // The handler is copied to a local so an unsubscribe between the check and the call
            // cannot leave it null; with no subscribers, the container is dropped.
            DeviceDelegates.Error handler = OnGlobalImgChainError;
            if (handler != null)
            {
                handler(pErrCont);
            }
        }

        private DeviceError.CErrorContainer GenerateErrorCont(int eErr, string strAddInfo)
        {
            DeviceError.CErrorContainer pErrCont = null;
            DeviceError.CError pErrEntry = null;

            pErrCont = new DeviceError.CErrorContainer();
            // A no-error code yields an empty container; otherwise the text is the description, a
            // space, then strAddInfo, so an empty strAddInfo leaves a trailing space.
            if (eErr != JallaNex.IImgChainErrors.CAMCTRL_NOERR)
            {
                pErrEntry = new DeviceError.CError(
                    string.Format("{0} {1}", JallaNex.IImgChainErrors.get_Description(eErr), strAddInfo),
                    DeviceError.IError.ELevel.ERR_CRIT,
                    eErr, "IImgChainControl", DateTime.Now, 78, ".\\EvreBexChainErrorSender.cpp");
                pErrCont.AddErr(pErrEntry);
            }

            return pErrCont;
        }

        private DeviceError.CErrorContainer GenerateErrorCont(int eErr)
        {
            return GenerateErrorCont(eErr, "");
        }

        public static EvreBexChainErrorSender GetObj()
        {
            if (m_pObj == null)
            {
                m_pObj = new EvreBexChainErrorSender();
            }

            return m_pObj;
        }

        public static void FreeObj()
        {
            if (m_pObj != null)
            {
                m_pObj.Dispose();
                // Clearing the field lets the next GetObj create a fresh instance.
                m_pObj = null;
            }
        }

        protected virtual void Dispose(bool fDisposing)
        {
            ReleaseResources();
        }

        public void Dispose()
        {
            Dispose(true);
            // This stops the finalizer from running the release a second time.
            GC.SuppressFinalize(this);
        }
    }
}
