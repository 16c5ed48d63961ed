/*
 * Chooses whether the milling mode is taught manually or automatically.
 */
using System.Runtime.InteropServices;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
    [ComVisible(false)]
    public enum MillingModeTeaching
    {
        Manual,Automatic
    }
}
