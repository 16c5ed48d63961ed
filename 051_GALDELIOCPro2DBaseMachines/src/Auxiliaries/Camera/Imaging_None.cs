namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    public class Imaging_None : Imaging_Base
    {
    }
}
