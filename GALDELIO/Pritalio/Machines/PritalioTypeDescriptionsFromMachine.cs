/*
 * Seventeen values hidden from COM, from NonReadable at 0 to Unknown at 16; NonReadable, not
 * Unknown, is the default of an unset field.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(false)]
    public enum PritalioTypeDescriptionsFromMachine
    {
        NonReadable,
        NotConnected,
        E33,
        S43,
        S63,
        S63UpgradeFromS43,
        S103,
        S103UpgradeFromS63,
        S103UpgradeFromS43,
        H103,
        PW104,
        E34,
        E44,
        H100,
        S104,
        Test,
        Unknown
    }
}
