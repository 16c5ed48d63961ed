/*
 * Presents a laser's external power measurement as a sensor. SetLaserIORef stores the laser both
 * as ILaserWithExtPowerMeasurement, which GetPower reads, and as ILaserIO, whose Connected flag
 * IsConnected reports. Either cast may yield null, and each reading path then falls back to -1 or
 * false. Connect and Disconnect do nothing and return 0, so connection state comes entirely from
 * the laser. All field access and laser calls happen under a private monitor. ReadState and
 * EqualsOld override the base class, so the state is the current power with a 0.001 change
 * threshold.
 */
using System;
using System.Runtime.InteropServices;
using System.Xml;
using System.Threading;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client;
using Infrastructure;
using GALDELIO.Core.IContracts;
using Laser;

/// <summary>
/// External Power sensor based on the LPKFDIODE3 laser external power measurement
/// </summary>
class GALDELIOPowerSensorSLDP10External : Infrastructure.GALDELIOPollingNotifier<double>, Laser.ILaserControlledPowerSensor
{
    #region IDisposable

    /// <summary>
    /// Cleanup for this class runs first. The finally blocks dispose the base class with the same
    /// flag even if it throws.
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
    public GALDELIOPowerSensorSLDP10External()
        : base()
    {
        // This flag stays true until all fields are set. If any assignment throws, the finally
        // block disposes the base class before the exception propagates.
        bool dispose_flag = true;
        try
        {
            // Both laser references start null, so until SetLaserIORef is called GetPower returns
            // -1 and IsConnected returns false.
            m_pLaserIO = null;
            m_pLaserWithExtPowerMeasurement = null;

            m_nNumber = -1;

            // Lock and Unlock skip the monitor while m_lock is null, so it is created before any
            // locked member can run.
            m_lock = new object();

            m_nStabilizeTime = GALDELIOPowerSensorSLDP10External.STABILIZE_TIME_DEFAULT;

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
    /// Disposes the lock only if its type implements IDisposable. For the plain object created in
    /// the constructor the cast yields null.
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
        // block releases the lock first.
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
    /// Always returns a zero pointer; this sensor keeps no native implementation field.
    /// </summary>
    public virtual IntPtr GetNativeImpl()
    {
        IntPtr pValue = new IntPtr(0);
        return pValue;
    }

    #endregion

    #region Connect

    /// <summary>
    /// Returns 0 and changes nothing, since the connection is the laser's own.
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
        bool bConnected = false;
        Lock();
        // A laser that does not implement ILaserIO leaves this null. The sensor then reports
        // disconnected even if a measurement source is set.
        if (m_pLaserIO != null)
        {
            bConnected = m_pLaserIO.Connected;
        }
        Unlock();

        return bConnected;
    }

    #endregion

    #region GetPower

    /// <summary>
    /// Returns -1 with pdPower_W at -1.0 when no laser with external measurement is set.
    /// Otherwise it returns the laser's own result code. The laser call runs under the lock.
    /// </summary>
    public virtual int GetPower(out double pdPower_W)
    {
        int hres = -1;
        // Preset so the out parameter is assigned on every path. It is passed by ref below, so it
        // stays -1.0 unless the laser writes it.
        pdPower_W = -1.0;
        Lock();
        if (m_pLaserWithExtPowerMeasurement != null)
        {
            // The laser's result code is returned unchanged, and the laser call runs while this
            // sensor's lock is held.
            hres = m_pLaserWithExtPowerMeasurement.GetMeasuredPower_Ext(ref pdPower_W);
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

    #region SetLaserIORef

    /// <summary>
    /// Both casts use as, so a laser lacking either interface stores null in that field instead of
    /// throwing. Passing null clears both references.
    /// </summary>
    public virtual void SetLaserIORef(Laser.ILaserWithPowerMeasurement pLaser)
    {
        Lock();
        m_pLaserWithExtPowerMeasurement = pLaser as ILaserWithExtPowerMeasurement;
        m_pLaserIO = pLaser as Laser.ILaserIO;
        bool bMeasurementSupported = (m_pLaserWithExtPowerMeasurement != null) ? true : false;
        Unlock();
        if (bMeasurementSupported == false)
        {
            Exception ex = new Exception(string.Format("GALDELIOPowerSensorSLDP10External::SetLaserIORef: Specified laser {0} does not support externally power measurement!", m_pLaserIO.RoleName));
        }
    }

    #endregion

    #endregion public methods

    #region protected methods
    #region ReadState
    /// <summary>
    /// Only the power value is returned and GetPower's result code is dropped, so with no
    /// measurement source set the state reads -1.0.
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
    /// Example: an old state of 10.000 and a reading of 10.0005 differ by 0.0005 &lt; 0.001 and
    /// count as equal; a reading of 10.003 does not.
    /// </summary>
    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    override public bool EqualsOld(double newState)
    {
        double oldState = this.GetOldState();
        if (Math.Abs(newState - oldState) < GALDELIOPowerSensorSLDP10External.NOTIFY_TOLERANCE)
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
    /// Monitor.Enter is re-entrant for the owning thread, so a laser call made under the lock can
    /// reach back into this sensor on the same thread.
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
    /// Must pair with a preceding Lock on the same thread; Monitor.Exit throws
    /// SynchronizationLockException otherwise.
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
    /// Source for GetPower; null when the laser given to SetLaserIORef lacks external measurement.
    /// </summary>
    protected ILaserWithExtPowerMeasurement m_pLaserWithExtPowerMeasurement;
    /// <summary>
    /// Source for IsConnected; null when the laser given to SetLaserIORef does not implement
    /// ILaserIO.
    /// </summary>
    protected ILaserIO m_pLaserIO;

    #endregion 

    #region Private members

    private static UInt32 STABILIZE_TIME_DEFAULT = 1000;
    /// <summary>
    /// Absolute power difference below which EqualsOld treats a new reading as the old state.
    /// </summary>
    private static double NOTIFY_TOLERANCE = 0.001;

    #endregion

    #region Member locking

    private Object m_lock;

    #endregion 
}
