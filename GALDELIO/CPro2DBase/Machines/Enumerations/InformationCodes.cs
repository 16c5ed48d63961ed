namespace GALDELIO.CPro2DBase.Machines.Enumerations
{
    /// <summary>
    /// Info codes of the machine base. The machine's info events carry them in the InfoCode field that holds the
    /// machine's own PritalioInfoCodes (0-24, PositionChanged = 1), so their values lie past those.
    /// </summary>
    public enum InformationCodes
    {
        AirPressure = 100,
        OtherInfo,
        ShowExtendedError,
        ShowFatalError,
        ShowMessage,
        SpindleParameters,
        SpindleRunning,
    }
}
