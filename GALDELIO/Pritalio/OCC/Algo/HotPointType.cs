/*
 * Kinds of hot point on geometry, with Center as the zero default.
 */
namespace GALDELIO.Pritalio.OCC.Algo
{
    public enum HotPointType
    {

        Center = 0,

        Segment = 1,

        Point = 2,

        Special = 3

    }
}
