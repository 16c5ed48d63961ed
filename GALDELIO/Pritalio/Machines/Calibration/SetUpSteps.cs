/*
 * Set-up step identifiers; Unknown is pinned to -1, so an unset field reads as SetMachineName = 0,
 * not Unknown.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
	public enum SetUpSteps
	{
		Unknown = -1,

		/// <summary>
		/// Numbering continues from -1, so this is 0 and the last step is 22; inserting a step
		/// shifts every later number.
		/// </summary>
		SetMachineName,
		TeachTableHeight,
		AdjustToolClamp,
		SetUpCamera,
		TeachToolHolderPositions,
		CheckToolHolderPositions,
		TeachMillingWidthAdjuster,
		TeachBacklash,
		DrillCalibrationPattern,
		CreateCalibrationFile,
		DrillReferenceHole,
		ExecuteCircleTestDrilling,
		ExecuteCircleTestMilling,
		WriteToMachine,
		MovementStressTest,
		SpindleCalibX,
		SpindleCalibY,
        CheckCameraOffset,
		CheckLaserOffset,
		TeachLaserPowerMap,
		TeachLaserFocusHeight,
		TeachH100ToolSensor,
		TeachLSCToolSensorPosition
	}
}
