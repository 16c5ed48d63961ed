namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling
{
    public class Movement2DMachines
    {
    }
}
