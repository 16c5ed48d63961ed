/*
 * COM-visible language choices, with Default at 0 ahead of the named languages at 1 to 5.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum BMLanguage
    {
        Default,
        English,
        German,
        Japanese,
        Spanish,
        French
    }
}
