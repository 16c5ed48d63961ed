/*
 * Changes single bits in the laser's RS232 selector word, reads a latched power value, saves
 * parameters and switches the optical booster. Each selector method reads the whole word with
 * GetOperatingMode, sets or clears one bit and writes the whole word back through
 * InvokeSetOperatingMode with verification, so the other bits stay as they were. The device-access
 * methods share one pattern: BeginLastMethod, a simulation shortcut, a connection check, then
 * requestDevice and EndLastMethod. Exceptions are shown in a message box and returned as
 * DeviceAccessError. SetOpticalBoosterState combines both: it enables RS232 control where bits are
 * clear before sending the booster command, and may release that control after switching off.
 */
using System;
using System.Windows.Forms;
using Laser;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.IPGYLPB1;

using Infrastructure;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, ILaser, ILaserPointer, IIPG_YLP_B1
{
    #region RS232 Selector Methods

    /// <summary>
    /// Enables or disables RS232 control of the guide laser.
    /// Parameter: IsEnabled
    /// BITMASK 128
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual Result EnableRS232GuideLaser(bool IsEnabled)
    {
        Result theReturnResult;
        int theStatus, theNewStatus;
        LaserOperatingMode theMode;

        theStatus = 0;
        theNewStatus = 0;

        // Read
        theReturnResult = (Result)GetOperatingMode(LaserModeType.RS232Selector, out theMode, out theStatus);
        // A failed read returns at once, so a word built from the zero default is never written.
        if (theReturnResult != Result.OK)
        {
            return theReturnResult;
        }

        // Coding
        if (IsEnabled == true)
        {
            // OR sets only this bit and keeps the rest; for example, status 768 | 128 gives 896.
            theNewStatus = theStatus | 128;
        }
        else
        {
            // AND with the complement clears only this bit; for example, 896 & ~128 gives 768. If
            // the bit is already clear, the same word is written back.
            theNewStatus = theStatus & ~128;
        }

        // Write
        theReturnResult = (Result)InvokeSetOperatingMode(this, LaserModeType.RS232Selector, LaserOperatingMode.RS232_CMD4, theNewStatus, VerifyState.Verify);

        // The result of the write-and-verify call is passed straight to the caller.
        return theReturnResult;

    }


    /// <summary>
    /// Sets the optical master oscillator On/off.
    /// Parameter: IsEnabled
    /// BITMASK 256
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual Result EnableRS232OpticalMasterOscillator(bool IsEnabled)
    {
        Result theReturnResult;
        int theStatus, theNewStatus;
        LaserOperatingMode theMode;

        theStatus = 0;
        theNewStatus = 0;

        // Read
        theReturnResult = (Result)GetOperatingMode(LaserModeType.RS232Selector, out theMode, out theStatus);
        // As in the guide-laser method, a failed read stops the method before anything is written.
        if (theReturnResult != Result.OK)
        {
            return theReturnResult;
        }

        // Coding
        if (IsEnabled == true)
        {
            // Keeps the other selector bits; for example, a status of 128 (guide laser bit) | 256
            // gives 384.
            theNewStatus = theStatus | 256;
        }
        else
        {
            // For example, 384 & ~256 gives 128, which leaves the guide laser bit in place.
            theNewStatus = theStatus & ~256;
        }

        // Write
        theReturnResult = (Result)InvokeSetOperatingMode(this, LaserModeType.RS232Selector, LaserOperatingMode.RS232_CMD4, theNewStatus, VerifyState.Verify);

        return theReturnResult;

    }

    /// <summary>
    /// Sets the power settings.
    /// Parameter: IsEnabled
    /// BITMASK 512
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual Result EnableRS232PowerSettings(bool IsEnabled)
    {
        Result theReturnResult;
        int theStatus, theNewStatus;
        LaserOperatingMode theMode;

        theStatus = 0;
        theNewStatus = 0;

        // Read
        theReturnResult = (Result)GetOperatingMode(LaserModeType.RS232Selector, out theMode, out theStatus);
        // A failed read returns its result unchanged and skips the write.
        if (theReturnResult != Result.OK)
        {
            return theReturnResult;
        }

        // Coding
        if (IsEnabled == true)
        {
            // For example, status 256 | 512 gives 768, so the oscillator bit is kept.
            theNewStatus = theStatus | 512;
        }
        else
        {
            // For example, 640 & ~512 gives 128.
            theNewStatus = theStatus & ~512;
        }

        // Write
        theReturnResult = (Result)InvokeSetOperatingMode(this, LaserModeType.RS232Selector, LaserOperatingMode.RS232_CMD4, theNewStatus, VerifyState.Verify);

        return theReturnResult;

    }


    /// <summary>
    /// Sets the optical booster on/off
    /// Parameter: IsEnabled
    /// BITMASK 1024
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual Result EnableRS232OpticalBooster(bool IsEnabled)
    {
        Result theReturnResult;
        int theStatus, theNewStatus;
        LaserOperatingMode theMode;

        theStatus = 0;
        theNewStatus = 0;

        // Read
        theReturnResult = (Result)GetOperatingMode(LaserModeType.RS232Selector, out theMode, out theStatus);
        // A failed read returns before any write is made.
        if (theReturnResult != Result.OK)
        {
            return theReturnResult;
        }

        // Coding
        if (IsEnabled == true)
        {
            // For example, status 256 | 1024 gives 1280, so the oscillator and booster bits are
            // both set.
            theNewStatus = theStatus | 1024;
        }
        else
        {
            // For example, 1280 & ~1024 gives 256, so only the oscillator bit is left.
            theNewStatus = theStatus & ~1024;
        }

        // Write
        theReturnResult = (Result)InvokeSetOperatingMode(this, LaserModeType.RS232Selector, LaserOperatingMode.RS232_CMD4, theNewStatus, VerifyState.Verify);

        return theReturnResult;

    }

    #endregion

    /// <summary>
    /// Gets the latched power at the output of the Laser Objective.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual Result GetLatchedPower(out int thePower_steps)
    {
        Result theReturnResult;
        DeviceState theConnectionState;
        string theAnswer;

        thePower_steps = 0;

        try
        {
            // Starts the last-method trace; the simulation return and the normal end each close it
            // with EndLastMethod.
            BeginLastMethod(GetUtilityLastMethod(this), "LPKFIPGYLPB1.GetLatchedPower()");

            // Simulation
            GetSimulationState(out theConnectionState);
            // In simulation the method reports OK with a fixed 255 steps and never contacts the
            // device.
            if (theConnectionState == DeviceState.Simulation)
            {
                // Simulation.
                theReturnResult = Result.OK;
                thePower_steps = 255;
                EndLastMethod(GetUtilityLastMethod(this), theReturnResult);
                return theReturnResult;
            }


            // Connected
            GetConnectionState(out theConnectionState);
            // The connection is checked only after the simulation check, so a simulated device
            // needs no connection.
            if (theConnectionState != DeviceState.Connected)
            {
                theReturnResult = Result.DeviceConnectionError;
            }
            else
            { // Read power [number of steps]
                theReturnResult = requestDevice(CommandCode.ReadReadLatchedPower, CommandType.Read, out theAnswer);
                if (theReturnResult == Result.OK)
                {
                    // The TryParse result is not checked, so an answer that is not an integer
                    // leaves thePower_steps at 0 while the result stays OK.
                    Int32.TryParse(theAnswer, out thePower_steps);
                }
            }

            EndLastMethod(GetUtilityLastMethod(this), theReturnResult);
        }

        catch (Exception theException)
        {
            // Any exception inside the try block, including one from the device calls, is shown to
            // the user in a modal dialog. It is then mapped to DeviceAccessError.
            string disp = "While accessing the device an exception occurred:" + "\n" + theException.Source + "\n" + theException.StackTrace + "\n" + theException.Message;
            MessageBox.Show(disp, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            theReturnResult = Result.DeviceAccessError;
        }

        return theReturnResult;

    }


    /// <summary>
    /// Saves the active laser parameters to persistent memory of the laser power supply 
    /// and makes them the startup state after power-up.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public virtual Result SaveParameters()
    {
        Result theReturnResult;
        DeviceState theConnectionState;


        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), "LPKFIPGYLPB1.SaveParameters()");

            // Simulation
            GetSimulationState(out theConnectionState);
            // In simulation the method returns OK without sending the save command.
            if (theConnectionState == DeviceState.Simulation)
            {
                // Simulation.
                theReturnResult = Result.OK;
                EndLastMethod(GetUtilityLastMethod(this), theReturnResult);
                return theReturnResult;
            }

            // Undefined is only a starting value; both branches below replace it.
            theReturnResult = Result.Undefined;

            // Connected
            GetConnectionState(out theConnectionState);
            if (theConnectionState != DeviceState.Connected)
            {
                theReturnResult = Result.DeviceConnectionError;
            }
            else
            {

                string theAnswer;

                // Write
                theReturnResult = requestDevice(CommandCode.SetSaveParameters, CommandType.Set, out theAnswer);
            }

            // Closes the trace with the connection error or the device's answer to the save
            // command.
            EndLastMethod(GetUtilityLastMethod(this), theReturnResult);
        }

        catch (Exception theException)
        {
            string disp = "While accessing the device an exception occurred:" + "\n" + theException.Source + "\n" + theException.StackTrace + "\n" + theException.Message;
            MessageBox.Show(disp, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            theReturnResult = Result.DeviceAccessError;
        }

        return theReturnResult;

    }

    #region DETO Methods

    /// <summary>
    /// Sets the laser booster state.
    /// RS232 control of the master oscillator and the booster is enabled before switching
    /// and disabled again after switching the booster off.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result SetOpticalBoosterState(LaserBoosterState theState, GALDELIO.Core.Client.IContracts.Enumerations.State.VerifyState theVerifyState)
    {
        Result theReturnResult;
        DeviceState theConnectionState;
        // The default code is never sent: for an invalid state the switch sets ValueOutOfRange,
        // and the Undefined check then skips the write.
        CommandCode theCommandCode = default(CommandCode);

        Int32 theActual;
        Boolean theState_b;

        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), "LPKFIPGYLPB1.SetOpticalBoosterState()");

            // Simulation
            GetSimulationState(out theConnectionState);
            if (theConnectionState == DeviceState.Simulation)
            {
                // Simulation.
                theReturnResult = Result.OK;
                EndLastMethod(GetUtilityLastMethod(this), theReturnResult);
                return theReturnResult;

            }

            // Undefined works as a marker: only a valid booster state leaves it unchanged, and the
            // check after the switch uses that to go on.
            theReturnResult = Result.Undefined;

            // Connected
            GetConnectionState(out theConnectionState);
            if (theConnectionState != DeviceState.Connected)
            {
                theReturnResult = Result.DeviceConnectionError;
            }

            else
            {
                string theAnswer;

                // Coding
                switch (theState)
                {
                    case LaserBoosterState.OFF:
                        theCommandCode = CommandCode.SetBoosterOFF;
                        break;

                    case LaserBoosterState.ON:
                        theCommandCode = CommandCode.SetBoosterON;
                        break;

                    default:
                        // Any LaserBoosterState other than OFF or ON is rejected as
                        // ValueOutOfRange, and no command is sent.
                        theReturnResult = Result.ValueOutOfRange;
                        break;
                }

                if (theReturnResult == Result.Undefined)
                {
                    // Enable RS232 control of master oscillator and booster
                    LaserOperatingMode theMode;
                    theState_b = false;
                    // The return value here is not checked; theActual holds whatever
                    // GetOperatingMode wrote to it, and the bit tests below use that value.
                    GetOperatingMode(LaserModeType.RS232Selector, out theMode, out theActual);

                    // The master oscillator enable call is made only when isBitSet succeeds and
                    // reports bit 8 as clear; if the bit is already set, nothing is sent.
                    theReturnResult = isBitSet(theActual, 8, out theState_b);
                    if (theReturnResult == Result.OK && theState_b == false)
                    {
                        theReturnResult = InvokeEnableRS232MasterOscillator(this, true);
                    }

                    // This reassignment replaces the result of the oscillator enable call, so a
                    // failure there does not stop the booster command.
                    theReturnResult = isBitSet(theActual, 10, out theState_b);
                    if (theReturnResult == Result.OK && theState_b == false)
                    {
                        theReturnResult = InvokeEnableRS232Booster(this, true);
                    }

                    // Write
                    theReturnResult = requestDevice(theCommandCode, CommandType.Set, out theAnswer);

                    // OpticalBoosterON becomes true only when the ON command succeeds; any OFF
                    // command or a failed ON leaves it false.
                    OpticalBoosterON = (theReturnResult == Result.OK) && (theCommandCode == CommandCode.SetBoosterON);

                    // Release RS232 control when nothing is switched on any more
                    if ((theCommandCode == CommandCode.SetBoosterOFF) && !MasterOscillatorON && !OpticalBoosterON)
                    {
                        // RS232 control is released only on an OFF command while
                        // MasterOscillatorON is also false. Switching the booster off while the
                        // oscillator runs keeps control, and the results of these two calls are
                        // not used.
                        InvokeEnableRS232MasterOscillator(this, false);
                        InvokeEnableRS232Booster(this, false);
                    }
                }
            }

            EndLastMethod(GetUtilityLastMethod(this), theReturnResult);
        }

        catch (Exception theException)
        {
            string disp = "While accessing the device an exception occurred:" + "\n" + theException.Source + "\n" + theException.StackTrace + "\n" + theException.Message;
            MessageBox.Show(disp, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
            theReturnResult = Result.DeviceAccessError;
        }

        // Returns the booster command result, ValueOutOfRange, a connection error or
        // DeviceAccessError; results of the enable calls are not returned.
        return theReturnResult;

    }

    #endregion
}
