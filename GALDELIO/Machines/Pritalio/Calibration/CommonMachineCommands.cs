namespace GALDELIO.Machines.Pritalio.Calibration
{
	/// <summary>
	/// wrapping a set of command the main-program needs to real send, when a machine-function is to do
	/// </summary>
	public enum CommonMachineCommands
	{
		/// <summary>
		/// Unknown is 0 so that an unset value never maps to a machine function. The commands are
		/// grouped as X/Y limits, Z limits, referencing, positions, and shutdown.
		/// </summary>
		Unknown = 0,

		MoveToXMin,
		MoveToXMax,
		MoveToYMin,
		MoveToYMax,

		MoveToZMin,
		MoveToZMax,

		ReferenceX,
		ReferenceY,
		ReferenceZ,

		ChangeClampState,
		MoveToPause,
		MoveToHome,
		MoveToOrigin,

		EnterSafeStateForSwitchingOff,
		MoveToPackingPosition,
	}
}
