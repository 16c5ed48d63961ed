using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.CPro2DBase.UI;
using Xunit;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class ReportTests
    {
        [Fact]
        public void AReportReplacesItsProgressLineAndShowsErrorsWarningsAndInfoInOrderWithDetailsOnRequest()
        {
            using (var aReport = new FormReport(true))
            {
                var aTree = (TreeView)aReport.Controls.Find("myView", true)[0];
                var aDetails = (Button)aReport.Controls.Find("myDetailsBtn", true)[0];
                Assert.False(aDetails.Enabled);
                System.Func<string[]> groups = () => aTree.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray();

                aReport.AddMessage(new FormReport.Message(MSG_TYPE.MSG_TYPE_INFO, "Top", new[] { "3 layers milled" }));
                aReport.AddMessage(new FormReport.Message(MSG_TYPE.MSG_TYPE_DETAIL, "Tools", new[] { "End mill 1 mm" }));
                aReport.AddMessage(new FormReport.Message(MSG_TYPE.MSG_TYPE_WARNING, "Top", new[] { "gap too small" }));
                aReport.AddMessage(new FormReport.Message(MSG_TYPE.MSG_TYPE_ERROR, "Bottom", new[] { "no tool" }));
                Assert.True(aDetails.Enabled);
                Assert.Equal(4, aReport.Messages.Count);
                string anErrors = groups()[0], aWarnings = groups()[1];
                Assert.Equal(new[] { anErrors, aWarnings, "Top" }, groups());
                Assert.Equal("Bottom", aTree.Nodes[0].Nodes[0].Text);
                Assert.Equal("no tool", aTree.Nodes[0].Nodes[0].Nodes[0].Text);

                MethodInfo aClick = typeof(Control).GetMethod("OnClick", BindingFlags.Instance | BindingFlags.NonPublic);
                aClick.Invoke(aDetails, new object[] { System.EventArgs.Empty });
                Assert.Equal(new[] { anErrors, aWarnings, "Top", "Tools" }, groups());
                aClick.Invoke(aDetails, new object[] { System.EventArgs.Empty });
                Assert.Equal(new[] { anErrors, aWarnings, "Top" }, groups());
            }
        }
    }
}
