namespace GALDELIO.Core.OCC.Common
{
  using System.ComponentModel;
  using System.Globalization;
  using GALDELIO.Core.IContracts;
  using GALDELIO.Core.OCC.UnmanagedCommon;
  using GALDELIO.Core.Utility;

  /// <summary>
  /// Property grid object of a tool of the document.
  /// </summary>
  public class PropertyTool : PropertyIObject
  {
    public PropertyTool()
      : base(ViewType.View2D)
    {
    }

    /// <summary>
    /// Gets the diameter of the tool.
    /// </summary>
    [LocalizedCategory("CAT_TOOL_PROPERTIES", "GALDELIO.Core.OCC.Common.PropertyBasisTool")]
    [LocalizedDisplayName("PR_DIAMETER_NAME", "GALDELIO.Core.OCC.Common.PropertyBasisTool")]
    [LocalizedDescription("PR_DIAMETER_DESCR", "GALDELIO.Core.OCC.Common.PropertyBasisTool")]
    public double Diameter
    {
      get
      {
        NativeObject tool = myDocument == null || myDocument.Native == null ? null : myDocument.Native.GetObject(ID);
        string diameter;
        return tool != null && tool.Values.TryGetValue("Diameter", out diameter) ? double.Parse(diameter, CultureInfo.InvariantCulture) : 0.0;
      }
    }
  }
}
