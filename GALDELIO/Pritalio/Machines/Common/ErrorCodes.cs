/*
 * Groups controller error codes into one nested enum per controller generation, inside a static
 * class the attribute exposes to COM. Every member has an explicit number, so a raw controller
 * code can be cast straight to the matching nested enum; an undeclared number still casts but has
 * no name, and ToString returns its digits. The same number can mean different things in different
 * nested enums.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Pritalio.Machines.Common
{
	/// <summary>
	/// Contains error coded for all fields of smc controllers.
	/// </summary>
	[ComVisible(true)]
	public static class ErrorCodes
	{
		/// <summary>
		/// error codes for SMCU 4.0
		/// </summary>
		public enum SMCU4
		{
			/// <summary>
			/// -1 matches no controller code declared here and differs from the default value
			/// NoError = 0.
			/// </summary>
			Unknown = -1,
			NoError = 0,
			EEPROM = 104,
			Missing_Parameter = 107,
			FastStop = 110,
			Velocity_Max = 111,
			Velocity_Min = 112,
			UnknownCommand = 113,
			Acceleration_Max = 117,
			Acceleration_Min = 118,
			AxisNotAvailable = 121,
			AxisLimitSwitchXMin = 137,
			AxisLimitSwitchXMax = 138,
			AxisLimitSwitchYMin = 139,
			AxisLimitSwitchYMax = 140,
			AxisLimitSwitchZMin = 141,
			AxisLimitSwitchZMax = 142,
			EndPhase_Error = 162,
			LaserDiode_TemperatureError = 185,
			WrongCommandForNonInitializedMachine = 186,
			Spindle_MotorError = 187,
			Spindle_VoltageTooLow = 189,
			StepMotor_VoltageTooLow = 190,
			Voltage24V_Current = 191,
			ConnectionLost = 192,
			ReferencingNeeded = 193,
			HardwareFPGA = 194,
			Board_TemperatureTooHigh = 195,
			EndPhaseX_TemperatureTooHigh = 196,
			EndPhaseY_TemperatureTooHigh = 197,
			EndPhaseZ_TemperatureTooHigh = 198,
			EndPhaseHF_EC_TemperatureTooHigh = 199,
			EndPhaseClamp_TemperatureTooHigh = 200,
			MotorX_OverCurrent = 201,
			MotorY_OverCurrent = 202,
			MotorZ_OverCurrent = 203,
			Spindle_OverCurrent = 204,
			Clamp_OverCurrent = 205,
			Voltage24V_OverCurrent = 206,
			Clamp_Timeout = 207,
			ClampLimitClosed = 208,
			ClampLimitOpen = 209,
			MotorX_TemperatureTooHigh = 210,
			MotorY_TemperatureTooHigh = 211,
			Dispenser_TemperatureTooHigh = 212,
			ReferencingX_HomingFailed = 213,
			ReferencingY_HomingFailed = 214,
			ReferencingZ_HomingFailed = 215,
			ReferencingX_ReleasingFailed = 216,
			ReferencingY_ReleasingFailed = 217,
			ReferencingZ_ReleasingFailed = 218,
			FastStopActivated = 220,
			ExtensionBoard_Timeout = 221,
			HomingSwitchDetphLimiterFailed = 222,
			ReleasingSwitchDetphLimiterFailed = 223,
			DetphLimiterCommandFailed = 224,
			LaserCalibrationFailed = 225,
			LaserCommandFailed = 226,
			LaserController_Timeout = 227,
			LaserController = 228,
			LaserPowerDelayNotReached = 229,
			SafetyCircuitNegativePressure_NotOK = 230,
			SafetyCircuitCover_NotOK = 231,
			CompressedAir_NotOK = 232,
			LaserMountingPlate_TemperatureOutOfRange = 233,

			CommandInProgress = 999,
			ExtensionBoardReboot = 4001,

			/// <summary>
			/// Each laser member's value is 6000 plus the number in its name, e.g. LaserError23 =
			/// 6023.
			/// </summary>
			LaserError23 = 6023,
			LaserError24 = 6024,
			LaserError25 = 6025,
			LaserError33 = 6033,
			LaserError34 = 6034,
			LaserError35 = 6035,
			LaserError36 = 6036,
			LaserError45 = 6045,
			LaserError46 = 6046,
			LaserError48 = 6048,
			LaserError58 = 6058,
			LaserError71 = 6071,
			LaserError82 = 6082,
			LaserError83 = 6083,
			/// <summary>
			/// Declared out of numeric order; because every value is explicit, moving these lines
			/// would change no code.
			/// </summary>
			LaserError26 = 6026,
			LaserError38 = 6038,
			LaserError39 = 6039,

		};

		/// <summary>
		/// error codes for SMCU I
		/// </summary>
		public enum SMCUI
		{
			/// <summary>
			/// Only 0 and 109 are named; any other value cast to this type has no name.
			/// </summary>
			NoError = 0,
			Error109 = 109
		}

		/// <summary>
		/// error codes for SMCU II
		/// </summary>
		public enum SMCUII
		{
			/// <summary>
			/// Values here run from 28 to 710, and none of them reappears in SMCU4.
			/// </summary>
			NoError = 0,
			VCAPI_DEVICE_RESET = 28,
			VCAPI_CONNECTION_LOST = 30,
			ILLEGAL_STATE = 633,
			CRITICAL_CONNECTION_LOST = 701,
			FastStop = 710,

			/// <summary>
			/// Declared after 710, but its explicit 706 does not depend on position.
			/// </summary>
			LimitSwitchError = 706
		}

		/// <summary>
		/// error codes for SMCU III
		/// </summary>
		public enum SMCUIII
		{
			NoError = 0,
			EndStageX = 149,
			EndStageY = 150,
			EndStageZ = 151,	
			EndStageZ1 = 152,
			EndStageZ2 = 153,
			EndStageZ3 = 154,
			EndStageGeneral = 162,
			Spindle_MotorError = 187,
			Spindle_VoltageTooLow = 189,
			StepMotor_VoltageTooLow = 190,
			Plus24VMissing = 191,
			
			/// <summary>
			/// 137 to 140 repeat SMCU4's limit-switch numbers, and 162, 187, 189, 190 and 191 above
			/// also occur in SMCU4, partly under other names.
			/// </summary>
			AxisLimitSwitchXMin = 137,
			AxisLimitSwitchXMax = 138,
			AxisLimitSwitchYMin = 139,
			AxisLimitSwitchYMax = 140
		}
	}

}
