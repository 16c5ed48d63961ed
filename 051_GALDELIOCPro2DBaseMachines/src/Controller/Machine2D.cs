namespace GALDELIO.CPro2DBase.Machines.Controller
{
    public class Machine2D
    {
    }
}
