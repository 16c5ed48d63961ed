namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Connecting
{
    public class Connection2DBase
    {
    }
}
