namespace GALDELIO.CPro2DBase.Machines.Auxiliaries
{
    public static class Utilities
    {
    }
}
