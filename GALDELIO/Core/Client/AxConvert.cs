/*
 * Translates between the integer codes used on one side of the client and the enumerations in
 * IContracts.Enumerations, in both directions. Three methods read an integer and yield an enum:
 * return codes, information types and user levels. The other three read an enum and yield an
 * integer: sub versions, dialog IDs and dialog states. Each method hands the converted value back
 * through an out parameter and always returns Result.NO_ERROR, so the return value never tells
 * whether the input was recognized. Unrecognized inputs fall to a default case that writes a fixed
 * fallback value instead of throwing. The class holds no fields, so calls are independent of each
 * other and of their order.
 */
using System;
using System.Runtime.CompilerServices;

namespace GALDELIO.Core.Client
{
    /// <summary>
    /// Provides methods for converting the enum values to int.
    /// </summary>
    public class AxConvert
    {
        #region Public Methods

        /// <summary>
        /// Convertes the return code to an enum value and returns it.
        /// </summary>
        /// <param name="theAxReturnCode">The return code.</param>
        /// <param name="theResult">Reference to the return value.out</param>
        /// <returns>The result of the conversion</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IContracts.Enumerations.Result AxReturnCodeToEnum(int theAxReturnCode, out IContracts.Enumerations.Result theResult)
        {
            // The out parameter starts at FUNCTION_CALL_FAILED, the same value the default case
            // writes. Every path through the switch therefore ends with theResult holding a Result
            // member, as C# requires before the method returns.
            theResult = IContracts.Enumerations.Result.FUNCTION_CALL_FAILED;

            // Codes are grouped by thousands: 1xxx for COMMAND_ results, 2xxx for DATABASE_, 3xxx
            // for DEVICE_, and 4xxx for load failures and the FUNCTION_ and ALGORITHM_ results.
            // Then 5xxx is IMAGING_, 6xxx LASER_, 7xxx PARAMETER_ and 8xxx SERIAL_. Within a group
            // the codes mostly step by 10, with a jump of 100 to start a subgroup such as 2100 for
            // the record set results.
            switch (theAxReturnCode)
            {
                // -1 is the only negative code handled here and maps to FUNCTION_NOT_AVAILABLE;
                // every other negative value reaches the default case.
                case -1:
                    theResult = IContracts.Enumerations.Result.FUNCTION_NOT_AVAILABLE;
                    break;
                // 0 is the only input that sets theResult to NO_ERROR, although NO_ERROR is also
                // what the method returns for every input.
                case 0:
                    theResult = IContracts.Enumerations.Result.NO_ERROR;
                    break;
                case 1000:
                    theResult = IContracts.Enumerations.Result.COMMAND_ABORTED;
                    break;
                // For the thread results the hundreds digit picks the thread (1 communication, 2
                // console update, 4 fault monitoring). The tens digit picks the outcome: 0 not
                // started, 1 not stopped, 2 timeout. For example, 1210 gives
                // COMMAND_CONSOLEUPDATETHREAD_NOT_STOPPED.
                case 1100:
                    theResult = IContracts.Enumerations.Result.COMMAND_COMMUNICATIONTHREAD_NOT_STARTED;
                    break;
                case 1110:
                    theResult = IContracts.Enumerations.Result.COMMAND_COMMUNICATIONTHREAD_NOT_STOPPED;
                    break;
                case 1120:
                    theResult = IContracts.Enumerations.Result.COMMAND_COMMUNICATIONTHREAD_TIMEOUT;
                    break;
                case 1200:
                    theResult = IContracts.Enumerations.Result.COMMAND_CONSOLEUPDATETHREAD_NOT_STARTED;
                    break;
                case 1210:
                    theResult = IContracts.Enumerations.Result.COMMAND_CONSOLEUPDATETHREAD_NOT_STOPPED;
                    break;
                case 1220:
                    theResult = IContracts.Enumerations.Result.COMMAND_CONSOLEUPDATETHREAD_TIMEOUT;
                    break;
                // 1300 sits between the thread triplets and does not follow their pattern. The
                // hundreds from 1500 to 1900 each hold separate command results for files,
                // language, mode, node count, verification and execution.
                case 1300:
                    theResult = IContracts.Enumerations.Result.COMMAND_CONTROL_NOT_INITIALIZED;
                    break;
                case 1400:
                    theResult = IContracts.Enumerations.Result.COMMAND_FAULTMONITORINGTHREAD_NOT_STARTED;
                    break;
                case 1410:
                    theResult = IContracts.Enumerations.Result.COMMAND_FAULTMONITORINGTHREAD_NOT_STOPPED;
                    break;
                case 1420:
                    theResult = IContracts.Enumerations.Result.COMMAND_FAULTMONITORINGTHREAD_TIMEOUT;
                    break;
                case 1500:
                    theResult = IContracts.Enumerations.Result.COMMAND_FILE_ALREADY_EXISTS;
                    break;
                case 1510:
                    theResult = IContracts.Enumerations.Result.COMMAND_FILE_NOT_FOUND;
                    break;
                case 1600:
                    theResult = IContracts.Enumerations.Result.COMMAND_LANGUAGE_NOT_SET;
                    break;
                case 1700:
                    theResult = IContracts.Enumerations.Result.COMMAND_MODE_WRONG;
                    break;
                case 1800:
                    theResult = IContracts.Enumerations.Result.COMMAND_NOT_ENOUGH_NODES;
                    break;
                case 1900:
                    theResult = IContracts.Enumerations.Result.COMMAND_VERIFICATION_FAILED;
                    break;
                case 1910:
                    theResult = IContracts.Enumerations.Result.COMMAND_EXECUTION_FAILED;
                    break;
                // The DATABASE_ group lists database states at 2000 to 2050 in steps of 10 and
                // record set states at 2100 to 2140. A code such as 2060 or 2150 is not listed and
                // becomes FUNCTION_CALL_FAILED.
                case 2000:
                    theResult = IContracts.Enumerations.Result.DATABASE_ALREADY_CLOSED;
                    break;
                case 2010:
                    theResult = IContracts.Enumerations.Result.DATABASE_ALREADY_CREATED;
                    break;
                case 2020:
                    theResult = IContracts.Enumerations.Result.DATABASE_ALREADY_OPENED;
                    break;
                case 2030:
                    theResult = IContracts.Enumerations.Result.DATABASE_NOT_CLOSED;
                    break;
                case 2040:
                    theResult = IContracts.Enumerations.Result.DATABASE_NOT_CREATED;
                    break;
                case 2050:
                    theResult = IContracts.Enumerations.Result.DATABASE_NOT_OPENED;
                    break;
                case 2100:
                    theResult = IContracts.Enumerations.Result.DATABASE_RECORDSET_ALREADY_OPENED;
                    break;
                case 2110:
                    theResult = IContracts.Enumerations.Result.DATABASE_RECORDSET_NOT_CREATED;
                    break;
                case 2120:
                    theResult = IContracts.Enumerations.Result.DATABASE_RECORDSET_NOT_FOUND;
                    break;
                case 2130:
                    theResult = IContracts.Enumerations.Result.DATABASE_RECORDSET_NOT_OPENED;
                    break;
                case 2140:
                    theResult = IContracts.Enumerations.Result.DATABASE_RECORDSET_NOT_UNIQUE;
                    break;
                // DEVICE_ codes run from 3000 to 3060 in steps of 10 with no gaps, so every such
                // value up to 3060 has its own member.
                case 3000:
                    theResult = IContracts.Enumerations.Result.DEVICE_BUSY;
                    break;
                case 3010:
                    theResult = IContracts.Enumerations.Result.DEVICE_IN_FAULT_STATE;
                    break;
                case 3020:
                    theResult = IContracts.Enumerations.Result.DEVICE_IN_WRONG_STATE;
                    break;
                case 3030:
                    theResult = IContracts.Enumerations.Result.DEVICE_NO_CONNECTION;
                    break;
                case 3040:
                    theResult = IContracts.Enumerations.Result.DEVICE_NOT_CALIBRATED;
                    break;
                case 3050:
                    theResult = IContracts.Enumerations.Result.DEVICE_TIMEOUT;
                    break;
                case 3060:
                    theResult = IContracts.Enumerations.Result.DEVICE_WRONG_FIRMWARE;
                    break;
                // 4000 to 4020 are the file load failures, 4100 to 4130 are the FUNCTION_ results,
                // and 4200 is the only ALGORITHM_ code.
                case 4000:
                    theResult = IContracts.Enumerations.Result.FAILURE_LOAD_ALGORITHM_FILE;
                    break;
                case 4010:
                    theResult = IContracts.Enumerations.Result.FAILURE_LOAD_CORRECTION_FILE;
                    break;
                case 4020:
                    theResult = IContracts.Enumerations.Result.FAILURE_LOAD_PROGRAM_FILE;
                    break;
                case 4100:
                    theResult = IContracts.Enumerations.Result.FUNCTION_ABORTED_BY_TIMEOUT;
                    break;
                case 4110:
                    theResult = IContracts.Enumerations.Result.FUNCTION_ABORTED_BY_USER;
                    break;
                // 4120 maps to FUNCTION_CALL_FAILED, the same member the default case produces. A
                // caller reading theResult therefore cannot tell a reported 4120 from an unlisted
                // code such as 4121 or 9999.
                case 4120:
                    theResult = IContracts.Enumerations.Result.FUNCTION_CALL_FAILED;
                    break;
                case 4130:
                    theResult = IContracts.Enumerations.Result.FUNCTION_EXCEPTION_OCCURED;
                    break;
                case 4200:
                    theResult = IContracts.Enumerations.Result.ALGORITHM_EXECUTION_NOT_POSSIBLE;
                    break;
                // IMAGING_ codes are 5000, 5010 and 5020; any later value in the 5xxx range falls
                // to the default case.
                case 5000:
                    theResult = IContracts.Enumerations.Result.IMAGING_MODEL_FILE_NOT_FOUND;
                    break;
                case 5010:
                    theResult = IContracts.Enumerations.Result.IMAGING_MODEL_NOT_PREPROCESSED;
                    break;
                case 5020:
                    theResult = IContracts.Enumerations.Result.IMAGING_SELECTION_NOT_FOUND;
                    break;
                // 6000 to 6020 form the LASER_ group. LASER_ON and LASER_OFF come out through
                // theResult in the same way as every other member.
                case 6000:
                    theResult = IContracts.Enumerations.Result.LASER_ON;
                    break;
                case 6010:
                    theResult = IContracts.Enumerations.Result.LASER_OFF;
                    break;
                case 6020:
                    theResult = IContracts.Enumerations.Result.LASER_OUT_OF_RANGE;
                    break;
                // 7000 to 7060 cover an out-of-range parameter and unknown configuration, dialog,
                // index, mode, sub version and type values. 7100 and 7110 form a separate pair for
                // unknown and unsupported parameters.
                case 7000:
                    theResult = IContracts.Enumerations.Result.PARAMETER_OUT_OF_RANGE;
                    break;
                case 7010:
                    theResult = IContracts.Enumerations.Result.PARAMETER_CONFIGURATION_UNKNOWN;
                    break;
                case 7020:
                    theResult = IContracts.Enumerations.Result.PARAMETER_DIALOGID_UNKNOWN;
                    break;
                case 7030:
                    theResult = IContracts.Enumerations.Result.PARAMETER_INDEX_UNKNOWN;
                    break;
                case 7040:
                    theResult = IContracts.Enumerations.Result.PARAMETER_MODE_UNKNOWN;
                    break;
                case 7050:
                    theResult = IContracts.Enumerations.Result.PARAMETER_SUBVERSION_UNKNOWN;
                    break;
                case 7060:
                    theResult = IContracts.Enumerations.Result.PARAMETER_TYPE_UNKNOWN;
                    break;
                case 7100:
                    theResult = IContracts.Enumerations.Result.PARAMETER_UNKNOWN;
                    break;
                case 7110:
                    theResult = IContracts.Enumerations.Result.PARAMETER_NOT_SUPPORTED;
                    break;
                // SERIAL_ codes fill four subgroups: 8000 and 8010 for connection checks, 8100 to
                // 8140 for port and transfer errors, 8200 and 8210 for EOS characters and retries,
                // and 8300 to 8320 for port state.
                case 8000:
                    theResult = IContracts.Enumerations.Result.SERIAL_CHECKCOMMUNICATION_FAILED;
                    break;
                case 8010:
                    theResult = IContracts.Enumerations.Result.SERIAL_DEVICE_NOT_CONNECTED;
                    break;
                case 8100:
                    theResult = IContracts.Enumerations.Result.SERIAL_ERROR_CLOSE_PORT;
                    break;
                case 8110:
                    theResult = IContracts.Enumerations.Result.SERIAL_ERROR_OPEN_PORT;
                    break;
                case 8120:
                    theResult = IContracts.Enumerations.Result.SERIAL_ERROR_RECEIVE_COMMAND;
                    break;
                case 8130:
                    theResult = IContracts.Enumerations.Result.SERIAL_ERROR_SEND_COMMAND;
                    break;
                case 8140:
                    theResult = IContracts.Enumerations.Result.SERIAL_ERROR_TIMEOUT;
                    break;
                case 8200:
                    theResult = IContracts.Enumerations.Result.SERIAL_INVALID_EOS_CHARACTERS_DETECTED;
                    break;
                case 8210:
                    theResult = IContracts.Enumerations.Result.SERIAL_MAX_RETRIES_REACHED;
                    break;
                case 8300:
                    theResult = IContracts.Enumerations.Result.SERIAL_PORT_ALREADY_OPEN;
                    break;
                case 8310:
                    theResult = IContracts.Enumerations.Result.SERIAL_PORT_NOT_OPEN;
                    break;
                case 8320:
                    theResult = IContracts.Enumerations.Result.SERIAL_PORT_NOT_SUPPORTED;
                    break;
                // Every integer not listed above, including 1 and gaps inside a group such as
                // 1005, lands here and becomes FUNCTION_CALL_FAILED. For example, 3070 gives
                // FUNCTION_CALL_FAILED while 3060 gives DEVICE_WRONG_FIRMWARE.
                default:
                    theResult = IContracts.Enumerations.Result.FUNCTION_CALL_FAILED;
                    break;
            }

            // The return value is fixed at NO_ERROR for every input, including unlisted codes.
            // Callers must read theResult to learn the outcome, because the return value alone
            // reports success even for 9999.
            return IContracts.Enumerations.Result.NO_ERROR;
        }

        /// <summary>
        /// Converts the information type to an enum value and returns it.
        /// </summary>
        /// <param name="theAxInfoType">The information type</param>
        /// <param name="theInfoType">Reference to the return value.out</param>
        /// <returns>The result of the conversion</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IContracts.Enumerations.Result AxInfoTypeToEnum(int theAxInfoType, out IContracts.Enumerations.Type.InfoType theInfoType)
        {
            // Starts at INFORMATION, which is also the fallback the default case writes.
            theInfoType = IContracts.Enumerations.Type.InfoType.INFORMATION;

            // Info types step by 10 from 10 to 60. Each maps to one InfoType member in the order
            // ERROR, FAULT, WARNING, STATUS, INFORMATION, RESPONSE.
            switch (theAxInfoType)
            {
                case 10:
                    theInfoType = IContracts.Enumerations.Type.InfoType.ERROR;
                    break;
                case 20:
                    theInfoType = IContracts.Enumerations.Type.InfoType.FAULT;
                    break;
                case 30:
                    theInfoType = IContracts.Enumerations.Type.InfoType.WARNING;
                    break;
                case 40:
                    theInfoType = IContracts.Enumerations.Type.InfoType.STATUS;
                    break;
                // 50 maps to INFORMATION explicitly, the same value the default case gives. After
                // the call, INFORMATION can mean either 50 or an unrecognized number such as 0 or
                // 55.
                case 50:
                    theInfoType = IContracts.Enumerations.Type.InfoType.INFORMATION;
                    break;
                case 60:
                    theInfoType = IContracts.Enumerations.Type.InfoType.RESPONSE;
                    break;
                // Any value other than 10, 20, 30, 40, 50 and 60 becomes INFORMATION instead of
                // being rejected. For example, 45 gives INFORMATION, not WARNING or STATUS.
                default:
                    theInfoType = IContracts.Enumerations.Type.InfoType.INFORMATION;
                    break;
            }
            // Returns NO_ERROR regardless of theAxInfoType, so the return value never signals an
            // unknown type.
            return IContracts.Enumerations.Result.NO_ERROR;
        }

        /// <summary>
        /// Converts the user level to an enum value and returns it.
        /// </summary>
        /// <param name="theAxUserLevel">The user level as integer</param>
        /// <param name="theUserLevel">Reference to the return value.out</param> 
        /// <returns>The result of the conversion</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IContracts.Enumerations.Result AxUserlevelToEnum(int theAxUserLevel, out IContracts.Enumerations.UserLevel theUserLevel)
        {
            // DEFAULT is both the starting value and the fallback for any level outside 1 to 9.
            theUserLevel = IContracts.Enumerations.UserLevel.DEFAULT;

            // Levels 1 to 9 map one to one onto LEVEL_1 to LEVEL_9. Each value has its own case,
            // so a tenth level needs both a new case and a matching UserLevel member.
            switch (theAxUserLevel)
            {
                case 1:
                    theUserLevel = IContracts.Enumerations.UserLevel.LEVEL_1;
                    break;
                case 2:
                    theUserLevel = IContracts.Enumerations.UserLevel.LEVEL_2;
                    break;
                case 3:
                    theUserLevel = IContracts.Enumerations.UserLevel.LEVEL_3;
                    break;
                case 4:
                    theUserLevel = IContracts.Enumerations.UserLevel.LEVEL_4;
                    break;
                case 5:
                    theUserLevel = IContracts.Enumerations.UserLevel.LEVEL_5;
                    break;
                case 6:
                    theUserLevel = IContracts.Enumerations.UserLevel.LEVEL_6;
                    break;
                case 7:
                    theUserLevel = IContracts.Enumerations.UserLevel.LEVEL_7;
                    break;
                case 8:
                    theUserLevel = IContracts.Enumerations.UserLevel.LEVEL_8;
                    break;
                case 9:
                    theUserLevel = IContracts.Enumerations.UserLevel.LEVEL_9;
                    break;
                // 0, 10, negative numbers and every other value outside 1 to 9 yield DEFAULT. For
                // example, 0 gives DEFAULT while 9 gives LEVEL_9.
                default:
                    theUserLevel = IContracts.Enumerations.UserLevel.DEFAULT;
                    break;
            }
            // Always returns NO_ERROR, so an out-of-range level shows only as theUserLevel being
            // DEFAULT.
            return IContracts.Enumerations.Result.NO_ERROR;
        }

        /// <summary>
        /// Converts the sub version to an enum value and returns it.
        /// </summary>
        /// <param name="theSubVersion">The sub version</param>
        /// <param name="theAxSubVersion">Reference to the return value.out</param> 
        /// <returns>The result of the conversion</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IContracts.Enumerations.Result EnumToAxSubVersion(IContracts.Enumerations.SubVersion theSubVersion, out int theAxSubVersion)
        {
            // Here the conversion runs from the enum to an integer. theAxSubVersion starts at 0,
            // the value the default case also writes.
            theAxSubVersion = 0;

            // Sub version numbers are 0, 1 and 2 for VIRTUALMACHINE, HAL and CLIENT. The rest are
            // multiples of 10 from 10 to 120, plus DEVICE_FIRMWARE at 121 directly after DEVICE.
            switch (theSubVersion)
            {
                // VIRTUALMACHINE maps to 0, the same number the default case produces. A receiver
                // of 0 cannot tell VIRTUALMACHINE from a SubVersion value not listed here.
                case IContracts.Enumerations.SubVersion.VIRTUALMACHINE:
                    theAxSubVersion = 0;
                    break;
                case IContracts.Enumerations.SubVersion.HAL:
                    theAxSubVersion = 1;
                    break;
                case IContracts.Enumerations.SubVersion.CLIENT:
                    theAxSubVersion = 2;
                    break;
                case IContracts.Enumerations.SubVersion.SERIES:
                    theAxSubVersion = 10;
                    break;
                case IContracts.Enumerations.SubVersion.CHASSIS:
                    theAxSubVersion = 20;
                    break;
                case IContracts.Enumerations.SubVersion.SOFTWARE:
                    theAxSubVersion = 30;
                    break;
                case IContracts.Enumerations.SubVersion.HEAD_SOFTWARE:
                    theAxSubVersion = 40;
                    break;
                case IContracts.Enumerations.SubVersion.LASER:
                    theAxSubVersion = 50;
                    break;
                case IContracts.Enumerations.SubVersion.HEAD_SERIAL:
                    theAxSubVersion = 60;
                    break;
                case IContracts.Enumerations.SubVersion.BOARD_SERIAL:
                    theAxSubVersion = 70;
                    break;
                case IContracts.Enumerations.SubVersion.DIODE1_SERIAL:
                    theAxSubVersion = 80;
                    break;
                case IContracts.Enumerations.SubVersion.DIODE2_SERIAL:
                    theAxSubVersion = 90;
                    break;
                case IContracts.Enumerations.SubVersion.POWERSUPPLY_SERIAL:
                    theAxSubVersion = 100;
                    break;
                case IContracts.Enumerations.SubVersion.VENDOR_INFO:
                    theAxSubVersion = 110;
                    break;
                case IContracts.Enumerations.SubVersion.DEVICE:
                    theAxSubVersion = 120;
                    break;
                case IContracts.Enumerations.SubVersion.DEVICE_FIRMWARE:
                    theAxSubVersion = 121;
                    break;
                // Reached by any SubVersion member not listed above and by integers cast to
                // SubVersion that match no member, since a C# enum variable can hold values
                // outside its named members.
                default:
                    theAxSubVersion = 0;
                    break;
            }

            // NO_ERROR is returned for every input, including values that fell to the default
            // case.
            return IContracts.Enumerations.Result.NO_ERROR;
        }

        /// <summary>
        /// Converts the dialog ID to an enum value and returns it.
        /// </summary>
        /// <param name="theDialogID">The dialog ID</param>
        /// <param name="theAxDialogID">Reference to the return value.out</param> 
        /// <returns>The result of the conversion</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IContracts.Enumerations.Result EnumToAxDialogID(IContracts.Enumerations.ID.DialogID theDialogID, out int theAxDialogID)
        {
            // theAxDialogID starts at 0, which no listed dialog uses, so 0 after the call means
            // this switch did not match the dialog.
            theAxDialogID = 0;

            // Each multiple of 1000 from 1000 to 15000 belongs to exactly one dialog, and the
            // configuration dialogs other than general fill out the 3000 block as 3030, 3040 and
            // 3050. The cases are not in numeric order, so check the whole list before reusing a
            // number.
            switch (theDialogID)
            {
                case IContracts.Enumerations.ID.DialogID.CURRENT_SETTINGS:
                    theAxDialogID = 6000;
                    break;
                case IContracts.Enumerations.ID.DialogID.CONFIGURATION_HAL:
                    theAxDialogID = 3040;
                    break;
                case IContracts.Enumerations.ID.DialogID.CONFIGURATION_GENERAL:
                    theAxDialogID = 3000;
                    break;
                case IContracts.Enumerations.ID.DialogID.CONFIGURATION_FILTER:
                    theAxDialogID = 3030;
                    break;
                case IContracts.Enumerations.ID.DialogID.CONFIGURATION_IMAGING:
                    theAxDialogID = 3050;
                    break;
                case IContracts.Enumerations.ID.DialogID.SERIAL_PORT_MONITOR:
                    theAxDialogID = 13000;
                    break;
                case IContracts.Enumerations.ID.DialogID.DIAGNOSTICS:
                    theAxDialogID = 7000;
                    break;
                case IContracts.Enumerations.ID.DialogID.CALIBRATION_GENERAL:
                    theAxDialogID = 1000;
                    break;
                case IContracts.Enumerations.ID.DialogID.CONSOLE:
                    theAxDialogID = 4000;
                    break;
                case IContracts.Enumerations.ID.DialogID.STATISTICS:
                    theAxDialogID = 14000;
                    break;
                case IContracts.Enumerations.ID.DialogID.MASKING:
                    theAxDialogID = 10000;
                    break;
                case IContracts.Enumerations.ID.DialogID.GRAPHICS:
                    theAxDialogID = 9000;
                    break;
                case IContracts.Enumerations.ID.DialogID.NODE_STATES:
                    theAxDialogID = 11000;
                    break;
                case IContracts.Enumerations.ID.DialogID.VISION:
                    theAxDialogID = 15000;
                    break;
                case IContracts.Enumerations.ID.DialogID.OPERATOR:
                    theAxDialogID = 12000;
                    break;
                case IContracts.Enumerations.ID.DialogID.INSPECTION:
                    theAxDialogID = 8000;
                    break;
                case IContracts.Enumerations.ID.DialogID.CONTROL:
                    theAxDialogID = 5000;
                    break;
                case IContracts.Enumerations.ID.DialogID.CLIENTTEST:
                    theAxDialogID = 2000;
                    break;
                // Unlisted dialogs yield 0, as does a DialogID cast from an integer with no named
                // member.
                default:
                    theAxDialogID = 0;
                    break;
            }

            // Returns NO_ERROR even when theAxDialogID was left at 0.
            return IContracts.Enumerations.Result.NO_ERROR;
        }

        /// <summary>
        /// Converts the dialog state to an enum value and returns it.
        /// </summary>
        /// <param name="theState">The state.</param>
        /// <param name="theAxState">Reference to the return value.out</param> 
        /// <returns>The result of the conversion</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IContracts.Enumerations.Result EnumToAxState(IContracts.Enumerations.State.DialogState theState, out int theAxState)
        {
            // 0 is both the start value and the fallback, and neither listed state maps to it.
            theAxState = 0;

            // SHOW becomes 3000 and HIDE becomes 3001, so the two states differ only in the last
            // digit; any other DialogState value gives 0.
            switch (theState)
            {
                case IContracts.Enumerations.State.DialogState.HIDE:
                    theAxState = 3001;
                    break;
                case IContracts.Enumerations.State.DialogState.SHOW:
                    theAxState = 3000;
                    break;
                default:
                    theAxState = 0;
                    break;
            }

            // As in the other methods, the return value is NO_ERROR for every input, so only
            // theAxState shows whether the state was recognized.
            return IContracts.Enumerations.Result.NO_ERROR;
        }

        #endregion Public Methods
    }
}
