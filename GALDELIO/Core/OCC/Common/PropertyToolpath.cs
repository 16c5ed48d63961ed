namespace GALDELIO.Core.OCC.Common
{
  using GALDELIO.Core.IContracts;

  /// <summary>
  /// Property grid object of a toolpath of the document.
  /// </summary>
  public class PropertyToolpath : PropertyIObject
  {
    public PropertyToolpath()
      : base(ViewType.View2D)
    {
    }
  }
}
