namespace GALDELIO.CPro2DBase.Machines.Auxiliaries
{
    public class HeadController
    {
    }
}
