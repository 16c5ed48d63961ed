using Microsoft.Win32;
using Setup.CustomActions;
using Xunit;

namespace GALDELIO.Tests.SetupCustomActions
{
    // Mono keeps the machine registry in files; test.sh points it (MONO_REGISTRY_PATH) at a fresh folder.
    public class CustomActionTests
    {
        [Fact]
        public void ClearBlockedComPortsFreesOnlyTheReservationsOfAbsentPorts()
        {
            using (var map = Registry.LocalMachine.CreateSubKey(@"HARDWARE\DEVICEMAP\SERIALCOMM"))
            {
                foreach (string value in map.GetValueNames()) map.DeleteValue(value);
                map.SetValue(@"\Device\Serial0", "COM1");
                map.SetValue(@"\Device\VCP0", " COM3 ");
                map.SetValue(@"\Device\VCP1", "COM10");
            }
            using (var arbiter = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\COM Name Arbiter"))
            {
                // reserved: COM2..COM8, COM9, COM10
                arbiter.SetValue("ComDB", new byte[] { 0xFE, 0x03 }, RegistryValueKind.Binary);

                CustomAction.ClearBlockedComPorts();

                // kept: COM2 (always), COM3 and COM10 (present); COM1 is not reserved anew
                Assert.Equal(new byte[] { 0x06, 0x02 }, (byte[])arbiter.GetValue("ComDB"));
            }
        }

        [Fact]
        public void ClearBlockedComPortsKeepsOnlyCom1AndCom2OnAMachineWithoutSerialDevices()
        {
            // Without any serial device the SERIALCOMM device map is absent.
            Registry.LocalMachine.DeleteSubKeyTree(@"HARDWARE\DEVICEMAP\SERIALCOMM", false);
            using (var arbiter = Registry.LocalMachine.CreateSubKey(@"SYSTEM\CurrentControlSet\Control\COM Name Arbiter"))
            {
                arbiter.SetValue("ComDB", new byte[] { 0xFE, 0x03 }, RegistryValueKind.Binary);

                CustomAction.ClearBlockedComPorts();

                Assert.Equal(new byte[] { 0x02, 0x00 }, (byte[])arbiter.GetValue("ComDB"));
            }
        }
    }
}
