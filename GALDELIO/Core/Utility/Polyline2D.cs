namespace GALDELIO.Core.Utility
{
  using System;
  using System.Collections.Generic;
  using System.Linq;

  /// <summary>
  /// Polyline or Polygon
  /// </summary>
  public class Polyline2D {

    #region Variables

    /// <summary>
    /// Contains all 2D points of the polyline
    /// </summary>
    private List<Point2D> myPoints;

    /// <summary>
    /// Closed or open polyline
    /// </summary>
    private bool myIsClosed;

    #endregion

    #region Properties

    /// <summary>
    /// Gets the start point.
    /// </summary>
    public Point2D StartPoint {
      get {
        if (IsEmpty) {
          return null;
        }

        // StartPoint and EndPoint are null for an empty polyline.
        return myPoints.First();
      }
    }

    /// <summary>
    /// Gets the end point.
    /// </summary>
    public Point2D EndPoint {
      get {
        if (IsEmpty) {
          return null;
        }

        return myPoints.Last();
      }
    }

    /// <summary>
    /// Gets a value indicating whether the polyline is empty.
    /// </summary>
    public bool IsEmpty {
      get {
        return myPoints == null || myPoints.Count == 0;
      }
    }

    /// <summary>
    /// Gets or sets a value indicating whether the polyline is closed.
    /// </summary>
    public bool IsClosed {
      get {
        return myIsClosed;
      }

      set {
        myIsClosed = value;
      }
    }

    #endregion

    /// <summary>
    /// Default constructor, empty polyline.
    /// </summary>
    public Polyline2D() {
      this.myPoints = new List<Point2D>();
    }

    /// <summary>
    /// Sets a list of 2D points.
    /// </summary>
    /// <param name="thePoints">List of 2D points</param>
    public Polyline2D(List<Point2D> thePoints)
      : this() {
      if (thePoints != null) {
        this.myPoints.AddRange(thePoints);
      }
    }

    /// <summary>
    /// Gets or sets the 2D points of the polyline.
    /// </summary>
    public List<Point2D> Points {
      get {
        // Returns the live list, so changes to it change this polyline directly.
        return this.myPoints;
      }

      set {
        if (ReferenceEquals(value, this.myPoints)) {
          return;
        }

        this.myPoints.Clear();

        if (value != null) {
          this.myPoints.AddRange(value);
        }
      }
    }

    /// <summary>
    /// Gets the segments of this polyline.
    /// </summary>
    public List<Segment2D> Segments {
      get {
        List<Segment2D> result = new List<Segment2D>();

        if (!this.IsEmpty && this.Points.Count > 1) {
          int lIndex = 0;
          // After the loop lIndex is Count - 1, so the closing segment joins the last point to the
          // first.
          for (lIndex = 0; lIndex < this.Points.Count - 1; lIndex++) {
            result.Add(new Segment2D(this.Points[lIndex], this.Points[lIndex + 1]));
          }

          if (this.IsClosed) {
            result.Add(new Segment2D(this.Points[lIndex], this.Points[0]));
          }
        }

        return result;
      }
    }

    /// <summary>
    /// Checks if a 2D point is inside of the polyline.
    /// </summary>
    /// <param name="thePoint">The 2D point to check</param>
    /// <returns>True if the 2D point is inside/on the border of this polyline</returns>
    public bool IsInside(Point2D thePoint) {
      bool result = false;

      // check if points are valid, if number of points >= 3 and if polyline is closed
      if (thePoint != null && thePoint.IsValid() && !this.IsEmpty && this.Points.Count > 2 && this.IsClosed) {
        // Ray casting: a horizontal ray runs right from the point to 100 beyond the largest X, so
        // it always ends outside the polygon.
        double lXMax = thePoint.X;
        foreach (Point2D point in this.Points) {
          lXMax = Math.Max(lXMax, point.X);
        }

        Segment2D crossingLine = new Segment2D(thePoint, new Point2D(lXMax + 100, thePoint.Y));

        int crossings = 0;
        foreach (Segment2D lOtherLine in this.Segments) {
          // Intersects needs strict opposite sides, so a ray that passes exactly through a vertex
          // or runs along an edge adds no crossing.
          if (lOtherLine.Intersects(crossingLine)) {
            crossings++;
          }
        }

        // A vertex lying on the ray whose neighbours lie on opposite sides of it is one crossing.
        int lCount = this.Points.Count;
        for (int i = 0; i < lCount; i++) {
          Point2D lVertex = this.Points[i];
          Point2D lPrev = this.Points[(i + lCount - 1) % lCount];
          Point2D lNext = this.Points[(i + 1) % lCount];
          if (lVertex.Y == thePoint.Y && lVertex.X > thePoint.X
              && (lPrev.Y - thePoint.Y) * (lNext.Y - thePoint.Y) < 0) {
            crossings++;
          }
        }

        // point is inside if number of crossings is odd
        result = crossings % 2 == 1;
      }

      return result;
    }
  }
}
