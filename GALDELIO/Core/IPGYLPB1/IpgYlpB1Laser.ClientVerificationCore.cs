/*
 * Turns an integer device interface status into readable text by testing bits 0 through 13 in turn
 * with the class's isBitSet helper and appending, for each bit, one resource message when it is
 * set and another when it is clear. The pieces are joined in bit order and handed back through the
 * out parameter only after all fourteen bits have been examined, so a caller gets either the full
 * text or an empty string. Any exception is shown to the user in a modal message box and turned
 * into an UNDEFINEDERROR result.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser
{
    /// <summary>
    /// Interpret the device interface status
    /// </summary>
    /// <param name="theInterfaceStatus">Input device interface</param>
    /// <param name="theInterpretation">Output device interface interpretation</param>
    /// <returns>Result</returns>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private Result getDigitalInterfaceInterpretation(int theInterfaceStatus, out string theInterpretation)
    {
        Result result = Result.OK;
        // The out parameter must be assigned before any exit, and it stays empty if an exception
        // ends the method before the final assignment.
        theInterpretation = string.Empty;

        try
        {
            // One flag and one accumulating string are reused by every bit test below, and each
            // test overwrites the flag.
            bool isSet = false;
            string text = "";

            // If isBitSet returns anything other than OK, the condition fails and the clear-bit
            // message is appended, so a failed test reads as a clear bit and the text gets no
            // error marker. The same holds for every later bit.
            result = this.isBitSet(theInterfaceStatus, 0, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12324);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12340);
            }

            // Each block adds exactly one message, so the result always holds fourteen pieces. For
            // a status of 5 (binary 101), bits 0 and 2 add their set messages, and bit 1 and bits
            // 3 to 13 add their clear messages.
            result = this.isBitSet(theInterfaceStatus, 1, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12358);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12374);
            }

            result = this.isBitSet(theInterfaceStatus, 2, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12392);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12408);
            }

            result = this.isBitSet(theInterfaceStatus, 3, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12426);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12442);
            }

            result = this.isBitSet(theInterfaceStatus, 4, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12460);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12476);
            }

            result = this.isBitSet(theInterfaceStatus, 5, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12494);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12510);
            }

            result = this.isBitSet(theInterfaceStatus, 6, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12528);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12544);
            }

            result = this.isBitSet(theInterfaceStatus, 7, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12562);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12578);
            }

            result = this.isBitSet(theInterfaceStatus, 8, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12596);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12642);
            }

            result = this.isBitSet(theInterfaceStatus, 9, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12690);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12734);
            }

            result = this.isBitSet(theInterfaceStatus, 10, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12780);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12826);
            }

            result = this.isBitSet(theInterfaceStatus, 11, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12874);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(12912);
            }

            result = this.isBitSet(theInterfaceStatus, 12, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(12952);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(13010);
            }

            // Bit 13 is the last one tested; bits 14 and above are never looked at, so they have
            // no effect on the text.
            result = this.isBitSet(theInterfaceStatus, 13, out isSet);
            if (result == Result.OK && isSet)
            {
                text += ResourceStrings.Messages.GetString(13070);
            }
            else
            {
                text += ResourceStrings.Messages.GetString(13092);
            }

            // The text is published only here, after every bit has been handled.
            theInterpretation = text;
            // This overwrites whatever the last isBitSet call returned, so earlier bit-test
            // failures never reach the caller.
            result = Result.OK;
        }
        catch (Exception ex)
        {
            // The format string receives the exception's source, stack trace and message, in that
            // order.
            var text = string.Format(ResourceStrings.Messages.GetString(13116), ex.Source, ex.StackTrace, ex.Message);
            // MessageBox.Show blocks the calling thread until the user closes the dialog.
            MessageBox.Show(text, ResourceStrings.Messages.GetString(13182), MessageBoxButtons.OK, MessageBoxIcon.Hand);
            return Result.UNDEFINEDERROR;
        }

        // Only reached after the try block finishes, where result was just set to OK.
        return result;
    }
}
