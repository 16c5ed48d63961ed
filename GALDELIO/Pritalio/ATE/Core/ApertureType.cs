/*
 * Aperture shape codes; Undefined is -1 and the values don't follow their declaration order.
 */
namespace GALDELIO.Pritalio.ATE.Core
{
    public enum ApertureType
    {
        None = 9,
        Square = 2,
        Undefined = -1,
        Special = 8,
        Marker = 7,
        BelevedRectangle = 6,
        RoundedRectangle = 5,
        Oval = 4,
        Octagon = 3,
        Rectangle = 1,
        Circle = 0
    }
}
