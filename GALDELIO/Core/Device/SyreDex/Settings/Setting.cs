/*
 * Defines plain data holders for a measuring device: StartStopOptions bundles start and stop
 * option bytes with their times and a buffer byte. MeasuredDataItem holds one timestamped sample
 * of up to six nullable readings. Setting holds a limit per reading channel plus sample rates, an
 * online interval, a name and an ID. MeasuredDataItem.Values and Setting.Limits build their arrays
 * in the same index order (X, Y, Z acceleration, humidity, temperatureRh, temperature), so element
 * i of one pairs with element i of the other. Apart from the static default interval in Setting,
 * the classes share no state and need no particular call order.
 */
using System.Runtime.CompilerServices;
using System;
namespace GALDELIO.Core.Device.SyreDex.Settings
{
    using System.Runtime.CompilerServices;
    
    /// <summary>
    /// Mutable record of the start and stop options. The two option bytes and the buffer byte are
    /// stored as given with no range check, so any value from 0 to 255 is kept.
    /// </summary>
    public class StartStopOptions
    {
        private byte myStartOption;
        
        private byte myStopOption;
        
        private byte myBufferOpt;
        
        private DateTime myStartTime;
        
        private DateTime myStopTime;
        
        public byte StartOption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myStartOption;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myStartOption = value;
            }
        }
        
        public byte StopOption
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myStopOption;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myStopOption = value;
            }
        }

        public byte BufferOpt
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myBufferOpt;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myBufferOpt = value;
            }
        }

        public DateTime StartTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myStartTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myStartTime = value;
            }
        }
        
        public DateTime StopTime
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myStopTime;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myStopTime = value;
            }
        }
        
        /// <summary>
        /// Parameters interleave each option byte with its time (start option, start time, stop
        /// option, stop time, buffer). Both option arguments are bytes and both time arguments are
        /// DateTime, so swapping the start and stop pairs still compiles. Every value goes through
        /// its property setter, which only stores it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StartStopOptions(byte theStartOption,
                                DateTime theStartTime,
                                byte theStopOption,
                                DateTime theStopTime,
                                byte theBufferOption)
        {
            StartOption = theStartOption;
            StartTime = theStartTime;
            StopOption = theStopOption;
            StopTime = theStopTime;
            BufferOpt = theBufferOption;
        }
    }
}
namespace GALDELIO.Core.Device.SyreDex
{
    using System.Runtime.CompilerServices;
    using System;

    /// <summary>
    /// One sample in time. It compares by timestamp only, so sorting a list of samples orders them
    /// by time and ignores the readings.
    /// </summary>
    [Serializable]
    public class MeasuredDataItem : IComparable
    {
        /// <summary>
        /// A null reading means the sample has no value for that channel. Callers must test
        /// HasValue before using it.
        /// </summary>
        private double? myAccX;
        private double? myAccY;
        private double? myAccZ;
        private double? myTemperatureRh;
        private double? myTemperature;
        private double? myHumidity;
        private DateTime myTimeStamp;

        /// <summary>
        /// Only the timestamp is set, so all six readings stay null until a setter assigns them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MeasuredDataItem(DateTime theTimeStamp)
        {
            myTimeStamp = theTimeStamp;
        }

        /// <summary>
        /// The readings come in the order X, Y, Z, humidity, temperatureRh, temperature, which
        /// matches the Values array rather than the order the fields are declared in. Passing
        /// temperature and humidity in each other's place compiles, because all six parameters are
        /// double?.
        /// </summary>
        public MeasuredDataItem(DateTime theTimeStamp,
                                double? theAccX,
                                double? theAccY,
                                double? theAccZ,
                                double? theHumidity,
                                double? theTemperatureRh,
                                double? theTemperature)
        {
            myTimeStamp = theTimeStamp;
            AccelerationX = theAccX;
            AccelerationY = theAccY;
            AccelerationZ = theAccZ;
            TemperatureRh = theTemperatureRh;
            Temperature = theTemperature;
            Humidity = theHumidity;
        }

        /// <summary>
        /// A new six-element array is built on each call, so writing into it does not change the
        /// sample. The order is index 0–2 for acceleration X, Y, Z, then 3 for humidity, 4 for
        /// temperatureRh and 5 for temperature. This matches Setting.Limits, so Values[3] is
        /// checked against Limits[3], the HumidityLimit.
        /// </summary>
        public double?[] Values
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                double?[] values = new double?[6];
                values[0] = myAccX;
                values[1] = myAccY;
                values[2] = myAccZ;
                values[3] = myHumidity;
                values[4] = myTemperatureRh;
                values[5] = myTemperature;
                return values;
            }
        }
        
        public double? Temperature
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myTemperature;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myTemperature = value;
            }
        }

        public double? AccelerationX
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myAccX;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myAccX = value;
            }
        }

        public double? AccelerationY
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myAccY;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myAccY = value;
            }
        }

        public double? AccelerationZ
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myAccZ;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myAccZ = value;
            }
        }

        public double? Humidity
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myHumidity;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myHumidity = value;
            }
        }

        public double? TemperatureRh
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myTemperatureRh;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myTemperatureRh = value;
            }
        }

        public DateTime TimeStamp
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myTimeStamp;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myTimeStamp = value;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString()
        {
            // The format string comes from the string table at index 0, with seven arguments in
            // this order: timestamp, X, Y, Z, humidity, temperatureRh, temperature. Null readings
            // are formatted as empty text.
            return string.Format(Localization.StringTable.eddZd7xLc(0), myTimeStamp, myAccX, myAccY, myAccZ, myHumidity, myTemperatureRh, myTemperature);
        }
        
        /// <summary>
        /// The other item's timestamp is compared to this one's, so the order is reversed. For
        /// example, if this item is at 10:00 and the other is at 11:00, the result is
        /// 11:00.CompareTo(10:00), which is positive. This item therefore sorts after the later
        /// one, and an ascending Sort puts the newest sample first.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public int CompareTo(Object obj)
        {
            if (obj is MeasuredDataItem)
            {
                MeasuredDataItem measuredItem = (MeasuredDataItem)obj;
                return measuredItem.myTimeStamp.CompareTo(myTimeStamp);
            }
            // A null argument also lands here, because the is-test is false for null, so null
            // throws instead of sorting first.
            throw new ArgumentException(Localization.StringTable.eddZd7xLc(230));
        }
    }
}

namespace GALDELIO.Core.Device.SyreDex.Settings
{
    using System.Runtime.CompilerServices;
    using System;

    /// <summary>
    /// Setting for one recording: a Limit for each of the six channels, three sample rates, an
    /// online interval, a name and an ID. Every property only stores or returns its field, with no
    /// validation.
    /// </summary>
    public class Setting
    {
        private Limit myAccXLimit;
        
        private Limit myAccYLimit;
        
        private Limit myAccZLimit;
        
        private Limit myHumidityLimit;
        
        private Limit myTemperatureRhLimit;
        
        private Limit myTemperatureLimit;
        
        /// <summary>
        /// This flag is only stored and returned here. The constructor fills it from theIsTwoG.
        /// </summary>
        private bool myIsTwoG;

        public bool IsTwoG
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myIsTwoG;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myIsTwoG = value;
            }
        }
        
        private string myName;
        
        private int myID;
        
        private double myRhRate;

        private double myAccelarationRate;

        private double myTRate;
        
        private double myOnlineInterval;

        /// <summary>
        /// Static, so every Setting shares it. The static constructor assigns it.
        /// </summary>
        private static double defaultOnlineTimerInterval;
        
        /// <summary>
        /// A new array on each call, ordered TRate, RhRate, AccelarationRate. This differs from the
        /// constructor's parameter order (acceleration, RH, temperature), so index 0 is the
        /// temperature rate, not the acceleration rate.
        /// </summary>
        public double[] Rates
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                double[] rates = new double[3];
                rates[0] = TRate;
                rates[1] = RhRate;
                rates[2] = AccelarationRate;
                return rates;
            }
        }
        
        public double TRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myTRate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myTRate = value;
            }
        }
        
        public Limit TemperatureLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myTemperatureLimit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myTemperatureLimit = value;
            }
        }
        
        /// <summary>
        /// A new array on each call, in the same channel order as MeasuredDataItem.Values, so a
        /// caller can walk both with one index. Replacing an array slot does not change the
        /// Setting, because the fields are not written back. Slots are null for any limit that was
        /// never set, for example after the parameterless constructor.
        /// </summary>
        public Limit[] Limits
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                Limit[] limits = new Limit[6];
                limits[0] = myAccXLimit;
                limits[1] = myAccYLimit;
                limits[2] = myAccZLimit;
                limits[3] = myHumidityLimit;
                limits[4] = myTemperatureRhLimit;
                limits[5] = myTemperatureLimit;
                return limits;
            }
        }
        
        public double OnlineInterval
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myOnlineInterval;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myOnlineInterval = value;
            }
        }
        
        public string Name
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myName;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myName = value;
            }
        }
        
        public int ID
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myID;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myID = value;
            }
        }

        public Limit AccXLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myAccXLimit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myAccXLimit = value;
            }
        }
        
        public Limit AccYLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myAccYLimit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myAccYLimit = value;
            }
        }
        
        public Limit AccZLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myAccZLimit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myAccZLimit = value;
            }
        }
        
        public Limit HumidityLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myHumidityLimit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myHumidityLimit = value;
            }
        }

        public Limit TemperatureRhLimit
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myTemperatureRhLimit;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myTemperatureRhLimit = value;
            }
        }

        public double AccelarationRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myAccelarationRate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myAccelarationRate = value;
            }
        }
        
        public double RhRate
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return myRhRate;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
                myRhRate = value;
            }
        }

        /// <summary>
        /// Leaves every limit and the name null and every rate, interval, ID and flag at zero or
        /// false. Callers must set the properties before reading Limits or Rates as meaningful
        /// values.
        /// </summary>
        public Setting()
        {
        }

        /// <summary>
        /// The rates come in the order acceleration, RH, temperature, then the online interval; the
        /// Rates array orders them differently. The ID is not a parameter, so it stays 0 until set
        /// through the property.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Setting(Limit theAccXLimit,
                       Limit theAccYLimit,
                       Limit theAccZLimit,
                       Limit theHumidityLimit,
                       Limit theTemperarureRhLimit,
                       Limit theTemperarureLimit,
                       double theAccRate,
                       double theRhRate,
                       double theTRate,
                       double theOnlineInterval,
                       string theName,
                       bool theIsTwoG)
        {
            // Fields are assigned directly instead of through the setters. This gives the same
            // result, since the setters only store the value.
            myAccXLimit = theAccXLimit;
            myAccYLimit = theAccYLimit;
            myAccZLimit = theAccZLimit;
            myHumidityLimit = theHumidityLimit;
            myTemperatureRhLimit = theTemperarureRhLimit;
            myTemperatureLimit = theTemperarureLimit;
            myName = theName;
            myAccelarationRate = theAccRate;
            myRhRate = theRhRate;
            myTRate = theTRate;
            myIsTwoG = theIsTwoG;
            myOnlineInterval = theOnlineInterval;
        }

        /// <summary>
        /// The runtime runs this once, before the first instance is created or the first static
        /// member is accessed, so the default is already set by the time any Setting exists.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static Setting()
        {
            defaultOnlineTimerInterval = 10;
        }
    }
}
