namespace GALDELIO.CPro2DBase.OCC.Algo
{
  public partial class PropertyGeomObject25D
  {
    /// <summary>Number of selected objects the property shows.</summary>
    private int mySelectedCount;
    private double myZValue;
  }
}
