namespace GALDELIO.CPro2DBase.UI
{
  /// <summary>
  /// Input of a rectangle: layer and two corners.
  /// </summary>
  public class FormCreateRectangle : FormCreateGeomBase
  {
    public FormCreateRectangle()
    {
      this.myGeomControl.LayoutParameters = GeomLayoutParametes.LayerSelector | GeomLayoutParametes.CoordinatSystem | GeomLayoutParametes.StartPointInput | GeomLayoutParametes.EndPointInput;
      this.LocKey = "IDD_INSERT_RECTANGLE";
    }
  }
}
