using GALDELIO.CPro2DBase.Machines.Controller;

namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    /// <summary>
    /// The operations the camera view starts on the machine (spiral search, overlay colour, focus height, image settings).
    /// </summary>
    public abstract class CameraOperationController2DBase
    {
        protected Machine2D m_Machine;

        protected ICameraView m_CameraView;

        protected CameraOperationController2DBase(Machine2D theMachine, ICameraView theCameraView)
        {
            m_Machine = theMachine;
            m_CameraView = theCameraView;
        }

        protected abstract void executeSpiralSearch();
        protected abstract void pickOverlayColor();
        protected abstract void setCurrentHeightAsFocusHeight();

        /// <summary>
        /// Runs a camera-dialog action that this layer has a step for; other actions are left to the
        /// machine's controller.
        /// </summary>
        public virtual void ExecuteOperation(CameraDialogActions theOperation)
        {
            switch (theOperation)
            {
                case CameraDialogActions.ExecuteSpiralSearch:
                    executeSpiralSearch();
                    break;
                case CameraDialogActions.SetOverlayColor:
                    pickOverlayColor();
                    break;
                case CameraDialogActions.SetCurrentHeightAsFocusHeight:
                    setCurrentHeightAsFocusHeight();
                    break;
                case CameraDialogActions.CameraSettings:
                    m_Machine.Camera.ShowSettings();
                    break;
            }
        }
    }
}
