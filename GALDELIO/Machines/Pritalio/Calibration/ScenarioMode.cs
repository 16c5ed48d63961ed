/*
 * Scenario values come from declaration order, from GLASMASTER at 0 to STENCIL_BOARD_MEASUREMENT
 * at 8.
 */
namespace GALDELIO.Machines.Pritalio.Calibration
{
	public enum ScenarioMode
	{
		GLASMASTER,
		CIRCLETEST_CHECK,
		DRILL_HOLES_FOR_POSITION_CHECK,
		DRILL_HOLES_FOR_CIRCLE_TEST,
		MILL_CIRCLES_FOR_CIRCLETEST,
		DISPENSING,
		/// <summary>
		/// Inserting a member above here shifts the value of every member after it.
		/// </summary>
		SpindleX,
		SpindleY,
		STENCIL_BOARD_MEASUREMENT,
	}
}
