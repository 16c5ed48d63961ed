/*
 * Declares the event delegate signatures and the ILogger contract through which device code opens
 * a connection, reads device info, starts and stops recording, downloads records and streams
 * online values, and reports back through events. The internal enumerations below fix numeric
 * codes and array positions: sensor indices, start/stop options, limit flags, channel kinds and
 * ids, timer codes and string slots. Several enums end in a Count or max member whose value equals
 * the number of members before it, which makes it usable as an array length.
 */
using System;

namespace GALDELIO.Core.Device.SyreDex
{	
	#region delegate defintioions

	public delegate void CommunicationFailedEventHandler(Exception theException);
    public delegate void SubmitOnlineValuesEventHandler(double[] theMeasurings);
    public delegate void SubmitOnlineRecordEventHandler(Record theRecord);
    public delegate void SubmitLimitExceededMessageEventhandler(string theMessage);
    public delegate void SubmitRecordingStateEventHanndler(bool theIsRecording);
    public delegate void RecordListLoadedEventHandler(string[] theItems);
	public delegate void SubmitProgressEventHandler(int theMax, int theActual);
	public delegate void SubmitRecordDataSourceEventHandler(Record theDataSource);

	#endregion
	
	#region ILogger interface

	public interface ILogger
	{
		event CommunicationFailedEventHandler CommunicationFailedEvt;
		event SubmitOnlineRecordEventHandler SubmitOnlineRecordEvt;
		event SubmitRecordingStateEventHanndler SubmitRecordingStateEvt;
        event RecordListLoadedEventHandler RecordListLoadedEvt;
		event SubmitProgressEventHandler SubmitProgressEvt;
		event SubmitRecordDataSourceEventHandler SubmitRecordDataEvt;

		void SetAccConfig (bool theIsTwoG);

		void StopRecord();

        Settings.Setting GetCurrentSettings();

        bool LoadRecordsList();

		bool GetRecord(int theRecordNumber);

		bool FormatFlashMem();

        double GetVoltage();

        double[] GetMeasurings();

        void StopReading();

        bool GetIfIsRingBufferSet();
        
        bool StartRecord(Settings.Setting theSettings, Settings.StartStopOptions theOptions);

        bool IsConnected();

        bool SetOfflineTimer(double[] thetimer);

		string[] GetRecordItemsList();

        Settings.StartStopOptions GetCurrentStartStopOptions();

		bool IsActive { get; }

		bool Open();

		bool Close();

		string GetName();

		string GetSerial();

        string GetFreeMemory();

        string[] GetSTypeAndBaud();

        string[] GetCalibrationInfo();

        string GetMarkerStatus();

        string[] GetSVerPcAndClassAndSVer();

        string GetRecordStatus();

        double[] GetTimerRates();

        bool SetChannelLimits(Limit[] theLimits);

		DateTime RtcTime(byte theRequest);

        byte[] MakeARequest(byte[] theRequest, int theBytesToRead);


        bool InitConnection(string thePortName, string theRequestedDevicename);

        bool InitFirstDevice();

        bool StartOnlineMeasuring(double theRate);

        bool StopOnlineMeasuring();

        Limit[] GetCurrentChannelLimits();

        bool GetIfIsRecording();

		Record CurrentRecord { get;}

		string PortName { get; }

		bool IsReading { get; }
	}

	#endregion

	#region Enumerations

    /// <summary>
    /// Count equals 6, the number of sensor slots from AccX through Temperature.
    /// </summary>
    internal enum Index
    {
        AccX = 0,
        AccY,
        AccZ,
        Humidity,
        Temperature_RH,
        Temperature,
        Count
    }

    internal enum StartOrStopOption : byte
    {
        None,
        Immediately,
        Time,
        Button,
        Trigger
    }

    internal enum CurrentAction
    {
        Online,
        Offline
    }

    /// <summary>
    /// Acceleration, Humidity and Temperature are separate bits (0x02, 0x04, 0x08) and can be OR-ed
    /// together; Pressure is 0, so a bit test cannot detect it.
    /// </summary>
    internal enum Task : byte
    {
        Pressure = 0,
        Acceleration = 0x02,
        Humidity = 0x04,
        Temperature = 0x08
    };

	internal enum SettingID
	{
		StancilLaserOnline,
		StancilLaserOffline,
		PritalioOnline,
		PritalioOffline
	}

	/// <summary>
	/// None is -1, so it lies outside the valid page positions 0 (Info) to 6 (TxRx).
	/// </summary>
	internal enum TabPageIndices : int
	{
		None = -1,
		Info,
		Reader,
		Viewer,
		Live,
		Record,
		Settings,
		TxRx
	}

    /// <summary>
    /// Error options use values 0 to 4, which fit in the low three bits, while AlarmLimitOptions
    /// uses multiples of 8, so one value of each can share a byte without overlapping; for example,
    /// exceedsL2 (2) OR exceedsL1 (16) gives 18.
    /// </summary>
    internal enum ErrLimitOptions : byte
    {
        none = 0,
        lessL2,				// 1
        exceedsL2,			// 2
        moreL1AndLessL2,	// 3
        lessL1OrMoreL2		// 4
    }

    internal enum AlarmLimitOptions : byte
    {
        none = 0,
        lessL1 = 8,			// 8
        exceedsL1 = 0x10,		// 16
        moreL1AndLessL2 = 0x18,	// 24
        LessL1OrMoreL2 = 0x20  	// 32
    }

    internal enum LimitState : byte
    {
        Ok,
        Alarm,
        Error
    }

    /// <summary>
    /// max is 6, the count of header fields from ChId through Offset.
    /// </summary>
    internal enum ChHeader
    {
        ChId = 0,
        Name = 1,
        Einheit = 2,
        Format = 3,
        Gain = 4,
        Offset = 5,
        max = 6
    }

    /// <summary>
    /// Values run contiguously from Pressure (0) to BAT (14); ACC_X is 2 because it follows T_P.
    /// </summary>
    internal enum ChannelKind : byte
    {
        Pressure = 0,
        T_P = 1,
        ACC_X,
        ACC_Y,
        ACC_Z,
        RH,
        T_RH,
        Temperature,
        MARKER,
        AIN1,
        AIN2,
        AIN3,
        AIN4,
        Channel13,
        BAT
    }

    /// <summary>
    /// The first ten members, Pressure10 (0) to Pressure100 (9), share their values with
    /// stringIndex, but position 10 is Temperature2 here and name there.
    /// </summary>
    internal enum ChannelId
    {
        Pressure10,
        TemperaturePressure,
        AccelerationX,
        AccelerationY,
        AccelerationZ,
        Humidity,
        TemperatureHumidity,
        Temperature,
        Battery,
        Pressure100,
        Temperature2,
        max
    }

    /// <summary>
    /// These codes are not contiguous and are ordered differently from TimerIndex (Temperature 0,
    /// Humidity 1, Acceleration 2), so one enum cannot be cast to the other.
    /// </summary>
    internal enum ChTimer : byte
    {
        Humidity = 0x00,
        Acceleration = 0x02,
        Temperature = 0x06
    }

    internal enum TimerIndex : byte
    {
        Temperature,
        Humidity,
        Acceleration,
        Count
    }

    /// <summary>
    /// StartTime is 3 here but 2 in WriteTimes, so a read code must not be reused as a write code.
    /// </summary>
    internal enum ReadTimes : byte
    {
        DeviceTime = 0,
        AlarmTime = 2,
        StartTime = 3,
        StopTime = 4
    }

    internal enum WriteTimes : byte
    {
        DeviceTime = 0,
        StartTime = 2,
        StopTime = 4
    }

    /// <summary>
    /// maxlengthP1 is 25, one past configStat (24), which gives the number of string slots.
    /// </summary>
    internal enum stringIndex
    {
        Pressure10,
        TemperaturePressure,
        AccelerationX,
        AccelerationY,
        AccelerationZ,
        Humidity,
        TemperatureHumidity,
        Temperature,
        Battery,
        Pressure100,
        name,
        serial,
        calibrationDate,
        calibrationInfo,
        calibrationState,
        freeMem,
        rStat,
        sType,
        maxBaud,
        rtcTime,
        rtcDate,
        sVerPc,
        sClass,
        sVer,
        configStat,
        maxlengthP1
    }

	#endregion
}
