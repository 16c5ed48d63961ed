using System.Collections.Generic;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// Base of the image searches on the camera image: circles (fiducials, holes) and milled lines.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Imaging_Base
    {
        /// <summary>
        /// The parameters of the current circle search.
        /// </summary>
        protected FiducialSearchConfiguration m_FiducialSearchConfig;

        /// <summary>
        /// What kind of circle is searched.
        /// </summary>
        public enum CircleType
        {
            Automatic,
            Circle,
            CircleType_Inner,
            CircleType_Outer,
            DIP,
            Fiducial,
            Filled,
            GlasMasterSensor,
            Hole,
            RING,
            ToolholderFiducial,
            ToolshaftFiducial,
            Yellow,
        }

        /// <summary>
        /// Which algorithm searches the circle.
        /// </summary>
        public enum AlgoType
        {
            AlgoType_DefaultBlackPSCU,
            Contour,
            Default,
            EMGU,
            EmguCV,
            EmguCV_Contour,
            Hough,
            Manual,
            Normal,
            RANSAC_IMAGJ,
            Standard,
            Subpixel,
        }

        public abstract Result FindCircle(CircleType theCircleType, AlgoType theAlgoType, out bool isFound, out FiducialSearchResult theResult);

        public abstract Result FindCircle(double theDiameter_mm, double theMinDiameter_mm, double theMaxDiameter_mm, int theMinimumScore,
            CircleType theCircleType, AlgoType theAlgoType, out bool isFound, out FiducialSearchResult theResult);

        public abstract Result FindMillingLine(ToolShapeType theType, out double theWidth);

        public abstract Result FindMillingLine(bool isUseMaterialCorrection, out double theWidth_mm, out List<LineDescription> theResults);
    }
}
