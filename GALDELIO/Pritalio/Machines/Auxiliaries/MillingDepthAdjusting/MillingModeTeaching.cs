/*
 * Two teaching modes: Manual is 0 and the default, and Automatic is 1.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
    public enum MillingModeTeaching
    {
        Manual,
        Automatic
    }
}
