using System;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CAM;
using GALDELIO.Pritalio.Model;
using System.Collections.Generic;
namespace GALDELIO.Pritalio.OCC.Algo
{
  /// <summary>
  /// Creates the property objects for the selected objects.
  /// </summary>
  public class PropertyFactory : GALDELIO.Core.OCC.Common.PropertyFactory
  {
    public PropertyFactory(OccDocument theDoc)
      : base(theDoc)
    {
      // If the setup below throws, the base resources are released before the exception leaves the
      // constructor.
      bool completed = false;
      try
      {
        // The capacity covers every ObjectType value plus room for the extra keys in the 1000
        // range (algorithms, toolpath parts, document, multiple selection).
        Int32 sz = System.Enum.GetValues(typeof(ObjectType)).Length + 8;
        myProperties = new Dictionary<Int32, object>(sz);

        // The document and multiple-selection sheets are created once and kept under their own
        // keys, not built per selection.
        myProperties[DocumentType] = new PropertyDocument();
        myProperties[MultiSelectedType] = new PropertySelected();
        completed = true;
      }
      finally
      {
        if (!completed)
          base.Dispose(true);
      }
    }

    /// <summary>
    /// Gets the correct object type for different subobjects like toolpath curves or elements.
    /// </summary>
    protected override Int32 getObjectType(ObjectWithComponents theSelected)
    {
      // A toolpath selection is split further: an element index takes priority over a curve index,
      // so a selection that has both shows the element sheet.
      Int32 type = getObjectType(theSelected.ID);
      if (type == (Int32)PhObjectType.objectToolpath2d)
      {
        if (theSelected.ElementIndex != BaseModel.InvalidID)
          return ToolpathElementType;
        if (theSelected.CurveIndex != BaseModel.InvalidID)
          return ToolpathCurveType;
      }
      return type;
    }

    /// <summary>
    /// Creates a new Property Class for the given Object Type.
    /// </summary>
    /// <param name="theObjectType">The type of the selected object.</param>
    /// <returns>The corresponding property tab containig the property class.</returns>
    /// <remarks>
    /// This method can be overridden in case that other classes has to be used for the Property Handler.
    /// </remarks>
    protected override PropertyIObject createIObjectProperty(Int32 theObjectType)
    {
      // The extra types (1000 and up) fall outside PhObjectType and reach the default branch,
      // where they are matched by value.
      switch ((PhObjectType)theObjectType)
      {
        case PhObjectType.objectText:
          return new PropertyText();
        case PhObjectType.objectPad:
          return new PropertyAperture();
        case PhObjectType.objectGeom:
          return new PropertyGeom();
        case PhObjectType.objectTool:
          return new PropertyTool();
        case PhObjectType.objectToolpath2d:
          return new PropertyToolpath2D();
        case PhObjectType.objectPhase:
          return new PropertyPhase();
        case PhObjectType.objectGeomObject25D:
          return new PropertyGeomObject25D();
        default:
          if (theObjectType == ToolpathElementType)
            return new PropertyToolpathElement();
          if (theObjectType == ToolpathCurveType)
            return new PropertyToolpathCurve();
          if (theObjectType == InsulationAlgoType)
            return new PropertyInsulation();
          if (theObjectType == ContourRoutingAlgoType)
            return new PropertyContourRouting();
          // Unknown types get no sheet; callers must handle null.
          return null;
      }
    }

    #region Implementation
    static PropertyFactory()
    {
      // if we add a new algo/property we have to update the DocumentType & MultiSelectedType values...
      InsulationAlgoType = 1000;
      ContourRoutingAlgoType = 1001;
      ToolpathCurveType = 1002;
      ToolpathElementType = 1003;
      DocumentType = 1005;
      MultiSelectedType = 1006;
    }
    static Int32 InsulationAlgoType;
    static Int32 ContourRoutingAlgoType;
    static Int32 ToolpathCurveType;
    static Int32 ToolpathElementType;
    static Int32 DocumentType;
    static Int32 MultiSelectedType;
    Dictionary<Int32, object> myProperties;
    #endregion
  }
}
