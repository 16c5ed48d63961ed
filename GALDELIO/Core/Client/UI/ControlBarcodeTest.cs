namespace GALDELIO.Core.Client.UI
{
    /// <summary>
    /// The barcode page of the barcode reader's test dialog.
    /// </summary>
    public class ControlBarcodeTest : ControlClient
    {
    }
}
