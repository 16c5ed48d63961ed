/*
 * Identifies common machine commands by explicit codes 1 to 17. Unknown = 0 is the value an unset
 * field of this type reads as, and it differs from every real command.
 */
using GALDELIO.Core;
using Infrastructure;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	public enum CommonMachineCommands
	{
		Unknown = 0,
		
		MoveToXMin = 1,
		MoveToXMax = 2,
		MoveToYMin = 3,
		MoveToYMax = 4,
		MoveToZMin = 5,
		MoveToZMax = 6,
		ReferenceX = 7,
		ReferenceY = 8,
		ReferenceZ = 9,
		ReferenceZ2 = 10,
		ChangeClampState = 11,
		MoveToPause = 12,
		MoveToHome = 13,
		MoveToOrigin = 14,
		EnterSafeStateForSwitchingOff = 15,
		MoveToPackingPosition = 16,
		MeasureAxisRanges = 17
	}
}
