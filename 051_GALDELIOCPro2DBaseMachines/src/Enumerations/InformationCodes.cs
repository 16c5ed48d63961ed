namespace GALDELIO.CPro2DBase.Machines.Enumerations
{
    public enum InformationCodes
    {
        AirPressure,
        OtherInfo,
        ShowExtendedError,
        ShowFatalError,
        ShowMessage,
        SpindleParameters,
        SpindleRunning,
    }
}
