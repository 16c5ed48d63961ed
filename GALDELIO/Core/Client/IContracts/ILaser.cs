using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Interface of a GALDELIO laser device: power, current, frequency, pulse and operating modes,
    /// shutter, gate, pointer and temperatures.
    /// </summary>
    public interface ILaser
    {
        Result GetCurrent(out double theCurrent);

        Result GetFirstPulseLevel(out double thePulseLevel);

        Result GetFirstPulseRamp(out double thePulseRamp);

        Result GetFirstPulseSuppression(out double theDuration);

        Result GetFrequency(out double theFrequency);

        Result GetGateState(out LaserGateState theState);

        Result GetLaserPointerState(out LaserPointerState theState);

        Result GetLaserType(out LaserType theType, out LaserSubType theSubType);

        Result GetMaxCurrent(out double theCurrent);

        Result GetMaxFrequency(out double theFrequency);

        Result GetMaxPower(out double thePower);

        Result GetMinCurrent(out double theCurrent);

        Result GetMinFrequency(out double theFrequency);

        Result GetMinPower(out double thePower);

        Result GetOperatingMode(Enumerations.Type.LaserModeType theType, out Enumerations.Mode.LaserOperatingMode theMode, out int theModeID);

        Result GetPower(out double thePower);

        Result GetPulseMode(out Enumerations.Mode.LaserPulseMode theMode);

        Result GetShutterState(out LaserShutterState theState);

        Result GetStandbyState(out LaserStandbyState theState);

        Result GetTemperature(Enumerations.Type.LaserTemperatureType theType, out double theTemperature_C);

        Result GetToolParameters(out double theCurrent, out double theFrequency);

        Result SetCurrent(double theCurrent, VerifyState theVerifyState);

        Result SetFirstPulseLevel(double thePulseLevel, VerifyState theVerifyState);

        Result SetFirstPulseRamp(double thePulseRamp, VerifyState theVerifyState);

        Result SetFirstPulseSuppression(double theDuration, VerifyState theVerifyState);

        Result SetFrequency(double theFrequency, VerifyState theVerifyState);

        Result SetGateState(LaserGateState theState, VerifyState theVerifyState);

        Result SetLaserPointerState(LaserPointerState theState, VerifyState theVerifyState);

        Result SetOperatingMode(Enumerations.Type.LaserModeType theType, Enumerations.Mode.LaserOperatingMode theMode, int theModeID, VerifyState theVerifyState);

        Result SetPower(double thePower, VerifyState theVerifyState);

        Result SetPulseMode(Enumerations.Mode.LaserPulseMode theMode, VerifyState theVerifyState);

        Result SetShutterState(LaserShutterState theState, VerifyState theVerifyState);

        Result SetStandbyState(LaserStandbyState theState, VerifyState theVerifyState);

        Result SetTemperature(Enumerations.Type.LaserTemperatureType theType, double theTemperature_C, VerifyState theVerifyState);

        Result SetToolParameters(double theCurrent, double theFrequency, VerifyState theVerifyState);

        Result SkipCurrentOperation();
    }
}
