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
    }
}
