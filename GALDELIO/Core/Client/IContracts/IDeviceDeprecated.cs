namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Marks a device that still reports its states the older way.
    /// </summary>
    public interface IDeviceDeprecated
    {
    }
}
