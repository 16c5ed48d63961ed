/*
 * Base class for notifiers that watch state by polling on a background loop. ThreadProc reads a
 * starting state, then rereads it every PollingInterval milliseconds until the stop event is set.
 * It raises the notification only when the new state differs from the previous one. The interval
 * and the old state are guarded by the base class's Lock_/Unlock_.
 */
using System.Runtime.InteropServices;

namespace Infrastructure
{
	/// <summary>
	/// Static periodic class. Uses a polling strategy for periodically querying the hardware.
    /// Needs to be initialized false mulithreading is no option here
	/// </summary>
    public abstract class GALDELIOPollingNotifier<T> : GALDELIONotifierBase<T>, IPollingNotifier<T>
    {
        private const int DEF_INTERVALL = 1000;   // default intervall [ms]

        private int m_nInterval = DEF_INTERVALL;
        private T m_oldState = default(T);

        public virtual int PollingInterval
        {
            get
            {
                Lock_();
                int nInterval = m_nInterval;
                Unlock_();
                return nInterval;
            }
            set
            {
                Lock_();
                m_nInterval = value;
                Unlock_();
            }
        }

        protected override T GetOldState()
        {
            Lock_();
            T oldState = m_oldState;
            Unlock_();
            return oldState;
        } 

        public GALDELIOPollingNotifier()
            :base()
        {
        }

        private void _dispose()
        {
            _finalize();
        }

        private void _finalize()
        {
        }

        protected override void ThreadProc(uint nTimeout, object pObj)
        {
            // The interval is read once per ThreadProc run. Setting PollingInterval later does not
            // change the timing of a loop that is already running.
            int nSleepTime = this.PollingInterval;

            // Get old state
            Lock_();
            // A baseline is captured before the loop, so the starting state itself never raises a
            // notification.
            m_oldState = ReadState();
            Unlock_();

            // periodic polling process loop
            while (true)
            {
                // Wait for termination or intervall switch
                bool state = m_evStop.WaitOne(nSleepTime, false); // No exit context
                // WaitOne returns true only when stop is signalled. A timeout yields false and
                // triggers a poll. With the default of 1000 this is about one read per second.
                if (state) break; // termination

                T newState = ReadState();
                if (!EqualsOld(newState))
                {
                    this.raise_EvNotify(this);
                }

                // The old state is replaced on every cycle, even when it is unchanged.
                Lock_();
                m_oldState = newState;
                Unlock_();
            }
        }

        /// <summary>
        /// Both paths run _finalize, which does nothing here. The base Dispose sits in finally, so
        /// it runs with the same flag even if that step throws.
        /// </summary>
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
