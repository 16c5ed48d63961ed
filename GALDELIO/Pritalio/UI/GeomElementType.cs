/*
 * Kind of curve element; the default value 0 is Arc, not Segment.
 */
namespace GALDELIO.Pritalio.UI
{
  public enum GeomElementType
  {
    Arc,
    Segment
  }
}
