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

        protected HeadController(Machine2D theMachine)
        {
            m_Machine = theMachine;
        }

        public abstract bool IsHeadAvailableForMachine(HeadTypes theHead);
        public abstract Result SetActiveHead(HeadTypes theHead, bool theMoveOffset);
        protected abstract Result convertMainHeadToHeadPosition(HeadTypes theHead, Point2D thePosition_mm, out Point2D theConvertedPosition_mm);
        protected abstract Result getCameraWorkingArea(out Rect2D theWorkingArea_mm);
    }
}
