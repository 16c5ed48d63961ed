namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing
{
    public class Startup2DBase
    {
    }
}
