using System.Runtime.InteropServices;

namespace GALDELIO.Core.IContracts
{
    /// <summary>
    /// What the camera view measures.
    /// </summary>
    [ComVisible(false)]
    public enum CameraMeasureMode
    {
        None,
        Off,
        PttoPt,
        PttoLine,
        Circle,
        Concentric,
        Flat,
        Tilted,
        SingleFocus
    }
}
