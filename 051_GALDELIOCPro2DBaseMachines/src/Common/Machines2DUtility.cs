namespace GALDELIO.CPro2DBase.Machines.Common
{
    public static class Machines2DUtility
    {
    }
}
