using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
namespace GALDELIO.Core.IPGYLPB1;

/// <summary>
/// The ILaser functions in the contract's own types. They go through the laser's functions of the
/// same meaning (gate, pilot beam, power in percent, operating mode registers); what the source
/// has no control for (current, first pulse, shutter, standby, temperature setting, tool
/// parameters, pulse mode) is not supported.
/// </summary>
public partial class IpgYlpB1Laser
{
    private static Result NotSupported(out double theValue)
    {
        theValue = 0.0;
        return Result.NOTSUPPORTED;
    }

    Result ILaser.GetCurrent(out double theCurrent) => NotSupported(out theCurrent);

    Result ILaser.GetMaxCurrent(out double theCurrent) => NotSupported(out theCurrent);

    Result ILaser.GetMinCurrent(out double theCurrent) => NotSupported(out theCurrent);

    Result ILaser.GetFirstPulseLevel(out double thePulseLevel) => NotSupported(out thePulseLevel);

    Result ILaser.GetFirstPulseRamp(out double thePulseRamp) => NotSupported(out thePulseRamp);

    Result ILaser.GetFirstPulseSuppression(out double theDuration) => NotSupported(out theDuration);

    Result ILaser.SetFirstPulseLevel(double thePulseLevel, VerifyState theVerifyState) => Result.NOTSUPPORTED;

    Result ILaser.SetFirstPulseRamp(double thePulseRamp, VerifyState theVerifyState) => Result.NOTSUPPORTED;

    Result ILaser.SetFirstPulseSuppression(double theDuration, VerifyState theVerifyState) => Result.NOTSUPPORTED;

    Result ILaser.GetGateState(out LaserGateState theState)
    {
        Result result = GetGateState(out bool bOpen);
        theState = bOpen ? LaserGateState.OPEN : LaserGateState.CLOSE;
        return result;
    }

    Result ILaser.SetGateState(LaserGateState theState, VerifyState theVerifyState) => SetGateState(theState == LaserGateState.OPEN, theVerifyState);

    Result ILaser.GetLaserPointerState(out LaserPointerState theState)
    {
        bool bOn = false;
        Result result = (Result)GetLaserPointerState(ref bOn);
        theState = bOn ? LaserPointerState.ON : LaserPointerState.OFF;
        return result;
    }

    Result ILaser.SetLaserPointerState(LaserPointerState theState, VerifyState theVerifyState) => (Result)SetLaserPointerState(theState == LaserPointerState.ON);

    Result ILaser.GetLaserType(out LaserType theType, out LaserSubType theSubType)
    {
        theType = LaserType.IPG_YLP_B1;
        theSubType = LaserSubType.NOT_AVAILABLE;
        return Result.OK;
    }

    // The power is set and read in percent of the source's power.
    Result ILaser.GetMaxPower(out double thePower)
    {
        thePower = 100.0;
        return Result.OK;
    }

    Result ILaser.GetMinPower(out double thePower)
    {
        thePower = 0.0;
        return Result.OK;
    }

    Result ILaser.GetPower(out double thePower) => GetOperatingPower(out thePower);

    Result ILaser.SetPower(double thePower, VerifyState theVerifyState) => SetOperatingPower(thePower, theVerifyState);

    Result ILaser.GetOperatingMode(Client.IContracts.Enumerations.Type.LaserModeType theType, out Client.IContracts.Enumerations.Mode.LaserOperatingMode theMode, out int theModeID)
    {
        Result result = (Result)GetOperatingMode((Client.IContracts.LaserModeType)theType, out Client.IContracts.LaserOperatingMode mode, out theModeID);
        theMode = (Client.IContracts.Enumerations.Mode.LaserOperatingMode)mode;
        return result;
    }

    Result ILaser.SetOperatingMode(Client.IContracts.Enumerations.Type.LaserModeType theType, Client.IContracts.Enumerations.Mode.LaserOperatingMode theMode, int theModeID, VerifyState theVerifyState)
        => (Result)SetOperatingMode((Client.IContracts.LaserModeType)theType, (Client.IContracts.LaserOperatingMode)theMode, theModeID, theVerifyState);

    Result ILaser.GetPulseMode(out Client.IContracts.Enumerations.Mode.LaserPulseMode theMode)
    {
        Result result = GetPulseMode(out Client.IContracts.LaserPulseMode mode);
        theMode = (Client.IContracts.Enumerations.Mode.LaserPulseMode)mode;
        return result;
    }

    Result ILaser.SetPulseMode(Client.IContracts.Enumerations.Mode.LaserPulseMode theMode, VerifyState theVerifyState) => SetPulseMode((Client.IContracts.LaserPulseMode)theMode, theVerifyState);

    Result ILaser.GetShutterState(out LaserShutterState theState)
    {
        theState = default(LaserShutterState);
        return Result.NOTSUPPORTED;
    }

    Result ILaser.SetShutterState(LaserShutterState theState, VerifyState theVerifyState) => Result.NOTSUPPORTED;

    Result ILaser.GetStandbyState(out LaserStandbyState theState)
    {
        theState = default(LaserStandbyState);
        return Result.NOTSUPPORTED;
    }

    Result ILaser.SetStandbyState(LaserStandbyState theState, VerifyState theVerifyState) => Result.NOTSUPPORTED;

    Result ILaser.SetTemperature(Client.IContracts.Enumerations.Type.LaserTemperatureType theType, double theTemperature_C, VerifyState theVerifyState) => Result.NOTSUPPORTED;

    Result ILaser.GetToolParameters(out double theCurrent, out double theFrequency)
    {
        theFrequency = 0.0;
        return NotSupported(out theCurrent);
    }

    Result ILaser.SetToolParameters(double theCurrent, double theFrequency, VerifyState theVerifyState) => Result.NOTSUPPORTED;

    // Ends a wait for the source to become ready.
    Result ILaser.SkipCurrentOperation()
    {
        AbortAsyncFunctions();
        return Result.OK;
    }
}
