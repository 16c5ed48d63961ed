using System;
using System.Linq;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager.Algorithms
{
    /// <summary>
    /// Takes the rotation of a measured grid out of its new coordinates: the angle by which the
    /// measured positions lie turned against the nominal ones (least squares) is turned back
    /// around the grid's lower left point, so that the correction keeps only the distortion.
    /// </summary>
    [ComVisible(false)]
    public class UnrotateGridAlgorithm : Transformation
    {
        private readonly Point2D myLowerLeftPoint;
        private double myAngle_rad;

        public UnrotateGridAlgorithm(Point2D theLowerLeftPoint)
        {
            myLowerLeftPoint = theLowerLeftPoint;
        }

        /// <summary>Finds the grid's rotation in theData and turns its new coordinates back.</summary>
        public override bool Transform(ICAAData theData)
        {
            if (theData.DataPointsSize < 2)
                return false;
            double anX = theData.DataPoints.Average(aPoint => aPoint.X_mm), anY = theData.DataPoints.Average(aPoint => aPoint.Y_mm);
            double anXNew = theData.DataPoints.Average(aPoint => aPoint.XNew_mm), anYNew = theData.DataPoints.Average(aPoint => aPoint.YNew_mm);
            double aCross = 0, aDot = 0;
            foreach (ICAADataPoint aPoint in theData.DataPoints)
            {
                double dx = aPoint.X_mm - anX, dy = aPoint.Y_mm - anY, dxNew = aPoint.XNew_mm - anXNew, dyNew = aPoint.YNew_mm - anYNew;
                aCross += dx * dyNew - dy * dxNew;
                aDot += dx * dxNew + dy * dyNew;
            }
            myAngle_rad = Math.Atan2(aCross, aDot);
            return rotateAll(theData, -myAngle_rad);
        }

        public override bool RevertTransformation(ICAAData theData)
        {
            return rotateAll(theData, myAngle_rad);
        }

        public override bool TransformSinglePoint(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm)
        {
            rotate(ref theXNew_mm, ref theYNew_mm, -myAngle_rad);
            return true;
        }

        public override bool RevertTransformSinglePoint(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm)
        {
            rotate(ref theXNew_mm, ref theYNew_mm, myAngle_rad);
            return true;
        }

        private bool rotateAll(ICAAData theData, double theAngle_rad)
        {
            foreach (ICAADataPoint aPoint in theData.DataPoints)
            {
                double aXNew = aPoint.XNew_mm, aYNew = aPoint.YNew_mm;
                rotate(ref aXNew, ref aYNew, theAngle_rad);
                aPoint.SetCoordinates(aPoint.X_mm, aPoint.Y_mm, aXNew, aYNew);
            }
            return true;
        }

        private void rotate(ref double theX_mm, ref double theY_mm, double theAngle_rad)
        {
            double dx = theX_mm - myLowerLeftPoint.X, dy = theY_mm - myLowerLeftPoint.Y;
            theX_mm = myLowerLeftPoint.X + dx * Math.Cos(theAngle_rad) - dy * Math.Sin(theAngle_rad);
            theY_mm = myLowerLeftPoint.Y + dx * Math.Sin(theAngle_rad) + dy * Math.Cos(theAngle_rad);
        }
    }
}
