/*
 * Motor direction values, with zero meaning not defined.
 */
namespace GALDELIO.Pritalio.Machines.Enumerations
{
    public enum MotorDirection
    {
        NOT_DEFINED=0,
	    INCREMENTAL,
        DECREMENTAL
    }
}
