/*
 * Lets a property grid show a selected geometry element through a native element pointer, labelled
 * by its kind. ElementTypeConverter turns a PropertyGeomElement into the text of its Type
 * property. Type asks the native wrapper for the element's type and maps point, segment and arc to
 * names, and anything else to "Undefined". Subscribers to Modified are notified through
 * RaiseModified.
 */
using System;
using System.Drawing;
using System.Drawing.Design;
using System.ComponentModel;
using GALDELIO.Core.Utility.Properties;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility;
using GALDELIO.CAM;
using GALDELIO.Core.OCC.Common;
using G3D = GALDELIO.Core.OCC.Common.Geometry.Geom3D;
using GALDELIO.CAAManager;

namespace GALDELIO.Pritalio.OCC.Algo
{
  /// <summary>
  /// Shows a geometry element by the name of its type.
  /// </summary>
  public class ElementTypeConverter : PropertySorter
  {
    /// <summary>
    /// Text is always accepted as a target so the grid can ask for a display string; other targets
    /// follow the base converter.
    /// </summary>
    public override Boolean CanConvertTo(ITypeDescriptorContext context, Type destinationType)
    {
      return destinationType == typeof(String) ?
        true :
        base.CanConvertTo(context, destinationType);
    }

    public override Object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, Object value, Type destinationType)
    {
      // Only a PropertyGeomElement converted to String gets its type name, e.g. an arc element
      // shows as "Arc"; any other value or target falls through to the base conversion.
      if (destinationType == typeof(String) &&
        typeof(PropertyGeomElement).IsInstanceOfType(value))
      {
        PropertyGeomElement element = value as PropertyGeomElement;
        if (element != null)
          return element.Type;
      }
      return base.ConvertTo(context, culture, value, destinationType);
    }
  } // ElementTypeConverter

  /// <summary>
  /// Represents some selected elemnts and have some properties.
  /// </summary
  [TypeConverter(typeof(ElementTypeConverter))]
  public partial class PropertyGeomElement
  {
    /// <summary>
    /// A public delegate field rather than an event, so outside code can also assign or clear it
    /// outright.
    /// </summary>
    public EventHandler Modified;
    #region Implementation
    /// <summary>
    /// Keeps the parent and the raw element pointer as given; the pointer must stay valid for as
    /// long as Type is read.
    /// </summary>
    public unsafe PropertyGeomElement(PropertyGeom theParent, PhGeom_Element* theElement)
    {
      myParent = theParent;
      myElement = theElement;
    }

    /// <summary>
    /// Hidden from the grid; it supplies the converter's display text instead.
    /// </summary>
    [Browsable(false)]
    public unsafe String Type
    {
      get
      {
        String ret;
        // The native type is queried on every read, so the name follows the element's current
        // type.
        switch (SwigWrapper.PhGeom_Element_getType(myElement))
        {
          case PhGeom_TypeElem.typePoint:
            ret = "Point";
            break;
          case PhGeom_TypeElem.typeSegment:
            ret = "Segment";
            break;
          case PhGeom_TypeElem.typeArc:
            ret = "Arc";
            break;
          default:
            ret = "Undefined";
            break;
        }
        return ret;
      }
    }

    /// <summary>
    /// Uses this object as sender; with no handler attached nothing happens.
    /// </summary>
    protected void RaiseModified()
    {
      if (Modified != null)
        Modified(this, new EventArgs());
    }
    protected unsafe PhGeom_Element* myElement;
    #endregion
  } // PropertyGeomElement

}
