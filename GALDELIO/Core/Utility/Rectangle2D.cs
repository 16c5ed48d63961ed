/*
 * Holds a rectangle given by two opposite corners plus a border tolerance, and tests 2D points
 * against it. Inside and border tests all go through one private containment check that accepts
 * corners in any order. Each border test builds a band of half-width BorderDeflection around one
 * edge line and asks whether the point lies in that band.
 */
using System;
using GALDELIO.Core.Utility;
namespace GALDELIO.Core.Utility
{
	public class Rectangle2D
	{
		private Point2D myPoint1;
		private Point2D myPoint2;
		/// <summary>
		/// Half-width of each edge band; with zero only points lying exactly on an edge line count
		/// as at the border.
		/// </summary>
		private double myBorderDeflection;
        /// <summary>
        /// Setters only; every test reads the fields at call time, so a change applies to the next
        /// call.
        /// </summary>
        public Point2D Point1
        {
            set { myPoint1 = value; }
        }
        public Point2D Point2
        {
            set { myPoint2 = value; }
        }
        public double BorderDeflection
        {
            set { myBorderDeflection = value; }
        }
		public Rectangle2D()
		{
			this.Init(new Point2D(), new Point2D(), 0);
		}
		public Rectangle2D(Point2D thePoint1, Point2D thePoint2, double theDef)
		{
			this.Init(thePoint1, thePoint2, theDef);
		}
		public void Init(Point2D thePoint1, Point2D thePoint2, double theDef)
		{
			myPoint1 = thePoint1;
			myPoint2 = thePoint2;
			myBorderDeflection = theDef;
		}
		public bool IsPointInside(Point2D thePoint)
		{
			// Includes points on the edges themselves, since the comparisons are inclusive.
			return (this.IsPointInsideRect(thePoint, myPoint1, myPoint2));
		}
		/// <summary>
		/// True if any of the four edge bands holds the point; the order only sets which check ends
		/// the search early.
		/// </summary>
		public bool IsPointAtBorder(Point2D thePoint)
		{
			if (this.IsPointAtX1Border(thePoint))
			{
				return (true);
			}
			else if (this.IsPointAtX2Border(thePoint))
			{
				return (true);
			}
			else if (this.IsPointAtY1Border(thePoint))
			{
				return (true);
			}
			else if (this.IsPointAtY2Border(thePoint))
			{
				return (true);
			}
			else
			{
				return (false);
			}
		}
		public bool IsPointAtX1Border(Point2D thePoint)
		{
			// Example: corners (0,0) and (10,5), deflection 1, give the band x from -1 to 1 and y
			// from -1 to 6, so (0.5, 3) is at this border.
			Point2D tmpPoint1 = new Point2D(myPoint1.X - myBorderDeflection, Math.Min(myPoint1.Y, myPoint2.Y) - myBorderDeflection);
			Point2D tmpPoint2 = new Point2D(myPoint1.X + myBorderDeflection, Math.Max(myPoint1.Y, myPoint2.Y) + myBorderDeflection);
			return (this.IsPointInsideRect(thePoint, tmpPoint1, tmpPoint2));
		}
		public bool IsPointAtX2Border(Point2D thePoint)
		{
			Point2D tmpPoint1 = new Point2D(myPoint2.X - myBorderDeflection, Math.Min(myPoint1.Y, myPoint2.Y) - myBorderDeflection);
			Point2D tmpPoint2 = new Point2D(myPoint2.X + myBorderDeflection, Math.Max(myPoint1.Y, myPoint2.Y) + myBorderDeflection);
			return (this.IsPointInsideRect(thePoint, tmpPoint1, tmpPoint2));
		}
		public bool IsPointAtY1Border(Point2D thePoint)
		{
			Point2D tmpPoint1 = new Point2D(Math.Min(myPoint1.X, myPoint2.X) - myBorderDeflection, myPoint1.Y - myBorderDeflection);
			Point2D tmpPoint2 = new Point2D(Math.Max(myPoint1.X, myPoint2.X) + myBorderDeflection, myPoint1.Y + myBorderDeflection);
			return (this.IsPointInsideRect(thePoint, tmpPoint1, tmpPoint2));
		}
		public bool IsPointAtY2Border(Point2D thePoint)
		{
			Point2D tmpPoint1 = new Point2D(Math.Min(myPoint1.X, myPoint2.X) - myBorderDeflection, myPoint2.Y - myBorderDeflection);
			Point2D tmpPoint2 = new Point2D(Math.Max(myPoint1.X, myPoint2.X) + myBorderDeflection, myPoint2.Y + myBorderDeflection);
			return (this.IsPointInsideRect(thePoint, tmpPoint1, tmpPoint2));
		}
		private bool IsPointInsideRect(Point2D thePoint, Point2D theRectPoint1, Point2D theRectPoint2)
		{
			bool tmpResult = false;
			Point2D tmpRectPoint1;
			Point2D tmpRectPoint2;
			// Copies are swapped below so the caller's points and the stored corners stay
			// untouched.
			tmpRectPoint1 = new Point2D(theRectPoint1);
			tmpRectPoint2 = new Point2D(theRectPoint2);
			// Orders each axis into min and max so corners may be given in any order.
			if (theRectPoint1.X > theRectPoint2.X)
			{
				tmpRectPoint1.X = theRectPoint2.X;
				tmpRectPoint2.X = theRectPoint1.X;
			}
			if (theRectPoint1.Y > theRectPoint2.Y)
			{
				tmpRectPoint1.Y = theRectPoint2.Y;
				tmpRectPoint2.Y = theRectPoint1.Y;
			}
			if (thePoint.Y >= tmpRectPoint1.Y)
			{
				if (thePoint.Y <= tmpRectPoint2.Y)
				{
					if (thePoint.X <= tmpRectPoint2.X)
					{
						if (thePoint.X >= tmpRectPoint1.X)
						{
							tmpResult = true;
						}
					}
				}
			}
			return (tmpResult);
		}

	}
}
