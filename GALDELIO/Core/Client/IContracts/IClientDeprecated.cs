namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Marks a client that still notifies its host the older way.
    /// </summary>
    public interface IClientDeprecated
    {
    }
}
