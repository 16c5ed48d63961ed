using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client.ClientDevice;
using GALDELIO.Core.Client.ClientDeviceBarcode;
using GALDELIO.Core.Client.ClientDeviceLaser;
using GALDELIO.Core.Client.ClientDevicePLC;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.UI;
using DialogID = GALDELIO.Core.Client.IContracts.Enumerations.ID.DialogID;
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

        [Fact]
        public void ThePLCTestDialogStepsThePLCThroughItsDevice()
        {
            var plc = new ClientDevicePLCControl();
            string config = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".ini");
            Assert.Equal(Result.OK, plc.InitClient(new ClientInitParameter { ConfigFile = config }));
            plc.SetConnectionState(DeviceState.CONNECTED);
            var form = new FormClientDevicePLCTest();
            new FormClientDevicePLCTestController(form.ControlPLCTest, form.ControlDeviceTest, form.ControlClientTest, form.ControlStatusLog) { Client = plc };
            form.Show();
            ((TabControl)form.Controls.Find("tabControlCommands", true).Single()).SelectedTab = form.ControlPLCTest.Parent as TabPage;
            Application.DoEvents();
            Button Find(string theName) => (Button)form.ControlPLCTest.Controls.Find(theName, true).Single();

            Find("buttonSetNextPLCStep").PerformClick();
            Find("buttonSetNextPLCStep").PerformClick();
            Find("buttonSetPreviousPLCStep").PerformClick();

            Assert.Equal(Result.OK, plc.GetPLCStep(out int step));
            Assert.Equal(1, step);
            Assert.Equal(3, ((ListBox)form.ControlStatusLog.Controls.Find("listBoxStatus", true).Single()).Items.Count);
            form.Close();
            File.Delete(config);
        }

        [Fact]
        public void TheIPGLaserOpensItsServiceDialogByNumberAndItsButtonsReachTheLaser()
        {
            var laser = new GALDELIO.Core.IPGYLPB1.IpgYlpB1Laser();
            Assert.Equal(Result.OK, laser.ShowDialog(DialogID.ClientDeviceSettings, DialogState.SHOW));
            Application.DoEvents();
            var form = Application.OpenForms.OfType<FormClientDeviceLaserTest>().Single(f => f.Visible);
            var button = (Button)form.Controls.Find("buttonGetLatchedPower", true).Single();
            var page = (TabPage)button.Parent.Parent;
            ((TabControl)page.Parent).SelectedTab = page;
            Application.DoEvents();
            button.PerformClick();
            ((Button)form.Controls.Find("buttonSetOpticalMasterOscillatorState", true).Single()).PerformClick();

            // The laser is not connected: it answers so, and the form's log shows its answers.
            var log = (ListBox)form.ControlStatusLog.Controls.Find("listBoxStatus", true).Single();
            Assert.Equal(2, log.Items.Count);
            Assert.Contains("GetLatchedPower=", log.Items[0].ToString());
            Assert.Contains("EnableLaser=", log.Items[1].ToString());
            Assert.Equal(Result.OK, laser.ShowDialog(DialogID.ClientDeviceSettings, DialogState.HIDE));
            form.Close();
        }
    }
}
