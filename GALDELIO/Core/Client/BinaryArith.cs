using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;

namespace GALDELIO.Core.Client
{
    public class BinaryArith
    {
        /// <summary>
        /// Bit positions count from 0 (least significant), and only 0 to 63 fit a ulong. Example:
        /// value 5, bit 1, HIGH gives 7; value 7, bit 0, LOW gives 6.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result SetBit(ulong theValue, ulong theBit, SignalState theState, out ulong theNewValue)
        {
            Result result;

            // The input is preset as the result, so a state other than HIGH or LOW, or an
            // exception, returns it unchanged.
            theNewValue = theValue;
            try
            {
                result = Result.NO_ERROR;

                // The mask is built through a double power of two and then cast back to ulong.
                ulong lBitMask = (ulong)Math.Pow((double)2, theBit);

                switch (theState)
                {
                    case SignalState.HIGH:
                        theNewValue = theValue | lBitMask;
                        break;
                    case SignalState.LOW:
                        theNewValue = theValue & ~lBitMask;
                        break;
                }
            }
            catch (Exception theException)
            {
                // Failures are shown to the user in a message box and also reported through the
                // returned Result.
                String lstrMessage = String.Format(@"Typ:BinaryArith.SetBit, Source:{0}, StackTrace:{1}, Message:{2}.", theException.Source, theException.StackTrace, theException.Message);
                MessageBox.Show(lstrMessage, @"ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                result = Result.FUNCTION_EXCEPTION_OCCURED;
            }
            return result;
        }

        /// <summary>
        /// The state is LOW unless the masked bit is set. After a failure it also stays LOW, so
        /// check the returned Result first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Result GetBit(ulong theValue, ulong theBit, out SignalState theState)
        {
            Result result;

            theState = SignalState.LOW;
            try
            {
                result = Result.NO_ERROR;

                ulong lBitMask = (ulong)Math.Pow((double)2, theBit);

                if ((theValue & lBitMask) != 0)
                {
                    theState = SignalState.HIGH;
                }
            }
            catch (Exception theException)
            {
                String lstrMessage = String.Format(@"Typ:BinaryArith.GetBit, Source:{0}, StackTrace:{1}, Message:{2}.", theException.Source, theException.StackTrace, theException.Message);
                MessageBox.Show(lstrMessage, @"ERROR", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                result = Result.FUNCTION_EXCEPTION_OCCURED;
            }
            return result;
        }
    }
}
