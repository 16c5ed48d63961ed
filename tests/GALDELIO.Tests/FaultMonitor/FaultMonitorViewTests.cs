using System.IO;
using System.Threading;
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
        // The monitor's panel shown in a form, with a settings file in a new folder that names
        // the fault database there.
        private static FaultMonitorView shownView(out string theDir, out string theIni, out Form theForm)
        {
            theDir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(theDir);
            theIni = Path.Combine(theDir, "FaultMonitor.ini");
            var clientSettings = new ClientSettings();
            clientSettings.Set(FaultMonitorResources.SETTING_DATABASE_DIRECTORY, Path.Combine(theDir, "db", "Faults"));
            clientSettings.SaveToIniFile(theIni);
            var panel = new FaultMonitorViewPanel { Dock = DockStyle.Fill };
            theForm = new Form();
            theForm.Controls.Add(panel);
            theForm.Show();
            return panel.FaultMonitor;
        }

        [Fact]
        public void ThePanelShowsFiltersAndArchivesFaultsFedIn()
        {
            FaultMonitorView view = shownView(out string dir, out string ini, out Form form);

            Assert.Equal(Result.FAULT_MONITOR_NOT_AVAILABLE, view.Add(1, "Machine", 2, "Spindle", 10, InfoType.Error, "2030-01-02 10:00:00", Result.DEVICE_BUSY, "busy", false, "", true));
            Assert.Equal(Result.Okay, view.Initialize(0, 0, ini));
            Assert.Equal(Result.Ok, view.Add(1, "Machine", 2, "Spindle", 10, InfoType.Error, "2030-01-02 10:00:00", Result.DEVICE_BUSY, "busy", false, "", true));
            Assert.Equal(Result.Ok, view.Add(1, "Machine", 3, "Cover", 11, InfoType.Warning, "2030-01-02 10:00:01", Result.DEVICE_TIMEOUT, "open", false, "", true));
            Application.DoEvents();
            Assert.Equal(2, view.RowCount);
            Assert.Equal("open", view.Rows[1].Cells[FaultEntry.FaultDescriptionName].FormattedValue);
            Assert.True(view.HasNotAcceptedEntries());

            Assert.Equal(Result.Ok, view.Accept(1, 3, InfoType.Warning, "2030-01-02 10:00:01", Result.DEVICE_TIMEOUT));
            Assert.NotEqual("", view.Rows[1].Cells[FaultEntry.AcceptTimeName].FormattedValue);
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

        [Fact]
        public void SettingsLoadedByAnotherThreadDoNotWaitForTheWindowThread()
        {
            FaultMonitorView view = shownView(out string dir, out string ini, out Form form);
            Assert.Equal(Result.Okay, view.Initialize(0, 0, ini));

            // The window thread pumps no messages meanwhile, as when it waits for the monitor's lock.
            Result result = Result.Unknown;
            var worker = new Thread(() => result = view.LoadClientSettings(ini));
            worker.Start();
            bool finished = worker.Join(5000);
            Application.DoEvents();
            worker.Join();
            Assert.True(finished);
            Assert.Equal(Result.Okay, result);

            Assert.Equal(Result.Okay, view.ExitClient());
            form.Close();
            Directory.Delete(dir, true);
        }
    }
}
