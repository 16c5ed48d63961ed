namespace GALDELIO.Pritalio.UI
{
  using System;
  using GALDELIO.Core.Utility;
  using System.Runtime.CompilerServices;

  using GALDELIO.CPro2DBase.OCC.Algo;

  /// <summary>
  /// A 2D curve piece that is either a straight segment or an arc. The center and the direction
  /// matter only for arcs.
  /// </summary>
  public sealed class CurveElement
  {
    #region CurveElement

    #region private variables
    private GeomElementType myType;
    private Point2D myStartPoint;
    private Point2D myEndPoint;
    private Point2D myCenter;
    private bool myCCW;
    #endregion

    /// <summary>
    /// StartPoint and EndPoint start out null, so IsDefined returns false until both are set.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public CurveElement()
    {

      // 
      // Create new CurveElement
      // Initilize private variables and evetns
      // 
      myType = GeomElementType.Segment;
      myCenter = new Point2D();
    }

    #region Type
    /// <summary>
    /// Raised on every Type assignment, even when the value does not change.
    /// </summary>
    public event EventHandler TypeValueChanged;

    public GeomElementType Type
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // 
        // Get the type of the element
        // 
        return myType;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // 
        // Set the type of the element
        // 
        myType = value;

        if ( TypeValueChanged != null)
        {
          TypeValueChanged(this, new EventArgs());
        }
      }
    }
    #endregion Type

    #region StartPoint_EndPoint

    /// <summary>
    /// Setting it on an arc also moves the other points through GeomBuildModel.MoveArc and raises
    /// CenterPointModified; on a segment only this point changes.
    /// </summary>
    public Point2D StartPoint
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // 
        // Get the StartPoint of the element
        // 
        return myStartPoint;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // 
        // Set the StartPoint of the element
        // 
        movePoint(value, true);
      }
    }

    public Point2D EndPoint
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // 
        // Get the EndPoint of the element
        // 
        return myEndPoint;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        // 
        // Set the EndPoint of the element
        // 
        movePoint(value, false);
      }
    }
    #endregion StartPoint_EndPoint

    #region Center

    public event EventHandler CenterPointModified;

    public Point2D Center
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // 
        // Get the center of the element
        // 
        return myCenter;
      }
    }
    #endregion

    #region Radius

    /// <summary>
    /// Returns 0 for segments and for arcs that are not fully defined; the value is always derived
    /// from the center and the start point, never stored.
    /// </summary>
    public double Radius
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        // 
        // Get the radius of the element (circle)
        // 
        Double d = 0;

        if (myType == GeomElementType.Arc && IsDefined())
        {
          d = myCenter.DistanceTo(myStartPoint);
        }
        return d;
      }
    }
    #endregion

    #region Angles
    /// <summary>
    /// Null for segments and incomplete arcs, so callers must check before reading X (start angle)
    /// and Y (end angle).
    /// </summary>
    public Point2D Angles
    {
      // 
      // Get the angles of the element (circle point)
      // A point cintaining the starting and ending angle of
      // a given curve element.
      // A is the X-Value, B is the Y-Value
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        Point2D a = null;
        if (myType == GeomElementType.Arc && IsDefined())
        {
          a = GeomBuildModel.Angels(myCenter, myStartPoint, myEndPoint);
        }
        return a;
      }
    }
    #endregion

    #region IsCCWDirection

    /// <summary>
    /// Plain setter: changing it does not recompute the center or raise any event.
    /// </summary>
    public Boolean IsCCWDirection
    {
      // 
      // get the direction of the curve element (circle)
      // true: CCW
      // false: CW
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return myCCW;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        myCCW = value;
      }
    }
    #endregion

    #region IsDefined
    /// <summary>
    /// Requires a non-null, valid start and end point. An arc also needs a valid center; a segment
    /// ignores the center.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Boolean IsDefined()
    {
      // 
      // Checks if all values are defined
      // 

      if (myStartPoint == null || !myStartPoint.IsValid())
      {
        return false;
      }

      if (myEndPoint == null || !myEndPoint.IsValid())
      {
        return false;
      }

      if (myType == GeomElementType.Arc)
      {
        if (myCenter == null || !myCenter.IsValid())
        {
          return false;
        }
      }

      return true;
    }
    #endregion

    #region SetArcByMiddlePoint
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Boolean SetArcByMiddlePoint(Point2D thePoint)
    {
      Boolean myRes;

      // thePoint goes in by ref and may be replaced by the computed center. myCCW is written by
      // the out parameter even when the call fails, while the center is kept only on success.
      myRes = GeomBuildModel.SetArcByMiddlePoint(myStartPoint, myEndPoint, ref thePoint, out myCCW);
      if (myRes)
      {
        myCenter = thePoint;
        if (CenterPointModified != null)
        {
          CenterPointModified(this, new EventArgs());
        }
      }
      return myRes;
    }
    #endregion

    #region SetArcByRadius

    [MethodImpl(MethodImplOptions.NoInlining)]
    public Boolean SetArcByRadius(Double theRadius, Boolean theCCW)
    {
      // 
      // Set the arc values by given redious

      Boolean myRes;

      // myCenter is assigned through the out parameter even when this returns false; only myCCW
      // and the event depend on success.
      myRes = GeomBuildModel.SetArcByRadius(myStartPoint, myEndPoint, theRadius, theCCW, out myCenter);
      if (myRes)
      {
        myCCW = theCCW;
        if (CenterPointModified != null)
        {
          CenterPointModified(this, new EventArgs());
        }
      }
      return myRes;
    }
    #endregion

    #region MoveEndPointByAngle
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Boolean MoveEndPointByAngle(Double theEndAngle)
    {
      Point2D myPoint2D;

      myPoint2D = GetArcPointByAngle(theEndAngle);

      // Assumes GetArcPointByAngle returns a non-null point; for a segment Radius is 0.
      if (!myPoint2D.IsValid())
      {
        return false;
      }

      // Changes the existing EndPoint object in place, so no MoveArc or CenterPointModified
      // follows, and the center and the start point stay as they were.
      EndPoint.SetCoords(myPoint2D.X, myPoint2D.Y);

      return true;
    }
    #endregion

    #region GetArcPointByAngle
    [MethodImpl(MethodImplOptions.NoInlining)]
    public Point2D GetArcPointByAngle(Double theAngle)
    {
      // 
      // Return the point for a given angle

      Point2D myRes;

      myRes = GeomBuildModel.GetPointByAngle(myCenter, Radius, theAngle);

      return myRes;
    }
    #endregion

    #region Clear
    /// <summary>
    /// Unlike the constructor, this nulls the center, so Center can return null afterwards and an
    /// arc built later needs its center set again.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    public void Clear()
    {
      // 
      // Clear all private variables
      // 
      myType = GeomElementType.Segment;
      myStartPoint = null;
      myEndPoint = null;
      myCenter = null;
      myCCW = true;
    }
    #endregion

    #region movePoint
    
    /// <summary>
    /// Point changes on an arc always go through MoveArc, so the start point, end point and center
    /// stay consistent with each other.
    /// </summary>
    [MethodImpl(MethodImplOptions.NoInlining)]
    private void movePoint(Point2D theNewPoint, Boolean theFirstPoint)
    {
      // 
      // Move the point to a new point and ajust the center point
      // theFirstPoint
      // true: StartPoint
      // false: EndPoint
      if(myType == GeomElementType.Segment)
      {
        if (theFirstPoint)
        {
          myStartPoint = theNewPoint;
        }
        else
        {
          myEndPoint = theNewPoint;
        }        
      }
      else if (myType == GeomElementType.Arc)
      {
        GeomBuildModel.MoveArc(ref myStartPoint, ref myEndPoint, ref myCenter, theNewPoint, theFirstPoint);
        
        if (CenterPointModified != null)
        {
          CenterPointModified(this, new EventArgs());
        }
      }
    }
    #endregion
    #endregion CurveElement
  }
}
