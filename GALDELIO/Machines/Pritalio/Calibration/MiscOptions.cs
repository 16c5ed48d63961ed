namespace GALDELIO.Machines.Pritalio.Calibration
{
	/// <summary>
	/// the active list of commands, which the program can call
	///
	/// These are probably extendable with machine-types, e.g. pritalio-A42 etc.
	/// the later beast is to be implemented after first pritalio ready, yet.
	/// </summary>
	public enum MiscOptions
	{
		/// <summary>
		/// Unknown is 0, and the other options are numbered in declaration order. Callers pass
		/// these values across the DLL boundary, so append new options at the end.
		/// </summary>
		Unknown = 0,
		MillingWidthAdjusterConfig,
		ShowCameraImage,
		Calib_Glasmaster,
		Calib_SpindleX,
		Calib_SpindleY,
		LoadFromStoredMachineFile,
		LoadCountersFromFile,
		SaveSettingsAsDefault,
		DeleteSettingsInMachine,
		MovementStressTest,
		DeleteSetUpStepProgress,
		LoadDefaultSettings,
		UpdateAndShowTemperatures,
		MeasureTopographyProfile,
		/// <summary>
		/// a cleaning cycle of the dispenser
		/// </summary>
		CleanDispenser,
		MeasureDispenserSizes,
		TestDeleteOldestFiles,
		MeasureCircleTest,
		CalibrationAdjustment,
	}
}
