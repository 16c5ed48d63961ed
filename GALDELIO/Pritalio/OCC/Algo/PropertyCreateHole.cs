using System;
using System.Drawing.Design;
using System.ComponentModel;
using GALDELIO.Core.Utility;
using GALDELIO.Core.OCC.Common;

namespace GALDELIO.Pritalio.OCC.Algo
{
  /// <summary>
  /// The Editor of the Tool Properties.
  /// </summary
  /// <remarks>
  /// Provides the possibility to do custom drawing, custom editing, etc...
  /// </remarks>
  public class ToolTypeConverter : TypeConverter
  {
    public override Boolean GetStandardValuesSupported(ITypeDescriptorContext context)
    {
      // Standard values are offered only when the edited instance is exactly a PropertyCreateHole;
      // a subclass instance does not match this type comparison.
      return (context != null &&
        context.Instance != null &&
        context.Instance.GetType() == typeof(PropertyCreateHole)) ?
        true :
        false;
    }

    /// <summary>
    /// The value must come from the standard list; free text typed into the grid is not accepted.
    /// </summary>
    public override Boolean GetStandardValuesExclusive(ITypeDescriptorContext context)
    {
      return true;
    }

    public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return destinationType == typeof(String) ?
        true :
        base.CanConvertTo(context, destinationType);
    }

    /// <summary>
    /// Despite its name, the parameter here is the source type; String input is accepted so the
    /// grid can write the edited text back.
    /// </summary>
    public override Boolean CanConvertFrom(ITypeDescriptorContext context, Type destinationType)
    {
      return destinationType == typeof(String) ?
        true :
        base.CanConvertFrom(context, destinationType);
    }
  } // ToolTypeConverter

  /// <summary>
  /// The general Property for the Create Hole Algorithm.
  /// </summary>
  public class PropertyCreateHole : PropertyGeomBuild
  {
    public PropertyCreateHole(OccDocument doc) : base(doc)
    {
      // The point is owned by this object and is never replaced, so the Modified handler
      // subscribed below stays attached for its whole life.
      myCenterPoint = new Point2D();
      myCenterPoint.Modified += new EventHandler(OnPointModified);
      // No tool is chosen until the user picks one; InvalidID marks the hole as having no tool.
      myToolID = BaseModel.InvalidID;
    }

    /// <summary>
    /// Center of the hole.
    /// </summary>
    [LocalizedCategory("CAT_GEOMETRY", "PropertyCreateHole")]
    [LocalizedDescription("PR_GEOMETRY_DESCR", "PropertyCreateHole")]
    public Point2D Center { get { return myCenterPoint; } }

    /// <summary>
    /// ID of the tool used for the hole.
    /// </summary>
    [LocalizedCategory("CAT_OBJECT_DATA", "PropertyCreateHole")]
    [LocalizedDescription("PR_OBJECT_DATA_DESCR", "PropertyCreateHole")]
    [TypeConverter(typeof(ToolTypeConverter))]
    public Int32 Tool
    {
      get { return myToolID; }
      set { myToolID = value; RaiseModified(); }
    }
    /// <summary>
    /// Initializes a new object with the default values.
    /// </summary>
    public override void Init()
    {
      // Clearing the point goes through the point's own reset, which may raise Modified and so
      // this object's Modified as well.
      myCenterPoint.Clear();
      myToolID = BaseModel.InvalidID;
      // The fields are reset before the base Init runs, so the base sees the cleared hole data.
      base.Init();
    }
    #region Implementation

    /// <summary>
    /// Forwards any change of the center point as a change of the hole, so listeners see coordinate
    /// edits.
    /// </summary>
    private void OnPointModified(Object sender, EventArgs args)
    {
      RaiseModified();
    }

    Point2D myCenterPoint;
    Int32 myToolID;

    #endregion
  } // PropertyCreateHole
}
