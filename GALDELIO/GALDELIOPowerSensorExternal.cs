/*
 * Presents a power sensor with no hardware of its own. GetPower passes each request to a delegate
 * registered through SetPowerRequestCallback, and Enabled reads and writes through two more
 * delegates that SetEnableCallbacks sets together. Every field access and every delegate call runs
 * between Lock and Unlock on one private monitor object. Connect and Disconnect change nothing,
 * and connection status depends only on whether a power callback exists. ReadState and EqualsOld
 * override the base class: the state is the current power, and readings within 0.001 of the old
 * state count as equal.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Diagnostics;
using System.Threading;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client;
using Infrastructure;
using GALDELIO.Core.IContracts;
using Laser;

/// <summary>
/// External Power sensor whose power values are supplied by a registered power request callback
/// </summary>
class GALDELIOPowerSensorExternal : Infrastructure.GALDELIOPollingNotifier<double>, Laser.IPowerSensorExternal
{
    #region IDisposable

    /// <summary>
    /// Cleanup for this class runs first. The finally blocks then dispose the base class with the
    /// same flag, even if that cleanup throws.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (disposing)
        {
            try
            {
                Dispose_Managed();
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
                Dispose_Native();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }

    #endregion 

    #region Constructor

    #region Ctor
    public GALDELIOPowerSensorExternal()
        : base()
    {
        // This flag stays true until every field is set. If an assignment throws, the finally
        // block disposes the base class before the exception propagates.
        bool dispose_flag = true;
        try
        {
            // Number starts at -1 until a caller sets it.
            m_nNumber = -1;

            // Lock and Unlock skip the monitor while m_lock is null, so the monitor has to exist
            // before any locked member is used.
            m_lock = new object();
            m_pPowerRequest = null;

            m_pSetEnableDel = null;
            m_pGetEnableDel = null;

            m_nStabilizeTime = GALDELIOPowerSensorExternal.STABILIZE_TIME_DEFAULT;

            dispose_flag = false;
        }
        finally
        {
            if (dispose_flag)
            {
                base.Dispose(true);
            }
        }
    }

    #endregion

    #region Dispose_Managed

    private void Dispose_Managed()
    {
        Dispose_Native();
    }

    #endregion

    #region Dispose_Native

    /// <summary>
    /// Disposes the lock object only when its type implements IDisposable. For the plain object
    /// created in the constructor the cast yields null, and nothing happens.
    /// </summary>
    private void Dispose_Native()
    {
        IDisposable disp = m_lock as IDisposable;
        if (disp != null)
        {
            disp.Dispose();
        }
    }

    #endregion

    #endregion

    #region Public Methods

    #region GetInterface

    /// <summary>
    /// Hands the lookup for the requested type to a new GetInterfaceImpl helper, with this instance
    /// as the object to query.
    /// </summary>
    public virtual object GetInterface(Type type)
    {
        object iface = new Infrastructure.GetInterfaceImpl().op_FunctionCall(type, this);
        return iface;
    }

    #endregion

    #region RoleName

    public virtual string RoleName
    {
        set
        {
            Lock();
            m_strRoleName = string.Copy(value);
            Unlock();
        }
        // string.Copy throws ArgumentNullException while no role name has been set; the finally
        // block still releases the lock before the exception leaves.
        get
        {
            string roleName = null;
            Lock();
            try
            {
                roleName = string.Copy(m_strRoleName);
            }
            finally
            {
                Unlock();
            }
            return roleName;
        }
    }

    #endregion

    #region InstanceIndex

    public virtual System.Int32 InstanceIndex
    {
        set
        {
            Lock();
            m_nInstanceIndex = value;
            Unlock();
        }
        get
        {
            int value1;
            Lock();
            value1 = m_nInstanceIndex;
            Unlock();
            return value1;
        }
    }

    #endregion

    #region Number

    public virtual int Number
    {
        set
        {
            Lock();
            m_nNumber = value;
            Unlock();
        }
        get
        {
            int nNumber;
            Lock();
            nNumber = m_nNumber;
            Unlock();
            return nNumber;
        }
    }

    #endregion

    #region GetNativeImpl

    /// <summary>
    /// Always returns a zero pointer, since this sensor keeps no native implementation field.
    /// </summary>
    public virtual IntPtr GetNativeImpl()
    {
        IntPtr pValue = new IntPtr(0);
        return pValue;
    }

    #endregion

    #region SetPowerRequestCallback
    /// <summary>
    /// Replaces any earlier callback. Passing null unregisters it, after which GetPower returns -1
    /// and IsConnected reports false.
    /// </summary>
    public virtual void SetPowerRequestCallback(IPowerSensorExternal.PowerRequest pCallback)
    {
        Lock();
        m_pPowerRequest = pCallback;
        Unlock();
    }

    #endregion

    #region PowerRequestCallbackRegistered
    public virtual bool PowerRequestCallbackRegistered
    {
        get 
        {
            Lock();
            bool bRegistered = (m_pPowerRequest != null);
            Unlock();
            return bRegistered; 
        }
    }
    #endregion

    #region Connect

    /// <summary>
    /// Returns 0 and changes no state. Whether the sensor counts as connected depends only on the
    /// power callback.
    /// </summary>
    public virtual int Connect()
    {
        int hres = 0;
        return hres;
    }

    #endregion

    #region Disconnect

    public virtual int Disconnect()
    {
        int hres = 0;
        return hres;
    }

    #endregion

    #region IsConnected

    public virtual bool IsConnected()
    {
        // TRICKY : We assume, that the sensor is connected if the callback has been registered!
        bool bConnected = this.PowerRequestCallbackRegistered;

        return bConnected;
    }

    #endregion

    #region GetPower

    /// <summary>
    /// Returns the callback's result code, or -1 with pdPower_W at -1.0 when no callback is
    /// set. The callback runs while the lock is held, so other threads calling into this sensor
    /// wait until it returns.
    /// </summary>
    public virtual int GetPower(out double pdPower_W)
    {
        int hres = -1;
        // Preset before locking so the out parameter is assigned on every path, as C# requires.
        // The callback may overwrite it.
        pdPower_W = -1.0;
        Lock();
        if (m_pPowerRequest != null)
        {
            // The callback's result code is returned unchanged, so its meaning is set by whoever
            // registered the callback.
            hres = m_pPowerRequest(out pdPower_W);
        }
        else
        {
            // Debug.Assert is compiled out of release builds, where a missing callback just yields
            // -1 and -1.0.
            Debug.Assert(false, "GALDELIOPowerSensorExternal::GetPower: No callback set!");
        }
        Unlock();
        return hres;
    }

    #endregion

    #region ZeroHead

    public virtual int ZeroHead()
    {
        int hres = -1;
        //Nothing to do here. This method is designed for optical sensors to temporarily set all power target to 0W.
        return hres;
    }

    #endregion

    #region StabilizeTime

    /// <summary>
    /// Starts at STABILIZE_TIME_DEFAULT (1000), and any unsigned value is accepted.
    /// </summary>
    public virtual uint StabilizeTime
    {
        set
        {
            Lock();
            m_nStabilizeTime = value;
            Unlock();
        }
        get
        {
            uint nStabilizeTime;
            Lock();
            nStabilizeTime = m_nStabilizeTime;
            Unlock();
            return nStabilizeTime;
        }
    }

    #endregion

    #region SetEnableCallbacks
    /// <summary>
    /// Both delegates are swapped in one locked step, so Enabled never pairs a getter from one
    /// registration with a setter from another. Either delegate may be null.
    /// </summary>
    public virtual void SetEnableCallbacks(DeviceDelegates.GetValueDelegate<bool> pGetCallback, DeviceDelegates.SetValueDelegate<bool> pSetCallback)
    {
        Lock();
        m_pGetEnableDel = pGetCallback;
        m_pSetEnableDel = pSetCallback;
        Unlock();
    }
    #endregion

    #region Enabled
    public virtual bool Enabled
    {
        [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        get
        {
            // Each branch releases the lock itself before returning. Without a getter delegate the
            // result is false.
            Lock();
            if (m_pGetEnableDel != null)
            {
                bool isEnabled = m_pGetEnableDel();
                Unlock();
                return isEnabled;
            }
            else
            {
                Debug.Assert(false, "GALDELIOPowerSensorExternal::Enabled::get: No callback set!");
            }
            Unlock();
            return false;
        }
        [param: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
        set
        {
            // Without a setter delegate the new value is dropped. Otherwise the delegate runs
            // while the lock is held.
            Lock();
            if (m_pSetEnableDel != null)
            {
                m_pSetEnableDel(value);
            }
            else
            {
                Debug.Assert(false, "GALDELIOPowerSensorExternal::Enabled::set: No callback set!");
            }
            Unlock();
        }
    }
    #endregion

    #endregion public methods

    #region protected methods
    #region ReadState
    /// <summary>
    /// Only the power value leaves this method and GetPower's result code is discarded, so with no
    /// callback registered the state reads -1.0.
    /// </summary>
    override public double ReadState()
    {
        double power_W = -1.0;
        this.GetPower(out power_W);
        return power_W;
    }
    #endregion
    #region EqualsOld
    /// <summary>
    /// Example: with an old state of 2.0000, a reading of 2.0004 differs by 0.0004 &lt; 0.001 and
    /// returns true, while 2.0015 differs by 0.0015 and returns false.
    /// </summary>
    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    override public bool EqualsOld(double newState)
    {
        double oldState = this.GetOldState();
        if (Math.Abs(newState - oldState) < GALDELIOPowerSensorExternal.NOTIFY_TOLERANCE)
        {
            return true;
        }

        return false;
    }
    #endregion
    #endregion protected methods

    #region Help methods

    #region Lock

    /// <summary>
    /// Monitor.Enter is re-entrant for the owning thread, so a delegate called under the lock can
    /// call back into this sensor on the same thread without blocking.
    /// </summary>
    private void Lock()
    {
        if (m_lock != null)
        {
            Monitor.Enter(m_lock);
        }
    }

    #endregion

    #region Unlock

    /// <summary>
    /// Must follow a Lock on the same thread; Monitor.Exit throws SynchronizationLockException if
    /// the thread does not own the monitor.
    /// </summary>
    private void Unlock()
    {
        if (m_lock != null)
        {
            Monitor.Exit(m_lock);
        }
    }

    #endregion

    #endregion help methods

    #region Protected members

    protected string m_strRoleName;
    protected Int32 m_nInstanceIndex;
    protected Int32 m_nNumber;
    protected UInt32 m_nStabilizeTime;
    /// <summary>
    /// Source of every power reading; null means no callback is registered.
    /// </summary>
    protected IPowerSensorExternal.PowerRequest m_pPowerRequest;
    protected DeviceDelegates.SetValueDelegate<bool> m_pSetEnableDel;
    protected DeviceDelegates.GetValueDelegate<bool> m_pGetEnableDel;

    #endregion 

    #region Private members

    private static UInt32 STABILIZE_TIME_DEFAULT = 1000;
    /// <summary>
    /// Absolute difference below which EqualsOld treats a new power value as the same as the old
    /// state.
    /// </summary>
    private static double NOTIFY_TOLERANCE = 0.001;

    #endregion

    #region Member locking

    private Object m_lock;

    #endregion 
}
