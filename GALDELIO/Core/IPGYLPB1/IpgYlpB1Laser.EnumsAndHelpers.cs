/*
 * Holds the private enums the laser driver uses to describe firmware generation, command kind and
 * numeric command codes, along with a set of stateless internal static helpers. Each helper takes
 * its arguments as object, casts them to a concrete type and forwards to one framework or instance
 * call. The concrete types are string, ClientInitParameter, ClientControl, IpgYlpB1Laser,
 * GALDELIOSerialComm and BitArray. A wrong argument type therefore fails with InvalidCastException
 * inside the helper, and a null string fails on its first instance call. The lock helpers wrap
 * Monitor directly, so callers must pair them themselves.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Threading;

using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using Laser;
using GALDELIO.Core.Utility;
using DevInfra = Infrastructure;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.SerialComm;
namespace GALDELIO.Core.IPGYLPB1;



/// <summary>
/// Represents the IPG YLP-B1 laser device implemented as ClientDeviceControl
/// </summary>
public partial class IpgYlpB1Laser : GALDELIO.Core.Client.ClientDevice.ClientDeviceControl, DevInfra.IPlugin, ILaserIO, GALDELIO.Core.Client.IContracts.ILaser, ILaserPointer, IIPG_YLP_B1
{
    #region Private Enummeration

    /// <summary>
    /// Two firmware generations, YLP_V1 = 0 and YLP_V2 = 1. Because YLP_V1 is the zero value, an
    /// unassigned field of this type holds it.
    /// </summary>
    private enum FirmwareType
    {
        YLP_V1 = 0,
        YLP_V2,
    }

    /// <summary>
    /// Read = 0 is likewise the value of an unassigned CommandType.
    /// </summary>
    private enum CommandType
    {
        Read = 0,
        Set,
    }

    /// <summary>
    /// Members without an initializer take the previous value plus one. ReadDeviceSN through
    /// ReadDeviceTemperature are therefore 2 to 5, and the numbering jumps only at explicit values
    /// such as ReadReadLatchedPower = 9, which makes the next three 10 to 12.
    /// </summary>
    private enum CommandCode
    {
        ReadDeviceID = 0x01,
        ReadDeviceSN,
        ReadFWRevision,
        ReadDeviceStatus,
        ReadDeviceTemperature,
        ReadReadLatchedPower = 9,
        ReadDigitalInterfaceStatus,
        ReadExtendedStatus,
        ReadBRCounter,
        /// <summary>
        /// ReadPRRRange restarts the count at 18, so ReadHeadTemperature through SetSaveParameters
        /// run from 19 to 26.
        /// </summary>
        ReadPRRRange = 18,
        ReadHeadTemperature,
        ReadOperatingMode1,
        ReadOperatingMode2,
        ReadOperatingMode3,
        ReadOperatingMode4,
        SetOperatingMode3,
        SetOperatingMode4,
        SetSaveParameters,
        /// <summary>
        /// SetPRR = 28 leaves 27 unused; ReadPRR, SetBoosterON, SetBoosterOFF and SetOperatingPower
        /// follow as 29 to 32.
        /// </summary>
        SetPRR = 28,
        ReadPRR,
        SetBoosterON,
        SetBoosterOFF,
        SetOperatingPower,
        ReadOperatingPower = 34,
        ReadPRRMonitor = 38,
        /// <summary>
        /// SetGuideLaserON = 40 makes SetGuideLaserOFF, SetMOON and SetMOOFF 41, 42 and 43.
        /// </summary>
        SetGuideLaserON = 40,
        SetGuideLaserOFF,
        SetMOON,
        SetMOOFF,
    }
    #endregion

    #region Internal Helpers

    /// <summary>
    /// Text and caption must be strings or null; any other type throws InvalidCastException before
    /// the dialog opens.
    /// </summary>
    internal static DialogResult ShowMessageBoxTopMost(object text, object caption, MessageBoxButtons buttons, MessageBoxIcon icon)
    {
        return CProMessageBox.ShowDialogTopMost((string)text, (string)caption, buttons, icon);
    }

    internal static Result InvokeEnableRs232GuideLaser(object device, bool IsEnabled)
    {
        return ((IpgYlpB1Laser)device).EnableRS232GuideLaser(IsEnabled);
    }

    internal static Result InvokeEnableRs232PowerSettings(object device, bool IsEnabled)
    {
        return ((IpgYlpB1Laser)device).EnableRS232PowerSettings(IsEnabled);
    }

    internal static Result InvokeEnableRs232EmergencyStopPin(object device, bool IsEnabled)
    {
        return ((IpgYlpB1Laser)device).EnableRS232EmergencyStopPin(IsEnabled);
    }

    internal static Result InvokeEnableRs232BitstreamMode(object device, bool IsEnabled)
    {
        return ((IpgYlpB1Laser)device).EnableRS232BitstreamMode(IsEnabled);
    }

    /// <summary>
    /// The message is cast to string here, so a non-string argument fails before the host is
    /// notified.
    /// </summary>
    internal static void InvokeNotifyHostApplication(object control, InfoType infoType, int code, object message)
    {
        ((GALDELIO.Core.Client.ClientControl)control).NotifyHostApplication(infoType, code, (string)message);
    }

    internal static bool InvokeStringEndsWith(object text, object value)
    {
        // EndsWith(string) without a StringComparison compares using the current culture, not
        // ordinally.
        return ((string)text).EndsWith((string)value);
    }

    /// <summary>
    /// ClientInitParameter has to be a reference type for this assignment through a cast to
    /// compile, so the change lands on the caller's object; the other SetInit helpers behave the
    /// same way.
    /// </summary>
    internal static void SetInitModuleId(object initParameter, ModuleID moduleId)
    {
        ((ClientInitParameter)initParameter).ModuleID = moduleId;
    }

    internal static void SetInitInstanceIndex(object initParameter, int instanceIndex)
    {
        ((ClientInitParameter)initParameter).InstanceIndex = instanceIndex;
    }

    internal static void SetInitUserLevel(object initParameter, UserLevel userLevel)
    {
        ((ClientInitParameter)initParameter).UserLevel = userLevel;
    }

    internal static void SetInitConfigFile(object initParameter, object configFile)
    {
        ((ClientInitParameter)initParameter).ConfigFile = (string)configFile;
    }

    internal static Result InvokeInitClient(object control, object initParameter)
    {
        return ((GALDELIO.Core.Client.ClientControl)control).InitClient((ClientInitParameter)initParameter);
    }

    internal static DialogResult ShowMessageBox(object text, object caption)
    {
        return MessageBox.Show((string)text, (string)caption);
    }

    internal static object ConcatObjects(object first, object second)
    {
        // string.Concat(object, object) treats a null argument as empty, so ConcatObjects(null,
        // "x") yields "x".
        return string.Concat(first, second);
    }

    internal static object ReplaceChar(object text, char oldChar, char newChar)
    {
        return ((string)text).Replace(oldChar, newChar);
    }

    /// <summary>
    /// Request is cast to string before sending; only a GALDELIOSerialComm instance is accepted as
    /// serialComm.
    /// </summary>
    internal static Result SendSerialRequest(object serialComm, object request)
    {
        return ((GALDELIOSerialComm)serialComm).SendRequest((string)request);
    }

    internal static int IndexOfChar(object text, char value)
    {
        // Returns -1 when the character does not occur in the text.
        return ((string)text).IndexOf(value);
    }

    internal static object RegexReplace(object input, object pattern, object replacement)
    {
        // An invalid pattern throws ArgumentException; a null input, pattern or replacement throws
        // ArgumentNullException.
        return Regex.Replace((string)input, (string)pattern, (string)replacement);
    }

    internal static object SubstringFrom(object text, int startIndex)
    {
        // A startIndex equal to the length gives an empty string; a negative or larger index
        // throws ArgumentOutOfRangeException.
        return ((string)text).Substring(startIndex);
    }

    internal static int GetStringLength(object text)
    {
        return ((string)text).Length;
    }

    internal static object SplitByChars(object text, object separators)
    {
        return ((string)text).Split((char[])separators);
    }

    internal static object FormatString(object format, object arg0, object arg1)
    {
        return string.Format((string)format, arg0, arg1);
    }

    internal static object ConvertToStringRadix(long value, int toBase)
    {
        // Convert.ToString(long, int) accepts only bases 2, 8, 10 and 16. For example, 5 in base 2
        // gives "101", and a negative value in a non-decimal base comes out as two's complement.
        return Convert.ToString(value, toBase);
    }

    internal static object PadLeftChar(object text, int totalWidth, char paddingChar)
    {
        // Combined with the radix helper, PadLeftChar("101", 8, '0') gives "00000101"; text
        // already at or above totalWidth is returned unchanged.
        return ((string)text).PadLeft(totalWidth, paddingChar);
    }

    internal static char GetCharAt(object text, int index)
    {
        return ((string)text)[index];
    }

    internal static bool GetBitArrayBit(object bits, int index)
    {
        // The index must be non-negative and below the BitArray's Length, or
        // ArgumentOutOfRangeException is thrown.
        return ((BitArray)bits).Get(index);
    }

    internal static int GetInstanceIndex2(object device)
    {
        return ((IpgYlpB1Laser)device).InstanceIndex;
    }

    internal static void ProcessMessages()
    {
        // Application.DoEvents processes queued window messages on the calling thread, so event
        // handlers can run re-entrantly before this returns.
        Application.DoEvents();
    }

    internal static bool StringEquals(object first, object second)
    {
        // The string == operator compares values ordinally; two nulls are equal, and null never
        // equals a non-null string.
        return (string)first == (string)second;
    }

    internal static Result InvokeSetGateState(object device, bool bOpen, VerifyState theVerifyState)
    {
        return ((IpgYlpB1Laser)device).SetGateState(bOpen, theVerifyState);
    }

    internal static void EnterLock(object lockObject)
    {
        // Monitor locks are reentrant per thread, so each EnterLock needs a matching ExitLock on
        // the same thread.
        Monitor.Enter(lockObject);
    }

    internal static void ExitLock(object lockObject)
    {
        // Calling this from a thread that does not hold the lock throws
        // SynchronizationLockException.
        Monitor.Exit(lockObject);
    }
    #endregion
}
