/*
 * Adds a 3D point to the action event data and exposes its three coordinates as read-only
 * properties.
 */
using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility.Drawing;
using GALDELIO.Core.Utility.Events;

namespace GALDELIO.Core.Utility.EventArgs
{
  [ComVisible(false)]
  public class PointEventArgs : ActionEventArgs
  {
    private Point3D myPoint;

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
