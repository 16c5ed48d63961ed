using System.IO;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    public class SettingsBackupTests
    {
        /// <summary>A virtual machine's settings with one changed value saved twice (so a backup is kept), then the settings file broken; its configuration folder comes back.</summary>
        private static string savedTwiceThenBroken(out string theFile)
        {
            string config = VirtualMachine.NewConfigPath();
            var machine = VirtualMachine.Create(config);
            machine.PritalioSettings.JumpSpeedXY_mm_s = 77;
            Assert.Equal(Result.Ok, machine.PritalioSettings.SaveSettings());
            Assert.Equal(Result.Ok, machine.PritalioSettings.SaveSettings());
            theFile = machine.PritalioSettings.SettingsFile;
            machine.AddPathInformation(ref theFile);
            File.WriteAllText(theFile, "broken");
            return config;
        }

        [Fact]
        public void MachineSettingsSavedTwiceAreRestoredFromTheBackupWhenTheSettingsFileIsBroken()
        {
            string file;
            string config = savedTwiceThenBroken(out file);

            var restarted = VirtualMachine.Create(config);

            Assert.Equal(77, restarted.PritalioSettings.JumpSpeedXY_mm_s);
            Assert.NotEqual("broken", File.ReadAllText(file));
        }

        [Fact]
        public void MachineSettingsAreRestoredFromTheBackupAgainWhenTheSettingsFileBreaksASecondTime()
        {
            string file;
            string config = savedTwiceThenBroken(out file);
            VirtualMachine.Create(config);
            File.WriteAllText(file, "broken");

            var restarted = VirtualMachine.Create(config);

            Assert.Equal(77, restarted.PritalioSettings.JumpSpeedXY_mm_s);
        }

        [Fact]
        public void TheLastDrilledReferenceHolesAreKeptInTheSavedMachineSettings()
        {
            string config = VirtualMachine.NewConfigPath();
            var machine = VirtualMachine.Create(config);
            machine.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = new GALDELIO.Core.Utility.Point2D(12, 34);
            Assert.Equal(Result.Ok, machine.PritalioSettings.SaveSettings());

            var restarted = VirtualMachine.Create(config);

            Assert.Equal(34, restarted.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm.Y);
        }

        [Fact]
        public void SettingsAreSavedBeforeAMachineIsAttached()
        {
            // the shared profile folder exists, as the program's start leaves it
            Directory.CreateDirectory(Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            var settings = new Settings();
            settings.SettingsFile = "NoMachine" + System.Guid.NewGuid().ToString("N") + ".ssd";
            string file = Path.Combine(System.Windows.Forms.Application.StartupPath, settings.SettingsFile);
            try
            {
                Assert.Equal(Result.Ok, SettingsReaderWriter.SaveSettings(settings));
                Assert.Contains("<MillingTimes_ms>", File.ReadAllText(file));
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
