namespace GALDELIO.CPro2DBase.Machines.Auxiliaries.StatusLightControlling
{
    public enum LEDStatus
    {
    }
}
