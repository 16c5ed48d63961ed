// Stand-in for the native frame grabber's callback object: it keeps the error function that the
// grabber would call on a fault. The frame-grabber stand-in never faults, so it is never called.
using System;
using System.Runtime.InteropServices;

namespace DraveLor
{
    public unsafe struct CLPKFGrabberCallbacks
    {
        public IntPtr pfnError;

        public static CLPKFGrabberCallbacks* Create(IntPtr pfnError)
        {
            CLPKFGrabberCallbacks* p = (CLPKFGrabberCallbacks*)Marshal.AllocHGlobal(sizeof(CLPKFGrabberCallbacks));
            p->pfnError = pfnError;
            return p;
        }
    }
}
