/*
 * Two choices: single or multiple creation, and geometry only or toolpath with geometry.
 */
namespace GALDELIO.Pritalio.UI
{
  public enum CreationType
  {
    Single,
    Multiple
  }

  public enum CreationObjectType
  {
    Geometry,
    ToolpathAndGeometry
  }
}
