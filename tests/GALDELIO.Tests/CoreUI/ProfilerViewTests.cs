using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility.Profiler;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class ProfilerViewTests
    {
        [Fact]
        public void TheProfilerViewShowsTheProfilers()
        {
            new Shell();
            OperationStack aStack = UILogicController.OperationStack;
            Assert.True(aStack.StartOperation((int)OperationID.ProfilerView));
            Form aView = ProfilingController.Instance.ProfilingView;
            Assert.True(aView.Visible);
            var aList = (ListView)aView.Controls.Find("listViewProfilingResults", true)[0];
            Assert.Contains("PROFILER_1", aList.Items.Cast<ListViewItem>().Select(i => i.Text));
            aView.Hide(); // the view is the profiling controller's one for the whole run
        }
    }
}
