namespace GALDELIO.Core.Utility
{
  using System;
  using System.Text;
  using GALDELIO.Core.Utility.Maths;

  /// <summary>
  /// Represents a 2D line
  /// </summary>
  public class Segment2D {

    #region Variables

    /// <summary>
    /// Defines the start point of a line.
    /// </summary>
    private Point2D myStartPoint;

    /// <summary>
    /// Defines the end point of a line.
    /// </summary>
    private Point2D myEndPoint;

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the start point.
    /// </summary>
    public Point2D StartPoint {
      get {
        return myStartPoint;
      }

      set {
        myStartPoint = value;
      }
    }

    /// <summary>
    /// Gets or sets the end point.
    /// </summary>
    public Point2D EndPoint {
      get {
        return myEndPoint;
      }

      set {
        myEndPoint = value;
      }
    }

    #endregion

    /// <summary>
    /// Empty constructor, both points set to 0;0
    /// </summary>
    public Segment2D() {
      this.StartPoint = new Point2D();
      this.EndPoint = new Point2D();
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="theStartPoint">Start Point</param>
    /// <param name="theEndPoint">End Point</param>
    public Segment2D(Point2D theStartPoint, Point2D theEndPoint) {
      this.StartPoint = theStartPoint;
      this.EndPoint = theEndPoint;
    }

    /// <summary>
    /// Constructor
    /// </summary>
    /// <param name="theLine">The other line</param>
    public Segment2D(Segment2D theLine)
      : this() {
      if (theLine != null) {
        this.StartPoint = theLine.StartPoint;
        this.EndPoint = theLine.EndPoint;
      }
    }

    /// <summary>
    /// Test if there are valid points defined
    /// </summary>
    /// <returns>True if valid</returns>
    public bool IsValid() {
      return (StartPoint != null) && StartPoint.IsValid() && (EndPoint != null) && EndPoint.IsValid();
    }

    /// <summary>
    /// Converts to string
    /// </summary>
    /// <returns>Formatted string</returns>
    public override string ToString() {
      StringBuilder aResult = new StringBuilder("Start point: (");
      aResult = aResult.Append(StartPoint.X);
      aResult = aResult.Append("; ");
      aResult = aResult.Append(StartPoint.Y);
      aResult = aResult.Append(") ");
      aResult = aResult.Append("End point: (");
      aResult = aResult.Append(EndPoint.X);
      aResult = aResult.Append("; ");
      aResult = aResult.Append(EndPoint.Y);
      aResult = aResult.Append(")");

      return aResult.ToString();
    }

    /// <summary>
    /// Calculates the lenght of the line
    /// </summary>
    /// <returns>the lenght of the line</returns>
    public double Lenght() {
      // Euclidean distance between the end points, e.g. (0;0) to (3;4) gives 5.
      return Math.Sqrt(Math.Pow(StartPoint.X - EndPoint.X, 2.0) + Math.Pow(StartPoint.Y - EndPoint.Y, 2.0));
    }

    /// <summary>
    /// Calculates the squared lenght of the line
    /// </summary>
    /// <returns>the squared lenght of the line</returns>
    public double LenghtSqr() {
      // Same sum as Lenght() without the square root. ProjectPoint divides by this value.
      return Math.Pow(StartPoint.X - EndPoint.X, 2.0) + Math.Pow(StartPoint.Y - EndPoint.Y, 2.0);
    }

    /// <summary>
    /// Project a point onto this line.
    /// </summary>
    /// <param name="thePoint">The point to project</param>
    /// <returns>The projected point</returns>
    public Point2D ProjectPoint(Point2D thePoint) {
      double lenght = this.LenghtSqr();
      // A segment shorter than the geometry precision is treated as a single point. Returning the
      // start point avoids dividing by a value near zero.
      if (lenght < MathEx.GeometryPrecision) {
        return this.StartPoint;
      }
      double lAbx = this.EndPoint.X - this.StartPoint.X;
      double lAby = this.EndPoint.Y - this.StartPoint.Y;
      // t is the position along the line, with 0 at the start point and 1 at the end point. It is
      // not clamped, so the projection can fall outside the segment. Example: start (0;0), end
      // (2;0), point (3;1): lenght = 4, t = 6 / 4 = 1.5, result (3;0).
      double t = (lAbx * (thePoint.X - this.StartPoint.X) + lAby * (thePoint.Y - this.StartPoint.Y)) / lenght;

      return new Point2D(this.StartPoint.X + lAbx * t, this.StartPoint.Y + lAby * t);
    }

    /// <summary>
    /// Mirror one point onto this line.
    /// </summary>
    /// <param name="thePoint">The point to mirror</param>
    /// <returns>The mirrored point</returns>
    public Point2D MirrorPoint(Point2D thePoint) {
      // The projection is unclamped, so the point is reflected across the infinite line through
      // the segment. Example: line (0;0)-(2;0), point (1;1) projects to (1;0) and mirrors to
      // (1;-1).
      Point2D lProjectedPoint = this.ProjectPoint(thePoint);
      double lAbx = lProjectedPoint.X - thePoint.X;
      double lAby = lProjectedPoint.Y - thePoint.Y;

      return new Point2D(thePoint.X + 2 * lAbx, thePoint.Y + 2 * lAby);
    }

    /// <summary>
    /// Check if this line intersects another line.
    /// </summary>
    /// <param name="theOtherLine">The other line</param>
    /// <returns>True if intersecting</returns>
    public bool Intersects(Segment2D theOtherLine) {
      bool result = false;

      if (this.IsValid() && theOtherLine != null && theOtherLine.IsValid()) {
        Point2D l1 = new Point2D(this.EndPoint.X - this.StartPoint.X, this.EndPoint.Y - this.StartPoint.Y);
        Point2D l2 = new Point2D(theOtherLine.EndPoint.X - theOtherLine.StartPoint.X, theOtherLine.EndPoint.Y - theOtherLine.StartPoint.Y);
        // Each line is written as a*x + b*y + c = 0 with normal (-dy; dx). The d values are signed
        // side tests of one segment's end points against the other segment's line.
        double la = -l1.Y;
        double lb = l1.X;
        double lc = -(la * this.StartPoint.X + lb * this.StartPoint.Y);

        double a_l = -l2.Y;
        double b_l = l2.X;
        double c_l = -(a_l * theOtherLine.StartPoint.X + b_l * theOtherLine.StartPoint.Y);

        double d1 = a_l * this.StartPoint.X + b_l * this.StartPoint.Y + c_l;
        double d2 = a_l * this.EndPoint.X + b_l * this.EndPoint.Y + c_l;

        double d3 = la * theOtherLine.StartPoint.X + lb * theOtherLine.StartPoint.Y + lc;
        double d4 = la * theOtherLine.EndPoint.X + lb * theOtherLine.EndPoint.Y + lc;

        // Both products must be strictly negative, so each segment must have its end points on
        // opposite sides of the other's line. Touching end points and collinear overlaps return
        // false.
        result = (d1 * d2 < 0) && (d3 * d4 < 0);
      }

      return result;
    }

    /// <summary>
    /// Copy the values of one line to the other line.
    /// </summary>
    /// <param name="theValuesToCopy">Copy from this line</param>
    /// <param name="theLineToCopyTo">Copy to this line</param>
    /// <returns>True on success</returns>
    public static bool DeepCopyValues(Segment2D theValuesToCopy, Segment2D theLineToCopyTo) {
      bool result = false;

      if (theLineToCopyTo != null && theValuesToCopy != null) {
        Point2D.DeepCopyValues(theValuesToCopy.StartPoint, theLineToCopyTo.StartPoint);
        Point2D.DeepCopyValues(theValuesToCopy.EndPoint, theLineToCopyTo.EndPoint);

        result = true;
      }

      return result;
    }
  }
}
