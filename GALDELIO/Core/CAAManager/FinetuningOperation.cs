using System.Runtime.InteropServices;

namespace GALDELIO.Core.CAAManager
{
    /// <summary>
    /// How the fine-tune calibration offsets are applied to the points.
    /// </summary>
    [ComVisible(false)]
    public enum FinetuningOperation
    {
        Subtracting,
        Adding
    }
}
