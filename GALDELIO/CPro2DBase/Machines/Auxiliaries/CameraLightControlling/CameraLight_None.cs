using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling
{
    /// <summary>
    /// A machine without camera light (moved from 033): turning it off always succeeds, turning it on fails.
    /// </summary>
    public class CameraLight_None : CameraLight
    {
        public CameraLight_None(Machine2D theMachine) : base(theMachine)
        {
        }

        public override bool IsCameraLightDimmable
        {
            get { return false; }
        }

        protected override Result executeChangeCameraLight(double theValue_Percent, bool theForceChange)
        {
            if (theValue_Percent > 0.001)
                return Result.Failed;
            return Result.Ok;
        }
    }
}
