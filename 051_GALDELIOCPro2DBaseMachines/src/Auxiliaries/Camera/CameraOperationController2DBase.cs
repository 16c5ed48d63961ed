namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    public abstract class CameraOperationController2DBase
    {
        protected abstract void executeSpiralSearch();
        protected abstract void pickOverlayColor();
        protected abstract void setCurrentHeightAsFocusHeight();
    }
}
