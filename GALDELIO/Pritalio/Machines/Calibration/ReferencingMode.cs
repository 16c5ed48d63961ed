/*
 * Referencing modes 0 to 3; NO_REFERENCING = 0 is the default value.
 */
namespace GALDELIO.Pritalio.Machines.Calibration
{
	public enum ReferencingMode
	{
		NO_REFERENCING = 0,
		REFERENCE_X_AFTER_EACH_ROUND = 1,
		REFERENCE_Y_AFTER_EACH_ROUND = 2,
		REFERENCE_X_AND_Y_AFTER_EACH_ROUND = 3
	}
}
