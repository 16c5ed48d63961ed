/*
 * Four frequencies, from Never at 0, the default, to ForEachLine at 3.
 */
namespace GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting
{
    public enum MillingDepthAdjustingFrequence
    {
        Never,
        OnValueOrToolChange,
        OncePerBlock,
        ForEachLine
    }
}
