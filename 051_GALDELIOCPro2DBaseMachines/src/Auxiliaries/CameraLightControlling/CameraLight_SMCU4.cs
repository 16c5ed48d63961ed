namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.CameraLightControlling
{
    public class CameraLight_SMCU4
    {
    }
}
