namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes
{
    public class ZAxis2DBase
    {
    }
}
