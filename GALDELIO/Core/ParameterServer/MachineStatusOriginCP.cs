namespace GALDELIO.Core.ParameterServer
{
    /// <summary>
    /// Where in the program a machine status message comes from.
    /// </summary>
    public enum MachineStatusOriginCP
    {
        Undefined,
        MC100,
        MC101,
        MC102,
        MC103,
        Pritalio,
        Machine,
        ProcessFinished
    }
}
