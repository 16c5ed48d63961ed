/*
 * COM-visible clamp kinds: Main is 0, Auxiliary is 1 and ExchangePosition is 2.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum ClampTypes
    {
        Main,
        Auxiliary,
        ExchangePosition
    }
}
