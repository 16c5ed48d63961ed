/*
 * Keeps a machine's counters as one fixed-length string of hexadecimal digits, in which every
 * counter owns a fixed-width field whose offset comes from sorting the Counters values and summing
 * the widths in a static table. ReadCounters fills that cached string in 50-character blocks from
 * the flash memory, or from a text file for a virtual machine. It then pads the string with '0'
 * and saves a timestamped copy to disk. GetCounter and SetCounter parse or splice one field in the
 * cache, loading it first when needed. SetCounter changes only the cache, so WriteCounters must
 * follow to send the whole string back and flush it, or to rewrite the virtual file.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.IO;

using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.CPro2DBase.Machines.Controller;

using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;

using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;

namespace GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage
{
    /// <summary>
    /// Class to read/write the counters (connected to one machine)
    /// </summary>
    internal class Counter_SMCU4
    {
        /// <summary>
        /// Length in characters of the whole counter string. Reads and writes pad to it and walk it
        /// in 50-character blocks, so blocks start at 0, 50, and so on up to 350.
        /// </summary>
        protected const int MaxCounterSize = 384;

        /// <summary>Number of previously written counter files.</summary>
        internal const int NumberCounterFilesToKeep = 35;

        /// <summary>Version of counter group</summary>
        protected const byte CounterVersion = 0x00;

        /// <summary>
        /// Command ids handed to FlashMemory_SMCU4 for block transfers: ReadCounters passes the
        /// read id and WriteCounters the write id.
        /// </summary>
        protected const int CommandId_Write = 0x0C;     // to write the counters
        protected const int CommandId_Read = 0x0B;

        /// <summary>
        /// Both tables are static and built lazily, so every instance shares one layout; the
        /// getters below rebuild a table whenever it holds fewer entries than Counters has members.
        /// </summary>
        private static Dictionary<Counters, int> m_CounterAddresses = null;
        private static Dictionary<Counters, int> m_CounterLength = null;
        /// <summary>
        /// False, or an empty m_CurrentCounterState, makes the next GetCounter or SetCounter call
        /// ReadCounters first.
        /// </summary>
        private bool m_HaveCountersBeenRead = false;
        private FlashMemory_SMCU4 m_FlashMemory = null;
        /// <summary>
        /// The cached counter string; between ReadCounters and WriteCounters it is the only copy of
        /// pending changes.
        /// </summary>
        private string m_CurrentCounterState = string.Empty;

        internal static Dictionary<Counters, int> CounterAddresses
        {
            get
            {
                // A table with fewer entries than the enum is treated as incomplete and rebuilt,
                // so the first access builds the layout.
                if ((m_CounterAddresses == null) || (m_CounterAddresses.Count < Enum.GetValues(typeof(Counters)).Length))
                {
                    initCounterAddresses();
                }
                return m_CounterAddresses;
            }
        }

        internal static Dictionary<Counters, int> CounterLength
        {
            get
            {
                if ((m_CounterLength == null) || (m_CounterLength.Count < Enum.GetValues(typeof(Counters)).Length))
                {
                    initCounterLength();
                }
                return m_CounterLength;
            }
        }

        /// <summary>
        /// in the private dictionary m_CounterAddresses the start addresses, i.e. where are the different counters located,
        /// are calculated
        /// </summary>
        private static void initCounterAddresses()
        {
            // Offsets are sums of widths, so the width table must be complete before any offset is
            // computed.
            if ((m_CounterLength == null) || (m_CounterLength.Count < Enum.GetValues(typeof(Counters)).Length))
            {
                initCounterLength();
            }

            // Insertion sort on the underlying enum values: each counter goes in front of the
            // first listed counter that is not smaller, so the list ends in ascending order and
            // that order fixes the field order in the string.
            List<Counters> aListOfEnumWithBase = new List<Counters>();
            foreach (Counters aCounter in Enum.GetValues(typeof(Counters)))
            {
                // Every Counters member needs a width, including the temperature counters; one
                // missing entry aborts the build with KeyNotFoundException, which the getter
                // passes on.
                if (m_CounterLength.ContainsKey(aCounter) == false)
                {
                    throw new KeyNotFoundException(aCounter.ToString() + "is not contained in dictionary");
                }
                int anIndex = 0;
                while (anIndex < aListOfEnumWithBase.Count)
                {
                    if (aListOfEnumWithBase[anIndex] < aCounter)
                    {
                        ++anIndex;
                        continue;
                    }
                    break;
                }
                aListOfEnumWithBase.Insert(anIndex, aCounter);
            }

            m_CounterAddresses = new Dictionary<Counters, int>();
            // The lowest counter starts at offset 0.
            m_CounterAddresses[aListOfEnumWithBase[0]] = 0;
            for (int anIndex = 1; anIndex < aListOfEnumWithBase.Count; ++anIndex)
            {
                // Each field starts where the previous one ends: if the first counter is 2 wide at
                // 0 and the second is 6 wide, the second starts at 2 and the third at 8.
                m_CounterAddresses[aListOfEnumWithBase[anIndex]]
                    = m_CounterAddresses[aListOfEnumWithBase[anIndex - 1]] + m_CounterLength[aListOfEnumWithBase[anIndex - 1]];
            }
        }

        /// <summary>
        /// in the private dictionary m_CounterLength the length of the counters are stored
        /// </summary>
        private static void initCounterLength()
        {
            // Widths are counted in hex characters, not bytes: 2 holds values up to 0xFF, 6 up to
            // 0xFFFFFF and 8 a full uint, the widest value GetCounter parses.
            m_CounterLength = new Dictionary<Counters, int>();

            m_CounterLength[Counters.CounterVersion] = 2;
            m_CounterLength[Counters.ToolHolder] = 2;
            m_CounterLength[Counters.ToolType] = 2;

            m_CounterLength[Counters.ClampCycles] = 6;

            m_CounterLength[Counters.ToolExchangesHolder01] = 6;
            m_CounterLength[Counters.ToolExchangesHolder02] = 6;
            m_CounterLength[Counters.ToolExchangesHolder03] = 6;
            m_CounterLength[Counters.ToolExchangesHolder04] = 6;
            m_CounterLength[Counters.ToolExchangesHolder05] = 6;
            m_CounterLength[Counters.ToolExchangesHolder06] = 6;
            m_CounterLength[Counters.ToolExchangesHolder07] = 6;
            m_CounterLength[Counters.ToolExchangesHolder08] = 6;
            m_CounterLength[Counters.ToolExchangesHolder09] = 6;
            m_CounterLength[Counters.ToolExchangesHolder10] = 6;
            m_CounterLength[Counters.ToolExchangesHolder11] = 6;
            m_CounterLength[Counters.ToolExchangesHolder12] = 6;
            m_CounterLength[Counters.ToolExchangesHolder13] = 6;
            m_CounterLength[Counters.ToolExchangesHolder14] = 6;
            m_CounterLength[Counters.ToolExchangesHolder15] = 6;

            m_CounterLength[Counters.AdjustedHeight] = 6;
            m_CounterLength[Counters.TotalDistanceX] = 6;
            m_CounterLength[Counters.TotalDistanceY] = 6;
            m_CounterLength[Counters.TotalDistanceZ] = 6;
            m_CounterLength[Counters.TotalDistanceZ2] = 6;

            m_CounterLength[Counters.ToolExchangeState] = 2;
            m_CounterLength[Counters.LastUsedDistance] = 4;
            m_CounterLength[Counters.LastAdjustedDepth] = 4;
            m_CounterLength[Counters.LastAdjustedWidth] = 4;

            // Eight characters take the full uint that WriteConnectionChecksum passes to
            // SetCounter.
            m_CounterLength[Counters.Checksum] = 8;
            m_CounterLength[Counters.ReferenceHole1] = 8;
            m_CounterLength[Counters.ReferenceHole2] = 8;

            m_CounterLength[Counters.SetUpSteps] = 8;

            m_CounterLength[Counters.DepthLimiterState] = 1;
            m_CounterLength[Counters.LastDepthLimiterCheck] = 3;
            m_CounterLength[Counters.LastMotorSwitchOffTime] = 7;

            m_CounterLength[Counters.TotalMotorRunningTime] = 8;
            m_CounterLength[Counters.TotalDeviceRunningTime] = 8;
            m_CounterLength[Counters.TotalVacuumTime] = 6;

            m_CounterLength[Counters.UsedOffsetOnRamp] = 6;
            m_CounterLength[Counters.ToolAdjustmentsOnRamp] = 6;

            m_CounterLength[Counters.LastClampMaintenanceCycles] = 6;

            // Each temperature counter listed by LifeTimeCounter_SMCU4 gets three characters, so
            // values up to 0xFFF; these entries count toward the completeness check in the getters
            // like every other member.
            foreach (Counters aTemperatureCounter in LifeTimeCounter_SMCU4.TemperatureCounters.Values)
            {
                m_CounterLength[aTemperatureCounter] = 3;
            }
        }

        /// <summary>Have the counters been read after start of application?</summary>
        public bool HaveCountersBeenRead
        {
            get { return m_HaveCountersBeenRead; }
            // Setting false drops nothing at once, but the next GetCounter or SetCounter rereads
            // the machine and overwrites any changes not yet sent by WriteCounters.
            set { m_HaveCountersBeenRead = value; }
        }

        /// <summary>the FlashMemory, to which this belongs</summary>
        public FlashMemory_SMCU4 FlashMemory
        {
            get { return m_FlashMemory; }
            set { m_FlashMemory = value; }
        }

        public string CurrentCounterState
        {
            get
            {
                return m_CurrentCounterState;
            }

            // Assigning an empty string also forces a reread on the next get or set; a shorter
            // string makes fields past its end return TheGetterOrSetterReturnedNull.
            set
            {
                m_CurrentCounterState = value;
            }
        }

        /// <summary>
        /// create a new instance
        /// </summary>
        /// <param name="theParent">Flash memory, to which this belongs</param>
        public Counter_SMCU4(FlashMemory_SMCU4 theParent)
        {
            FlashMemory = theParent;
        }

        /// <summary>
        /// check the achksum contained in the counters and write it to the machine
        /// </summary>
        /// <param name="theIsCheckValidity">should both counters or just the tool info be checked?</param>
        /// <param name="theValueToWrite">value to be written to memroy</param>
        /// <returns>Returns the result of the writing process to the memory</returns>
        internal Result WriteConnectionChecksum(bool theIsCheckValidity, ref UInt64 theValueToWrite)
        {
            // Zero means no value was given; whatever value is finally chosen is also handed back
            // to the caller through the ref parameter.
            if (theValueToWrite == 0)
            {
                // take the checksum of the current connection
                theValueToWrite = m_FlashMemory.Pritalio.ConnectionChecksum;
            }

            bool aMustUseDateTime = true;
            bool aIsValid = false;
            // Loops until the value is below uint.MaxValue and, when validity is checked, is
            // neither zero nor one of the two reserved checksums of LifeTimeCounter_SMCU4.
            while (aIsValid == false)
            {
                // Values too big for the 8-character field are reduced modulo uint.MaxValue and
                // checked again: 4294967301 becomes 6, and uint.MaxValue itself becomes 0. The
                // flag is reset, so the next replacement comes from the date and time.
                if (theValueToWrite >= uint.MaxValue)
                {
                    theValueToWrite = theValueToWrite % uint.MaxValue;
                    aMustUseDateTime = true;
                    continue;
                }

                // With theIsCheckValidity false, any value below uint.MaxValue is accepted,
                // including zero and the reserved values.
                aIsValid = (theIsCheckValidity == false)
                    || ((theValueToWrite != 0)
                    && ((long)theValueToWrite != LifeTimeCounter_SMCU4.ChecksumToolInfoOnly)
                    && ((long)theValueToWrite != LifeTimeCounter_SMCU4.ChecksumAllOk));

                // Replacements start with the date-time value and restart with it after any modulo
                // reduction. Random.Next never returns a negative number, so Math.Abs leaves it
                // unchanged.
                if (aIsValid == false)
                {
                    // alternate between a checksum from the current time and a random one
                    if (aMustUseDateTime)
                    {
                        theValueToWrite = PritalioUtility.GetChecksumFromDateTime();
                    }
                    else
                    {
                        Random aRandomizer = new Random();
                        theValueToWrite = (UInt64)Math.Abs(aRandomizer.Next());
                    }
                    aMustUseDateTime = !aMustUseDateTime;
                }
            }

            // The cast keeps every bit because the loop left the value below uint.MaxValue.
            // SetCounter only updates the cached string, so the checksum reaches the machine with
            // the next WriteCounters.
            return SetCounter(Counters.Checksum, (uint)theValueToWrite);
        }

        /// <summary>
        /// get a counter from the memory
        /// </summary>
        /// <param name="theCounter">Counter bytes to read.</param>
        /// <param name="theValue">Returns the read value. 0 if the value was not found.</param>
        /// <returns>Returns the result of the writing process to the memory</returns>
        internal Result GetCounter(Counters theCounter, out uint theValue)
        {
            // A failed read sets theValue to 0 and passes the read result through.
            if ((m_HaveCountersBeenRead == false) || string.IsNullOrEmpty(m_CurrentCounterState))
            {
                Result aResult = ReadCounters();
                if (aResult != Result.Ok)
                {
                    theValue = 0;
                    return aResult;
                }
            }

            int anAddress = 0;
            int aLength = 0;

            // The static getters may build the layout on this first access.
            if ((CounterAddresses.ContainsKey(theCounter) == false) || (CounterLength.ContainsKey(theCounter) == false))
            {
                // this is not a problem as some counters may not be defined
                theValue = 0;
                return Result.UnknownCounter;
            }

            anAddress = CounterAddresses[theCounter];
            aLength = CounterLength[theCounter];

            // The field must end strictly before the end of the cached string; otherwise nothing
            // is parsed and the caller gets 0 with TheGetterOrSetterReturnedNull.
            if (m_CurrentCounterState.Length <= anAddress + aLength)
            {
                theValue = 0;
                return Result.TheGetterOrSetterReturnedNull;
            }

            // Fields hold plain hex text without a prefix.
            string aCounterSubstring = m_CurrentCounterState.Substring(anAddress, aLength);

            uint aReadValue = 0;

            bool IsValid = false;

            try
            {
                IFormatProvider aFormatCreator = new System.Globalization.NumberFormatInfo();
                // NumberStyles.HexNumber accepts hex digits with surrounding white space but no
                // "0x", so "0001A4" reads as 420. Fields are at most eight characters, so a parsed
                // value cannot overflow uint.
                IsValid = uint.TryParse(aCounterSubstring, System.Globalization.NumberStyles.HexNumber, aFormatCreator, out aReadValue);
            }
            catch (System.Exception)
            {
                IsValid = false;
            }

            if (IsValid)
            {
                theValue = aReadValue;
                return Result.Ok;
            }

            // fall back to default (zero)
            theValue = 0;
            // A field holding non-hex text gives 0 with Unsuccessful, so callers can tell a bad
            // field from a stored zero.
            return Result.Unsuccessful;
        }

        /// <summary>
        /// read all counters from machine
        /// can also be used to update the counters from machine, e.g. temperatures
        /// </summary>
        /// <returns>Returns the result of the reading process from the machine</returns>
        internal Result ReadCounters()
        {
            StringBuilder aCounterStateStringBuilder = new StringBuilder(string.Empty);
            // Virtual machines keep their counters in a text file instead of flash;
            // AddPathInformation adjusts the path before use.
            if (((Machine2D)m_FlashMemory.Pritalio).IsVirtual)
            {
                string aCountersPath = @"D:\CountersVirtual\WriteCounters.txt";
                ((Machine2D)m_FlashMemory.Pritalio).AddPathInformation(ref aCountersPath);
                // If the file is missing, the cache becomes all '0' after padding and the read
                // still reports Ok.
                if (File.Exists(aCountersPath))
                {
                    using (StreamReader aCounterReader = new StreamReader(aCountersPath))
                    {
                        string aFileContent = aCounterReader.ReadToEnd();
                        // TrimEnd(null) strips trailing white space, including the line break that
                        // WriteCounters writes after the string.
                        aFileContent = aFileContent.TrimEnd(null);
                        if (!string.IsNullOrEmpty(aFileContent))
                        {
                            aCounterStateStringBuilder.Append(aFileContent);
                        }
                    }
                }
            }
            else
            {
                // Eight reads at offsets 0, 50, and so on up to 350 are appended in address order,
                // so the joined text lines up with CounterAddresses.
                for (Int32 anAddress = 0; anAddress < MaxCounterSize; anAddress = anAddress + 50)
                {
                    string aDataString;
                    Result aReturnValue = m_FlashMemory.ReadLineFromMachine(anAddress, CommandId_Read, out aDataString);
                    if (aReturnValue != Result.Ok)
                    {
                        // A failed block returns at once and leaves the previous cache and
                        // HaveCountersBeenRead untouched.
                        return aReturnValue;
                    }
                    aCounterStateStringBuilder = aCounterStateStringBuilder.Append(aDataString);
                }
            }

            // Short or missing data is padded with '0' up to MaxCounterSize so that every field
            // lies inside the string; longer data is kept as it is.
            while (aCounterStateStringBuilder.Length < MaxCounterSize)
            {
                aCounterStateStringBuilder = aCounterStateStringBuilder.Append("0");
            }

            m_CurrentCounterState = aCounterStateStringBuilder.ToString();
            m_HaveCountersBeenRead = true;

            // The snapshot is written with false, so its file name carries no "_Read" suffix.
            writeStateToDisc(false);

            return Result.Ok;
        }

        /// <summary>
        /// write the current counter state to an additional config file to achieve better investigation of memory alterations
        /// </summary>
        /// <param name="theIsWriteToMachine">whether the data is written to the machine or read from the machine</param>
        protected void writeStateToDisc(bool theIsWriteToMachine)
        {
            // Snapshots go into one folder per machine, named from the short machine name and the
            // serial number and adjusted by AddPathInformation.
            string aPath = string.Format(@"{0}\{1}_{2}", @"D:\Counters", this.m_FlashMemory.Pritalio.ShortMachineName, this.m_FlashMemory.Pritalio.PritalioSettings.SerialNumber);
            ((Machine2D)m_FlashMemory.Pritalio).AddPathInformation(ref aPath);

            // File names carry the current date and time, and the suffix is added only when
            // theIsWriteToMachine is true, so snapshots taken on write and on read can be told
            // apart.
            string aCountersPath = string.Format(@"{0}\Counters_{1}{2}.txt", aPath, Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime), theIsWriteToMachine ? "_Read" : string.Empty);

            //create directory if not existing yet
            Machines2DUtility.CreateDirectoryForFile(aCountersPath);

            // Older snapshots are pruned by PritalioUtility.DeleteOldestFiles with
            // NumberCounterFilesToKeep as the limit before the new file is created. Directory
            // creation and pruning lie outside the try, so their exceptions reach the caller.
            PritalioUtility.DeleteOldestFiles(aPath, NumberCounterFilesToKeep);

            StreamWriter aCounterWriter = null;
            // Only opening and writing the file are guarded; a failure there is swallowed, and the
            // finally block closes a writer that was opened.
            try
            {
                aCounterWriter = new StreamWriter(aCountersPath);
                aCounterWriter.Write(this.m_CurrentCounterState);
                aCounterWriter.Flush();
            }
            catch
            {
                //creating files is not essential
            }
            finally
            {
                if (aCounterWriter != null)
                {
                    aCounterWriter.Close();    // this really ensures that the file is closed
                }
            }
        }

        /// <summary>
        /// writes a counter to machine, if the value has changed
        /// </summary>
        /// <param name="theCounter">The counter to be set.</param>
        /// <param name="theValue">The counter value in number format.</param>
        /// <returns>Returns the result of the writing process</returns>
        /// <remarks>must not be called from StateChange.OnWrite, but rather form Set()</remarks>
        internal Result SetCounter(Counters theCounter, uint theValue)
        {
            // Reading first makes sure the splice starts from the machine's state and not from an
            // empty string.
            if ((m_HaveCountersBeenRead == false) || string.IsNullOrEmpty(m_CurrentCounterState))
            {
                Result aResult = ReadCounters();
                if (aResult != Result.Ok)
                {
                    return aResult;
                }
            }

            if ((CounterAddresses.ContainsKey(theCounter) == false) || (CounterLength.ContainsKey(theCounter) == false))
            {
                // this is not a problem as some counters may not be defined
                return Result.UnknownCounter;
            }

            int anAddress = CounterAddresses[theCounter];
            int aLength = CounterLength[theCounter];

            // The same bounds rule as in GetCounter applies: the field must end before the end of
            // the string.
            if (m_CurrentCounterState.Length <= anAddress + aLength)
            {
                return Result.TheGetterOrSetterReturnedNull;
            }

            // The "X" format gives upper-case hex without leading zeros, so 420 becomes "1A4".
            StringBuilder aValueString = new StringBuilder(string.Format("{0:X}", theValue));
            // For example, 0x1000000 needs seven digits and is rejected for a 6-character field,
            // with the cache left unchanged.
            if (aValueString.Length > aLength)
            {
                // value does not fit into the counter
                return Result.CounterValueOutOfRange;
            }

            // Left-padding with '0' keeps the width fixed: "1A4" in a 6-character field becomes
            // "0001A4", so no neighbouring field shifts.
            while (aValueString.Length < aLength)
            {
                aValueString = aValueString.Insert(0, "0");
            }

            // The new string joins the text before the field, the padded value and the text after
            // it, so the total length stays the same.
            StringBuilder aStringBuild = new StringBuilder();
            if (anAddress > 0)
            {
                aStringBuild = aStringBuild.Append(m_CurrentCounterState.Substring(0, anAddress));
            }

            aStringBuild = aStringBuild.Append(aValueString);
            aStringBuild = aStringBuild.Append(m_CurrentCounterState.Substring(anAddress + aLength));

            // Only the cache changes; the machine sees the value after WriteCounters.
            m_CurrentCounterState = aStringBuild.ToString();

            return Result.Ok;
        }

        /// <summary>
        /// writes current counter state to machine
        /// </summary>
        /// <returns>Returns the result of the writing process to the machine</returns>
        internal Result WriteCounters()
        {
            // The version update below goes through SetCounter and its result is ignored. If
            // HaveCountersBeenRead is false, that call rereads the machine and replaces an
            // assigned cache before anything is written.
            if (string.IsNullOrEmpty(m_CurrentCounterState))
            {
                return Result.TheGetterOrSetterReturnedNull;
            }

            // first, put the version in the counter string
            SetCounter(Counters.CounterVersion, CounterVersion);

            // Padding to the full size keeps every block offset inside the string.
            while (m_CurrentCounterState.Length < MaxCounterSize)
            {
                m_CurrentCounterState = m_CurrentCounterState + "0";
            }

            StringBuilder aCurrentCounterState = new StringBuilder();

            // In virtual mode the blocks are only collected for the file. Otherwise each block is
            // written at its offset, and the first failure returns at once, leaving later blocks
            // unwritten and nothing flushed.
            for (int anAddress = 0; anAddress < MaxCounterSize; anAddress = anAddress + 50)
            {
                string aCounterSubstring = m_CurrentCounterState.Substring(anAddress, Math.Min(50, MaxCounterSize - anAddress - 1));
                if (((Machine2D)m_FlashMemory.Pritalio).IsVirtual)
                {
                    aCurrentCounterState.Append(aCounterSubstring);
                    continue;
                }
                Result aResult = m_FlashMemory.WriteLineToMachine(anAddress, CommandId_Write, aCounterSubstring);
                if (aResult != Result.Ok)
                {
                    return aResult;
                }
            }

            // The snapshot is taken before the flush or the file write, so it records the state
            // even if those fail.
            writeStateToDisc(true);

            // For a real machine the outcome rests on flushMachineMemory: true gives Ok and false
            // gives WritingFailed.
            if (((Machine2D)m_FlashMemory.Pritalio).IsVirtual == false)
            {
                if (m_FlashMemory.flushMachineMemory())
                {
                    return Result.Ok;
                }
                return Result.WritingFailed;
            }

            bool aSuccess = false;
            StreamWriter aCounterWriter = null;
            try
            {
                string aCountersPath = @"D:\CountersVirtual\WriteCounters.txt";
                ((Machine2D)m_FlashMemory.Pritalio).AddPathInformation(ref aCountersPath);

                // Both branches open the file for overwriting, so the collected blocks replace its
                // previous content.
                if (!File.Exists(aCountersPath))
                {
                    aCounterWriter = File.CreateText(aCountersPath);
                }
                else
                {
                    aCounterWriter = new StreamWriter(aCountersPath, false);
                }
                // WriteLine adds a line break, which ReadCounters strips again with TrimEnd.
                aCounterWriter.WriteLine(aCurrentCounterState.ToString());
                aCounterWriter.Close();
                aSuccess = true;
            }
            catch (Exception)
            {
                // Any failure closes an open writer and is reported as WritingFailed; the snapshot
                // from writeStateToDisc remains.
                aSuccess = false;
                if (aCounterWriter != null)
                {
                    aCounterWriter.Close();    // this really ensures that the file is closed
                }
            }

            if (aSuccess == true)
            {
                return Result.Ok;
            }

            return Result.WritingFailed;
        }
    }
}
