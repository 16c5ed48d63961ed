namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication
{
    public enum MessageWithDataType
    {
    }
}
