namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Marks a device that can be connected.
    /// </summary>
    public interface IDeviceBase
    {
    }
}
