namespace GALDELIO.Core.UI.Common
{
  /// <summary>Translation keys shared by the customization menus; a key's value is its name.</summary>
  public static class Common
  {
    public const string TextCustomize = "TextCustomize";

    #region Material names of the machine UI's 3D settings
    // The names under which the machine UI (034) looks up its default laser and welding materials;
    // a name's value is its key.
    public static class Machines
    {
      public static class Constants
      {
        public static class NewSettings3D
        {
          public const string config_3d_material_name = "config_3d_material_name";
          public const string config_weld_material_name = "config_weld_material_name";
        }
      }
    }
    #endregion
  }
}
