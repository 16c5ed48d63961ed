using System.Linq;
using System.Threading;
using System.Windows.Forms;
using GALDELIO.Core.Utility.Profiler;
using Xunit;
using Res = GALDELIO.Core.Utility.Profiler.Profiler.MyTimeResolutionFormatInfo;

namespace GALDELIO.Tests.Utility
{
    public class ProfilerTests
    {
        [Fact]
        public void MeasurementsOfANamedProfilerAreSummedUpInTheSnapshot()
        {
            ProfilingController aController = ProfilingController.Instance;
            Profiler aProfiler;
            Assert.True(aController.CreateProfilerByName("TEST_PROFILER", out aProfiler));
            Profiler aSame;
            Assert.False(aController.CreateProfilerByName("TEST_PROFILER", out aSame));
            Assert.Same(aProfiler, aSame);

            foreach (int aMs in new[] { 30, 10, 20 })
            {
                aProfiler.StartMeasurement();
                Thread.Sleep(aMs);
                aProfiler.StopMeasurement();
            }
            aProfiler.StopMeasurement(); // a stop without a start adds nothing
            aController.Snapshot();

            ProfilerSnapshot aSnapshot = aProfiler.Snapshot;
            Assert.Equal(3, aSnapshot.NumberOfSnapshotValues());
            Assert.InRange(aSnapshot.Minimum(Res.Milliseconds), 9, 25);
            Assert.InRange(aSnapshot.Median(Res.Milliseconds), 19, aSnapshot.Maximum(Res.Milliseconds));
            Assert.InRange(aSnapshot.Total(Res.Milliseconds), 59, 500);
            Assert.Equal(aSnapshot.Total(Res.Milliseconds) / 3, aSnapshot.Mean(Res.Milliseconds), 6);

            // The view lists every profiler but the controller's own, one row a name.
            ListView aList = (ListView)aController.ProfilingView.GetType().GetField("listViewProfilingResults", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(aController.ProfilingView);
            Assert.Contains("TEST_PROFILER", aList.Items.Cast<ListViewItem>().Select(anItem => anItem.Name));
            Assert.DoesNotContain("VISIBLE_MAIN_WINDOW", aList.Items.Cast<ListViewItem>().Select(anItem => anItem.Name));
        }
    }
}
