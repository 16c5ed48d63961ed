namespace GALDELIO.CPro2DBase.Machines.Enumerations
{
    public enum ExtractionFilterState
    {
    }
}
