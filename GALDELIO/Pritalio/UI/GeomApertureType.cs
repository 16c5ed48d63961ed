/*
 * Aperture shape; an unset field holds value 0, which is Circle.
 */
namespace GALDELIO.Pritalio.UI
{
  public enum GeomApertureType
  {
    Circle,
    Square
  }
}
