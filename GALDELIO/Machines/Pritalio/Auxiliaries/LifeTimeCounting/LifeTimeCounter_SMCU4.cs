/*
 * Keeps the host's life-time statistics in step with counters held in the controller's flash
 * memory, and reads live temperatures through machine parameters. ReadValues reads the flash
 * checksum counter first. Depending on it, the method returns early, only adds connection time, or
 * pulls every counter in m_LifeTimeCounters and in the shared temperature map into
 * PritalioSettings.LifeTimeData through readCounter, readTemperature and SetLifeTimeValue.
 * WriteValues runs the reverse path: GetLifeTimeValue and the settings' temperatures are converted
 * by CounterConversion and stored with FlashMemory.SetCounter. Both directions walk the same list
 * in the same order and stop at the first failing counter. ShowDialog shows a read-only copy of
 * the data.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility;
using System.Globalization;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Windows.Forms;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage;
using GALDELIO.CAAManager.Specials;

namespace GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting
{
    /// <summary>
    /// Maps each lifetime quantity to one flash counter, and converts it in both directions through
    /// the delegate that CounterConversion.GetConversion returns for that counter.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LifeTimeCounter_SMCU4 : LifeTimeCounter
    {
        #region private members
        /// <summary>
        /// Shared by all instances and by the static TemperatureCounters property. Each constructor
        /// call replaces it with a freshly built map holding the same pairs.
        /// </summary>
        private static Dictionary<Temperatures, Counters> m_TemperatureCounters = null;
        /// <summary>
        /// Fixed list of counters that are transferred besides temperatures. Its order is the order
        /// in which readValuesFromCounters and forwardValuesToCounters touch the flash, so on a
        /// failure every counter before the failing one has already been transferred.
        /// </summary>
        private List<Counters> m_LifeTimeCounters;

        ///<summary>
        ///Counter check sum successful -> read all values from machine, compare with existing one, update
        ///</summary>
        internal static int ChecksumAllOk = 1;
        ///<summary>
        ///Counter check sum indicates that only tool information have changed-> read tool info counter, compare with existing one, update
        ///</summary>
        internal static int ChecksumToolInfoOnly = 2;
        #endregion private members

        #region construction
        /// <summary>
        /// Builds the per-instance counter list first and then rebuilds the shared temperature map.
        /// Later read and write calls depend on both existing.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public LifeTimeCounter_SMCU4(GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
            initLifeTimeCounters();
            initTemperatureCounters();
        }

        /// <summary>
        /// Lazily builds the shared map if no constructor has run yet, so the static readers can
        /// use it without an instance.
        /// </summary>
        internal static Dictionary<Temperatures, Counters> TemperatureCounters
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                if (m_TemperatureCounters == null)
                {
                    initTemperatureCounters();
                }
                return LifeTimeCounter_SMCU4.m_TemperatureCounters;
            }
        }
        /// <summary>
        /// Holds 15 tool-holder counters, 6 totals, 2 device values and 2 reference holes, which is
        /// 25 entries. GetLifeTimeValue and SetLifeTimeValue handle each of them. A counter added
        /// here also needs a case in both switches and a conversion in CounterConversion, or reads
        /// and writes stop with ResourceFailure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void initLifeTimeCounters()
        {
            m_LifeTimeCounters = new List<Counters>();
            
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder01);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder02);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder03);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder04);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder05);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder06);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder07);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder08);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder09);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder10);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder11);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder12);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder13);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder14);
            m_LifeTimeCounters.Add(Counters.ToolExchangesHolder15);

            //total values
            m_LifeTimeCounters.Add(Counters.TotalDistanceX);
            m_LifeTimeCounters.Add(Counters.TotalDistanceY);
            m_LifeTimeCounters.Add(Counters.TotalDistanceZ);
            m_LifeTimeCounters.Add(Counters.TotalMotorRunningTime);
            m_LifeTimeCounters.Add(Counters.TotalVacuumTime);
            m_LifeTimeCounters.Add(Counters.ClampCycles);
            m_LifeTimeCounters.Add(Counters.ToolAdjustmentsOnRamp);

            //device individual
            m_LifeTimeCounters.Add(Counters.TotalDeviceRunningTime);
            m_LifeTimeCounters.Add(Counters.LastMotorSwitchOffTime);

            //reference hole coordinates
            m_LifeTimeCounters.Add(Counters.ReferenceHole1);
            m_LifeTimeCounters.Add(Counters.ReferenceHole2);
        }

        /// <summary>
        /// Pairs each Max/Min temperature with its flash counter, 20 pairs in all. Dictionary.Add
        /// throws on a duplicate key, so each Temperatures value may appear only once. Temperatures
        /// without an entry are rejected by readTemperature and skipped by forwardTemperature.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private static void initTemperatureCounters()
        {
            m_TemperatureCounters = new Dictionary<Temperatures, Counters>();

            m_TemperatureCounters.Add(Temperatures.BoardMax, Counters.Temperature_BoardMax);
            m_TemperatureCounters.Add(Temperatures.BoardMin, Counters.Temperature_BoardMin);

            m_TemperatureCounters.Add(Temperatures.DispenserMax, Counters.Temperature_DispenserMax);
            m_TemperatureCounters.Add(Temperatures.DispenserMin, Counters.Temperature_DispenserMin);

            m_TemperatureCounters.Add(Temperatures.EndStageClampMax, Counters.Temperature_EndStageClampMax);
            m_TemperatureCounters.Add(Temperatures.EndStageClampMin, Counters.Temperature_EndStageClampMin);

            m_TemperatureCounters.Add(Temperatures.EndStageHFECMax, Counters.Temperature_EndStageHFECMax);
            m_TemperatureCounters.Add(Temperatures.EndStageHFECMin, Counters.Temperature_EndStageHFECMin);

            m_TemperatureCounters.Add(Temperatures.EndStageXMax, Counters.Temperature_EndStageXMax);
            m_TemperatureCounters.Add(Temperatures.EndStageXMin, Counters.Temperature_EndStageXMin);

            m_TemperatureCounters.Add(Temperatures.EndStageYMax, Counters.Temperature_EndStageYMax);
            m_TemperatureCounters.Add(Temperatures.EndStageYMin, Counters.Temperature_EndStageYMin);

            m_TemperatureCounters.Add(Temperatures.EndStageZMax, Counters.Temperature_EndStageZMax);
            m_TemperatureCounters.Add(Temperatures.EndStageZMin, Counters.Temperature_EndStageZMin);

            m_TemperatureCounters.Add(Temperatures.MotorXMax, Counters.Temperature_MotorXMax);
            m_TemperatureCounters.Add(Temperatures.MotorXMin, Counters.Temperature_MotorXMin);

            m_TemperatureCounters.Add(Temperatures.MotorYMax, Counters.Temperature_MotorYMax);
            m_TemperatureCounters.Add(Temperatures.MotorYMin, Counters.Temperature_MotorYMin);

            m_TemperatureCounters.Add(Temperatures.MotorZMax, Counters.Temperature_MotorZMax);
            m_TemperatureCounters.Add(Temperatures.MotorZMin, Counters.Temperature_MotorZMin);
        }

        /// <summary>
        /// Sets isSupported to true and returns OK in every case, without querying the machine.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected Result countersInMachineSupported(out bool isSupported)
        {
            //counters are supported in machine if the SMCU version is higher or equal to SMCU4
            //minimum counters
            isSupported = true;
            return Result.OK;
        }

        #endregion construction

        #region interface LifeTimeCounter
        /// <summary>
        /// Reads the checksum counter to decide how much to read. A failed read, or a checksum of
        /// 0, returns OK without touching the local data, so local values stay as they are.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result ReadValues()
        {
            uint checkSum = 0;
            Result res = m_Pritalio.FlashMemory.GetCounter(Counters.Checksum, out checkSum);
            if (res != Result.OK || checkSum == 0)
            {
                return Result.OK;
            }

            // ChecksumAllOk is tested before the stored connection checksum, so if the connection
            // checksum is also 1, a full read takes place instead of the connection-time update.
            if (checkSum == LifeTimeCounter_SMCU4.ChecksumAllOk)
            {
                return readValuesFromCounters();
            }
            else
            {
                // A checksum equal to the value stored in the settings means only the connection
                // time is added. The flash counters are not read in this case.
                if (checkSum == m_Pritalio.PritalioSettings.LifeTimeData.ConnectionChecksum)
                {
                    updateConnectionTime();
                    return Result.OK;
                }

                if (checkSum == LifeTimeCounter_SMCU4.ChecksumToolInfoOnly)
                {
                    //not yet supported, just read values
                    return readValuesFromCounters();
                }
            }
            // Any other checksum value falls through to a full read. With ChecksumToolInfoOnly
            // included, every non-zero checksum other than the stored connection checksum leads to
            // a full read.
            return readValuesFromCounters();
        }

        /// <summary>
        /// Adds the current connection time to DeviceRunningTime_s. Zero, and values at or above
        /// the bound, are ignored.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void updateConnectionTime()
        {
            // The value is added as-is to a field counted in seconds, so GetCurrentConnectionTime
            // is expected to return seconds as well.
            uint operatingTime = m_Pritalio.PritalioSettings.LifeTimeData.GetCurrentConnectionTime();
            //just plausibility check
            //if one reset is done after 3 years, we would ignore some time...
            if (operatingTime > 0 && operatingTime < 94867200u)
            {
                m_Pritalio.PritalioSettings.LifeTimeData.DeviceRunningTime_s += operatingTime;
            }
        }


        /// <summary>
        /// Reads one temperature as text from a machine parameter. Absolute zero in Celsius
        /// (-273.15) is the value returned whenever no usable reading exists. Example: "23.5" gives
        /// 23.5 and OK; "0" gives -273.15 with OK; "abc" gives -273.15 with Failed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result ReadTemperatureFromMachine(Temperatures theTemperature, out double theValue_C)
        {
            // Fixes '.' as the decimal separator, so parsing does not depend on the current
            // culture of the PC.
            NumberFormatInfo nf = new NumberFormatInfo();
            nf.NumberDecimalSeparator = ".";
            nf.NumberGroupSeparator = ",";
            nf.NumberGroupSizes = new int[] { 3 };

            // A negative id means this temperature has no machine parameter. The method then
            // reports ResourceFailure before any communication takes place.
            int targetId = CounterConversion.getSmcu4ParameterId(theTemperature);
            if (targetId < 0)
            {
                theValue_C = -273.15;
                return Result.ResourceFailure;
            }

            string strVal = string.Empty;
            // On a failed parameter read, the machine's own result code is passed on unchanged.
            Result res = m_Pritalio.ReadMachineParameterValue(targetId, out strVal);

            if (res != Result.OK)
            {
                theValue_C = -273.15;
                return res;
            }
            //return temperature in ° Celcius
            double val = 0.0;
            bool HasBeenConverted = double.TryParse(strVal, NumberStyles.Float, nf, out val);
            if (HasBeenConverted)
            {
                // Readings at or below 0.001 count as "no sensor value". They still return OK, so
                // callers cannot tell them from a real reading except by the -273.15 value.
                if (val > 0.001)
                {
                    theValue_C = val;
                }
                else
                {
                    theValue_C = -273.15;
                }
                return Result.OK;
            }

            theValue_C = -273.15;
            return Result.Failed;
        }
        /// <summary>
        /// Visits every Temperatures value, NotYetSupported included, and stops at the first error.
        /// Whatever UpdateTemperature did for earlier temperatures stays in place.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result ReadAndUpdateTemperatures()
        {
            //loop all temperatures, read
            foreach (Temperatures t in Enum.GetValues(typeof(Temperatures)))
            {
                Result res = readAndUpdateTemperature(t);
                // The (Result)(-1) status does not stop the loop. It is the same value
                // GetMachineOperatingTime returns.
                if ( res != Result.OK && (Result)(-1) != res)
                {
                    return res;
                }
            }
            return Result.OK;
        }

        /// <summary>
        /// Reads one temperature from the machine and hands it to the base-class UpdateTemperature.
        /// A failed read skips the update and returns the read's result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result readAndUpdateTemperature(Temperatures theTemperature)
        {
            // This placeholder value has no parameter behind it. Returning OK keeps the loop in
            // ReadAndUpdateTemperatures going.
            if (theTemperature == Temperatures.NotYetSupported)
            {
                return Result.OK;
            }

            double val = 0.0;
            Result res = ReadTemperatureFromMachine(theTemperature, out val);
            if (res != Result.OK)
            {
                return res;
            }
            return UpdateTemperature(theTemperature, val);
        }

        /// <summary>
        /// Always returns an empty TimeSpan together with the (Result)(-1) status. The machine is
        /// never queried for its operating time.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result GetMachineOperatingTime(out TimeSpan theOperatingTime)
        {
            theOperatingTime = new TimeSpan();
            return (Result)(-1);
        }
        #endregion interface LifeTimeCounter

        #region current data to machine
        /// <summary>
        /// Writes every lifetime counter and then every temperature to the flash. It returns the
        /// first non-OK result.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override Result WriteValues()
        {
            return forwardValuesToCounters();
        }

        /// <summary>
        /// Stops at the first failing counter. The counters before it are already written, and the
        /// ones after it keep their old flash values.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result forwardValuesToCounters()
        {
            //lifetime counters
            foreach (Counters theCounter in m_LifeTimeCounters)
            {
                Result forwardRes = forwardCounter(theCounter);
                if (forwardRes != Result.OK) return forwardRes;
            }

            //temperatures
            foreach (KeyValuePair<Temperatures, Counters> temp in m_TemperatureCounters)
            {
                // Iterates the shared map's keys directly, and forwardTemperature then looks each
                // key up again through TemperatureCounters to find its counter.
                Result forwardRes = forwardTemperature(temp.Key);
                if (forwardRes != Result.OK) return forwardRes;
            }
            return Result.OK;
        }
        #endregion current data to machine

        #region machine current data
        /// <summary>
        /// Mirror of forwardValuesToCounters: it walks the same list and map in the same order and
        /// stops at the first failure.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result readValuesFromCounters()
        {
            // Creates an empty data object if none exists, because SetLifeTimeValue returns
            // Exception when LifeTimeData is null.
            if (m_Pritalio.PritalioSettings.LifeTimeData == null)
            {
                m_Pritalio.PritalioSettings.LifeTimeData = new LifeTimeCountingData();
            }

            //lifetime counters
            foreach (Counters theCounter in m_LifeTimeCounters)
            {
                // A failed counter ends the whole read. Counters applied before it stay applied,
                // so the data can be partly updated.
                Result readRes = readCounter(theCounter);
                if (readRes != Result.OK) return readRes;
            }

            //temperatures
            foreach (KeyValuePair<Temperatures, Counters> temp in LifeTimeCounter_SMCU4.TemperatureCounters)
            {
                Result readRes = readTemperature(temp.Key);
                if (readRes != Result.OK) return readRes;
            }
            return Result.OK;
        }

        
        /// <summary>
        /// Reads one flash counter and stores it in the settings through the counter's conversion
        /// delegate.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result readCounter(Counters theCounter)
        {
            uint fromMachine;
            Result machineRes = m_Pritalio.FlashMemory.GetCounter(theCounter, out fromMachine);
            if (machineRes != Result.OK) return machineRes;

            // A counter with no conversion yields ResourceFailure. The same happens in
            // forwardCounter, so both directions need a registered conversion.
            CounterConversion.delegate_ConvertCounter convert = CounterConversion.GetConversion(theCounter);
            if (convert == null)
            {
                return Result.ResourceFailure;
            }
            // A raw 0 is treated as "nothing stored" and leaves the local value untouched. For
            // this reason SetLifeTimeValue never sees 0 from this path.
            if (fromMachine > 0)
            {
                Result resWrite = SetLifeTimeValue(theCounter, convert(CounterConversion.Conversion.ToLifeTimeData, fromMachine));
                return resWrite;
            }
            return Result.OK;
        }

        /// <summary>
        /// Sends one local value to the flash. Before that, for the device running time, it adds
        /// the time since the connection was established.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result forwardCounter(Counters theCounter)
        {
            //special treatment
            if (theCounter == Counters.TotalDeviceRunningTime)
            {
                // DateTime.MinValue marks that no connection time has been recorded, so nothing is
                // added.
                if (m_Pritalio.PritalioSettings.LifeTimeData.Time_ConnectionEstablished > DateTime.MinValue)
                {
                    TimeSpan timeDiff = DateTime.Now.Subtract(m_Pritalio.PritalioSettings.LifeTimeData.Time_ConnectionEstablished);
                    // Intervals longer than 1300 days are not added.
                    if (timeDiff.Seconds >= 0 && timeDiff.TotalDays <= 1300)
                    {
                        // Example: connected 2 hours and 0.5 s ago gives TotalSeconds 7200.5,
                        // which rounds away from zero to 7201 s added. This happens on every call,
                        // and the updated total is read back just below.
                        m_Pritalio.PritalioSettings.LifeTimeData.DeviceRunningTime_s += (uint)Math.Round(timeDiff.TotalSeconds, MidpointRounding.AwayFromZero);
                    }
                }
            }

            // Failures from GetLifeTimeValue, such as missing settings or an unhandled counter,
            // are returned before any conversion or flash write.
            ulong fromLifeTime;
            Result res = GetLifeTimeValue(theCounter, out fromLifeTime);
            if (res != Result.OK) return res;

            CounterConversion.delegate_ConvertCounter convert = CounterConversion.GetConversion(theCounter);
            if (convert == null)
            {
                return Result.ResourceFailure;
            }
            // The delegate returns a ulong, but the flash counter is 32 bits, hence the cast to
            // uint before SetCounter.
            uint counter = (uint)convert(CounterConversion.Conversion.ToMachine, fromLifeTime);
            Result resWrite = m_Pritalio.FlashMemory.SetCounter(theCounter, counter);
            return resWrite;
        }

        /// <summary>
        /// Reads one temperature counter from the flash and stores its Celsius value in the
        /// settings. On a flash error the settings are not changed.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result readTemperature(Temperatures theTemperature)
        {
            // A temperature without a counter is an error here, while forwardTemperature skips it
            // with OK.
            if (!LifeTimeCounter_SMCU4.TemperatureCounters.ContainsKey(theTemperature))
            {
                return Result.ResourceFailure;
            }
            Counters tempCounter = LifeTimeCounter_SMCU4.TemperatureCounters[theTemperature];

            //read and update
            uint fromMachine;
            Result machineRes = m_Pritalio.FlashMemory.GetCounter(tempCounter, out fromMachine);
            if (machineRes != Result.OK) return machineRes;//no view updated

            // The raw 32-bit counter is turned into degrees by CounterConversion.
            // TemperatureToCounter in forwardTemperature is the reverse step.
            double degreeCelcius = CounterConversion.CounterToTemperature(fromMachine);
            m_Pritalio.PritalioSettings.LifeTimeData.SetTemperature(theTemperature, degreeCelcius);

            return Result.OK;
        }

        /// <summary>
        /// Writes one stored temperature into its flash counter. If the controller, settings or
        /// data are missing, it returns Exception.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result forwardTemperature(Temperatures theTemperature)
        {
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.LifeTimeData == null)
            {
                return Result.Exception;
            }
            // Temperatures with no flash counter are skipped as success, so WriteValues is not
            // stopped by them.
            if (!LifeTimeCounter_SMCU4.TemperatureCounters.ContainsKey(theTemperature))
            {
                return Result.OK;
            }

            double degreeCelcius = m_Pritalio.PritalioSettings.LifeTimeData.GetTemperature(theTemperature);
            // Converts degrees to the flash encoding and casts the result to the 32-bit counter
            // width.
            ulong val = CounterConversion.TemperatureToCounter(degreeCelcius);
            Result res = m_Pritalio.FlashMemory.SetCounter(LifeTimeCounter_SMCU4.TemperatureCounters[theTemperature], (uint)val);

            return res;
        }
        #endregion machine current data

        #region write and read counters
        /// <summary>
        /// returns counters in machine to life time value manager
        /// </summary>
        /// <param name="theCounter"></param>
        /// <param name="theValueFromLifeTime"></param>
        /// <returns></returns>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result GetLifeTimeValue(Counters theCounter, out ulong theValueFromLifeTime)
        {
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.LifeTimeData == null)
            {
                theValueFromLifeTime = 0;
                return Result.Exception;
            }

            // Each case sets the out value and returns OK. Counters without a case, such as
            // Checksum or the temperature counters, end in ResourceFailure with 0.
            switch (theCounter)
            {
                case Counters.TotalVacuumTime:
                    //counter and Lifetime are both in s
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalVacuumTime_s;
                    return Result.OK;
                case Counters.ClampCycles:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles;
                    return Result.OK;
                case Counters.TotalMotorRunningTime:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalMotorRunningTime_s;
                    return Result.OK;
                case Counters.ToolAdjustmentsOnRamp:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.ToolAdjustmentsOnRamp;
                    return Result.OK;
                case Counters.TotalDistanceX:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceX_um;
                    return Result.OK;
                case Counters.TotalDistanceY:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceY_um;
                    return Result.OK;
                case Counters.TotalDistanceZ:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceZ_um;
                    return Result.OK;
                case Counters.ToolExchangesHolder01:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(1);
                    return Result.OK;
                case Counters.ToolExchangesHolder02:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(2);
                    return Result.OK;
                case Counters.ToolExchangesHolder03:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(3);
                    return Result.OK;
                case Counters.ToolExchangesHolder04:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(4);
                    return Result.OK;
                case Counters.ToolExchangesHolder05:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(5);
                    return Result.OK;
                case Counters.ToolExchangesHolder06:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(6);
                    return Result.OK;
                case Counters.ToolExchangesHolder07:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(7);
                    return Result.OK;
                case Counters.ToolExchangesHolder08:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(8);
                    return Result.OK;
                case Counters.ToolExchangesHolder09:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(9);
                    return Result.OK;
                case Counters.ToolExchangesHolder10:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(10);
                    return Result.OK;
                case Counters.ToolExchangesHolder11:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(11);
                    return Result.OK;
                case Counters.ToolExchangesHolder12:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(12);
                    return Result.OK;
                case Counters.ToolExchangesHolder13:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(13);
                    return Result.OK;
                case Counters.ToolExchangesHolder14:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(14);
                    return Result.OK;
                case Counters.ToolExchangesHolder15:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.GetToolExchangeCounter(15);
                    return Result.OK;
                case Counters.TotalDeviceRunningTime:
                    theValueFromLifeTime = m_Pritalio.PritalioSettings.LifeTimeData.DeviceRunningTime_s;
                    return Result.OK;
                case Counters.LastMotorSwitchOffTime:
                    // Encodes the last motor switch-off as whole minutes since a fixed epoch.
                    // SetLifeTimeValue decodes the value from the same epoch.
                    double timeToMachine =
                        Math.Round((m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime - new DateTime(2011, 1, 1)).TotalMinutes);
                    theValueFromLifeTime = 0;
                    // Times at or before the epoch, including an unset DateTime, are sent as 0.
                    if (timeToMachine > 0)
                    {
                        theValueFromLifeTime = (ulong)timeToMachine;
                    }
                    return Result.OK;
                case Counters.ReferenceHole1:
                    // Reference holes use an offset encoding: 1 means "not specified", and 2 plus
                    // the packed point means a stored point. This keeps 0 free, which readCounter
                    // treats as "nothing stored".
                    if (m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mmSpecified)
                    {
                        Point2D p1 = m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm;
                        // Example: if PointToCounter packs the point to 5, the flash gets 7.
                        // Reading it back gives 7 - 2 = 5, and CounterToPoint(5) restores the
                        // point.
                        theValueFromLifeTime = 2ul + CounterConversion.PointToCounter(p1);
                    }
                    else
                    {
                        theValueFromLifeTime = 1;
                    }
                    return Result.OK;
                case Counters.ReferenceHole2:
                    if (m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mmSpecified)
                    {
                        Point2D p2 = m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm;
                        theValueFromLifeTime = 2ul + CounterConversion.PointToCounter(p2);
                    }
                    else
                    {
                        theValueFromLifeTime = 1;
                    }
            return Result.OK;
                default:
                    break;
            }
            theValueFromLifeTime = 0;
            return Result.ResourceFailure;
        }

        /// <summary>
        /// Writes a value from the flash, already converted, into the settings. It is the inverse
        /// of GetLifeTimeValue, with the same cases.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private Result SetLifeTimeValue(Counters theCounter, ulong theValue)
        {
            if (m_Pritalio == null || m_Pritalio.PritalioSettings == null || m_Pritalio.PritalioSettings.LifeTimeData == null)
            {
                return Result.Exception;
            }
            // Most cases cast the value to uint, since the settings hold 32-bit counters.
            switch (theCounter)
            {
                case Counters.ClampCycles:
                    m_Pritalio.PritalioSettings.LifeTimeData.ClampCycles = (uint)theValue;
                    return Result.OK;
                case Counters.TotalMotorRunningTime:
                    m_Pritalio.PritalioSettings.LifeTimeData.TotalMotorRunningTime_s = (uint)theValue;
                    return Result.OK;
                case Counters.TotalVacuumTime:
                    m_Pritalio.PritalioSettings.LifeTimeData.TotalVacuumTime_s = (uint)theValue;
                    return Result.OK;
                case Counters.ToolAdjustmentsOnRamp:
                    m_Pritalio.PritalioSettings.LifeTimeData.ToolAdjustmentsOnRamp = (uint)theValue;
                    return Result.OK;
                case Counters.TotalDistanceX:
                    m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceX_um = (uint)theValue;
                    return Result.OK;
                case Counters.TotalDistanceY:
                    m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceY_um = (uint)theValue;
                    return Result.OK;
                case Counters.TotalDistanceZ:
                    m_Pritalio.PritalioSettings.LifeTimeData.TotalDistanceZ_um = (uint)theValue;
                    return Result.OK;
                case Counters.ToolExchangesHolder01:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(1, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder02:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(2, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder03:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(3, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder04:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(4, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder05:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(5, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder06:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(6, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder07:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(7, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder08:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(8, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder09:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(9, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder10:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(10, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder11:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(11, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder12:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(12, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder13:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(13, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder14:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(14, (uint)theValue);
                    return Result.OK;
                case Counters.ToolExchangesHolder15:
                    m_Pritalio.PritalioSettings.LifeTimeData.SetToolExchangeCounter(15, (uint)theValue);
                    return Result.OK;
                // Setting the total from the machine also sets CurrentConnectionTime_s to 0.
                case Counters.TotalDeviceRunningTime:
                    m_Pritalio.PritalioSettings.LifeTimeData.DeviceRunningTime_s = (uint)theValue;
                    m_Pritalio.PritalioSettings.LifeTimeData.CurrentConnectionTime_s = 0;
                    return Result.OK;
                case Counters.LastMotorSwitchOffTime:
                    // Values of 0 or 1 mean "not set" and store a fixed sentinel date far in the
                    // past. Larger values are minutes since the epoch: 600000000 ticks of 100 ns
                    // are one minute, so 90 gives the epoch plus 90 minutes. The value is only
                    // applied when the machine needs spindle warm-up; otherwise the stored time
                    // stays unchanged.
                    if (theValue <= 1)
                    {
                        //not set
                        m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = new DateTime(1582, 10, 06);
                    }
                    else if (m_Pritalio.NeedsSpindleWarmUp)
                    {
                            //convert to datetime and store it
                            m_Pritalio.PritalioSettings.WarmUpInfo.LastMotorSwitchOffTime = new DateTime(2011, 1, 1).AddTicks((long)theValue * 600000000L);
                    }
                    return Result.OK;
                case Counters.ReferenceHole1:
                    // 0 leaves the stored hole unchanged, 1 stores the point (-1, -1), and any
                    // larger value has the offset of 2 removed before unpacking.
                    if (theValue != 0)
                    {
                        if (theValue == 1)
                        {
                            m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = new Point2D(-1, -1);
                        }
                        else
                        {
                            m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = CounterConversion.CounterToPoint(theValue - 2ul);
                        }
                    }
                    return Result.OK;

                // Same decoding as ReferenceHole1, applied to the second hole.
                case Counters.ReferenceHole2:
                    if (theValue != 0)
                    {
                        if (theValue == 1)
                        {
                            m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = new Point2D(-1, -1);
                        }
                        else
                        {
                            m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = CounterConversion.CounterToPoint(theValue - 2ul);
                        }
                    }
                    return Result.OK;
                default:
                    break;
            }
            return Result.ResourceFailure;
        }
        #endregion write and read counters

        #region property grid support
        /// <summary>
        /// shows a property control to browse all counters/states (readonly)
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public override DialogResult ShowDialog(Control theControlToInvoke, IWin32Window theOwner)
        {

            // If the given control cannot be used, the controller's form is used to marshal the
            // call.
            Control invokeControl = theControlToInvoke;
            if (invokeControl == null || invokeControl.IsDisposed)
            {
                invokeControl = m_Pritalio.InvokableForm;
            }
            // When called off the UI thread, the method calls itself on the UI thread through
            // Invoke, passing invokeControl. On that thread InvokeRequired is false, so the dialog
            // code below runs. A non-DialogResult return value is reported as OK.
            if (invokeControl != null && (!invokeControl.IsDisposed) && invokeControl.InvokeRequired)
            {
                UIHelper.Delegate_InvokeAndShowDialog d = new UIHelper.Delegate_InvokeAndShowDialog(ShowDialog);
                object res = invokeControl.Invoke(d, new object[] { invokeControl, theOwner });
                if (res is DialogResult)
                {
                    return (DialogResult)res;
                }
                else
                {
                    return DialogResult.OK;
                }
            }

            //LifeTimeData deepCopy is required to establish this view, every new ViewDialog will get a new instance
            LifeTimeCountingData deepCopyLifeTimeData = new LifeTimeCountingData();
            // The grid edits a deep copy, so nothing done in the dialog reaches the live
            // LifeTimeData.
            LifeTimeCountingData.DeepCopy(m_Pritalio.PritalioSettings.LifeTimeData, ref deepCopyLifeTimeData);
            deepCopyLifeTimeData.PropertiesReadOnly = true;

            PropertyGridHost view = new PropertyGridHost();
            view.SetPropertyGridContent(deepCopyLifeTimeData, "Life Time Data ( Copy of current data - changes will have no effect )");
            DialogResult dlgRes = view.ShowDialog(theOwner);
            // Clears the read-only flag on the copy after the dialog closes. The copy is not used
            // after this method returns.
            deepCopyLifeTimeData.PropertiesReadOnly = false;
            return dlgRes;
        }

        #endregion property grid support
    }
}
