namespace GALDELIO.Core.ParameterServer
{
    /// <summary>
    /// Kind of a machine status message.
    /// </summary>
    public enum MachineStatusType
    {
        ConnectionLostOrUndefined,
        OK,
        Info,
        Warning,
        UserinteractionNecessary,
        Error
    }
}
