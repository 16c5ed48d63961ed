/*
 * Extends point event data with a second point. The inherited X, Y and Z give the start, and EndX,
 * EndY and EndZ give the end.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility.Drawing;
using GALDELIO.Core.Utility.Events;

namespace GALDELIO.Core.Utility.EventArgs
{
  [ComVisible(false)]
  public class VectorEventArgs : PointEventArgs
  {
    /// <summary>
    /// Holds the end point, apart from the base's private start point.
    /// </summary>
    private Point3D myPoint;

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
