using System.Drawing;
using GALDELIO.Core.Utility.SystemInfo;
using Xunit;

namespace GALDELIO.Tests.Utility
{
    public class SystemInfoTests
    {
        // Mono has no WMI: every probe that reads it fails and the check reports "not OK",
        // as the code does on any failure; the disk check reads the drive itself.
        [Fact]
        public void ChecksThatCannotReadTheSystemReportNotOk()
        {
            Assert.False(SystemInfo.IsCpuOK(0));
            Assert.False(SystemInfo.IsRamOk(1));
            Assert.False(SystemInfo.IsGraphicCardOk(0, new Size(1, 1), new string[0]));
            Assert.True(SystemInfo.IsDiskOk(1, System.IO.Path.GetPathRoot(System.IO.Path.GetTempPath())));
            Assert.False(SystemInfo.IsDiskOk(long.MaxValue, System.IO.Path.GetPathRoot(System.IO.Path.GetTempPath())));
        }
    }
}
