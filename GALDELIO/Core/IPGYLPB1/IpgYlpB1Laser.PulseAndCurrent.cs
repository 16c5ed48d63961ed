/*
 * Serves frequency, gate, pointer and fault-rate requests for the laser, and declares pulse-mode
 * and current setters it does not support. The device-reading methods follow one pattern. They
 * open a last-method record, and in simulation they return fixed values without touching the
 * device. When disconnected they return DISCONNECTED. Otherwise they query the device or status
 * words and close the record with the result. Gate and pointer reads first test an extended
 * operating-mode bit, which decides which status word and bit to examine. Unhandled exceptions
 * raise a modal error box and become DEVICE_INTERNAL_ERR.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using Laser;
using GALDELIO.Core.Utility;
using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using DeviceStatusType = GALDELIO.Core.Client.IContracts.Enumerations.Type.DeviceStatusType;
using GALDELIO.Core.SerialComm;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser : GALDELIO.Core.Client.ClientDevice.ClientDeviceControl, Infrastructure.IPlugin, Laser.ILaserIO, ILaser, Laser.ILaserPointer, Laser.IIPG_YLP_B1
{
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public override Result SetFaultMonitoringUpdateRate(double theUpdateRate_Hz)
  {
    Result result;
    try
    {
      BeginLastMethod(GetUtilityLastMethod(this), @"SetFaultMonitoringUpdateRate");
      // Enabling runs before the rate is set, so notifications are switched on even when the rate
      // call then fails.
      enableAllFaultNotification();
      result = SetFaultMonitoringRate(this, theUpdateRate_Hz);
      EndLastMethod(GetUtilityLastMethod(this), result);
    }
    catch (Exception ex)
    {
      // On this path EndLastMethod is skipped, so the last-method record opened above is left
      // without a result.
      string exception = (string) FormatErrorMessage(@"SetFaultMonitoringUpdateRate failed with unhandled exception {0} ({1}).{2}", GetExceptionSource(ex), GetExceptionStackTrace(ex), GetExceptionMessage(ex));
      ShowMessage(exception, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      result = Result.DEVICE_INTERNAL_ERR;
    }
    return result;
  }
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public virtual Result GetPulseMode(out LaserPulseMode theMode) {
    // The out parameter has to be assigned before returning, so it gets the enum default.
    theMode = default(LaserPulseMode);
    return Result.NOTSUPPORTED;
  }
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public virtual Result SetCurrent(double theCurrent, State.VerifyState theVerifyState) {
    return Result.NOTSUPPORTED;
  }
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public virtual Result SetPulseMode(LaserPulseMode theMode, State.VerifyState theVerifyState) {
    return Result.NOTSUPPORTED;
  }
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public virtual Result GetFrequency(out double theFrequency)
  {
    Result result;
    State.DeviceState pState;
    string strResponse = null;
    double frequency = 0.0;
    theFrequency = 0.0;
    try
    {
      BeginLastMethod(GetUtilityLastMethod(this), @"GetFrequency");
      base.GetSimulationState(out pState);
      if (pState == State.DeviceState.SIMULATION)
      {
        theFrequency = 100000.0;
        result = Result.SUCCESS;
        EndLastMethod(GetUtilityLastMethod(this), result);
        return result;
      }
      base.GetConnectionState(out pState);
      if (pState == State.DeviceState.DISCONNECTED)
      {
        result = Result.DISCONNECTED;
        EndLastMethod(GetUtilityLastMethod(this), result);
        return result;
      }
      result = requestDevice(CommandCode.ReadPRRMonitor, CommandType.Read, out strResponse, new object[0]);
      if (result == Result.SUCCESS)
      {
        // The reply is parsed with the invariant format, so "25000.5" yields 25000.5 whatever the
        // UI culture is. An unparsable reply such as "abc" leaves theFrequency at 0.0, yet the
        // result stays SUCCESS.
        if (double.TryParse(strResponse, NumberStyles.Float, (IFormatProvider) GetInvariantNumberFormat(), out frequency))
        {
          theFrequency = frequency;
        }
      }
      // Only a failed request is reported through SendError; a parse failure is silent.
      if (result != Result.SUCCESS)
      {
        SendError(@"GetFrequency: reading the frequency failed.", (int)result);
      }
      EndLastMethod(GetUtilityLastMethod(this), result);
    }
    catch (Exception ex)
    {
      string exception = (string) FormatErrorMessage(@"GetFrequency failed with unhandled exception {0} ({1}).{2}", GetExceptionSource(ex), GetExceptionStackTrace(ex), GetExceptionMessage(ex));
      ShowMessage(exception, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      result = Result.DEVICE_INTERNAL_ERR;
    }
    return result;
  }
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public virtual Result GetGateState(out bool bOpen)
  {
    Result result;
    State.DeviceState pState;
    int laserStatus = 0;
    int laserModeBits = 0;
    bool isSet = false;
    bool bExtendedMode = false;
    bOpen = false;
    try
    {
      BeginLastMethod(GetUtilityLastMethod(this), @"GetGateState");
      base.GetSimulationState(out pState);
      if (pState == State.DeviceState.SIMULATION)
      {
        bOpen = false;
        result = Result.SUCCESS;
        EndLastMethod(GetUtilityLastMethod(this), result);
        return result;
      }
      base.GetConnectionState(out pState);
      if (pState == State.DeviceState.DISCONNECTED)
      {
        result = Result.DISCONNECTED;
        EndLastMethod(GetUtilityLastMethod(this), result);
        return result;
      }
      LaserOperatingMode operatingMode;
      // The result of GetOperatingMode is not checked; only the mode bits it returns are used.
      GetOperatingMode(LaserModeType.EXTENDED, out operatingMode, out laserModeBits);
      // Mode bit 10 selects extended mode. For example, with it set the control status word's bit
      // 11 decides; with it clear the machine status word's bit 10 decides.
      result = isBitSet(laserModeBits, 10, out isSet);
      // A failed bit test here falls through as non-extended, and its result is overwritten by the
      // status read that follows.
      if (result == Result.SUCCESS && isSet)
      {
        bExtendedMode = true;
      }
      string statusText;
      if (bExtendedMode)
      {
        result = GetDeviceStatus(DeviceStatusType.LASER_CONTROL_STATUS, out laserStatus, out statusText);
        if (result == Result.SUCCESS)
        {
          result = isBitSet(laserStatus, 11, out isSet);
          if (result == Result.SUCCESS && isSet)
          {
            bOpen = true;
          }
        }
      }
      else
      {
        result = GetDeviceStatus(DeviceStatusType.LASER_MACHINE_STATUS, out laserStatus, out statusText);
        if (result == Result.SUCCESS)
        {
          result = isBitSet(laserStatus, 10, out isSet);
          if (result == Result.SUCCESS && isSet)
          {
            bOpen = true;
          }
        }
      }
      // The status read or the final bit test is what can reach this report, because the mode-bit
      // result was already replaced.
      if (result != Result.SUCCESS)
      {
        SendError(@"GetGateState: reading the gate state failed.", (int)result);
      }
      EndLastMethod(GetUtilityLastMethod(this), result);
    }
    catch (Exception ex)
    {
      string exception = (string) FormatErrorMessage(@"GetGateState failed with unhandled exception {0} ({1}).{2}", GetExceptionSource(ex), GetExceptionStackTrace(ex), GetExceptionMessage(ex));
      ShowMessage(exception, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      result = Result.DEVICE_INTERNAL_ERR;
    }
    return result;
  }
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public virtual int GetLaserPointerState(ref bool bOn)
  {
    Result result = Result.DEVICE_ERR;
    int res = 0;       
    bOn = false;
    try
    {
      BeginLastMethod(GetUtilityLastMethod(this), @"GetLaserPointerState");
      State.DeviceState pState;
      int laserStatus = 0;
      int laserModeBits = 0;
      bool isSet = false;
      bool bExtendedMode = false;
      base.GetSimulationState(out pState);
      if (pState == State.DeviceState.SIMULATION)
      {
        // Simulation reports the pointer as on and returns 0 directly.
        bOn = true;
        EndLastMethod(GetUtilityLastMethod(this), result);
        return 0;
      }
      base.GetConnectionState(out pState);
      if (pState == State.DeviceState.DISCONNECTED)
      {
        EndLastMethod(GetUtilityLastMethod(this), result);
        // The disconnected code is returned as an int, while the log is closed with the initial
        // DEVICE_ERR value.
        return (int)Result.DISCONNECTED;
      }

      LaserOperatingMode operatingMode;
      GetOperatingMode(LaserModeType.EXTENDED, out operatingMode, out laserModeBits);
      result = isBitSet(laserModeBits, 7, out isSet);
      if (result == Result.SUCCESS && isSet)
      {
        bExtendedMode = true;
      }

      string statusText;
      if (bExtendedMode)
      {
        result = GetDeviceStatus(DeviceStatusType.LASER_CONTROL_STATUS, out laserStatus, out statusText);
        if (result == Result.SUCCESS)
        {
          result = isBitSet(laserStatus, 9, out isSet);
          if (result == Result.SUCCESS && isSet)
          {
            bOn = true;
          }
        }
      }
      else
      {
        result = GetDeviceStatus(DeviceStatusType.LASER_MACHINE_STATUS, out laserStatus, out statusText);
        if (result == Result.SUCCESS)
        {
          result = isBitSet(laserStatus, 8, out isSet);
          if (result == Result.SUCCESS && isSet)
          {
            bOn = true;
          }
        }
      }

      // Unlike GetGateState, a failure here is not sent through SendError; it is only returned as
      // its numeric code.
      EndLastMethod(GetUtilityLastMethod(this), result);
      res = (int)result;
    }
    catch (Exception ex)
    {
      string exception = (string) FormatErrorMessage(@"GetLaserPointerState failed with unhandled exception {0} ({1}).{2}", GetExceptionSource(ex), GetExceptionStackTrace(ex), GetExceptionMessage(ex));
      ShowMessage(exception, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      res = (int)Result.DEVICE_INTERNAL_ERR;
    }
    return res;
  }
  
  [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
  public virtual Result GetMaxFrequency(out double theFrequency)
  {
    Result result;
    State.DeviceState pState;
    double dUpperFrequency = 0.0;
    theFrequency = 0.0;
    try
    {
      BeginLastMethod(GetUtilityLastMethod(this), @"GetMaxFrequency");
      base.GetSimulationState(out pState);
      if (pState == State.DeviceState.SIMULATION)
      {
        // Simulation returns 100000.0, the same value GetFrequency simulates, so simulated
        // frequency equals the simulated maximum.
        theFrequency = 100000.0;
        result = Result.SUCCESS;
        EndLastMethod(GetUtilityLastMethod(this), result);
        return result;
      }
      base.GetConnectionState(out pState);
      if (pState == State.DeviceState.DISCONNECTED)
      {
        result = Result.DISCONNECTED;
        EndLastMethod(GetUtilityLastMethod(this), result);
        return result;
      }
      double dLowerFrequency;
      // If the range query fails, theFrequency stays 0.0 and the failing result is returned
      // without a SendError report.
      result = getPRRRange(out dLowerFrequency, out dUpperFrequency);
      if (result == Result.SUCCESS)
      {
        theFrequency = dUpperFrequency;
      }
      EndLastMethod(GetUtilityLastMethod(this), result);
    }
    catch (Exception ex)
    {
      string exception = (string) FormatErrorMessage(@"GetMaxFrequency failed with unhandled exception {0} ({1}).{2}", GetExceptionSource(ex), GetExceptionStackTrace(ex), GetExceptionMessage(ex));
      ShowMessage(exception, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      result = Result.DEVICE_INTERNAL_ERR;
    }
    return result;
  }
}
