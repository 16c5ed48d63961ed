namespace GALDELIO.Machines.Pritalio.Calibration
{
	/// <summary>
	/// the mode
	/// In 'use grid', the head is moved according to the machine's speed and position regulator
	/// without stops (well, stops will come from the jumps).
	/// 'specified points' is like 'old style machine' - i.e. moving to one point at a time in the space
	/// </summary>
	public enum MovementMode
	{
		/// <summary>
		/// SPECIFIED_POINTS is 0, so it is what an uninitialised MovementMode field holds.
		/// </summary>
		SPECIFIED_POINTS,
		USE_GRID_DEFINITION,
	}
}
