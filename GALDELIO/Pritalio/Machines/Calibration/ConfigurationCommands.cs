/*
 * Configuration command identifiers with explicit codes 1 to 8; Unknown = 0 is the default value.
 */
using GALDELIO.Core;
using Infrastructure;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	public enum ConfigurationCommands
	{
		Unknown = 0,

		ShowSettings = 1,
		ShowSimpleToolExchange = 2,
		MiscOptions = 3,
		SwitchOffCorrection = 4,
		SwitchAdvanced = 5,
		SwitchZAxis = 6,
		SwitchZ2Axis = 7,
		LaserPanel = 8
	}
}
