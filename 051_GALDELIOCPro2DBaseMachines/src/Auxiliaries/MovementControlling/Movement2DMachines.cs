using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling
{
    /// <summary>
    /// Base of the machine movements: moves, their safety checks and the coordinate corrections.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public abstract class Movement2DMachines
    {
        protected Machine2D m_Machine;

        protected Movement2DMachines(Machine2D theMachine)
        {
            m_Machine = theMachine;
        }

        protected Point3D m_CurrentPosition_mm;

        protected double m_CurrentZ2Position_mm;

        /// <summary>
        /// The position last stored by UpdateCurrentPosition.
        /// </summary>
        public Point3D CurrentPosition_mm
        {
            get { return m_CurrentPosition_mm; }
            set { m_CurrentPosition_mm = value; }
        }

        /// <summary>
        /// Gets the position of X and Y from the controller (µm) in mm.
        /// </summary>
        public virtual Result ReadPositionFromMachine(ref Point2D thePosition)
        {
            double aX = 0;
            double aY = 0;
            try
            {
                if (m_Machine.MotionIO.GetAxisPosition(AxisID.Axis_X, ref aX) != Result.NoError ||
                    m_Machine.MotionIO.GetAxisPosition(AxisID.Axis_Y, ref aY) != Result.NoError)
                {
                    return Result.ReadCurrentPositionError;
                }
            }
            catch
            {
                return Result.MachineLostError;
            }
            thePosition.X = aX / 1000;
            thePosition.Y = aY / 1000;
            return Result.NoError;
        }

        /// <summary>
        /// The position read from the machine; if it cannot be read, the stored current position, else (-1, -1).
        /// </summary>
        public virtual Point2D GetExpectedPosition()
        {
            Point2D aPosition = new Point2D();
            if (ReadPositionFromMachine(ref aPosition) != Result.NoError)
            {
                aPosition = m_CurrentPosition_mm != null ? new Point2D(m_CurrentPosition_mm.X, m_CurrentPosition_mm.Y) : new Point2D(-1, -1);
            }
            return aPosition;
        }

        /// <summary>
        /// Stores X and Y of the expected position and the heights of both Z axes as the current position.
        /// </summary>
        internal virtual Result UpdateCurrentPosition()
        {
            Point2D aPosition = GetExpectedPosition();
            if (aPosition == null)
                return Result.CurrentPositionUnknown;
            if (m_CurrentPosition_mm == null)
                m_CurrentPosition_mm = new Point3D();
            m_CurrentPosition_mm.X = aPosition.X;
            m_CurrentPosition_mm.Y = aPosition.Y;
            m_CurrentPosition_mm.Z = m_Machine.ZAxis != null ? m_Machine.ZAxis.ExpectedZPosition_mm : 0;
            m_CurrentZ2Position_mm = m_Machine.ZAxis1 != null ? m_Machine.ZAxis1.ExpectedZPosition_mm : 0;
            return Result.NoError;
        }

        protected abstract Result CheckMovementAllowed(Point2D thePosition_mm);
        public abstract Result GetLaserOffset(Point2D thePosition_mm, out Point2D anOffset_mm);
        public abstract Result InitLaserOffsetCalibration(String theFileName, bool isForceReload);
        public abstract double RadiusLimitForCenterCorrection_mm { get; }
        public abstract Result ReverseLaserOffset(Point2D theLaserCoordinate_mm, out Point2D anOutput_mm);
        public abstract bool UsesCorneredMovements { get; }
        internal abstract double applyCopperThicknessToLineWidth(double theLineWidth_mm, ToolShapeType theType);
        protected abstract bool checkXYMovementAllowed();
        protected abstract Result createAndMoveSafePath(double theX_mm, double theY_mm, bool theForceChecking);
        protected abstract bool isCheckSafePathNeeded();
        protected abstract bool isPointToBeCorrected(Point2D thePoint2D);
        protected abstract Result moveCornered(double theXToSend_mm, double theYToSend_mm, Point2D thePosition_mm);
        protected abstract Result prepareSpecialMovement();
        protected abstract bool useCameraOffsetGrid(Point2D thePoint2D);
    }
}
