namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera
{
    public class Focus
    {
    }
}
