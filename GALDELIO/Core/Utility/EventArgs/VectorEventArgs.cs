/*
 * Point event data for a segment. The start point goes to the base and is read through X, Y and Z,
 * while this class keeps the end point for EndX, EndY and EndZ.
 */
using System;
using System.Runtime.InteropServices;

namespace GALDELIO.Core.Utility.EventArgs
{
  [ComVisible(false)]
  public class VectorEventArgs : PointEventArgs
  {
    /// <summary>
    /// Holds the end point, while the base keeps the start in its own private field.
    /// </summary>
    private Point3D myPoint;

    public VectorEventArgs(Point3D theStartPoint, Point3D theEndPoint, int theAction) : base(theStartPoint, theAction)
    {
      this.myPoint = theEndPoint;
    }

    /// <summary>
    /// Both 2D points get Z = 0.0, so (1, 2) to (4, 6) becomes (1, 2, 0.0) to (4, 6, 0.0).
    /// </summary>
    public VectorEventArgs(Point2D theStartPoint, Point2D theEndPoint, int theAction)
      : this(new Point3D(theStartPoint.X, theStartPoint.Y, 0.0), new Point3D(theEndPoint.X, theEndPoint.Y, 0.0), theAction)
    {
    }

    public double EndX
    {
      get { return this.myPoint.X; }
    }

    public double EndY
    {
      get { return this.myPoint.Y; }
    }

    public double EndZ
    {
      get { return this.myPoint.Z; }
    }
  }
}
