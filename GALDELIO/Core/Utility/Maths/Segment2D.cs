/*
 * Models a mutable 2D line segment held as two Point2D endpoints and computes geometry on it. The
 * squared length feeds ProjectPoint, and MirrorPoint builds on ProjectPoint to reflect a point
 * across the segment's line. Intersects checks that each segment's endpoints lie on opposite sides
 * of the other's line. DeepCopyValues copies endpoint values between two existing segments.
 */
using System;
using System.Text;

namespace GALDELIO.Core.Utility.Maths
{
   public class Segment2D
   {
      #region Member variables

      /// <summary>
      /// The setters accept null, and IsValid checks for that before Intersects uses the endpoints.
      /// </summary>
      private Point2D myStartPoint;
      private Point2D myEndPoint;

      #endregion Member variables

      #region Public properties

      public Point2D StartPoint
      {
         get => this.myStartPoint;
         set => this.myStartPoint = value;
      }

      public Point2D EndPoint
      {
         get => this.myEndPoint;
         set => this.myEndPoint = value;
      }

      #endregion Public properties

      #region Constructors

      public Segment2D()
      {
         this.StartPoint = new Point2D();
         this.EndPoint = new Point2D();
      }

      public Segment2D(Point2D theStartPoint, Point2D theEndPoint)
      {
         this.StartPoint = theStartPoint;
         this.EndPoint = theEndPoint;
      }

      #endregion Constructors

      #region Functions

      public bool IsValid()
      {
         return this.StartPoint != null && this.EndPoint != null && this.StartPoint.IsValid() && this.EndPoint.IsValid();
      }

      public override string ToString()
      {
         var aTextBuilder = new StringBuilder("");
         aTextBuilder.Append(this.StartPoint.X);
         aTextBuilder.Append(", ");
         aTextBuilder.Append(this.StartPoint.Y);
         aTextBuilder.Append("; ");
         aTextBuilder.Append(this.EndPoint.X);
         aTextBuilder.Append(", ");
         aTextBuilder.Append(this.EndPoint.Y);
         return aTextBuilder.ToString();
      }

      public double Lenght()
      {
         return Math.Sqrt(Math.Pow(this.StartPoint.X - this.EndPoint.X, 2.0) + Math.Pow(this.StartPoint.Y - this.EndPoint.Y, 2.0));
      }

      public double LenghtSqr()
      {
         return Math.Pow(this.StartPoint.X - this.EndPoint.X, 2.0) + Math.Pow(this.StartPoint.Y - this.EndPoint.Y, 2.0);
      }

      public Point2D ProjectPoint(Point2D thePoint)
      {
         double aLenght = this.LenghtSqr();
         // For a near-zero-length segment this returns the StartPoint object itself, which avoids
         // dividing by almost zero.
         if (aLenght < MathEx.GeometryPrecision)
            return this.StartPoint;

         double dx = this.EndPoint.X - this.StartPoint.X;
         double dy = this.EndPoint.Y - this.StartPoint.Y;
         // t is the fraction along the segment and is not clamped, so the result can fall beyond
         // an end. With start (0,0), end (2,0) and point (3,1), t = 6/4 = 1.5, giving (3,0).
         double t = (dx * (thePoint.X - this.StartPoint.X) + dy * (thePoint.Y - this.StartPoint.Y)) / aLenght;

         return new Point2D(this.StartPoint.X + dx * t, this.StartPoint.Y + dy * t);
      }

      public Point2D MirrorPoint(Point2D thePoint)
      {
         Point2D aProjectedPoint = this.ProjectPoint(thePoint);

         // Doubling the offset from the point to its foot reflects it across the line, so (3,1)
         // with foot (3,0) becomes (3,-1).
         double dx = aProjectedPoint.X - thePoint.X;
         double dy = aProjectedPoint.Y - thePoint.Y;

         return new Point2D(thePoint.X + 2.0 * dx, thePoint.Y + 2.0 * dy);
      }

      public bool Intersects(Segment2D theOtherLine)
      {
         //from http://stackoverflow.com/questions/563198/how-do-you-detect-where-two-line-segments-intersect
         bool aIntersectionFound = false;
         double t1;
         double t2;
         double t3;
         double t4;
         double t5;
         double t6;
         double t7;
         double t8;
         double t9;
         double t10;

         if (this.IsValid() && theOtherLine != null && theOtherLine.IsValid())
         {
            var aVector1 = new Point2D(this.EndPoint.X - this.StartPoint.X, this.EndPoint.Y - this.StartPoint.Y);
            var aVector2 = new Point2D(theOtherLine.EndPoint.X - theOtherLine.StartPoint.X, theOtherLine.EndPoint.Y - theOtherLine.StartPoint.Y);

            // (t7, t8) is a normal to this segment and t9 its offset, so t10 and t4 are the signed
            // sides of the other segment's endpoints. t1 to t3 do the same for the other segment,
            // which gives t5 and t6.
            t7 = -aVector1.Y;
            t8 = aVector1.X;
            t9 = -(t7 * this.StartPoint.X + t8 * this.StartPoint.Y);

            t10 = t7 * theOtherLine.StartPoint.X + t8 * theOtherLine.StartPoint.Y + t9;

            t1 = -aVector2.Y;

            t2 = aVector2.X;

            t3 = -(t1 * theOtherLine.StartPoint.X + t2 * theOtherLine.StartPoint.Y);

            t5 = t1 * this.StartPoint.X + t2 * this.StartPoint.Y + t3;
            t6 = t1 * this.EndPoint.X + t2 * this.EndPoint.Y + t3;

            // Both products must be strictly negative. Segments that only touch at an endpoint, or
            // that lie on one line, therefore report no intersection.
            if (t5 * t6 < 0.0)
            {
               t4 = t7 * theOtherLine.EndPoint.X + t8 * theOtherLine.EndPoint.Y + t9;

               aIntersectionFound = t10 * t4 < 0.0;
            }
         }
         return aIntersectionFound;
      }

      public static bool DeepCopyValues(Segment2D theValuesToCopy, Segment2D theLineToCopyTo)
      {
         // Endpoints go pairwise to Point2D.DeepCopyValues, so the target keeps its own point
         // objects. False means either segment was null and nothing was done.
         if (theValuesToCopy != null && theLineToCopyTo != null)
         {
            Point2D.DeepCopyValues(theValuesToCopy.StartPoint, theLineToCopyTo.StartPoint);
            Point2D.DeepCopyValues(theValuesToCopy.EndPoint, theLineToCopyTo.EndPoint);

            return true;
         }
         return false;
      }

      #endregion Functions
   }
}
