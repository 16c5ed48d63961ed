/*
 * Routes laser control calls to delegates that another layer registers at runtime. LaserServiceExt
 * covers focus offset, scanner position and laser pointer, and LaserSecurityExt covers gate and
 * shutter enabling. Each class holds pairs of delegates that a Set...Callbacks method installs
 * together. Each query or command forwards to the matching delegate while holding the instance's
 * monitor. With no delegate installed, calls return a fixed fallback instead of throwing, and the
 * ...CallbacksRegistered properties let callers tell that fallback from a real device answer.
 */
using System;
using Microsoft.VisualC;
using System.Runtime.InteropServices;
using Infrastructure;
using DeviceError;
using GALDELIO.Core.Client;

namespace Laser
{
    /// <summary>
    /// Adds nothing beyond forwarding and locking, so each result's meaning and error codes come
    /// from the registered callbacks.
    /// </summary>
    public class LaserServiceExt : ILaserServiceExt, IDisposable
    {
        /// <summary>
        /// Holds a single boxed IntPtr created in the constructor; Monitor needs a reference, and
        /// because the same box is reused, every Lock and Unlock works on one object.
        /// </summary>
        protected System.ValueType m_lock;
        protected DeviceDelegates.GetValueDelegate<double> m_pGetFocusOffsetRequest;
        protected DeviceDelegates.SetValueDelegate<double> m_pSetFocusOffsetRequest;
        protected DeviceDelegates.GetPointDelegate<double> m_pGetScannerPosRequest;
        protected DeviceDelegates.SetPointDelegate<double> m_pSetScannerPosRequest;
        protected DeviceDelegates.GetValueDelegate<bool> m_pGetLaserPointerRequest;
        protected DeviceDelegates.SetValueDelegate<bool> m_pSetLaserPointerRequest;

        /// <summary>
        /// Monitor is reentrant, so a callback running under this lock can call back into the same
        /// instance on the same thread without deadlocking, while other threads wait.
        /// </summary>
        protected void Lock()
        {
            // lock
            System.Threading.Monitor.Enter(this.m_lock);
        }

        protected void Unlock()
        {
            // unlock
            System.Threading.Monitor.Exit(this.m_lock);
        }

        public LaserServiceExt()
        {
            // Boxes once here; boxing again on each Lock call would give a new object each time
            // and the calls would not exclude each other.
            this.m_lock = (System.ValueType)default(IntPtr);
            m_pGetFocusOffsetRequest = null;
            m_pSetFocusOffsetRequest = null;
            m_pGetScannerPosRequest = null;
            m_pSetScannerPosRequest = null;
            m_pGetLaserPointerRequest = null;
            m_pSetLaserPointerRequest = null;
        }

        private void DisposeManaged()
        {
            ReleaseLock();
        }

        private void ReleaseLock()
        {
            // Calls Dispose only when the lock object implements IDisposable; otherwise the step
            // does nothing.
            IDisposable disposableLock = (object)this.m_lock as IDisposable;
            if (disposableLock != null)
                disposableLock.Dispose();
        }

        /// <summary>
        /// Invokes the callback inside the lock, so a concurrent SetFocusOffsetCallbacks waits
        /// until the device call returns.
        /// </summary>
        public virtual double GetFocusOffset()
        {
            // double.MinValue is the result when no getter is registered, so callers should check
            // FocusOffetCallbacksRegistered rather than treat it as a measured offset.
            double ret = double.MinValue;
            Lock();
            try
            {
                if (m_pGetFocusOffsetRequest != null)
                    ret = m_pGetFocusOffsetRequest();
            }
            finally
            {
                Unlock();
            }
            return ret;
        }

        public virtual int SetFocusOffset(double fPos)
        {
            // -1 is returned when no setter is registered; any other value is whatever the
            // callback reports.
            int ret = -1;
            Lock();
            try
            {
                if (m_pSetFocusOffsetRequest != null)
                    ret = m_pSetFocusOffsetRequest(fPos);
            }
            finally
            {
                Unlock();
            }
            return ret;
        }

        /// <summary>
        /// Takes ref parameters so that, with no callback registered, fPosX and fPosY keep the
        /// caller's values and -1 is returned.
        /// </summary>
        public virtual int GetScannerPos(ref double fPosX, ref double fPosY)
        {
            int ret = -1;
            Lock();
            try
            {
                if (m_pGetScannerPosRequest != null)
                    ret = m_pGetScannerPosRequest(out fPosX, out fPosY);
            }
            finally
            {
                Unlock();
            }
            return ret;
        }

        public virtual int SetScannerPos(double fPosX, double fPosY)
        {
            int ret = -1;
            Lock();
            try
            {
                if (m_pSetScannerPosRequest != null)
                    ret = m_pSetScannerPosRequest(fPosX, fPosY);
            }
            finally
            {
                Unlock();
            }
            return ret;
        }

        /// <summary>
        /// Swaps both delegates under one lock, so no forwarding call sees a getter from one
        /// registration and a setter from another; passing null clears that half.
        /// </summary>
        public virtual void SetFocusOffsetCallbacks(DeviceDelegates.GetValueDelegate<double> pCallbackForGet, DeviceDelegates.SetValueDelegate<double> pCallbackForSet)
        {
            Lock();
            m_pGetFocusOffsetRequest = pCallbackForGet;
            m_pSetFocusOffsetRequest = pCallbackForSet;
            Unlock();
        }

        public virtual void SetScannerPosCallbacks(DeviceDelegates.GetPointDelegate<double> pCallbackForGet, DeviceDelegates.SetPointDelegate<double> pCallbackForSet)
        {
            Lock();
            m_pGetScannerPosRequest = pCallbackForGet;
            m_pSetScannerPosRequest = pCallbackForSet;
            Unlock();
        }

        /// <summary>
        /// Needs both delegates; registering only a getter still reports false even though
        /// GetFocusOffset then works.
        /// </summary>
        public virtual bool FocusOffetCallbacksRegistered
        {
            // Marshals the bool as a single byte for unmanaged callers, as on every bool return
            // and parameter in this file.
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                Lock();
                bool ret = (m_pGetFocusOffsetRequest != null && m_pSetFocusOffsetRequest != null);
                Unlock();
                return ret;;
            }
        }

        public virtual bool ScannerPosCallbacksRegistered
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                Lock();
                bool ret = (m_pGetScannerPosRequest != null && m_pSetScannerPosRequest != null);
                Unlock();
                return ret;
            }
        }

        /// <summary>
        /// Returns false both when the pointer is off and when no getter is registered;
        /// LaserPointerCallbacksRegistered tells these cases apart.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsLaserPointerOn()
        {
            bool ret = false;
            Lock();
            try
            {
                if (m_pGetLaserPointerRequest != null)
                    ret = m_pGetLaserPointerRequest();
            }
            finally
            {
                Unlock();
            }
            return ret;
        }

        /// <summary>
        /// Returns -1 without changing anything when no setter is registered.
        /// </summary>
        public virtual int SwitchLaserPointer([MarshalAs(UnmanagedType.U1)] bool bOn)
        {
            int ret = -1;
            Lock();
            try
            {
                if (m_pSetLaserPointerRequest != null)
                    ret = m_pSetLaserPointerRequest(bOn);
            }
            finally
            {
                Unlock();
            }
            return ret;
        }

        public virtual void SetLaserPointerCallbacks(DeviceDelegates.GetValueDelegate<bool> pCallbackForGet, DeviceDelegates.SetValueDelegate<bool> pCallbackForSet)
        {
            Lock();
            m_pGetLaserPointerRequest = pCallbackForGet;
            m_pSetLaserPointerRequest = pCallbackForSet;
            Unlock();
        }

        public virtual bool LaserPointerCallbacksRegistered
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                Lock();
                bool ret = (m_pGetLaserPointerRequest != null && m_pSetLaserPointerRequest != null);
                Unlock();
                return ret;
            }
        }

        /// <summary>
        /// Both branches end in ReleaseLock; the disposing flag only chooses whether the path goes
        /// through DisposeManaged.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                this.DisposeManaged();
            else
                this.ReleaseLock();
        }

        /// <summary>
        /// Suppresses finalization after disposing, so cleanup is not repeated by the garbage
        /// collector.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }

    
    /// <summary>
    /// Uses the same lock, fallback and registration design as LaserServiceExt, applied to gate and
    /// shutter state.
    /// </summary>
    public class LaserSecurityExt : ILaserSecurityExt, IDisposable
    {
        protected System.ValueType m_lock;
        /// <summary>
        /// Command delegates take the enable flag and return an int status; the ...EnabledRequest
        /// fields below read the current state.
        /// </summary>
        protected DeviceDelegates.ExecCmdDelegate m_pGateEnableRequest;
        protected DeviceDelegates.ExecCmdDelegate m_pShutterEnableRequest;
        protected DeviceDelegates.GetValueDelegate<bool> m_pGateEnabledRequest;
        protected DeviceDelegates.GetValueDelegate<bool> m_pShutterEnabledRequest;

        protected void Lock()
        {
            // lock
            System.Threading.Monitor.Enter(this.m_lock);
        }

        protected void Unlock()
        {
            // unlock
            System.Threading.Monitor.Exit(this.m_lock);
        }

        public LaserSecurityExt()
        {
            // Boxes the IntPtr once, for the same reason as in LaserServiceExt; the two
            // ...EnabledRequest fields start null by default.
            this.m_lock = (System.ValueType)default(IntPtr);
            m_pGateEnableRequest = null;
            m_pShutterEnableRequest = null;
        }

        private void DisposeManaged()
        {
            ReleaseLock();
        }

        private void ReleaseLock()
        {
            IDisposable disposableLock = (object)this.m_lock as IDisposable;
            if (disposableLock != null)
                disposableLock.Dispose();
        }

        /// <summary>
        /// Returns -1 when no gate command is registered, so a failed or missing enable cannot be
        /// taken for success.
        /// </summary>
        public virtual int EnableGate([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            int ret = -1;
            Lock();
            try
            {
                if (m_pGateEnableRequest != null)
                    ret = m_pGateEnableRequest(bEnable);
            }
            finally
            {
                Unlock();
            }
            return ret;
        }

        /// <summary>
        /// Same contract as EnableGate but for the shutter, using a separate delegate that
        /// SetShutterEnableCallbacks installs.
        /// </summary>
        public virtual int EnableShutter([MarshalAs(UnmanagedType.U1)] bool bEnable)
        {
            int ret = -1;
            Lock();
            try
            {
                if (m_pShutterEnableRequest != null)
                    ret = m_pShutterEnableRequest(bEnable);
            }
            finally
            {
                Unlock();
            }
            return ret;
        }

        /// <summary>
        /// false means either disabled or no getter registered; GateCallbacksRegistered separates
        /// the two.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsGateEnabled()
        {
            bool ret = false;
            Lock();
            try
            {
                if (m_pGateEnabledRequest != null)
                    ret = m_pGateEnabledRequest();
            }
            finally
            {
                Unlock();
            }
            return ret;
        }

        /// <summary>
        /// Like IsGateEnabled, false is also the result when no shutter getter is registered.
        /// </summary>
        [return: MarshalAs(UnmanagedType.U1)]
        public virtual bool IsShutterEnabled()
        {
            bool ret = false;
            Lock();
            try
            {
                if (m_pShutterEnabledRequest != null)
                    ret = m_pShutterEnabledRequest();
            }
            finally
            {
                Unlock();
            }
            return ret;
        }

        /// <summary>
        /// Takes the setter first and the getter second, the reverse of the parameter order in
        /// LaserServiceExt's registration methods.
        /// </summary>
        public virtual void SetGateEnableCallbacks(DeviceDelegates.ExecCmdDelegate pCallbackForSet, DeviceDelegates.GetValueDelegate<bool> pCallbackForGet)
        {
            Lock();
            m_pGateEnableRequest = pCallbackForSet;
            m_pGateEnabledRequest = pCallbackForGet;
            Unlock();
        }

        public virtual void SetShutterEnableCallbacks(DeviceDelegates.ExecCmdDelegate pCallbackForSet, DeviceDelegates.GetValueDelegate<bool> pCallbackForGet)
        {
            Lock();
            m_pShutterEnableRequest = pCallbackForSet;
            m_pShutterEnabledRequest = pCallbackForGet;
            Unlock();
        }

        public virtual bool GateCallbacksRegistered
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                Lock();
                // Requires both the command and the state getter, matching the pair that
                // SetGateEnableCallbacks installs.
                bool ret = (m_pGateEnableRequest != null && m_pGateEnabledRequest != null);
                Unlock();
                return ret; 
            }
        }

        public virtual bool ShutterCallbacksRegistered
        {
            [return: MarshalAs(UnmanagedType.U1)]
            get
            {
                Lock();
                bool ret = (m_pShutterEnableRequest != null && m_pShutterEnabledRequest != null);
                Unlock();
                return ret;
            }
        }

        /// <summary>
        /// Mirrors LaserServiceExt.Dispose(bool): either path ends in ReleaseLock, and subclasses
        /// can override it to add their own cleanup.
        /// </summary>
        protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
        {
            if (disposing)
                this.DisposeManaged();
            else
                this.ReleaseLock();
        }

        /// <summary>
        /// Runs Dispose(true) and then stops finalization, in the same order as LaserServiceExt.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
