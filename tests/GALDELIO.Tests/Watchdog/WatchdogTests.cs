using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace GALDELIO.Tests.Watchdog
{
    public class WatchdogTests
    {
        [Fact]
        public void WaitsWhileAnInstallerNamingItRunsAndExitsWhenItEnds()
        {
            // bin/<Configuration>/net48 of this project -> the same folder of Watchdog
            string dir = Path.GetDirectoryName(typeof(WatchdogTests).Assembly.Location);
            string exe = Path.GetFullPath(Path.Combine(dir, "../../../../../Watchdog/bin",
                new DirectoryInfo(dir).Parent.Name, "net48/Watchdog.exe"));
            string name = "Product" + Guid.NewGuid().ToString("N");
            string script = Path.Combine(Path.GetTempPath(), "msiexec-" + name + ".sh");
            File.WriteAllText(script, "read line\n");
            var installer = Process.Start(new ProcessStartInfo("sh", script) { UseShellExecute = false, RedirectStandardInput = true });
            var watchdog = Process.Start(new ProcessStartInfo("mono", "\"" + exe + "\" " + name) { UseShellExecute = false });
            try
            {
                Assert.False(watchdog.WaitForExit(3000));
                installer.Kill();
                Assert.True(watchdog.WaitForExit(5000));
            }
            finally
            {
                if (!installer.HasExited) installer.Kill();
                if (!watchdog.HasExited) watchdog.Kill();
                File.Delete(script);
            }
        }
    }
}
