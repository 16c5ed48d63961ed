/*
 * Scenario identifiers with explicit codes 0 to 12 and no Unknown member, so an unset field of
 * this type reads as GLASMASTER = 0.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
	public enum ScenarioMode
	{
		GLASMASTER = 0,
		CIRCLETEST_CHECK = 1,
        DRILL_HOLES_FOR_POSITION_CHECK = 2,
        DRILL_HOLES_FOR_CIRCLE_TEST = 3,
        MILL_CIRCLES_FOR_CIRCLETEST = 4,
		DISPENSING = 5,
		SpindleX = 6,
		SpindleY = 7,
		STENCIL_BOARD_MEASUREMENT = 8,

        MEASURE_CAMERA_OFFSET_GRID = 9,
        TEACH_LASER_OFFSET_GRID = 10,
        DRILL_HOLES_FOR_LASER_OFFSET_GRID = 11,
		DRILL_HOLES_FOR_CAMERA_OFFSET_GRID=12
	}
}
