/*
 * Switches the laser's master oscillator on or off over the serial link, sets the RS232 control
 * flags, takes received serial data and watches the device status for an internal error. Both
 * oscillator setters take the same path: leave early in simulation or when disconnected, map the
 * requested state to a command, read the pilot status bits, enable RS232 control where it is
 * missing, send the command, update MasterOscillatorON, and drop the control again when switching
 * off leaves the booster off too. The serial info handler stores each received text in
 * DeviceResponse before it sets m_ManualResetEvent. CheckDeviceFaultState only reports a status
 * that differs from LastDeviceStatusID; enableAllFaultNotification resets that value to -1, so the
 * next status that is not -1 gets reported.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using LaserModeType = GALDELIO.Core.Client.IContracts.LaserModeType;
namespace GALDELIO.Core.IPGYLPB1;

/// <summary>
/// The IPG YLP-B1 ytterbium fiber laser class.
/// </summary>
#pragma warning disable SA1649 // File name must match first type name
public partial class IpgYlpB1Laser
#pragma warning restore SA1649 // File name must match first type name
{
    /// <summary>
    /// Sets the state of the optical master oscillator.
    /// The RS232 control of the master oscillator and of the booster is enabled before switching
    /// and disabled again after switching off, if the optical booster is not on.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result SetOpticalMasterOscillatorState(LaserOscillatorState theState, VerifyState theVerifyState)
    {
        Result result = Result.Succeeded;
        DeviceState deviceState;
        CommandCode code;
        int pilotStatus;
        bool statusSet;
        string response;

        try
        {
            // Each early return below calls EndLastMethod with the result it returns, so every
            // begin on those paths is matched by an end.
            BeginLastMethod(GetUtilityLastMethod(this), "SetOpticalMasterOscillatorState");

            // In simulation nothing is sent to the device and the call reports success.
            this.GetSimulationState(out deviceState);
            if (deviceState == DeviceState.Simulation)
            {
                result = Result.Succeeded;
                EndLastMethod(GetUtilityLastMethod(this), result);
                return result;
            }

            this.GetConnectionState(out deviceState);
            if (deviceState == DeviceState.Disconnected)
            {
                result = Result.DeviceNotConnected;
                EndLastMethod(GetUtilityLastMethod(this), result);
                return result;
            }

            // Only ON and OFF map to a command; any other enum value ends the call with
            // InvalidParameter before the device is touched.
            switch (theState)
            {
                case LaserOscillatorState.OFF:
                    code = CommandCode.SetMOOFF;
                    break;

                case LaserOscillatorState.ON:
                    code = CommandCode.SetMOON;
                    break;

                default:
                    result = Result.InvalidParameter;
                    EndLastMethod(GetUtilityLastMethod(this), result);
                    return result;
            }

            statusSet = false;
            // The operating mode is discarded here; only the pilot status bit field is used below.
            this.GetOperatingMode(LaserModeType.MasterOscillator, out _, out pilotStatus);

            // enable the RS232 control of the master oscillator if it is not enabled yet
            result = this.isBitSet(pilotStatus, 8, out statusSet);
            if (result == Result.Succeeded && !statusSet)
            {
                result = InvokeEnableRS232MasterOscillator(this, true);
            }

            // enable the RS232 control of the booster if it is not enabled yet
            result = this.isBitSet(pilotStatus, 10, out statusSet);
            if (result == Result.Succeeded && !statusSet)
            {
                result = InvokeEnableRS232Booster(this, true);
            }

            // A set command with no arguments; its outcome becomes the method's result whatever
            // the enabling steps above returned.
            result = this.requestDevice(code, CommandType.Set, out response, new object[0]);
            // MasterOscillatorON follows the request: on success it is true only for SetMOON, and
            // on failure it is false for either command, e.g. a failed SetMOON leaves the flag
            // false.
            if (result == Result.Succeeded)
            {
                this.MasterOscillatorON = code == CommandCode.SetMOON;
            }
            else
            {
                this.MasterOscillatorON = false;
            }

            // For SetMOOFF the flag is already false after either branch above, so in practice
            // this test depends only on the command and on OpticalBoosterON.
            if (code == CommandCode.SetMOOFF && !this.MasterOscillatorON && !this.OpticalBoosterON)
            {
                // The results of both disabling calls are ignored; result still holds the outcome
                // of the OFF request.
                InvokeEnableRS232MasterOscillator(this, false);
                InvokeEnableRS232Booster(this, false);
            }

            EndLastMethod(GetUtilityLastMethod(this), result);
        }
        catch (Exception e)
        {
            // This path shows a dialog and returns SoftwareException without calling
            // EndLastMethod.
            string message = (string)FormatErrorMessage("GALDELIO_IPGLB_YLP_1_Laser::SetOpticalMasterOscillatorState", e.Source, e.StackTrace, e.Message);
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            result = Result.SoftwareException;
        }

        return result;
    }

    /// <summary>
    /// Sets the state of the optical master oscillator without touching the RS232 control of the booster.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual Result SetOpticalMasterOscillatorStateIgnoreBooster(LaserOscillatorState theState, VerifyState theVerifyState)
    {
        // Follows the same steps as SetOpticalMasterOscillatorState, but checks only pilot status
        // bit 8 and enables or disables only the master oscillator's RS232 control.
        Result result = Result.Succeeded;
        DeviceState deviceState;
        CommandCode code;
        int pilotStatus;
        bool statusSet;
        string response;

        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), "SetOpticalMasterOscillatorState");

            this.GetSimulationState(out deviceState);
            if (deviceState == DeviceState.Simulation)
            {
                result = Result.Succeeded;
                EndLastMethod(GetUtilityLastMethod(this), result);
                return result;
            }

            this.GetConnectionState(out deviceState);
            if (deviceState == DeviceState.Disconnected)
            {
                result = Result.DeviceNotConnected;
                EndLastMethod(GetUtilityLastMethod(this), result);
                return result;
            }

            switch (theState)
            {
                case LaserOscillatorState.OFF:
                    code = CommandCode.SetMOOFF;
                    break;

                case LaserOscillatorState.ON:
                    code = CommandCode.SetMOON;
                    break;

                default:
                    result = Result.InvalidParameter;
                    EndLastMethod(GetUtilityLastMethod(this), result);
                    return result;
            }

            statusSet = false;
            this.GetOperatingMode(LaserModeType.MasterOscillator, out LaserOperatingMode op, out pilotStatus);

            // enable the RS232 control of the master oscillator if it is not enabled yet
            result = this.isBitSet(pilotStatus, 8, out statusSet);
            if (result == Result.Succeeded && !statusSet)
            {
                result = InvokeEnableRS232MasterOscillator(this, true);
            }

            // Sends the ON or OFF command; the result returned to the caller comes from this
            // request.
            result = this.requestDevice(code, CommandType.Set, out response, new object[0]);
            if (result == Result.Succeeded)
            {
                this.MasterOscillatorON = code == CommandCode.SetMOON;
            }
            else
            {
                this.MasterOscillatorON = false;
            }

            // Switching off releases the master oscillator's RS232 control only when the booster
            // is also off; the booster's control setting is never changed here.
            if (code == CommandCode.SetMOOFF && !this.MasterOscillatorON && !this.OpticalBoosterON)
            {
                InvokeEnableRS232MasterOscillator(this, false);
            }

            EndLastMethod(GetUtilityLastMethod(this), result);
        }
        catch (Exception e)
        {
            // Shows the error in a dialog and returns SoftwareException; EndLastMethod is not
            // called on this path.
            string message = (string)FormatErrorMessage("GALDELIO_IPGLB_YLP_1_Laser::SetOpticalMasterOscillatorStateIgnoreBooster", e.Source, e.StackTrace, e.Message);
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            result = Result.SoftwareException;
        }

        return result;
    }

    /// <summary>
    /// Is triggered if the serial communication has received info.
    /// </summary>
    /// <param name="sender">The sender is the serial communication.</param>
    /// <param name="e">The event arguments are the information.</param>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void m_GALDELIOSerialComm_OnInfo(object sender, InfoEventArgs e)
    {
        // Info of any other type is ignored and does not signal the event.
        if (GetInfoType(e) == InfoType.ReceivedData)
        {
            // The response is stored before the event is set, so a thread woken by the event finds
            // the new text already in place.
            this.DeviceResponse = (string)GetInfoCodeDescription(e);
            this.m_ManualResetEvent.Set();
        }
    }

    /// <summary>
    /// Switch to RS232
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public Result SwitchToRS232()
    {
        Result result = Result.Succeeded;
        try
        {
            // Runs the RS232 setup only when m_FirmwareType holds the enum's default value; any
            // other firmware type returns Succeeded without sending anything.
            if (this.m_FirmwareType != default(FirmwareType))
            {
                return result;
            }

            // Each step runs even if an earlier one failed; a failure only shows a topmost dialog,
            // and the value returned is the result of the last step, the booster disable.
            result = InvokeEnableRS232InternalTrigger(this, true);
            if (result != Result.Succeeded)
            {
                ShowMessageBoxTopMost("The RS232 internal trigger could not be enabled.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            result = InvokeEnableRs232GuideLaser(this, true);
            if (result != Result.Succeeded)
            {
                ShowMessageBoxTopMost("The RS232 control could not be enabled.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // The master oscillator and booster RS232 control are left disabled here; the
            // oscillator setters enable them again when they are needed.
            result = InvokeEnableRS232MasterOscillator(this, false);
            if (result != Result.Succeeded)
            {
                ShowMessageBoxTopMost("The RS232 master oscillator control could not be disabled.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            result = InvokeEnableRs232PowerSettings(this, true);
            if (result != Result.Succeeded)
            {
                ShowMessageBoxTopMost("The RS232 power settings could not be enabled.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Both this step and the booster step below pass false, so they disable their setting
            // where the other steps enable theirs.
            result = InvokeEnableRs232EmergencyStopPin(this, false);
            if (result != Result.Succeeded)
            {
                ShowMessageBoxTopMost("The RS232 emergency stop pin could not be disabled.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            result = InvokeEnableRs232BitstreamMode(this, true);
            if (result != Result.Succeeded)
            {
                ShowMessageBoxTopMost("The RS232 bitstream mode could not be enabled.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            result = InvokeEnableRS232Booster(this, false);
            if (result != Result.Succeeded)
            {
                ShowMessageBoxTopMost("The RS232 booster control could not be disabled.", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        catch (Exception e)
        {
            // Any exception ends the remaining steps, shows a dialog and returns
            // SoftwareException.
            string message = (string)FormatErrorMessage("GALDELIO_IPGLB_YLP_1_Laser::SwitchToRS232", e.Source, e.StackTrace, e.Message);
            MessageBox.Show(message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            result = Result.SoftwareException;
        }

        return result;
    }

    /// <summary>
    /// Checks for device fault states.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    protected override void CheckDeviceFaultState()
    {
        Result result; // Result of reading the device status
        bool BitIsSet; // Flag, if the status bit is set
        DeviceState deviceState; // the state of connected device
        int DeviceStatus; // Status of the device
        string response = string.Empty;

        // A disconnected device is not polled and no notification is sent.
        this.GetConnectionState(out deviceState);
        if (deviceState == DeviceState.Disconnected)
        {
            // device not connected
            return;
        }

        // If the status cannot be read the method returns quietly, and LastDeviceStatusID keeps
        // its old value.
        result = this.GetDeviceStatus(DeviceStatusType.ActualStatus, out DeviceStatus, out response); // the current status of the laser device
        if (result == Result.Succeeded)
        {
            // The host is notified only when the status word changes, so repeated polls with the
            // same status send nothing.
            if (DeviceStatus != this.LastDeviceStatusID)
            {
                // Bit 6 of the actual status is read as the internal error flag.
                result = this.isBitSet(DeviceStatus, 6, out BitIsSet); // the state of the internal error bit
                if (result == Result.Succeeded && BitIsSet)
                {
                    // Reports the error with a positive code while the bit is set.
                    InvokeNotifyHostApplication(this, InfoType.HardwareError, 131310000, "Internal error of the fiber laser.");
                }
                else
                {
                    // The same code negated is sent when the bit is clear or the bit test did not
                    // succeed.
                    InvokeNotifyHostApplication(this, InfoType.HardwareError, -131310000, "Internal error of the fiber laser.");
                }

                // Stored after notifying, so the next poll compares against the status just
                // reported.
                this.LastDeviceStatusID = DeviceStatus;
            }
        }
        else
        {
            // no response from device
            return;
        }
    }

    /// <summary>
    /// Enables the all fault notification.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private void enableAllFaultNotification()
    {
        // -1 differs from any other status value, so the next successful check notifies the host
        // even if the device status has not changed.
        this.LastDeviceStatusID = -1;
    }
}
