namespace GALDELIO.Core.UI.View3D
{
  /// <summary>
  /// Window messages a view control can be handed as mouse events.
  /// </summary>
  public enum SystemEventType
  {
    WM_MOUSEWHEEL = 0x020A
  }
}
