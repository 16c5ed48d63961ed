/*
 * COM-visible clamp states; Unknown is 0 and the default, and NotAvailable is 4.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum ToolClampState
    {
        Unknown,
        Closed,
        Open,
        Moving,
        NotAvailable
    }
}
