using System.Collections.Generic;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.Core.Client.IContracts.Enumerations;
namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// Base of the searches for fiducials, circles and lines on the camera image.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class FiducialSearch
    {
        protected CameraController m_Camera;

        protected Machine2D m_Machine;

        protected FiducialSearchConfiguration m_FiducialSearchConfig;

        protected FiducialSearch(CameraController theCamera)
        {
            m_Camera = theCamera;
            m_Machine = theCamera.Machine;
            m_FiducialSearchConfig = new FiducialSearchConfiguration();
        }

        public FiducialSearchConfiguration FiducialSearchConfig
        {
            get { return m_FiducialSearchConfig; }
            set { m_FiducialSearchConfig = value; }
        }

        /// <summary>
        /// Searches corners; a search without corner finding finds none.
        /// </summary>
        public virtual int FindCorner(ref int theNumberFound)
        {
            theNumberFound = 0;
            return (int)Result.FUNCTION_NOT_AVAILABLE;
        }

        /// <summary>
        /// Hands the search values to the image processing; a search that takes them when it runs has nothing to hand on.
        /// </summary>
        public virtual Result SetFiducialValues()
        {
            return Result.NO_ERROR;
        }

        public abstract bool CircleFinderAvailable { get; }
        public abstract bool FiducialSearchAvailable { get; }
        public abstract Result FindAllFiducials(out bool isFound, out List<FiducialSearchResult> theResult);
        public abstract Result FindBestFiducial(out bool isFound, out FiducialSearchResult theResult);
        public abstract int FindCircles(ref int theNumberFound);
        public abstract int FindFiducials(ref int theNumberOfFiducialsFound);
        public abstract int FindLines(ref int theNumberFound);
        public abstract int GetFoundCircle(int theIndex, ref double theRadius, ref double theDistanceToCenterX, ref double theDistanceToCenterY);
        public abstract int GetFoundLine(int theIndex, ref double theRadius, ref double theAngle);
        public abstract int GetLineDistance(ref double theDistance);
        public abstract int GetNumberOfCirclesFound();
        public abstract int GetSearchResult(int Ci, ref double aPosX, ref double aPosY, ref double aDiam, ref double anAngle, ref double aScale, ref double aScore, ref double aTime);
        public abstract void InitFiducialParameters();
        public abstract bool LineWidthMeasurementAvailable { get; }
        public abstract Result LoadFiducialParameterSet(string theParameterSetName, bool theForceLoad);
        public abstract Result LoadFiducialParameterSet();
        public abstract Result SaveFiducialParameterSet(string theParameterSetName);
        internal abstract void executeShowFiducialSearchConfig();

        /// <summary>
        /// Finds the best fiducial, centres the camera on it (approaching from 1 mm off in X and Y,
        /// so the last move always comes from the same side) and searches again.
        /// </summary>
        public Result FindFiducialAndCenter(ref bool isFiducialFound)
        {
            FiducialSearchResult aResult;
            Result aRes = FindBestFiducial(out isFiducialFound, out aResult);
            if (aRes != Result.OK || !isFiducialFound)
            {
                return aRes;
            }
            GALDELIO.Core.Utility.Point2D aCenter = new GALDELIO.Core.Utility.Point2D(m_Machine.Movement.CurrentPosition_mm.X + aResult.PosX, m_Machine.Movement.CurrentPosition_mm.Y + aResult.PosY);
            aRes = m_Machine.Movement.MoveAbs(aCenter + new GALDELIO.Core.Utility.Point2D(1, 1));
            if (aRes != Result.OK)
            {
                return aRes;
            }
            aRes = m_Machine.Movement.MoveAbs(aCenter);
            if (aRes != Result.OK)
            {
                return aRes;
            }
            return FindBestFiducial(out isFiducialFound, out aResult);
        }
        /// <summary>
        /// Finds circles and returns the first one: its radius and the distance from its center to
        /// the camera image center.
        /// </summary>
        public Result FindAndReturnBestCircle(ref double theRadius, ref GALDELIO.Core.Utility.Point2D theDistanceToCenter)
        {
            int aNumberFound = 0;
            if (FindCircles(ref aNumberFound) != 0)
                return Result.INTERNAL_ERROR;
            if (aNumberFound <= 0)
                return Result.NotFound;
            double aDistX = 0.0, aDistY = 0.0;
            // Only the first circle (index 0) is reported. The distance point is assigned even
            // when the read fails.
            int aRes = GetFoundCircle(0, ref theRadius, ref aDistX, ref aDistY);
            theDistanceToCenter = new GALDELIO.Core.Utility.Point2D(aDistX, aDistY);
            if (aRes != 0)
                return Result.ErrorInvalidParameter;
            return Result.OK;
        }
        /// <summary>
        /// Measures the width of a milled channel between the two best parallel lines. With a surface
        /// thickness set, the width is taken at the bottom of the copper: the V of a 60 or 90 degree
        /// tool narrows it by 2 * tan(half angle) * thickness.
        /// </summary>
        public Result MeasureChannelWidth(GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType theToolShapeType, ref double theLineWidth_mm)
        {
            theLineWidth_mm = -1;
            if (!LineWidthMeasurementAvailable)
                return (Result)(-1);
            int aNumberFound = 0;
            if (FindLines(ref aNumberFound) != 0 || aNumberFound < 2 || GetLineDistance(ref theLineWidth_mm) != 0)
                return Result.NotFound;

            double aSurfaceThickness_mm = m_Machine.Settings2D.Material.SurfaceThickness_mm;
            if (theLineWidth_mm > 0 && m_Machine.Settings2D.Material.SurfaceThickness_mmSpecified)
            {
                double dAngle = 0d;
                switch (theToolShapeType)
                {
                    case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Degrees60:
                        dAngle = 0.5d * System.Math.PI / 3d;
                        break;
                    case GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Degrees90:
                        dAngle = 0.5d * System.Math.PI / 2d;
                        break;
                }
                if (dAngle > 0d)
                    theLineWidth_mm = System.Math.Max(theLineWidth_mm - 2d * System.Math.Tan(dAngle) * aSurfaceThickness_mm, 0d);
            }
            return Result.OK;
        }
    }
}
