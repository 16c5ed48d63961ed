using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts.EventArgs
{
    /// <summary>
    /// Base of the event arguments of the contracts.
    /// </summary>
    [ComVisible(false)]
    public class EventArgs : System.EventArgs
    {
    }
}
