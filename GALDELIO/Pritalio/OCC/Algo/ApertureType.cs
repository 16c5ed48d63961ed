/*
 * Two enumerations: the shape kinds an aperture can take, with UNKNOWN as zero, and the mode an
 * aperture is used in, with NOT_USED as zero.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
    public enum ApertureType
    {
        UNKNOWN = 0,

        CIRCLE = 1,

        SQUARE = 2,

        RECTANGLE = 3,

        OVAL = 4,

        REGULARPOLYGON = 5,

        OCTAGON = 6,

        ROUNDRECTANGLE = 7,

        BEVELRECTANGLE = 8,

        CUSTOM = 9,

        FIDUCIAL = 10,

        SEGMENT = 11,

        COMPLEX = 12

    }

    public enum ApertureMode
    {
        NOT_USED = 0,

        FLASH = 1,

        DRAW = 2,

        DRAW_AND_FLASH = 3,

    }
}
