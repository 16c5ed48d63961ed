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
        
        OK = 0,
        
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
        
        COMMAND_COMMUNICATIONTHREAD_NOT_STARTED = 1100,
        
        COMMAND_COMMUNICATIONTHREAD_NOT_STOPPED = 1110,
        
        COMMAND_COMMUNICATIONTHREAD_TIMEOUT = 1120,
        
        COMMAND_CONSOLEUPDATETHREAD_NOT_STARTED = 1200,
        
        COMMAND_CONSOLEUPDATETHREAD_NOT_STOPPED = 1210,
        
        COMMAND_CONSOLEUPDATETHREAD_TIMEOUT = 1220,
        
        COMMAND_CONTROL_NOT_INITIALIZED = 1300,
        
        COMMAND_FAULTMONITORINGTHREAD_NOT_STARTED = 1400,
        
        COMMAND_FAULTMONITORINGTHREAD_NOT_STOPPED = 1410,
        
        COMMAND_FAULTMONITORINGTHREAD_TIMEOUT = 1420,
        
        COMMAND_FILE_ALREADY_EXISTS = 1500,
        
        COMMAND_FILE_NOT_FOUND = 1510,
        
        COMMAND_LANGUAGE_NOT_SET = 1600,
        
        COMMAND_MODE_WRONG = 1700,
        
        COMMAND_NOT_ENOUGH_NODES = 1800,
        
        COMMAND_VERIFICATION_FAILED = 1900,
        
        COMMAND_EXECUTION_FAILED = 1910,
        
        #endregion
        
        #region DATABASE_... errors
        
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
        
        DEVICE_BUSY = 3000,
        
        DEVICE_IN_FAULT_STATE = 3010,
        
        DEVICE_IN_WRONG_STATE = 3020,
        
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

        DEVICE_COVER_OPEN = 3220,

        DEVICE_LOW_PRESSURE = 3230,

        DEVICE_WARMUP_ABORTED_BY_USER = 3240,

        DEVICE_NO_25D_MODE = 3250,
        
        #endregion

        #region TOOLSENSOR_... errors

        /// <summary>
        /// Tool sensor and collet codes use 3300–3351, which is still inside the 3000 device
        /// thousand. A range check on 3000–3999 includes them.
        /// </summary>
        TOOLSENSOR_VALUE_NOT_FOUND = 3300,
        
        TOOLSENSOR_ILLEGAL_CORRECTION = 3301,

        TOOLSENSOR_NOT_RESPONDING = 3302,

        #endregion

        #region COLLET_... errors

        COLLET_NOT_EMPTY = 3350,
        
        COLLET_EMPTY = 3351,
        
        #endregion
        
        #region FAILURE_... errors
        
        FAILURE_LOAD_ALGORITHM_FILE = 4000,
        
        FAILURE_LOAD_CORRECTION_FILE = 4010,
        
        FAILURE_LOAD_PROGRAM_FILE = 4020,
        
        FAILURE_LOAD_SETTINGS_FILE = 4030,
        
        FAILURE_LOAD_TOOL_INFO = 4040,
        
        #endregion
        
        #region FUNCTION_... errors

        FUNCTION_ABORTED_BY_TIMEOUT = 4100,
        
        FUNCTION_ABORTED_BY_USER = 4110,
        
        FUNCTION_CALL_FAILED = 4120,
        
        FUNCTION_EXCEPTION_OCCURED = 4130,
        
        FUNCTION_CLIENT_NOT_INITIALIZED = 4140,

        FUNCTION_CLIENT_NOT_CREATED = 4150,
        
        #endregion

        #region ALGORITHM_... errors

        ALGORITHM_EXECUTION_NOT_POSSIBLE = 4200,

        #endregion

        #region ITEM_... errors

        ITEM_ALREADY_EXISTS = 4300,

        #endregion

        #region IMAGING_... errors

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
        
        LASER_OFF = 6010,
        
        LASER_OUT_OF_RANGE = 6020,
        
        /// <summary>
        /// The names in the laser group carry RESULT_ and ERROR_ prefixes, yet their values still
        /// follow the 6000 series in steps of 10.
        /// </summary>
        RESULT_LASER_NOT_RESPONDING = 6030,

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

        RESULT_EMERGENCY_STOP = 6180,

        ERROR_BEAM_DELIVERY_CABLE_INTEGRITY = 6190,

        /// <summary>
        /// The dispenser codes break the 10-step pattern with 6201 and 6202. Codes in this group
        /// are therefore not all multiples of 10.
        /// </summary>
        ERROR_GET_DISPENSER_STATE = 6201,
        
        ERROR_REMOVE_DISPENSER = 6202,

        #endregion

        #region PARAMETER_... errors

        PARAMETER_OUT_OF_RANGE = 7000,
        
        PARAMETER_CONFIGURATION_UNKNOWN = 7010,
        
        PARAMETER_DIALOGID_UNKNOWN = 7020,
        
        PARAMETER_INDEX_UNKNOWN = 7030,
        
        PARAMETER_MODE_UNKNOWN = 7040,
        
        PARAMETER_SUBVERSION_UNKNOWN = 7050,

        PARAMETER_TYPE_UNKNOWN = 7060,
        
        PARAMETER_TYPE_WRONG = 7070,
        
        PARAMETER_UNKNOWN = 7100,
        
        PARAMETER_NOT_SUPPORTED = 7110,
        
        #endregion
        
        #region SERIAL_... errors
        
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
        
        SERIAL_PORT_NOT_OPEN = 8310,
        
        SERIAL_PORT_NOT_SUPPORTED = 8320,

        #endregion

        #region TOOL_... errors

        TOOL_NOT_AVAILABLE = 9000,

        /// <summary>
        /// TOOL_AVAILABLE (9001) is a success state placed right next to TOOL_NOT_AVAILABLE.
        /// </summary>
        TOOL_AVAILABLE = 9001,
        
        TOOL_WRONG_TYPE = 9010,
        
        TOOL_LIFETIME_EXCEEDED = 9020,

        TOOLTASK_HAS_INVALID_PARAMETERS = 9030,

        #endregion

        #region MOVEMENT_... errors

        MOVEMENT_NOT_ALLOWED = 9100,

        MOVEMENT_NOT_ALLOWED_RF = 9101,

        MOVEMENT_NOT_ALLOWED_ADJUSTING = 9102,

        MOVEMENT_OUT_OF_SOFT_FRAME = 9110,

        MOVEMENT_OUT_OF_WORKING_AREA = 9120,

        MOVEMENT_AXIS_NOT_AVAILABLE = 9130,

        MOVEMENT_NOT_ALLOWED_WHILE_PEN_DOWN = 9140,

        #endregion

        #region Names the machines layer uses

        Succeeded = OK,

        NoAction = 1,

        PritalioCoverIsOpenOrFailsafeTriggered = 3400,

        IO_NOT_OPERATABLE = 3410,

        NOT_FOUND = 3420,

        SUCCESS = OK,

        Success = OK,

        NotConnected = 3430,

        ParameterError = 3440,

        #endregion

        #region UNKNOWN

        /// <summary>
        /// Catch-all code, far above every range, so it cannot collide with a grouped code.
        /// </summary>
        UNKNOWN = 100000,
        
        #endregion
    }
    
    #endregion
}
