using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling
{
    /// <summary>
    /// The light of the machine's camera (moved from 033): a non-dimmable light only knows off and on.
    /// </summary>
    public abstract class CameraLight
    {
        protected Machine2D m_Machine;

        protected CameraLight(Machine2D theMachine)
        {
            m_Machine = theMachine;
        }

        public abstract bool IsCameraLightDimmable { get; }

        protected abstract Result executeChangeCameraLight(double theValue_Percent, bool theForceChange);

        public Result ChangeCameraLight(double theValue_Percent)
        {
            return changeCameraLight(theValue_Percent, false);
        }

        /// <summary>
        /// The force flag lets non-dimmable lights skip the hardware on ordinary changes and act only on forced ones.
        /// </summary>
        public Result ForceChangeCameraLight(double theValue_Percent)
        {
            return changeCameraLight(theValue_Percent, true);
        }

        private Result changeCameraLight(double theValue_Percent, bool theForceChange)
        {
            // A non-dimmable light: 0.001 percent or less maps to 0, anything above to 1.
            if (!IsCameraLightDimmable)
            {
                theValue_Percent = theValue_Percent > 0.001 ? 1 : 0;
            }
            return executeChangeCameraLight(theValue_Percent, theForceChange);
        }
    }
}
