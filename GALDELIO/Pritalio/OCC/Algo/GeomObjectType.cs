/*
 * Classifies geometry objects, from paths and shapes to text, flashes and toolpaths, with
 * Undefined as zero and Other as the catch-all twelve.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
    public enum GeomObjectType
    {
        Undefined      = 0,

        OpenPath       = 1,

        ClosedPath     = 2,

        Polygon        = 3,

        FilledCircle   = 4,

        OutlineCircle  = 5,

        Rectangle      = 6,

        Square         = 7,

        Fiducial       = 8,

        Text           = 9,

        Flash          = 10,

        Toolpath       = 11,

        Other          = 12
    }
}
