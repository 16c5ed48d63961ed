/*
 * Presents a native power sensor reached through two unmanaged pointers. Reset, HeadInformation
 * and the serial-port accessors pass my_pPowerSensorOphir to PowerSensorOphirNative, and
 * GetNativeImpl exposes m_pNativeImpl as an IntPtr. Serial settings are kept in m_COMSettings and
 * applied through activateSettings when they are replaced or when a config request is fired. Each
 * accessor brackets its work with Lock and Unlock on a private monitor. ReadState and EqualsOld
 * override the base class: the state is the current power, and readings within 0.001 of the old
 * state count as equal.
 */
using System;
using System.Runtime.InteropServices;    // for MarshalAs
using System.Xml;
using System.Threading;
using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.IContracts;
using Laser;
using DeviceError;
using Infrastructure;
using GALDELIO.Core.Client.IContracts;


/// <summary>
/// Ophir Power sensor virtual device
/// </summary>
partial class GALDELIOPowerSensorOphir : Infrastructure.GALDELIOPollingNotifier<double>, Laser.IPowerSensorIO, GALDELIO.Core.Client.IContracts.IClientBase, Laser.ISerialCommDevice
{
    #region IDisposable

    /// <summary>
    /// Cleanup for this class runs first. The finally blocks make sure the base class is disposed
    /// with the same flag even if that cleanup throws.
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

    #region Dispose_Managed

    private void Dispose_Managed()
    {
        Dispose_Native();
    }

    #endregion

    #endregion

    #region Setting persistence

    // ref to persist object
    protected PortSettingsStore GetDataPersist()
    {
        // Reads the reference under the lock. The persistence object itself is shared, not copied.
        PortSettingsStore pRet = null;

        Lock();
        pRet = m_DataPersist;
        Unlock();

        return pRet;
    }
    #endregion

    #region COM communication
    #region CommSettings
    public virtual Infrastructure.COMPortSettings CommSettings
    {
        set
        {
            Lock();
            try
            {
                // Copies the caller's values into the existing settings object instead of keeping
                // the caller's instance, then applies them at once. The finally releases the lock
                // even if either step throws.
                m_COMSettings.Copy(value);
                activateSettings();
            }
            finally
            {
                Unlock();
            }
        }
        get
        {
            // Returns the stored instance itself, so changes made through it alter the sensor's
            // settings without activateSettings being called.
            Infrastructure.COMPortSettings pRet = null;
            Lock();
            pRet = m_COMSettings;
            Unlock();
            return pRet;
        }
    }
    #endregion

    #region FireConfigRequest
    public virtual event Laser.ISerialCommDevice.ConfigRequest EvConfigRequest;
    protected virtual void raise_EvConfigRequest(Laser.ISerialCommDevice value0)
    {
        // Copying the delegate to a local first means a handler removed on another thread between
        // the null check and the call cannot cause a null invocation.
        Laser.ISerialCommDevice.ConfigRequest handler = EvConfigRequest;
        if (handler != null)
        {
            handler.Invoke(value0);
        }
    }
    /// <summary>
    /// Handlers run first and activateSettings runs afterwards, so the settings in place once all
    /// handlers return are the ones applied.
    /// </summary>
    public virtual void FireConfigRequest(Laser.ISerialCommDevice pDevice)
    {
        raise_EvConfigRequest(pDevice);
        this.activateSettings();
    }

    #endregion
    #endregion COM communication

    #region Plugin members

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
        get
        {
            // string.Copy throws ArgumentNullException if no role name was ever set; the finally
            // still releases the lock.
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

    #endregion

    #region Private members

    #region Attributes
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
    /// Wraps m_pNativeImpl in an IntPtr under the lock; a null pointer comes back as IntPtr.Zero.
    /// </summary>
    unsafe public virtual IntPtr GetNativeImpl()
    {
        IntPtr pValue;
        Lock();
        pValue = new System.IntPtr(m_pNativeImpl);
        Unlock();
        return pValue;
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
            uint tempVar;
            Lock();
            tempVar = m_nStabilizeTime;
            Unlock();
            return tempVar;
        }
    }
    /// <summary>
    /// Returns the native reset result unchanged. The shared lock keeps this call from overlapping
    /// any other device call on this instance.
    /// </summary>
    unsafe public virtual int Reset()
    {
        Lock();
        int iRes = PowerSensorOphirNative.Reset(my_pPowerSensorOphir);
        Unlock();
        return iRes;
    }

    #endregion

    #endregion

    #region Private methods
    #region HeadInformation
    /// <summary>
    /// The head information comes back through iHeadInfo. The return value is always 0, whatever
    /// the native call reports.
    /// </summary>
    unsafe public virtual int HeadInformation(ref int iHeadInfo)
    {
        Lock();
        iHeadInfo = PowerSensorOphirNative.GetHeadInformation(my_pPowerSensorOphir);
        Unlock();
        return 0;
    }
    #endregion

    #region GetSerialPort
    /// <summary>
    /// The port number comes back through iSerPort, and the method always returns 0.
    /// </summary>
    unsafe public virtual int GetSerialPort(ref int iSerPort)
    {
        Lock();
        iSerPort = PowerSensorOphirNative.GetSerialPort(my_pPowerSensorOphir);
        Unlock();
        return 0;
    }

    #endregion

    #region SetSerialPort
    /// <summary>
    /// Passes the port number to the native call without checking it, and always returns 0.
    /// </summary>
    unsafe public virtual int SetSerialPort(int iSerPort)
    {
        Lock();

        PowerSensorOphirNative.SetSerialPort(my_pPowerSensorOphir, iSerPort);

        Unlock();
        return 0;
    }
    #endregion
    #endregion

    #region Events

    #region OnInfo status notification;
    public virtual event EventHandler<InfoEventArgs> OnInfo;
    protected virtual void raise_OnInfo(object value0, InfoEventArgs value1)
    {
        // The local copy keeps a concurrent unsubscribe from turning the null check into a null
        // invocation.
        var handler = OnInfo;
        if (handler != null)
        {
            handler(value0, value1);
        }
    }
    #endregion
    #endregion

    #region protected methods
    #region ReadState
    /// <summary>
    /// Returns only the power from GetPower; its result code is not passed on.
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
    /// Example: an old state of 0.5000 and a reading of 0.5009 differ by 0.0009 &lt; 0.001, so the
    /// reading counts as unchanged; 0.5010 differs by 0.0010, which is not below the tolerance, so
    /// it returns false.
    /// </summary>
    [return: MarshalAs(System.Runtime.InteropServices.UnmanagedType.U1)]
    override public bool EqualsOld(double newState)
    {
        double oldState = this.GetOldState();
        if (Math.Abs(newState - oldState) < GALDELIOPowerSensorOphir.NOTIFY_TOLERANCE)
        {
            return true;
        }

        return false;
    }
    #endregion
    #endregion

    #region Help methods

    #region Lock

    /// <summary>
    /// Does nothing while m_lock is null, and then the members that call it run unsynchronized.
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
    /// <summary>
    /// Native implementation pointer handed out by GetNativeImpl.
    /// </summary>
    protected unsafe PowerSensorIO* m_pNativeImpl;
    protected string m_strRoleName;
    protected Int32 m_nInstanceIndex;
    protected Int32 m_nNumber;
    protected UInt32 m_nStabilizeTime;
    protected string m_strPersistFileName;
    protected Infrastructure.COMPortSettings m_COMSettings;
    /// <summary>
    /// Persistence object returned by GetDataPersist.
    /// </summary>
    protected PortSettingsStore m_DataPersist;
    #endregion 

    #region Private members

    /// <summary>
    /// Native handle passed to every PowerSensorOphirNative call in this file.
    /// </summary>
    private unsafe PowerSensorOphir* my_pPowerSensorOphir;

    private static Int32 STABILIZE_TIME_DEFAULT = 2000;
    private static double NOTIFY_TOLERANCE = 0.001;

    #endregion

    #region Member locking

    private Object m_lock;

    #endregion 
}
