using System;
using GALDELIO.Core.Client.IContracts.Enumerations;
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
