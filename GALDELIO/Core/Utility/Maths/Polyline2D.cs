using System;
using System.Collections.Generic;
using System.Linq;

namespace GALDELIO.Core.Utility.Maths
{
	/// <summary>
	/// Ordered list of vertices; open or closed. Segments are rebuilt from the points on every
	/// read, so edits to Points show up at once.
	/// </summary>
	public class Polyline2D
	{
		#region Attributes

		private List<Point2D> myPoints;
		private bool myIsClosed;

		#endregion

		#region Properties

		/// <summary>
		/// Gets the start point.
		/// </summary>
		/// <value>The start point.</value>
		public Point2D StartPoint
		{
			get
			{
				if (IsEmpty)
				{
					return null;
				}
				else
				{
					return myPoints.First();
				}
			}
		}

		public Point2D EndPoint
		{
			get
			{
				if (IsEmpty)
				{
					return null;
				}
				else
				{
					return myPoints.Last();
				}
			}
		}

		public bool IsEmpty
		{
			get { return myPoints == null || myPoints.Count == 0; }
		}

		/// <summary>
		/// Gets or sets the value indicating whether the curve is closed or not
		/// </summary>
		/// <value>The is closed.</value>
		public bool IsClosed
		{
			get { return myIsClosed; }
			set { myIsClosed = value; }
		}
		#endregion

		#region Constructor

		/// <summary>
		/// Initializes a new instance of the  class.
		/// </summary>
		public Polyline2D()
		{
			myPoints = new List<Point2D>();
		}

		/// <summary>
		/// Initializes a new instance of the  class.
		/// </summary>
		/// <param name="thePoints">The points.</param>
		public Polyline2D(List<Point2D> thePoints)
			: this()
		{
			if (thePoints != null)
			{
				myPoints.AddRange(thePoints);
			}
		}

		public List<Point2D> Points
		{
			get { return myPoints; }
			// Copies into the existing list rather than replacing it, so a reference taken earlier
			// from Points stays live; null leaves it empty.
			set
			{
				if (ReferenceEquals(value, myPoints))
				{
					return;
				}
				myPoints.Clear();
				if (value != null)
				{
					myPoints.AddRange(value);
				}
			}
		}

		public List<Segment2D> Segments
		{
			get
			{
				List<Segment2D> segments = new List<Segment2D>();
				if (!IsEmpty && Points.Count > 1)
				{
					int i;
					for (i = 0; i < Points.Count - 1; i++)
					{
						segments.Add(new Segment2D(Points[i], Points[i + 1]));
					}
					if (IsClosed)
					{
						// After the loop i is the last index, so this adds the closing edge from
						// the last point back to the first.
						segments.Add(new Segment2D(Points[i], Points[0]));
					}
				}
				return segments;
			}
		}
		#endregion


		/// <summary>
		/// Determines whether the specified thePoint is inside.
		/// </summary>
		/// <param name="thePoint">The point.</param>
		/// <returns>
		/// <c>true</c> if the specified thePoint is inside the curve otherwise, <c>false</c>.
		/// </returns>
		public bool IsInside(Point2D thePoint)
		{
			bool result;

			double max;
			int intersections;

			// At least three points are needed to enclose an area; fewer, or an invalid point,
			// count as outside.
			if (IsEmpty || thePoint == null || !thePoint.IsValid() || Points.Count <= 2)
			{
				result = false;
			}
			else
			{
				max = thePoint.X;
				foreach (Point2D p in Points)
				{
					max = Math.Max(max, p.X);
				}

				// Ray cast to the right ending 100 past the largest X, so it always extends beyond
				// every vertex.
				Segment2D s = new Segment2D(thePoint, new Point2D(max + 100, thePoint.Y));

				if (IsClosed)
				{
					intersections = 0;
					foreach (Segment2D ss in Segments)
					{
						if (ss.Intersects(s))
						{
							intersections++;
						}
					}
					// A vertex lying on the ray whose neighbours lie on opposite sides of it is one crossing.
					for (int i = 0; i < Points.Count; i++)
					{
						Point2D prev = Points[(i + Points.Count - 1) % Points.Count];
						Point2D next = Points[(i + 1) % Points.Count];
						if (Points[i].Y == thePoint.Y && Points[i].X > thePoint.X
							&& (prev.Y - thePoint.Y) * (next.Y - thePoint.Y) < 0)
						{
							intersections++;
						}
					}
					// An odd number of edge crossings means the point is inside, e.g. 1 or 3
					// inside, 0 or 2 outside.
					result = ((intersections % 2) == 1);
				}
				else
				{
					// An open polyline encloses nothing, so no point is inside it.
					result = false;
				}
			}
			return result;
		}
	}
}
