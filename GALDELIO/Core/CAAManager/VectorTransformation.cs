using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager
{
    /// <summary>
    /// A transformation that works on each point (original and new coordinates) on its own.
    /// </summary>
    [ComVisible(false)]
    public abstract class VectorTransformation : Transformation
    {
        protected abstract void apply(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm, bool isRevert);

        public override bool Transform(ICAAData theData)
        {
            return each(theData, false);
        }

        public override bool RevertTransformation(ICAAData theData)
        {
            return each(theData, true);
        }

        public override bool TransformSinglePoint(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm)
        {
            apply(ref theX_mm, ref theY_mm, ref theXNew_mm, ref theYNew_mm, false);
            return true;
        }

        public override bool RevertTransformSinglePoint(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm)
        {
            apply(ref theX_mm, ref theY_mm, ref theXNew_mm, ref theYNew_mm, true);
            return true;
        }

        private bool each(ICAAData theData, bool isRevert)
        {
            foreach (ICAADataPoint aPoint in theData.DataPoints)
            {
                double x = aPoint.X_mm, y = aPoint.Y_mm, xNew = aPoint.XNew_mm, yNew = aPoint.YNew_mm;
                apply(ref x, ref y, ref xNew, ref yNew, isRevert);
                aPoint.SetCoordinates(x, y, xNew, yNew);
            }
            return true;
        }
    }

    /// <summary>Shifts the new coordinates, with isShiftWholeVector also the original ones.</summary>
    [ComVisible(false)]
    public class TranslationAlgorithm : VectorTransformation
    {
        private readonly bool myIsShiftWholeVector;
        private readonly double myX_mm;
        private readonly double myY_mm;

        public TranslationAlgorithm(bool isShiftWholeVector, double theTranslationInX_mm, double theTranslationInY_mm)
        {
            myIsShiftWholeVector = isShiftWholeVector;
            myX_mm = theTranslationInX_mm;
            myY_mm = theTranslationInY_mm;
        }

        protected override void apply(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm, bool isRevert)
        {
            double aSign = isRevert ? -1.0 : 1.0;
            theXNew_mm += aSign * myX_mm;
            theYNew_mm += aSign * myY_mm;
            if (myIsShiftWholeVector)
            {
                theX_mm += aSign * myX_mm;
                theY_mm += aSign * myY_mm;
            }
        }
    }

    /// <summary>
    /// Shifts the points (original and new coordinates) by the origin of the measurement, so that
    /// points measured relative to it get machine coordinates.
    /// </summary>
    [ComVisible(false)]
    public class AdjustOriginTranslation : TranslationAlgorithm
    {
        public AdjustOriginTranslation(double theOriginX_mm, double theOriginY_mm) : base(true, theOriginX_mm, theOriginY_mm)
        {
        }
    }

    /// <summary>Scales the correction vector (from the original to the new coordinates).</summary>
    [ComVisible(false)]
    public class ScalingAlgorithm : VectorTransformation
    {
        private readonly double myFactor;

        public ScalingAlgorithm(double theScalingFactor)
        {
            myFactor = theScalingFactor;
        }

        protected override void apply(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm, bool isRevert)
        {
            double aFactor = isRevert ? 1.0 / myFactor : myFactor;
            theXNew_mm = theX_mm + aFactor * (theXNew_mm - theX_mm);
            theYNew_mm = theY_mm + aFactor * (theYNew_mm - theY_mm);
        }
    }

    /// <summary>Rotates the points (original and new coordinates) around a center.</summary>
    [ComVisible(false)]
    public class RotationAroundCenterAlgorithm : VectorTransformation
    {
        private readonly double myAngle_rad;
        private readonly double myCenterX_mm;
        private readonly double myCenterY_mm;

        public RotationAroundCenterAlgorithm(double theAngle_rad, double theCenterX_mm, double theCenterY_mm)
        {
            myAngle_rad = theAngle_rad;
            myCenterX_mm = theCenterX_mm;
            myCenterY_mm = theCenterY_mm;
        }

        protected override void apply(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm, bool isRevert)
        {
            double anAngle = isRevert ? -myAngle_rad : myAngle_rad;
            rotate(ref theX_mm, ref theY_mm, anAngle);
            rotate(ref theXNew_mm, ref theYNew_mm, anAngle);
        }

        private void rotate(ref double theX_mm, ref double theY_mm, double theAngle_rad)
        {
            double dx = theX_mm - myCenterX_mm, dy = theY_mm - myCenterY_mm;
            double aCos = System.Math.Cos(theAngle_rad), aSin = System.Math.Sin(theAngle_rad);
            theX_mm = myCenterX_mm + dx * aCos - dy * aSin;
            theY_mm = myCenterY_mm + dx * aSin + dy * aCos;
        }
    }

    /// <summary>Scales the points (original and new coordinates) from a center.</summary>
    [ComVisible(false)]
    public class ScalingFromCenterAlgorithm : VectorTransformation
    {
        private readonly double myFactor;
        private readonly double myCenterX_mm;
        private readonly double myCenterY_mm;

        public ScalingFromCenterAlgorithm(double theScalingFactor, double theCenterX_mm, double theCenterY_mm)
        {
            myFactor = theScalingFactor;
            myCenterX_mm = theCenterX_mm;
            myCenterY_mm = theCenterY_mm;
        }

        protected override void apply(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm, bool isRevert)
        {
            double aFactor = isRevert ? 1.0 / myFactor : myFactor;
            theX_mm = myCenterX_mm + aFactor * (theX_mm - myCenterX_mm);
            theY_mm = myCenterY_mm + aFactor * (theY_mm - myCenterY_mm);
            theXNew_mm = myCenterX_mm + aFactor * (theXNew_mm - myCenterX_mm);
            theYNew_mm = myCenterY_mm + aFactor * (theYNew_mm - myCenterY_mm);
        }
    }

    /// <summary>Mirrors the points (original and new coordinates) at the X axis, scaling Y by the factor.</summary>
    [ComVisible(false)]
    public class FlipVerticalAlgorithm : VectorTransformation
    {
        private readonly double myFactor;

        public FlipVerticalAlgorithm(double theFactor)
        {
            myFactor = theFactor;
        }

        protected override void apply(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm, bool isRevert)
        {
            double aFactor = isRevert ? -1.0 / myFactor : -myFactor;
            theY_mm *= aFactor;
            theYNew_mm *= aFactor;
        }
    }
}
