using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Which program runs.
    /// </summary>
    [ComVisible(false)]
    public enum ApplicationType
    {
        Pritalio,
        Cleaner
    }
}
