/*
 * Reads the laser's serial number, firmware string and pulse repetition rate range, runs a
 * request/response exchange with the device, and provides helpers for bit tests, lost-connection
 * notices and a blocking communication check. The three getters share one pattern: a simulated
 * (Offline) device returns canned values, a Disconnected device yields OperationFailed without any
 * traffic, and otherwise the value comes from requestDevice. requestDevice chains building,
 * sending, waiting, optional echo removal, response checking and decimal-point correction, and
 * stops at the first step that is not Ok. Most methods turn exceptions into an error message box
 * and Result.ExceptionError.
 */
using System;
using System.Collections;
using System.Threading;
using System.Windows.Forms;
using System.Globalization;

using GALDELIO.Core;
using GALDELIO.Core.Utility;
using Laser;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.ClientDevice;
using Infrastructure;

using GALDELIO.Core.SerialComm;
namespace GALDELIO.Core.IPGYLPB1
{
  /// <summary>Implementation of the fiber laser device.</summary>
  public partial class IpgYlpB1Laser : ClientDeviceControl, IPlugin, ILaserIO, ILaser, ILaserPointer, IIPG_YLP_B1
  {
    #region private functions

    #region device information
    /// <summary>Get serial number of device.</summary>
    /// <param name="theDeviceSerial">Serial number of device.</param>
    /// <returns>error code</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result getDeviceSerial(out string theDeviceSerial)
    {
      // Cleared first so every failure path, including the exception path, leaves the caller an
      // empty string rather than an unassigned value.
      theDeviceSerial = string.Empty;

      try
      {
        Result result = Result.CommunicationError;

        DeviceState deviceState;
        // Simulation state is tested before connection state, so a simulated device answers even
        // when no link exists; the same deviceState variable is then reused for the connection
        // query.
        base.GetSimulationState(out deviceState);
        if (deviceState == DeviceState.Offline)
        {
          // in simulation mode, just return a simulated serial number
          theDeviceSerial = Strings.SimulatedDeviceSerial;
          result = Result.Ok;
        }
        else
        {
          base.GetConnectionState(out deviceState);
          if (deviceState == DeviceState.Disconnected)
          {
            // Only Disconnected stops here; any other connection state goes on to the real
            // request.
            result = Result.OperationFailed;
          }
          else
          {
            // request serial number
            string sResponse;
            // On failure requestDevice has already reported through SendError, and theDeviceSerial
            // stays empty.
            result = requestDevice(CommandCode.ReadDeviceSN, CommandType.Read, out sResponse);
            if (result == Result.Ok)
            {
              // The response has already had its command echo stripped and its decimal point
              // corrected inside requestDevice.
              theDeviceSerial = sResponse;
            }
          }
        }
        return result;
      }
      catch (Exception exc)
      {
        string sMessage = string.Format(Strings.CouldNotDetermine, exc.Source, exc.StackTrace, exc.Message);
        // The message box is modal, so the calling thread waits until the user dismisses it before
        // ExceptionError is returned.
        MessageBox.Show(sMessage, Strings.SourceIPG, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return Result.ExceptionError;
      }
      finally
      {
      }
    }

    /// <summary>Get firmware version string of device.</summary>
    /// <param name="theDeviceFirmware">Firmware version string of device.</param>
    /// <returns>error code</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result getDeviceFirmware(out string theDeviceFirmware)
    {
      // Same flow as getDeviceSerial, differing only in the command code and the simulated string.
      theDeviceFirmware = string.Empty;

      try
      {
        Result result = Result.CommunicationError;

        DeviceState deviceState;
        base.GetSimulationState(out deviceState);
        if (deviceState == DeviceState.Offline)
        {
          // in simulation mode, just return a simulated firmware version
          theDeviceFirmware = Strings.SimulatedDeviceFirmware;
          result = Result.Ok;
        }
        else
        {
          base.GetConnectionState(out deviceState);
          if (deviceState == DeviceState.Disconnected)
          {
            result = Result.OperationFailed;
          }
          else
          {
            // request firmware
            string sResponse;
            result = requestDevice(CommandCode.ReadFWRevision, CommandType.Read, out sResponse);
            if (result == Result.Ok)
            {
              theDeviceFirmware = sResponse;
            }
          }
        }
        return result;
      }
      catch (Exception exc)
      {
        string sMessage = string.Format(Strings.CouldNotDetermine, exc.Source, exc.StackTrace, exc.Message);
        MessageBox.Show(sMessage, Strings.SourceIPG, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return Result.ExceptionError;
      }
      finally
      {
      }
    }

    /// <summary>Get PRR range of device.</summary>
    /// <param name="theMinFrequency">Minimum possible frequency.</param>
    /// <param name="theMaxFrequency">Maximum possible frequency.</param>
    /// <returns>error code</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result getPRRRange(out double theMinFrequency, out double theMaxFrequency)
    {
      theMinFrequency = 0;
      theMaxFrequency = 0;

      try
      {
        // in simulation mode, just return default values
        DeviceState deviceState;
        base.GetSimulationState(out deviceState);
        if (deviceState == DeviceState.Offline)
        {
          // A simulated device reports a fixed range of 0 to 100000.
          theMinFrequency = 0;
          theMaxFrequency = 100000;
          return Result.Ok;
        }
        else
        {
          base.GetConnectionState(out deviceState);
          if (deviceState == DeviceState.Disconnected)
          {
            return Result.OperationFailed;
          }
        }

        // get PRR range from device
        string sFreqRange;
        // ReadPRRRange is the one command whose echo is not stripped by requestDevice, so the raw
        // reply text is split here.
        Result result = requestDevice(CommandCode.ReadPRRRange, CommandType.Read, out sFreqRange);
        if (result == Result.Ok)
        {
          // The reply is read as two ';'-separated fields, minimum first, parsed with the
          // invariant culture so '.' is the decimal separator; for example "1000;50000" gives min
          // 1000 and max 50000. A reply with no ';' makes sFreqs[1] throw, which the catch turns
          // into ExceptionError.
          string[] sFreqs = sFreqRange.Split(';');
          double dMinFreq;
          double dMaxFreq;
          if (double.TryParse(sFreqs[0], NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out dMinFreq) == true)
          {
            if (double.TryParse(sFreqs[1], NumberStyles.Float, CultureInfo.InvariantCulture.NumberFormat, out dMaxFreq) == true)
            {
              // Both outputs are set only when both fields parse; otherwise they stay 0 while the
              // method still returns Ok.
              theMinFrequency = dMinFreq;
              theMaxFrequency = dMaxFreq;
            }
          }
        }
        else
        {
          // Adds a PRR-specific error on top of the report already made inside requestDevice.
          SendError(Strings.MsgCouldNotReadPRRRange, (int) result);
        }
        return result;
      }
      catch (Exception exc)
      {
        string sMessage = string.Format(Strings.CouldNotDetermine, exc.Source, exc.StackTrace, exc.Message);
        MessageBox.Show(sMessage, Strings.SourceIPG, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return Result.ExceptionError;
      }
      finally
      {
      }
    }
    #endregion

    #region request/response protocol
    /// <summary>Send a request to device and wait for response.</summary>
    /// <param name="theRequest">Element of command enumeration.</param>
    /// <param name="theType">Type of command (read, write or execute).</param>
    /// <param name="theResponse">Response string of device.</param>
    /// <param name="theParamList">Additional optional parameters.</param>
    /// <returns>error code</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result requestDevice(CommandCode theRequest, CommandType theType, out string theResponse, params object[] theParamList)
    {
      // Stays empty on every path except full success.
      theResponse = "";
      try
      {
        Result result = Result.CommunicationError;
        string sResponse = string.Empty;

        // build request string
        string sRequest;
        // Each stage runs only if the previous one returned Ok; the first failure is reported
        // through SendError with the command and its type, and its code is returned at once.
        result = buildRequestString(theRequest, out sRequest, theParamList);

        if (result == Result.Ok)
        {
          // send request to device
          result = sendRequest(sRequest);
        }
        else
        {
          SendError(string.Format(Strings.MsgErrorWithCommand, theRequest, theType), (int) result);
          return result;
        }

        if (result == Result.Ok)
        {
          // wait for response from device
          result = waitForResponse(out sResponse);
          if (result == Result.Ok)
          {
            // remove echo of command code
            if (isCommandCodeToRemove(theRequest) == true)
            {
              // A failure here is caught by the next stage's check, which reports it and returns.
              result = removeCommandCode(ref sResponse);
            }
          }
        }
        else
        {
          SendError(string.Format(Strings.MsgErrorWithCommand, theRequest, theType), (int) result);
          return result;
        }

        if (result == Result.Ok)
        {
          // check response for error
          result = checkResponse(theType, sResponse);
        }
        else
        {
          SendError(string.Format(Strings.MsgErrorWithCommand, theRequest, theType), (int) result);
          return result;
        }

        if (result == Result.Ok)
        {
          theResponse = sResponse;
          // Correction is applied only to the successful result, after checkResponse has seen the
          // uncorrected text.
          correctDecimalPoint(ref theResponse);
        }
        else
        {
          SendError(string.Format(Strings.MsgErrorWithCommand, theRequest, theType), (int) result);
          return result;
        }

        return result;
      }
      catch (Exception exc)
      {
        string sMessage = string.Format(Strings.CouldNotDetermine, exc.Source, exc.StackTrace, exc.Message);
        MessageBox.Show(sMessage, Strings.SourceIPG, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return Result.ExceptionError;
      }
      finally
      {
      }
    }

    /// <summary>Check if command code echo has to be removed from response.</summary>
    /// <param name="theRequest">Command code of request.</param>
    /// <returns>true if code has to be removed</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private bool isCommandCodeToRemove(CommandCode theRequest)
    {
      // ReadPRRRange is the only command kept with its echo; every other command has the echo
      // removed.
      if (theRequest == CommandCode.ReadPRRRange)
      {
        return false;
      }
      return true;
    }
    #endregion

    /// <summary>Check if a given bit in an Int64 value is set.</summary>
    /// <param name="theValue">Value to check.</param>
    /// <param name="theBit">Bit to check in range from 0 to 63.</param>
    /// <param name="IsSet">True if bit is set else false.</param>
    /// <returns>error code</returns>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result isBitSet(long theValue, int theBit, out bool IsSet)
    {
      IsSet = false;
      try
      {
        Result result = Result.Ok;

        // The value becomes a base-2 string padded to 64 characters, so index 0 holds bit 63 and
        // index 63 holds bit 0; bit n is therefore read at 63 - n. Example: value 5 ("101") has
        // '1' at indexes 61 and 63, so theBit 2 reads index 61 and gives true. A negative value
        // already yields all 64 two's-complement digits, so padding changes nothing.
        string sBitfield = Convert.ToString(theValue, 2);
        string sBits;
        bool[] bBitset = new bool[64];
        sBits = sBitfield.PadLeft(64, '0');
        for (int i = 0; i < 64; ++i)
        {
          if (sBits[i] != '1')
          {
            continue;
          }
          bBitset[i] = true;
        }
        BitArray bitArray = new BitArray(bBitset);
        // A theBit outside 0 to 63 gives an index outside the BitArray, which throws and returns
        // ExceptionError.
        IsSet = bitArray.Get(63 - theBit);
        return result;
      }
      catch (Exception exc)
      {
        string sMessage = string.Format(Strings.CouldNotDetermine, exc.Source, exc.StackTrace, exc.Message);
        MessageBox.Show(sMessage, Strings.SourceIPG, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return Result.ExceptionError;
      }
      finally
      {
      }
    }

    /// <summary>
    /// Sends an error notice with a fixed info code to the host application and returns Ok; unlike
    /// the other helpers, an exception here is swallowed without a message box.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result handleConnectionLostError()
    {
      try
      {
        Result result = Result.Ok;
        InvokeNotifyHostApplication(this, InfoType.Error, 111011001, "Connection to device has been lost.");
        return result;
      }
      catch (Exception)
      {
        return Result.ExceptionError;
      }
      finally
      {
      }
    }

    /// <summary>
    /// Repeats ReadDeviceID requests behind a splash screen until one succeeds or the user presses
    /// Escape, returning Ok or ProcessCanceled.
    /// </summary>
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    private Result checkCommunication()
    {
      try
      {
        Result result = Result.Undefined;
        // The tick count serves as the splash id, so the later text updates and EndSplash address
        // this same splash.
        int nSplashId = GetTickCount();
        WinAPI.GetAsyncKeyState(27); // VK_ESCAPE, reset key state
        BeginSplash(GetSplashInstance(), nSplashId, Strings.TitleCheckCommunication,
          string.Format(Strings.MsgAttemptToCheckCommunication, GetInstanceIndex2(this) + 1));

        // There is no retry limit; apart from an exception, only an Ok reply or an Escape press
        // ends the loop. Every failure code is retried, but only timeouts change the splash text.
        while (result != Result.Ok)
        {
          // Ask for device ID
          string sResponse = string.Empty;
          result = this.requestDevice(CommandCode.ReadDeviceID, CommandType.Read, out sResponse);
          if (result == Result.CommunicationTimeout)
          {
            // The instance index is shown 1-based, so index 0 appears as device 1.
            SetSplashInfoTextAsync(GetSplashInstance(), nSplashId,
              string.Format(Strings.MsgCheckCommunicationRetry, GetInstanceIndex2(this) + 1));
          }

          short sState = WinAPI.GetAsyncKeyState(27); // VK_ESCAPE
          // Any nonzero state counts as a cancel, whether Escape is held now or was pressed since
          // the previous query.
          if (sState != 0)
          {
            result = Result.ProcessCanceled;
            SetSplashInfoTextAsync(GetSplashInstance(), nSplashId, Strings.MsgAbortDueToEsc);
            // The pause keeps the abort message readable, and it blocks this thread for two
            // seconds.
            System.Threading.Thread.Sleep(2000); // wait two seconds
            break;
          }
          // Pumps pending window messages between attempts so the splash and UI stay responsive
          // during the loop.
          ProcessMessages();
        }

        // Reached after both success and Escape cancellation, so the splash is closed on both of
        // those paths.
        EndSplash(GetSplashInstance(), nSplashId);
        return result;
      }
      catch (Exception exc)
      {
        string sMessage = string.Format(Strings.CouldNotDetermine, exc.Source, exc.StackTrace, exc.Message);
        MessageBox.Show(sMessage, Strings.SourceIPG, MessageBoxButtons.OK, MessageBoxIcon.Error);
        return Result.ExceptionError;
      }
      finally
      {
      }
    }

    #endregion
  }
}
