namespace GALDELIO.Core.UI.View3D
{
  /// <summary>
  /// The mouse action a view port runs. Action_Rotate is the name the 2D view port checks for
  /// the rotation it refuses, so it is the same action as Action_Rotation.
  /// </summary>
  public enum enViewAction
  {
    Action_Undefined = 0,
    Action_Panning,
    Action_Zooming,
    Action_Rotation,
    Action_Rotate = Action_Rotation,
    Action_Rubber,
    Action_PlaceCenter,
    FitArea,
    GloPan
  }
}
