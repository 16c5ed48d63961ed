/*
 * Arc turning direction; value 0 is Clockwise and CounterClockwise is 1.
 */
namespace GALDELIO.Pritalio.UI
{
  public enum GeomArcDirection
  {
    Clockwise,
    CounterClockwise
  }
}
