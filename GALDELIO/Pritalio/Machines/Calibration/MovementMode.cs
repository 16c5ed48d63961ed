/*
 * Two movement modes; SPECIFIED_POINTS = 0 is the default value.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
	public enum MovementMode
	{
		SPECIFIED_POINTS = 0,
		USE_GRID_DEFINITION = 1
	}
}
