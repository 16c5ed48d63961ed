/*
 * COM-visible tool box positions, with Unknown at 0 as the default and Moving at 3.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum ToolBoxState
    {
        Unknown,
        Up,
        Down,
        Moving
    }
}
