using System.Runtime.InteropServices;

namespace GALDELIO.Core.CAAManager
{
    /// <summary>
    /// Measured CAA points that are collected during a measurement.
    /// </summary>
    [ComVisible(false)]
    public class CAAData : CAAManagerData
    {
    }
}
