/*
 * Gives every module one shared set of integer outcome codes, where 0 means success under many
 * names and each other value names one outcome. The grouped part keeps codes by thousands, with
 * steps of 10 or 100 inside each subject. After UNKNOWN comes a long block of further names sorted
 * by name; each either refers to another member, and so equals it, or takes a new number, most of
 * them in 9142–9947. Because many names share a value, comparisons act on the number: Result.S_OK
 * == Result.OK is true. Tests by thousand also catch the late block, since it lies inside the 9000
 * tool and movement thousand.
 */
#region Namespace Directives


#endregion

namespace GALDELIO.Core.Client.IContracts.Enumerations
{
    #region Enumerations: Result
    
    /// <summary>
    /// Result codes shared by all modules. Codes are grouped by range: 1000s command, 2000s
    /// database, 3000s device, 4000s failure and function, 5000s imaging, 6000s laser, 7000s
    /// parameter, 8000s serial, 9000s tool and movement. Not every member is a failure: READY,
    /// AVAILABLE, CREATED and LASER_ON also live here.
    /// </summary>
    public enum Result
    {
        #region Generic results
        
        /// <summary>
        /// The only negative code. Checks written as "result &gt; 0 means error" will not catch it.
        /// </summary>
        FUNCTION_NOT_AVAILABLE = -1,
        
        /// <summary>
        /// NO_ERROR and OK share the value 0 and are interchangeable. Enum.ToString on 0 may print
        /// either name. A switch cannot have a case for both.
        /// </summary>
        NO_ERROR = 0,
        
        /// <summary>
        /// OK is the member that most late success aliases point at, such as GeneralSuccess, S_OK,
        /// R_OK and eOK. NO_ERROR, Success, SUCCESS and Successfull are separate literal zeros, so
        /// giving OK another number would move its aliases but not those four.
        /// </summary>
        OK = 0,

        /// <summary>
        /// Success and SUCCESS differ only in case and hold the same 0. The late lowercase success
        /// refers to SUCCESS, so it is 0 as well.
        /// </summary>
        Success = 0,

        SUCCESS = 0,

        /// <summary>
        /// Successfull is 0, as are SUCCESSFUL and successful further down. Successful, however, is
        /// 9785, so the spelling decides whether a name means success.
        /// </summary>
        Successfull = 0,
        
        /// <summary>
        /// RETRY is 2, outside every error range. A caller that treats any nonzero value as failure
        /// will also count RETRY as a failure.
        /// </summary>
        RETRY = 2,
        
        #endregion
        
        #region COMMAND_... errors
        
        /// <summary>
        /// Command codes step by 100 per subject (threads, control, file, language, mode and so on)
        /// and by 10 within a subject. That leaves room to add codes without renumbering.
        /// </summary>
        COMMAND_ABORTED = 1000,
        
        /// <summary>
        /// Each thread subject has its own hundred, with NOT_STARTED, NOT_STOPPED and TIMEOUT at
        /// +0, +10 and +20. They take 1100–1120 here, then 1200–1220 for the console update thread
        /// and 1400–1420 for fault monitoring.
        /// </summary>
        COMMAND_COMMUNICATIONTHREAD_NOT_STARTED = 1100,
        
        COMMAND_COMMUNICATIONTHREAD_NOT_STOPPED = 1110,
        
        COMMAND_COMMUNICATIONTHREAD_TIMEOUT = 1120,
        
        COMMAND_CONSOLEUPDATETHREAD_NOT_STARTED = 1200,
        
        COMMAND_CONSOLEUPDATETHREAD_NOT_STOPPED = 1210,
        
        COMMAND_CONSOLEUPDATETHREAD_TIMEOUT = 1220,
        
        /// <summary>
        /// The control subject has only this code at 1300, so 1310–1390 hold no member.
        /// </summary>
        COMMAND_CONTROL_NOT_INITIALIZED = 1300,
        
        COMMAND_FAULTMONITORINGTHREAD_NOT_STARTED = 1400,
        
        COMMAND_FAULTMONITORINGTHREAD_NOT_STOPPED = 1410,
        
        COMMAND_FAULTMONITORINGTHREAD_TIMEOUT = 1420,
        
        /// <summary>
        /// File codes take 1500 and 1510. The late FILE_NOT_FOUND (9414), Error_FileNotFound (9389)
        /// and WRN_FILE_NOT_FOUND (9896) are other values, so a test for COMMAND_FILE_NOT_FOUND
        /// matches none of them.
        /// </summary>
        COMMAND_FILE_ALREADY_EXISTS = 1500,
        
        COMMAND_FILE_NOT_FOUND = 1510,
        
        COMMAND_LANGUAGE_NOT_SET = 1600,
        
        COMMAND_MODE_WRONG = 1700,
        
        COMMAND_NOT_ENOUGH_NODES = 1800,
        
        COMMAND_VERIFICATION_FAILED = 1900,
        
        /// <summary>
        /// 1910 is also the literal value of _1910_ERR_MOTION_IO_ERRORCODE near the end. A value of
        /// 1910 therefore compares equal to both names, and Enum.ToString may print either.
        /// </summary>
        COMMAND_EXECUTION_FAILED = 1910,
        
        #endregion
        
        #region DATABASE_... errors
        
        /// <summary>
        /// Database codes step by 10 from 2000 to 2140 in one run, with no subject hundreds. The
        /// recordset codes (2080–2120) continue the same count.
        /// </summary>
        DATABASE_NOT_FOUND = 2000,
        
        DATABASE_ALREADY_CLOSED = 2010,
        
        DATABASE_ALREADY_CREATED = 2020,
        
        DATABASE_ALREADY_OPENED = 2030,
        
        DATABASE_NOT_CLOSED = 2040,
        
        DATABASE_NOT_CREATED = 2050,
        
        DATABASE_NOT_OPENED = 2060,
        
        DATABASE_TABLE_NOT_FOUND = 2070,
        
        DATABASE_RECORDSET_NOT_FOUND = 2080,
        
        DATABASE_RECORDSET_ALREADY_OPENED = 2090,
        
        DATABASE_RECORDSET_NOT_CREATED = 2100,
        
        DATABASE_RECORDSET_NOT_OPENED = 2110,
        
        DATABASE_RECORDSET_NOT_UNIQUE = 2120,
        
        DATABASE_INTEGRITYCHECK_FAILED = 2130,

        /// <summary>
        /// DATABASE_CREATED reports success even though it sits among the database errors. Callers
        /// must compare it explicitly.
        /// </summary>
        DATABASE_CREATED = 2140,
        
        #endregion
        
        #region DEVICE_... errors
        
        /// <summary>
        /// DEVICE_BUSY is 3000, while BUSY (9163), Busy (9165), DeviceBusy (9283), DeviceIsBusy
        /// (9289) and ErrDeviceBusy (9350) each hold a number of their own. Comparing with
        /// DEVICE_BUSY catches none of them.
        /// </summary>
        DEVICE_BUSY = 3000,
        
        DEVICE_IN_FAULT_STATE = 3010,
        
        /// <summary>
        /// 3020 is also the value of _3020_ERR_HARDCLIP_LIMITS near the end, so both names are one
        /// value.
        /// </summary>
        DEVICE_IN_WRONG_STATE = 3020,
        
        /// <summary>
        /// Shares 3030 with the late _3030_ERR_INVALID_DATA. DEVICE_NOT_CONNECTED (9270) and
        /// DeviceNotConnected (9290) are different numbers.
        /// </summary>
        DEVICE_NO_CONNECTION = 3030,
        
        DEVICE_NOT_CALIBRATED = 3040,
        
        DEVICE_TIMEOUT = 3050,
        
        DEVICE_WRONG_FIRMWARE = 3060,
        
        DEVICE_WRONG_SOFTWARE = 3070,
        
        /// <summary>
        /// 3075 sits between the 10-step codes so the existing neighbours keep their values.
        /// </summary>
        DEVICE_WRONG_TYPE = 3075,
        
        /// <summary>
        /// DEVICE_READY, DEVICE_NOT_READY and DEVICE_NOT_AVAILABLE are states rather than faults. A
        /// range test over 3000–3299 sweeps them in with the errors.
        /// </summary>
        DEVICE_READY = 3080,

        /// <summary>
        /// The late DeviceNotReady refers to this member and reads as 3090. MachineNotReady (9552)
        /// and the other not-ready names have numbers of their own.
        /// </summary>
        DEVICE_NOT_READY = 3090,

        DEVICE_NOT_AVAILABLE = 3100,

        DEVICE_WRONG_POSITION_FOR_OPERATION = 3110,

        DEVICE_INCORRECT_PASSWORD = 3120,

        DEVICE_INSIFFICIENT_PRIVILEGE = 3130,

        DEVICE_SYNTAX_ERROR = 3140,

        DEVICE_TO_MANY_CHARACTERS = 3150,

        DEVICE_NOT_NUMBER = 3160,

        DEVICE_TOO_MANY_PARAM = 3170,

        DEVICE_FEW_PARAM = 3180,

        DEVICE_SYSTEM_ALARM = 3190,

        DEVICE_BEAM_DELIVERY_ALARM = 3200,

        DEVICE_TEMPERATURE_ALARM = 3210,

        /// <summary>
        /// Three aliases in the later blocks refer to this member: FRONT_COVER_OPENED,
        /// Operation_Forbidden and the cover name in the machines-layer region, so all of them read
        /// 3220. MachineCoverOpen (9547), Machine_E_CoverOpen (9554) and Q_COVER_OPEN (9724) are
        /// separate values.
        /// </summary>
        DEVICE_COVER_OPEN = 3220,

        DEVICE_LOW_PRESSURE = 3230,

        /// <summary>
        /// 3240 is shared by ERROR_WARMUP_ABORTED, SPINDLE_WARMUP_ABORTED and WARMUP_ABORTED.
        /// ERROR_WARMUP_FAILED and the other warm-up names take new numbers from 9322 upward.
        /// </summary>
        DEVICE_WARMUP_ABORTED_BY_USER = 3240,

        /// <summary>
        /// Last device code; 3260–3299 hold no member before the tool sensor block.
        /// </summary>
        DEVICE_NO_25D_MODE = 3250,
        
        #endregion

        #region TOOLSENSOR_... errors

        /// <summary>
        /// Tool sensor and collet codes use 3300–3351, which is still inside the 3000 device
        /// thousand. A range check on 3000–3999 includes them.
        /// </summary>
        TOOLSENSOR_VALUE_NOT_FOUND = 3300,
        
        /// <summary>
        /// Tool sensor codes step by 1 rather than 10, so the next free number is 3303.
        /// </summary>
        TOOLSENSOR_ILLEGAL_CORRECTION = 3301,

        TOOLSENSOR_NOT_RESPONDING = 3302,

        #endregion

        #region COLLET_... errors

        /// <summary>
        /// Collet codes start at 3350, leaving 3303–3349 free. The machines-layer codes later take
        /// 3410–3440 in the same thousand.
        /// </summary>
        COLLET_NOT_EMPTY = 3350,
        
        COLLET_EMPTY = 3351,
        
        #endregion
        
        #region FAILURE_... errors
        
        /// <summary>
        /// FAILURE_ codes take 4000–4040 and FUNCTION_ codes start at 4100, so both share the 4000
        /// thousand. Only a test on 4000–4099 separates out the load failures.
        /// </summary>
        FAILURE_LOAD_ALGORITHM_FILE = 4000,
        
        FAILURE_LOAD_CORRECTION_FILE = 4010,
        
        FAILURE_LOAD_PROGRAM_FILE = 4020,
        
        FAILURE_LOAD_SETTINGS_FILE = 4030,
        
        FAILURE_LOAD_TOOL_INFO = 4040,
        
        #endregion
        
        #region FUNCTION_... errors

        FUNCTION_ABORTED_BY_TIMEOUT = 4100,
        
        /// <summary>
        /// Many later aliases have the value 4110, among them ABORTED, Cancel, UserAbort,
        /// OperationAborted and TOOL_EXCHANGE_ABORTED, so a user abort reported under any of them
        /// equals this member. Other abort names carry their own numbers, for example
        /// OPERATION_ABORTED (9642), FunctionAborted (9440) and EXEC_ABORTED (9339).
        /// </summary>
        FUNCTION_ABORTED_BY_USER = 4110,
        
        /// <summary>
        /// Shares 4120 with the late _4120_ERR_NULL_REFERENCE. NullPointerException (9634) is a
        /// different number.
        /// </summary>
        FUNCTION_CALL_FAILED = 4120,
        
        /// <summary>
        /// Exception (9395), ExceptionError (9396) and the other late exception names do not equal
        /// this code.
        /// </summary>
        FUNCTION_EXCEPTION_OCCURED = 4130,
        
        FUNCTION_CLIENT_NOT_INITIALIZED = 4140,

        FUNCTION_CLIENT_NOT_CREATED = 4150,
        
        #endregion

        #region ALGORITHM_... errors

        /// <summary>
        /// Shares 4200 with the late _4200_ERR_WORKING_AREA_TOO_SMALL.
        /// </summary>
        ALGORITHM_EXECUTION_NOT_POSSIBLE = 4200,

        #endregion

        #region ITEM_... errors

        /// <summary>
        /// The ITEM_ group holds only 4300. TLE__TOOL_ALREADY_EXISTS (9792) is a separate number.
        /// </summary>
        ITEM_ALREADY_EXISTS = 4300,

        #endregion

        #region IMAGING_... errors

        /// <summary>
        /// Imaging codes step by 10 from 5000 to 5030.
        /// </summary>
        IMAGING_MODEL_FILE_NOT_FOUND = 5000,
        
        IMAGING_MODEL_NOT_PREPROCESSED = 5010,
        
        IMAGING_MODEL_NOT_FOUND = 5020,
        
        IMAGING_SELECTION_NOT_FOUND = 5030,
        
        #endregion
        
        #region LASER_... errors
        
        /// <summary>
        /// LASER_ON and LASER_OFF are states reported in the laser range, not errors.
        /// </summary>
        LASER_ON = 6000,
        
        /// <summary>
        /// LASER_OFF is a state, like LASER_ON. LaserCircuitIsSwitchedOff (9520), LaserIsOffWarning
        /// (9522) and LaserPowerDisabled (9523) are other numbers.
        /// </summary>
        LASER_OFF = 6010,
        
        LASER_OUT_OF_RANGE = 6020,
        
        /// <summary>
        /// The names in the laser group carry RESULT_ and ERROR_ prefixes, yet their values still
        /// follow the 6000 series in steps of 10.
        /// </summary>
        RESULT_LASER_NOT_RESPONDING = 6030,

        /// <summary>
        /// 6040 is the only interlock code in the grouped part.
        /// </summary>
        RESULT_INTERLOCK_OPEN = 6040,
        
        ERROR_PRE_AMPLIFIER_SIMMER_CURRENT = 6050,

        ERROR_PRE_AMPLIFIER_ACTIVE_STATE_CURRENT = 6060,

        ERROR_PRE_AMPLIFIER_OVER_CURRENT = 6070,

        ERROR_POWER_AMPLIFIER_OVER_CURRENT = 6080,

        ERROR_POWER_AMPLIFIER_UNDER_CURRENT = 6090,

        ERROR_SEED_LASER_DIODE_TEMPERATURE = 6100,

        ERROR_SEED_LASER_OVER_CURRENT = 6110,

        ERROR_SEED_LASER_OUTPUT_POWER = 6120,

        ERROR_CONTRILLER_POWER_SUPLY = 6130,

        ERROR_TEMPERATURE_SENSOR = 6140,

        ERROR_EARTH = 6150,

        ERROR_PRE_AMPLIFIER_POWER_SUPPLY = 6160,

        ERROR_POWER_AMPLIFIER_POWER_SUPPLY = 6170,

        /// <summary>
        /// Emergency stop sits in the laser range here. PLC_EMergencyPushed (9679) and
        /// PLC_CLASS2_EmergencyStopActive (9663) hold their own numbers.
        /// </summary>
        RESULT_EMERGENCY_STOP = 6180,

        ERROR_BEAM_DELIVERY_CABLE_INTEGRITY = 6190,

        /// <summary>
        /// The dispenser codes break the 10-step pattern with 6201 and 6202. Codes in this group
        /// are therefore not all multiples of 10.
        /// </summary>
        ERROR_GET_DISPENSER_STATE = 6201,
        
        /// <summary>
        /// 6202 is the last laser code, so 6203–6999 are free.
        /// </summary>
        ERROR_REMOVE_DISPENSER = 6202,

        #endregion

        #region PARAMETER_... errors

        /// <summary>
        /// 7000 is also the literal value of the late member whose name begins with _7000_, so that
        /// name compares equal to PARAMETER_OUT_OF_RANGE. Invalid_Parameter_7000, by contrast, is
        /// 9508, not 7000.
        /// </summary>
        PARAMETER_OUT_OF_RANGE = 7000,
        
        PARAMETER_CONFIGURATION_UNKNOWN = 7010,
        
        PARAMETER_DIALOGID_UNKNOWN = 7020,
        
        PARAMETER_INDEX_UNKNOWN = 7030,
        
        PARAMETER_MODE_UNKNOWN = 7040,
        
        PARAMETER_SUBVERSION_UNKNOWN = 7050,

        PARAMETER_TYPE_UNKNOWN = 7060,
        
        PARAMETER_TYPE_WRONG = 7070,
        
        /// <summary>
        /// Parameter codes jump from 7070 to 7100, leaving 7080 and 7090 free.
        /// </summary>
        PARAMETER_UNKNOWN = 7100,
        
        PARAMETER_NOT_SUPPORTED = 7110,
        
        #endregion
        
        #region SERIAL_... errors
        
        /// <summary>
        /// Serial codes take one hundred per subject, with steps of 10 inside. Communication checks
        /// use the 8000s, port I/O errors the 8100s, end-of-string and retry codes the 8200s, and
        /// port state the 8300s.
        /// </summary>
        SERIAL_CHECKCOMMUNICATION_FAILED = 8000,
        
        SERIAL_DEVICE_NOT_CONNECTED = 8010,
        
        SERIAL_ERROR_CLOSE_PORT = 8100,

        SERIAL_ERROR_OPEN_PORT = 8110,
        
        SERIAL_ERROR_RECEIVE_COMMAND = 8120,
        
        SERIAL_ERROR_SEND_COMMAND = 8130,
        
        SERIAL_ERROR_TIMEOUT = 8140,
        
        SERIAL_INVALID_EOS_CHARACTERS_DETECTED = 8200,
        
        SERIAL_MAX_RETRIES_REACHED = 8210,
        
        SERIAL_PORT_ALREADY_OPEN = 8300,
        
        /// <summary>
        /// SerialPort_NotAvailable (9771), SerialPort_NotFound (9772) and the other late
        /// SerialPort_ names are separate numbers.
        /// </summary>
        SERIAL_PORT_NOT_OPEN = 8310,
        
        SERIAL_PORT_NOT_SUPPORTED = 8320,

        #endregion

        #region TOOL_... errors

        /// <summary>
        /// TOOL_NOT_AVAILABLE is 9000 and TOOL_AVAILABLE is 9001, so an integer value / 10 test
        /// cannot tell them apart: both give 900.
        /// </summary>
        TOOL_NOT_AVAILABLE = 9000,

        /// <summary>
        /// TOOL_AVAILABLE (9001) is a success state placed right next to TOOL_NOT_AVAILABLE.
        /// </summary>
        TOOL_AVAILABLE = 9001,
        
        TOOL_WRONG_TYPE = 9010,
        
        TOOL_LIFETIME_EXCEEDED = 9020,

        /// <summary>
        /// The only tool task code in the grouped part. ToolTaskNotFound (9840) and
        /// ToolTaskUndefined (9841) are separate numbers.
        /// </summary>
        TOOLTASK_HAS_INVALID_PARAMETERS = 9030,

        #endregion

        #region MOVEMENT_... errors

        MOVEMENT_NOT_ALLOWED = 9100,

        /// <summary>
        /// MOVEMENT_NOT_ALLOWED has variants at +1 and +2 (9101, 9102), while the other movement
        /// codes step by 10.
        /// </summary>
        MOVEMENT_NOT_ALLOWED_RF = 9101,

        MOVEMENT_NOT_ALLOWED_ADJUSTING = 9102,

        MOVEMENT_OUT_OF_SOFT_FRAME = 9110,

        MOVEMENT_OUT_OF_WORKING_AREA = 9120,

        MOVEMENT_AXIS_NOT_AVAILABLE = 9130,

        /// <summary>
        /// Last grouped code. The late block starts at 9142, so 9141 is free, and everything from
        /// 9142 to 9947 shares this thousand.
        /// </summary>
        MOVEMENT_NOT_ALLOWED_WHILE_PEN_DOWN = 9140,

        #endregion

        #region Names the machines layer uses

        /// <summary>
        /// NoAction is 1, so a caller that treats only 0 as success counts it as a failure, as it
        /// does RETRY.
        /// </summary>
        NoAction = 1,

        PritalioCoverIsOpenOrFailsafeTriggered = DEVICE_COVER_OPEN,

        /// <summary>
        /// These four codes take 3410–3440, after the collet codes and still in the device
        /// thousand. NOT_FOUND here is 3420, while the late NotFound is 9621.
        /// </summary>
        IO_NOT_OPERATABLE = 3410,

        NOT_FOUND = 3420,

        PEN_DOWN = 3430,

        NOT_SUCCEEDED = 3440,

        /// <summary>
        /// Another name for 0 in the grouped part; the long block below adds many more.
        /// </summary>
        GeneralSuccess = OK,

        #endregion

        #region UNKNOWN

        /// <summary>
        /// Catch-all code, far above every range, so it cannot collide with a grouped code.
        /// </summary>
        UNKNOWN = 100000,
        
        #endregion,
        /// <summary>
        /// From here the members are sorted by name. Each either refers to another member and takes
        /// its value, or takes a new number; the new numbers mostly rise along the list. C# lets a
        /// member refer to one declared further down, as ERR = ERROR does, as long as the
        /// references form no cycle.
        /// </summary>
        ABORTED = FUNCTION_ABORTED_BY_USER,
        /// <summary>
        /// ACTION_COMPLETE is 9142, a nonzero value, while COMPLETE is 0. A success test on 0
        /// treats ACTION_COMPLETE as a failure.
        /// </summary>
        ACTION_COMPLETE = 9142,
        ALL_OK = OK,
        /// <summary>
        /// ANY_ERROR is the single value 9145, not a mask or a range, so result == Result.ANY_ERROR
        /// matches only 9145.
        /// </summary>
        ANY_ERROR = 9145,
        Abort = FUNCTION_ABORTED_BY_USER,
        Aborted = FUNCTION_ABORTED_BY_USER,
        AbortedByUser = FUNCTION_ABORTED_BY_USER,
        ActionFailed = 9149,
        ActionNotAllowed = 9150,
        AdjustingDataInvalid = 9151,
        AdjustingDataNotAvailable = 9152,
        AdjustingValueTooLarge = 9153,
        AdjustingValueTooSmall = 9154,
        AlreadyActive = 9155,
        ApplicationDataLifetimeExpired = 9156,
        ArgOutOfRange = 9157,
        ArgumentNull = 9158,
        AssertionFailed = 9159,
        AxisIsNotInitialized = 9160,
        AxisMoveTimeOut = 9161,
        AxisNotCalibrated = 9162,
        /// <summary>
        /// BUSY (9163) and Busy (9165) differ only in case and have different values, so a parse or
        /// comparison must use the exact spelling.
        /// </summary>
        BUSY = 9163,
        BoundaryError = 9164,
        Busy = 9165,
        BusyWithOtherToolExchange = 9166,
        CAMERAERROR_CANCELLED = FUNCTION_ABORTED_BY_USER,
        CAMERA_ERROR_SEARCH_FAILED = 9168,
        CAMERA_TEST = 9169,
        CANCEL = FUNCTION_ABORTED_BY_USER,
        CANCELED = FUNCTION_ABORTED_BY_USER,
        /// <summary>
        /// The CFF_ names take 9172–9181 in one run.
        /// </summary>
        CFF_Calibration_UnixTimestampInvalid = 9172,
        CFF_Exec_AlreadyOpened = 9173,
        CFF_Exec_InvalidStructure = 9174,
        CFF_Exec_NoBlocksAvailable = 9175,
        CFF_Exec_WrongCRC = 9176,
        CFF_General_DecryptionFailed = 9177,
        CFF_General_WrongData = 9178,
        CFF_Nonexisting = 9179,
        CFF_WriteBlock_UnableToOpenFile = 9180,
        CFF_WriteBlock_UnableToWriteFile = 9181,
        /// <summary>
        /// COMMANDEXECUTED is 0, the same as OK.
        /// </summary>
        COMMANDEXECUTED = OK,
        COMMAND_ABORTED_BY_USER = FUNCTION_ABORTED_BY_USER,
        COMMAND_INVALID_PARAMETER = 9185,
        COMMAND_NOT_SUPPORTED = 9186,
        COMMAND_TOOLCHANGER_REFTOOL_QUERY_FAILED = 9187,
        COMMUNICATION_COMPONENTS = 9188,
        COMMUNICATION_ERROR = 9189,
        COMM_EXCEPTION_OCCURED = 9190,
        COMPLETE = OK,
        CONNECTION_FAILED = 9192,
        CONNECT_ABORTED = 9193,
        CONNECT_VIRTUAL = 9194,
        COVER_STATE_NOT_AVAILABLE = 9195,
        COVER_SWITCHING_FAILED = 9196,
        CalibrationCorrectionFileSync = 9197,
        CaliperMeasurementFailed = 9198,
        CaliperNotAvailable = 9199,
        CameraImageParameterParsingFail = 9200,
        CameraLineFindingFail = 9201,
        CameraNotAvailable = 9202,
        CameraNotReady = 9203,
        Cancel = FUNCTION_ABORTED_BY_USER,
        Canceled = FUNCTION_ABORTED_BY_USER,
        CanceledByUser = FUNCTION_ABORTED_BY_USER,
        Cancelled = FUNCTION_ABORTED_BY_USER,
        CannotInstantiatePritalioController = 9208,
        CannotSki = 9209,
        ClientConnectionLost = 9210,
        ClientErrorValueNotFound = 9211,
        ClientException = 9212,
        ClientSettingsIniError = 9213,
        CommError = 9214,
        Comm_ClientPluginError = 9215,
        Comm_NotConnected = 9216,
        CommandDenied = 9217,
        CommandFailed = 9218,
        CommandNotAllowed = 9219,
        CommandNotAvailable = 9220,
        CommandTimeout = 9221,
        CommunicationError = 9222,
        CommunicationFailuresDetected = 9223,
        CommunicationTimeout = 9224,
        /// <summary>
        /// Completed is 9225 while COMPLETE is 0, so these two names do not compare equal.
        /// </summary>
        Completed = 9225,
        ComponentNotAvailable = 9226,
        CompressedAirError = 9227,
        CompressedAirTooLow = 9228,
        ConfigFileError = 9229,
        ConfigParameterError = 9230,
        ConfigParameterNotFound = 9231,
        /// <summary>
        /// Connected is 0. Disconnected, DeviceConnectedSuccessfully and
        /// DeviceDisconnectedSuccessfully also read as success, while DISCONNECTED is 9274.
        /// </summary>
        Connected = OK,
        ControllerError = 9233,
        ControllerNotInstantiatedException = 9234,
        Controller_Error_1910 = 9235,
        CoordinateCorrectionFailed = 9236,
        CoordinateSystemNotInSync = 9237,
        CoordinatesOutOfRange = 9238,
        CoreDefaultValue = 9239,
        Core_BasePlugInInterfaceIsNull = 9240,
        Core_CCObject_Base_Plugin_Undefined = 9241,
        Core_Cannot_Start_CommWatchDog = 9242,
        Core_ClientPluginInterfaceIsNull = 9243,
        Core_Custom_FailedToAddExtension = 9244,
        Core_Custom_FailedToErrorReportPath = 9245,
        Core_Custom_ScriptingProcessAlreadyStarted = 9246,
        Core_Custom_StartScriptingProcessFailed = 9247,
        Core_NotInitialized = 9248,
        Core_RemoteClient_Call_Failed = 9249,
        Core_Resource_FileNotFound = 9250,
        Core_Scheduler_EntryTypeUnknown = 9251,
        Core_TCP_Connection_Receive_Process_Started = 9252,
        Core_TcpMessage_Invalid = 9253,
        Core_User_Notification_Failed = 9254,
        Core_WATCHDOG_Error = 9255,
        Core_WATCHDOG_RestartRecommended = 9256,
        CorrectionNotSupported = 9257,
        CouldNotReadMachineParameter = 9258,
        CounterValueOutOfRange = 9259,
        CriticalUnknown = 9260,
        CrucialToolComponentMissing = 9261,
        CurrentPositionUnknown = 9262,
        DEVICEPRODUCTMISMATCH = 9263,
        DEVICE_COMMAND_ERROR = 9265,
        DEVICE_DOWNLOAD_RESULT_WRONG_DEVICE_TYPE = 9266,
        DEVICE_ERR = 9267,
        DEVICE_IDENTIFIER_NOT_READABLE = 9268,
        DEVICE_INTERNAL_ERR = 9269,
        DEVICE_NOT_CONNECTED = 9270,
        DEVICE_recover = 9271,
        DIGIO_ERROR = 9272,
        DIGIO_INVALID_OUT = 9273,
        DISCONNECTED = 9274,
        DISCONNECT_FAILED = 9275,
        DataAddonReading_2 = 9276,
        /// <summary>
        /// Default is 0, so an unset Result, default(Result), reads as success under this name.
        /// </summary>
        Default = OK,
        DepthAdjustingFailed = 9278,
        DepthLimiterIsMounted = 9279,
        DevEcm_GetTemperatureFailure = 9280,
        DevEcm_SwitchFpgaFailure = 9281,
        DeviceAccessError = 9282,
        DeviceBusy = 9283,
        DeviceCommunicationError = 9284,
        DeviceConnectedSuccessfully = OK,
        DeviceConnectionError = 9286,
        DeviceDisconnectedSuccessfully = OK,
        DeviceInformationConnectedToWrongDevice = 9288,
        DeviceIsBusy = 9289,
        DeviceNotConnected = 9290,
        DeviceNotPW104 = 9291,
        DeviceNotReady = DEVICE_NOT_READY,
        DeviceTableCoverOpened = 9292,
        DeviceTypesMismatch = 9293,
        Device_NotConnected = 9294,
        Disconnected = OK,
        DispenserNotCalibrated = 9296,
        DispenserNotConnectedError = 9297,
        DispenserNotInDispenseMode = 9298,
        Dispenser_TemperatureCheckFailed = 9299,
        Dispenser_ToolNotRemoved = 9300,
        DoorOpened = 9301,
        EC__GENERAL_ERROR = 9302,
        EC__NOT_INITIALIZED = 9303,
        EC__NO_ERROR = OK,
        /// <summary>
        /// ERR refers to ERROR, declared on the next line, and so is 9306.
        /// </summary>
        ERR = ERROR,
        /// <summary>
        /// ERROR (9306) is also reached through ERR, ErrorNotImplemented, NotSupported,
        /// NotImplemented and ILLEGAL_OPERATION, so all six compare equal. Error (9363) and
        /// RESULT_ERROR (9733) are separate.
        /// </summary>
        ERROR = 9306,
        ERROR_CANNOT_COMPLETE = 9307,
        ERROR_CANT_LOAD_FILE = 9308,
        ERROR_ERROR_REASON_OBSOLETE = 9309,
        ERROR_FAILED = 9310,
        ERROR_HARDWARE = 9311,
        ERROR_MOTIONIO_COMMUNICATION = 9312,
        ERROR_MOTIONIO_EXCEPTION = 9313,
        /// <summary>
        /// Despite its prefix, ERROR_NONE is 0 and means success.
        /// </summary>
        ERROR_NONE = OK,
        ERROR_SETSPINDLE_NOTOOL = 9315,
        ERROR_SETSPINDLE_NOT_ALLOWED = 9316,
        ERROR_SPINDLE_SPINON_TIMEOUT = 9317,
        ERROR_STANDBY = 9318,
        ERROR_SYNCHRONIZATION = 9319,
        ERROR_WAKEUP = 9320,
        ERROR_WARMUP_ABORTED = DEVICE_WARMUP_ABORTED_BY_USER,
        ERROR_WARMUP_FAILED = 9322,
        ERROR_WARMUP_INTERRUPTED = 9323,
        ERROR_WARMUP_NOT_STARTED = 9324,
        ERROR_WARMUP_NO_DESCRIPTION = 9325,
        ERROR__NO_SEND_CONNECTION = 9326,
        ERR_EXCEPTION = 9327,
        ERR_FUNCTIONNOTSUPPORTED = 9328,
        ERR_INVALID_FIRMWARE = 9329,
        ERR_INVALID_ID = 9330,
        ERR_INVALID_PARAMETER = 9331,
        ERR_LOST_STEP = 9332,
        ERR_MACHINE_IS_BUSY = 9333,
        /// <summary>
        /// ERR_NONE is 0 as well.
        /// </summary>
        ERR_NONE = OK,
        ERR_NOT_ACTIVATED = 9335,
        ERR_NOT_CONNECTED = 9336,
        ERR_PEN_DOWN = 9337,
        ERR_SAVE_STOP_AXIS = 9338,
        EXEC_ABORTED = 9339,
        E_EXHAUST_ERROR = 9340,
        E_INVALIDARG = 9341,
        E_IP_NO_FOCUS = 9342,
        E_MACHINE_CONFIGURATION_INCONSISTENT = 9343,
        E_NOT_IMPLEMENTED = 9344,
        E_NO_SCANNER_ENVIRONMENT = 9345,
        E_SUCCESS = OK,
        E_UNDEFINED = 9347,
        E_USER_CANCELED = FUNCTION_ABORTED_BY_USER,
        E_WRONG_POSITION = 9349,
        ErrDeviceBusy = 9350,
        ErrDeviceGone = 9351,
        ErrInvalidData = 9352,
        ErrMachineBusy = 9353,
        ErrMaterialPlacement = 9354,
        ErrMissingParameters = 9355,
        ErrNoData = 9356,
        ErrNotOperational = 9357,
        ErrSpindle = 9358,
        Err_Exception = 9359,
        Err_InvalidIndex = 9360,
        Err_NotSpecified = 9361,
        Err_Undefined = 9362,
        Error = 9363,
        ErrorCancel = 9364,
        ErrorCreateToolInstance = 9365,
        ErrorDatabaseAddFault = 9366,
        ErrorDatabaseConnection = 9367,
        ErrorDeviceCommunication = 9368,
        ErrorDeviceNotConnected = 9369,
        ErrorEnablingLimitSwitches = 9370,
        ErrorFaultNotFound = 9371,
        ErrorGeneral = 9372,
        ErrorImplementation = 9373,
        ErrorInvalidDeviceResponse = 9374,
        ErrorInvalidParameter = 9375,
        ErrorMachineHardware = 9376,
        ErrorNoData = 9377,
        ErrorNotConnected = 9378,
        ErrorNotImplemented = ERROR,
        ErrorNotSupportedByDevice = 9380,
        ErrorOperationAborted = FUNCTION_ABORTED_BY_USER,
        ErrorPritalioLifeTimeSetup = 9382,
        ErrorResetFailed = 9383,
        ErrorServiceNotAvailable = 9384,
        ErrorUnknown = 9385,
        ErrorWrongTool = 9386,
        Error_DriverSpecific = 9387,
        Error_FiducialNotFound = 9388,
        Error_FileNotFound = 9389,
        Error_InvalidTool_Vector = 9390,
        Error_MovementAborted = 9391,
        Error_NoAccess = 9392,
        Error_OperationAborted = 9393,
        Error_OperationFailed = 9394,
        Exception = 9395,
        ExceptionError = 9396,
        ExchangeProcedureHasBeenCancelled = FUNCTION_ABORTED_BY_USER,
        ExecutionError = 9398,
        ExpectIncorrectTool = 9399,
        Extended = 9400,
        FAIL = 9401,
        FAILED = 9402,
        FAILED_EXCHANGEPOSITION = 9403,
        FAILED_TOOLEXCHANGE = 9404,
        FAILED_ToolWidthOutOfRangeWithoutFACorrection = 9405,
        /// <summary>
        /// FAIL (9401), FAILED (9402), FAILURE (9406), Fail (9421), Failed (9422) and Failure
        /// (9423) are six separate values. A test for one of them catches none of the others.
        /// </summary>
        FAILURE = 9406,
        /// <summary>
        /// FALSE (9408) and False (9424) are codes, not 0 or 1, so casting a bool's integer to
        /// Result does not yield them.
        /// </summary>
        FALSE = 9408,
        FAULT_MONITOR_NOT_AVAILABLE = 9409,
        FIDUCIAL_AID_CANCELLED = FUNCTION_ABORTED_BY_USER,
        FIDUCIAL_AID_NOT_SUCCESSFUL = 9411,
        FIDUCIAL_AID_NO_CAMERA_CONNECTED = 9412,
        FILEACCESS_UNKNOWN_FAILURE = 9413,
        FILE_NOT_FOUND = 9414,
        FILE_OPERATION_FAILED = 9415,
        FRONT_COVER_OPENED = DEVICE_COVER_OPEN,
        FUNCTIONNOTIMPLEMENTED = 9417,
        FUNCTION_NOT_ALLOWED = 9419,
        Fail = 9421,
        Failed = 9422,
        Failure = 9423,
        False = 9424,
        FastStop = 9425,
        FatalError = 9426,
        FeatureNA = 9427,
        FiducialNotFound = 9428,
        FileAccess = 9429,
        FileError = 9430,
        FileFormatNotValid = 9431,
        FileWrite = 9432,
        FirmwareNotSupported = 9433,
        Firmware_Too_Old = 9434,
        FocusControlInconsitentValues = 9435,
        FocusControlMeasurementError = 9436,
        FocusRefinementErroneousPos = 9437,
        FocusRefinementInvalidHeight = 9438,
        FocusRefinementInvalidPosition = 9439,
        FunctionAborted = 9440,
        /// <summary>
        /// FunctionNotAvailable is 9441, while FUNCTION_NOT_AVAILABLE at the top is -1.
        /// </summary>
        FunctionNotAvailable = 9441,
        FunctionNotImplemented = 9442,
        GALDELIO_IPGYLPB1_SetFrequencyFailure = 9443,
        GALDELIO_IPGYLPB1_TemperatureTypeInvalid = 9444,
        /// <summary>
        /// Both capitalisations of this name are 0.
        /// </summary>
        GALDELIO_OK = OK,
        GALDELIO_Ok = OK,
        GENERIC_ERROR = 9447,
        GeneralError = 9448,
        GenericCanceled = FUNCTION_ABORTED_BY_USER,
        GetacBios_BiosCMOSChecksumBad = 9450,
        GetacBios_BiosPasswordNotCorrect = 9451,
        GetacBios_BiosVersionToDownload2Old = 9452,
        GetacBios_DiskIOError = 9453,
        GetacBios_LowMemoryLevel = 9454,
        GetacBios_NotExecutedAsAdministrator = 9455,
        GetacBios_WrongSectorEndDataPattern = 9456,
        GoingToWarmupTimedOut = 9457,
        /// <summary>
        /// Good is 0.
        /// </summary>
        Good = OK,
        H103_CheckDeviceType_TypeIdMissmatch = 9459,
        H103_GetGraverGeometry_NoToolLibrary = 9460,
        H103_GetGraverGeometry_NoToolTaskFound = 9461,
        H103_GetGraverGeometry_ToolNotFound = 9462,
        H103_GetGraverGeometry_Unexpected = 9463,
        H103_MoveToManualToolExchangePosition_UnableDetermineWafer = 9464,
        HR_E_EXCEPTION = 9465,
        HardwareDisabled = 9466,
        Hardware_ATMega_AmplifierCalibrationFileNotFound = 9467,
        Hardware_ATMega_CommandNotValid = 9468,
        Hardware_ATMega_DeviceNotConnected = 9469,
        Hardware_ATMega_DeviceNotTracesFree = 9470,
        Hardware_ATMega_WrongStripeHeight = 9471,
        Hardware_MassStorage_NoDeviceFound = 9472,
        Hardware_MassStorage_NoProperty = 9473,
        HawAborted = 9474,
        HeadNotAvailable = 9475,
        /// <summary>
        /// What a device cannot do (the pen of an S62 has no up height of its own): read as
        /// NotImplemented, which the settings synchronization lets pass.
        /// </summary>
        ILLEGAL_OPERATION = NotImplemented,
        ILLEGAL_PARAMETERS = 9477,
        INSTANCE_CREATION_FAILED = 9479,
        INTERNALERROR = 9480,
        INTERNAL_ERROR = 9481,
        INVALID = 9482,
        INVALID_COMMAND_PARAMETER = 9483,
        INVALID_DATA = 9484,
        INVALID_DEVICE_IDENTIFIER = 9485,
        INVALID_PARAMETER = 9486,
        INVALID_PARAMETER_VALUES = 9487,
        InfAbortedByUser = FUNCTION_ABORTED_BY_USER,
        InitializationFailedDueToHardwareError = 9489,
        InspectionCircleMeasureOffsetRejected = 9490,
        InsufficientVacuum = 9491,
        InternalError = 9492,
        InvalidArg = 9493,
        InvalidArgument = 9494,
        InvalidCameraCalibrationFile = 9495,
        InvalidCommand = 9496,
        InvalidCoordinateSystem = 9497,
        InvalidData = 9498,
        InvalidHeadPosition = 9499,
        InvalidLaserFieldFile = 9500,
        InvalidParameter = 9501,
        InvalidParameters = 9502,
        InvalidSetting = 9503,
        InvalidTool = 9504,
        InvalidToolType = 9505,
        InvalidValue = 9506,
        Invalid_ObjectID = 9507,
        Invalid_Parameter_7000 = 9508,
        Invalid_Response = 9509,
        /// <summary>
        /// IsOK is 0.
        /// </summary>
        IsOK = OK,
        KeepTraying = 9511,
        KeepTrayingTimeOut = 9512,
        LCM_NotInCommunication = 9514,
        LPMERR_HEADCHANGE_FAILED = 9515,
        LPMERR_HEADCHANGE_TIMEOUT = 9516,
        /// <summary>
        /// LPMERR_LASER_CONNECTED and LPMERR_OK are both 0, so a connected laser reads as success.
        /// </summary>
        LPMERR_LASER_CONNECTED = OK,
        LPMERR_OK = OK,
        LPMERR_ZAXIS_POSITIONS_UNDEFINED = 9519,
        LaserCircuitIsSwitchedOff = 9520,
        /// <summary>
        /// LaserCircuitIsSwitchedOn is 9521, not LASER_ON (6000).
        /// </summary>
        LaserCircuitIsSwitchedOn = 9521,
        LaserIsOffWarning = 9522,
        LaserPowerDisabled = 9523,
        LaserPowerEnabled = 9524,
        LaserPowerExceedsSpecification = 9525,
        LaserPowerMapNotPossible = 9526,
        Laser_InvalidModeType = 9527,
        Laser_PowerVerificationFailed = 9528,
        LoadFailed = 9529,
        Local_Error = 9530,
        Local_Exception = 9531,
        LpaCommunicationError = 9532,
        MACHINES_ERROR_CAMERA_NOT_INITIALIZED = 9533,
        MACHINES_ERROR_NO_FIDUCIALS_FOUND = 9534,
        MACHINE_COMMUNICATION_ERROR = 9535,
        MACHINE_ERROR_EXCEPTION = 9536,
        MACHINE_ERROR_INVALID_PARAMETER = 9537,
        MACHINE_ERROR_NOERROR = OK,
        MDAInvalidToolAngle = 9539,
        MISSING_PARAMETER = 9540,
        MOTIONIO_ERROR = 9541,
        MOTION_ABORTED = 9542,
        MOTION_EFFECTOR_REL_FAILED = 9543,
        MOTION_OK = OK,
        MOTION_STAGE_FULL_WARN_POS = 9545,
        MOVE_NOT_POSSIBLE = 9546,
        MachineCoverOpen = 9547,
        MachineIsNotConnected = 9548,
        MachineLostError = 9549,
        MachineNotConnected = 9550,
        MachineNotHomed = 9551,
        MachineNotReady = 9552,
        MachineNotReadyForStart = 9553,
        Machine_E_CoverOpen = 9554,
        Machine_E_PressureLow = 9555,
        Machine_E_PrsDoorsAndTablesClosedCoverTimeout = 9556,
        Machine_E_TableMoveRequired = 9557,
        Machine_Not_Connected = 9558,
        MachinesPritalioBaseDeviceNotInit = 9559,
        MagazinNotAvailable = 9560,
        MeasurementFailed = 9561,
        MessageAbortRunning = 9562,
        MessageForUser = 9563,
        MessageInfoClosingPritalioSoftware = 9564,
        MethodFailedAssertion = 9565,
        MethodFailedCommunicationErrorSharkTalk = 9566,
        MethodFailedConnectionToObjectsMissing = 9567,
        MethodFailedConnectionToServerMissing = 9568,
        MethodFailedInterfaceNotInitialized = 9569,
        MethodFailedInvalidParameter = 9570,
        MethodFailedItemNotFound = 9571,
        MethodFailedOperationAborted = 9572,
        MethodFailedParameterNotAssigned = 9573,
        MethodFailedPluginNotFound = 9574,
        MethodFailedRunTimeException = 9575,
        ModeSwitchNotSet = 9576,
        ModuleVersionNumIncorrect = 9577,
        MotionIO_TimeToWaitFailed = 9578,
        MoveArcCommandNotAccept = 9579,
        MoveError = 9580,
        MoveOutOfRange = 9581,
        MovementFailed = 9582,
        MovementNotAllowed = 9583,
        /// <summary>
        /// MovementOutOfWorkingArea equals MOVEMENT_OUT_OF_WORKING_AREA (9120), but
        /// OutOfWorkingArea is 9656. Only one of the two late names therefore matches the grouped
        /// code.
        /// </summary>
        MovementOutOfWorkingArea = MOVEMENT_OUT_OF_WORKING_AREA,
        NODATA = 9584,
        /// <summary>
        /// NOERROR, NoError and No_Error refer to NO_ERROR and are 0.
        /// </summary>
        NOERROR = NO_ERROR,
        NOINIT = 9585,
        NOK = 9586,
        NOK_NotImplemented = 9587,
        NONE_INITIALIZED = 9588,
        NOTHING = 9589,
        NOTSUPPORTED = 9590,
        NOT_ALLOWED = 9591,
        NOT_CONNECTED = 9592,
        NOT_INITIALIZED = 9593,
        NOT_POSSIBLE = 9594,
        NOT_SUPPORTED = 9595,
        NO_CONNECTION_INFO = 9596,
        NO_DATA_AVAILABLE = 9597,
        NO_EXCHANGE_OBJECT_LOADED = 9598,
        NO_INFO_SELECTED = 9599,
        NO_TOOL_MOUNTED = 9600,
        NoActiveTool = 9601,
        NoDispenseToolMounted = 9602,
        NoError = NO_ERROR,
        NoErrorDetected = OK,
        NoException = OK,
        NoFeedback = 9605,
        NoFilePath = 9606,
        NoInfoAvailable = 9607,
        NoSelection = 9608,
        NoSuccess = 9609,
        NoToolFound = 9610,
        NoToolLoaded = 9611,
        NoToolSelected = 9612,
        NoZAxis = 9613,
        No_Error = NO_ERROR,
        No_Tool = 9614,
        NonWorkingAreaPermitted = 9615,
        /// <summary>
        /// None is 0, so it is a success code and does not mark a missing result.
        /// </summary>
        None = OK,
        NotAvailable = 9617,
        NotChanged = 9618,
        NotConnected = 9619,
        NotExecuted = 9620,
        NotFound = 9621,
        /// <summary>
        /// NotImplemented refers to NotSupported a few lines down, which refers to ERROR, so the
        /// chain resolves to 9306.
        /// </summary>
        NotImplemented = NotSupported,
        NotInitOrNotFound = 9623,
        NotInitialized = 9624,
        NotNecessary = 9625,
        NotOk = 9626,
        /// <summary>
        /// NotSupported is 9306 through ERROR, while NOT_SUPPORTED (9595), NOTSUPPORTED (9590) and
        /// NotSupportedFeature (9629) are other numbers.
        /// </summary>
        NotSupported = ERROR,
        NotSupportedByMachine = 9628,
        NotSupportedFeature = 9629,
        /// <summary>
        /// Not_Available_Minus_1 is 9630, not -1.
        /// </summary>
        Not_Available_Minus_1 = 9630,
        Not_Defined = 9631,
        NothingToDo = 9632,
        /// <summary>
        /// Nothing_0 is 9633, not 0, so it counts as a nonzero code.
        /// </summary>
        Nothing_0 = 9633,
        NullPointerException = 9634,
        OBJECT_NOT_AVAILABLE = 9635,
        OERROR_EXECUTION_FAILED = 9636,
        OERROR_EXECUTION_RETRY = 9637,
        OERROR_MACHINE_NOT_SET = 9638,
        OFFLINE = 9639,
        OKAY = OK,
        OKT = OK,
        OPERATION_ABORTED = 9642,
        OPERATION_CANCELLED = FUNCTION_ABORTED_BY_USER,
        OPERATION_OBSOLETE_ALREADY_RUNNING = 9644,
        OTHER_ERROR = 9645,
        OUTOFRANGE = 9646,
        OffsetGridNotDefined = 9647,
        Ok = OK,
        Okay = OK,
        OperationAborted = FUNCTION_ABORTED_BY_USER,
        OperationCanceled = FUNCTION_ABORTED_BY_USER,
        OperationFailed = 9651,
        OperationNotSupported = 9652,
        OperationSucceeded = OK,
        /// <summary>
        /// Operation_Forbidden refers to DEVICE_COVER_OPEN and reads as 3220.
        /// </summary>
        Operation_Forbidden = DEVICE_COVER_OPEN,
        OutOfRange = 9655,
        OutOfWorkingArea = 9656,
        OutOfZArea = 9657,
        PARAMETER_SET_NOT_LOADED = 9659,
        PLC_CLASS2_BufferSizeError = 9660,
        PLC_CLASS2_DoorBreak = 9661,
        PLC_CLASS2_DoorInterlocked = 9662,
        PLC_CLASS2_EmergencyStopActive = 9663,
        PLC_CLASS2_ErrorBrakingOFF = 9664,
        PLC_CLASS2_ErrorCommNotAllowed = 9665,
        PLC_CLASS2_ErrorPortCfg = 9666,
        PLC_CLASS2_ErrorRFBufferFull = 9667,
        PLC_CLASS2_ErrorReferringOfffAxisP = 9668,
        PLC_CLASS2_ErrorUnknown = 9669,
        PLC_CLASS2_InvalidSIDValue = 9670,
        PLC_CLASS2_NoConnection = 9671,
        PLC_CLASS2_OutOfRange = 9672,
        PLC_CLASS2_SimulationModeSet = 9673,
        PLC_CLASS2_Timeout = 9674,
        PLC_CLASS2_UnknownCommand = 9675,
        PLC_CannotIdentifyMaterial = 9676,
        PLC_DeviceNotConnected = 9677,
        PLC_DrillSpindleCoverOpen = 9678,
        PLC_EMergencyPushed = 9679,
        PLC_OperatingError = 9680,
        PLC_RestartRequired = 9681,
        POST_TOOL_VALIDATION = 9682,
        PRESSURESTABLE_ALREADY_SIGNALLED = 9683,
        PRESSURE_TOO_LOW = 9684,
        PRITALIO_ERROR_PRITALIO_MACHINE_TYPE = 9685,
        PRITALIO_SUCCESS = OK,
        Param_InvalidParameter = 9687,
        ParameterConflict = 9688,
        ParameterError = 9689,
        ParameterInvalid = 9690,
        ParameterUnknownOrInvalid = 9691,
        /// <summary>
        /// Passed is 9692, a nonzero value, so a success test on 0 fails it.
        /// </summary>
        Passed = 9692,
        PenHeightInvalid = 9693,
        PenIsInvalid = 9694,
        PenStateNotReached = 9695,
        /// <summary>
        /// Pending is 9696, a nonzero value.
        /// </summary>
        Pending = 9696,
        Pingea_BufferEmpty = 9697,
        Pingea_FailAccessHere = 9698,
        Pingea_FailBackProjection = 9699,
        Pingea_FailEncoder = 9700,
        Pingea_FailFileWriting = 9701,
        Pingea_FailHardware1 = 9702,
        Pingea_FailHardware2 = 9703,
        Pingea_FailNoData = 9704,
        Pingea_FailProjection = 9705,
        Pingea_FailReadComponent = 9706,
        Pingea_FailSemaphoreTake = 9707,
        Pingea_FailWithoutSyn = 9708,
        PositionNotReachable = 9709,
        PositionOutOfRange = 9710,
        PowerSwitchActive = 9711,
        PreviousExchangeActionNotFinished = 9712,
        PritalioIsInInvalidState = 9713,
        PritalioNotReady = 9714,
        Pritalio_FailedReadingToolBoxSignal = 9715,
        Pritalio_FailedToolBoxState = 9716,
        Pritalio_ToolBoxPortNotFound = 9717,
        ProcessCanceled = 9718,
        ProcessFlowInterrupt = 9719,
        ProcessIsActual = 9720,
        ProtoToolChangeSilentModeStateFailed = 9721,
        PutScript_Failed = 9722,
        Q_CANCELED = 9723,
        Q_COVER_OPEN = 9724,
        Q_FAILED = 9725,
        Q_GEOMETRY_INVALID = 9726,
        Q_NOT_FOUND = 9727,
        Q_NO_ERROR = OK,
        RC_ClientPluginInterfaceIsNull = 9729,
        RC_NotInitialized = 9730,
        RESULT_BUSY = 9731,
        RESULT_CONNECTION = 9732,
        RESULT_ERROR = 9733,
        RESULT_NOERROR = OK,
        RESULT_OK = OK,
        RESULT_OVERTEMPERATURE = 9736,
        RESULT_REACHED_RPM_THRESHOLD = 9737,
        RESULT_SUCCESS = OK,
        RES_DEVICE_NOT_INITIALIZED = 9739,
        RES_DEVICE_NO_RESPONSE = 9740,
        RES_ERROR = 9741,
        RES_NOT_AVAILABLE = 9742,
        RES_OK = OK,
        R_ABORTED = FUNCTION_ABORTED_BY_USER,
        R_ERROR = 9745,
        R_OK = OK,
        RackHasNoMagazine = 9747,
        ReadCurrentPositionError = 9748,
        Read_Failed = 9749,
        Reliability_LPC_Move_Device_Enable_Condition = 9750,
        Reliability_LPC_OperationNotAllowed_StartStop = 9751,
        Reliability_MethodNotAvailable = 9752,
        RequestedCommandCurrentlyNotAllowed = 9753,
        Result_LaserCommError = 9754,
        Result_LaserCommInvalidResponse = 9755,
        Result_LaserCommUnknownResponse = 9756,
        Result_OK = OK,
        /// <summary>
        /// Retry refers to RETRY and is 2.
        /// </summary>
        Retry = RETRY,
        RobolaserHardwareError = 9758,
        S0K = OK,
        SCALES_MOVED = 9760,
        SCALES_UNREACABLE = 9761,
        SMALL_UNITED_MOTIONIO_BOARD_ERROR = 9763,
        SPINDLE_WARMUP_ABORTED = DEVICE_WARMUP_ABORTED_BY_USER,
        SUCCEEDED = OK,
        SUCCESSFUL = OK,
        S_OK = OK,
        SafetyRelaisIsNotSet = 9768,
        ScenarioAborted = FUNCTION_ABORTED_BY_USER,
        SerialPort_NichtOeffenbar = 9770,
        SerialPort_NotAvailable = 9771,
        SerialPort_NotFound = 9772,
        SerialPort_WriteFailed = 9773,
        ServiceFunctionFailed = 9774,
        Service_No_Communication = 9775,
        Service_Not_Supported = 9776,
        SettingFailed = 9777,
        SmcuFaststop = 9778,
        SoftFrameNotSupported = 9779,
        SoftwareException = 9780,
        SpindleMotorIsNotRunning = 9781,
        StateReturnedByMachineNotAccepted = 9782,
        Succeeded = OK,
        Success_0 = OK,
        /// <summary>
        /// Successful is 9785, a nonzero code, while SUCCESSFUL and successful are 0.
        /// </summary>
        Successful = 9785,
        SynchronizationFailed = 9786,
        SystemException = 9787,
        SystemUnreachable = 9788,
        /// <summary>
        /// TIMEOUT (9789), TIMEOUT_REACHED (9790), TimeElapsed (9816) and Timeout (9817) are
        /// separate numbers. None of them equals DEVICE_TIMEOUT (3050) or SERIAL_ERROR_TIMEOUT
        /// (8140).
        /// </summary>
        TIMEOUT = 9789,
        TIMEOUT_REACHED = 9790,
        TLE__GENERAL_ERROR = 9791,
        TLE__TOOL_ALREADY_EXISTS = 9792,
        TOOFEWPARAM = 9793,
        TOOLBOX_NOT_AVAILABLE = 9794,
        TOOLERROR = 9795,
        TOOL_CHANGE_CANCELED = 9796,
        TOOL_CLAMP_OPEN_FAILED = 9797,
        TOOL_CONTROLLING_NO_CLAMP_AVAILABLE = 9798,
        TOOL_EXCHANGE_ABORTED = FUNCTION_ABORTED_BY_USER,
        TOOL_EXCHANGE_FAILED = 9800,
        TOOL_EXCHANGE_NOT_EXECUTED = 9801,
        TOOL_MOUNTED = 9802,
        TcpIp_ClientAlreadyRunningDescription = 9803,
        TcpIp_ClientNotRunningDescription = 9804,
        TcpIp_IPAddressExpired = 9805,
        TcpIp_IPAddressInvalid = 9806,
        TcpIp_IPAddressNotFound = 9807,
        TcpIp_IPAddressNotRespond = 9808,
        TcpIp_NetworkConfigurationFileError = 9809,
        TcpIp_NetworkConfigurationFileNotFound = 9810,
        TcpIp_NoConnection = 9811,
        TcpIp_ServerNotRunningDescription = 9812,
        TeachProcessIsActual = 9813,
        TeachingAbortedByUser = FUNCTION_ABORTED_BY_USER,
        TheGetterOrSetterReturnedNull = 9815,
        TimeElapsed = 9816,
        Timeout = 9817,
        ToolClampFailed = 9818,
        ToolClampNotAvailable = 9819,
        ToolDepotNotAccessible = 9820,
        ToolDepotResetToolsFailed = 9821,
        ToolDepthSensorPositionInvalid = 9822,
        ToolDepthSensorResponseInvalid = 9823,
        ToolExchangeAbortedByUser = FUNCTION_ABORTED_BY_USER,
        ToolExchangeNotPossible = 9825,
        ToolHolderTlsFileNotFound = 9826,
        ToolLibraryNotAvailable = 9827,
        ToolLibrary_General = 9828,
        ToolMagazine = 9829,
        ToolMismatch = 9830,
        ToolNotAllowedForOperation = 9831,
        ToolNotFound = 9832,
        ToolNotInList = 9833,
        ToolNotLoaded = 9834,
        ToolNotValidForMachine = 9835,
        ToolOfClass_NotAllowedForOperation = 9836,
        ToolRemovalFailed = 9837,
        ToolSensorIsNotOk = 9838,
        ToolSensorValueNotReadable = 9839,
        ToolTaskNotFound = 9840,
        ToolTaskUndefined = 9841,
        ToolTypeNotSupported = 9842,
        ToolUndefined = 9843,
        Tool_Can_Not_Be_Changed = 9844,
        TransferFailed = 9845,
        UNDEFINED = 9846,
        UNDEFINEDERROR = 9847,
        UNEXPECTED_ERROR = 9848,
        USER_ABORT = FUNCTION_ABORTED_BY_USER,
        USER_CANCEL = FUNCTION_ABORTED_BY_USER,
        /// <summary>
        /// Undefined is 9852 and UNDEFINED is 9846; neither is 0.
        /// </summary>
        Undefined = 9852,
        UndefinedError = 9853,
        UndefinedErrorCode = 9854,
        UnexpectedException = 9855,
        UnexpectedPritalioType = 9856,
        UnhandledExceptionError = 9857,
        /// <summary>
        /// Unknown is 9858, UNKNOWN is 100000 and UnknownError is 9860, so these three do not
        /// compare equal.
        /// </summary>
        Unknown = 9858,
        UnknownCounter = 9859,
        UnknownError = 9860,
        UnknownOrInvalidDeviceType = 9861,
        Unknown_Error = 9862,
        UnrecoverableHardwareProblem = 9863,
        Unsuccessful = 9864,
        UserAbort = FUNCTION_ABORTED_BY_USER,
        UserAborted = FUNCTION_ABORTED_BY_USER,
        VALUE_NOT_CHANGED = 9867,
        ValueOutOfRange = 9868,
        ValueSetError = 9869,
        Viewer_No_Valid_Filename = 9870,
        Viewer_No_Valid_Gerber_Line = 9871,
        Vision_LastMethod_Failed_Assertion = 9872,
        Vision_LastMethod_Failed_CloseToCenter = 9873,
        Vision_LastMethod_Failed_InputBufferFull = 9874,
        Vision_LastMethod_Failed_MCProperties_NotValid = 9875,
        Vision_LastMethod_Failed_MC_Algorithm = 9876,
        Vision_LastMethod_Failed_MC_RangeFull = 9877,
        Vision_LastMethod_Failed_MC_ResultOutOfRange = 9878,
        Vision_LastMethod_Failed_MC_Threshold = 9879,
        Vision_LastMethod_Failed_MC_WeakPattern = 9880,
        Vision_LastMethod_Failed_Raport_NotOpen = 9881,
        Vision_LastMethod_Failed_ResultOutOfRange = 9882,
        Vision_LastMethod_Failed_ResultTolerance = 9883,
        Vision_LastMethod_Failed_RuntimeException = 9884,
        Vision_LastMethod_Failed_StackEmpty = 9885,
        Vision_LastMethod_Failed_StackFull = 9886,
        Vision_LastMethod_Failed_TOS_ObjectReferenced = 9887,
        Vision_LastMethod_Failed_Timeout = 9888,
        Vision_LastMethod_Failed_Timeout_Outter = 9889,
        Vision_LastMethod_MethodResult_Fail = 9890,
        WARMUP_ABORTED = DEVICE_WARMUP_ABORTED_BY_USER,
        WARMUP_OVERRIDDEN = 9892,
        WARMUP_SKIPPED = 9893,
        WHITESPACE_ATTACH_NOT_POSSIBLE = 9894,
        WRITE_ERROR = 9895,
        WRN_FILE_NOT_FOUND = 9896,
        WRONG_TOOL = 9897,
        W_SettingsOutdated = 9898,
        /// <summary>
        /// Warning is 9899, a nonzero value, so a test on 0 counts a warning as a failure.
        /// </summary>
        Warning = 9899,
        WarningNoPermission = 9900,
        WarningNotAvailable = 9901,
        WritingFailed = 9902,
        WrongTool = 9903,
        WrongToolType = 9904,
        X_ERROR = 9905,
        ZATB_CalibrationNecessary = 9906,
        ZAxesGeometricalLimitReached = 9907,
        Z_H100_CMD_ERR_UNPARSABLE_RESPONSE = 9908,
        Z_NO_RESPONSE = 9909,
        /// <summary>
        /// _0_OK is a literal 0, not a reference to OK, yet it equals OK.
        /// </summary>
        _0_OK = 0,
        _1910_ERR_MOTION_IO_ERRORCODE = 1910,
        _3020_ERR_HARDCLIP_LIMITS = 3020,
        _3030_ERR_INVALID_DATA = 3030,
        _4120_ERR_NULL_REFERENCE = 4120,
        _4200_ERR_WORKING_AREA_TOO_SMALL = 4200,
        _7000_ERR_CONTROLLER_NOT_CONNECTED_PRITALIO550 = 7000,
        /// <summary>
        /// _MINUS1_ERR_NOT_SUPPORTED is -1 and equals FUNCTION_NOT_AVAILABLE; no other value in the
        /// type is negative.
        /// </summary>
        _MINUS1_ERR_NOT_SUPPORTED = -1,
        eDataBoundariesExceeded = 9918,
        eERR_CAN_NOT_WRITE_FILE = 9919,
        eERR_HANDLE_INVALID = 9920,
        eERR_NO_DATA_CURRENT = 9921,
        /// <summary>
        /// eERR_SUCCESSFUL, eOK, eOk and eProcessed are all 0.
        /// </summary>
        eERR_SUCCESSFUL = OK,
        eFORM_INIT_NOT_DONE = 9923,
        eMachine_DeviceTypeInvalid = 9924,
        eNOT_IMPLEMENTED = 9925,
        eOK = OK,
        eOk = OK,
        eProcessed = OK,
        invalidValue = 9929,
        notFindTool = 9930,
        ok = OK,
        qOK = OK,
        qcommunication = 9932,
        qnotconnected = 9933,
        qnotimplemented = 9934,
        qrange = 9935,
        qtimeout = 9936,
        qwriteerror = 9937,
        /// <summary>
        /// success refers to SUCCESS rather than OK; both are 0, so it equals OK all the same.
        /// </summary>
        success = SUCCESS,
        successful = OK,
        t_AbortedByUser = 9939,
        t_CommunicationError = 9940,
        t_Error = 9941,
        t_FormatError = 9942,
        t_InvalidData = 9943,
        /// <summary>
        /// t_OK is 0, while the other t_ names take 9939–9945, with 9944 unused.
        /// </summary>
        t_OK = OK,
        t_Timeout = 9945,
        takeSetupStepController_InitFailed = 9946,
        /// <summary>
        /// wrongCamera (9947) is the highest number in the late block; only UNKNOWN (100000) lies
        /// above it.
        /// </summary>
        wrongCamera = 9947,
    }
    
    #endregion
}
