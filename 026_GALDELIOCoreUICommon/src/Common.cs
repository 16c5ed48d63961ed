namespace GALDELIO.Core.UI.Common
{
  /// <summary>Translation keys shared by the customization menus; a key's value is its name.</summary>
  public static class Common
  {
    public const string TextCustomize = "TextCustomize";
  }
}
