using System.IO;
using GALDELIO.Core.Client.IContracts.Enumerations;
using Xunit;

namespace GALDELIO.Tests.Machines
{
    public class SettingsBackupTests
    {
        [Fact]
        public void MachineSettingsSavedTwiceAreRestoredFromTheBackupWhenTheSettingsFileIsBroken()
        {
            string config = VirtualMachine.NewConfigPath();
            var machine = VirtualMachine.Create(config);
            machine.PritalioSettings.JumpSpeedXY_mm_s = 77;
            Assert.Equal(Result.Ok, machine.PritalioSettings.SaveSettings());
            Assert.Equal(Result.Ok, machine.PritalioSettings.SaveSettings());
            string file = machine.PritalioSettings.SettingsFile;
            machine.AddPathInformation(ref file);
            File.WriteAllText(file, "broken");

            var restarted = VirtualMachine.Create(config);

            Assert.Equal(77, restarted.PritalioSettings.JumpSpeedXY_mm_s);
            Assert.NotEqual("broken", File.ReadAllText(file));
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
    }
}
