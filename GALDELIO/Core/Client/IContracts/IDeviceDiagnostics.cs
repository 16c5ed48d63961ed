namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Marks a device that reports faults and operating times.
    /// </summary>
    public interface IDeviceDiagnostics
    {
    }
}
