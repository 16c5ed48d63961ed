namespace GALDELIO.Machines.Pritalio.Calibration
{
	/// <summary>
	/// A wrapper for a certain set of commands must pass, if external calibration software needs to
	/// move the machine.
	///
	/// These commands are pre-defined by the main-program, as wrapping them as a class wrapping the command,
	/// so they are there all set when needed.
	/// </summary>
	public enum BasicMachineCommands
	{
		/// <summary>
		/// Unknown is 0 so that a command that was never set does not trigger a move. All other
		/// values follow in declaration order, so add new commands at the end.
		/// </summary>
		Unknown = 0,
		/// <summary>
		/// move minus x
		/// </summary>
		MoveXMinus,
		/// <summary>
		/// move plus x
		/// </summary>
		MoveXPlus,
		/// <summary>
		/// move minus y
		/// </summary>
		MoveYMinus,
		/// <summary>
		/// move plus y
		/// </summary>
		MoveYPlus,
		/// <summary>
		/// Unlike the X and Y moves, MoveUp and MoveDown have no documentation here. Their
		/// direction is the Z axis, as the names state.
		/// </summary>
		MoveUp,
		MoveDown,
		SwitchConnectionState,
		SwitchVacuum,
		/// <summary>
		/// This sets the rotation of the mill-engine - by now, this feature is not used - only the hard-coded 40k
		/// </summary>
		SetRotation,
		/// <summary>
		/// This sets the events, which occur, when the pen states are switched, i.e. laser on_off, etc.
		/// </summary>
		SwitchPenState,
		/// <summary>
		/// sets the events for "machine appears to be without power", e.g. send an email and so on -- OEM specific.
		/// </summary>
		Startup,
		/// <summary>
		/// some error messages just can be cleared without any further need to do so - e.g. in a machine with
		/// automatic tool exchange. An OEM marco might be run in these cases.
		/// </summary>
		ClearError,
	}
}
