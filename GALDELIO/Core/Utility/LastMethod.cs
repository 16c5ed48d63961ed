/*
 * Records the name, outcome, readable outcome text and elapsed time of the most recent tracked
 * method call, so they can be read back through properties afterwards. A caller invokes Begin with
 * a method name before the work, which clears the previous record and starts the timer. It then
 * calls End with the work's Result, which stores the elapsed time, the result and a text looked up
 * in the private switch-based mapping. All four values live in instance fields shared by these
 * calls, so one instance tracks one call at a time, and a second Begin before End discards the
 * first record. Every public method catches its own exceptions, shows them in a modal error box
 * and returns a Result code instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Core.Utility
{
    /// <summary>
    /// Holds the record of a single Begin/End pair; the fields keep their values until the next
    /// Begin, so properties read after End report that call.
    /// </summary>
    public class LastMethod
    {
        /// <summary>
        /// Name passed to Begin, stored as given, including null or empty, since nothing checks it.
        /// </summary>
        string m_MethodName;

        /// <summary>
        /// Outcome passed to End; Begin resets it to Passed, so reading it between Begin and End
        /// reports Passed rather than the running call's eventual outcome.
        /// </summary>
        Result m_MethodResult;

        /// <summary>
        /// Text derived from m_MethodResult by GetResultDescription during End; it is empty after
        /// construction and after Begin until End runs.
        /// </summary>
        string m_ResultDescription;

        /// <summary>
        /// Elapsed time written by the timer object in End; it is zero from construction or Begin
        /// until End fills it.
        /// </summary>
        double m_ExecutionTime_ms;

        /// <summary>
        /// Timer object created once in the constructor and reused for every Begin/End pair, so
        /// each Begin restarts the same timer instead of creating a new one.
        /// </summary>
        Runtime.Performance m_Performance;

        /// <summary>
        /// Starts in a neutral state with an empty name and text, a Passed outcome and zero time,
        /// so the properties are readable even before the first Begin.
        /// </summary>
        public LastMethod()
        {
            m_MethodName = "";
            m_MethodResult = Result.Passed;
            m_ResultDescription = "";
            m_ExecutionTime_ms = 0;
            m_Performance = new Runtime.Performance();
        }


        /// <summary>
        /// Clears the previous record and starts timing for theMethodName. The return value reports
        /// only whether Begin itself succeeded: Passed normally, or MethodFailedRunTimeException if
        /// any step threw. Call it immediately before the work to be measured, because everything
        /// after the timer start counts toward the elapsed time.
        /// </summary>
        public Result Begin(string theMethodName)
        {
            Result _z = Result.Passed;
            try
            {
                // Each field is overwritten, not accumulated, so the previous tracked call's
                // values are lost as soon as Begin runs; read the properties before the next
                // Begin.
                m_MethodName = theMethodName;
                m_MethodResult = Result.Passed;
                m_ExecutionTime_ms = 0;
                m_ResultDescription = "";
                // The timer is started last, after the field resets, so the resetting work is not
                // part of the measured interval.
                m_Performance.StartTimeMeasurement();
            }
            catch (Exception e)
            {
                // Basics.ExceptionString is filled with the exception's source, stack trace and
                // message in that order, so the format string's placeholders must follow that
                // order.
                string msg = string.Format(Basics.ExceptionString, e.Source, e.StackTrace, e.Message);
                // The box is modal, so the calling thread waits here until the user closes it,
                // whichever thread called Begin.
                MessageBox.Show(msg, "Last Method BEGIN", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Reports Begin's own failure; fields assigned before the throw keep their new
                // values and those after it keep the previous call's values.
                _z = Result.MethodFailedRunTimeException;
            }
            return _z;
        }// Begin

        /// <summary>
        /// Finishes the record started by Begin by storing the elapsed time, theMethodResult and
        /// its text. Like Begin, the returned Result describes End itself, not theMethodResult. For
        /// example, End(Result.TcpIp_NoConnection) returns Passed when nothing throws, while
        /// MethodResultDescription becomes "TCP/IP - No connection".
        /// </summary>
        public Result End(Result theMethodResult)
        {
            Result _z = Result.Passed;
            try
            {
                // The time is read first, before the result and text are stored, so the
                // description lookup does not add to the measured time. If this call throws, the
                // two following lines are skipped, and the result and text keep the values Begin
                // set.
                this.m_Performance.GetElapsedTime(out this.m_ExecutionTime_ms);
                this.m_MethodResult = theMethodResult;
                // Writes the text straight into the field through the out parameter, so the stored
                // description is derived from the same value just stored as the result.
                GetResultDescription(theMethodResult, out this.m_ResultDescription);
            }
            catch (Exception e)
            {
                string msg = string.Format(Basics.ExceptionString, e.Source, e.StackTrace, e.Message);
                MessageBox.Show(msg, "Last Method END", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returned only when one of the three steps above threw; the fields may then be
                // partly updated, as noted for the elapsed-time step.
                _z = Result.MethodFailedRunTimeException;
            }
            return _z;
        }// End


        /// <summary>
        /// Maps a Result to fixed English text through one switch. Every value without its own
        /// case, including numeric values cast to Result that match no member, gets "unknown". The
        /// returned Result reports only whether the lookup itself threw.
        /// </summary>
        private Result GetResultDescription(Result theResult, out string theResultDescription)
        {
            Result _z = Result.Passed;
            // An out parameter must be assigned on every path, including the catch path, so it
            // starts empty; if the switch threw, the caller would receive this empty text.
            theResultDescription = String.Empty;

            try
            {
                // C# rejects duplicate case values at compile time, so if two Result members share
                // a numeric value, only one of them can have a case here. The grouping comments
                // below only order the cases for reading; order has no effect on which case
                // matches.
                switch (theResult)
                {
                    case Result.Passed: theResultDescription = "Passed"; break;
                    case Result.Failed: theResultDescription = "Failed"; break;

                    // Common
                    case Result.MethodFailedParameterNotAssigned: theResultDescription = "One or more parameter not assigned"; break;
                    case Result.MethodFailedInvalidParameter: theResultDescription = "One or more parameter are out of range / not valid"; break;
                    case Result.MethodFailedOperationAborted: theResultDescription = "Method aborted by the user"; break;
                    case Result.MethodFailedInterfaceNotInitialized: theResultDescription = "The needed interface is not initialized"; break;
                    case Result.MethodFailedConnectionToObjectsMissing: theResultDescription = "Missing connection to SBx cooperation object"; break;
                    case Result.MethodFailedConnectionToServerMissing: theResultDescription = "Missing connection to LPCS server"; break;
                    case Result.MethodFailedAssertion: theResultDescription = "An assertion fired"; break;
                    case Result.MethodFailedRunTimeException: theResultDescription = "A run-time exception occurred"; break;
                    case Result.MethodFailedPluginNotFound: theResultDescription = "A plugin was not found"; break;
                    case Result.MethodFailedItemNotFound: theResultDescription = "An item was not found"; break;
                    case Result.ConfigFileError: theResultDescription = "Error reading configuration file"; break;
                    case Result.ConfigParameterError: theResultDescription = "Wrong configuration parameter in configuration file"; break;
                    case Result.ConfigParameterNotFound: theResultDescription = "Missing configuration parameter in configuration file"; break;
                    case Result.MethodFailedCommunicationErrorSharkTalk: theResultDescription = "SharkTalk communication error"; break;

                    // Global
                    case Result.CFF_Calibration_UnixTimestampInvalid: theResultDescription = "CalibrationFile - Timestamp value of file was corrupted"; break;
                    case Result.CFF_Exec_AlreadyOpened: theResultDescription = "CalibrationFile - An other instance using this file is already running"; break;
                    case Result.CFF_Exec_InvalidStructure: theResultDescription = "CalibrationFile - Not the right structure"; break;
                    case Result.CFF_Exec_NoBlocksAvailable: theResultDescription = "CalibrationFile - No Blocks Available"; break;
                    case Result.CFF_Exec_WrongCRC: theResultDescription = "CalibrationFile - Wrong CRC"; break;
                    case Result.CFF_General_DecryptionFailed: theResultDescription = "CalibrationFile - Decryption Failed"; break;
                    case Result.CFF_General_WrongData: theResultDescription = "CalibrationFile - Data is corrupted"; break;
                    case Result.CFF_Nonexisting: theResultDescription = "CalibrationFile - not existing"; break;
                    case Result.CFF_WriteBlock_UnableToOpenFile: theResultDescription = "CalibrationFile - Unable to open file"; break;
                    case Result.CFF_WriteBlock_UnableToWriteFile: theResultDescription = "CalibrationFile - Unable to write file"; break;
                    case Result.Core_RemoteClient_Call_Failed: theResultDescription = "Core - Remote client method call failed"; break;
                    case Result.Core_TcpMessage_Invalid: theResultDescription = "Core - Received tcp message was not valid"; break;
                    case Result.Core_TCP_Connection_Receive_Process_Started: theResultDescription = "Core - Tcp connection receive process has already been started"; break;
                    case Result.Core_CCObject_Base_Plugin_Undefined: theResultDescription = "Core - The CCObjectBase.BasePlugIn has not been defined"; break;
                    case Result.Core_NotInitialized: theResultDescription = "Core - Was not initialized"; break;
                    case Result.Core_ClientPluginInterfaceIsNull: theResultDescription = "Core - IClientPlugin interface was not set"; break;
                    case Result.Core_BasePlugInInterfaceIsNull: theResultDescription = "Core - IBasePlugin interface was not set"; break;
                    case Result.Core_Resource_FileNotFound: theResultDescription = "Core - Resource file for a device was found"; break;
                    case Result.Core_User_Notification_Failed: theResultDescription = "Core - User notification message failed"; break;
                    case Result.Core_Scheduler_EntryTypeUnknown: theResultDescription = "Core - Scheduler entry type was unknown"; break;
                    case Result.Core_Cannot_Start_CommWatchDog: theResultDescription = "Core - Communication watch dog could not be started"; break;
                    case Result.Core_WATCHDOG_Error: theResultDescription = "Core - WatchDog: A failure occurred, a restart of the LPCS server is required."; break;
                    case Result.Core_WATCHDOG_RestartRecommended: theResultDescription = "Core - WatchDog: A failure occurred, a restart of the LPCS server is recommended."; break;
                    case Result.Core_Custom_ScriptingProcessAlreadyStarted: theResultDescription = "Core - Custom: Scripting process was already running"; break;
                    case Result.Core_Custom_StartScriptingProcessFailed: theResultDescription = "Core - Custom: Scripting process start was failed"; break;
                    case Result.Core_Custom_FailedToAddExtension: theResultDescription = "Miscellaneous file type custom extension was not able to be added to Collection"; break;
                    case Result.Core_Custom_FailedToErrorReportPath: theResultDescription = "Core - Attempt to set file path for error report failed."; break;
                    
                    // Serial Port
                    case Result.SerialPort_NotFound: theResultDescription = "SerialPort - Serial port not found"; break;
                    case Result.SerialPort_NotAvailable: theResultDescription = "SerialPort - Serial port not available"; break;
                    case Result.SerialPort_NichtOeffenbar: theResultDescription = "SerialPort - Serial port could not be opened"; break;
                    case Result.SerialPort_WriteFailed: theResultDescription = "SerialPort - Write via serial port falied"; break;

                    // TCP / IP
                    case Result.TcpIp_ServerNotRunningDescription: theResultDescription = "TCP/IP - Server not running"; break;
                    case Result.TcpIp_ClientNotRunningDescription: theResultDescription = "TCP/IP - Client not running"; break;
                    case Result.TcpIp_ClientAlreadyRunningDescription: theResultDescription = "TCP/IP - Client already running"; break;
                    case Result.TcpIp_NoConnection: theResultDescription = "TCP/IP - No connection"; break;
                    case Result.TcpIp_NetworkConfigurationFileError: theResultDescription = "TCP/IP - Error accessing the network configuration file"; break;
                    case Result.TcpIp_NetworkConfigurationFileNotFound: theResultDescription = "TCP/IP - Network configuration file not found"; break;
                    case Result.TcpIp_IPAddressNotFound: theResultDescription = "TCP/IP - IP address not found"; break;
                    case Result.TcpIp_IPAddressExpired: theResultDescription = "TCP/IP - IP address has expired (no PING possible)"; break;
                    case Result.TcpIp_IPAddressInvalid: theResultDescription = "TCP/IP - IP address is invalid"; break;
                    case Result.TcpIp_IPAddressNotRespond: theResultDescription = "TCP/IP - IP address does not respond"; break;


                    // Pingea
                    case Result.Pingea_BufferEmpty: theResultDescription = "Pingea - Buffer empty"; break;
                    case Result.Pingea_FailAccessHere: theResultDescription = "Pingea - Fail access here"; break;
                    case Result.Pingea_FailBackProjection: theResultDescription = "Pingea - Fail back projection"; break;
                    case Result.Pingea_FailEncoder: theResultDescription = "Pingea - Fail encoder"; break;
                    case Result.Pingea_FailFileWriting: theResultDescription = "Pingea - Fail file writing"; break;
                    case Result.Pingea_FailHardware1: theResultDescription = "Pingea - Thread respawn"; break;
                    case Result.Pingea_FailHardware2: theResultDescription = "Pingea - Fail hardware"; break;
                    case Result.Pingea_FailNoData: theResultDescription = "Pingea - Fail no data"; break;
                    case Result.Pingea_FailProjection: theResultDescription = "Pingea - Fail projection"; break;
                    case Result.Pingea_FailReadComponent: theResultDescription = "Pingea - Fail read component"; break;
                    case Result.Pingea_FailSemaphoreTake: theResultDescription = "Pingea - Fail semaphore take"; break;
                    case Result.Pingea_FailWithoutSyn: theResultDescription = "Pingea - Fail without syn"; break;

                    // Hardware
                    case Result.Hardware_MassStorage_NoDeviceFound: theResultDescription = "Hardware - No mass storage device found"; break;
                    case Result.Hardware_MassStorage_NoProperty: theResultDescription = "Hardware - No property"; break;
                    case Result.Hardware_ATMega_DeviceNotConnected: theResultDescription = "Hardware - ATMega device not connected"; break;
                    case Result.Hardware_ATMega_CommandNotValid: theResultDescription = "Hardware - ATMega command not valid"; break;
                    case Result.Hardware_ATMega_AmplifierCalibrationFileNotFound: theResultDescription = "Hardware - AmplifierCalibration file not found"; break;
                    case Result.Hardware_ATMega_DeviceNotTracesFree: theResultDescription = "Hardware - Device has not traces free"; break;
                    case Result.Hardware_ATMega_WrongStripeHeight: theResultDescription = "Hardware - Wrong stripe height"; break;

                    // PLC
                    case Result.PLC_DeviceNotConnected: theResultDescription = "PLC - Device not connected"; break;
                    case Result.PLC_RestartRequired: theResultDescription = "PLC - Restart of machine required"; break;
                    case Result.PLC_OperatingError: theResultDescription = "PLC - Operating error"; break;
                    case Result.PLC_EMergencyPushed: theResultDescription = "PLC - Emergency stop pressed"; break;
                    case Result.PLC_DrillSpindleCoverOpen: theResultDescription = "PLC - Drill spindle cover open"; break;
                    case Result.PLC_CannotIdentifyMaterial: theResultDescription = "PLC - Cannot identify material tube"; break;
                    case Result.PLC_CLASS2_ErrorRFBufferFull: theResultDescription = "PLC - CLASS2 - Pioneer controller cannot process more commands, RF buffer full"; break;
                    case Result.PLC_CLASS2_ErrorCommNotAllowed: theResultDescription = "PLC - CLASS2 - Pioneer controller rejects the command"; break;
                    case Result.PLC_CLASS2_EmergencyStopActive: theResultDescription = "PLC - CLASS2 - Emergency stop is active"; break;
                    case Result.PLC_CLASS2_ErrorPortCfg: theResultDescription = "PLC - CLASS2 - Pioneer controller misconfigured, ensure configuration 1"; break;
                    case Result.PLC_CLASS2_InvalidSIDValue: theResultDescription = "PLC - CLASS2 - Pioneer controller rejects the command, command not available"; break;
                    case Result.PLC_CLASS2_DoorInterlocked: theResultDescription = "PLC - CLASS2 - Device interlock activated"; break;
                    case Result.PLC_CLASS2_SimulationModeSet: theResultDescription = "PLC - CLASS2 - Pioneer controller in simulation mode, no hardware moves"; break;
                    case Result.PLC_CLASS2_ErrorBrakingOFF: theResultDescription = "PLC - CLASS2 - Some device brakes are off"; break;
                    case Result.PLC_CLASS2_ErrorReferringOfffAxisP: theResultDescription = "PLC - CLASS2 - Axis P homing terminated ok"; break;
                    case Result.PLC_CLASS2_ErrorUnknown: theResultDescription = "PLC - CLASS2 - A parameter with invalid value was sent"; break;
                    case Result.PLC_CLASS2_DoorBreak: theResultDescription = "PLC - CLASS2 - Interlock open"; break;
                    case Result.PLC_CLASS2_BufferSizeError: theResultDescription = "PLC - CLASS2 - TCP Buffer size error"; break;
                    case Result.PLC_CLASS2_UnknownCommand: theResultDescription = "PLC - CLASS2 - Pioneer controller received a command that it does not understand"; break;
                    case Result.PLC_CLASS2_Timeout: theResultDescription = "PLC - CLASS2 - Communication to machine terminated due to timeout"; break;
                    case Result.PLC_CLASS2_NoConnection: theResultDescription = "PLC - CLASS2 - No connection to GALDELIO machine"; break;
                    case Result.PLC_CLASS2_OutOfRange: theResultDescription = "PLC - CLASS2 - Out of range"; break;

                    // Viewer
                    case Result.Viewer_No_Valid_Filename: theResultDescription = "Viewer - No Valid FileName"; break;
                    case Result.Viewer_No_Valid_Gerber_Line: theResultDescription = "Viewer - No Valid Gerber Line"; break;

                    // Getac.Bios
                    case Result.GetacBios_LowMemoryLevel: theResultDescription = "Getac.Bios - Low memory level"; break;
                    case Result.GetacBios_WrongSectorEndDataPattern: theResultDescription = "Getac.Bios - Wrong sector end data pattern"; break;
                    case Result.GetacBios_BiosPasswordNotCorrect: theResultDescription = "Getac.Bios - Bios password not correct"; break;
                    case Result.GetacBios_BiosCMOSChecksumBad: theResultDescription = "Getac.Bios - Bios CMOS checksum bad"; break;
                    case Result.GetacBios_NotExecutedAsAdministrator: theResultDescription = "Getac.Bios - Not executed as administrator"; break;
                    case Result.GetacBios_BiosVersionToDownload2Old: theResultDescription = "Getac.Bios - Bios version to download too old"; break;
                    case Result.GetacBios_DiskIOError: theResultDescription = "Getac.Bios - Disk I/O Error"; break;

                    // LPC
                    case Result.Reliability_LPC_OperationNotAllowed_StartStop: theResultDescription = "Reliability LPC - MODE LOCK, machine running"; break;
                    case Result.Reliability_LPC_Move_Device_Enable_Condition: theResultDescription = "Reliability LPC - Move Disabled: The device State does not allow the move"; break;
                    case Result.Reliability_MethodNotAvailable: theResultDescription = "Reliability - Method invocation not available"; break;

                    // RC
                    case Result.RC_NotInitialized: theResultDescription = "RC - Was not initialized"; break;
                    case Result.RC_ClientPluginInterfaceIsNull: theResultDescription = "RC - IRCClientPlugin interface was not set"; break;

                    // LPA
                    case Result.LpaCommunicationError: theResultDescription = "LPA - Server and client communication failed"; break;

                    // Vision
                    case Result.Vision_LastMethod_MethodResult_Fail: theResultDescription = "Vision - Method failed"; break;
                    case Result.Vision_LastMethod_Failed_Assertion: theResultDescription = "Vision - Method failed - assertion"; break;
                    case Result.Vision_LastMethod_Failed_CloseToCenter: theResultDescription = "Vision - Method failed - pad to close to center"; break;
                    case Result.Vision_LastMethod_Failed_InputBufferFull: theResultDescription = "Vision - Method failed - input buffer full"; break;
                    case Result.Vision_LastMethod_Failed_MCProperties_NotValid: theResultDescription = "Vision - Method failed - MCProperties not valid"; break;
                    case Result.Vision_LastMethod_Failed_MC_Algorithm: theResultDescription = "Vision - Method failed - MC algorithm"; break;
                    case Result.Vision_LastMethod_Failed_MC_RangeFull: theResultDescription = "Vision - Method failed - MC range full"; break;
                    case Result.Vision_LastMethod_Failed_MC_ResultOutOfRange: theResultDescription = "Vision - Method failed - MC result out of range"; break;
                    case Result.Vision_LastMethod_Failed_MC_Threshold: theResultDescription = "Vision - Method failed - MC threshold"; break;
                    case Result.Vision_LastMethod_Failed_MC_WeakPattern: theResultDescription = "Vision - Method failed - MC weak pattern"; break;
                    case Result.Vision_LastMethod_Failed_Raport_NotOpen: theResultDescription = "Vision - Method failed - raport not open"; break;
                    case Result.Vision_LastMethod_Failed_ResultOutOfRange: theResultDescription = "Vision - Method failed - result out of range"; break;
                    case Result.Vision_LastMethod_Failed_ResultTolerance: theResultDescription = "Vision - Method failed - result tolerance range excedeed"; break;
                    case Result.Vision_LastMethod_Failed_RuntimeException: theResultDescription = "Vision - Method failed - method internal runtime exception"; break;
                    case Result.Vision_LastMethod_Failed_StackEmpty: theResultDescription = "Vision - Method failed - Stack empty"; break;
                    case Result.Vision_LastMethod_Failed_StackFull: theResultDescription = "Vision - Method failed - Stack full"; break;
                    case Result.Vision_LastMethod_Failed_Timeout: theResultDescription = "Vision - Method failed - timeout"; break;
                    case Result.Vision_LastMethod_Failed_Timeout_Outter: theResultDescription = "Vision - Method failed - outter timeout"; break;
                    case Result.Vision_LastMethod_Failed_TOS_ObjectReferenced: theResultDescription = "Vision - Method failed - TOS Object referenced"; break;


                    // Default
                    default:
                        // Reached for any value added to Result without a matching case above, so
                        // adding a member to the enum needs a new case here; otherwise
                        // MethodResultDescription shows "unknown" for it.
                        theResultDescription = "unknown";
                        break;
                }

            }// try
            catch (Exception e)
            {
                // Same reporting as in Begin and End, but with its own caption so a failure in the
                // lookup can be told apart from the other two.
                string msg = string.Format(Basics.ExceptionString, e.Source, e.StackTrace, e.Message);
                MessageBox.Show(msg, "Result Description", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _z = Result.MethodFailedRunTimeException;
            }
            return _z;
        }// GetResultDescription


        #region Properties

        /// <summary>
        /// Returns whatever Begin last stored, or an empty string before the first Begin.
        /// </summary>
        public string MethodName { get { return this.m_MethodName; } }

        /// <summary>
        /// Exposes the stored outcome as its underlying integer, so callers compare it against
        /// (int)Result values; between Begin and End it holds the value of Passed.
        /// </summary>
        public int MethodResult { get { return (int)this.m_MethodResult; } }

        /// <summary>
        /// Empty from Begin until End has run; after that it is the text matching MethodResult, or
        /// "unknown" for an unmapped value.
        /// </summary>
        public string MethodResultDescription { get { return this.m_ResultDescription; } }

        /// <summary>
        /// The number the timer wrote during End; it is zero from Begin until End, and also before
        /// the first Begin.
        /// </summary>
        public double MethodExecutionTime_ms { get { return this.m_ExecutionTime_ms; } }

        #endregion Properties 

    }
}// ns
