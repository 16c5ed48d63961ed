/*
 * Gives each tool type an explicit value, so source order does not matter; UNKNOWN is 0, NONE is
 * -1 rather than equal to UNKNOWN, and None is an alias for NONE.
 */
namespace GALDELIO.Pritalio.Machines
{
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public enum PritalioToolType
    {
        BLIND = 0x63,
        CONTOURROUTER = 0x12,
        DRILLING = 3,
        DRILLING_UNDERLAY = 5,
        ENDMILL_LONG = 0x11,
        ENDMILL_RF = 0x10,
        ENDMILL_STANDARD = 15,
        LASER = 0x54,
        LASER_PW = 0x55,
        MICRO_CUTTER = 14,
        MILLING = 1,
        MILLINGTHROUGH = 2,
        NONE = -1,
        REFHOLEDRILLING = 4,
        UNI_CUTTER = 13,
        UNKNOWN = 0,
        Plotter = 0x64,
        // Names that the product UI layer (034) uses.
        None = NONE
    }
}
