namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches
{
    public class Cover2DBase
    {
    }
}
