namespace GALDELIO.Core.UI.View3D
{
  /// <summary>
  /// Collects triangulated surfaces to display them as one presentation.
  /// </summary>
  public class PolyTriangulationCollector
  {
  }
}
