using System.Collections.Generic;
using System.Runtime.InteropServices;
using GALDELIO.Core.Utility;

namespace GALDELIO.Core.CAAManager
{
    /// <summary>
    /// A chain of transformations, applied in the order they were added.
    /// </summary>
    [ComVisible(false)]
    public class CAATransformationBuilder
    {
        private readonly List<Transformation> myTransformations = new List<Transformation>();

        public List<Transformation> Transformations
        {
            get { return myTransformations; }
        }

        public void AddTransformation(Transformation theTransformation)
        {
            myTransformations.Add(theTransformation);
        }

        public void Clear()
        {
            myTransformations.Clear();
        }

        public void AddTranslationAlgorithm(bool isShiftWholeVector, double theTranslationInX_mm, double theTranslationInY_mm)
        {
            AddTransformation(new TranslationAlgorithm(isShiftWholeVector, theTranslationInX_mm, theTranslationInY_mm));
        }

        public void AddScalingAlgorithm(double theScalingFactor)
        {
            AddTransformation(new ScalingAlgorithm(theScalingFactor));
        }

        public void AddRotationAroundCenter(double theAngle_rad, double theOffsetX_mm, double theOffsetY_mm)
        {
            AddTransformation(new RotationAroundCenterAlgorithm(theAngle_rad, theOffsetX_mm, theOffsetY_mm));
        }

        public void AddScalingFromCenter(double theScalingFactor, double theCenterX_mm, double theCenterY_mm)
        {
            AddTransformation(new ScalingFromCenterAlgorithm(theScalingFactor, theCenterX_mm, theCenterY_mm));
        }

        /// <summary>Transforms all points; false as soon as a transformation fails.</summary>
        public bool Transform(ICAAData theData)
        {
            foreach (Transformation aTransformation in myTransformations)
            {
                if (!aTransformation.Transform(theData))
                    return false;
            }
            return true;
        }

        public bool Transform(ref double theX_mm, ref double theY_mm, ref double theXNew_mm, ref double theYNew_mm)
        {
            foreach (Transformation aTransformation in myTransformations)
            {
                if (!aTransformation.TransformSinglePoint(ref theX_mm, ref theY_mm, ref theXNew_mm, ref theYNew_mm))
                    return false;
            }
            return true;
        }

        /// <summary>Moves thePoint to where the transformations put it.</summary>
        public bool Transform(Point2D thePoint)
        {
            double x = thePoint.X, y = thePoint.Y, xNew = thePoint.X, yNew = thePoint.Y;
            bool isTransformed = Transform(ref x, ref y, ref xNew, ref yNew);
            if (isTransformed)
                thePoint.SetCoords(xNew, yNew);
            return isTransformed;
        }

        public bool TransformPoint2D(Point2D thePoint)
        {
            return Transform(thePoint);
        }

        #region default alignment of fiducials the machine drilled itself
        public void addFlipVertical(double theFactor)
        {
            AddTransformation(new FlipVerticalAlgorithm(theFactor));
        }
        #endregion
    }
}
