/*
 * Reads information, status words and warnings from an IPG YLP-B1 laser. Each public method
 * follows the same path: it opens tracing with BeginLastMethod, returns canned values when the
 * simulation state casts to 300, and returns DeviceNotConnected when the connection state is
 * Disconnected. Otherwise it sends one read command through requestDevice and parses the reply as
 * an integer. GetDeviceWarning builds on GetDeviceStatus: it reads the extended status word and
 * turns selected bits into newline-separated warning texts. Any exception is shown in a modal
 * error box and reported as InternalError.
 */
using System;
using System.Windows.Forms;
using Infrastructure;
using Laser;
using GALDELIO.Core;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using Infrastructure;
using GALDELIO.Core.SerialComm;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, ILaser, ILaserPointer, IIPG_YLP_B1
{
        /// <summary>
        /// Only DeviceInfoType.NumberOfPulses is served; it reads the counter from the device and
        /// returns it as the ID with a fixed description. Every other type gives InvalidParameter.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result GetDeviceInfo(DeviceInfoType theDeviceInfoType, out int theDeviceInfoID, out string theDeviceInfoDescription)
        {
            Result result = Result.Ok;
            DeviceState state = DeviceState.Unknown;
            // The out parameters are set before the try block, so callers get 0 and an empty
            // string on every early return and after an exception.
            theDeviceInfoID = 0;
            theDeviceInfoDescription = string.Empty;

            try
            {
                BeginLastMethod(GetUtilityLastMethod(this), "GetDeviceInfo: Called ..");
                // From here every branch overwrites result, so the initial Ok only survives if an
                // exception is thrown before this point.
                result = Result.UnknownError;

                // In simulation (state 300) no command is sent: the caller gets the fixed ID 12345
                // and a resource text, and the result is Ok.
                base.GetSimulationState(out state);
                if (300 == (int)state)
                {
                    theDeviceInfoID = 12345;
                    theDeviceInfoDescription = GALDELIOResources.STR_CURRENT_ERROR_CODE;
                    result = Result.Ok;
                    EndLastMethod(GetUtilityLastMethod(this), result);
                    return result;
                }

                // A Disconnected device is rejected before any command is built, so requestDevice
                // is never called on a closed link.
                base.GetConnectionState(out state);
                if (DeviceState.Disconnected == state)
                {
                    result = Result.DeviceNotConnected;
                    EndLastMethod(GetUtilityLastMethod(this), result);
                    return result;
                }

                string returnString = null;
                switch (theDeviceInfoType)
                {
                    case DeviceInfoType.NumberOfPulses:
                        CommandCode command = CommandCode.ReadBRCounter;
                        result = requestDevice(command, CommandType.Read, out returnString);

                        int numberOfPulses = 0;
                        // If the request succeeds but the reply is not an integer, the result
                        // stays Ok while the ID stays 0 and the description stays empty.
                        if (Result.Ok == result && int.TryParse(returnString, out numberOfPulses))
                        {
                            theDeviceInfoID = numberOfPulses;
                            theDeviceInfoDescription = "Number of pulses";
                        }

                        // A connection error is sent only when the request itself fails, not when
                        // parsing fails.
                        if (Result.Ok != result)
                        {
                            SendError(GALDELIOResources.STR_CANNOT_ESTABLISH_CONNECTION, (int)result);
                        }
                        break;

                    default:
                        result = Result.InvalidParameter;
                        break;
                }

                EndLastMethod(GetUtilityLastMethod(this), result);
            }
            catch (Exception e)
            {
                // On an exception the user sees a blocking message box, and EndLastMethod is not
                // called, so the trace opened by BeginLastMethod is left without an end entry.
                string strMsg = $"Source: {e.Source}\nTrace: {e.StackTrace}\n{e.Message}";
                MessageBox.Show(strMsg, GALDELIOResources.STR_DEVICE_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = Result.InternalError;
            }

            return result;
        }

        /// <summary>
        /// Maps each supported status type to one read command, sends it, and passes the parsed
        /// integer to a type-specific interpreter that writes the description. The raw integer is
        /// returned as the ID.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result GetDeviceStatus(DeviceStatusType theDeviceStatusType, out int theDeviceStatusID, out string theDeviceStatusDescription)
        {
            Result result = Result.Ok;
            DeviceState state = DeviceState.Unknown;

            theDeviceStatusID = 0;
            theDeviceStatusDescription = string.Empty;

            try
            {
                BeginLastMethod(GetUtilityLastMethod(this), "GetDeviceStatus: Called ..");
                result = Result.UnknownError;

                base.GetSimulationState(out state);
                if (300 == (int)state)
                {
                    theDeviceStatusID = 12345;
                    theDeviceStatusDescription = GALDELIOResources.STR_CONNECTION_STATUS;
                    result = Result.Ok;
                    EndLastMethod(GetUtilityLastMethod(this), result);
                    return result;
                }

                base.GetConnectionState(out state);
                if (DeviceState.Disconnected == state)
                {
                    result = Result.DeviceNotConnected;
                    EndLastMethod(GetUtilityLastMethod(this), result);
                    return result;
                }

                // An unsupported status type ends the method here with InvalidParameter, before
                // anything is sent to the device.
                CommandCode command;
                switch (theDeviceStatusType)
                {
                    case DeviceStatusType.DeviceStatus:
                        command = CommandCode.ReadDeviceStatus;
                        break;

                    case DeviceStatusType.DigitalInterface:
                        command = CommandCode.ReadDigitalInterfaceStatus;
                        break;

                    case DeviceStatusType.ExtendedStatus:
                        command = CommandCode.ReadExtendedStatus;
                        break;

                    default:
                        result = Result.InvalidParameter;
                        EndLastMethod(GetUtilityLastMethod(this), result);
                        return result;
                }

                string returnString = null;
                result = requestDevice(command, CommandType.Read, out returnString);

                int theDeviceStatus = 0;
                // Interpretation runs only on a successful, parseable reply. A non-numeric reply
                // leaves ID 0, an empty description and an Ok result.
                if (Result.Ok == result && int.TryParse(returnString, out theDeviceStatus))
                {
                    theDeviceStatusID = theDeviceStatus;
                    // This switch mirrors the one that chose the command, so each reply goes to
                    // the interpreter that matches the register it came from.
                    switch (theDeviceStatusType)
                    {
                        case DeviceStatusType.DeviceStatus:
                            getDeviceStatusInterpretation(theDeviceStatus, out theDeviceStatusDescription);
                            break;

                        case DeviceStatusType.DigitalInterface:
                            // See Manual of IPG_Laser, Section 13: Index0
                            getDigitalInterfaceInterpretation(theDeviceStatus, out theDeviceStatusDescription);
                            break;

                        case DeviceStatusType.ExtendedStatus:
                            getDeviceExtStatusInterpretation(theDeviceStatus, out theDeviceStatusDescription);
                            break;
                    }
                }

                // Failures are reported here, inside GetDeviceStatus, so callers such as
                // GetDeviceWarning do not need to report them again.
                if (Result.Ok != result)
                {
                    SendError(GALDELIOResources.STR_CANNOT_ESTABLISH_CONNECTION, (int)result);
                }

                EndLastMethod(GetUtilityLastMethod(this), result);
            }
            catch (Exception e)
            {
                string strMsg = $"Source: {e.Source}\nTrace: {e.StackTrace}\n{e.Message}";
                MessageBox.Show(strMsg, GALDELIOResources.STR_DEVICE_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = Result.InternalError;
            }

            return result;
        }

        /// <summary>
        /// Only DeviceWarningType.Limiter is served. It reads the extended status word through
        /// GetDeviceStatus and adds a warning text for each of bits 6, 7, 10, 11 and 14 that is
        /// set. The ID is the whole status word.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result GetDeviceWarning(DeviceWarningType theDeviceWarningType, out int theDeviceWarningID, out string theDeviceWarningDescription)
        {
            Result result = Result.Ok;
            DeviceState state = DeviceState.Unknown;

            theDeviceWarningID = 0;
            theDeviceWarningDescription = string.Empty;

            try
            {
                BeginLastMethod(GetUtilityLastMethod(this), "GetDeviceWarning: Called ..");
                result = Result.UnknownError;
                bool bitValue = false;
                string returnString = string.Empty;

                base.GetSimulationState(out state);
                // In simulation the status word is not read; the fixed ID 12345 and the
                // limit-warning text are returned instead.
                if (300 == (int)state)
                {
                    theDeviceWarningID = 12345;
                    theDeviceWarningDescription = GALDELIOResources.STR_LASER_LIMIT_WARNING;
                    result = Result.Ok;
                    EndLastMethod(GetUtilityLastMethod(this), result);
                    return result;
                }

                base.GetConnectionState(out state);
                if (DeviceState.Disconnected == state)
                {
                    result = Result.DeviceNotConnected;
                    EndLastMethod(GetUtilityLastMethod(this), result);
                    return result;
                }

                switch (theDeviceWarningType)
                {
                    case DeviceWarningType.Limiter:
                        int theDeviceStatus = 0;
                        // This nested call repeats the simulation and connection checks and adds
                        // its own begin/end trace entries inside this method's trace. If it fails,
                        // this method returns that same failure with the ID 0 and an empty
                        // description.
                        result = GetDeviceStatus(DeviceStatusType.ExtendedStatus, out theDeviceStatus, out returnString);
                        if (Result.Ok == result)
                        {
                            string warnings = "";

                            // Each bit is tested even if an earlier test failed; a failed test
                            // only leaves out its own text. For example, if bits 6 and 11 are set,
                            // the description becomes the high-temperature text, a newline, the
                            // high-peak text and a newline.
                            result = isBitSet(theDeviceStatus, 6, out bitValue);           // Index6 Temperature, Bit = 1, The unit shuts down for safety reasons Because of a high temperature
                            if (Result.Ok == result)
                            {
                                if (bitValue)
                                {
                                    warnings += GALDELIOResources.STR_HIGH_TEMPERATURE;
                                    warnings += "\n";
                                }
                            }

                            result = isBitSet(theDeviceStatus, 7, out bitValue);           // Index7 Limiters, Bit = 1, Limiter function is lowering down the pulse energy.
                            if (Result.Ok == result)
                            {
                                if (bitValue)
                                {
                                    warnings += GALDELIOResources.STR_LIMIT_LASER;
                                    warnings += "\n";
                                }
                            }

                            result = isBitSet(theDeviceStatus, 10, out bitValue);          // Index10 Pulse Width Reduction Mode, Bit = 1, Pulse width be reduced
                            if (Result.Ok == result)
                            {
                                if (bitValue)
                                {
                                    warnings += GALDELIOResources.STR_REDUCED_PULSE;
                                    warnings += "\n";
                                }
                            }

                            result = isBitSet(theDeviceStatus, 11, out bitValue);          // Index11 High Peak Power Warning, Bit = 1,
                            if (Result.Ok == result)
                            {
                                if (bitValue)
                                {
                                    warnings += GALDELIOResources.STR_HIGH_PEAK_WARNING;
                                    warnings += "\n";
                                }
                            }

                            result = isBitSet(theDeviceStatus, 14, out bitValue);
                            if (Result.Ok == result)
                            {
                                if (bitValue)
                                {
                                    warnings += GALDELIOResources.STR_LIMIT_LASER;
                                    warnings += "\n";
                                }
                            }

                            // The caller gets the raw status word as the ID, so it can test
                            // further bits itself. The description may be empty when none of the
                            // checked bits are set.
                            theDeviceWarningID = theDeviceStatus;
                            theDeviceWarningDescription = warnings;
                        }
                        break;

                    // Any warning type other than Limiter is rejected without talking to the
                    // device.
                    default:
                        result = Result.InvalidParameter;
                        break;
                }

                EndLastMethod(GetUtilityLastMethod(this), result);
            }
            catch (Exception e)
            {
                // The exception is shown to the user and returned as InternalError, which replaces
                // any result computed before the throw.
                string strMsg = $"Source: {e.Source}\nTrace: {e.StackTrace}\n{e.Message}";
                MessageBox.Show(strMsg, GALDELIOResources.STR_DEVICE_ERROR, MessageBoxButtons.OK, MessageBoxIcon.Error);
                result = Result.InternalError;
            }

            return result;
        }
}
