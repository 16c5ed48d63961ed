/*
 * Lists how often the milling depth is readjusted, from never up to once for each line.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
    [ComVisible(false)]
    public enum MillingDepthAdjustingFrequence
    {
        Never,
        OnValueOrToolChange,
        OncePerBlock,
        ForEachLine
    }
}
