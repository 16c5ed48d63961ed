using System.Collections.Generic;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries
{
    public abstract class HeadController
    {
        protected Machine2D m_Machine;

        protected HeadTypes m_ActiveHead;

        /// <summary>
        /// The height profiles measured per head.
        /// </summary>
        protected Dictionary<HeadTypes, CAATransformationBuilder> m_TopographyProfiles;

        /// <summary>
        /// Unknown until the first successful SetActiveHead (moved from 033's Head).
        /// </summary>
        protected HeadController(Machine2D theMachine)
        {
            m_Machine = theMachine;
            m_ActiveHead = HeadTypes.Unknown;
            m_TopographyProfiles = new Dictionary<HeadTypes, CAATransformationBuilder>();
        }

        public HeadTypes ActiveHead
        {
            get { return m_ActiveHead; }
        }

        public Result GetHeadPosition(CurrentPosition thePositionDescription, out Point3D thePosition_mm)
        {
            return GetHeadPosition(m_ActiveHead, thePositionDescription, out thePosition_mm);
        }

        /// <summary>
        /// The head's position: the expected one read from the machine, or the one last stored, converted from the
        /// main head to the head (X and Y; Z as it is). (-9999, -9999, -9999) where it cannot be had.
        /// </summary>
        public Result GetHeadPosition(HeadTypes theHead, CurrentPosition thePositionDescription, out Point3D theCurrentPosition_mm)
        {
            theCurrentPosition_mm = new Point3D(-9999, -9999, -9999);
            if (m_Machine.Movement == null || m_Machine.ZAxis == null)
            {
                return Result.NotInitialized;
            }
            Point2D aPositionXY;
            double aPositionZ;
            if (thePositionDescription == CurrentPosition.Expected)
            {
                aPositionXY = m_Machine.Movement.GetExpectedPosition();
                aPositionZ = m_Machine.ZAxis.ExpectedZPosition_mm;
            }
            else
            {
                if (m_Machine.Movement.CurrentPosition_mm == null)
                {
                    return Result.NotInitialized;
                }
                aPositionXY = new Point2D(m_Machine.Movement.CurrentPosition_mm.X, m_Machine.Movement.CurrentPosition_mm.Y);
                aPositionZ = m_Machine.Movement.CurrentPosition_mm.Z;
            }
            Point2D aConverted;
            Result aResult = convertMainHeadToHeadPosition(theHead, aPositionXY, out aConverted);
            if (aResult != Result.SUCCESS)
            {
                return aResult;
            }
            if (aConverted == null)
            {
                return Result.NotInitialized;
            }
            theCurrentPosition_mm = new Point3D(aConverted.X, aConverted.Y, aPositionZ);
            return Result.SUCCESS;
        }

        /// <summary>
        /// The machine's working area for the head: the camera's own area where it can be had, else the corners
        /// of the working area converted to the head.
        /// </summary>
        public Result GetWorkingArea(HeadTypes theHead, out Rect2D theWorkingArea_mm)
        {
            Rect2D anArea = m_Machine.Settings2D == null ? null : m_Machine.Settings2D.WorkingArea_mm;
            if (anArea != null)
            {
                if (theHead == HeadTypes.Camera && getCameraWorkingArea(out theWorkingArea_mm) == Result.SUCCESS && theWorkingArea_mm != null)
                {
                    return Result.SUCCESS;
                }
                Point2D aMin, aMax;
                if (convertMainHeadToHeadPosition(theHead, new Point2D(anArea.XMin, anArea.YMin), out aMin) == Result.SUCCESS &&
                    convertMainHeadToHeadPosition(theHead, new Point2D(anArea.XMax, anArea.YMax), out aMax) == Result.SUCCESS)
                {
                    theWorkingArea_mm = new Rect2D(aMin.X, aMax.X, aMin.Y, aMax.Y);
                    return Result.SUCCESS;
                }
            }
            theWorkingArea_mm = new Rect2D(-9999, -9999, -9999, -9999);
            return Result.NotInitialized;
        }

        /// <summary>
        /// The soft frame converted to the active head (X and Y; the Z limits as they are).
        /// </summary>
        public Result GetActiveHeadSoftFrame(out Rect3D theSoftFrame_mm)
        {
            Rect3D aSoftFrame = m_Machine.Settings2D == null ? null : m_Machine.Settings2D.Dimensions.SoftFrame_mm;
            Point2D aMin, aMax;
            if (aSoftFrame != null &&
                convertMainHeadToHeadPosition(m_ActiveHead, new Point2D(aSoftFrame.XMin, aSoftFrame.YMin), out aMin) == Result.SUCCESS &&
                convertMainHeadToHeadPosition(m_ActiveHead, new Point2D(aSoftFrame.XMax, aSoftFrame.YMax), out aMax) == Result.SUCCESS)
            {
                theSoftFrame_mm = new Rect3D(aMin.X, aMax.X, aMin.Y, aMax.Y, aSoftFrame.ZMin, aSoftFrame.ZMax);
                return Result.SUCCESS;
            }
            theSoftFrame_mm = new Rect3D(-9999, -9999, -9999, -9999, -9999, -9999);
            return Result.NotInitialized;
        }

        public abstract bool IsHeadAvailableForMachine(HeadTypes theHead);
        public abstract Result SetActiveHead(HeadTypes theHead, bool theMoveOffset);
        protected abstract Result convertMainHeadToHeadPosition(HeadTypes theHead, Point2D thePosition_mm, out Point2D theConvertedPosition_mm);
        protected abstract Result getCameraWorkingArea(out Rect2D theWorkingArea_mm);
        /// <summary>
        /// Finds the position that the offset moves onto the target: starting at theStart, the
        /// position is set to target minus the offset at the position until it changes by less than
        /// 0.1 um (at most 50 steps). The offset function marks a position it has no offset for with
        /// (-9999, -9999).
        /// </summary>
        public static Result ReverseOffset(Point2D theTarget, Point2D theStart, System.Func<Point2D, Point2D> theGetOffset, ref Point2D thePosition)
        {
            Point2D aPosition = new Point2D(theStart.X, theStart.Y);
            for (int i = 0; i < 50; i++)
            {
                Point2D anOffset = theGetOffset(aPosition);
                if (anOffset == null || (anOffset.X == -9999 && anOffset.Y == -9999))
                {
                    return Result.CoordinateCorrectionFailed;
                }
                Point2D aNext = theTarget - anOffset;
                bool isConverged = aNext.DistanceTo(aPosition) < 1e-4;
                aPosition = aNext;
                if (isConverged)
                {
                    thePosition = aPosition;
                    return Result.NoError;
                }
            }
            thePosition = aPosition;
            return Result.CoordinateCorrectionFailed;
        }

        #region Head position as the product UI layer (034) reads it
        public Result GetHeadPosition(CurrentPosition thePositionDescription, out Point4D thePosition_mm)
        {
            Point3D aPosition;
            Result aResult = GetHeadPosition(thePositionDescription, out aPosition);
            thePosition_mm = new Point4D(aPosition.X, aPosition.Y, aPosition.Z);
            return aResult;
        }
        #endregion

        #region Operation radius
        /// <summary>
        /// The operation radius given for the head's work, in mm; the head keeps its own
        /// mechanical radius.
        /// </summary>
        public double OperationRadius_mm { get; private set; }

        public void SetOperationRadius(double theRadius_mm)
        {
            OperationRadius_mm = theRadius_mm;
        }
        #endregion
    }
}
