using System;

using System.Windows.Forms;
using System.Threading;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using ISerialCommDevice = Laser.ISerialCommDevice;

/// <summary>
/// Base class for LaserEngine with serial Communication
/// </summary>
public abstract class GALDELIOLaserBaseSerialComm : GALDELIOLaserBase, ISerialCommDevice
{
    /// <summary>
    /// True if data received
    /// </summary>
    private bool m_bDataReady;

    /// <summary>
    /// Name of Persistence Filename
    /// </summary>
    private string m_strPersistFileName;

    /// <summary>
    /// Setting of COM port
    /// </summary>
    private Infrastructure.COMPortSettings m_COMSettings;

    /// <summary>
    /// Persistence reference
    /// </summary>
    private Laser.PortSettingsStore m_DataPersist;

    /// <summary>
    /// Returns internal persistence reference
    /// </summary>
    /// <returns></returns>
    private Laser.PortSettingsStore GetDataPersist()
    {
        // The field is read under the lock, but the object it refers to is used after Unlock
        // without the lock held.
        Laser.PortSettingsStore objRef = null;
        Lock();
        objRef = m_DataPersist;
        Unlock();

        return (objRef);
    }

    /// <summary>
    /// true if data are ready
    /// </summary>
    /// <returns></returns>
    private Boolean IsDataReady()
    {
        Boolean returnvalue;

        Lock();
        returnvalue = m_bDataReady;
        Unlock();

        return (returnvalue);
    }



    /// <summary>
    /// Constructor
    /// </summary>
    public GALDELIOLaserBaseSerialComm()
        : base()
    {
        // The flag starts false and becomes true only after the last step. If any step throws, the
        // finally block disposes the base part before the exception leaves the constructor.
        Boolean bError = false;
        try
        {
            // Init Data
            m_bDataReady = false;
            m_COMSettings = new Infrastructure.COMPortSettings();
            m_DataPersist = null;
            bError = true;          // We have reached the end; no errors found
        }
        finally
        {
            if (bError == false) base.Dispose(true);
        }
    }


    // member functions

    #region Dispose pattern implementation

    /// <summary>
    /// Destructor
    /// </summary>
    private void __dtor()
    {
        __dtor2();
    }

    /// <summary>
    /// Free data
    /// </summary>
    void __dtor2()
    {
        // delete for COM Settings
        if (m_DataPersist != null)
        {
            {
                // This is a direct cast, so it would throw InvalidCastException rather than give
                // null if the stored type were not IDisposable.
                var tmpVar2 = (System.IDisposable) m_DataPersist;
                if (tmpVar2 != null)
                {
                    tmpVar2.Dispose();
                }
            }
        }
        // The fields are cleared after disposal, so a second dispose call finds null and does
        // nothing.
        m_DataPersist = null;

        if (m_COMSettings != null)
        {
            {
                // The settings object is disposed only if its type implements IDisposable. The
                // field is cleared either way.
                var tmpVar3 = m_COMSettings as System.IDisposable;
                if (tmpVar3 != null)
                {
                    tmpVar3.Dispose();
                }
            }
        }
        m_COMSettings = null;
    }

    /// <summary>
    /// Releases the resources of this object
    /// </summary>
    protected override void Dispose(Boolean disposing)
    {
        // Dispose Bodies that inherit from this base
        if (disposing)
        {
            // The finally block makes sure the base part is disposed even if this class's own
            // cleanup throws.
            try
            {
                __dtor();      // two-stage dispose
            }
            finally
            {
                base.Dispose(true);
            }
        }
        // Clean up data outside of garbage collection
        else
        {
            try
            {
                // The finalizer path calls the same cleanup directly, so managed members are
                // touched here too.
                __dtor2();
            }
            finally
            {
                base.Dispose(false);
            }
        }
    }

    #endregion // Dispose pattern implementation

    /// <summary>
    /// Creates the laser's native driver and sets m_pNativeImpl to it, if not done yet
    /// </summary>
    protected abstract void CreateInstance();

    /// <summary>
    /// Hands the port settings on to the native driver, which opens its port with them. Before
    /// InitClient there is no driver yet: the settings are only kept.
    /// </summary>
    protected unsafe void activateSettings()
    {
        if (m_pNativeImpl == null)
            return;
        int nRes = Module1.LaserIOSetCommSettings(m_pNativeImpl, m_COMSettings.m_nComport);
        if (nRes != 0)
        {
            raise_EvErrorCode(string.Format("GALDELIOLaserBaseSerialComm::activateSettings (COM{0}) failed", m_COMSettings.m_nComport), nRes);
        }
    }

    #region ISettingsPersist Members

    /// <summary>
    /// Creates the driver and loads the port settings. ConfigFile is a folder, as for the power
    /// map: the lasers keep their port settings in GALDELIOLaserCOMSettings.xml there, one section
    /// a role.
    /// </summary>
    public virtual Result InitClient(ClientInitParameter theInitParameter)
    {
        CreateInstance();
        return LoadClientSettings(string.Format("{0}\\GALDELIOLaserCOMSettings.xml", theInitParameter.ConfigFile));
    }

    // Binds the persistence to the file (a new store when the file changes).
    private void SetPersistFile(string theConfigFile)
    {
        Lock();
        if (m_DataPersist == null || m_strPersistFileName != theConfigFile)
        {
            if (m_DataPersist != null)
                m_DataPersist.Dispose();
            m_strPersistFileName = theConfigFile;
            m_DataPersist = new Laser.PortSettingsStore(theConfigFile, "COMSettings_", m_strRoleName, "GALDELIOLaserCOMSettings");
        }
        Unlock();
    }

    /// <summary>
    /// Without stored settings for the role the current ones (at first the defaults, COM1) stay;
    /// either way they are handed on to the driver.
    /// </summary>
    public virtual Result LoadClientSettings(string theConfigFile)
    {
        SetPersistFile(theConfigFile);
        CommSettings = GetDataPersist().Load() ?? CommSettings;
        return Result.OK;
    }

    public virtual Result SaveClientSettings(string theConfigFile)
    {
        SetPersistFile(theConfigFile);
        GetDataPersist().Save(CommSettings);
        return Result.OK;
    }

    #endregion

    #region ISerialCommDevice Members

    /// <summary>
    /// Gets or sets Comm settings
    /// </summary>
    public virtual Infrastructure.COMPortSettings CommSettings
    {
        get
        {
            Infrastructure.COMPortSettings retVal = null;
            Lock();
            // This returns the live settings object, not a copy, so callers read and change it
            // without the lock.
            retVal = m_COMSettings;
            Unlock();
            return retVal;
        }
        set
        {
            Lock();
            // The values are copied into the existing object instead of replacing the reference,
            // so references handed out by the getter stay current. Settings are applied while the
            // lock is still held.
            try
            {
                m_COMSettings.Copy(value);
                activateSettings();
            }
            finally
            {
                Unlock();
            }
        }
    }

    /// <summary>
    /// Occures, when the configuration of the serial port should be configured
    /// </summary>
    public virtual event ISerialCommDevice.ConfigRequest EvConfigRequest;

    /// <summary>
    /// Occures, when the configuration of the serial port should be configured
    /// </summary>
    protected virtual void raise_EvConfigRequest(ISerialCommDevice value0)
    {
        ISerialCommDevice.ConfigRequest eventHandler = null;
        // Taking a local copy of the delegate first means a handler removed on another thread
        // cannot cause a null call between the check and Invoke.
        eventHandler = EvConfigRequest;
        if ((eventHandler != null))
        {
            eventHandler.Invoke(value0);
        }
    }

    /// <summary>
    /// Method for firing event EvConfigRequest
    /// </summary>
    /// <param name="pDevice">See base interface for description</param>
    public virtual void FireConfigRequest(ISerialCommDevice pDevice)
    {
        // Handlers run first, so any settings they change are the ones that get applied next.
        // Unlike the setter, this applies settings without taking the lock.
        raise_EvConfigRequest(pDevice);
        activateSettings();
    }

    #endregion
}
