//** Namespace *********************************************************
//**********************************************************************


namespace GALDELIO.Pritalio.Machines.Calibration
{
  //*******************************************************************
  //** Using **********************************************************
  //*******************************************************************


  using GALDELIO.Core.Utility;


  //*******************************************************************
  //** Class **********************************************************
  //*******************************************************************


  /// <summary>
  /// 2d-Point.
  /// Too transmit array of points through wcf as an input parameter, 
  /// an array of simple points has to be used, the keyword out or ref is forbidden.
  /// Redundant with device methods.
  /// </summary>
  public class SimplePoint2D : Point2D
  {
    /// <summary>
    /// Konstruktor
    /// </summary>
    /// <param name="theX">X-Coordinate</param>
    /// <param name="theY">Y-Coordinate</param>
    public SimplePoint2D(double theX, double theY)
    {
      // Coordinates are stored in millimetres, taken as given, with no range check.
      this.X = theX;
      this.Y = theY;
    }


    /// <summary>
    /// Konstruktor
    /// </summary>
    public SimplePoint2D() : this(0, 0)
    {
    }
  }
}
