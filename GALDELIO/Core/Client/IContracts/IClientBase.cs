namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Marks a GALDELIO client.
    /// </summary>
    public interface IClientBase
    {
    }
}
