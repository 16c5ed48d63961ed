/*
 * Declares a second, standalone set of SMCU 4.0 error codes with explicit numbers. Most numbers
 * also appear in ErrorCodes.SMCU4, some under other names (0 is Info here, NoError there), while
 * 119, 120, 125 to 130, 173 and 188 exist only here. Casting an int between the two enums keeps
 * the number, and a number missing in the target type has no name.
 */
namespace GALDELIO.Pritalio.Machines.Common
{
	/// <summary>
	/// Smcu error codes for the version Zero (SMCU 4.0).
	/// </summary>
	public enum Smcu4ErrorCodes
	{
		Info = 0,
		ErrorInExternalDataStorage = 104,
		ParameterOrCoordinateMissing = 107,
		FastStop = 110,
		VelocityTooHigh = 111,
		VelocityTooLow = 112,
		AccelarationTooHigh = 117,
		AccelarationTooLow = 118,
		ResolutionTooHigh = 119,
		ResolutionTooLow = 120,
		AxisNotAvailable = 121,
		OutOfMovementRangeXMin = 125,
		OutOfMovementRangeXMax = 126,
		OutOfMovementRangeYMin = 127,
		OutOfMovementRangeYMax = 128,
		OutOfMovementRangeZMin = 129,
		OutOfMovementRangeZMax = 130,
		LimitSwitchXMin = 137,
		LimitSwitchXMax = 138,
		LimitSwitchYMin = 139,
		LimitSwitchYMax = 140,
		LimitSwitchZMin = 141,
		LimitSwitchZMax = 142,
		PowerAmplifierError = 162,
		TimeoutReadCommand = 173,
		WrongCommandForNonInitializedMachine = 186,
		SpindleError = 187,
		ParameterOutOfRange = 188,
		SpindleVoltageError = 189,
		SpindleMotorVoltageError = 190,
		Voltage24VError = 191,
		ConnectionLost = 192,
		AxisReferencingNeeded = 193,
	}
}
