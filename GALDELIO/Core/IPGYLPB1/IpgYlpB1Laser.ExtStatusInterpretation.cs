/*
 * Turns an extended-status integer reported by the laser device into readable text by testing bits
 * 0 through 14 one at a time, in ascending order, through isBitSet. For each bit it appends either
 * a labelled description of that state or a matching "NOT ..." label, so on success the text holds
 * fifteen phrases in bit order. The method returns Result.OK with that text, or shows a message
 * box and returns Result.NOK when an exception escapes the checks.
 */
using System;
using System.Windows.Forms;
using Average = System.Double;
using Bool = System.Boolean;
using Count = System.Int32;
using Energy = System.Double;
using Frequency = System.Double;
using Pulses = System.Int32;
using Rate = System.Double;
using Time = System.Int32;
using Voltage = System.Double;
using Int32 = System.Int32;
using Word = System.UInt16;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
namespace GALDELIO.Core.IPGYLPB1;

public partial class IpgYlpB1Laser
{
    /// <summary>
    /// Builds the text in a local string and copies it to theInterpretation only after all fifteen
    /// checks finish, so a failure partway through leaves the caller with an empty interpretation
    /// rather than a partial one.
    /// </summary>
    Result getDeviceExtStatusInterpretation(int theDeviceExtStatus, out string theInterpretation)
    {
        Result retVal = Result.OK;
        // An out parameter must be assigned before the method can return or throw, and this empty
        // value is what callers get on the error path.
        theInterpretation = String.Empty;
        string status = "";
        try
        {
            // One flag is reused for every bit; each isBitSet call overwrites it, so it never
            // carries a value from one bit over to the next.
            Bool bitsetInterptretationFound = false;
            Result theResult = isBitSet(theDeviceExtStatus, 0, out bitsetInterptretationFound);
            // A bit counts as set only when isBitSet returns zero and reports the bit set; a
            // failed test produces the same "NOT" phrase as a clear bit, so the text cannot tell
            // the two apart. For example, with theDeviceExtStatus = 5 (binary 101), if isBitSet
            // reports bits 0 and 2 set, the text starts with the INITIALIZATION phrase, then "NOT
            // INIT DRIVER", then the APPLICATION MODE phrase.
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                // Phrases are appended directly after one another with no separator, so the output
                // is one continuous string whose order follows the bit numbers.
                status += "INITIALIZATION State-machine is initializing the device and controller";
            }
            else
            {
                status += "NOT INITIALIZATION";
            }

            theResult = isBitSet(theDeviceExtStatus, 1, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "INIT DRIVER State-machine is initializing the driver software";
            }
            else
            {
                status += "NOT INIT DRIVER";
            }

            theResult = isBitSet(theDeviceExtStatus, 2, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "APPLICATION MODE State-machine switched to application mode";
            }
            else
            {
                status += "NOT APPLICATION MODE";
            }

            theResult = isBitSet(theDeviceExtStatus, 3, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "SYSTEMFAULT State-machine detected a system fault";
            }
            else
            {
                status += "NOT SYSTEMFAULT";
            }

            theResult = isBitSet(theDeviceExtStatus, 4, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "POWERFAULT Power supply fault detected";
            }
            else
            {
                status += "NOT POWERFAULT";
            }

            theResult = isBitSet(theDeviceExtStatus, 5, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "ENERGY READY Energy is ready for pulses";
            }
            else
            {
                status += "NOT ENERGY READY";
            }

            theResult = isBitSet(theDeviceExtStatus, 6, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "LASER ON Laser is switched on";
            }
            else
            {
                status += "NOT LASER ON";
            }

            theResult = isBitSet(theDeviceExtStatus, 7, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "SWITCH ON The 'switch on' condition identified by the controller is true";
            }
            else
            {
                status += "NOT SWITCH ON";
            }

            theResult = isBitSet(theDeviceExtStatus, 8, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "HIGHVOLT ON The high voltage of the power-supply is switched on.";
            }
            else
            {
                status += "NOT HIGHVOLT ON";
            }

            theResult = isBitSet(theDeviceExtStatus, 9, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "PULSE BURST The laser is at 'pulse burst' mode";
            }
            else
            {
                status += "NOT PULSE BURST";
            }

            theResult = isBitSet(theDeviceExtStatus, 10, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "PULSE PICKING The laser is at 'pulse picking' mode";
            }
            else
            {
                status += "NOT PULSE PICKING";
            }

            theResult = isBitSet(theDeviceExtStatus, 11, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "PULSE ON THE FLY The laser is at 'pulse on the fly' mode";
            }
            else
            {
                status += "NOT PULSE ON THE FLY";
            }

            theResult = isBitSet(theDeviceExtStatus, 12, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                // The "RB 101" inside this phrase is plain text copied into the output; nothing in
                // this method reads or checks it.
                status += "PARAMETER ADJUSTED At least one laser parameter (RB 101) adjusted because it was out of range";
            }
            else
            {
                status += "NOT PARAMETER ADJUSTED";
            }

            theResult = isBitSet(theDeviceExtStatus, 13, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "SWITCH ON HINT The 'switch on' command will fail because the software laser switch is off";
            }
            else
            {
                status += "NOT SWITCH ON HINT";
            }

            // Bit 14 is the last bit tested, so bits above it in theDeviceExtStatus leave the text
            // unchanged.
            theResult = isBitSet(theDeviceExtStatus, 14, out bitsetInterptretationFound);
            if (theResult == 0 && bitsetInterptretationFound == true)
            {
                status += "SWITCH OFF HINT The 'switch off' command will fail because the software laser switch is on";
            }
            else
            {
                status += "NOT SWITCH OFF HINT";
            }

            // The assembled text is published only here, after every check has run.
            theInterpretation = status;
            retVal = Result.OK;
        }
        catch (System.Exception e)
        {
            // The message combines the exception's source, stack trace and message so the user
            // sees where the interpretation failed.
            string message = String.Format("Info: GALDELIO IPG YLPB machine state; {0} {1} {2}", e.Source, e.StackTrace, e.Message);
            // Showing a modal message box blocks the calling thread until the user closes it, and
            // it needs a context in which Windows Forms can display a dialog.
            MessageBox.Show(message, "Info", MessageBoxButtons.OK, MessageBoxIcon.Error);
            retVal = Result.NOK;
        }
        return retVal;
    }
}
