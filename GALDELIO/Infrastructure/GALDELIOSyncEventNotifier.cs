using System.Runtime.InteropServices;

using System.Threading;

namespace Infrastructure
{
	/// <summary>
	/// Static sync event-driven class. Uses a event-driven strategy for 
	/// periodically querying the hardware via the provided notification event.
    /// Needs to be initialized multithreading is no option here
	/// </summary>
    public abstract class GALDELIOSyncEventNotifier<T> : GALDELIONotifierBase<T>, ISyncEvNotifier<T>
    {
        private EventWaitHandle m_event = null;        // synchronisation event Set()/Reset()
        private T m_oldState = default(T);

        // ****************************************************************************
        // ***  properties
        // ****************************************************************************
        /// <summary>
        /// System event for synchronisation (can trigger a state update)
        /// </summary>
        public virtual EventWaitHandle SyncEvent
        {
            get
            {
                this.Lock_();
                EventWaitHandle synchEvent = this.m_event;
                this.Unlock_();
                return synchEvent;
            }
        }


        protected override T GetOldState()
        {
            Lock_();
            T OldState = m_oldState;
            Unlock_();
            return OldState;
        }

        public GALDELIOSyncEventNotifier()
            : base()
        {
            // AutoReset means one Set wakes one update, and several Sets made before the thread
            // waits collapse into one.
            m_event = new EventWaitHandle(false, EventResetMode.AutoReset);
        }

        // ****************************************************************************
        // ***  public methods
        // ****************************************************************************
        /// SetEvent(void) /////////////////////////////////////////////////////////////
        /// ---------------------------------------------------------------------------
        /// Fires the event (activate a update of the state)
        public virtual void SetEvent()
        {
            // set the synchronisation event; change of state is fetched now
            Lock_();
            m_event.Set();
            Unlock_();
        }

        /// ResetEvent(void) /////////////////////////////////////////////////////////////
        /// ---------------------------------------------------------------------------
        /// Resets the event (stops any notifications
        /// 
        /// Useful to stop notification thread when stopping the meta-thread
        public virtual void ResetEvent()
        {
            Lock_();
            // A zero timeout on an AutoReset event consumes a pending signal. This is how the
            // event gets cleared here.
            m_event.WaitOne(0);
            Unlock_();
        }

        private void _dispose()
        {
            _finalize();
        }

        private void _finalize()
        {
            // Close is called at most once, and after this the field stays null. SetEvent and
            // ResetEvent would then throw.
            if (m_event != null)
            {
                m_event.Close();
                m_event = null;

            }
        }

        protected override void ThreadProc(uint nTimeout, object pObj)
        {
            // The order matters. Index 0 is the update event and index 1 is stop. If both are
            // signaled, WaitAny returns the lower index, so an update is handled before stopping.
            WaitHandle[] eventArray = { m_event, m_evStop };

            // Get old state
            Lock_();
            m_oldState = ReadState();
            Unlock_();

            // periodic polling process loop
            while (true)
            {
                // termination trigger is handled immediately
                bool state = m_evStop.WaitOne(0, false);

                // The stop flag is checked first, so a stop that was already signaled ends the
                // loop before another update is handled.
                if (state) break; // immediate check for termination

                // Waits with no timeout. Only SetEvent or stop wakes the thread, and nothing is
                // polled on a timer.
                int idx = WaitHandle.WaitAny(eventArray, Timeout.Infinite, false);

                // termination?
                if (idx == 1) break;

                // update event must have signaled...
                if (idx == 0)
                {
                    // Raise notification event when state changes
                    T newState = ReadState();
                    // A handler that calls GetOldState during the event still sees the previous
                    // state.
                    if (!EqualsOld(newState))
                    {
                        raise_EvNotify(this);
                    }

                    Lock_();
                    m_oldState = newState;
                    Unlock_();
                }
            }
        }

        protected override void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
            {
                try
                {
                    _dispose();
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
                    _finalize();
                }
                finally
                {
                    base.Dispose(false);
                }
            }
        }
    }
}
