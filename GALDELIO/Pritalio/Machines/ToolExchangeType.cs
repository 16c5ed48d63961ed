/*
 * COM-visible exchange modes; NONE is 4, not 0, so an unset field reads as MANUAL.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum ToolExchangeType
    {
        MANUAL,
        TOPDOWN,
        FROMSIDE,
        FROMSIDE_WITHHELPER,
        NONE
    }
}
