using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using LaserModeType = GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserModeType;
using LaserOperatingMode = GALDELIO.Core.Client.IContracts.Enumerations.Mode.LaserOperatingMode;
using LaserPulseMode = GALDELIO.Core.Client.IContracts.Enumerations.Mode.LaserPulseMode;
using LaserTemperatureType = GALDELIO.Core.Client.IContracts.Enumerations.Type.LaserTemperatureType;

/// <summary>
/// The ILaser functions of a laser: each goes to the native driver (m_pNativeImpl) under the lock;
/// a failure is also raised through EvErrorCode after Unlock.
/// </summary>
public abstract partial class GALDELIOLaserBase
{
    protected unsafe Result GetValue(LaserIOValue eValue, int nIndex, out double fValue, string strFunction)
    {
        Lock();
        Result result = (Result)Module1.LaserIOGetValue(m_pNativeImpl, eValue, nIndex, out fValue);
        Unlock();
        if (result != Result.OK)
        {
            raise_EvErrorCode(string.Format("GALDELIOLaserBase::{0} failed", strFunction), (int)result);
        }
        return result;
    }

    protected unsafe Result SetValue(LaserIOValue eValue, int nIndex, double fValue, VerifyState theVerifyState, string strFunction)
    {
        Lock();
        Result result = (Result)Module1.LaserIOSetValue(m_pNativeImpl, eValue, nIndex, fValue, (int)theVerifyState);
        Unlock();
        if (result != Result.OK)
        {
            raise_EvErrorCode(string.Format("GALDELIOLaserBase::{0} ({1}) failed", strFunction, fValue), (int)result);
        }
        return result;
    }

    // A state the driver keeps as a number: nonzero is on (open).
    protected Result GetState(LaserIOValue eValue, out bool bOn, string strFunction)
    {
        double fValue;
        Result result = GetValue(eValue, 0, out fValue, strFunction);
        bOn = fValue != 0.0;
        return result;
    }

    protected Result GetState<T>(LaserIOValue eValue, out T theState, string strFunction)
    {
        double fValue;
        Result result = GetValue(eValue, 0, out fValue, strFunction);
        theState = (T)Enum.ToObject(typeof(T), (int)fValue);
        return result;
    }

    public virtual int WaitForLaserReady()
    {
        return WaitForLaserReady(WAIT_LASER_READY_TIMEOUT);
    }

    /// <summary>
    /// Polls the driver until the laser is ready, the timeout passes or AbortAsyncFunctions sets
    /// the stop event; Ready follows the outcome.
    /// </summary>
    protected unsafe int WaitForLaserReady(int nTimeout_ms)
    {
        DateTime tEnd = DateTime.Now.AddMilliseconds(nTimeout_ms);
        while (true)
        {
            Lock();
            bool bReady = Module1.LaserIOIsReady(m_pNativeImpl);
            Unlock();
            if (bReady)
            {
                SetReady(true);
                return (int)Result.OK;
            }
            if (m_evStopWaitThread.WaitOne(100))
            {
                SetReady(false);
                return (int)Result.COMMAND_ABORTED;
            }
            if (DateTime.Now >= tEnd)
            {
                SetReady(false);
                return (int)Result.DEVICE_TIMEOUT;
            }
        }
    }

    public virtual unsafe bool Connected
    {
        get
        {
            Lock();
            bool bConnected = Module1.LaserIOIsConnected(m_pNativeImpl);
            Unlock();
            return bConnected;
        }
    }

    public virtual Result EnableLaser(bool bEnable, VerifyState theVerifyState) { return SetValue(LaserIOValue.Enable, 0, bEnable ? 1 : 0, theVerifyState, "EnableLaser"); }
    public virtual Result IsLaserEnabled(out bool bEnabled) { return GetState(LaserIOValue.Enable, out bEnabled, "IsLaserEnabled"); }
    public virtual Result GetGateState(out bool bOpen) { return GetState(LaserIOValue.Gate, out bOpen, "GetGateState"); }
    public virtual Result SetGateState(bool bOpen, VerifyState theVerifyState) { return SetValue(LaserIOValue.Gate, 0, bOpen ? 1 : 0, theVerifyState, "SetGateState"); }
    public virtual Result GetGateState(out LaserGateState theState) { return GetState(LaserIOValue.Gate, out theState, "GetGateState"); }
    public virtual Result SetGateState(LaserGateState theState, VerifyState theVerifyState) { return SetValue(LaserIOValue.Gate, 0, (int)theState, theVerifyState, "SetGateState"); }
    public virtual Result GetLaserPointerState(out LaserPointerState theState) { return GetState(LaserIOValue.Pointer, out theState, "GetLaserPointerState"); }
    public virtual Result SetLaserPointerState(LaserPointerState theState, VerifyState theVerifyState) { return SetValue(LaserIOValue.Pointer, 0, (int)theState, theVerifyState, "SetLaserPointerState"); }
    public virtual Result GetShutterState(out LaserShutterState theState) { return GetState(LaserIOValue.Shutter, out theState, "GetShutterState"); }
    public virtual Result SetShutterState(LaserShutterState theState, VerifyState theVerifyState) { return SetValue(LaserIOValue.Shutter, 0, (int)theState, theVerifyState, "SetShutterState"); }
    public virtual Result GetStandbyState(out LaserStandbyState theState) { return GetState(LaserIOValue.Standby, out theState, "GetStandbyState"); }
    public virtual Result SetStandbyState(LaserStandbyState theState, VerifyState theVerifyState) { return SetValue(LaserIOValue.Standby, 0, (int)theState, theVerifyState, "SetStandbyState"); }
    public virtual Result GetPulseMode(out LaserPulseMode theMode) { return GetState(LaserIOValue.PulseMode, out theMode, "GetPulseMode"); }
    public virtual Result SetPulseMode(LaserPulseMode theMode, VerifyState theVerifyState) { return SetValue(LaserIOValue.PulseMode, 0, (int)theMode, theVerifyState, "SetPulseMode"); }

    public virtual Result GetPower(out double thePower) { return GetValue(LaserIOValue.Power, 0, out thePower, "GetPower"); }
    public virtual Result SetPower(double thePower, VerifyState theVerifyState) { return SetValue(LaserIOValue.Power, 0, thePower, theVerifyState, "SetPower"); }
    public virtual Result GetCurrent(out double theCurrent) { return GetValue(LaserIOValue.Current, 0, out theCurrent, "GetCurrent"); }
    public virtual Result SetCurrent(double theCurrent, VerifyState theVerifyState) { return SetValue(LaserIOValue.Current, 0, theCurrent, theVerifyState, "SetCurrent"); }
    public virtual Result GetFrequency(out double theFrequency) { return GetValue(LaserIOValue.Frequency, 0, out theFrequency, "GetFrequency"); }
    public virtual Result SetFrequency(double theFrequency, VerifyState theVerifyState) { return SetValue(LaserIOValue.Frequency, 0, theFrequency, theVerifyState, "SetFrequency"); }
    public virtual Result GetFirstPulseLevel(out double thePulseLevel) { return GetValue(LaserIOValue.FirstPulseLevel, 0, out thePulseLevel, "GetFirstPulseLevel"); }
    public virtual Result SetFirstPulseLevel(double thePulseLevel, VerifyState theVerifyState) { return SetValue(LaserIOValue.FirstPulseLevel, 0, thePulseLevel, theVerifyState, "SetFirstPulseLevel"); }
    public virtual Result GetFirstPulseRamp(out double thePulseRamp) { return GetValue(LaserIOValue.FirstPulseRamp, 0, out thePulseRamp, "GetFirstPulseRamp"); }
    public virtual Result SetFirstPulseRamp(double thePulseRamp, VerifyState theVerifyState) { return SetValue(LaserIOValue.FirstPulseRamp, 0, thePulseRamp, theVerifyState, "SetFirstPulseRamp"); }
    public virtual Result GetFirstPulseSuppression(out double theDuration) { return GetValue(LaserIOValue.FirstPulseSuppression, 0, out theDuration, "GetFirstPulseSuppression"); }
    public virtual Result SetFirstPulseSuppression(double theDuration, VerifyState theVerifyState) { return SetValue(LaserIOValue.FirstPulseSuppression, 0, theDuration, theVerifyState, "SetFirstPulseSuppression"); }
    public virtual Result GetTemperature(LaserTemperatureType theType, out double theTemperature_C) { return GetValue(LaserIOValue.Temperature, (int)theType, out theTemperature_C, "GetTemperature"); }
    public virtual Result SetTemperature(LaserTemperatureType theType, double theTemperature_C, VerifyState theVerifyState) { return SetValue(LaserIOValue.Temperature, (int)theType, theTemperature_C, theVerifyState, "SetTemperature"); }
    public virtual Result GetMaxPower(out double thePower) { return GetValue(LaserIOValue.MaxPower, 0, out thePower, "GetMaxPower"); }
    public virtual Result GetMinPower(out double thePower) { return GetValue(LaserIOValue.MinPower, 0, out thePower, "GetMinPower"); }
    public virtual Result GetMaxCurrent(out double theCurrent) { return GetValue(LaserIOValue.MaxCurrent, 0, out theCurrent, "GetMaxCurrent"); }
    public virtual Result GetMinCurrent(out double theCurrent) { return GetValue(LaserIOValue.MinCurrent, 0, out theCurrent, "GetMinCurrent"); }
    public virtual Result GetMaxFrequency(out double theFrequency) { return GetValue(LaserIOValue.MaxFrequency, 0, out theFrequency, "GetMaxFrequency"); }
    public virtual Result GetMinFrequency(out double theFrequency) { return GetValue(LaserIOValue.MinFrequency, 0, out theFrequency, "GetMinFrequency"); }

    public virtual Result GetLaserType(out LaserType theType, out LaserSubType theSubType)
    {
        GetState(LaserIOValue.LaserSubType, out theSubType, "GetLaserType");
        return GetState(LaserIOValue.LaserType, out theType, "GetLaserType");
    }

    public virtual Result GetOperatingMode(LaserModeType theType, out LaserOperatingMode theMode, out int theModeID)
    {
        double fModeID;
        Result result = GetValue(LaserIOValue.OperatingMode, (int)theType, out fModeID, "GetOperatingMode");
        theMode = (LaserOperatingMode)(int)fModeID;
        if (result == Result.OK)
        {
            result = GetValue(LaserIOValue.OperatingModeID, (int)theType, out fModeID, "GetOperatingMode");
        }
        theModeID = (int)fModeID;
        return result;
    }

    public virtual Result SetOperatingMode(LaserModeType theType, LaserOperatingMode theMode, int theModeID, VerifyState theVerifyState)
    {
        Result result = SetValue(LaserIOValue.OperatingMode, (int)theType, (int)theMode, theVerifyState, "SetOperatingMode");
        return result != Result.OK ? result : SetValue(LaserIOValue.OperatingModeID, (int)theType, theModeID, theVerifyState, "SetOperatingMode");
    }

    // The tool parameters of a laser are its current and its frequency.
    public virtual Result GetToolParameters(out double theCurrent, out double theFrequency)
    {
        Result result = GetCurrent(out theCurrent);
        theFrequency = 0.0;
        return result != Result.OK ? result : GetFrequency(out theFrequency);
    }

    public virtual Result SetToolParameters(double theCurrent, double theFrequency, VerifyState theVerifyState)
    {
        Result result = SetCurrent(theCurrent, theVerifyState);
        return result != Result.OK ? result : SetFrequency(theFrequency, theVerifyState);
    }

    public virtual unsafe Result SkipCurrentOperation()
    {
        Lock();
        Result result = (Result)Module1.LaserIOSkipCurrentOperation(m_pNativeImpl);
        Unlock();
        if (result != Result.OK)
        {
            raise_EvErrorCode("GALDELIOLaserBase::SkipCurrentOperation failed", (int)result);
        }
        return result;
    }
}
