/*
 * Contract for state notifiers over a state type T. Start and Stop control them, ReadState reads
 * the state, and EqualsOld compares a new state. EvNotify hands the notifier itself to handlers,
 * and Priority sets the thread priority. Polling notifiers add an interval, and sync-event
 * notifiers expose a wait handle they set and reset.
 */
using System.Threading;
using System.Runtime.InteropServices;
using DeviceError;

namespace Infrastructure
{
    public interface INotifierBase<T>
    {
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool Start();

        void Stop();

        public delegate void NotifyDel(INotifierBase<T> notifier);

        T ReadState();

        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        bool EqualsOld(T newState);

        bool On { [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)] get; }

        event INotifierBase<T>.NotifyDel EvNotify;

        ThreadPriority Priority { get; set; }
    }

    public interface IPollingNotifier<T> : INotifierBase<T>
    {
        int PollingInterval { get; set; }
    }

    public interface ISyncEvNotifier<T> : INotifierBase<T>
    {
        EventWaitHandle SyncEvent { get; }

        void SetEvent();

        void ResetEvent();
    }

    
}
