using System;
using System.Threading;
using System.Runtime.InteropServices;
using Infrastructure;

namespace Infrastructure
{
    /// <summary>
    /// Notifier base class, notifies a client at setup (hardware) switch
    /// </summary>
    /// <remarks>
    /// Whenever a switch is pressed on hardware, the ReadState() or
    /// ReadState(AxisConstants.AxisIndex) (depends of the derived class) has to be invoked.
    /// If the return value changes, all the subscribers are notified.<br/>
    /// This functionality implements basically the publish/subscribe pattern.
    /// 
    /// Usage: derive from this class, implement four abstract methods
    /// </remarks>
    public abstract class GALDELIONotifierBase<T> : INotifierBase<T>, IDisposable
    {
        /// <summary>
        /// Lock/unlock
        /// </summary>
        private ValueType m_lock_;
        /// <summary>
        /// The thread that executes the ThreadProc
        /// </summary>
        protected GALDELIOThread m_pThread;
        /// <summary>
        /// Event to signal stopping of waiting processes (during polling)
        /// </summary>
        protected EventWaitHandle m_evStop;

#region Abstract methods
        /// <summary>
        /// Get last read switch state
        /// </summary>
        protected abstract T GetOldState();

        /// <see cref="IGenericNotifier.ReadState"/> 
        public abstract T ReadState();

        /// <see cref="IGenericNotifier.EqualsOld"/> 
        [return: MarshalAs(UnmanagedType.U1)]
        public abstract bool EqualsOld(T newState);

        /// <summary>
        /// Stub for Thread function launched from the Thread helper
        /// </summary>
        /// <param name="nTimeout">(in out) set to zero if the thread shall exit,
        /// otherwise this parameter is ignored!</param>
        /// <param name="pObj">parameter passed with Thread.Start()</param>
        protected abstract void ThreadProc(UInt32 nTimeout, Object pObj);

        #endregion

#region Public methods

        /// <see cref="INotifierBase.On"/> 
        public virtual bool On
        {
            // Reflects only whether the helper thread is running, not whether any subscriber
            // exists.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                bool bOn = m_pThread.IsThreadRunning();
                return bOn;
            }
        }

        /// <see cref="INotifierBase.Priority"/> 
        public virtual ThreadPriority Priority
        {
            get
            {
                ThreadPriority pri = m_pThread.GetPriority();
                return pri;
            }
            set
            {
                m_pThread.SetPriority(value);
            }
        }

        /// <see cref="INotifierBase.EvNotify"/> 
        public virtual event INotifierBase<T>.NotifyDel EvNotify;

        /// <summary>
        /// Raises the EvNotify event
        /// </summary>
        protected virtual void raise_EvNotify(INotifierBase<T> value0)
        {
            INotifierBase<T>.NotifyDel ev = null;
            // Copying the delegate to a local means that a subscriber removed after the null check
            // cannot make the invocation hit null.
            ev = EvNotify;
            if (ev != null)
                ev(value0);
        }

        /// <see cref="INotifierBase.Start"/> 
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool Start()
        {
            // Calling Start while the thread is already running changes nothing and still returns
            // true.
            if (!m_pThread.IsThreadRunning())
            {
                //make the thread run
                m_evStop.Reset();
                // The stop event is reset before the thread starts. Because it is manual-reset, a
                // signal left over from the previous Stop would otherwise still be set when the
                // new run begins.
                m_pThread.Start(true, UInt32.MaxValue, false, null);
            }
            return true;
        }

        /// <see cref="INotifierBase.Stop"/> 
        public virtual void Stop()
        {
            if (!On)
            {
                //nothing to stop
            }
            else
            {
                // The event stays signalled until the next Start. Only code in the derived
                // ThreadProc that watches m_evStop can turn this into the thread exiting.
                m_evStop.Set();
                //wait until thread has exited
                m_pThread.WaitForThreadFinish(2000);
            }
        }
#endregion Public methods

        /// <summary>
        /// Constructor
        /// </summary>
        public GALDELIONotifierBase()
            : base()
        {
            // Boxed once into a ValueType field, so Lock_ and Unlock_ always hand Monitor the same
            // object.
            this.m_lock_ = new System.Int32();

            //create Thread
            m_pThread = new GALDELIOThread();
            // The helper thread calls back through ThreadProc_Internal, which dispatches to the
            // derived ThreadProc override.
            m_pThread.OnThreadDelegateObjParam += new GALDELIOThread.ThreadDelegateObjParam(ThreadProc_Internal);
            m_pThread.SetPriority(ThreadPriority.Normal);

            // event used for various purposes
            m_evStop = new EventWaitHandle(false, EventResetMode.ManualReset);
            //pThread, nT, & ev objects do not need Lock/Unlock operations explicitly.
        }

        /// <summary>
        /// Destructor
        /// </summary>
        ~GALDELIONotifierBase()
        {
            Dispose(false);
        }

        /// <summary>
        /// Forwards the thread helper callback to the derived ThreadProc
        /// </summary>
        private void ThreadProc_Internal(UInt32 nTimeout, Object pObj)
        {
            ThreadProc(nTimeout, pObj);
        }

        /// <summary>
        /// Order matters here. The thread is stopped before it is disposed, and m_evStop is
        /// disposed only afterwards because Stop still signals it.
        /// </summary>
        private void Finalize_()
        {
            // ok, kill the handle
            if (m_pThread != null)
            {
                // make sure
                Stop();

                ((IDisposable)m_pThread).Dispose();
            }
            // Fields are nulled so that a second Dispose skips the teardown already done.
            m_pThread = null;

            if (m_evStop != null)
            {
                ((IDisposable)m_evStop).Dispose();
            }
            m_evStop = null;

            if (m_lock_ != null)
            {
                if (m_lock_ as IDisposable != null)
                {
                    ((IDisposable)m_lock_).Dispose();
                }
            }
            // Once this is null, Lock_ and Unlock_ do nothing.
            m_lock_ = null;
        }
        #region IDisposable Members

        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool bDisposing)
        {
            if (bDisposing)
            {
                //Managed cleanup code here, while managed refs still valid
                Finalize_();
            }
            else
            {
                //Managed cleanup code here, while managed refs are not valid
                //Unmanaged cleanup code here
                Finalize_();
            }
        }

        /// <see cref="IDisposable.Dispose"/>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
        #region LockUnlock

        /// <summary>
        /// Locks
        /// </summary>
        protected void Lock_()
        {
            // After disposal m_lock_ is null, so this returns without taking any lock.
            if (m_lock_ != null)
            {
                Monitor.Enter(m_lock_);
            }
        }
        /// <summary>
        /// Unlocks
        /// </summary>
        protected void Unlock_()
        {
            if (m_lock_ != null)
            {
                Monitor.Exit(m_lock_);
            }
        }
        #endregion LockUnlock
    }
}
