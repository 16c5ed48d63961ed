namespace GALDELIO.Machines.Pritalio.Calibration
{
	/// <summary>
	/// Set-Up-process - there are not so many steps in the previous chip machines (P103/P2xx)
	/// 
	/// These are implemented as state-machine inside the DLL, but is also controllable from the outside of the DLL.
	/// 
	/// the SetUpSteps are currently not resuable - there is no macro-like command-language, which steps
	/// could be implemented in - if more sets of steps are needed, one way some state-switching-mechanism
	/// can do so. Code-regions would be the way it could be (configurable) done -- even by a configuration
	/// dialog-window.
	///
	/// Whether these are needed as machine-calibration-procedures (for developing), and the machine then be
	/// ready for use out of the calibration-data-package we already have, is of less interest - there in not
	/// much work into the behind data of the scripts already up and running.
	///
	/// There is a section called
	/// <para>
	/// "Calib_Glasmaster","
	/// "Calib_SpindleX"
	/// "Calib_SpindleY"
	/// </para>
	/// which contains a sort of these steps, but not the same range as this enum here.
	/// </summary>
	/// <remarks>
	/// The position of the enum-element is also responsible for intervals in counter-usage, i.e. one can distunguish
	/// in stored counters, for which step they are for - these counters later are to process the standard deviation
	/// evaluation (machine-statistics).
	/// So the only need is, to update any related counting (or statistics - responsible for the x,y-axis evaluation of this
	/// interval-measures) with the same values as this enum provides.
	/// </remarks>
	public enum SetUpSteps
	{
		/// <summary>
		/// Unknown is -1, so the first real step is numbered 0. Stored counters use these values to
		/// mark which step they belong to, so the values must stay stable. Add new steps at the
		/// end, and update any statistics that map counter intervals to steps at the same time.
		/// </summary>
		Unknown = -1,
		SetMachineName	= 0,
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
		/// <summary>
		/// MovementStressTest also exists in MiscOptions, but with a different numeric value, so
		/// the two enums cannot be converted into each other by casting.
		/// </summary>
		MovementStressTest,
	};
}
