/*
 * Lists miscellaneous option identifiers with explicit, contiguous codes 1 to 25, so each member
 * keeps its number if lines are reordered; Unknown = 0 is the default.
 */
using GALDELIO.Core;
using Infrastructure;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	public enum MiscOptions
	{
		Unknown = 0,

		MillingWidthAdjusterConfig = 1,
		ShowCameraImage = 2,
		LoadFromStoredMachineFile = 3,
		LoadCountersFromFile = 4,
		SaveSettingsAsDefault = 5,
		DeleteSettingsInMachine = 6,
		MovementStressTest = 7,
		DeleteSetUpStepProgress = 8,
		LoadDefaultSettings = 9,
		UpdateAndShowTemperatures = 10,

		MeasureTopographyProfile = 11,
		CleanDispenser = 12,
		MeasureDispenserSizes = 13,


		/// <summary>
		/// Blank lines only group members; numbering runs on without a gap, 13 then 14.
		/// </summary>
		Calib_Glasmaster = 14,
        TestDeleteOldestFiles = 15,
		MeasureCircleTest = 16,

		SendCommandToMachine = 17,
		CalibrationAdjustment = 18,

		TeachLaserPowerMap = 19,
		TeachLaserOffset = 20,
		TeachLaserFocus = 21,

		TeachCameraOffsetViaGrid = 22,
        TeachLaserOffsetViaGrid = 23,

        DepthLimiterGrinding = 24,

		TeachToolSensorLSCPosition = 25
	}
}
