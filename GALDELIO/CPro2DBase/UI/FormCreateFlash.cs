namespace GALDELIO.CPro2DBase.UI
{
  /// <summary>
  /// Input of a flash: layer, aperture and center point.
  /// </summary>
  public class FormCreateFlash : FormCreateGeomBase
  {
    public FormCreateFlash()
    {
      this.myGeomControl.LayoutParameters = GeomLayoutParametes.LayerSelector | GeomLayoutParametes.ApertureSelector | GeomLayoutParametes.CoordinatSystem | GeomLayoutParametes.CenterInput;
      this.LocKey = "IDD_INSERT_FLASH";
    }
  }
}
