using GALDELIO.Core.UI;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class ControlPreferencesTreeViewTests
    {
        [Fact]
        public void SettingsPagesAreFoundByTypeAndKeyAtAnyDepth()
        {
            using (ControlPreferencesTreeView aTree = new ControlPreferencesTreeView())
            {
                aTree.AddNode("General", 0, "general");
                ControlPreferencesTreeView.Node aUnits = aTree.AddNode("Units", 1, "units", 0, "general");
                aUnits.SetValue(7, "mm");

                Assert.Same(aUnits, aTree.FindNode(1, "units"));
                Assert.Equal("mm", aTree.FindNode(1, "units").GetValue(7));
                Assert.Null(aTree.FindNode(1, "general"));
                Assert.Null(aTree.AddNode("Lost", 1, "lost", 0, "missing"));
                Assert.Null(aUnits.GetValue(8));
            }
        }
    }
}
