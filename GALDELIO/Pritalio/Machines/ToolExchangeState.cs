/*
 * Hidden from COM; SAFE is 0, so an unset value reads as SAFE.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public enum ToolExchangeState
    {
        SAFE,
        InMagazineWithClampClosed,
        InMagazineWithClampOpen
    }
}
