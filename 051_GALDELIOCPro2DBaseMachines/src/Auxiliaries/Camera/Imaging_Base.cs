namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    public class Imaging_Base
    {
    }
}
