/*
 * COM-visible pressure readings; UNKNOWN is 0, so an unset value reads as UNKNOWN.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum PressureState
    {
        UNKNOWN,
        NOT_AVAILABLE,
        LOW,
        OK
    }
}
