using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using Laser;

// The beam functions that go through the native beam driver (BeamIO): connection, laser enable,
// power control input, shutter and version. The driver is created on connecting and deleted on
// disconnecting. A derived beam with a driver of its own (the IPG beam) overrides them.
internal unsafe abstract partial class GALDELIOBeamBase
{
    public virtual int Connect(bool bWaitForLaserReady)
    {
        int nRes = 0;
        int nResPS = 0;
        if (!IsConnected())
        {
            Lock();
            if (null == m_pBeamImpl)
            {
                GALDELIOLaserBase pLaser = m_pLaserIO as GALDELIOLaserBase;
                m_pBeamImpl = BeamIO.Create(null == pLaser ? null : (LaserIO*)pLaser.GetLaserIO());
            }
            if (null != m_pPowerSensor)
            {
                nResPS = m_pPowerSensor.Connect();
            }
            nRes = BeamIO.Connect(m_pBeamImpl, true);
            Unlock();
            if (bWaitForLaserReady && IsConnected())
            {
                nRes = m_pLaserIO.WaitForLaserReady();
            }
            Log(string.Format("GALDELIOBeamBase::Connect: beam driver returned {0}, PowerSensor: {1}", nRes, nResPS));
        }
        raise_EvConnected(this, IsConnected(), nRes);
        return (0 != nRes) ? nRes : nResPS;
    }

    public virtual int Disconnect()
    {
        int nRes = 0;
        int nResPS = 0;
        if (IsConnected())
        {
            Lock();
            if (null != m_pPowerSensor)
            {
                nResPS = m_pPowerSensor.Disconnect();
            }
            nRes = BeamIO.Connect(m_pBeamImpl, false);
            BeamIO.Delete(m_pBeamImpl);
            m_pBeamImpl = null;
            Unlock();
            Log(string.Format("GALDELIOBeamBase::Disconnect: beam driver returned {0}, PowerSensor: {1}", nRes, nResPS));
        }
        raise_EvConnected(this, IsConnected(), nRes);
        return (0 != nRes) ? nRes : nResPS;
    }

    public virtual bool IsConnected()
    {
        BeamIO* pBeamImpl = GetBeamImpl();
        if (false == IsInitialized() || null == pBeamImpl)
        {
            return false;
        }
        IPowerSensorIO pPowerSensor = PowerSensor;
        return BeamIO.IsConnected(pBeamImpl) && (null == pPowerSensor || pPowerSensor.IsConnected());
    }

    public virtual int GetPowerControlInput(out double fPCIVal)
    {
        fPCIVal = 0.0;
        BeamIO* pBeamImpl = GetBeamImpl();
        return (null == pBeamImpl) ? 1300 : BeamIO.GetPowerControlInput(pBeamImpl, out fPCIVal);
    }

    public virtual int SetPowerControlInput(double fPCIVal, VerifyState theVerifyState)
    {
        BeamIO* pBeamImpl = GetBeamImpl();
        return (null == pBeamImpl) ? 1300 : BeamIO.SetPowerControlInput(pBeamImpl, fPCIVal);
    }

    public virtual int IsLaserEnabled(out bool bEnabled)
    {
        bEnabled = false;
        BeamIO* pBeamImpl = GetBeamImpl();
        return (null == pBeamImpl) ? 1300 : BeamIO.IsLaserEnabled(pBeamImpl, out bEnabled);
    }

    public virtual int EnableLaser(bool bEnable, VerifyState theVerifyState)
    {
        BeamIO* pBeamImpl = GetBeamImpl();
        return (null == pBeamImpl) ? 1300 : BeamIO.EnableLaser(pBeamImpl, bEnable);
    }

    // IBeamShutter, for the beams that have a shutter.
    public virtual int GetShutter(ref bool bOpen)
    {
        BeamIO* pBeamImpl = GetBeamImpl();
        return (null == pBeamImpl) ? 1300 : BeamIO.GetShutter(pBeamImpl, ref bOpen);
    }

    public virtual int SetShutter(bool bOpen, VerifyState theVerifyState)
    {
        BeamIO* pBeamImpl = GetBeamImpl();
        return (null == pBeamImpl) ? 1300 : BeamIO.SetShutter(pBeamImpl, bOpen);
    }

    public virtual Result GetVersion(SubVersion theSubVersion, ref string theVersion)
    {
        BeamIO* pBeamImpl = GetBeamImpl();
        return (null == pBeamImpl) ? (Result)1300 : (Result)BeamIO.GetVersion(pBeamImpl, (int)theSubVersion, ref theVersion);
    }
}
