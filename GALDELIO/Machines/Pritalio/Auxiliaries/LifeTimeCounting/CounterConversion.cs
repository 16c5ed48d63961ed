/*
 * Translates values between the life-time data and the raw counter values held by the machine
 * controller. GetConversion chooses a delegate for each counter, and the caller passes a
 * Conversion that sets the direction. Every counter encoding keeps 0 apart by adding 1 on the way
 * to the machine. Temperatures and 2D points are packed by their own functions.
 * getSmcu4ParameterId maps temperature entries to parameter IDs. The class holds no state, so the
 * calls may come in any order.
 */
namespace GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting
{
    using System;
    using System.Drawing.Design;
    using System.Xml.Serialization;
    using System.Windows.Forms;
    using GALDELIO.Core.UI.ClientControls;
    using GALDELIO.Core.Utility;
    using GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage;

    internal static class CounterConversion
    {
        /// <summary>
        /// Direction of a conversion: ToMachine turns a life-time value into a counter, and
        /// ToLifeTimeData turns a counter back.
        /// </summary>
        internal enum Conversion
        {
            ToMachine,
            ToLifeTimeData
        }

        /// <summary>
        /// Signature shared by ConvertOneToOne, ConvertToCounterMinutes and ConvertUMtoCounterDM,
        /// so one delegate can serve both directions.
        /// </summary>
        internal delegate ulong delegate_ConvertCounter(Conversion theConversionType, ulong theValue);

        /// <summary>
        /// returns a function which coverts a counter of the machine to the needed values for the SMCU4
        /// </summary>
        /// <param name="theCounter">Counter to convert.</param>
        /// <returns>The conversion function, or null if there is none.</returns>
        internal static delegate_ConvertCounter GetConversion(Counters theCounter)
        {
            // Callers must handle a null result, which comes from LastAdjustedDepth and from any
            // counter not listed.
            switch (theCounter)
            {
                case Counters.ClampCycles:
                case Counters.ToolExchangesHolder01:
                case Counters.ToolExchangesHolder02:
                case Counters.ToolExchangesHolder03:
                case Counters.ToolExchangesHolder04:
                case Counters.ToolExchangesHolder05:
                case Counters.ToolExchangesHolder06:
                case Counters.ToolExchangesHolder07:
                case Counters.ToolExchangesHolder08:
                case Counters.ToolExchangesHolder09:
                case Counters.ToolExchangesHolder10:
                case Counters.ToolExchangesHolder11:
                case Counters.ToolExchangesHolder12:
                case Counters.ToolExchangesHolder13:
                case Counters.ToolExchangesHolder14:
                case Counters.ToolExchangesHolder15:
                case Counters.TotalDeviceRunningTime:
                case Counters.TotalMotorRunningTime:
                case Counters.LastMotorSwitchOffTime:
                case Counters.ReferenceHole1:
                case Counters.ReferenceHole2:
                case Counters.ToolAdjustmentsOnRamp:
                case Counters.DepthLimiterState:
                    {
                        // Plain counts and times are stored unscaled apart from the +1 offset.
                        return new delegate_ConvertCounter(ConvertOneToOne);
                    }

                case Counters.TotalVacuumTime:
                    {
                        // Scaled by 60 with rounding, so a round trip can change the value.
                        return new delegate_ConvertCounter(ConvertToCounterMinutes);
                    }

                case Counters.TotalDistanceX:
                case Counters.TotalDistanceY:
                case Counters.TotalDistanceZ:
                    {
                        // Scaled by 100000, so the counter keeps only whole multiples of that
                        // factor.
                        return new delegate_ConvertCounter(ConvertUMtoCounterDM);
                    }



                case Counters.LastAdjustedDepth:
                default:
                    return null;
            }
        }

        internal static ulong ConvertOneToOne(CounterConversion.Conversion theConversionType, ulong theValue)
        {
            // To the machine the value gains 1; back it loses 1, and Math.Max keeps 0 from
            // wrapping around, so stored 0 and 1 both read as 0. Example: 7 goes out as 8 and
            // comes back as 7.
            return (((Conversion.ToLifeTimeData == theConversionType) ? (Math.Max(theValue, 1) - 1) : (theValue + 1)));
        }

        private static ulong convertByFactor(CounterConversion.Conversion theConversionType, ulong theValue, decimal theConversionFactor)
        {
            // To the machine: value / factor, rounded half away from zero, then +1. Back: (counter
            // - 1) * factor, and 0 gives 0. Example with factor 60: 150 becomes 2.5, which rounds
            // to 3 and is stored as 4; reading it back gives (4 - 1) * 60 = 180.
            return ((Conversion.ToLifeTimeData == theConversionType) ? (theValue == 0 ? 0 : (ulong)((theValue - 1) * theConversionFactor)) : (ulong)Math.Round((theValue / theConversionFactor), MidpointRounding.AwayFromZero) + 1);
        }


        internal static ulong ConvertToCounterMinutes(CounterConversion.Conversion theConversionType, ulong theValue)
        {
            return (convertByFactor(theConversionType, theValue, 60.0M));
        }

        internal static ulong ConvertUMtoCounterDM(CounterConversion.Conversion theConversionType, ulong theValue)
        {
            return (convertByFactor(theConversionType, theValue, 100000.0M));
        }

        /// <summary>
        /// Converts a temperature to its counter value.
        /// </summary>
        /// <param name="theValue_C">in ℃</param>
        /// <returns>in 0.1 ℃, offset by 50 ℃, plus 1</returns>
        internal static ulong TemperatureToCounter(double theValue_C)
        {
            // Shifts by 50 and scales to tenths, so -50 becomes 0. Example: 21.35 gives 713.5.
            double adjustedValue = ((theValue_C + 50.0) * 10);

            // Anything below -50 is clamped to 0, so it is stored as 1 and reads back as -273.15.
            adjustedValue = Math.Max(0, adjustedValue);

            // Example: 713.5 rounds to 714 and is stored as 715.
            return (ulong)Math.Round(adjustedValue, MidpointRounding.AwayFromZero) + 1;
        }

        /// <summary>
        /// Converts a counter value to a temperature.
        /// </summary>
        /// <param name="theValue">value in 0.1 ℃, offset by 50 ℃, plus 1</param>
        /// <returns>value in ℃</returns>
        internal static double CounterToTemperature(ulong theValue)
        {
            // Counter 0, and the clamped value 1, both report -273.15 instead of a real reading.
            if (1 >= theValue)
            {
                return -273.15;
            }
            // Inverse of TemperatureToCounter. Example: 715 gives (714 * 0.1) - 50 = 21.4.
            return (((theValue - 1) * 0.1) - 50.0);
        }

        /// <summary>
        /// Returns the SMCU4 parameter ID for the temperature
        /// </summary>
        /// <param name="theTemperature">Temperature to look up.</param>
        /// <returns>The parameter ID, or -1 if there is none.</returns>
        internal static int getSmcu4ParameterId(Temperatures theTemperature)
        {
            // Stays -1 for any temperature without a case below.
            int aID = -1;
            switch (theTemperature)
            {
                // Each quantity has three IDs: the Min ID is the Current ID plus 15, and the Max
                // ID is the Current ID plus 25. Example: MotorX has 28, 43 and 53.
                case Temperatures.MotorXMin:
                    { aID = 43; break; }
                case Temperatures.MotorXMax:
                    { aID = 53; break; }
                case Temperatures.MotorXCurrent:
                    { aID = 28; break; }


                case Temperatures.MotorYCurrent:
                    { aID = 29; break; }
                case Temperatures.MotorYMax:
                    { aID = 54; break; }
                case Temperatures.MotorYMin:
                    { aID = 44; break; }


                case Temperatures.MotorZCurrent:
                    { aID = 30; break; }
                case Temperatures.MotorZMax:
                    { aID = 55; break; }
                case Temperatures.MotorZMin:
                    { aID = 45; break; }


                case Temperatures.DispenserCurrent:
                    { aID = 31; break; }
                case Temperatures.DispenserMax:
                    { aID = 56; break; }
                case Temperatures.DispenserMin:
                    { aID = 46; break; }


                case Temperatures.BoardCurrent:
                    { aID = 32; break; }
                case Temperatures.BoardMax:
                    { aID = 57; break; }
                case Temperatures.BoardMin:
                    { aID = 47; break; }


                case Temperatures.EndStageXCurrent:
                    { aID = 33; break; }
                case Temperatures.EndStageXMax:
                    { aID = 58; break; }
                case Temperatures.EndStageXMin:
                    { aID = 48; break; }


                case Temperatures.EndStageYCurrent:
                    { aID = 34; break; }
                case Temperatures.EndStageYMax:
                    { aID = 59; break; }
                case Temperatures.EndStageYMin:
                    { aID = 49; break; }


                case Temperatures.EndStageZCurrent:
                    { aID = 35; break; }
                case Temperatures.EndStageZMax:
                    { aID = 60; break; }
                case Temperatures.EndStageZMin:
                    { aID = 50; break; }


                case Temperatures.EndStageHFECCurrent:
                    { aID = 36; break; }
                case Temperatures.EndStageHFECMax:
                    { aID = 61; break; }
                case Temperatures.EndStageHFECMin:
                    { aID = 51; break; }


                case Temperatures.EndStageClampCurrent:
                    { aID = 37; break; }
                case Temperatures.EndStageClampMax:
                    { aID = 62; break; }
                case Temperatures.EndStageClampMin:
                    { aID = 52; break; }
            }

            return (aID);
        }

        /// <summary>
        /// Packs X and Y, in hundredths of a millimetre, into one counter with base 65535
        /// (ushort.MaxValue, not 65536). A scaled value of exactly 65535 therefore wraps to 0.
        /// </summary>
        internal static ulong PointToCounter(Point2D thePoint_mm)
        {
            //y takes the lower part and x the upper part. if > 65535 it will cut down.

            ulong lowerPoint = (ulong)Math.Round(thePoint_mm.Y * 100, 0, MidpointRounding.AwayFromZero) % ushort.MaxValue; //if > 65535 it will cut down.
            // X goes in the upper part through the multiplication below, and Y fills the
            // remainder.
            ulong upperPoint = (ulong)Math.Round(thePoint_mm.X * 100, 0, MidpointRounding.AwayFromZero) % ushort.MaxValue; //if > 65535 it will cut down.

            // Example: the point (1.50, 2.25) gives upper 150 and lower 225, so the counter is 150
            // * 65535 + 225 = 9830475.
            ulong retVal = (((upperPoint) * (ushort.MaxValue)) + (lowerPoint));

            return retVal;
        }

        /// <summary>
        /// Inverse of PointToCounter with the same base of 65535. Example: 9830475 gives quotient
        /// 150 and remainder 225, which is the point (1.50, 2.25) again.
        /// </summary>
        internal static Point2D CounterToPoint(ulong theCounter)
        {
            ulong lowerPoint = theCounter % ushort.MaxValue;        // nur die letzten z.B. 65 535 Werte
            ulong upperPoint = theCounter / ushort.MaxValue;        // nur die erste Zahl bis z.B. unter 65 535

            // The quotient becomes X and the remainder becomes Y, both scaled back from hundredths
            // to millimetres.
            Point2D thePoint = new Point2D(0.01 * upperPoint, 0.01 * lowerPoint);

            return thePoint;
        }
    }
}
