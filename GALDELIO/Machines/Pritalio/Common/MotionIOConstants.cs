/*
 * Maps integer return codes from the MotionIO C API to the application's Result values and defines
 * enums for that API's event codes, system types, buffer types, event types, pen states and
 * working modes. ConvertMotionIOReturnValue is the only method; the enums are plain value tables
 * whose numbers are used as given. Declared numbers can be relied on, while implicitly numbered
 * members depend on their order.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

using GALDELIO.Core.Client.IContracts.Enumerations;

namespace GALDELIO.Machines.Pritalio.Common
{
    /// <summary>
    /// This class parses the values of all constant fields defined in the MotionIO C-API.
    /// </summary>
    [SuppressMessage("Microsoft.Maintainability", "CA1707:IdentifiersShouldNotContainUnderscores")]
    [ComVisible(false)]
    public static class MotionIOConstants
    {
        [MethodImpl(MethodImplOptions.NoInlining), ComVisible(false)]
        public static Result ConvertMotionIOReturnValue(int theReturnCode)
        {
            // Any non-negative code counts as success, so positive values such as 5 also map to OK
            // and never reach the switch.
            if (theReturnCode >= 0)
            {
                return Result.OK;
            }
            // A negative code is cast to the enum even if it is not declared; for example, -42 is
            // a valid cast and falls to default.
            MotionIOReturnValues theReturnValue = (MotionIOReturnValues)theReturnCode;

            switch (theReturnValue)
            {
                case MotionIOReturnValues.MIO_ERR_AXIS_NOT_AVAILABLE:
                    return Result.Axis_Not_Available;
                case MotionIOReturnValues.MIO_ERR_ERROR_STATE:
                    return Result.Pritalio_ErrorState;
                case MotionIOReturnValues.MIO_ERR_FUNCTION_FAILED:
                    return Result.MioFunctionFailed;
                case MotionIOReturnValues.MIO_ERR_INVALID_PARAM:
                    return Result.Parameter_Fatal;
                case MotionIOReturnValues.MIO_ERR_NOT_CONNECTED:
                    return Result.Pritalio_NotConnected;
                // NOT_IMPLEMENTED maps to the generic Result.Unknown rather than a result of its
                // own.
                case MotionIOReturnValues.MIO_ERR_NOT_IMPLEMENTED:
                    return Result.Unknown;
                case MotionIOReturnValues.MIO_ERR_NOT_INITIALIZED:
                    return Result.Pritalio_Device_NotInitialized;
                case MotionIOReturnValues.MIO_ERR_OK:
                    return Result.OK;
                case MotionIOReturnValues.MIO_ERR_TIMEOUT:
                    return Result.MioTimeout;
                case MotionIOReturnValues.MIO_ERR_UNKNOWN:
                    return Result.UnspecifiedErrorFromDriver;
                // -9999 and every undeclared negative code give MioUnknownError, whereas -1 gives
                // UnspecifiedErrorFromDriver.
                case MotionIOReturnValues.MIO_ERR_UNKNOWN_VALUE:
                default:
                    return Result.MioUnknownError;
            }
        }

        [ComVisible(false)]
        public enum SMCU4EventCodes
        {
            // consumable events
            DISPENSER_REMOVED = 2000,
            DISPENSER_MOUNTED = 2001,

            // pressure events
            COVER_OPENED = 1051,
            COVER_CLOSED = 1052,
            PRESSURE_OK = 1061,
            PRESSURE_LOW = 1062,
        }

        [ComVisible(false)]
        public enum SystemType
        {
            /// <summary>
            /// Only these two system types are named; other integers can still be cast to this
            /// enum.
            /// </summary>
            SMCU2 = 5,
            SMCU4 = 9,
        }


        [ComVisible(false)]
        public enum MotionIOReturnValues
        {
            MIO_ERR_UNKNOWN_VALUE = -9999,
            MIO_ERR_OK = 0,
            MIO_ERR_UNKNOWN = -1,
            MIO_ERR_INVALID_PARAM = -2,
            MIO_ERR_TIMEOUT = -3,
            MIO_ERR_NOT_CONNECTED = -4,
            MIO_ERR_NOT_IMPLEMENTED = -5,
            MIO_ERR_ERROR_STATE = -6,
            MIO_ERR_FUNCTION_FAILED = -7,
            MIO_ERR_AXIS_NOT_AVAILABLE = -8,
            MIO_ERR_NOT_INITIALIZED = -9
        }

        //*********************************************************************
        // Enum BufferType
        //*********************************************************************
        [ComVisible(false)]
        public enum BufferType
        {
            /// <summary>
            /// Send is 0 and Input is 3; values 1 and 2 have no name.
            /// </summary>
            Send = 0,
            Input = 3
        }


        //*********************************************************************
        // Enum EventTypes
        //*********************************************************************
        [ComVisible(false)]
        public enum EventTypes
        {
            /// <summary>
            /// Only ERROR is numbered explicitly; the rest count up, so CONTROLLER is 1 and INFO is
            /// 7, and inserting a member shifts every later value.
            /// </summary>
            ERROR = 0,
            CONTROLLER,
            TRANSACTION,
            DLGSELECTCHANNEL,
            DLGCVINFO,
            DLGCONFIGURATION,
            WARNING,
            INFO
        }

        [ComVisible(false)]
        public enum PenState
        {
            /// <summary>
            /// Because UNKNOWN is -1, the implicit numbering makes UP 0 and DOWN 1.
            /// </summary>
            UNKNOWN = -1,
            UP,
            DOWN,
        }

        [ComVisible(false)]
        public enum WorkingMode
        {
            DRILLING = 0,
            MILLING  = 1
        }

    }
}
