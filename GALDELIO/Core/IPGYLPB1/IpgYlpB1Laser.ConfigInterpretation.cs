/*
 * Turns an integer configuration word or operating-mode word of the laser into readable text, and
 * reads the device ID. Both interpretation methods test bits 0 to 10 through isBitSet and append
 * one localized resource string per bit, picking either the set or the not-set variant. The
 * device-ID reader answers from resources in simulation, refuses when disconnected, and otherwise
 * queries the device through requestDevice. Each method catches exceptions itself, shows them in a
 * message box and returns ActionFailed combined with Exception.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using Infrastructure;
using Laser;
using GALDELIO.Core.Utility;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, GALDELIO.Core.Client.IContracts.ILaser, ILaserPointer, IIPG_YLP_B1
{
    #region IIPG_YLP_B1 definitions

    /// <summary>
    /// Builds theInterpretation by walking bits 0 to 10 in ascending order and appending exactly
    /// eleven resource strings, one per bit. Bits above 10 are never examined. For example, if bits
    /// 0 and 3 are set, the text is NoOutput, 10WOutput_NotSet, 20WOutput_NotSet, Cw, then the
    /// not-set variant for bits 4 through 10.
    /// </summary>
    private Result getConfigurationInterpretation(int theConfiguration, out string theInterpretation)
    {
        Result result = Result.NotImplemented;
        // The out parameter is cleared first, so callers get an empty string on the exception
        // path, because the built text is only assigned after all bits are processed.
        theInterpretation = string.Empty;
        try
           {
            result = Result.Success;
            // The pieces are concatenated with no separator, so any spacing or line breaks between
            // entries must come from the resource strings themselves.
            string text = "";
            bool isSet = false;
            // The same isSet variable and result are reused for every bit. When isBitSet does not
            // return Success, the check falls through to the not-set branch rather than aborting.
            result = isBitSet(theConfiguration, 0, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_NoOutput;
               }
            else
               {
                text += Resources.YLPB1_Config_NoOutput_NotSet;
               }
            result = isBitSet(theConfiguration, 1, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_10WOutput;
               }
            else
               {
                text += Resources.YLPB1_Config_10WOutput_NotSet;
               }
            result = isBitSet(theConfiguration, 2, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_20WOutput;
               }
            else
               {
                text += Resources.YLPB1_Config_20WOutput_NotSet;
               }
            result = isBitSet(theConfiguration, 3, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_Cw;
               }
            else
               {
                text += Resources.YLPB1_Config_Cw_NotSet;
               }
            result = isBitSet(theConfiguration, 4, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_CwPm;
               }
            else
               {
                text += Resources.YLPB1_Config_CwPm_NotSet;
               }
            result = isBitSet(theConfiguration, 5, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_SinglePulse;
               }
            else
               {
                text += Resources.YLPB1_Config_SinglePulse_NotSet;
               }
            result = isBitSet(theConfiguration, 6, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_PulsePickerBuildAndSoftwareControlled;
               }
            else
               {
                text += Resources.YLPB1_Config_PulsePickerBuildAndSoftwareControlled_NotSet;
               }
            // Bits 6 and 7 both describe the pulse picker. Each is reported independently, so both
            // texts can appear together.
            result = isBitSet(theConfiguration, 7, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_PulsePickerWithCommand;
               }
            else
               {
                text += Resources.YLPB1_Config_PulsePickerWithCommand_NotSet;
               }
            result = isBitSet(theConfiguration, 8, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_HalfWaveLength;
               }
            else
               {
                text += Resources.YLPB1_Config_HalfWaveLength_NotSet;
               }
            result = isBitSet(theConfiguration, 9, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_BeamExpansionTelescope;
               }
            else
               {
                text += Resources.YLPB1_Config_BeamExpansionTelescope_NotSet;
               }
            result = isBitSet(theConfiguration, 10, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_FieldbusInterface;
               }
            else
               {
                text += Resources.YLPB1_Config_FieldbusInterface_NotSet;
               }
            // The output is written only once here, after all eleven bits, so a partial
            // interpretation is never exposed.
            theInterpretation = text;
            // The result is forced to Success at the end, so a non-success value from an
            // individual isBitSet call is not returned to the caller.
            result = Result.Success;
               }
        catch (Exception e)
           {
            // The exception is turned into localized text and shown to the user, so this method
            // reports failures through a dialog as well as through its return value.
            var s = Localization.GetExceptionString(e);
            MessageBox.Show(s, Resources.PluginName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // These are combined as flags, so callers testing for ActionFailed or Exception on
            // their own can both match.
            result = Result.ActionFailed | Result.Exception;
               }
        return result;
       }
    /// <summary>
    /// Decodes the operating-mode word with the same bit-by-bit scheme as
    /// getConfigurationInterpretation. It tests the same bits 0 to 10 and uses the same
    /// YLPB1_Config resource strings, so for equal input values both methods produce identical
    /// text.
    /// </summary>
    private Result getOperatingModeInterpretation(int theOperatingMode, out string theInterpretation)
    {
        // NotImplemented is only the initial value. Every path through the try block replaces it.
        Result result = Result.NotImplemented;
        theInterpretation = string.Empty;
        try
           {
            result = Result.Success;
            string text = "";
            bool isSet = false;
            result = isBitSet(theOperatingMode, 0, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_NoOutput;
               }
            else
               {
                text += Resources.YLPB1_Config_NoOutput_NotSet;
               }
            result = isBitSet(theOperatingMode, 1, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_10WOutput;
               }
            else
               {
                text += Resources.YLPB1_Config_10WOutput_NotSet;
               }
            result = isBitSet(theOperatingMode, 2, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_20WOutput;
               }
            else
               {
                text += Resources.YLPB1_Config_20WOutput_NotSet;
               }
            result = isBitSet(theOperatingMode, 3, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_Cw;
               }
            else
               {
                text += Resources.YLPB1_Config_Cw_NotSet;
               }
            result = isBitSet(theOperatingMode, 4, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_CwPm;
               }
            else
               {
                text += Resources.YLPB1_Config_CwPm_NotSet;
               }
            result = isBitSet(theOperatingMode, 5, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_SinglePulse;
               }
            else
               {
                text += Resources.YLPB1_Config_SinglePulse_NotSet;
               }
            result = isBitSet(theOperatingMode, 6, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_PulsePickerBuildAndSoftwareControlled;
               }
            else
               {
                text += Resources.YLPB1_Config_PulsePickerBuildAndSoftwareControlled_NotSet;
               }
            result = isBitSet(theOperatingMode, 7, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_PulsePickerWithCommand;
               }
            else
               {
                text += Resources.YLPB1_Config_PulsePickerWithCommand_NotSet;
               }
            result = isBitSet(theOperatingMode, 8, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_HalfWaveLength;
               }
            else
               {
                text += Resources.YLPB1_Config_HalfWaveLength_NotSet;
               }
            result = isBitSet(theOperatingMode, 9, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_BeamExpansionTelescope;
               }
            else
               {
                text += Resources.YLPB1_Config_BeamExpansionTelescope_NotSet;
               }
            result = isBitSet(theOperatingMode, 10, out isSet);
            if (result == Result.Success && isSet)
               {
                text += Resources.YLPB1_Config_FieldbusInterface;
               }
            else
               {
                text += Resources.YLPB1_Config_FieldbusInterface_NotSet;
               }
            // As in the configuration decoder, the text is assigned only after every bit is
            // checked, leaving the out value empty if an exception occurs earlier.
            theInterpretation = text;
            // Success is returned regardless of individual isBitSet outcomes, which only affect
            // whether a bit is shown as set.
            result = Result.Success;
               }
        catch (Exception e)
           {
            var s = Localization.GetExceptionString(e);
            MessageBox.Show(s, Resources.PluginName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            result = Result.ActionFailed | Result.Exception;
               }
        return result;
       }
    #endregion

    #region Info Functions

    /// <summary>
    /// Returns the device identifier as a string. The simulation check runs before the connection
    /// check, so a simulated device reports the fixed resource ID even while disconnected.
    /// </summary>
    private Result getDeviceID(out string theDeviceID)
    {
        Result result = Result.NotImplemented;
        // Every early return and failure path leaves this empty, so callers should check the
        // result before using the ID.
        theDeviceID = string.Empty;
        try
           {
            DeviceState gss;
            // The result of GetSimulationState is not checked. The code relies on gss having been
            // set by the call.
            GetSimulationState(out gss);
            // In simulation the method returns without touching the device, using the ID stored in
            // the resources.
            if (DeviceState.Simulation == gss)
               {
                theDeviceID = Resources.IPGLaserDeviceID;
                result = Result.Success;
                return result;
               }
            // The same local variable is reused for the connection state, overwriting the
            // simulation state that is no longer needed.
            GetConnectionState(out gss);
            if (DeviceState.Disconnected == gss)
               {
                // NotConnected is returned before any request is sent, so no device command is
                // attempted without a connection.
                result = Result.NotConnected;
                return result;
               }
            string s;
            // Sends the read-device-ID command. The returned result becomes the method's result,
            // so on success the method returns whatever Success value requestDevice produced.
            result = requestDevice(CommandCode.ReadDeviceID, CommandType.Read, out s);
            if (result != Result.Success)
               {
                // Any non-success result from the request is passed straight through, and
                // theDeviceID stays empty.
                return result;
               }
            theDeviceID = s;
               }
        catch (Exception e)
           {
            var s = Localization.GetExceptionString(e);
            MessageBox.Show(s, Resources.PluginName, MessageBoxButtons.OK, MessageBoxIcon.Error);
            // As in the other methods, the exception is shown in a dialog and reported as
            // ActionFailed combined with Exception, with theDeviceID left empty.
            result = Result.ActionFailed | Result.Exception;
               }
        return result;
    }
    #endregion
}
