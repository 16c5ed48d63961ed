using System;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using Infrastructure;
using Laser;

partial class GALDELIOPowerSensorOphir
{
    #region Ctor
    /// <summary>
    /// If initialisation throws, dispose_flag is still true and the base is disposed before the
    /// exception escapes.
    /// </summary>
    public unsafe GALDELIOPowerSensorOphir()
        : base()
    {
        bool dispose_flag = true;
        try
        {
            m_nNumber = -1;
            m_lock = new object();
            m_nStabilizeTime = (uint)GALDELIOPowerSensorOphir.STABILIZE_TIME_DEFAULT;
            m_COMSettings = new Infrastructure.COMPortSettings();
            my_pPowerSensorOphir = PowerSensorOphirNative.Create();
            m_pNativeImpl = (PowerSensorIO*)my_pPowerSensorOphir;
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

    #region Dispose_Native
    private unsafe void Dispose_Native()
    {
        Lock();
        if (my_pPowerSensorOphir != null)
        {
            PowerSensorOphirNative.Delete(my_pPowerSensorOphir);
            my_pPowerSensorOphir = null;
            m_pNativeImpl = null;
        }
        Unlock();
    }
    #endregion

    #region Connection
    unsafe public virtual int Connect()
    {
        Lock();
        int iRes = PowerSensorOphirNative.Connect(my_pPowerSensorOphir, true);
        Unlock();
        return iRes;
    }

    unsafe public virtual int Disconnect()
    {
        Lock();
        int iRes = PowerSensorOphirNative.Connect(my_pPowerSensorOphir, false);
        Unlock();
        return iRes;
    }

    unsafe public virtual bool IsConnected()
    {
        Lock();
        bool bConnected = PowerSensorOphirNative.IsConnected(my_pPowerSensorOphir);
        Unlock();
        return bConnected;
    }
    #endregion

    #region Measurement
    unsafe public virtual int GetPower(out double pdPower_W)
    {
        Lock();
        int iRes = PowerSensorOphirNative.GetPower(my_pPowerSensorOphir, out pdPower_W);
        Unlock();
        return iRes;
    }

    unsafe public virtual int ZeroHead()
    {
        Lock();
        int iRes = PowerSensorOphirNative.ZeroHead(my_pPowerSensorOphir);
        Unlock();
        return iRes;
    }
    #endregion

    #region Setting persistence
    /// <summary>
    /// The meter's port: the COM port number of the settings.
    /// </summary>
    private void activateSettings()
    {
        SetSerialPort(m_COMSettings.m_nComport);
    }

    /// <summary>
    /// ConfigFile is a folder: the port settings of the meters are kept in
    /// GALDELIOPowerSensorCOMSettings.xml there, one section a role. Load and Save use that file.
    /// </summary>
    public virtual Result InitClient(ClientInitParameter theInitParameter)
    {
        Lock();
        m_strPersistFileName = string.Format("{0}\\GALDELIOPowerSensorCOMSettings.xml", theInitParameter.ConfigFile);
        m_DataPersist = new PortSettingsStore(m_strPersistFileName, "COMSettings_", m_strRoleName, "GALDELIOPowerSensorCOMSettings");
        Unlock();
        return LoadClientSettings(m_strPersistFileName);
    }

    public virtual Result LoadClientSettings(string theConfigFile)
    {
        CommSettings = GetDataPersist().Load() ?? CommSettings;
        return Result.OK;
    }

    public virtual Result SaveClientSettings(string theConfigFile)
    {
        GetDataPersist().Save(CommSettings);
        return Result.OK;
    }
    #endregion
}
