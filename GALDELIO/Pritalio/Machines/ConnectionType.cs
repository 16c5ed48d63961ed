/*
 * COM-visible link kinds; NONE is an alias of UNKNOWN, both are 0, and 0 is also the value of an
 * unset field.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum ConnectionType
    {
        UNKNOWN,
        COM,
        USB,
        ETHERNET,
        VIRTUAL,
        NONE = UNKNOWN
    }
}
