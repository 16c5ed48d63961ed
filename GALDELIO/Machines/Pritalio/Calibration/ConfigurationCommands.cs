 namespace GALDELIO.Machines.Pritalio.Calibration
{
	/// <summary>
	/// collecting the commands which are need to be passed from outside the Pritalio DLL,
	/// if the internal chip-/machine-setup procedures are meant to be called from the
	/// main-program or from other software.
	/// </summary>
	public enum ConfigurationCommands
	{
		/// <summary>
		/// Unknown is 0 so that an unset command is never treated as a real configuration request.
		/// </summary>
		Unknown = 0,
		ShowSettings,
		ShowSimpleToolExchange,
		MiscOptions,
		SwitchOffCorrection,
		SwitchAdvanced,
	}
}
