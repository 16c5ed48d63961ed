namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    public class Camera_IP : CameraController
    {
    }
}
