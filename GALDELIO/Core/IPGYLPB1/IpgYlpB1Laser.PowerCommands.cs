/*
 * Sends operating-mode, output-power and laser-enable commands to the laser through requestDevice,
 * and sets single bits in the device's Cut-mode flag word. Each public command first calls
 * BeginLastMethod, then returns NoError without contacting the device when it is in simulation, or
 * Device_NotConnected when it is disconnected, and ends by calling EndLastMethod with the result.
 * The last power value applied is cached in m_fOldPow, which is read and written under
 * Lock/Unlock, so that repeating the same power skips the device round trip. ClearCache resets
 * that cache. The flag helpers read the current flags with GetOperatingMode and write them back
 * through SetOperatingMode.
 */
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using Infrastructure;
using System;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Windows.Forms;
using Laser;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, ILaser, ILaserPointer, IIPG_YLP_B1
{
    /// <summary>
    /// Returns the Result as an int. Cut maps to SetOperatingMode3 and Mark to SetOperatingMode4.
    /// Any other type returns Laser_InvalidModeType before a request is sent. Only theModeID is
    /// passed to the device as the command parameter.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual int SetOperatingMode(LaserModeType theType, LaserOperatingMode theMode, int theModeID, VerifyState theVerifyState)
    {
        Result result = Result.Local_Error;
        DeviceState deviceState;
        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), ResourceStrings.Messages.eddZd7xLc(7038));
            base.GetSimulationState(out deviceState);
            if (DeviceState.Simulation == deviceState)
            {
                result = Result.NoError;
                EndLastMethod(GetUtilityLastMethod(this), result);
                return (int) result;
            }
            base.GetConnectionState(out deviceState);
            if (DeviceState.Disconnected == deviceState)
            {
                result = Result.Device_NotConnected;
                EndLastMethod(GetUtilityLastMethod(this), result);
                return (int) result;
            }
            CommandCode code;
            switch (theType)
            {
                case LaserModeType.Cut:
                    code = CommandCode.SetOperatingMode3;
                    break;

                case LaserModeType.Mark:
                    code = CommandCode.SetOperatingMode4;
                    break;

                default:
                    result = Result.Laser_InvalidModeType;
                    EndLastMethod(GetUtilityLastMethod(this), result);
                    return (int) result;
            }
            string response;
            result = requestDevice(code, CommandType.Set, out response, new object[] { theModeID });
            EndLastMethod(GetUtilityLastMethod(this), result);
        }
        catch (Exception exception)
        {
            // On an exception, a modal message box is shown and Local_Exception is returned
            // without EndLastMethod being called.
            string msg = string.Format(ResourceStrings.Messages.eddZd7xLc(7074), GetExceptionSource(exception), GetExceptionStackTrace(exception), GetExceptionMessage(exception));
            MessageBox.Show(msg, ResourceStrings.Messages.eddZd7xLc(7140), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return (int) Result.Local_Exception;
        }
        return (int) result;
    }

    /// <summary>
    /// Reads the cached power under the shared lock so that it is never read part-way through a
    /// write from SetOldPow or ClearCache.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private double GetOldPow()
    {
        double oldPower;
        Lock();
        try
        {
            oldPower = this.m_fOldPow;
        }
        finally
        {
            Unlock();
        }
        return oldPower;
    }

    /// <summary>
    /// Stores the last power the device accepted. SetOperatingPower calls it only after the
    /// request, and any verification, returned NoError.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void SetOldPow(double p)
    {
        Lock();
        try
        {
            this.m_fOldPow = p;
        }
        finally
        {
            Unlock();
        }
    }

    /// <summary>
    /// Power-control input and operating power are the same device command here, so the value goes
    /// straight to SetOperatingPower.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Result SetPowerControlInput(double fPCIVal, VerifyState theVerifyState)
    {
        return this.SetOperatingPower(fPCIVal, theVerifyState);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Result SetOperatingPower(double thePower_Percent, VerifyState theVerifyState)
    {
        Result result = Result.Local_Error;
        try
        {
            double epsilon = 0.000001;
            // If the value matches the last power applied within 1e-6, NoError is returned at
            // once. This skips BeginLastMethod, the simulation and connection checks, and the
            // device request.
            if (Math.Abs(this.GetOldPow() - thePower_Percent) < epsilon)
            {
                return Result.NoError;
            }
            BeginLastMethod(GetUtilityLastMethod(this), ResourceStrings.Messages.eddZd7xLc(7204));
            DeviceState deviceState;
            base.GetSimulationState(out deviceState);
            if (DeviceState.Simulation == deviceState)
            {
                result = Result.NoError;
                EndLastMethod(GetUtilityLastMethod(this), result);
                return result;
            }
            base.GetConnectionState(out deviceState);
            if (DeviceState.Disconnected == deviceState)
            {
                result = Result.Device_NotConnected;
                EndLastMethod(GetUtilityLastMethod(this), result);
                return result;
            }
            object[] p = { thePower_Percent };
            string response;
            result = this.requestDevice(CommandCode.SetOperatingPower, CommandType.Set, out response, p);
            if (result == Result.NoError && VerifyState.Verify == theVerifyState)
            {
                // The allowed error is 10% of the requested value. For 50% the tolerance is 5.0,
                // so any read-back between 45 and 55 passes.
                double tolerancePercent = 10.0;
                double tolerance = thePower_Percent / 100.0 * tolerancePercent;
                double pow;
                this.GetOperatingPower(out pow);
                // Reads the power back up to five more times, 100 ms apart, giving roughly 500 ms
                // at most. If the read-back is still outside tolerance, the result becomes
                // Laser_PowerVerificationFailed.
                int timeout = 5;
                int delay = 100;
                int retries = 0;
                while (Math.Abs(pow - thePower_Percent) > tolerance)
                {
                    Thread.Sleep(delay);
                    this.GetOperatingPower(out pow);
                    retries++;
                    if (retries >= timeout)
                    {
                        result = Result.Laser_PowerVerificationFailed;
                        string msg = string.Format(ResourceStrings.Messages.eddZd7xLc(7224), retries, thePower_Percent, pow, tolerance);
                        SendError(msg, (int) result);
                        break;
                    }
                }
            }
            EndLastMethod(GetUtilityLastMethod(this), result);
            // On any failure the cache is left unchanged, so a retry with the same value is not
            // short-circuited by the cache check.
            if (result != Result.NoError)
            {
                SendError(ResourceStrings.Messages.eddZd7xLc(7418), (int) result);
                return result;
            }
            SetOldPow(thePower_Percent);
        }
        catch (Exception exception)
        {
            string msg = string.Format(ResourceStrings.Messages.eddZd7xLc(7472), GetExceptionSource(exception), GetExceptionStackTrace(exception), GetExceptionMessage(exception));
            MessageBox.Show(msg, ResourceStrings.Messages.eddZd7xLc(7538), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return Result.Local_Exception;
        }
        return result;
    }

    /// <summary>
    /// Setting both cached values to -1 means that the next SetOperatingPower call with any
    /// non-negative percentage differs by at least 1 from the cache. That call therefore always
    /// reaches the device.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Result ClearCache()
    {
        Lock();
        try
        {
            this.m_fOldFreq = -1.0;
            this.m_fOldPow = -1.0;
        }
        finally
        {
            Unlock();
        }
        return Result.NoError;
    }

    /// <summary>
    /// Enabling maps to the optical master oscillator: true turns it ON and false turns it OFF,
    /// with theVerifyState passed through. Unlike the two methods above, an exception here is
    /// reported through SendError rather than a message box.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Result EnableLaser(bool bEnable, VerifyState theVerifyState)
    {
        Result result = Result.Local_Error;
        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), ResourceStrings.Messages.eddZd7xLc(7602));
            DeviceState deviceState;
            base.GetSimulationState(out deviceState);
            if (DeviceState.Simulation == deviceState)
            {
                result = Result.NoError;
                EndLastMethod(GetUtilityLastMethod(this), result);
                return result;
            }
            base.GetConnectionState(out deviceState);
            if (DeviceState.Disconnected == deviceState)
            {
                result = Result.Device_NotConnected;
                EndLastMethod(GetUtilityLastMethod(this), result);
                return result;
            }
            LaserOscillatorState opticalMasterOscillatorState = bEnable ? LaserOscillatorState.ON : LaserOscillatorState.OFF;
            result = SetOpticalMasterOscillatorState(opticalMasterOscillatorState, theVerifyState);
            if (result != Result.NoError)
            {
                SendError(ResourceStrings.Messages.eddZd7xLc(7628), (int) result);
            }
            EndLastMethod(GetUtilityLastMethod(this), result);
        }
        catch (Exception exception)
        {
            string msg = string.Format(ResourceStrings.Messages.eddZd7xLc(7688), GetExceptionSource(exception), GetExceptionStackTrace(exception), GetExceptionMessage(exception));
            SendError(msg, (int) Result.Local_Exception);
            return Result.Local_Exception;
        }
        return result;
    }

    /// <summary>
    /// Reads the current Cut-mode flags and changes only bit 2 (value 4). It then writes the flags
    /// back with verification. If the read fails, that error is returned and nothing is written.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Result EnableRS232InternalTrigger(bool IsEnabled)
    {
        int operatingModeFlags;
        Result result = (Result) this.GetOperatingMode(LaserModeType.Cut, out LaserOperatingMode mode, out operatingModeFlags);
        if (result != Result.NoError)
        {
            return result;
        }
        // Masking with -5, which is ~4, clears bit 2 and keeps every other bit. For example, flags
        // 19 stay 19, then become 23 when IsEnabled is true.
        int newFlags = operatingModeFlags & -5;
        if (IsEnabled)
        {
            newFlags |= 4;
        }
        return (Result) this.SetOperatingMode(LaserModeType.Cut, LaserOperatingMode.InternalTrigger, newFlags, VerifyState.Verify);
    }

    /// <summary>
    /// Works on bit 4 (value 16) of the same Cut-mode flag word, using the same read-modify-write
    /// as the trigger helper.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Result EnableRS232EmergencyStopPin(bool IsEnabled)
    {
        int operatingModeFlags;
        Result result = (Result) this.GetOperatingMode(LaserModeType.Cut, out LaserOperatingMode mode, out operatingModeFlags);
        if (result != Result.NoError)
        {
            return result;
        }
        // The default path sets 0x10. When IsEnabled is true, the bit is cleared instead from the
        // original flags with ~16. For flags 3, disabling gives 19 and enabling gives 3.
        int newFlags = operatingModeFlags | 0x10;
        if (IsEnabled)
        {
            newFlags = operatingModeFlags & -17;
        }
        return (Result) this.SetOperatingMode(LaserModeType.Cut, LaserOperatingMode.InternalTrigger, newFlags, VerifyState.Verify);
    }

    /// <summary>
    /// Works on bit 5 (value 32) of the Cut-mode flags. Disabling clears it with ~32 and enabling
    /// sets 0x20, and both start from the flags just read.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public virtual Result EnableRS232BitstreamMode(bool IsEnabled)
    {
        int operatingModeFlags;
        Result result = (Result) this.GetOperatingMode(LaserModeType.Cut, out LaserOperatingMode mode, out operatingModeFlags);
        if (result != Result.NoError)
        {
            return result;
        }
        int newFlags = operatingModeFlags & -33;
        if (IsEnabled)
        {
            newFlags = operatingModeFlags | 0x20;
        }
        return (Result) this.SetOperatingMode(LaserModeType.Cut, LaserOperatingMode.InternalTrigger, newFlags, VerifyState.Verify);
    }
}
