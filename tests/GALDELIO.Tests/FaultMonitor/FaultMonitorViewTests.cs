using System.IO;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.FaultMonitor;
using Xunit;

namespace GALDELIO.Tests.FaultMonitor
{
    public class FaultMonitorViewTests
    {
        [Fact]
        public void ThePanelShowsFiltersAndArchivesFaultsFedIn()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string ini = Path.Combine(dir, "FaultMonitor.ini");
            var clientSettings = new ClientSettings();
            clientSettings.Set(FaultMonitorResources.SETTING_DATABASE_DIRECTORY, Path.Combine(dir, "db", "Faults"));
            clientSettings.SaveToIniFile(ini);
            var panel = new FaultMonitorViewPanel { Dock = DockStyle.Fill };
            var form = new Form();
            form.Controls.Add(panel);
            form.Show();
            FaultMonitorView view = panel.FaultMonitor;

            Assert.Equal(Result.FAULT_MONITOR_NOT_AVAILABLE, view.Add(1, "Machine", 2, "Spindle", 10, InfoType.Error, "2030-01-02 10:00:00", Result.DEVICE_BUSY, "busy", false, "", true));
            Assert.Equal(Result.Okay, view.Initialize(0, 0, ini));
            Assert.Equal(Result.Ok, view.Add(1, "Machine", 2, "Spindle", 10, InfoType.Error, "2030-01-02 10:00:00", Result.DEVICE_BUSY, "busy", false, "", true));
            Assert.Equal(Result.Ok, view.Add(1, "Machine", 3, "Cover", 11, InfoType.Warning, "2030-01-02 10:00:01", Result.DEVICE_TIMEOUT, "open", false, "", true));
            Application.DoEvents();
            Assert.Equal(2, view.RowCount);
            Assert.Equal("open", view.Rows[1].Cells[FaultEntry.FaultDescriptionName].FormattedValue);
            Assert.True(view.HasNotAcceptedEntries());

            Assert.Equal(Result.Ok, view.Accept(1, 3, InfoType.Warning, "2030-01-02 10:00:01", Result.DEVICE_TIMEOUT));
            Assert.Equal(Result.Ok, view.Hide(1, 3, InfoType.Warning, "2030-01-02 10:00:01", Result.DEVICE_TIMEOUT));
            view.UpdateView();
            Assert.Equal(1, view.RowCount);
            Assert.Equal("busy", view.Rows[0].Cells[FaultEntry.FaultDescriptionName].FormattedValue);
            Assert.Equal(Result.Ok, view.AcceptAll());
            Assert.False(view.HasNotAcceptedEntries());

            Assert.Equal(Result.OK, view.SetAutoArchive(true));
            Assert.Equal(Result.Okay, view.ExitClient());
            Assert.Contains("Spindle", File.ReadAllText(Path.Combine(dir, "db", "Archive")));
            form.Close();
            Directory.Delete(dir, true);
        }
    }
}
