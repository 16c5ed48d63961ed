using System.Collections.Generic;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager.Algorithms
{
    /// <summary>
    /// A correction interpolated from measured points: at a position (its original coordinates)
    /// the correction vector (XNew - X, YNew - Y) of the measured points around it is interpolated
    /// and added to the new coordinates. A position the measured points do not cover is left
    /// unchanged and the transformation answers false.
    /// </summary>
    [ComVisible(false)]
    public abstract class InterpolationAlgorithm : Transformation
    {
        protected abstract bool interpolate(double theX_mm, double theY_mm, out double theDeltaX_mm, out double theDeltaY_mm);

        public override bool Transform(ICAAData theData)
        {
            return each(theData, 1.0);
        }

        public override bool RevertTransformation(ICAAData theData)
        {
            return each(theData, -1.0);
        }

        public override bool TransformSinglePoint(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm)
        {
            return single(theX_mm, theY_mm, ref theXNew_mm, ref theYNew_mm, 1.0);
        }

        public override bool RevertTransformSinglePoint(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm)
        {
            return single(theX_mm, theY_mm, ref theXNew_mm, ref theYNew_mm, -1.0);
        }

        private bool single(double theX_mm, double theY_mm, ref double theXNew_mm, ref double theYNew_mm, double theSign)
        {
            double aDeltaX, aDeltaY;
            if (!interpolate(theX_mm, theY_mm, out aDeltaX, out aDeltaY))
                return false;
            theXNew_mm += theSign * aDeltaX;
            theYNew_mm += theSign * aDeltaY;
            return true;
        }

        // All deltas are found first, so that on a failure no point has been changed.
        private bool each(ICAAData theData, double theSign)
        {
            List<double[]> aDeltas = new List<double[]>();
            foreach (ICAADataPoint aPoint in theData.DataPoints)
            {
                double aDeltaX, aDeltaY;
                if (!interpolate(aPoint.X_mm, aPoint.Y_mm, out aDeltaX, out aDeltaY))
                    return false;
                aDeltas.Add(new[] { aDeltaX, aDeltaY });
            }
            int i = 0;
            foreach (ICAADataPoint aPoint in theData.DataPoints)
            {
                aPoint.SetCoordinates(aPoint.X_mm, aPoint.Y_mm, aPoint.XNew_mm + theSign * aDeltas[i][0], aPoint.YNew_mm + theSign * aDeltas[i][1]);
                i++;
            }
            return true;
        }
    }
}
