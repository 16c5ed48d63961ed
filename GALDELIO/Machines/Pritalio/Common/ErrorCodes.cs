/*
 * Groups three enums of numeric error codes inside a static class, one per error source family;
 * the enums overlap in names such as NoError and FastStop but carry different numbers.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.Common
{
    [ComVisible(true)]
    public static class ErrorCodes
    {
        public enum SMCU4
        {
            /// <summary>
            /// Unknown is -1 so it can never collide with NoError at 0 or any positive code.
            /// </summary>
            Unknown = -1,
            NoError = 0,
            /// <summary>
            /// The numbers are sparse, so casting an unlisted integer yields an unnamed value
            /// rather than failing.
            /// </summary>
            FastStop = 110,
            AxisLimitSwitchXMin = 137,
            AxisLimitSwitchXMax = 138,
            AxisLimitSwitchYMin = 139,
            AxisLimitSwitchYMax = 140,
            AxisLimitSwitchZMin = 141,
            AxisLimitSwitchZMax = 142,
            EndPhase_Error = 162,
            WrongCommandForNonInitializedMachine = 186,
            Spindle_MotorError = 187,
            Spindle_VoltageTooLow = 189,
            StepMotor_VoltageTooLow = 190,
            ConnectionLost = 192,
            ReferencingNeeded = 193,

            Board_TemperatureTooHigh = 195,
            EndPhaseX_TemperatureTooHigh = 196,
            EndPhaseY_TemperatureTooHigh = 197,
            EndPhaseZ_TemperatureTooHigh = 198,
            EndPhaseHF_EC_TemperatureTooHigh = 199,
            EndPhaseClamp_TemperatureTooHigh = 200,

            /// <summary>
            /// The over-current codes 201 to 206 follow on directly from the temperature codes 195
            /// to 200.
            /// </summary>
            MotorX_OverCurrent = 201,
            MotorY_OverCurrent = 202,
            MotorZ_OverCurrent = 203,
            Spindle_OverCurrent = 204,
            Clamp_OverCurrent = 205,
            Voltage24V_OverCurrent = 206,

            ReferencingX_HomingFailed = 213,
            ReferencingY_HomingFailed = 214,
            ReferencingZ_HomingFailed = 215,
            ReferencingX_ReleasingFailed = 216,
            ReferencingY_ReleasingFailed = 217,
            ReferencingZ_ReleasingFailed = 218,

            FastStopActivated = 219,
        }

        /// <summary>
        /// Only one code besides NoError is named here.
        /// </summary>
        public enum SMCUI
        {
            NoError = 0,
            Error109 = 109,
        }

        public enum SMCUII
        {
            NoError = 0,

            VCAPI_DEVICE_RESET = 28,
            VCAPI_CONNECTION_LOST = 30,
            CRITICAL_CONNECTION_LOST = 701,
            /// <summary>
            /// 710 is listed before 706; the order of members has no effect on their values.
            /// </summary>
            FastStop = 710,
            LimitSwitchError = 706,
        }
    }
}
