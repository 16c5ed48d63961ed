using System;
using System.Linq;

using GALDELIO.Core.Utility;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting
{
    #region [CounterConversion]

    /// <summary>
    /// Holding machine codes and help methods for life time conversion
    /// </summary>
    internal static class CounterConversion
    {
        #region [CounterConversion-Enums]

        /// <summary>
        /// Conversion Direction
        /// </summary>
        internal enum Conversion
        {
            /// <summary>
            /// Convert number to machine friendly value
            /// </summary>
            ToMachine,

            /// <summary>
            /// Convert number to life time data value
            /// </summary>
            ToLifeTimeData
        };

        #endregion
        #region [CounterConversion-Delegates]

        /// <summary>
        /// Conversion method
        /// </summary>
        /// <param name="theConversionType">Direction/kind of the conversion</param>
        /// <param name="theValue">Value to convert</param>
        /// <returns>Converted counter</returns>
        internal delegate ulong delegate_ConvertCounter(Conversion theConversionType, ulong theValue);

        #endregion

        #region [Internal CounterConversion Methods]

        #region [Conversion methods]

        /// <summary>
        /// Transfer a counter value 1:1 (no conversion)
        /// </summary>
        /// <param name="theConversionType">Direction/kind of the conversion</param>
        /// <param name="theValue">Value to convert</param>
        internal static ulong ConvertOneToOne(Conversion theConversionType, ulong theValue)
        {
            // Machine gives value greater zero, life time data must be smaller
            if (Conversion.ToLifeTimeData == theConversionType)
            {                
                // Stored value = machine value - 1. Math.Max keeps a machine 0 (or 1) from
                // underflowing the ulong, so both map to 0.
                return Math.Max(theValue, (ulong)1) - 1;
            }
            else
            {
                // Adds the +1 offset back, so a stored 0 is sent to the machine as 1.
                return theValue + 1;
            }
        }        

        /// <summary>
        /// Convert counter by conversion factor
        /// </summary>
        /// <param name="theConversionType">Direction of the conversion</param>
        /// <param name="theValue">Value to convert</param>
        /// <param name="theConversionFactor">The factor itself</param>
        private static ulong convertByFactor(Conversion theConversionType, ulong theValue, decimal theConversionFactor)
        {
            // Stored value = (machine - 1) * factor, truncated. For minutes, machine 3 gives
            // (3-1)*60 = 120 s.
            if (Conversion.ToLifeTimeData == theConversionType)
            {
                // A machine 0 carries no offset to remove, so it yields 0 instead of underflowing
                // theValue - 1.
                if (0 == theValue)
                    return 0;

                return Convert.ToUInt64(Decimal.ToUInt64((((decimal)(theValue - 1)) * theConversionFactor)));
            }
            else
            {
                // Machine value = round(value / factor) + 1, with midpoint away from zero. For
                // minutes, 120 s gives 2+1 = 3, and 90 s gives round(1.5)+1 = 3, so a round trip
                // can change the stored value.
                return Convert.ToUInt64(Decimal.ToUInt64(Math.Round(((decimal)theValue) / theConversionFactor, MidpointRounding.AwayFromZero))) + 1;
            }
        }
        /// <summary>
        /// Converts seconds to machine counter minutes
        /// </summary>
        /// <param name="theConversionType">Direction of the conversion</param>
        /// <param name="theValue">Value to convert</param>
        internal static ulong ConvertToCounterMinutes(Conversion theConversionType, ulong theValue)
        {
            // One machine count equals 60 stored units (seconds).
            return convertByFactor(theConversionType, theValue, 60.0m);      
        }

        /// <summary>
        /// Converts um to machine counter dm
        /// </summary>
        /// <param name="theConversionType">Direction of the conversion</param>
        /// <param name="theValue">Value to convert</param>
        internal static ulong ConvertUMtoCounterDM(Conversion theConversionType, ulong theValue)
        {
            // One machine count equals 100000 stored units. For example, 250000 gives round(2.5)+1
            // = 4.
            return convertByFactor(theConversionType, theValue, 100000.0m);
        }

        /// <summary>
        /// Converts celsius to machine counter
        /// </summary>
        /// <param name="theValue_C">Value to convert</param>
        internal static ulong TemperatureToCounter(double theValue_C)
        {
            // Tenths of a degree with a -50 °C offset, so 25 °C gives 750. Anything below -50 °C
            // is clamped to 0.
            double t_Value = (theValue_C + 50) * 10;
            t_Value = Math.Max(0, t_Value);

            // The +1 offset keeps 0 free. For example, 25 °C gives 751, but -50 °C gives 1, which
            // CounterToTemperature reads as "no value".
            return (ulong)Math.Round(t_Value, MidpointRounding.AwayFromZero) + 1;
        }

        /// <summary>
        /// Converts machine counter to celsius
        /// </summary>
        /// <param name="theValue">Value to convert</param>
        internal static double CounterToTemperature(ulong theValue)
        {
            // 0 and 1 both give the -273.15 sentinel, the same value LifeTimeCounter_None returns
            // for a failed read.
            if(theValue <= 1)
            {
                return -273.15;
            }
            else
            {
                // Inverse of TemperatureToCounter. For example, 751 gives 0.1*750-50 = 25 °C.
                return 0.1 * (theValue - 1) - 50;
            }
        }

        /// <summary>
        /// Get the correct conversion method to convert the theCounter
        /// </summary>
        /// <param name="theCounter"></param>
        /// <returns></returns>
        internal static delegate_ConvertCounter GetConversion(GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters theCounter)
        {
            // Callers get null for any counter not listed here and must check for it before
            // invoking the delegate.
            switch (theCounter)
            {
                // counter as number
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.TotalMotorRunningTime:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ClampCycles:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolAdjustmentsOnRamp:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder01:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder02:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder03:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder04:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder05:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder06:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder07:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder08:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder09:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder10:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder11:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder12:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder13:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder14:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ToolExchangesHolder15:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.TotalDeviceRunningTime:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.LastMotorSwitchOffTime:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ReferenceHole1:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.ReferenceHole2:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.DepthLimiterState:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.LastClampMaintenanceCycles:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.LastDepthLimiterCheck:
                    return ConvertOneToOne; 

                // counter needs conversion for minutes
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.TotalVacuumTime:
                    return ConvertToCounterMinutes;

                // counter needs conversion for distance
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.TotalDistanceX:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.TotalDistanceY:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.TotalDistanceZ:
                case GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage.Counters.TotalDistanceZ2:
                    return ConvertUMtoCounterDM;                

                default:
                    return null;
            }
        }
        
        #endregion

        #region [getSmcu4ParameterId]

        /// <summary>
        /// This method will convert the <see cref="Temperatures"/> enum to the corresponding ParameterId,
        /// descriped in appending NtmController::get_temperature( uint param_id )
        /// </summary>
        /// <param name="theTemperature">temperature enum type</param>
        /// <returns>
        /// correspondingm parameterId[0.6], -1 if conversion not possible
        /// </returns>
        internal static int getSmcu4ParameterId( Temperatures theTemperature )
        {
            // Each sensor has a Min, Max and Current parameter. Min is in 43..52, Max in 53..62
            // and Current in 28..37, in the same sensor order; the laser plate and crystal ovens
            // use 83..92.
            switch (theTemperature)
            {
                case Temperatures.MotorXMin:                return 43;
                case Temperatures.MotorXMax:                return 53;
                case Temperatures.MotorXCurrent:            return 28;

                case Temperatures.MotorYMin:                return 44;
                case Temperatures.MotorYMax:                return 54;
                case Temperatures.MotorYCurrent:            return 29;

                case Temperatures.MotorZMin:                return 45;
                case Temperatures.MotorZMax:                return 55;
                case Temperatures.MotorZCurrent:            return 30;
                
                case Temperatures.DispenserMin:             return 46;
                case Temperatures.DispenserMax:             return 56;
                case Temperatures.DispenserCurrent:         return 31;
                
                case Temperatures.LaserMountingPlateMin:    return 91;
                case Temperatures.LaserMountingPlateMax:    return 92;
                case Temperatures.LaserMountingPlateCurrent:return 90;

                case Temperatures.LaserCrystalOvenSHGSetValue: return 83;
                case Temperatures.LaserCrystalOvenSHGCurrent:  return 84;
                case Temperatures.LaserCrystalOvenSHGRadius:   return 85;

                case Temperatures.LaserCrystalOvenTHGSetValue: return 86;
                case Temperatures.LaserCrystalOvenTHGCurrent:  return 87;
                case Temperatures.LaserCrystalOvenTHGRadius:   return 88;

                case Temperatures.BoardMin:                    return 47;
                case Temperatures.BoardMax:                    return 57;
                case Temperatures.BoardCurrent:                return 32;

                case Temperatures.EndStageXMin:                return 48;
                case Temperatures.EndStageXMax:                return 58;
                case Temperatures.EndStageXCurrent:            return 33;

                case Temperatures.EndStageYMin:                return 49;
                case Temperatures.EndStageYMax:                return 59;
                case Temperatures.EndStageYCurrent:            return 34;

                case Temperatures.EndStageZMin:                return 50;
                case Temperatures.EndStageZMax:                return 60;
                case Temperatures.EndStageZCurrent:            return 35;
                
                case Temperatures.EndStageHFECMin:             return 51;
                case Temperatures.EndStageHFECMax:             return 61;
                case Temperatures.EndStageHFECCurrent:         return 36;
                
                case Temperatures.EndStageClampMin:            return 52;
                case Temperatures.EndStageClampMax:            return 62;
                case Temperatures.EndStageClampCurrent:        return 37;

                case Temperatures.LaserMountingPlateSetValue: return 89;
                // Any sensor without a controller parameter yields -1, which callers must treat as
                // "not available".
                default:
                    return -1;

            }
        }
        #endregion

        #region [Point2D Conversion Methods]
        /// <summary>
        /// Take the point data and convert it into a counter value that holds a 2D representation in fixpoint for each coordinate
        /// </summary>
        /// <param name="thePoint_mm">The point you want to convert into a single value</param>
        /// <returns></returns>
        internal static ulong PointToCounter( GALDELIO.Core.Utility.Point2D thePoint_mm )
        {
            // Each coordinate is stored in hundredths of a millimetre, reduced modulo 65535. For
            // example, 12.34 mm becomes 1234. Values of 655.35 mm and above wrap around.
            ulong t_MinorX = (ulong)Math.Round( thePoint_mm.X * 100, 0, MidpointRounding.AwayFromZero ) % 65535;
            ulong t_MinorY = (ulong)Math.Round( thePoint_mm.Y * 100, 0, MidpointRounding.AwayFromZero ) % 65535;
            // Packs two base-65535 digits: X is the high digit and Y the low digit. For example,
            // X=1234 and Y=567 give 1234*65535+567 = 80870757.
            ulong t_MinorValue = t_MinorX * 65535 + t_MinorY;
            return t_MinorValue;
        }

        /// <summary>
        /// Take the counter value and convert it into a 2D point data and convert it into a double value that holds a 2D float representation in fixpoint for each coordinate
        /// </summary>
        /// <param name="theCounter">The counter you want to convert to a Point2D value</param>
        /// <returns></returns>
        internal static GALDELIO.Core.Utility.Point2D CounterToPoint( ulong theCounter )
        {
            // The quotient is the high digit, which PointToCounter filled from X, so it goes back
            // as the first Point2D argument. The remainder is the low digit (Y).
            ulong t_MinorY = theCounter / 65535;
            ulong t_MinorX = theCounter % 65535;
            return new Point2D( 0.01 * t_MinorY, 0.01 * t_MinorX );
        }

        #endregion

        #endregion
    }    

    #endregion
}
