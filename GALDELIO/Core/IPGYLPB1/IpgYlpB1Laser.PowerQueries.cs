/*
 * Reads frequency, operating mode, power and enable state from the laser. Each query opens a
 * last-method record and returns fixed values when the base control reports simulation. It returns
 * Comm_NotConnected when the device is not connected, and otherwise asks the device through
 * requestDevice, getPRRRange or GetDeviceStatus. Out parameters are given defaults first, so a
 * failed read or an unparsable reply leaves those defaults in place. IsLaserEnabled builds on
 * GetOperatingMode and GetDeviceStatus, and any exception is shown in a modal error box and turned
 * into Comm_ClientPluginError.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts;
using Infrastructure;
using Laser;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, ILaser, ILaserPointer, IIPG_YLP_B1
{
    /// <summary>
    /// Reports the lower bound from getPRRRange as the minimum frequency; a simulated device
    /// reports 0.
    /// </summary>
    public virtual Result GetMinFrequency(out double theFrequency)
    {
        Result result = Result.NoError;
        GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState deviceState;
        theFrequency = 0;
        try
        {
            // Paired with EndLastMethod below, which records this method's final result; that end
            // call is reached only when no exception is thrown.
            BeginLastMethod(GetUtilityLastMethod(this), "GetMinFrequency");
            // Simulation is tested before the connection state, so a simulated device answers with
            // canned values even while not connected.
            base.GetSimulationState(out deviceState);
            if (deviceState == GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState.Simulation)
            {
                theFrequency = 0;
                result = Result.NoError;
            }
            else
            {
                base.GetConnectionState(out deviceState);
                if (deviceState == GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState.NotConnected)
                {
                    result = Result.Comm_NotConnected;
                }
                else
                {
                    double dMin,dMax;
                    // Only dMin is used and dMax is discarded; if the range query fails,
                    // theFrequency stays 0 and the query's error code is returned.
                    result = this.getPRRRange(out dMin,out dMax);
                    if (result == Result.NoError)
                    {
                        theFrequency = dMin;
                    }
                }
            }
            EndLastMethod(GetUtilityLastMethod(this), result);
        }
        catch (Exception ex)
        {
            string strMsg;
            strMsg = string.Format("[LPKFIPGYLPB1] Error: {0}" + "\n\n" + "Sorry you got an exception" + "\n" + "Report exception details to GALDELIO", ex.Source, ex.StackTrace, ex.Message);
            // The dialog blocks the calling thread until the user closes it, and the caller then
            // receives only Comm_ClientPluginError.
            MessageBox.Show(strMsg, "Implementation ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            result = Result.Comm_ClientPluginError;
        }
        return result;
    }

    /// <summary>
    /// Returns the Result cast to int rather than a Result, so callers compare against the numeric
    /// enum value.
    /// </summary>
    public virtual int GetOperatingMode(LaserModeType theType, out LaserOperatingMode theMode, out int theModeID)
    {
        Result result = Result.NoError;
        GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState deviceState;
        // The switch below replaces this initial opcode for every accepted type, while an unknown
        // type sets Param_InvalidParameter and the device is never contacted.
        CommandCode opcode = IpgYlpB1Laser.CommandCode.ReadOperatingMode1;
        string strVal;
        int nValue;
        theMode = LaserOperatingMode.Cutting;
        theModeID = 0;
        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), "GetOperatingMode");
            base.GetSimulationState(out deviceState);
            if (deviceState == GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState.Simulation)
            {
                theMode = LaserOperatingMode.Cutting;
                theModeID = 0;
                result = Result.NoError;
            }
            else
            {
                base.GetConnectionState(out deviceState);
                if (deviceState == GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState.NotConnected)
                {
                    result = Result.Comm_NotConnected;
                }
                else
                {
                    switch (theType)
                    {
                        case LaserModeType.Spot:
                            opcode = IpgYlpB1Laser.CommandCode.ReadOperatingMode1;
                            break;
                        case LaserModeType.JumpOnly:
                            opcode = IpgYlpB1Laser.CommandCode.ReadOperatingMode2;
                            break;
                        case LaserModeType.Standard:
                            opcode = IpgYlpB1Laser.CommandCode.ReadOperatingMode3;
                            break;
                        case LaserModeType.EndOfLineAndJump:
                            opcode = IpgYlpB1Laser.CommandCode.ReadOperatingMode4;
                            break;
                        default:
                            result = Result.Param_InvalidParameter;
                            break;
                    }
                    // Skips the device request when the mode type was rejected.
                    if (result == Result.NoError)
                    {
                        result = this.requestDevice(opcode, IpgYlpB1Laser.CommandType.Read, out strVal);
                        if (result == Result.NoError)
                        {
                            // Any integer reply is reported as UserDefined with that number as its
                            // ID, so a reply "265" gives theModeID 265. A non-integer reply still
                            // returns NoError but leaves Cutting and 0.
                            if (int.TryParse(strVal, out nValue))
                            {
                                theMode = LaserOperatingMode.UserDefined;
                                theModeID = nValue;
                            }
                        }
                    }
                }
            }
            EndLastMethod(GetUtilityLastMethod(this), result);
        }
        catch (Exception ex)
        {
            string strMsg;
            strMsg = string.Format("[LPKFLEDYAGVoltage] Error: {0}" + "\n\n" + "Sorry you got an exception" + "\n" + "Report exception details to GALDELIO", ex.Source, ex.StackTrace, ex.Message);
            MessageBox.Show(strMsg, "Implementation ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            result = Result.Comm_ClientPluginError;
        }
        return (int)result;
    }

    /// <summary>
    /// Forwards to GetOperatingPower, which assigns the out value again, so the zero here only
    /// satisfies the out-parameter rule.
    /// </summary>
    public virtual Result GetPowerControlInput(out double fPCIVal)
    {
        fPCIVal = 0;
        return GetOperatingPower(out fPCIVal);
    }

    public virtual Result GetOperatingPower(out double thePower_percent)
    {
        Result result = Result.NoError;
        GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState deviceState;
        string strVal;
        thePower_percent = 0;
        double dPower;
        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), "GetOperatingPower");
            base.GetSimulationState(out deviceState);
            if (deviceState == GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState.Simulation)
            {
                // A simulated device always reports full power, 100 percent.
                thePower_percent = 100;
                result = Result.NoError;
            }
            else
            {
                base.GetConnectionState(out deviceState);
                if (deviceState == GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState.NotConnected)
                {
                    result = Result.Comm_NotConnected;
                }
                else
                {
                    result = this.requestDevice(IpgYlpB1Laser.CommandCode.ReadOperatingPower, IpgYlpB1Laser.CommandType.Read, out strVal);
                    if (result == Result.NoError)
                    {
                        // Parsing uses the invariant culture, so a reply such as "45.5" reads as
                        // 45.5 whatever the regional settings are. An unparsable reply leaves 0
                        // and still returns NoError.
                        if (double.TryParse(strVal, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out dPower))
                        {
                            thePower_percent = dPower;
                        }
                    }
                    // Only failures of the device request reach SendError; the not-connected case
                    // returns Comm_NotConnected without it.
                    if (result != Result.NoError)
                    {
                        SendError("[LPKFIPGYLPB1.GetOperatingPower] result: ", (int)result);
                    }
                }
            }
            EndLastMethod(GetUtilityLastMethod(this), result);
        }
        catch (Exception ex)
        {
            string strMsg;
            strMsg = string.Format("[LPKFIPGYLPB1] Error: {0}" + "\n\n" + "Sorry you got an exception" + "\n" + "Report exception details to GALDELIO", ex.Source, ex.StackTrace, ex.Message);
            MessageBox.Show(strMsg, "Implementation ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            result = Result.Comm_ClientPluginError;
        }
        return result;
    }

    /// <summary>
    /// Works in two steps: it reads the Standard operating mode ID, then bit 8 of that ID picks
    /// which status word and which bit decide the answer. A simulated device always reports
    /// disabled.
    /// </summary>
    public virtual Result IsLaserEnabled(out bool bEnabled)
    {
        Result result = Result.NoError;
        GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState deviceState;
        int nState;
        string strState;
        bool bBitSet = false;
        bool bModeBitSet = false;
        int theModeID;
        GALDELIO.Core.Client.IContracts.LaserOperatingMode theMode;
        bEnabled = false;
        try
        {
            BeginLastMethod(GetUtilityLastMethod(this), "IsLaserEnabled");
            base.GetSimulationState(out deviceState);
            if (deviceState == GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState.Simulation)
            {
                bEnabled = false;
                result = Result.NoError;
            }
            else
            {
                base.GetConnectionState(out deviceState);
                if (deviceState == GALDELIO.Core.Client.IContracts.Enumerations.State.DeviceState.NotConnected)
                {
                    result = Result.Comm_NotConnected;
                }
                else
                {
                    // Only theModeID is used here. When the read fails or the reply is not an
                    // integer, theModeID is 0, bit 8 tests false and the ServiceMode branch below
                    // is taken.
                    GetOperatingMode(LaserModeType.Standard, out theMode, out theModeID);
                    result = isBitSet(theModeID, 8, out bBitSet);
                    if (result == Result.NoError && bBitSet)
                    {
                        bModeBitSet = true;
                    }
                    if (bModeBitSet)
                    {
                        // With the mode bit set, the status word fetched for
                        // OverTemperatureWarning decides the result, and bit 10 of it set means
                        // enabled.
                        result = GetDeviceStatus(GALDELIO.Core.Client.IContracts.Enumerations.Type.DeviceStatusType.OverTemperatureWarning, out nState, out strState);
                        if (result == Result.NoError)
                        {
                            result = isBitSet(nState, 10, out bBitSet);
                            if (result == Result.NoError && bBitSet)
                            {
                                bEnabled = true;
                            }
                        }
                    }
                    else
                    {
                        // Without the mode bit, the status word fetched for ServiceMode decides
                        // instead, and bit 9 of it set means enabled.
                        result = GetDeviceStatus(GALDELIO.Core.Client.IContracts.Enumerations.Type.DeviceStatusType.ServiceMode, out nState, out strState);
                        if (result == Result.NoError)
                        {
                            result = isBitSet(nState, 9, out bBitSet);
                            if (result == Result.NoError && bBitSet)
                            {
                                bEnabled = true;
                            }
                        }
                    }
                    // result holds the outcome of the last step run, so an isBitSet error on the
                    // mode ID is overwritten by the status query that follows it.
                    if (result != Result.NoError)
                    {
                        SendError("[GALDELIO.MC.LPKFUV5.IsLaserEnabled] result: ",(int)result);
                    }
                }
            }
            EndLastMethod(GetUtilityLastMethod(this), result);
        }
        catch (Exception ex)
        {
            string strMsg;
            // Same handler as the other queries: the exception is shown to the user and reported
            // to the caller as Comm_ClientPluginError.
            strMsg = string.Format("[LPKFIPGYLPB1] Error: {0}" + "\n\n" + "Sorry you got an exception" + "\n" + "Report exception details to GALDELIO", ex.Source, ex.StackTrace, ex.Message);
            MessageBox.Show(strMsg, "Implementation ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
            result = Result.Comm_ClientPluginError;
        }
        return result;
    }
}
