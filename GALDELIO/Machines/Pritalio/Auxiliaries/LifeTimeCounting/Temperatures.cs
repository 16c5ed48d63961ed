namespace GALDELIO.Machines.Pritalio.Auxiliaries.LifeTimeCounting
{
	/// <summary>
	/// a simple list of all the values we need to read -- out from the cpu onboard sensors.
	/// </summary>
	/// <remarks>as this enum comes from the GALDELIO PritalioC100 namespace-scope, it there can also be compared as integer</remarks>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum Temperatures
	{
		/// <summary>
		/// Unknown is 0 and each sensor then takes three consecutive values for Min, Max and
		/// Current, so MotorX is 1 to 3 and EndStageClamp is 28 to 30. The numbers may be compared
		/// as integers, so keep this order intact.
		/// </summary>
		Unknown = 0,
		MotorXMin,
		MotorXMax,
		MotorXCurrent,
		MotorYMin,
		MotorYMax,
		MotorYCurrent,
		MotorZMin,
		MotorZMax,
		MotorZCurrent,
		DispenserMin,
		DispenserMax,
		DispenserCurrent,
		BoardMin,
		BoardMax,
		BoardCurrent,
		EndStageXMin,
		EndStageXMax,
		EndStageXCurrent,
		EndStageYMin,
		EndStageYMax,
		EndStageYCurrent,
		EndStageZMin,
		EndStageZMax,
		EndStageZCurrent,
		EndStageHFECMin,
		EndStageHFECMax,
		EndStageHFECCurrent,
		EndStageClampMin,	// there is no clamp-sensor in the P103-machine
		EndStageClampMax,	// there is no clamp-sensor in the P103-machine
		/// <summary>
		/// A consumer may read the single clamp sensor's value for all three clamp entries.
		/// </summary>
		EndStageClampCurrent,  // actually,there is only one clamp-sensor - the value may be used for all these.
	}
}
