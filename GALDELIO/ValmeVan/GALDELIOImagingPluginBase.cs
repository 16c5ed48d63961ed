/*
 * Abstract base for imaging init plugins: subclasses supply GetInterface, StartInit, Init and
 * DeInit, while the base keeps a role name and an instance index behind a shared lock. Listeners
 * can subscribe to a ready notification, and subclasses call raise_OnInitReady to pass an error
 * container to each subscribed handler. Dispose routes through Dispose(bool), which releases the
 * lock object either way.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using JallaNex;
using DeviceError;

namespace ValmeVan
{
    public abstract class GALDELIOImagingPluginBase : IImagingInitPlugin, IDisposable
    {
        /// <summary>
        /// Holds a boxed IntPtr set once in the constructor, so Lock and Unlock always enter and
        /// exit the same monitor object.
        /// </summary>
        private ValueType m_lock;
        private int m_nInstanceIndex;
        protected string m_strRoleName;
        private IImagingInitPlugin.InitReadyDelegate m_initReady;

        public abstract object GetInterface(Type type);
        public abstract void StartInit(object parameter);
        public abstract void Init(object parameter);
        public abstract void DeInit();

        protected void Lock()
        {
            Monitor.Enter(m_lock);
        }

        protected void Unlock()
        {
            Monitor.Exit(m_lock);
        }

        public GALDELIOImagingPluginBase()
        {
            m_lock = default(IntPtr);
            // -1 is the index until a caller sets InstanceIndex.
            m_nInstanceIndex = -1;
        }

        private void DisposeManaged()
        {
            ReleaseLock();
        }

        private void ReleaseLock()
        {
            IDisposable disposable = (object)m_lock as IDisposable;
            if (disposable != null)
            {
                disposable.Dispose();
            }
        }

        public virtual string RoleName
        {
            get
            {
                string result = null;
                Lock();
                try
                {
                    // string.Copy throws on null, so RoleName must be set before it is read;
                    // callers receive a separate string instance.
                    result = string.Copy(m_strRoleName);
                }
                finally
                {
                    Unlock();
                }
                return result;
            }
            set
            {
                Lock();
                try
                {
                    m_strRoleName = string.Copy(value);
                }
                finally
                {
                    Unlock();
                }
            }
        }

        public virtual int InstanceIndex
        {
            get
            {
                Lock();
                int result = m_nInstanceIndex;
                Unlock();
                return result;
            }
            set
            {
                Lock();
                m_nInstanceIndex = value;
                Unlock();
            }
        }

        public virtual event IImagingInitPlugin.InitReadyDelegate OnInitReady
        {
            // Synchronized add and remove lock on the instance, not on m_lock, so they do not
            // contend with the property accessors.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                m_initReady = (IImagingInitPlugin.InitReadyDelegate)Delegate.Combine(m_initReady, value);
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                m_initReady = (IImagingInitPlugin.InitReadyDelegate)Delegate.Remove(m_initReady, value);
            }
        }

        protected virtual void raise_OnInitReady(IErrorContainer error)
        {
            // Reading the delegate into a local first keeps a concurrent unsubscribe from nulling
            // it between the check and the call.
            IImagingInitPlugin.InitReadyDelegate handler = m_initReady;
            if (handler != null)
            {
                handler(error);
            }
        }

        /// <summary>
        /// Both branches release the lock object; the managed path goes through DisposeManaged.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                DisposeManaged();
            }
            else
            {
                ReleaseLock();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
