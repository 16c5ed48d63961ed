namespace GALDELIO.Core.Client.IContracts
{
    /// <summary>
    /// Marks a barcode reader device.
    /// </summary>
    public interface IBarcode
    {
    }
}
