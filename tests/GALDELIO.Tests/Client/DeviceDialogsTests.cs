using System.Windows.Forms;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.ClientDeviceBarcode;
using GALDELIO.Core.Client.ClientDeviceLaser;
using GALDELIO.Core.Client.ClientDevicePLC;
using GALDELIO.Core.Client.UI;
using Xunit;

namespace GALDELIO.Tests.Client
{
    public class DeviceDialogsTests
    {
        [Fact]
        public void TheDeviceServiceDialogsOpenWithTheirControllers()
        {
            var deviceTest = new FormClientDeviceTest();
            new FormClientDeviceTestController(deviceTest.ControlDeviceTest, deviceTest.ControlClientTest, deviceTest.ControlStatusLog);
            var console = new FormClientConsole();
            new FormClientConsoleController(console);
            var settings = new FormClientSettings();
            new FormClientSettingsController(settings);
            var barcode = new FormClientDeviceBarcodeTest();
            new FormClientDeviceBarcodeTestController(barcode.ControlBarcodeTest, barcode.ControlDeviceTest, barcode.ControlClientTest, barcode.ControlStatusLog);
            var laser = new FormClientDeviceLaserTest();
            new FormClientDeviceLaserTestController(laser.ControlLaserTest, laser.ControlDeviceTest, laser.ControlClientTest, laser.ControlStatusLog);
            var forms = new Form[] { deviceTest, console, settings, barcode, laser, new FormClientSerialPortMonitor(), new FormClientDevicePLCTest() };

            foreach (Form form in forms)
            {
                form.Show();
                Application.DoEvents();
                Assert.True(form.Visible, form.GetType().Name);
                form.Close();
            }
        }
    }
}
