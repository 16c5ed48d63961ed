using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Interface of a GALDELIO device: connection, simulation, faults, states and operating times.
    /// </summary>
    public interface IDevice : IDeviceBase, IDeviceDiagnostics, IDeviceDeprecated
    {
        Result ConnectDevice();

        Result DisconnectDevice();

        Result GetConnectionState(out DeviceState theDeviceState);

        Result SetSimulationState(DeviceState theDeviceState);

        Result GetSimulationState(out DeviceState theDeviceState);

        Result ClearFault(int theFaultID);

        Result SetFaultMonitoringUpdateRate(double theUpdateRate_Hz);

        Result GetFaultMonitoringUpdateRate(out double theUpdateRate_Hz);

        Result GetDeviceStatus(DeviceStatusType theStatusType, out int theStatusID, out String theStatusDescription);

        Result GetDeviceWarning(DeviceWarningType theWarningType, out int theWarningID, out String theWarningDescription);

        Result GetDeviceError(DeviceErrorType theErrorType, out int theErrorID, out String theErrorDescription);

        Result GetDeviceInfo(DeviceInfoType theDeviceInfoType, out int theDeviceInfoID, out String theDeviceInfoDescription);

        Result GetOperatingTime(DeviceOperationTimeType theTimeType, out double theTime_h);
    }
}
