/*
 * Adds a center point and an aperture ID to the geometry-build properties for creating a flash.
 * Edits to the point or to Aperture raise the base Modified event. Init and any Document change
 * reset the aperture to BaseModel.InvalidID.
 */
using System;

using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility;
using System.ComponentModel;

namespace GALDELIO.Pritalio.OCC.Algo
{
  public class PropertyCreateFlash : PropertyGeomBuild
  {
    public PropertyCreateFlash(OccDocument doc)
      : base(doc)
    {
      myCenterPoint = new Point2D();
      // Edits to the point's own values raise this object's Modified event through
      // OnPointModified.
      myCenterPoint.Modified = (EventHandler)Delegate.Combine(myCenterPoint.Modified, new EventHandler(OnPointModified));
    }


    /// <summary>
    /// Only the setter is overridden and the getter is inherited; the aperture is cleared along
    /// with the base's layer reset.
    /// </summary>
    public override OccDocument Document
    {
      set
      {
        base.Document = value;
        myApertID = BaseModel.InvalidID;
      }
    }

    [LocalizedCategory("CAT_GEOMETRY", "PropertyCreateFlash")]
    [LocalizedDisplayName("PR_CENTER_NAME", "PropertyCreateFlash")]
    [LocalizedDescription("PR_GEOMETRY_DESCR", "PropertyCreateFlash")]
    public Point2D Center
    {
      get
      { 
        Point2D ret = myCenterPoint;
        return ret;
      }
    }

    [LocalizedCategory("CAT_OBJECT_DATA", "PropertyCreateFlash")]
    [LocalizedDisplayName("PR_APERTURE_NAME", "PropertyCreateFlash")]
    [LocalizedDescription("PR_APERTURE_DESCR", "PropertyCreateFlash")]
    [TypeConverter(typeof(ApertureTypeConverter))]
    public string ApertureStr
    {
      get
      { 
        // ApertureStr is read-only and is recomputed from Aperture and Document on each read.
        string ret = ApertureTypeConverter.ConvertInvValueToString(Aperture, Document);
        return ret;
      }
    }

    [Browsable(false)]
    public int Aperture
    {
      get
      { 
        int ret = myApertID;
        return ret;
      }
      set
      { 
        myApertID = value;
        RaiseModified();
      }
    }

    public override void Init()
    {
      // Fields are cleared before base.Init, so the Modified raised there already sees the reset
      // state.
      myCenterPoint.Clear();
      myApertID = BaseModel.InvalidID;
      base.Init();
    }


    private void OnPointModified(object sender, EventArgs args)
    {
      RaiseModified();
    }

    private Point2D myCenterPoint;
    private int myApertID;
  }
}
