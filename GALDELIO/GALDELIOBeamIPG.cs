/*
 * Drives a beam's laser through the device object stored by the Laser setter, forwarding connect,
 * enable, power control input, version and power measurement calls to it. The setter keeps the
 * generic ILaserIO in m_pLaserIO and, when it is of the aliased IpgYlpB1Laser type, a typed
 * reference in m_pIPGLaser. Every operation first checks that typed reference and returns 1300
 * when it is null. Shared fields are read and used between Lock and Unlock, and nonzero device
 * codes are logged or raised and then returned unchanged. Connect and Disconnect also handle an
 * optional power sensor and report the outcome through raise_EvConnected.
 */
using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using Laser;
using LPKFIPGYLPB1 = GALDELIO.Core.IPGYLPB1.IpgYlpB1Laser;

internal class GALDELIOBeamIPG : GALDELIOBeamBase
{
  /// <summary>
  /// Typed reference to the laser assigned through Laser, or null when that laser is not of the
  /// aliased type; the Laser setter is the only place shown that can give it a non-null value.
  /// </summary>
  private LPKFIPGYLPB1 m_pIPGLaser;

  /// <summary>
  /// Reads m_pIPGLaser under the lock and serves as the null check that starts Connect, Disconnect,
  /// IsConnected, GetVersion and MeasurePower_Once.
  /// </summary>
  private LPKFIPGYLPB1 GetIPGLaser()
  {
    LPKFIPGYLPB1 result = null;
    this.Lock();
    result = this.m_pIPGLaser;
    this.Unlock();
    return result;
  }

  /// <summary>
  /// If the Laser setter throws, isConstructed stays false and the finally block disposes the base
  /// before the exception leaves the constructor.
  /// </summary>
  public GALDELIOBeamIPG(ILaserIO pLaser)
  {
    bool isConstructed = false;
    try
    {
      this.Laser = pLaser;
      isConstructed = true;
    }
    finally
    {
      if (!isConstructed)
      {
        base.Dispose(true);
      }
    }
  }

  /// <summary>
  /// Starts with no typed laser, so each operation returns 1300, or false from IsConnected, until
  /// Laser is set.
  /// </summary>
  public GALDELIOBeamIPG()
  {
    bool isConstructed = false;
    try
    {
      this.m_pIPGLaser = null;
      isConstructed = true;
    }
    finally
    {
      if (!isConstructed)
      {
        base.Dispose(true);
      }
    }
  }

  private void DestroyInstance()
  {
    this.FinalizeInstance();
  }

  private void FinalizeInstance()
  {
  }

  /// <summary>
  /// The type argument must not be null, since Equals is called on it; the YLP-B1 interface is
  /// answered with the m_pIPGLaser field itself, which is null for a laser of another type.
  /// </summary>
  public override object GetInterface(Type type)
  {
    object result = null;
    result = null;
    if (type.Equals(typeof(IIPG_YLP_B1)))
    {
      result = this.m_pIPGLaser;
    }
    else
    {
      result = base.GetInterface(type);
    }
    return result;
  }

  public override ILaserIO Laser
  {
    get
    {
      ILaserIO result = null;
      this.Lock();
      result = this.m_pLaserIO;
      this.Unlock();
      return result;
    }
    set
    {
      this.Lock();
      this.m_pLaserIO = value;
      // The as cast gives null instead of throwing when value is some other ILaserIO, which leaves
      // this beam without a typed laser.
      this.m_pIPGLaser = (value as LPKFIPGYLPB1);
      // Only a non-null laser reassigns the interface fields, and a null value leaves their
      // previous values in place. A non-null laser clears m_pLaser, points the plugin and device
      // interfaces at this beam, and points the dialog and diagnostics interfaces at m_pIPGLaser,
      // which is null when the cast failed.
      if (this.m_pLaserIO != null)
      {
        this.m_pLaser = null;
        this.m_pPluginIF = this;
        this.m_pDevBaseIF = this;
        this.m_pClientDlgIF = this.m_pIPGLaser;
        this.m_pDevDiagIF = this.m_pIPGLaser;
      }
      this.Unlock();
    }
  }

  public override int Connect(bool bWaitForLaserReady)
  {
    int result;
    if (null == this.GetIPGLaser())
    {
      result = 1300;
    }
    else
    {
      int laserResult = 0;
      int sensorResult = 0;
      // Connects when not yet connected, or when connected but not ready; otherwise it only logs,
      // and EvConnected is still raised with a zero laser code.
      if (!this.IsConnected() || !this.Laser.Ready)
      {
        this.Lock();
        if (null != this.m_pPowerSensor)
        {
          sensorResult = this.m_pPowerSensor.Connect();
        }
        laserResult = (int)this.m_pIPGLaser.ConnectDevice();
        // The lock is released before the wait, so WaitForLaserReady runs without holding it; the
        // wait's result replaces the ConnectDevice code.
        this.Unlock();
        if (bWaitForLaserReady && this.IsConnected())
        {
          laserResult = this.Laser.WaitForLaserReady();
          this.m_pIPGLaser.SetReady(this.m_pIPGLaser.Ready);
        }
        this.Log(string.Format("GALDELIOBeamIPG::Connect: ConnectDevice of m_pIPGLaser return {0}, PowerSensor: {1}", laserResult, sensorResult));
      }
      else
      {
        this.Log("GALDELIOBeamIPG::Connect: m_pIPGLaser was already connected");
      }
      this.raise_EvConnected(this, this.IsConnected(), laserResult);
      // A nonzero laser code takes precedence, and the sensor code is returned only when the laser
      // reported 0. For example, laser 0 and sensor 5 returns 5, while laser 3 and sensor 5
      // returns 3.
      if (0 != laserResult)
      {
        result = laserResult;
      }
      else
      {
        result = sensorResult;
      }
    }
    return result;
  }

  public override int Disconnect()
  {
    int result;
    if (null == this.GetIPGLaser())
    {
      result = 1300;
    }
    else
    {
      Result laserResult = default(Result);
      int sensorResult = 0;
      this.Log(string.Format("GALDELIOBeamIPG::Disconnect: Connection status of m_pIPGLaser is currently {0}", this.IsConnected()));
      // Ready is cleared before the connection check, so it is false after Disconnect even when
      // nothing was connected.
      this.m_pIPGLaser.SetReady(false);
      if (this.IsConnected())
      {
        this.Lock();
        if (null != this.m_pPowerSensor)
        {
          sensorResult = this.m_pPowerSensor.Disconnect();
        }
        laserResult = this.m_pIPGLaser.DisconnectDevice();
        this.Unlock();
        this.Log(string.Format("GALDELIOBeamIPG::Disconnect: DisconnectDevice of m_pIPGLaser return {0}, PowerSensor: {1}", laserResult, sensorResult));
      }
      // Raised on every call that has a laser, with default(Result) as the code when no disconnect
      // took place.
      this.raise_EvConnected(this, this.IsConnected(), (int)laserResult);
      if (default(Result) != laserResult)
      {
        result = (int)laserResult;
      }
      else
      {
        result = sensorResult;
      }
    }
    return result;
  }

  public override bool IsConnected()
  {
    bool result;
    if (null == this.GetIPGLaser())
    {
      result = false;
    }
    else
    {
      if (false == this.IsInitialized())
      {
        result = false;
      }
      else
      {
        this.Lock();
        // A missing power sensor counts as connected, so without one only the laser's Connected
        // flag decides.
        bool isSensorConnected = true;
        if (null != this.m_pPowerSensor)
        {
          isSensorConnected = this.m_pPowerSensor.IsConnected();
        }
        bool isLaserAndSensorConnected = this.m_pIPGLaser.Connected && isSensorConnected;
        int connectedValue;
        if (isLaserAndSensorConnected)
        {
          connectedValue = 1;
        }
        else
        {
          connectedValue = 0;
        }
        bool isConnected = 1 == connectedValue;
        this.Unlock();
        result = isConnected;
      }
    }
    return result;
  }

  public override int IsLaserEnabled(out bool bEnabled)
  {
    // Returns 1300 when no IPG laser is set.
    this.Lock();
    // The null check and the device call sit inside one Lock/Unlock pair, the same pair the Laser
    // setter takes, and each exit path unlocks before it returns.
    if (null == this.m_pIPGLaser)
    {
      this.Unlock();
      // The out value must be set on every path, so false is reported when there is no laser.
      bEnabled = false;
      return 1300;
    }
    int errorCode = (int)this.m_pIPGLaser.IsLaserEnabled(out bEnabled);
    this.Unlock();
    if (0 != errorCode)
    {
      this.Log(string.Format("GALDELIOBeamIPG::IsLaserEnabled returned: {0}", errorCode));
    }
    return errorCode;
  }

  public override int EnableLaser(bool bEnable, VerifyState theVerifyState)
  {
    this.Lock();
    if (null == this.m_pIPGLaser)
    {
      this.Unlock();
      return 1300;
    }
    int errorCode = (int)this.m_pIPGLaser.EnableLaser(bEnable, theVerifyState);
    this.Unlock();
    if (0 != errorCode)
    {
      this.Log(string.Format("GALDELIOBeamIPG::EnableLaser {0} returned: {1}", bEnable, errorCode));
    }
    return errorCode;
  }

  public override int GetPowerControlInput(out double fPCIVal)
  {
    this.Lock();
    if (null == this.m_pIPGLaser)
    {
      this.Unlock();
      // No laser gives a control input of 0.0 together with code 1300.
      fPCIVal = 0.0;
      return 1300;
    }
    int errorCode = (int)this.m_pIPGLaser.GetPowerControlInput(out fPCIVal);
    this.Unlock();
    if (0 != errorCode)
    {
      this.Log(string.Format("GALDELIOBeamIPG::GetPowerControlInput returned: {0}", errorCode));
    }
    return errorCode;
  }

  public override int SetPowerControlInput(double fPCIVal, VerifyState theVerifyState)
  {
    this.Lock();
    if (null == this.m_pIPGLaser)
    {
      this.Unlock();
      return 1300;
    }
    int errorCode = (int)this.m_pIPGLaser.SetPowerControlInput(fPCIVal, theVerifyState);
    this.Unlock();
    if (0 != errorCode)
    {
      this.Log(string.Format("GALDELIOBeamIPG::SetPowerControlInput {0} returned: {1}", fPCIVal, errorCode));
    }
    return errorCode;
  }

  /// <summary>
  /// The beam's versions are those of its IPG laser (device id, firmware, serial number, client).
  /// </summary>
  public override Result GetVersion(SubVersion theSubVersion, ref string theVersion)
  {
    if (null == this.GetIPGLaser())
    {
      return (Result)1300;
    }
    // theVersion is overwritten with the device's string whatever Result comes back.
    Result result = this.m_pIPGLaser.GetVersion(theSubVersion, out string strVersion);
    theVersion = strVersion;
    return result;
  }

  protected override int MeasurePower_Once(double fFreq, double fPowerControlInput, ref double fPower, bool bCheck)
  {
    IPowerSensorIO powerSensorIO = null;
    powerSensorIO = this.PowerSensor;
    int result;
    // Both the laser and the PowerSensor property must be set, otherwise the method returns 1300.
    if (null == this.GetIPGLaser() || null == powerSensorIO)
    {
      result = 1300;
    }
    else
    {
      int sensorResult = -1;
      this.Lock();
      // Frequency, power and the sensor reading all happen under one lock, in that order, so the
      // reading follows the settings just applied.
      int frequencyResult = (int)this.m_pIPGLaser.SetFrequency(fFreq, VerifyState.Verify);
      int powerResult = -1;
      // When bCheck is true the value goes through SetPower, and when it is false it is written
      // directly with SetPowerControlInput; both calls verify.
      if (bCheck)
      {
        powerResult = this.SetPower(fPowerControlInput, VerifyState.Verify);
      }
      else
      {
        powerResult = this.SetPowerControlInput(fPowerControlInput, VerifyState.Verify);
      }
      sensorResult = this.m_pPowerSensor.GetPower(out fPower);
      this.Unlock();
      // The returned code is the sensor's GetPower result, and fPower holds its reading.
      result = sensorResult;
    }
    return result;
  }

  protected override void Dispose(bool disposing)
  {
      // Local cleanup runs first, and the finally block makes base.Dispose run with the same flag
      // even if that cleanup throws.
      if (disposing)
      {
        try
        {
            this.DestroyInstance();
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
            this.FinalizeInstance();
        }
        finally
        {
            base.Dispose(false);
        }
      }
  }
}
