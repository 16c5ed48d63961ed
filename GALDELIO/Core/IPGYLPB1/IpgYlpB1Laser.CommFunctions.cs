/*
 * Sends text commands to a laser over a serial link and reads replies, and turns a numeric device
 * status into readable text. sendRequest resets the shared m_ManualResetEvent and then sends the
 * string while holding Lock/Unlock. waitForResponse then blocks on that same event and, once it is
 * signalled, copies DeviceResponse. Because of the shared event, a request must be sent before its
 * reply is awaited. The string helpers swap decimal commas for points, strip semicolons and cut a
 * leading command code. checkResponse rejects one-character 'E' or 'N' replies. Every method
 * catches its own exceptions, shows them in a message box and returns Result_LaserCommError.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Threading;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Utility;
using Laser;
using Infrastructure;
using common = GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.SerialComm;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser : GALDELIO.Core.Client.ClientDevice.ClientDeviceControl, IPlugin, Laser.ILaserIO, ILaser, Laser.ILaserPointer, Laser.IIPG_YLP_B1
{
    #region Comm Functions
    /// <summary>
    /// Returns whatever SendString reports. A non-OK result from SendString is passed back without
    /// any message; only an exception produces the error dialog.
    /// </summary>
    private common.Result sendRequest(string theRequest)
    {
        try
        {
            common.Result result = common.Result.Result_OK;
            // Clearing the event before sending means a signal left over from an earlier reply
            // cannot satisfy the waitForResponse call that follows this request.
            m_ManualResetEvent.Reset();
            // The send runs between Lock and Unlock. If SendString throws, Unlock still runs and
            // the catch below shows the error and returns Result_LaserCommError.
            Lock();
            try
            {
                result = m_GALDELIOSerialComm.SendString(theRequest);
            }
            finally
            {
                Unlock();
            }

            return result;
        }
        catch (Exception ex)
        {
            // MessageBox.Show is modal, so the calling thread stops here until the user closes the
            // dialog, and only then gets Result_LaserCommError.
            string sMsg = Resources.STR_EXCEPTION + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
            MessageBox.Show(sMsg, Resources.STR_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return common.Result.Result_LaserCommError;
        }
    }

    /// <summary>
    /// Waits once for the event set by the receive side. If it is signalled in time, the reply is
    /// copied from DeviceResponse and Result_OK is returned. On timeout, theResponse stays empty
    /// and Result_LaserCommUnknownResponse is returned.
    /// </summary>
    private common.Result waitForResponse(out string theResponse)
    {
        // The out parameter is assigned before the try, so it holds an empty string even when the
        // catch path returns.
        theResponse = string.Empty;
        try
        {
            common.Result result = common.Result.Result_OK;
            theResponse = string.Empty;
            // The do/while(false) runs exactly once; break only skips ahead to the reset below.
            do
            {
                // The timeout is in milliseconds. If m_ReadTimeOut_ms were Timeout.Infinite (-1),
                // this call would block until a reply arrives.
                bool response = m_ManualResetEvent.WaitOne(m_ReadTimeOut_ms, false);
                if (response == true)
                {
                    theResponse = DeviceResponse;
                }
                else
                {
                    result = common.Result.Result_LaserCommUnknownResponse;
                    break;
                }
            } while (false);
            // The event is reset after both outcomes, so the next wait starts unsignalled even if
            // a late reply set it after a timeout.
            m_ManualResetEvent.Reset();
            return result;
        }
        catch (Exception ex)
        {
            string sMsg = Resources.STR_EXCEPTION + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
            MessageBox.Show(sMsg, Resources.STR_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return common.Result.Result_LaserCommError;
        }
    }

    /// <summary>
    /// Replaces every comma with a point in place, so "12,5" becomes "12.5". A null string throws
    /// inside the try and ends as Result_LaserCommError.
    /// </summary>
    private common.Result correctDecimalPoint(ref string theString)
    {
        try
        {
            //format correction; using the german decimal comma creates trouble in the command parameters
            if (theString.IndexOf(',') > -1)
            {
                // Replace changes all commas in one call; the IndexOf test only avoids building a
                // new string when there is no comma.
                theString = theString.Replace(',', '.');
            }
            return common.Result.Result_OK;
        }
        catch (Exception ex)
        {
            string sMsg = Resources.STR_EXCEPTION + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
            MessageBox.Show(sMsg, Resources.STR_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return common.Result.Result_LaserCommError;
        }
    }

    /// <summary>
    /// Deletes every ';' from the string in place, so "A;B;" becomes "AB". A string without
    /// semicolons is left unchanged and still returns Result_OK.
    /// </summary>
    private common.Result removeAllSemicolons(ref string theString)
    {
        try
        {
            if (theString.IndexOf(';') > -1)
            {
                do
                {
                    // Replace removes all occurrences in a single pass, so the loop condition is
                    // false after the first run.
                    theString = theString.Replace(";", "");
                } while (theString.IndexOf(';') > -1);
            }
            return common.Result.Result_OK;
        }
        catch (Exception ex)
        {
            string sMsg = Resources.STR_EXCEPTION + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
            MessageBox.Show(sMsg, Resources.STR_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return common.Result.Result_LaserCommError;
        }
    }

    /// <summary>
    /// Drops everything up to and including the first ';' only. "PW;45.0" becomes "45.0", "A;B;C"
    /// becomes "B;C" and "XY;" becomes the empty string. A reply with no ';' is returned unchanged
    /// with Result_OK.
    /// </summary>
    private common.Result removeCommandCode(ref string theResponse)
    {
        try
        {
            common.Result result = common.Result.Result_OK;
            int idx = -1;
            do
            {
                idx = theResponse.IndexOf(';');
                if (idx == -1)
                {
                    result = common.Result.Result_OK;
                    break;
                }
                else
                {
                    // Moving past the semicolon keeps it out of the remaining text; Substring at
                    // the string's length yields "" rather than throwing.
                    idx++;
                    theResponse = theResponse.Substring(idx);
                }
            } while (false);
            return result;
        }
        catch (Exception ex)
        {
            string sMsg = Resources.STR_EXCEPTION + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
            MessageBox.Show(sMsg, Resources.STR_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return common.Result.Result_LaserCommError;
        }
    }

    /// <summary>
    /// Only a reply that is exactly one character long is inspected. That character being 'E' or
    /// 'N' gives Result_LaserCommInvalidResponse; any other reply, including longer ones that
    /// contain these letters, gives Result_OK.
    /// </summary>
    private common.Result checkResponse(CommandType theType, string theResponse)
    {
        try
        {
            common.Result result = common.Result.Result_OK;
            int idx = -1;
            do
            {
                // A reply such as "45.0" or an empty string leaves through this break with
                // Result_OK.
                if (theResponse.Length != 1)
                {
                    break;
                }
                idx = theResponse.IndexOf('E');
                if (idx > -1)
                {
                    result = common.Result.Result_LaserCommInvalidResponse;
                }
                // The two checks are independent; since the string has one character, at most one
                // of them can match.
                idx = theResponse.IndexOf('N');
                if (idx > -1)
                {
                    result = common.Result.Result_LaserCommInvalidResponse;
                }
            } while (false);
            return result;
        }
        catch (Exception ex)
        {
            string sMsg = Resources.STR_EXCEPTION + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
            MessageBox.Show(sMsg, Resources.STR_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return common.Result.Result_LaserCommError;
        }
    }

    #endregion Comm Functions

    /// <summary>
    /// Tests bits 0 to 11 of theDeviceStatus in order and appends one text piece per bit. A set bit
    /// adds its resource string; otherwise "Bit n not set. " is added. If isBitSet reports bit n of
    /// the value, a status of 5 (binary 101) yields the bit 0 text, "Bit 1 not set. ", the bit 2
    /// text, then "not set" entries for bits 3 to 11. Bits above 11 are never examined.
    /// </summary>
    private common.Result getDeviceStatusInterpretation(int theDeviceStatus, out string theInterpretation)
    {
        //IPG-YLP-B1 ..... decimal value described as followed:
        //bit0: Internal master oscillator fault
        //bit1: Interconnect fault
        //bit2: RF amplifier overtemperature
        //bit3: RF amplifier overpower reflected
        //bit4: System input power fault
        //bit5: Laser RF supply error
        //bit6: Laser pump diode current over limit
        //bit7: Internal fault
        //bit8: Key turned off
        //bit 9: EXT TRIG Protection fail
        //bit 10: Gate Power is OFF
        //bit 11: pulse over energy is triggered
        theInterpretation = string.Empty;
        try
        {
            common.Result result = common.Result.Result_OK;
            bool bitIsSet = false;
            string sInterpretation = "";
            do
            {
                result = isBitSet(theDeviceStatus, 0, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_0000_0001;
                }
                else
                {
                    // This branch is also taken when isBitSet returns something other than
                    // Result_OK, so a failed test is reported as "not set" text and not as an
                    // error.
                    sInterpretation += "Bit 0 not set. ";
                }
                result = isBitSet(theDeviceStatus, 1, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_0000_0010;
                }
                else
                {
                    sInterpretation += "Bit 1 not set. ";
                }
                result = isBitSet(theDeviceStatus, 2, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_0000_0100;
                }
                else
                {
                    sInterpretation += "Bit 2 not set. ";
                }
                result = isBitSet(theDeviceStatus, 3, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_0000_1000;
                }
                else
                {
                    sInterpretation += "Bit 3 not set. ";
                }
                result = isBitSet(theDeviceStatus, 4, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_0001_0000;
                }
                else
                {
                    sInterpretation += "Bit 4 not set. ";
                }
                result = isBitSet(theDeviceStatus, 5, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_0010_0000;
                }
                else
                {
                    sInterpretation += "Bit 5 not set. ";
                }
                result = isBitSet(theDeviceStatus, 6, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_0100_0000;
                }
                else
                {
                    sInterpretation += "Bit 6 not set. ";
                }
                result = isBitSet(theDeviceStatus, 7, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_1000_0000;
                }
                else
                {
                    sInterpretation += "Bit 7 not set. ";
                }

                result = isBitSet(theDeviceStatus, 8, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_1_0000_0000;
                }
                else
                {
                    sInterpretation += "Bit 8 not set. ";
                }
                result = isBitSet(theDeviceStatus, 9, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_10_0000_0000;
                }
                else
                {
                    sInterpretation += "Bit 9 not set. ";
                }
                result = isBitSet(theDeviceStatus, 10, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_100_0000_0000;
                }
                else
                {
                    sInterpretation += "Bit 10 not set. ";
                }
                result = isBitSet(theDeviceStatus, 11, out bitIsSet);
                if (result == common.Result.Result_OK && bitIsSet == true)
                {
                    sInterpretation += Resources.STR_IPG_YLP_B1_1000_0000_0000;
                }
                else
                {
                    sInterpretation += "Bit 11 not set. ";
                }

                // theInterpretation is assigned only here, after all twelve bits are done, so an
                // exception part way through leaves it empty.
                theInterpretation = sInterpretation;
                // The result is forced to OK, so non-OK values returned by isBitSet for individual
                // bits are discarded.
                result = common.Result.Result_OK;
            } while (false);
            return result;
        }
        catch (Exception ex)
        {
            string sMsg = Resources.STR_EXCEPTION + Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace;
            MessageBox.Show(sMsg, Resources.STR_ERROR_CAPTION, MessageBoxButtons.OK, MessageBoxIcon.Error);
            return common.Result.Result_LaserCommError;
        }
    }
}
