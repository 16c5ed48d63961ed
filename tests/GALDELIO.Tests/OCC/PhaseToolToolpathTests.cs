using System.Collections.Generic;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.Utility;
using Xunit;

namespace GALDELIO.Tests.OCC
{
    public class PhaseToolToolpathTests
    {
        [Fact]
        public void AToolpathIsMadeWithAToolInAPhaseAndMovesOutOfIt()
        {
            using (var document = new OccDocument())
            {
                var phases = new PhaseModel(document);
                var tools = new ToolModel(document);
                var toolpaths = new ToolpathModel(document);
                int phase = phases.CreatePhase("Milling top", 23, false, false);
                var toolClass = new ToolClass { ClassID = "EndMill", Name = "End mill 1 mm", DefaultParameterSet = new DefaultParameterSet() };
                toolClass.DefaultParameterSet.Diameter = 1.0;
                int tool = tools.CreateTool(toolClass);

                int toolpath = toolpaths.CreateToolpath(phase, tool, new List<Toolpath2DElement> { new Toolpath2DElement(new Point2D(0, 0), new Point2D(5, 0), Toolpath2DElementType.TypeSegment) });

                Assert.Equal(tool, tools.FindTool("EndMill", 1.0));
                Assert.Equal(BaseModel.InvalidID, tools.FindTool("EndMill", 2.0));
                Assert.Equal(tool, toolpaths.GetTool(toolpath));
                Assert.Equal(new[] { toolpath }, tools.GetAssignedToolpaths(tool));
                Assert.Equal(new[] { toolpath }, phases.GetToolpaths(phase));
                Assert.Equal(phase, phases.GetPhaseOfToolpath(toolpath));
                Assert.Equal(BaseModel.InvalidID, toolpaths.CreateToolpath(phase + 100, tool, null));

                Assert.True(phases.RemoveToolpathFromPhase(toolpath));
                Assert.Empty(phases.GetToolpaths(phase));
                Assert.False(phases.RemoveToolpathFromPhase(toolpath));
                Assert.True(phases.AssignToolpathToPhase(toolpath, phase));
                Assert.True(tools.IsToolUsed(tool));
            }
        }

        [Fact]
        public void ThreePhasesOfOneOrderGetDistinctOrders()
        {
            using (var document = new OccDocument())
            {
                var phases = new PhaseModel(document);
                var ids = new[] { phases.CreatePhase("A", 23, false, false), phases.CreatePhase("B", 23, false, false), phases.CreatePhase("C", 23, false, false) };
                foreach (int id in ids)
                {
                    phases.SetOrder(id, 1);
                }

                Assert.True(phases.CheckPhaseOrders());
                Assert.Equal(new[] { 1, 2, 3 }, System.Array.ConvertAll(ids, phases.GetOrder));
            }
        }
    }
}
