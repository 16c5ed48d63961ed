using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Text;

namespace GALDELIO.Core.Utility.Profiler
{
    /// <summary>
    /// Profiler class to make one profiling or time measurement
    /// </summary>
    public class Profiler : IDisposable
    {
        #region Members

        /// <summary>
        /// The name
        /// </summary>
        private string m_Name;

        /// <summary>
        /// The enable state
        /// </summary>
        private bool m_IsEnabled;


        /// <summary>
        /// The sample lock object
        /// </summary>
        private object m_SampleLockObject;


        /// <summary>
        /// The snapshot object
        /// </summary>
        private ProfilerSnapshot m_Snapshot;

        /// <summary>
        /// The sample timer
        /// </summary>
        private Stopwatch m_Stopwatch;

        /// <summary>
        /// My sample values
        /// </summary>
        private List<long> m_SampleValues;

        /// <summary>
        /// The is disposed
        /// </summary>
        private Boolean m_IsDisposed;

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Name;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                this.m_Name = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is enabled.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance is enabled; otherwise, <c>false</c>.
        /// </value>
        public Boolean IsEnabled
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_IsEnabled;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                lock (this.m_SampleLockObject)
                {
                    // Disabling stops a running measurement, so a later StopMeasurement sees
                    // IsRunning as false and records nothing for it. Enabling does not start the
                    // timer.
                    if (!value)
                    {
                        if (this.m_Stopwatch.IsRunning)
                        {
                            this.m_Stopwatch.Stop();
                        }
                    }

                    this.m_IsEnabled = value;
                }
            }
        }

        /// <summary>
        /// Gets the snapshot.
        /// </summary>
        /// <value>
        /// The snapshot.
        /// </value>
        public ProfilerSnapshot Snapshot
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.m_Snapshot;
            }
        }

        /// <summary>
        /// Gets the sample values.
        /// </summary>
        /// <value>
        /// The sample values.
        /// </value>
        public List<long> SampleValues
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                // This returns the live list without taking the lock. Reading or changing it while
                // another thread adds samples is not protected by m_SampleLockObject.
                return this.m_SampleValues;
            }
        }
        #endregion

        #region Enums

        /// <summary>
        /// Time format types
        /// </summary>
        public enum MyTimeResolutionFormatInfo
        {
            /// <summary>Ticks format</summary>
            Ticks = 0,

            /// <summary>Seconds format</summary>
            Seconds = 1,

            /// <summary>Milliseconds format</summary>
            Milliseconds = 2,

            /// <summary>Microseconds format</summary>
            Microseconds = 3,

            /// <summary>Nanoseconds format</summary>
            Nanoseconds = 4,

            /// <summary>The name under which the 2D base layer's milling operations (029) name milliseconds.</summary>
            MillisOnly = Milliseconds
        } 
        #endregion

        #region Constructor / Destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="Profiler"/> class.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Profiler()
        {
            this.setupProfiler(true);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Profiler"/> class.
        /// </summary>
        /// <param name="theEnableState">if set to <c>true</c> [the enable state].</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Profiler(bool theEnableState)
        {
            this.setupProfiler(theEnableState);
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Performs application-defined tasks associated with freeing, releasing, or resetting unmanaged resources.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Dispose()
        {
            // The lock keeps disposal from running at the same time as a measurement or a reset on
            // another thread.
            lock (m_SampleLockObject)
            {
                this.Dispose(true);
                GC.SuppressFinalize(this);
            }
        }

        /// <summary>
        /// Releases unmanaged and - optionally - managed resources
        /// </summary>
        /// <param name="isDisposing">
        /// <c>true</c> to release both managed and unmanaged resources; <c>false</c> to release only
        /// unmanaged resources.
        /// </param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Dispose(Boolean isDisposing)
        {
            if (!this.m_IsDisposed)
            {
                if (isDisposing)
                {
                    this.reset();
                }
            }

            // The flag is set even on a repeat call, and only the first call with isDisposing true
            // resets the state. Other members do not check it, so the instance can still be used
            // after Dispose.
            this.m_IsDisposed = true;
        }

        #endregion

        #region Methods
        /// <summary>
        /// gets the number of sample values
        /// </summary>
        /// <returns>number of sample values</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Int32 NumberOfSampleValues()
        {
            lock (m_SampleLockObject)
            {
                return m_SampleValues.Count;
            }
        }

        /// <summary>
        /// Resets the profiler. Do not reset while profiling (call StopMeasurement first)!
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void ResetProfiler()
        {
            lock (m_SampleLockObject)
            {
                this.reset();
            }
        }

        /// <summary>
        /// Starts time measuring directly. Every new call restarts the timer.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void StartMeasurement()
        {
            lock (m_SampleLockObject)
            {
                if (this.m_IsEnabled)
                {
                    // Reset before Start makes every call begin at zero, so a second Start throws
                    // away the time already measured instead of adding to it.
                    this.m_Stopwatch.Reset();
                    this.m_Stopwatch.Start();
                }
            }
        }

        /// <summary>
        /// Stops the time measuring. Returns the time measured.
        /// Adds the new sample value.
        /// </summary>
        /// <returns>Elapsed time</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long StopMeasurement()
        {
            lock (m_SampleLockObject)
            {
                long theReturnValue = 0;

                // A sample is recorded only when a measurement is running and the profiler is
                // enabled. Otherwise 0 is returned and nothing is added, so a Stop without a
                // Start, or a repeated Stop, leaves the list unchanged.
                if (this.m_Stopwatch.IsRunning)
                {
                    if (this.m_IsEnabled)
                    {
                        this.m_Stopwatch.Stop();

                        theReturnValue = this.m_Stopwatch.ElapsedTicks;

                        this.addSampleValue(theReturnValue);
                    }
                }

                return theReturnValue;
            }
        }

        /// <summary>
        /// Gets the elapsed ticks (doesn´t reset)
        /// </summary>
        /// <returns>time in ticks without reseting it</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long Elapsed()
        {
            lock (m_SampleLockObject)
            {
                long theReturnValue = 0;

                // A disabled profiler reports 0 even if the stopwatch still holds time from
                // before.
                if (this.m_IsEnabled)
                {
                    if (this.m_Stopwatch.IsRunning)
                    {
                        theReturnValue = this.m_Stopwatch.ElapsedTicks;

                        // A negative reading is clamped to 0 so callers never get a negative
                        // duration.
                        if (theReturnValue < 0)
                        {
                            theReturnValue = 0;
                        }
                    }
                }

                return theReturnValue;
            }
        }

        /// <summary>
        /// Creates the snapshot.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CreateSnapshot()
        {
            lock (m_SampleLockObject)
            {
                // The snapshot is built from the live list while the lock is held, so no sample
                // can be added during construction. Whether the snapshot copies the values depends
                // on ProfilerSnapshot.
                this.m_Snapshot = new ProfilerSnapshot(this.m_SampleValues);
            }
        }

        /// <summary>
        /// Converts time ticks to given display unit "s" or "ms" or "us" or "ns"
        /// </summary>
        /// <param name="theTicks">ticks to be converted</param>
        /// <param name="theFormatInfo">format how to display the given ticks</param>
        /// <returns>String for the given time ticks and display unit</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertTicksToString(long theTicks, Profiler.MyTimeResolutionFormatInfo theFormatInfo)
        {
            return ConvertTicksToString(System.Convert.ToDouble(theTicks), theFormatInfo);
        }

        /// <summary>
        /// Converts time ticks to given display unit "s" or "ms" or "us" or "ns"
        /// </summary>
        /// <param name="theTicks">ticks to be converted</param>
        /// <param name="theFormatInfo">format how to display the given ticks</param>
        /// <returns>String for the given time ticks and display unit</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string ConvertTicksToString(double theTicks, Profiler.MyTimeResolutionFormatInfo theFormatInfo)
        {
            double theValue = 0;
            double theConversionFactor = 1;
            string theUnitString = string.Empty;

            // An undefined enum value falls back to Ticks here, but ConvertTicksToUnit falls back
            // to Milliseconds, so the same bad input gives different units in text and in numbers.
            if (!System.Enum.IsDefined(typeof(Profiler.MyTimeResolutionFormatInfo), theFormatInfo))
            {
                theFormatInfo = Profiler.MyTimeResolutionFormatInfo.Ticks;
            }

            StringBuilder theReturnValue = new StringBuilder();

            lookupTickConversionInfo(theFormatInfo, out theConversionFactor, out theUnitString);

            // Ticks are returned as a whole number without a unit. This check has to come after
            // the lookup, because the Ticks factor from the lookup is the frequency and would turn
            // the value into ticks squared over the frequency if it were applied.
            if (theFormatInfo == Profiler.MyTimeResolutionFormatInfo.Ticks)
            {
                // Convert.ToInt64 rounds the double to the nearest integer and throws
                // OverflowException when the value is outside the long range or is NaN.
                long theSec = System.Convert.ToInt64(theTicks);

                return theSec.ToString();
            }

            // Stopwatch ticks, not TimeSpan ticks: dividing by Stopwatch.Frequency gives seconds,
            // then the factor scales to the unit. With a frequency of 10,000,000, 25,000 ticks in
            // Milliseconds give 1000 * 0.0025 = 2.5, shown as "2.500 ms".
            theValue = theConversionFactor * (theTicks / System.Convert.ToDouble(Stopwatch.Frequency));

            theReturnValue.AppendFormat("{0:F3} {1}", theValue, theUnitString);

            return theReturnValue.ToString();
        }

        /// <summary>
        /// Converts time ticks to given format. 
        /// For better object visualizing in inspectors and user interface
        /// </summary>
        /// <param name="theTicks">ticks to be converted</param>
        /// <param name="theFormatInfo">format how to display the given ticks</param>
        /// <returns>Formatted time base</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ConvertTicksToUnit(long theTicks, Profiler.MyTimeResolutionFormatInfo theFormatInfo)
        {
            return ConvertTicksToUnit(System.Convert.ToDouble(theTicks), theFormatInfo);
        }

        /// <summary>
        /// Converts time ticks to given format. 
        /// For better object visualizing in inspectors and user interface
        /// </summary>
        /// <param name="theTicks">ticks to be converted</param>
        /// <param name="theFormatInfo">format how to display the given ticks</param>
        /// <returns>Formatted time base</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static double ConvertTicksToUnit(double theTicks, Profiler.MyTimeResolutionFormatInfo theFormatInfo)
        {
            double theConversionFactor = 1;
            string theUnitString = string.Empty;

            // An undefined format is treated as Milliseconds, so the result is still a scaled time
            // and never raw ticks.
            if (!System.Enum.IsDefined(typeof(Profiler.MyTimeResolutionFormatInfo), theFormatInfo))
            {
                theFormatInfo = Profiler.MyTimeResolutionFormatInfo.Milliseconds;
            }

            // Ticks go back unchanged, so the lookup and its frequency factor are skipped for this
            // format.
            if (theFormatInfo == Profiler.MyTimeResolutionFormatInfo.Ticks)
            {
                return theTicks;
            }

            lookupTickConversionInfo(theFormatInfo, out theConversionFactor, out theUnitString);

            return theConversionFactor * (theTicks / System.Convert.ToDouble(Stopwatch.Frequency));
        }
        #endregion

        /// <summary>
        /// Adds the new sample value.
        /// </summary>
        /// <param name="theSampleValue">The sample value.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void addSampleValue(long theSampleValue)
        {
            try
            {
                Int32 theOldCapacity = m_SampleValues.Capacity;

                this.m_SampleValues.Add(theSampleValue);

                Int32 theCapacity = this.m_SampleValues.Capacity;
                
                // A change in capacity means the Add made the list grow its storage. That growth
                // is reported on the console together with the count and both capacities.
                if (theOldCapacity != theCapacity)
                {
                    Int32 theCount = m_SampleValues.Count;
                    String theMessage = "Second pointer check, check capacity memory : {0} - was {1} is {2}";
                    Console.WriteLine( theMessage, theCount, theOldCapacity, theCapacity);
                }
            }
            catch (System.OutOfMemoryException theException)
            {
                Console.WriteLine(theException.ToString());
                // When memory runs out, profiling is switched off so later measurements stop
                // adding samples. This runs inside the caller's lock, so the flag is set under the
                // same lock as the setter.
                this.m_IsEnabled = false;
            }
            catch (System.Exception theException)
            {
                // Any other failure is only written to the console. The measurement has still
                // returned its value to the caller.
                Console.WriteLine(theException.ToString());
            }
        }

        /// <summary>
        /// Calculates the conversion factor and the time unit to display a time value
        /// </summary>
        /// <param name="theFormatInfo">format specification</param>
        /// <param name="theConversionFactor">conversion factor</param>
        /// <param name="theUnitString">display unit</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static private void lookupTickConversionInfo(Profiler.MyTimeResolutionFormatInfo theFormatInfo, out double theConversionFactor, out string theUnitString)
        {
            Profiler.MyTimeResolutionFormatInfo theFormat = theFormatInfo;

            switch (theFormat)
            {
                case Profiler.MyTimeResolutionFormatInfo.Ticks:
                    // This factor only matters if a caller applies it to ticks. Both converters
                    // handle Ticks before using the factor.
                    theConversionFactor = System.Convert.ToDouble(Stopwatch.Frequency);
                    theUnitString = "";
                    return;

                case Profiler.MyTimeResolutionFormatInfo.Seconds:
                    theConversionFactor = 1;
                    theUnitString = "s";
                    return;

                case Profiler.MyTimeResolutionFormatInfo.Milliseconds:
                    theConversionFactor = 1000;
                    theUnitString = "ms";
                    return;

                case Profiler.MyTimeResolutionFormatInfo.Microseconds:
                    theConversionFactor = 1000 * 1000;
                    theUnitString = "us";
                    return;

                case Profiler.MyTimeResolutionFormatInfo.Nanoseconds:
                    theConversionFactor = 1000 * 1000 * 1000;
                    theUnitString = "ns";
                    return;
            }

            // This is reached only for values outside the enum. Both public converters normalise
            // those first, so it acts as a fallback that keeps the out parameters assigned.
            theConversionFactor = 1;
            theUnitString = "";
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void reset()
        {
            // Null checks let reset run even if setup did not complete.
            if(null != this.m_Snapshot)
            {
                this.m_Snapshot.Reset();
            }

            if(null != this.m_SampleValues)
            {
                this.m_SampleValues.Clear();
            }
            
            if(null != this.m_Stopwatch)
            {
                this.m_Stopwatch.Reset();
            }

        }

        /// <summary>
        /// Setups the profiler.
        /// </summary>
        /// <param name="theEnableState">if set to <c>true</c> [the enable state].</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void setupProfiler(bool theEnableState)
        {
            // The lock object is created before anything else because every public member locks on
            // it. Calling setup again would replace the lock that other threads may be holding.
            m_SampleLockObject = new object();

            lock (m_SampleLockObject)
            {
                this.m_Name = null;
                this.m_Snapshot = new ProfilerSnapshot();
                this.m_Stopwatch = new Stopwatch();
                this.m_SampleValues = new List<long>();
                // The constructor without arguments passes true, so a new profiler is enabled
                // unless false is given explicitly.
                this.m_IsEnabled = theEnableState;
            }
        }
    }
}
