using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// Description of UpdateViewDelegate.
    /// </summary>
    [ComVisible(false)]
    public delegate void UpdateViewDelegate();
}
