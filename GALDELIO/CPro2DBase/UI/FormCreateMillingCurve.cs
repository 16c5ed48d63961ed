namespace GALDELIO.CPro2DBase.UI
{
  /// <summary>
  /// Input of a milling curve: a path drawn with the diameter of the chosen tool in a phase.
  /// </summary>
  public class FormCreateMillingCurve : FormCreatePolyline
  {
    public FormCreateMillingCurve()
    {
      this.myGeomControl.LayoutParameters = GeomLayoutParametes.LayerSelector | GeomLayoutParametes.PhaseSelector | GeomLayoutParametes.ToolSelector | GeomLayoutParametes.CoordinatSystem | GeomLayoutParametes.StartPointInput | GeomLayoutParametes.EndPointInput | GeomLayoutParametes.ArcInput;
    }
  }
}
