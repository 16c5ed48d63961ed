using System;
using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager.AlignmentCreation
{
    /// <summary>
    /// Builds the transformation that best moves the points' original coordinates (X_mm/Y_mm) onto
    /// their found ones (XNew_mm/YNew_mm), by a least-squares fit of a shift and turn, with or
    /// without a scale.
    /// </summary>
    public static class AlignmentCreator
    {
        public static Result CreateTranslateAndRotate(List<ICAADataPoint> thePoints, out CAATransformationBuilder theAlgo)
        {
            return create(thePoints, false, out theAlgo);
        }

        public static Result CreateTranslateRotateScale(List<ICAADataPoint> thePoints, out CAATransformationBuilder theAlgo)
        {
            return create(thePoints, true, out theAlgo);
        }

        private static Result create(List<ICAADataPoint> thePoints, bool isScaled, out CAATransformationBuilder theAlgo)
        {
            theAlgo = null;
            if (thePoints == null || thePoints.Count < 2)
                return Result.InvalidParameter;

            double aX = 0, aY = 0, aXNew = 0, aYNew = 0;
            foreach (ICAADataPoint aPoint in thePoints)
            {
                aX += aPoint.X_mm; aY += aPoint.Y_mm; aXNew += aPoint.XNew_mm; aYNew += aPoint.YNew_mm;
            }
            aX /= thePoints.Count; aY /= thePoints.Count; aXNew /= thePoints.Count; aYNew /= thePoints.Count;

            double aDot = 0, aCross = 0, aNorm = 0;
            foreach (ICAADataPoint aPoint in thePoints)
            {
                double dx = aPoint.X_mm - aX, dy = aPoint.Y_mm - aY, dxNew = aPoint.XNew_mm - aXNew, dyNew = aPoint.YNew_mm - aYNew;
                aDot += dx * dxNew + dy * dyNew;
                aCross += dx * dyNew - dy * dxNew;
                aNorm += dx * dx + dy * dy;
            }
            if (aNorm <= 0.0 || (aDot == 0.0 && aCross == 0.0))
                return Result.InvalidParameter;

            double anAngle_rad = Math.Atan2(aCross, aDot);
            double aScale = isScaled ? Math.Sqrt(aDot * aDot + aCross * aCross) / aNorm : 1.0;

            // Turn and scale about the centre of the original points, then shift that centre onto
            // the centre of the found points.
            theAlgo = new CAATransformationBuilder();
            theAlgo.AddRotationAroundCenter(anAngle_rad, aX, aY);
            if (isScaled)
                theAlgo.AddScalingFromCenter(aScale, aX, aY);
            theAlgo.AddTranslationAlgorithm(true, aXNew - aX, aYNew - aY);
            return Result.Success;
        }
    }
}
