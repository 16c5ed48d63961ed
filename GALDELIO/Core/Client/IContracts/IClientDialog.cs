namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Marks a client that shows its own dialogs.
    /// </summary>
    public interface IClientDialog
    {
    }
}
