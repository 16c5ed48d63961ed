/*
 * Keeps a record of one method call at a time: its name, its result code, an English description
 * of that result, and its elapsed time as measured by a Performance object. A caller invokes Begin
 * with the method name before the work, then End with the work's Result. Begin clears the record
 * and starts timing. End stores the elapsed milliseconds and the result, and turns the result into
 * text through GetResultDescription. Each of the three methods catches its own exceptions, shows
 * them in an error message box and returns FUNCTION_EXCEPTION_OCCURED rather than throwing. The
 * read-only properties hand out the stored values, with the result cast to int.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility.Runtime;

namespace GALDELIO.Core.Client
{
    /// <summary>
    /// Information about last called method
    /// </summary>
    public class LastMethod
    {
        /// <summary>
        /// Set by Begin and left untouched by End, so after End it still names the method that was
        /// started. It reads "unknown" until the first Begin.
        /// </summary>
        private string m_MethodName;
        /// <summary>
        /// Written by End with the caller's result, and reset to NO_ERROR by Begin. The
        /// MethodResult property exposes it as its underlying int value.
        /// </summary>
        private Result m_MethodResult;
        /// <summary>
        /// Filled by End through GetResultDescription's out parameter. It is empty from
        /// construction or Begin until End runs.
        /// </summary>
        private string m_ResultDescription;
        /// <summary>
        /// Milliseconds between StartTimeMeasurement in Begin and GetElapsedTime in End. It reads 0
        /// from construction or Begin until End.
        /// </summary>
        private double m_ExecutionTime_ms;
        /// <summary>
        /// A single timer is created here and reused for every Begin/End pair, so each Begin
        /// restarts the same measurement instead of allocating a new one.
        /// </summary>
        private Performance m_Performance;

        /// <summary>
        /// Constructor
        /// </summary>
        public LastMethod()
        {
            // Placeholder name until Begin supplies a real one.
            m_MethodName = "unknown";
            // The result starts as NO_ERROR even though nothing has run yet. The description stays
            // empty instead of "No error." until End is called.
            m_MethodResult = Result.NO_ERROR;
            m_ExecutionTime_ms = 0;
            m_ResultDescription = "";
            // The timer must exist before Begin or End run, because both call into it without a
            // null check.
            m_Performance = new Performance();
        }

        /// <summary>
        /// Write information about actual method in variables
        /// </summary>
        /// <param name="theMethodName">Name of method</param>
        /// <returns>NO_ERROR or FUNCTION_EXCEPTION_OCCURED</returns>
        public Result Begin(string theMethodName)
        {
            // Any exception from the assignments or the timer is caught below. The caller then
            // receives FUNCTION_EXCEPTION_OCCURED instead of an exception.
            try
            {
                // The previous record is overwritten here. Only the latest Begin/End pair is ever
                // kept.
                m_MethodName = theMethodName;
                m_MethodResult = Result.NO_ERROR;
                // Between Begin and End the properties show the new name with NO_ERROR, 0 ms and
                // an empty description. Those values therefore do not mean the method has
                // finished.
                m_ExecutionTime_ms = 0;
                m_ResultDescription = "";
                // Timing starts as the last step, after the fields are reset, so the measured span
                // begins right before control returns to the caller's work.
                m_Performance.StartTimeMeasurement();
                return Result.NO_ERROR;
            }
            catch (Exception ex)
            {
                // The exception's source and stack trace go under "Source:" and its message under
                // "Reason:". Each part is set on its own tab-indented line.
                string exception = string.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", ex.Source, ex.StackTrace, ex.Message);
                // The modal message box blocks this thread until the user closes it.
                MessageBox.Show(exception, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Write information about actual method in variables
        /// </summary>
        /// <param name="theMethodResult">Result of method</param>
        /// <returns>NO_ERROR or FUNCTION_EXCEPTION_OCCURED</returns>
        public Result End(Result theMethodResult)
        {
            // Same pattern as Begin: an exception is shown to the user and turned into
            // FUNCTION_EXCEPTION_OCCURED.
            try
            {
                // The elapsed time goes straight into the field through the out parameter. It is
                // read first so the steps below are not counted in it.
                m_Performance.GetElapsedTime(out m_ExecutionTime_ms);
                m_MethodResult = theMethodResult;
                // The Result returned by GetResultDescription is not checked. If that method
                // catches an exception, it shows its own message box and leaves the description as
                // String.Empty, while End still returns NO_ERROR.
                GetResultDescription(theMethodResult, out m_ResultDescription);
                return Result.NO_ERROR;
            }
            catch (Exception ex)
            {
                string exception = string.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exception, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        /// <summary>
        /// Get the result description for a result value
        /// </summary>
        /// <param name="theResult">Result value</param>
        /// <param name="theResultDescription">Result description (output)</param>
        /// <returns>NO_ERROR or FUNCTION_EXCEPTION_OCCURED</returns>
        Result GetResultDescription(Result theResult, out string theResultDescription)
        {
            // The out parameter is assigned before the try. This satisfies C#'s rule that it is
            // assigned on the catch path, and it means a caught exception leaves an empty string.
            theResultDescription = String.Empty;
            try
            {
                // This maps each listed Result member to a fixed English sentence. For example,
                // End(Result.DEVICE_TIMEOUT) stores "Device timeout." in the description field.
                switch (theResult)
                {
                    // COMMON CONTROL
                    case Result.ALGORITHM_EXECUTION_NOT_POSSIBLE:
                        theResultDescription = "Execution of algorithm is not possible.";
                        break;
                    case Result.COMMAND_ABORTED:
                        theResultDescription = "Command was aborted.";
                        break;
                    case Result.COMMAND_COMMUNICATIONTHREAD_NOT_STARTED:
                        theResultDescription = "Communication-Thread could not be started.";
                        break;
                    case Result.COMMAND_COMMUNICATIONTHREAD_NOT_STOPPED:
                        theResultDescription = "Communication-Thread could not be stopped.";
                        break;
                    case Result.COMMAND_COMMUNICATIONTHREAD_TIMEOUT:
                        theResultDescription = "Communication-Thread timeout.";
                        break;
                    case Result.COMMAND_CONSOLEUPDATETHREAD_NOT_STARTED:
                        theResultDescription = "Console Update-Thread could not be started.";
                        break;
                    case Result.COMMAND_CONSOLEUPDATETHREAD_NOT_STOPPED:
                        theResultDescription = "Console Update-Thread could not be stopped.";
                        break;
                    case Result.COMMAND_CONSOLEUPDATETHREAD_TIMEOUT:
                        theResultDescription = "Console Update-Thread timeout.";
                        break;
                    case Result.COMMAND_CONTROL_NOT_INITIALIZED:
                        theResultDescription = "Control is not initialized.";
                        break;
                    case Result.COMMAND_FAULTMONITORINGTHREAD_NOT_STARTED:
                        theResultDescription = "Fault Monitoring-Thread could not be started.";
                        break;
                    case Result.COMMAND_FAULTMONITORINGTHREAD_NOT_STOPPED:
                        theResultDescription = "Fault Monitoring-Thread could not be stopped.";
                        break;
                    case Result.COMMAND_FAULTMONITORINGTHREAD_TIMEOUT:
                        theResultDescription = "Fault Monitoring-Thread timeout.";
                        break;
                    case Result.COMMAND_FILE_ALREADY_EXISTS:
                        theResultDescription = "File already exists.";
                        break;
                    case Result.COMMAND_FILE_NOT_FOUND:
                        theResultDescription = "File not found.";
                        break;
                    case Result.COMMAND_LANGUAGE_NOT_SET:
                        theResultDescription = "Language not set. Resources missing?";
                        break;
                    case Result.COMMAND_MODE_WRONG:
                        theResultDescription = "Wrong mode.";
                        break;
                    case Result.COMMAND_NOT_ENOUGH_NODES:
                        theResultDescription = "Not enough nodes available.";
                        break;
                    case Result.COMMAND_VERIFICATION_FAILED:
                        theResultDescription = "Verification failed.";
                        break;
                    case Result.COMMAND_EXECUTION_FAILED:
                        theResultDescription = "Execution failed.";
                        break;
                    case Result.DATABASE_ALREADY_CLOSED:
                        theResultDescription = "Database is already closed.";
                        break;
                    case Result.DATABASE_ALREADY_CREATED:
                        theResultDescription = "Database file is already existing.";
                        break;
                    case Result.DATABASE_ALREADY_OPENED:
                        theResultDescription = "Database is already open.";
                        break;
                    case Result.DATABASE_NOT_CLOSED:
                        theResultDescription = "Database could not be closed.";
                        break;
                    case Result.DATABASE_NOT_CREATED:
                        theResultDescription = "Database file was not created.";
                        break;
                    case Result.DATABASE_NOT_OPENED:
                        theResultDescription = "Database could not be opened.";
                        break;
                    case Result.DATABASE_RECORDSET_ALREADY_OPENED:
                        theResultDescription = "Recordset is already open.";
                        break;
                    case Result.DATABASE_RECORDSET_NOT_CREATED:
                        theResultDescription = "Recordset was not created.";
                        break;
                    case Result.DATABASE_RECORDSET_NOT_FOUND:
                        theResultDescription = "Recordset not found.";
                        break;
                    case Result.DATABASE_RECORDSET_NOT_OPENED:
                        theResultDescription = "Recordset could not be opened.";
                        break;
                    case Result.DATABASE_RECORDSET_NOT_UNIQUE:
                        theResultDescription = "Recordset is not unique.";
                        break;
                    case Result.DEVICE_BUSY:
                        theResultDescription = "Device busy.";
                        break;
                    // Like LASER_ON and NO_ERROR below, this text reports a state rather than a
                    // failed call. Results are not all errors.
                    case Result.DEVICE_IN_FAULT_STATE:
                        theResultDescription = "Device signals a fault state.";
                        break;
                    case Result.DEVICE_IN_WRONG_STATE:
                        theResultDescription = "Device is in wrong state.";
                        break;
                    // This gives the same text as SERIAL_DEVICE_NOT_CONNECTED further down. The
                    // two can only be told apart by the numeric MethodResult, not by the
                    // description.
                    case Result.DEVICE_NO_CONNECTION:
                        theResultDescription = "Device is not connected.";
                        break;
                    case Result.DEVICE_NOT_CALIBRATED:
                        theResultDescription = "Device is not calibrated.";
                        break;
                    case Result.DEVICE_TIMEOUT:
                        theResultDescription = "Device timeout.";
                        break;
                    case Result.DEVICE_WRONG_FIRMWARE:
                        theResultDescription = "Device uses a wrong firmware version.";
                        break;
                    case Result.FAILURE_LOAD_ALGORITHM_FILE:
                        theResultDescription = "Loading algorithm file failed.";
                        break;
                    case Result.FAILURE_LOAD_CORRECTION_FILE:
                        theResultDescription = "Device could not load correction file.";
                        break;
                    case Result.FAILURE_LOAD_PROGRAM_FILE:
                        theResultDescription = "Device could not load program file.";
                        break;
                    case Result.FUNCTION_ABORTED_BY_TIMEOUT:
                        theResultDescription = "Abort due to timeout.";
                        break;
                    case Result.FUNCTION_ABORTED_BY_USER:
                        theResultDescription = "Abort by user.";
                        break;
                    case Result.FUNCTION_CALL_FAILED:
                        theResultDescription = "Function call failed.";
                        break;
                    // This is the code that Begin, End and this method return from their catch
                    // blocks, so the caller may see it as a result of the bookkeeping itself.
                    case Result.FUNCTION_EXCEPTION_OCCURED:
                        theResultDescription = "Exception occurred.";
                        break;
                    case Result.FUNCTION_NOT_AVAILABLE:
                        theResultDescription = "Function not available.";
                        break;
                    case Result.IMAGING_MODEL_FILE_NOT_FOUND:
                        theResultDescription = "Model definition file not found.";
                        break;
                    case Result.IMAGING_MODEL_NOT_PREPROCESSED:
                        theResultDescription = "Model could not be preprocessed.";
                        break;
                    case Result.IMAGING_SELECTION_NOT_FOUND:
                        theResultDescription = "No selection was found to proceed.";
                        break;
                    case Result.LASER_OFF:
                        theResultDescription = "Laser is off.";
                        break;
                    // Paired with LASER_OFF above. Both describe the laser's present state.
                    case Result.LASER_ON:
                        theResultDescription = "Laser is on.";
                        break;
                    case Result.LASER_OUT_OF_RANGE:
                        theResultDescription = "Laser parameter is out of range.";
                        break;
                    // This is the only way the description becomes "No error."; the constructor
                    // and Begin leave it empty instead.
                    case Result.NO_ERROR:
                        theResultDescription = "No error.";
                        break;
                    case Result.PARAMETER_CONFIGURATION_UNKNOWN:
                        theResultDescription = "Parameter 'Configuration' unknown.";
                        break;
                    case Result.PARAMETER_DIALOGID_UNKNOWN:
                        theResultDescription = "Parameter 'DialogID' unknown.";
                        break;
                    case Result.PARAMETER_INDEX_UNKNOWN:
                        theResultDescription = "Parameter 'Index' unknown.";
                        break;
                    case Result.PARAMETER_MODE_UNKNOWN:
                        theResultDescription = "Parameter 'Mode' unknown.";
                        break;
                    // This is the general out-of-range text. LASER_OUT_OF_RANGE above has its own
                    // more specific wording.
                    case Result.PARAMETER_OUT_OF_RANGE:
                        theResultDescription = "Parameter out of range.";
                        break;
                    case Result.PARAMETER_SUBVERSION_UNKNOWN:
                        theResultDescription = "Parameter 'Subversion' unknown.";
                        break;
                    case Result.PARAMETER_TYPE_UNKNOWN:
                        theResultDescription = "Parameter 'Type' unknown.";
                        break;
                    case Result.PARAMETER_UNKNOWN:
                        theResultDescription = "Parameter unknown.";
                        break;
                    case Result.SERIAL_CHECKCOMMUNICATION_FAILED:
                        theResultDescription = "Communication-Check failed.";
                        break;
                    case Result.SERIAL_DEVICE_NOT_CONNECTED:
                        theResultDescription = "Device is not connected.";
                        break;
                    case Result.SERIAL_ERROR_CLOSE_PORT:
                        theResultDescription = "Port cannot be closed.";
                        break;
                    case Result.SERIAL_ERROR_OPEN_PORT:
                        theResultDescription = "Port cannot be opened.";
                        break;
                    case Result.SERIAL_ERROR_RECEIVE_COMMAND:
                        theResultDescription = "Error while receiving command.";
                        break;
                    case Result.SERIAL_ERROR_SEND_COMMAND:
                        theResultDescription = "Error while sending command.";
                        break;
                    case Result.SERIAL_ERROR_TIMEOUT:
                        theResultDescription = "Timeout reached.";
                        break;
                    case Result.SERIAL_INVALID_EOS_CHARACTERS_DETECTED:
                        theResultDescription = "Invalid EOS Characters detected.";
                        break;
                    // The text speaks of a timeout, but it is a different code from
                    // SERIAL_ERROR_TIMEOUT above, which reads "Timeout reached."
                    case Result.SERIAL_MAX_RETRIES_REACHED:
                        theResultDescription = "Timeout: No valid response from device received.";
                        break;
                    case Result.SERIAL_PORT_ALREADY_OPEN:
                        theResultDescription = "Port already open.";
                        break;
                    case Result.SERIAL_PORT_NOT_OPEN:
                        theResultDescription = "Port not open.";
                        break;
                    // This is the last listed case. Any Result not named above falls through to
                    // the default.
                    case Result.SERIAL_PORT_NOT_SUPPORTED:
                        theResultDescription = "Port not supported.";
                        break;
                    // Any Result value without its own case ends up here, including an integer
                    // cast to Result that matches no member. The switch therefore always assigns
                    // some non-empty text on the normal path.
                    default:
                        theResultDescription = "No description available.";
                        break;
                }
                // NO_ERROR here only means the lookup itself ran. It says nothing about theResult,
                // which may be any code.
                return Result.NO_ERROR;
            }
            catch (Exception ex)
            {
                // Same reporting format as in Begin and End.
                string exception = string.Format("Source:\n\t{0}\n\t{1}\n\nReason:\n\t{2}", ex.Source, ex.StackTrace, ex.Message);
                MessageBox.Show(exception, "Exception", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return Result.FUNCTION_EXCEPTION_OCCURED;
            }
        }

        #region Properties

        /// <summary>
        /// Name of method
        /// </summary>
        public string MethodName { get { return m_MethodName; } }

        /// <summary>
        /// Return value of method
        /// </summary>
        public int MethodResult { get { return (int)m_MethodResult; } }

        /// <summary>
        /// Result description of returned value
        /// </summary>
        public string MethodResultDescription { get { return m_ResultDescription; } }

        /// <summary>
        /// Execution time of method
        /// </summary>
        public Double MethodExecutionTime_ms { get { return m_ExecutionTime_ms; } }

        #endregion
    }
}
