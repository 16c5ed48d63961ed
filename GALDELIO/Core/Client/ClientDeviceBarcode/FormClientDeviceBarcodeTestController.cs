/*
 * Test-form controller for the barcode client: it hands the device test, client test and status
 * log controls to the base device test controller and keeps the barcode test control itself.
 */
namespace GALDELIO.Core.Client.ClientDeviceBarcode
{
    #region namespace Using

    using GALDELIO.Core.Client;
    using GALDELIO.Core.Client.ClientDevice;
    using GALDELIO.Core.Client.UI;
    #endregion

    public class FormClientDeviceBarcodeTestController : FormClientDeviceTestController
    {
        #region Attributes
        /// <summary>
        /// Kept for this controller; the base receives only the other three controls.
        /// </summary>
        private ControlBarcodeTest m_ControlBarcodeTest;
        #endregion
        #region Constructor
        public FormClientDeviceBarcodeTestController(ControlBarcodeTest theControlBarcodeTest, ControlDeviceTest theControlDeviceTest, ControlClientTest theControlClientTest, ControlStatusLog theControlStatusLog) : base(theControlDeviceTest, theControlClientTest, theControlStatusLog)
        {
            this.m_ControlBarcodeTest = theControlBarcodeTest;
        }
        #endregion
    }
}
