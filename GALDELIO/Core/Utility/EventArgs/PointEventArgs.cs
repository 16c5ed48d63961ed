/*
 * Action event data that also carries a point. A 2D point is lifted into 3D, so X, Y and Z always
 * read one stored 3D point.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility.EventArgs
{
  [ComVisible(false)]
  public class PointEventArgs : ActionEventArgs
  {
    private Point3D myPoint;

    public PointEventArgs(Point3D thePoint, int theAction) : base(theAction)
    {
      this.myPoint = thePoint;
    }

    /// <summary>
    /// Z is fixed at 0.0, so (2, 5) becomes (2, 5, 0.0). The integer still goes to the action base.
    /// </summary>
    public PointEventArgs(Point2D thePoint, int theAction) : this(new Point3D(thePoint.X, thePoint.Y, 0.0), theAction)
    {
    }

    public double X
    {
      get { return this.myPoint.X; }
    }

    public double Y
    {
      get { return this.myPoint.Y; }
    }

    public double Z
    {
      get { return this.myPoint.Z; }
    }
  }
}
