using System.Collections.Generic;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using Xunit;

namespace GALDELIO.Tests.OCC
{
    public class ToolAttachmentTests
    {
        [Fact]
        public void AttachingAToolMakesTheToolpathsWithItAndAnUnknownToolChangesNothing()
        {
            using (var document = new OccDocument())
            {
                var tools = new ToolModel(document);
                var toolpaths = new ToolpathModel(document);
                int phase = new PhaseModel(document).CreatePhase("Milling top", 23, false, false);
                int drill = tools.CreateTool(new ToolClass { ClassID = "Drill", Name = "Drill", DefaultParameterSet = new DefaultParameterSet() });
                int mill = tools.CreateTool(new ToolClass { ClassID = "EndMill", Name = "End mill", DefaultParameterSet = new DefaultParameterSet() });
                int toolpath = toolpaths.CreateToolpath(phase, drill, null);
                var selected = new List<ObjectWithComponents> { new ObjectWithComponents(toolpath, -1, -1) };
                var modified = new List<int>();
                var selection = new List<int>();

                Assert.False(toolpaths.ToolAttachment(selected, modified, new List<int>(), selection, mill + 100));
                Assert.Equal(drill, toolpaths.GetTool(toolpath));

                Assert.True(toolpaths.ToolAttachment(selected, modified, new List<int>(), selection, mill));
                Assert.Equal(mill, toolpaths.GetTool(toolpath));
                Assert.Equal(new[] { toolpath }, modified);
                Assert.Equal(new[] { toolpath }, selection);
            }
        }
    }
}
