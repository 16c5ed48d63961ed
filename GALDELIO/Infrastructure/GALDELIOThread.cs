using System;

namespace Infrastructure
{
    /// <summary>
    /// This class provides a common thread interface.
    /// </summary>
    public class GALDELIOThread : IDisposable
    {
        #region Enums-, Collections- and Delegate-Declarations
        /// <summary>
        /// Error codes...
        /// </summary>
        public enum ErrConsts
        {
            /// <summary>
            /// The code is reset to OK on every start. In this class only SetReturnCode changes it.
            /// </summary>
            THREAD_RETCODE_OK = 0,
            THREAD_RETCODE_TIMEOUT,
            THREAD_RETCODE_ABORTED,
            THREAD_RETCODE_ERROR
        }


        /// <summary>
        /// Is called in constructor of class that is driving this class...
        /// so it is called before the thread is started
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public delegate bool Enter();

        /// <summary>
        /// Is called at the end of thread procedure
        /// so directly before thread is terminated...
        /// </summary>
        public delegate void Leave();                   // called just before the thread terminates

        /// <summary>
        /// Is called when (as last) thread starts working...
        /// </summary>
        /// <param name="nTimeout">Timeout value in milliseconds, that was given to thread while start of thread</param>
        /// <param name="fSetVal">Double value, that was given to thread while start of thread</param>
        public delegate void ThreadDelegate(uint nTimeout, double fSetVal);

        /// <summary>
        /// Is called when (as last) thread starts working...
        /// </summary>
        /// <param name="nTimeout">Timeout value in milliseconds, that was given to thread while start of thread</param>
        /// <param name="pObj">Generic object-value, that was given to thread while start of thread</param>
        public delegate void ThreadDelegateObjParam(uint nTimeout, Object pObj);
        #endregion

        /// <summary>
        /// Stored value, applied to the Thread object only at the next Start.
        /// </summary>
        protected System.Threading.ThreadPriority m_Priority;

        // Members
        protected System.Threading.ThreadStart m_pInternalThreadStartDelegate;    // wraps call of protected virtual ThreadProc()
        protected System.UInt32 m_nTimeout;
        protected System.Boolean m_bRunOnce;
        protected double m_fSetVal;
        protected Object m_pObj;

        // Condition object for thread-safety
        private System.ValueType m_lock;

        // Events...
        protected GALDELIOThread.Enter m_pEnter;
        protected GALDELIOThread.Leave m_pLeave;
        protected GALDELIOThread.ThreadDelegate m_pThreadDelegate;
        protected GALDELIOThread.ThreadDelegateObjParam m_pThreadDelegateObjParam;

        // Threading...
        protected GALDELIOThread.ErrConsts m_nReturnCode;
        /// <summary>
        /// A stopped Thread cannot be restarted, so Start replaces this object. Readers take the
        /// lock.
        /// </summary>
        protected System.Threading.Thread m_thread;

        // Events for internal thread-synchronisation
        protected System.Threading.EventWaitHandle m_evEntered;
        protected System.Threading.EventWaitHandle m_evStop;
        protected System.Threading.EventWaitHandle m_evFinished;

        #region Private helper functions
        /// <summary>
        /// Enter critical block
        /// </summary>
        protected void Lock()
        {
            System.Threading.Monitor.Enter(m_lock);
        }

        /// <summary>
        /// Leave critical block
        /// </summary>
        protected void Unlock()
        {
            System.Threading.Monitor.Exit(m_lock); 
        }
        #endregion

        /// <summary>
        /// The thread is created but not started. All events are auto reset, so each Set releases
        /// one wait and is then consumed.
        /// </summary>
        public GALDELIOThread()
        {
            m_nReturnCode = GALDELIOThread.ErrConsts.THREAD_RETCODE_OK;

            // Initialize thread-safety condition object
            m_lock = new System.Int32();

            // set default values for members
            m_pObj = null;
            m_nTimeout = 10000;
            m_bRunOnce = false;

            // set delegate pointers to null
            m_pEnter = null;
            m_pLeave = null;
            m_pThreadDelegate = null;
            m_pThreadDelegateObjParam = null;

            // set thread priority to normal
            m_Priority = System.Threading.ThreadPriority.Normal;

            // set internal thread procedure delegate for handling of real thread proc
            m_pInternalThreadStartDelegate = new System.Threading.ThreadStart(this.ThreadProc);

            m_thread = new System.Threading.Thread(m_pInternalThreadStartDelegate);

            // Signalled once Enter has returned. Start waits on it.
            m_evEntered = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset);
            // Consumed by the zero wait in the looping branch of ThreadProc.
            m_evStop = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset);
            // One successful WaitForThreadFinish consumes this signal. A second call waits for the
            // end of the next run.
            m_evFinished = new System.Threading.EventWaitHandle(false, System.Threading.EventResetMode.AutoReset);
        }

        private void OnDelete()
        {
            if (m_evEntered != null)
                m_evEntered.Dispose();
            if (m_evStop != null)
                m_evStop.Dispose();
            if (m_evFinished != null)
                m_evFinished.Dispose();
        }

        private void OnDestroy()
        {
        }

        #region Public methods
        /// <summary>
        /// Start the thread...
        /// </summary>
        /// <param name="bRunOnce">When true, the thread is exited when all defined delegates are called at least once</param>
        /// <param name="nTimeout">Generic timeout value (in milliseconds) to control how long thread should be running</param>
        /// <param name="bWaitForPrevious">When true, Start(...) waits until the currently running thread-procedure has ended, before the thread is started again</param>
        /// <param name="pObj">Generic object value to be passed into methods, that are called from within the thread</param>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        virtual public bool Start([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bRunOnce, System.UInt32 nTimeout, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bWaitForPrevious, Object pObj)
        {

	        // If the thread is running, it is either stopped and joined first or the call fails
	        // with false. The object is stored only afterwards, so a running procedure never sees
	        // it change.
	        if (IsThreadRunning() == true)
	        {
		        if (bWaitForPrevious)
		        {
			        Stop();
                    m_thread.Join();
                }
		        else
			        return false;
	        }

            Lock();
	        m_pObj = pObj;
            Unlock();

            return Start(bRunOnce, nTimeout, bWaitForPrevious);
        }

        /// <summary>
        /// Start the thread...
        /// </summary>
        /// <param name="bRunOnce">When true, the thread is exited when all defined delegates are called at least once</param>
        /// <param name="nTimeout">Generic timeout value (in milliseconds) to control how long thread should be running</param>
        /// <param name="bWaitForPrevious">When true, Start(...) waits until the currently running thread-procedure has ended, before the thread is started again</param>
        /// <param name="fSetVal">Generic double value to be passed into methods, that are called from within the thread</param>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        virtual public bool Start([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bRunOnce, System.UInt32 nTimeout, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bWaitForPrevious, double fSetVal)
        {
	        // Same rule as the object overload. The double is stored only after any previous run
	        // has ended.
	        if (IsThreadRunning() == true)
	        {
		        if (bWaitForPrevious)
		        {
			        Stop();
                    m_thread.Join();
                }
		        else
			        return false;
	        }

            Lock();
	        m_fSetVal = fSetVal;
	        Unlock();

	        return Start(bRunOnce, nTimeout, bWaitForPrevious);

        }

        /// <summary>
        /// This method is protected...it is called from other Start() method as soon as all needed parameters are saved...
        /// </summary>
        /// <param name="bRunOnce">When true, the thread is exited when all defined delegates are called at least once</param>
        /// <param name="nTimeout">Generic timeout value (in milliseconds) to control how long thread should be running</param>
        /// <param name="bWaitForPrevious">When true, Start(...) waits until the currently running thread-procedure has ended, before the thread is started again</param>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        protected virtual bool Start([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bRunOnce, System.UInt32 nTimeout, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] System.Boolean bWaitForPrevious)
        {
            bool ret;

            System.Threading.ThreadState toest = m_thread.ThreadState;  // debug

            Lock();
            // reset the return code....
            m_nReturnCode = GALDELIOThread.ErrConsts.THREAD_RETCODE_OK;
            m_bRunOnce = bRunOnce;
            m_nTimeout = nTimeout;

            // Re-creating the thread from the same delegate lets a finished instance be started
            // again. An unstarted thread from the constructor is reused as is.
            if (m_thread.ThreadState == System.Threading.ThreadState.Stopped)
            {
                m_thread = new System.Threading.Thread(this.m_pInternalThreadStartDelegate);
            }
            // set thread-priritu - appro. 01.00.xx
            m_thread.Priority = m_Priority;

            Unlock();

            // Reset before starting, so a finished signal left over from the previous run cannot
            // satisfy WaitForThreadFinish for this one.
            m_evFinished.Reset();
            m_evStop.Reset();
            m_thread.Start();
            // Returns whether Enter completed within nTimeout, and the thread keeps running either
            // way. nTimeout must be at most Int32.MaxValue, or UInt32.MaxValue for an infinite
            // wait, because other values cast to a negative number below -1 that WaitOne rejects.
            ret = m_evEntered.WaitOne((int)nTimeout, false);

            return ret;
        }

        /// <summary>
        /// Stop the thread...
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool Stop()
        {
	        // Returns false when nothing runs, or when called from the worker itself, since
	        // joining its own thread would never return. The stop signal is checked only in
	        // looping mode. In run-once mode the Join waits until the delegates return on their
	        // own.
	        if (IsThreadRunning() == false)
		        return false;

            if(m_thread.ManagedThreadId == System.Threading.Thread.CurrentThread.ManagedThreadId)
		        return false;

	        m_evStop.Set();
            m_thread.Join();

	        return true;
        }

        /// <summary>
        /// Answers whether the thread was started to call its delegates only once
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool IsRunningOnce()
        {
            bool ret;

            Lock();
            ret = m_bRunOnce;
            Unlock();

            return ret;
        }

        /// <summary>
        /// Answers is thread running or not
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool IsThreadRunning()
        {
            bool ret;

            Lock();
            // True from the thread's start until ThreadProc returns.
            ret = m_thread.IsAlive;
            Unlock();

            return ret;
        }

        /// <summary>
        /// Wait for thread finish
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        public bool WaitForThreadFinish(System.UInt32 nTimeout)
        {
            // The same int cast rule as Start applies: UInt32.MaxValue waits without limit.
            // Returns false on timeout.
            bool ret = m_evFinished.WaitOne((int)nTimeout, false);
            return ret;
        }

        /// <summary>
        /// Get internaly used timeout period
        /// </summary>
        public System.UInt32 GetTimeout()
        {
            System.UInt32 ret;

            Lock();
            ret = m_nTimeout;
            Unlock();

            return ret;
        }

        /// <summary>
        /// Get internaly used set-val
        /// </summary>
        public double GetSetVal()
        {
            double ret;

            Lock();
            ret = m_fSetVal;
            Unlock();

            return ret;
        }

        /// <summary>
        /// Get internaly used generic object
        /// </summary>
        public Object GetObject()
        {
            Object ret = null;

            Lock();
            ret = m_pObj;
            Unlock();

            return ret;
        }

        /// <summary>
        /// Get return code of thread-procedure execution
        /// </summary>
        public GALDELIOThread.ErrConsts GetReturnCode()
        {
            GALDELIOThread.ErrConsts ret;

            Lock();
            ret = m_nReturnCode;
            Unlock();

            return ret;
        }

        /// <summary>
        /// Set return code of thread-procedure execution
        /// </summary>
        public void SetReturnCode(GALDELIOThread.ErrConsts nRetCode)
        {
            Lock();
            m_nReturnCode = nRetCode;
            Unlock();
        }

        /// <summary>
        /// Add or Remove ("-=") Enter delegate...please note that the add/remove methods (generated by "event" keyword) 
        /// cannot be manipulated for adding codelines to handle multi-thread stuff in a convenient way.
        /// So use this notation + simple "+=" C# statement to add delegates - then the preceding methods must be written by 
        /// yourself, because this is what happens under the hood...
        /// </summary>
        public event GALDELIOThread.Enter OnEnter
        {
            // While the thread runs, add and remove are ignored without notice. Handlers must
            // therefore be attached before Start and stay until the run ends.
            add
            {
                if (this.IsThreadRunning() == true)
                    return;

                Lock();
                this.m_pEnter += value;
                Unlock();
            }
            remove
            {
                if (this.IsThreadRunning() == true)
                    return;

                Lock();
                this.m_pEnter -= value;
                Unlock();
            }
        }
	    /// <summary>
	    /// With no handler the result is true and the run proceeds. With several handlers, the
	    /// result of the last one in the invocation list decides.
	    /// </summary>
	    [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
	    protected bool raise_OnEnter()
        {
            bool b = true;

            // We need this check to verify that at least one delegate is added - 
            if (m_pEnter != null)
                b = m_pEnter();

            return b;
        }

        /// <summary>
        /// Add or Remove ("-=") Leave delegate...please note that the add/remove methods (generated by "event" keyword) 
        /// cannot be manipulated for adding codelines to handle multi-thread stuff in a convenient way.
        /// So use this notation + simple "+=" C# statement to add delegates - then the preceding methods must be written by 
        /// yourself, because this is what happens under the hood...
        /// </summary>
        public event GALDELIOThread.Leave OnLeave
        {
            add
            {
                if (this.IsThreadRunning() == true)
                    return;

                Lock();
                this.m_pLeave += value;
                Unlock();
            }
            remove
            {
                if (this.IsThreadRunning() == true)
                    return;

                Lock();
                this.m_pLeave -= value;
                Unlock();
            }
        }
        protected void raise_OnLeave()
        {
            if (m_pLeave != null)
                m_pLeave();
        }

        /// <summary>
        /// Add or Remove ("-=") first thread delegate...please note that the add/remove methods (generated by "event" keyword) 
        /// cannot be manipulated for adding codelines to handle multi-thread stuff in a convenient way.
        /// So use this notation + simple "+=" C# statement to add delegates - then the preceding methods must be written by 
        /// yourself, because this is what happens under the hood...
        /// </summary>
        public event GALDELIOThread.ThreadDelegate OnThreadDelegate
        {
            add
            {
                if (this.IsThreadRunning() == true)
                    return;

                Lock();
                this.m_pThreadDelegate += value;
                Unlock();
            }
            remove
            {
                if (this.IsThreadRunning() == true)
                    return;

                Lock();
                this.m_pThreadDelegate -= value;
                Unlock();
            }
        }
        protected void raise_OnThreadDelegate(System.UInt32 nTimeout, double fSetVal)
        {
            if (m_pThreadDelegate != null)
                m_pThreadDelegate(nTimeout, fSetVal);
        }

        /// <summary>
        /// Add or Remove ("-=") second thread delegate...please note that the add/remove methods (generated by "event" keyword) 
        /// cannot be manipulated for adding codelines to handle multi-thread stuff in a convenient way.
        /// So use this notation + simple "+=" C# statement to add delegates - then the preceding methods must be written by 
        /// yourself, because this is what happens under the hood...
        /// </summary>
        public event GALDELIOThread.ThreadDelegateObjParam OnThreadDelegateObjParam
        {
            add
            {
                if (this.IsThreadRunning() == true)
                    return;

                Lock();
                this.m_pThreadDelegateObjParam += value;
                Unlock();
            }
            remove
            {
                if (this.IsThreadRunning() == true)
                    return;

                Lock();
                this.m_pThreadDelegateObjParam -= value;
                Unlock();
            }
        }
        protected void raise_OnThreadDelegateObjParam(uint nTimeout, Object pObj)
        {
            if (m_pThreadDelegateObjParam != null)
                m_pThreadDelegateObjParam(nTimeout, pObj);
        }

        /// <summary>
        /// Sets priority of thread to specific value. See System.Threading.ThreadPriority for available priority levels
        /// </summary>
        public void SetPriority(System.Threading.ThreadPriority priority)
        {
            Lock();
            m_Priority = priority;
            Unlock();
        }

        /// <summary>
        /// Gets current priority of thread
        /// </summary>
        public System.Threading.ThreadPriority GetPriority()
        {
            System.Threading.ThreadPriority priority;

            Lock();
            // Unless the thread has stopped, this is the live thread's priority, which can differ
            // from a SetPriority value until the next Start.
            if ((m_thread.ThreadState & System.Threading.ThreadState.Stopped) != 0)
                priority = m_Priority;
            else
                priority = m_thread.Priority;
            Unlock();

            return priority;
        }

        /// <summary>
        /// Waits until the thread has finished
        /// </summary>
        public void Join()
        {
            // Blocks on the current Thread object. Called from the worker itself, it never
            // returns.
            m_thread.Join();
        }

        #endregion
        
        #region Private ThreadProc (that's the really thread proc stuff...
        /// <summary>
        /// Order: Enter, then the entered signal, then the delegates, then Leave, then the finished
        /// signal. Enter runs on the new thread while Start waits. If Enter returns false, no
        /// delegate and no Leave runs, but finished is still signalled.
        /// </summary>
        protected virtual void ThreadProc()
        {
	        bool bRet = raise_OnEnter();
            
            // Signal waiting methods of starting thread
            m_evEntered.Set();

            if (bRet)
            {
                if (IsRunningOnce())
                {
                    // Run-once passes the Start timeout to the delegates, while the loop below
                    // passes 0.
                    raise_OnThreadDelegate(GetTimeout(), GetSetVal());
                    raise_OnThreadDelegateObjParam(GetTimeout(), GetObject());
                }
                else
                {
                    // Delegates are called back to back with no wait in between. A delegate that
                    // returns at once keeps a core busy, which is why the logger's delegate blocks
                    // in WaitAny instead.
                    while (true)
                    {
                        // Check the called methods to abort this thread
                        if (m_evStop.WaitOne(0, false) == true)
                            break;
                        else          
                    	{
                            raise_OnThreadDelegate(0, GetSetVal());
                            raise_OnThreadDelegateObjParam(0, GetObject());
                        }
                    }
                }

                // Leave runs only when Enter allowed the run. It runs after the last delegate
                // call, even when the loop was stopped.
                raise_OnLeave();
            }

            m_evFinished.Set();
        }
        #endregion

        #region Implemtation of IDisposable
        protected virtual void Dispose([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]System.Boolean fDisposing)
        {
            // Freigeben
            if (fDisposing)
            {
                // Objekte auf Heap und Vererbte Objekte freigeben
                OnDestroy();
            }
            else
            {
                OnDelete();
            }
        }

        public void Dispose()
        {
            this.Dispose(true);
            System.GC.SuppressFinalize(this);
        }
        #endregion
    }
}
