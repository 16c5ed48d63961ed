/*
 * Enumerates abort reasons; Unknown takes value 0, so a default-initialised AbortReason reads as
 * Unknown.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public enum AbortReason
    {
        Unknown,
        AbortByUser,
        MachineFault,
        SoftwareError,
        CoverOpen,
        SafetyCircuit,
        Stopped,
        InvalidPosition
    }
}
