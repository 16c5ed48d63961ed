namespace GALDELIO.Core.OCC.Common
{
  /// <summary>
  /// IDs of the menu commands of the OCC layer.
  /// </summary>
  public enum CommonMenuID
  {
    NewPhaseID = 1
  }
}
