using System;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager
{
    /// <summary>
    /// A measured point: where it should be (X_mm/Y_mm), where it was found (XNew_mm/YNew_mm) and
    /// the correction vector between both, as delta, length and angle to the Y axis.
    /// </summary>
    [ComVisible(false)]
    public class CAADataPoint : ICAADataPoint
    {
        public CAADataPoint()
        {
        }

        public CAADataPoint(double theX_mm, double theY_mm, double theXNew_mm, double theYNew_mm)
        {
            SetCoordinates(theX_mm, theY_mm, theXNew_mm, theYNew_mm);
        }

        /// <summary>A point measured where it should be.</summary>
        public CAADataPoint(Point2D thePoint) : this(thePoint.X, thePoint.Y, thePoint.X, thePoint.Y)
        {
        }

        /// <summary>A point that should be at thePoint and was found at theNewPoint.</summary>
        public CAADataPoint(Point2D thePoint, Point2D theNewPoint) : this(thePoint.X, thePoint.Y, theNewPoint.X, theNewPoint.Y)
        {
        }

        public int Number { get; set; }

        public int UniqueID { get; set; }

        public double X_mm { get; set; }

        public double Y_mm { get; set; }

        public double XNew_mm { get; set; }

        public double YNew_mm { get; set; }

        public double DeltaX_mm { get; set; }

        public double DeltaY_mm { get; set; }

        public double Length_mm { get; set; }

        /// <summary>Angle of the vector to the X axis, counter-clockwise.</summary>
        public double Angle_Deg { get; set; }

        /// <summary>Angle of the vector to the Y axis, clockwise.</summary>
        public double Angle_DegToYAxis { get; set; }

        public ICAADataPoint DeepCopy()
        {
            return (ICAADataPoint)MemberwiseClone();
        }

        public void SetCoordinates(double theX_mm, double theY_mm, double theXNew_mm, double theYNew_mm)
        {
            X_mm = theX_mm;
            Y_mm = theY_mm;
            XNew_mm = theXNew_mm;
            YNew_mm = theYNew_mm;
            DeltaX_mm = XNew_mm - X_mm;
            DeltaY_mm = YNew_mm - Y_mm;
            RecalcLengthAndAngle();
        }

        public void SetDeltaWithoutRecalculation(double theDeltaX_mm, double theDeltaY_mm)
        {
            DeltaX_mm = theDeltaX_mm;
            DeltaY_mm = theDeltaY_mm;
        }

        /// <summary>Length and angles from the delta.</summary>
        public void RecalcLengthAndAngle()
        {
            Length_mm = Math.Sqrt(DeltaX_mm * DeltaX_mm + DeltaY_mm * DeltaY_mm);
            Angle_Deg = Math.Atan2(DeltaY_mm, DeltaX_mm) * 180.0 / Math.PI;
            Angle_DegToYAxis = Math.Atan2(DeltaX_mm, DeltaY_mm) * 180.0 / Math.PI;
        }

        /// <summary>Delta from length and angle to the Y axis.</summary>
        public void RecalcFromDelta()
        {
            DeltaX_mm = Length_mm * Math.Sin(Angle_DegToYAxis * Math.PI / 180.0);
            DeltaY_mm = Length_mm * Math.Cos(Angle_DegToYAxis * Math.PI / 180.0);
            Angle_Deg = Math.Atan2(DeltaY_mm, DeltaX_mm) * 180.0 / Math.PI;
        }

        /// <summary>
        /// Makes the coordinates agree with the delta again: the original ones are moved back from
        /// the new ones, or the new ones are moved from the original ones.
        /// </summary>
        public void RecalcCoordinates(bool isRecalcOriginalCoords)
        {
            if (isRecalcOriginalCoords)
            {
                X_mm = XNew_mm - DeltaX_mm;
                Y_mm = YNew_mm - DeltaY_mm;
            }
            else
            {
                XNew_mm = X_mm + DeltaX_mm;
                YNew_mm = Y_mm + DeltaY_mm;
            }
        }

        public void SetParameters(double theLength_mm, double theAngle_DegToYAxis, bool isRecalcOriginalCoords)
        {
            Length_mm = theLength_mm;
            Angle_DegToYAxis = theAngle_DegToYAxis;
            RecalcFromDelta();
            RecalcCoordinates(isRecalcOriginalCoords);
        }

        public override string ToString()
        {
            return String.Format("{0}: ({1}; {2}) -> ({3}; {4})", Number, X_mm, Y_mm, XNew_mm, YNew_mm);
        }
    }
}
