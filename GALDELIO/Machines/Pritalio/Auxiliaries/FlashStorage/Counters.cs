namespace GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage
{
	/// <summary>
	/// This is the FlashStorage counter also used in communication with
	/// machine (e.g. to read out counters)
	/// </summary>
	[System.Runtime.InteropServices.ComVisible(false)]
	public enum Counters
	{
		/// <summary>
		/// These values are also used when talking to the machine, so a member's number identifies
		/// the same counter on both sides. Reordering or inserting members changes which counter
		/// gets read out.
		/// </summary>
		SetUpSteps,
		Checksum,
		ToolHolder,
		ToolType,
		ToolExchangeState,
		LastAdjustedWidth,
		LastUsedDistance,
		AdjustedHeight,
		UsedOffsetOnRamp,
		CounterVersion,
		TotalMotorRunningTime,
		TotalVacuumTime,
		ClampCycles,
		ToolAdjustmentsOnRamp,
		TotalDistanceX,
		TotalDistanceY,
		TotalDistanceZ,
		/// <summary>
		/// The fifteen holder counters have consecutive values, so holder n can be found as
		/// ToolExchangesHolder01 + (n - 1). For example, holder 3 is ToolExchangesHolder01 + 2.
		/// </summary>
		ToolExchangesHolder01,
		ToolExchangesHolder02,
		ToolExchangesHolder03,
		ToolExchangesHolder04,
		ToolExchangesHolder05,
		ToolExchangesHolder06,
		ToolExchangesHolder07,
		ToolExchangesHolder08,
		ToolExchangesHolder09,
		ToolExchangesHolder10,
		ToolExchangesHolder11,
		ToolExchangesHolder12,
		ToolExchangesHolder13,
		ToolExchangesHolder14,
		ToolExchangesHolder15,
		Temperature_MotorXMin,
		Temperature_MotorXMax,
		Temperature_MotorYMin,
		Temperature_MotorYMax,
		Temperature_MotorZMin,
		Temperature_MotorZMax,
		Temperature_DispenserMin,
		Temperature_DispenserMax,
		Temperature_BoardMin,
		Temperature_BoardMax,
		Temperature_EndStageXMin,
		Temperature_EndStageXMax,
		Temperature_EndStageYMin,
		Temperature_EndStageYMax,
		Temperature_EndStageZMin,
		Temperature_EndStageZMax,
		Temperature_EndStageHFECMin,
		Temperature_EndStageHFECMax,
		Temperature_EndStageClampMin,
		/// <summary>
		/// The explicit value of 60 is fixed. The entries after it continue from it, so
		/// TotalDeviceRunningTime is 61 and DepthLimiterState is 66. Anything inserted before this
		/// line must keep this value at 60.
		/// </summary>
		Temperature_EndStageClampMax = 60, /** this is an assignment on purpose to get the Temp.Handler successful (and don't have to adjust all the other items) */
		TotalDeviceRunningTime,
		LastAdjustedDepth,
		LastMotorSwitchOffTime,
		ReferenceHole1,
		ReferenceHole2,
		DepthLimiterState,
	}

}
