/*
 * Names basic manual machine commands by fixed integer codes 1 to 17. Unknown = 0 is the value an
 * unset field of this type holds.
 */
using GALDELIO.Core;
using Infrastructure;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	public enum BasicMachineCommands
	{
		Unknown = 0,

		MoveXMinus = 1,
		MoveXPlus = 2,
		MoveYMinus = 3,
		MoveYPlus = 4,
		MoveUp = 5,
		MoveDown = 6,
		SwitchConnectionState = 7,
		SwitchVacuum = 8,
		SetRotation = 9,
		SwitchPenState = 10,
		Startup = 11,
		ClearError = 12,
		SwitchPneumatic = 13,
		TestDispenser = 14,
		TestIOPorts = 15,
		MoveZATBPlus = 16,
		MoveZATBMinus = 17
	}
}
