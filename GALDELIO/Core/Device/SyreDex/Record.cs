using System;
using System.ComponentModel;
using System.Linq;

namespace GALDELIO.Core.Device.SyreDex
{
    /// <summary>
    /// Gets the recorded data from the logger or a file.
    /// </summary>
    [Serializable] public class Record : BindingList<MeasuredDataItem>
    {
        #region member

        /// <summary>
        /// Not serialized, so after deserialization Messages is null until it is set or
        /// RefreshMessages runs.
        /// </summary>
        [NonSerialized]
        private MessageContainer myMessages;

        /// <summary>
        /// Indexed by channel ID minus 2. Any array assigned through Limits needs at least six
        /// elements.
        /// </summary>
        private Limit[] myLimits;                             // 6 channels

        private ushort myPagesCount;

        private bool myIsLoaded;

        private ushort myStartPage;

        private DateTime myStartTime;

        #endregion

        #region ctor

        /// <summary>
        /// Initializes a new instance of the <see cref="Record"/> class.
        /// </summary>
        /// <param name="theStartTime">The start time when the logger was started.</param>
        /// <param name="theStartPage">The start page number, where the data begins to save.</param>
        /// <param name="thePagesCount">The pages count that are required to save data.</param>
        /// <param name="theData">The data itself.</param>
        public Record(DateTime theStartTime, ushort theStartPage, ushort thePagesCount, BindingList<MeasuredDataItem> theData)
        {
            myMessages = new MessageContainer();

            myStartTime = theStartTime;

            foreach (MeasuredDataItem item in theData)
            {
                // Items given to the constructor are not checked against limits. Their messages
                // appear only after RefreshMessages.
                Add(item);
            }

            myStartPage = theStartPage;

            myPagesCount = thePagesCount;

            myLimits = new Limit[6];

            myIsLoaded = false;
        }

        #endregion

        #region methods

        private void refreshMessages()
        {
            // The container is replaced, not cleared, so earlier messages are discarded and every
            // stored value is checked again. This also restores Messages after deserialization.
            myMessages = new MessageContainer();

            foreach (MeasuredDataItem item in this)
            {
                Double?[] val = item.Values;
                // myLimits[i] stays null until SetLimits has been called for channel i + 2, so a
                // value on that channel throws NullReferenceException here.
                for (byte i = 0; i < 6; i++)
                {
                    if (!val[i].HasValue)
                        continue;

                    LimitInformation li = myLimits[i]
                        .CheckValueIfLimitExceeded((byte)(i + 2), val[i].Value, item.TimeStamp);

                    myMessages.AddMessage(li, i);
                }
            }
        }

        private void addMeasuring(DateTime theTimeStamp, byte theChannelID, double theValue)
        {
            LimitInformation li;

            try
            {
                // Channel values recorded at exactly the same DateTime, to the tick, are merged
                // into one item. If two items already share this timestamp, SingleOrDefault throws
                // InvalidOperationException, the catch below swallows it, and the value is dropped
                // without a message. The seven-value AddMeasuring always appends a new item, so it
                // can create such duplicates.
                MeasuredDataItem item = this.SingleOrDefault(sublist => sublist.TimeStamp == theTimeStamp);

                // For a channel outside 2..7 an item for the timestamp is still created, but no
                // value is stored and no limit is checked.
                if (item == null)
                {
                    item = new MeasuredDataItem(theTimeStamp);
                    Add(item);
                }

                // Channel IDs 2..7 map to limit and chart index 0..5, in this order:
                // AccelerationX, AccelerationY, AccelerationZ, Humidity, TemperatureRh,
                // Temperature.
                switch (theChannelID)
                {
                    case 2:
                        item.AccelerationX = theValue;
                        break;

                    case 3:
                        item.AccelerationY = theValue;
                        break;

                    case 4:
                        item.AccelerationZ = theValue;
                        break;

                    case 5:
                        item.Humidity = theValue;
                        break;

                    case 6:
                        item.TemperatureRh = theValue;
                        break;

                    case 7:
                        item.Temperature = theValue;
                        break;

                    default:                 // no channel 1 in the measured values
                        break;
                }

                // test limits
                if (theChannelID >= 2 && theChannelID <= 7)
                {
                    li = myLimits[theChannelID - 2]
                        .CheckValueIfLimitExceeded(theChannelID, theValue, theTimeStamp);
                    myMessages.AddMessage(li, theChannelID - 2);
                }
            }
            catch (InvalidOperationException)
            {
                // do nothing
            }
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets the messages that occurred while reading the data.
        /// </summary>
        public MessageContainer Messages
        {
            get { return myMessages; }
            set { myMessages = value; }
        }

        /// <summary>
        /// Gets the limits that are used to check measurement data.
        /// </summary>
        public Limit[] Limits
        {
            get { return myLimits; }
            set { myLimits = value; }
        }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Record"/> is loaded from a file.
        /// </summary>
        public bool IsLoaded
        {
            get { return myIsLoaded; }
            set { myIsLoaded = value; }
        }

        /// <summary>
        /// Gets the pages count that are required to save the content of the record.
        /// </summary>
        public ushort PagesCount
        {
            get { return myPagesCount; }
            set { myPagesCount = value; }
        }

        /// <summary>
        /// Gets the time when the logger has started.
        /// </summary>
        public DateTime StartTime
        {
            get { return myStartTime; }
            set { myStartTime = value; }
        }

        /// <summary>
        /// Gets the start page, where the data starts saving.
        /// </summary>
        public ushort StartPage
        {
            get { return myStartPage; }
            set { myStartPage = value; }
        }

        #endregion

        #region method

        /// <summary>
        /// Refreshes the messages.
        /// </summary>
        public void RefreshMessages()
        {
            refreshMessages();
        }

        /// <summary>
        /// Sets the limits.
        /// </summary>
        /// <param name="theOption">The option of the limit.</param>
        /// <param name="theChannel">The channel.</param>
        /// <param name="theLimit1">The limit 1.</param>
        /// <param name="theLimit2">The limit 2.</param>
        public void SetLimits(byte theOption, byte theChannel, double theLimit1, double theLimit2)
        {
            // Channels outside 2..7 are ignored and leave the limits unchanged.
            if (theChannel >= 2 && theChannel <= 7)
            {
                myLimits[theChannel - 2] = new Limit(theOption, theChannel, theLimit1, theLimit2);
            }
        }

        /// <summary>
        /// Adds the measuring.
        /// </summary>
        /// <param name="theTimeStamp">The timestamp.</param>
        /// <param name="theChannelID">The channel ID.</param>
        /// <param name="theValue">The value.</param>
        public void AddMeasuring(DateTime theTimeStamp, byte theChannelID, double theValue)
        {
            // add measuring
            addMeasuring(theTimeStamp, theChannelID, theValue);
        }

        /// <summary>
        /// Adds the measuring.
        /// </summary>
        /// <param name="theTimeStamp">The time stamp.</param>
        /// <param name="theAccX">The acc X.</param>
        /// <param name="theAccY">The acc Y.</param>
        /// <param name="theAccZ">The acc Z.</param>
        /// <param name="theRh">The rh.</param>
        /// <param name="theTempRh">The temp rh.</param>
        /// <param name="theTemp">The temp.</param>
        public void AddMeasuring(DateTime theTimeStamp, double theAccX, double theAccY, double theAccZ, double theRh, double theTempRh, double theTemp)
        {
            int i;
            
            MeasuredDataItem item = new MeasuredDataItem(theTimeStamp, theAccX, theAccY, theAccZ, theRh, theTempRh, theTemp);
            bool raiseEvents = RaiseListChangedEvents;
            RaiseListChangedEvents = false;
            Add(item);
            RaiseListChangedEvents = raiseEvents;
            Double?[] val = item.Values;

            for (i = 0; i < 6; i++)
            {
                if (!val[i].HasValue)
                    continue;

                // test limits
                var li = myLimits[i].
                    CheckValueIfLimitExceeded((byte)(i + 2), val[i].Value, theTimeStamp);
                myMessages.AddMessage(li, i);
            }

            // This ItemAdded notification comes after the limit checks, so its handlers already
            // find this item's messages in Messages.
            OnListChanged(new ListChangedEventArgs(ListChangedType.ItemAdded, Count - 1));
        }

        /// <summary>
        /// Gets the channel point list.
        /// </summary>
        /// <param name="theIndex">The index.</param>
        /// <returns></returns>
        public double[,] GetChannelPointList(int theIndex)
        {
            double[,] list = null;
            int i;

            // Returns one row per item that has a value on the channel, in list order and not
            // sorted by time. Column 0 is the OLE Automation date and column 1 is the value. For
            // example, 10 items of which 7 carry humidity give a 7 x 2 array for index 3. An empty
            // record gives a 0 x 2 array, while an index outside 0..5 returns null.
            if (theIndex == 0)
            {
                int count = this.Count(sublist => sublist.AccelerationX.HasValue);
                i = 0;

                list = new double[count, 2];

                foreach(MeasuredDataItem item in this)
                {
                    if (!item.AccelerationX.HasValue)
                        continue;

                    // ToOADate counts days from midnight on 30 December 1899, so noon on 1 January
                    // 1900 becomes 2.5.
                    list[i, 0] = item.TimeStamp.ToOADate();
                    list[i++, 1] = item.AccelerationX.Value;
                }
            }
            else if (theIndex == 1)
            {
                int count = this.Count(sublist => sublist.AccelerationY.HasValue);
                list = new double[count, 2];
                int u = 0;
                
                foreach (MeasuredDataItem item in this)
                {
                    if (!item.AccelerationY.HasValue)
                        continue;

                    list[u, 0] = item.TimeStamp.ToOADate();
                    list[u++, 1] = item.AccelerationY.Value;
                }
            }
            else if (theIndex == 2)
            {
                int count = this.Count(sublist => sublist.AccelerationZ.HasValue);
                list = new double[count, 2];
                int u = 0;
                
                foreach (MeasuredDataItem item in this)
                {
                    if (!item.AccelerationZ.HasValue)
                        continue;

                    list[u, 0] = item.TimeStamp.ToOADate();
                    list[u++, 1] = item.AccelerationZ.Value;
                }
            }
            else if (theIndex == 3)
            {
                int count = this.Count(sublist => sublist.Humidity.HasValue);
                list = new double[count, 2];
                int u = 0;

                foreach (MeasuredDataItem item in this)
                {
                    if (!item.Humidity.HasValue)
                        continue;

                    list[u, 0] = item.TimeStamp.ToOADate();
                    list[u++, 1] = item.Humidity.Value;
                }
            }
            else if (theIndex == 4)
            {
                int count = this.Count(sublist => sublist.TemperatureRh.HasValue);
                list = new double[count, 2];
                int u = 0;

                foreach (MeasuredDataItem item in this)
                {
                    if (!item.TemperatureRh.HasValue)
                        continue;

                    list[u, 0] = item.TimeStamp.ToOADate();
                    list[u++, 1] = item.TemperatureRh.Value;
                }
            }
            else if (theIndex == 5)
            {
                int count = this.Count(sublist => sublist.Temperature.HasValue);
                list = new double[count, 2];
                int u = 0;

                foreach(MeasuredDataItem item in this)
                {
                    if (!item.Temperature.HasValue)
                        continue;

                    list[u, 0] = item.TimeStamp.ToOADate();
                    list[u++, 1] = item.Temperature.Value;
                }
            }

            return list;
        }

        /// <summary>
        /// Returns a string that represents the current object.
        /// </summary>
        /// <returns>
        /// A string that represents the current object.
        /// </returns>
        public override string ToString()
        {
            // Three lines in this order: start time, pages count, start page. The format indices
            // differ from the argument order.
            return string.Format("{0}{3}{1}{3}{2}",
                myStartTime, myPagesCount, myStartPage, Environment.NewLine);
        }

        #endregion
    }
}
