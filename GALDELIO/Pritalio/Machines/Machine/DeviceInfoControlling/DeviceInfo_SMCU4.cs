/*
 * Identifies the connected machine and reads its firmware versions, configuration bits and serial
 * number by sending text script commands through the controller's MotionIO and reading the reply.
 * Every machine query follows the same order: PutScriptCommand, then SynchronizeMachine, then
 * GetScriptResponse, and a failure at any step stops the query. The machine type is read once from
 * a machine parameter, turned into a type description and cached in m_ConnectedTypeDescription.
 * ConnectedType and getDeviceDescription then map that cached value to a type or a display string.
 * Serial number access is refused unless the firmware is newer than 4.37.
 */
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.MotionIO;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
using System;
using System.Globalization;
using System.Windows.Forms;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.Pritalio.Machines.Machine.DeviceInfoControlling
{
  /// <summary>
  /// Device info for controllers that answer the script commands PI[FW], PI[CB] and GM; every query
  /// first checks m_Pritalio.IsConnected.
  /// </summary>
  public class DeviceInfo_SMCU4 : DeviceInfo
  {
      public DeviceInfo_SMCU4(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
          : base(thePritalio)
      {
      }

    /// <summary>
    /// Cached type description; Unknown, the enum default and NotConnected all mean nothing valid
    /// is cached yet and force a fresh read.
    /// </summary>
    protected PritalioTypeDescriptionsFromMachine m_ConnectedTypeDescription;

    /// <summary>
    /// Lazily reads and caches the machine type, so only the first access after a connect or a
    /// reset costs a machine round trip.
    /// </summary>
    internal override PritalioTypeDescriptionsFromMachine ConnectedTypeDescription
    {
      get
      {
        PritalioTypeDescriptionsFromMachine connectedTypeDescription;
        // While disconnected the cache is overwritten with NotConnected, so the type is read again
        // after the next connect.
        if (!this.m_Pritalio.IsConnected)
        {
          this.m_ConnectedTypeDescription = PritalioTypeDescriptionsFromMachine.NotConnected;
          return this.m_ConnectedTypeDescription;
        }
        // Any other cached value is treated as final and returned without asking the machine.
        if (m_ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.Unknown || m_ConnectedTypeDescription == default (PritalioTypeDescriptionsFromMachine) || m_ConnectedTypeDescription == PritalioTypeDescriptionsFromMachine.NotConnected)
        {
          Result r = this.readDeviceDescription(out connectedTypeDescription);
          // On a failed read the previous cached value is kept and returned, so a later access
          // retries.
          if (r == Result.Ok)
            this.m_ConnectedTypeDescription = connectedTypeDescription;
        }
        return this.m_ConnectedTypeDescription;
      }
    }

    public override bool CanIdentify => true;

    /// <summary>
    /// Maps the detailed description to the coarser machine type; upgrade variants collapse to the
    /// type they were upgraded to, for example S103UpgradeFromS43 gives S103.
    /// </summary>
    public override PritalioTypes ConnectedType
    {
      get
      {
        PritalioTypeDescriptionsFromMachine connectedTypeDescription = this.ConnectedTypeDescription;
        switch (connectedTypeDescription)
        {
          case PritalioTypeDescriptionsFromMachine.H100:
            return PritalioTypes.H100;
          case PritalioTypeDescriptionsFromMachine.H103:
            return PritalioTypes.H103;
          case PritalioTypeDescriptionsFromMachine.E33:
            return PritalioTypes.E33;
          case PritalioTypeDescriptionsFromMachine.E34:
            return PritalioTypes.E34;
          case PritalioTypeDescriptionsFromMachine.E44:
            return PritalioTypes.E44;
          // Descriptions that do not name a real machine all fall back to UNDEFINED, as does
          // anything not listed.
          case PritalioTypeDescriptionsFromMachine.NonReadable:
          case PritalioTypeDescriptionsFromMachine.NotConnected:
          case PritalioTypeDescriptionsFromMachine.Test:
            return PritalioTypes.UNDEFINED;
          case PritalioTypeDescriptionsFromMachine.PW104:
            return PritalioTypes.PW104;
          case PritalioTypeDescriptionsFromMachine.S103:
          case PritalioTypeDescriptionsFromMachine.S103UpgradeFromS63:
          case PritalioTypeDescriptionsFromMachine.S103UpgradeFromS43:
            return PritalioTypes.S103;
          // S104 has no matching type here and is reported as UNDEFINED.
          case PritalioTypeDescriptionsFromMachine.S104:
            return PritalioTypes.UNDEFINED;
          case PritalioTypeDescriptionsFromMachine.S43:
            return PritalioTypes.S43;
          case PritalioTypeDescriptionsFromMachine.S63:
          case PritalioTypeDescriptionsFromMachine.S63UpgradeFromS43:
            return PritalioTypes.S63;
          default:
            return PritalioTypes.UNDEFINED;
        }
      }
    }

    /// <summary>
    /// Returns the main firmware version without its reply framing, for example a reply of " S4.40;
    /// " gives "4.40". It returns Machine_Not_Connected with "-" when disconnected,
    /// Service_No_Communication with an empty string when a step of the exchange fails, and
    /// Invalid_Response when the reply is not framed.
    /// </summary>
    protected Result getFirmwareVersionFromMachine(out string theVersion)
    {
      string theMachineScriptResponse;
      if (m_Pritalio.IsConnected)
      {
        Result commandResult = this.m_Pritalio.MotionIO.PutScriptCommand("PI[FW]");
        if (commandResult != Result.Ok)
        {
          theVersion = string.Empty;
          return Result.Service_No_Communication;
        }
        theMachineScriptResponse = string.Empty;
        // Synchronizing before reading makes sure the machine has processed the command, so the
        // response belongs to PI[FW].
        Result synchronizeResult = this.m_Pritalio.SynchronizeMachine();
        if (synchronizeResult != Result.Ok)
        {
          theVersion = string.Empty;
          return Result.Service_No_Communication;
        }
        Result machineScriptResponse = this.m_Pritalio.MotionIO.GetScriptResponse(ref theMachineScriptResponse);
        if (machineScriptResponse != Result.Ok)
        {
          theVersion = string.Empty;
          return Result.Service_No_Communication;
        }
        // The surrounding whitespace is removed first, so the S and ; checks see the real first
        // and last characters.
        theMachineScriptResponse = theMachineScriptResponse.TrimStart().TrimEnd();
        if (theMachineScriptResponse.StartsWith("S") && theMachineScriptResponse.EndsWith(";"))
        {
          // TrimStart('S') strips every leading S character and TrimEnd(';') every trailing
          // semicolon.
          theVersion = theMachineScriptResponse.TrimStart('S').TrimEnd(';');
          return Result.Ok;
        }
        theVersion = string.Empty;
        return Result.Invalid_Response;
      }
      theVersion = "-";
      return Result.Machine_Not_Connected;
    }

    /// <summary>
    /// Base behaviour for machines without an extension board: it always reports
    /// Service_No_Communication with an empty version, and subclasses can override it.
    /// </summary>
    protected virtual Result getExtensionBoardFirmwareVersionFromMachine(
      out string theVersion)
    {
      theVersion = string.Empty;
      return Result.Service_No_Communication;
    }

    /// <summary>
    /// Chooses the source for each version slot; unknown slots give "-" and Result.Undefined.
    /// </summary>
    protected override Result readVersionFromMachine(
      SubVersion theVersionDescription,
      out string theVersion)
    {
      switch (theVersionDescription)
      {
        case SubVersion.InMachine:
          return this.getFirmwareVersionFromMachine(out theVersion);
        case SubVersion.InPlusOneBoard:
          return this.getExtensionBoardFirmwareVersionFromMachine(out theVersion);
        case SubVersion.InToolchanger:
          // The parameter read result is passed on unchanged, but an empty or failed value is
          // shown as "-", so the caller can get Ok together with "-".
          Result machineScriptResponse1 = this.m_Pritalio.ReadMachineParameterValue(41, out theVersion);
          if (machineScriptResponse1 != Result.Ok || string.IsNullOrEmpty(theVersion))
            theVersion = "-";
          return machineScriptResponse1;
        case SubVersion.InCCD:
          Result machineParameterValue = this.m_Pritalio.ReadMachineParameterValue(42, out theVersion);
          if (machineParameterValue != Result.Ok || string.IsNullOrEmpty(theVersion))
            theVersion = "-";
          return machineParameterValue;
        default:
          theVersion = "-";
          return Result.Undefined;
      }
    }

    /// <summary>
    /// Writes the serial number to the machine and, only after the command is accepted, stores the
    /// unchanged name in the settings.
    /// </summary>
    internal override Result SetMachineSerialNumber(string theMachineName)
    {
      if (!this.m_Pritalio.IsConnected)
        return Result.Machine_Not_Connected;
      bool isNewer;
      // A failed version check counts as too old, the same as an older firmware.
      Result result = this.CheckFirmwareNewerThan("4.37", out isNewer);
      if (!isNewer || result != Result.Ok)
        return Result.Firmware_Too_Old;
      string paddedName = theMachineName;
      // The machine field is exactly 32 characters, and a longer name keeps its last 32
      // characters.
      if (paddedName.Length > 32)
        paddedName = paddedName.Substring(paddedName.Length - 32, 32);
      // Shorter names are left-padded with zeros, for example "12345" becomes 27 zeros followed by
      // "12345".
      while (paddedName.Length < 32)
        paddedName = "0" + paddedName;
      string theScriptCommand = string.Format("GM[{0}]", (object) paddedName);
      Result scriptCommand = this.m_Pritalio.MotionIO.PutScriptCommand(theScriptCommand);
      if (scriptCommand != Result.Ok)
        return Result.Service_No_Communication;
      this.Pritalio.PritalioSettings.SerialNumber = theMachineName;
      return Result.Ok;
    }

    /// <summary>
    /// Reads the serial number back. Beyond the firmware check, the first hex digit of the
    /// configuration bits must allow it, and at most the last 10 characters of the reply are
    /// returned.
    /// </summary>
    public override Result GetMachineSerialNumber(ref string theMachineName)
    {
      if (!this.m_Pritalio.IsConnected)
        return Result.Machine_Not_Connected;
      bool isNewer;
      Result firmwareResult = this.CheckFirmwareNewerThan("4.37", out isNewer);
      if (!isNewer || firmwareResult != Result.Ok)
        return Result.Firmware_Too_Old;
      bool theFailureState;
      string theConfigurationBits;
      Result theConfigurationBitsResult;
      // Configuration bits are fetched with their own command round trip before GM is sent,
      // because the GM reply is read afterwards.
      this.getConfigurationBits(out theFailureState, out theConfigurationBits, out theConfigurationBitsResult);
      if (theFailureState)
        return Result.Firmware_Too_Old;
      // An empty bit string or a failed read means the feature cannot be confirmed, so
      // Service_Not_Supported is returned.
      if (string.IsNullOrEmpty(theConfigurationBits) || theConfigurationBits.Length < 1 || theConfigurationBitsResult != Result.Ok)
        return Result.Service_Not_Supported;
      ulong firstDigit = 0;
      bool isParsed = false;
      try
      {
        NumberFormatInfo provider = new NumberFormatInfo();
        // Only the first hex character is parsed, for example "A3F" gives 10.
        isParsed = ulong.TryParse(theConfigurationBits.Substring(0, 1), NumberStyles.HexNumber, (IFormatProvider) provider, out firstDigit);
      }
      catch
      {
        isParsed = false;
      }
      // Reading goes on only when firstDigit % 4 is 2 or 3, meaning bit 1 of that digit is set: 10
      // % 4 = 2 passes, while 5 % 4 = 1 fails.
      if (!isParsed || firstDigit % 4UL <= 1UL)
        return Result.Service_No_Communication;
      Result commandResult = this.m_Pritalio.MotionIO.PutScriptCommand(string.Format("GM"));
      if (commandResult != Result.Ok)
      {
        // Message boxes are shown only for the two interactive hosts, and other hosts just get the
        // result code.
        if (this.m_Pritalio.Host == HostApplication.hostProcess || this.m_Pritalio.Host == HostApplication.circuitPro)
          UIHelper.ShowServiceMessageBox(this.m_Pritalio.ApplicationMainForm, "Could not read serial number: " + commandResult.ToString(), "Serial number", MessageBoxButtons.OK, MessageBoxIcon.Hand);
        return commandResult;
      }
      Result synchronizeResult = this.m_Pritalio.SynchronizeMachine();
      if (synchronizeResult != Result.Ok)
      {
        if (this.m_Pritalio.Host == HostApplication.circuitPro || this.m_Pritalio.Host == HostApplication.hostProcess)
          UIHelper.ShowServiceInfo(this.m_Pritalio.ApplicationMainForm, "Synchronization failed: " + synchronizeResult.ToString());
        return synchronizeResult;
      }
      string theMachineScriptResponse = string.Empty;
      Result response = this.m_Pritalio.MotionIO.GetScriptResponse(ref theMachineScriptResponse);
      if (theMachineScriptResponse.StartsWith("GM["))
        theMachineScriptResponse = theMachineScriptResponse.Remove(0, 1);
      if (theMachineScriptResponse.EndsWith("]"))
        theMachineScriptResponse = theMachineScriptResponse.Remove(theMachineScriptResponse.Length - 1, 1);
      // An empty reply after unwrapping counts as a failed read, even if GetScriptResponse
      // returned Ok.
      if (response != Result.Ok || theMachineScriptResponse.Length == 0)
      {
        if (this.m_Pritalio.Host == HostApplication.hostProcess || this.m_Pritalio.Host == HostApplication.circuitPro)
          UIHelper.ShowServiceInfo(this.m_Pritalio.ApplicationMainForm, string.Format("{0} / {1}", (object) response, (object) theMachineScriptResponse));
        return Result.Read_Failed;
      }
      // A reply of 12 characters keeps characters 3 to 12, matching the zero-padded 32-character
      // field written by SetMachineSerialNumber.
      if (theMachineScriptResponse.Length > 10)
        theMachineScriptResponse = theMachineScriptResponse.Substring(theMachineScriptResponse.Length - 10, 10);
      theMachineName = theMachineScriptResponse;
      return Result.Ok;
    }

    /// <summary>
    /// All outputs are set at the start, so every early return leaves an empty bit string and a
    /// non-Ok result. This implementation leaves isTooOldForConfigBits false on every path.
    /// </summary>
    internal override void getConfigurationBits(
      out bool isTooOldForConfigBits,
      out string aConfigurationBits,
      out Result theGetScriptResponseConfigBitsResult)
    {
      aConfigurationBits = string.Empty;
      theGetScriptResponseConfigBitsResult = Result.Error;
      isTooOldForConfigBits = false;
      // On a failed request the failure code is passed out in place of a response result.
      Result putConfigBitsResult = this.m_Pritalio.MotionIO.PutScriptCommand(string.Format("PI[CB]"));
      if (putConfigBitsResult != Result.Ok)
      {
        string message = string.Format("Could not request configuration bits: {0}", (object) putConfigBitsResult);
        if (this.m_Pritalio.Host == HostApplication.circuitPro || this.m_Pritalio.Host == HostApplication.hostProcess)
          UIHelper.ShowServiceInfo(this.m_Pritalio.ApplicationMainForm, message);
        theGetScriptResponseConfigBitsResult = putConfigBitsResult;
        return;
      }
      Result configBitsResult = this.m_Pritalio.SynchronizeMachine();
      if (configBitsResult != Result.Ok)
      {
        if (this.m_Pritalio.Host == HostApplication.circuitPro || this.m_Pritalio.Host == HostApplication.hostProcess)
          UIHelper.ShowServiceInfo(this.m_Pritalio.ApplicationMainForm, "Synchronization failed: " + configBitsResult.ToString());
        theGetScriptResponseConfigBitsResult = configBitsResult;
        return;
      }
      aConfigurationBits = string.Empty;
      // The response result is passed on as returned, and the text is unwrapped even when the
      // result is not Ok.
      theGetScriptResponseConfigBitsResult = this.m_Pritalio.MotionIO.GetScriptResponse(ref aConfigurationBits);
      // Strips the CB[ prefix and the closing bracket, so "CB[A3F]" becomes "A3F".
      if (aConfigurationBits.StartsWith("CB["))
        aConfigurationBits = aConfigurationBits.Remove(0, 3);
      if (aConfigurationBits.EndsWith("]"))
        aConfigurationBits = aConfigurationBits.Remove(aConfigurationBits.Length - 1, 1);
    }

    /// <summary>
    /// Reads the device number from a machine parameter and converts it to a type description,
    /// leaving Unknown on any failure.
    /// </summary>
    protected Result readDeviceDescription(out PritalioTypeDescriptionsFromMachine theDeviceTypeID)
    {
      theDeviceTypeID = PritalioTypeDescriptionsFromMachine.Unknown;
      int deviceNumber = -1;
      if (!this.m_Pritalio.IsConnected)
        return Result.Machine_Not_Connected;
      int theMachineParameterValueType = 21;
      // Custom format info fixes "." as the decimal separator, so parsing does not depend on the
      // user's culture.
      NumberFormatInfo provider = new NumberFormatInfo();
      provider.NumberDecimalSeparator = ".";
      provider.NumberGroupSeparator = ".";
      provider.NumberGroupSizes = new int[1]{ 3 };
      string theMachineParameterValueString = string.Empty;
      Result machineParameterValue = this.m_Pritalio.ReadMachineParameterValue(theMachineParameterValueType, out theMachineParameterValueString);
      if (machineParameterValue != Result.Ok)
        return machineParameterValue;
      int parsedNumber;
      double parsedDouble;
      // An integer reply is used directly, for example "2" gives S63.
      if (int.TryParse(theMachineParameterValueString, NumberStyles.Integer, (IFormatProvider) provider, out parsedNumber))
      {
        deviceNumber = parsedNumber;
        theDeviceTypeID = this.convertNumberToDevicetype(deviceNumber);
        return Result.Ok;
      }
      // A decimal reply is truncated toward zero, for example "2.7" becomes 2 and so S63; text
      // that fits neither format gives Result.Error.
      if (double.TryParse(theMachineParameterValueString, NumberStyles.Float, (IFormatProvider) provider, out parsedDouble))
      {
        deviceNumber = (int) parsedDouble;
        theDeviceTypeID = this.convertNumberToDevicetype(deviceNumber);
        return Result.Ok;
      }
      return Result.Error;
    }

    /// <summary>
    /// Maps the numeric machine code to a description; codes 7 and 9 to 13, and any code not
    /// listed, give Unknown.
    /// </summary>
    private PritalioTypeDescriptionsFromMachine convertNumberToDevicetype(
      int theDeviceNumber)
    {
      switch (theDeviceNumber)
      {
        case 0:
          return PritalioTypeDescriptionsFromMachine.E33;
        case 1:
          return PritalioTypeDescriptionsFromMachine.S103;
        case 2:
          return PritalioTypeDescriptionsFromMachine.S63;
        case 3:
          return PritalioTypeDescriptionsFromMachine.S103UpgradeFromS63;
        case 4:
          return PritalioTypeDescriptionsFromMachine.S43;
        case 5:
          return PritalioTypeDescriptionsFromMachine.S103UpgradeFromS43;
        case 6:
          return PritalioTypeDescriptionsFromMachine.S63UpgradeFromS43;
        case 8:
          return PritalioTypeDescriptionsFromMachine.H103;
        case 14:
          return PritalioTypeDescriptionsFromMachine.PW104;
        case 15:
          return PritalioTypeDescriptionsFromMachine.E34;
        case 16:
          return PritalioTypeDescriptionsFromMachine.E44;
        case 99:
          return PritalioTypeDescriptionsFromMachine.Test;
        case 7:
        case 9:
        case 10:
        case 11:
        case 12:
        case 13:
        default:
          return PritalioTypeDescriptionsFromMachine.Unknown;
      }
    }

    /// <summary>
    /// Builds a display name for the machine; it reads ConnectedTypeDescription first, so the cache
    /// is refreshed as a side effect.
    /// </summary>
    internal override Result getDeviceDescription(out string theDeviceDescription)
    {
      PritalioTypeDescriptionsFromMachine connectedTypeDescription = this.ConnectedTypeDescription;
      // When disconnected the configured machine type description is shown with a suffix, and Ok
      // is still returned.
      if (!this.m_Pritalio.IsConnected)
      {
        theDeviceDescription = this.m_Pritalio.MachineTypeDescription + " (no connection)";
        return Result.Ok;
      }
      switch (connectedTypeDescription)
      {
        case PritalioTypeDescriptionsFromMachine.H103:
          theDeviceDescription = "H103";
          break;
        case PritalioTypeDescriptionsFromMachine.E33:
          theDeviceDescription = "E33";
          break;
        case PritalioTypeDescriptionsFromMachine.NotConnected:
          theDeviceDescription = "(no connection)";
          break;
        case PritalioTypeDescriptionsFromMachine.Test:
          theDeviceDescription = "Test";
          break;
        case PritalioTypeDescriptionsFromMachine.PW104:
          theDeviceDescription = "PW104";
          break;
        case PritalioTypeDescriptionsFromMachine.S103:
          theDeviceDescription = "S103";
          break;
        case PritalioTypeDescriptionsFromMachine.S103UpgradeFromS63:
          theDeviceDescription = "S103 (upgrade from S63)";
          break;
        case PritalioTypeDescriptionsFromMachine.S103UpgradeFromS43:
          theDeviceDescription = "S103 (upgrade from S43)";
          break;
        case PritalioTypeDescriptionsFromMachine.S43:
          theDeviceDescription = "S43";
          break;
        case PritalioTypeDescriptionsFromMachine.S63:
          theDeviceDescription = "S63";
          break;
        case PritalioTypeDescriptionsFromMachine.S63UpgradeFromS43:
          theDeviceDescription = "S63 (upgrade from S43)";
          break;
        default:
          theDeviceDescription = "(unknown device type)";
          break;
      }
      return Result.Ok;
    }

    /// <summary>
    /// Resets the cache to Unknown so that the next ConnectedTypeDescription access reads the
    /// machine again.
    /// </summary>
    protected override void cleanConnectedTypeInfo() => m_ConnectedTypeDescription = PritalioTypeDescriptionsFromMachine.Unknown;
  }
}
