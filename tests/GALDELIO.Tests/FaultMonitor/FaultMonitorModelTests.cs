using System.IO;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.FaultMonitor;
using Xunit;

namespace GALDELIO.Tests.FaultMonitor
{
    public class FaultMonitorModelTests
    {
        private static FaultMonitorSettings SettingsFor(string theDirectory)
        {
            string ini = Path.Combine(theDirectory, "FaultMonitor.ini");
            var clientSettings = new ClientSettings();
            clientSettings.Set(FaultMonitorResources.SETTING_DATABASE_DIRECTORY, Path.Combine(theDirectory, "db", "Faults"));
            clientSettings.SaveToIniFile(ini);
            var settings = new FaultMonitorSettings { ConfigFile = ini };
            Assert.True(settings.LoadFromIniFile());
            return settings;
        }

        [Fact]
        public void FaultsFedInAreFilteredArchivedAndReadBackFromTheDatabase()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var settings = SettingsFor(dir);
            var model = new FaultMonitorModel(ref settings);
            Assert.True(model.InitModel());

            Assert.Equal(Result.Ok, model.AddFault(1, "Machine", 2, "Spindle", 10, InfoType.Error, "2030-01-02 10:00:00", Result.DEVICE_BUSY, "busy", false, "", true));
            Assert.Equal(Result.Ok, model.AddFault(1, "Machine", 3, "Cover", 11, InfoType.Warning, "2030-01-02 10:00:01", Result.DEVICE_TIMEOUT, "open", false, "", true));
            Assert.Equal(Result.ErrorNoData, model.Hide(1, 3, InfoType.Warning, "2030-01-02 10:00:01", Result.DEVICE_TIMEOUT));
            Assert.Equal(Result.Ok, model.Accept(1, 3, InfoType.Warning, "2030-01-02 10:00:01", Result.DEVICE_TIMEOUT));
            Assert.Equal(Result.Ok, model.Hide(1, 3, InfoType.Warning, "2030-01-02 10:00:01", Result.DEVICE_TIMEOUT));
            Assert.Equal(1, model.ActualFaultCount);
            Assert.Equal("busy", model.ActualFaultEntry(0).FaultDescription);
            Assert.True(model.AutoArchive());

            var reopened = new FaultMonitorModel(ref settings);
            Assert.True(reopened.InitModel());
            Assert.Equal(2, reopened.FaultData.Count);
            Assert.Equal(1, reopened.ActualFaultCount);
            Assert.Contains("Spindle", File.ReadAllText(Path.Combine(dir, "db", "Archive")));
            Directory.Delete(dir, true);
        }

        [Fact]
        public void AutoArchivingKeepsEveryFaultNewerThanTheArchive()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            var settings = SettingsFor(dir);
            var model = new FaultMonitorModel(ref settings);
            Assert.True(model.InitModel());
            string archive = Path.Combine(dir, "db", "Archive");
            File.SetLastWriteTime(archive, new System.DateTime(2020, 1, 1));

            Assert.Equal(Result.Ok, model.AddFault(1, "Machine", 2, "Spindle", 10, InfoType.Error, "2021-01-02 10:00:00", Result.DEVICE_BUSY, "busy", false, "", true));
            Assert.Equal(Result.Ok, model.AddFault(1, "Machine", 3, "Cover", 11, InfoType.Error, "2021-01-02 10:00:01", Result.DEVICE_TIMEOUT, "open", false, "", true));
            Assert.True(model.AutoArchive());

            string text = File.ReadAllText(archive);
            Assert.Contains("Spindle", text);
            Assert.Contains("Cover", text);
            Directory.Delete(dir, true);
        }
    }
}
