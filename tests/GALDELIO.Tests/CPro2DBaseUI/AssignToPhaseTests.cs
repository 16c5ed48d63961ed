using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;
using OperationID = GALDELIO.Core.UI.OperationID;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    public class AssignToPhaseTests
    {
        [Fact]
        public void SelectedToolpathsMoveToTheChosenPhaseUnassignWithMinusOneAndAFailureRollsBackTheWholeRun()
        {
            using (var aDocument = new OccDocument())
            {
                Stack2D.Host(aDocument);
                var aPhases = new PhaseModel(aDocument);
                int aTop = aPhases.CreatePhase("Top", 23, false, false), aBottom = aPhases.CreatePhase("Bottom", 31, false, false);
                var aToolpaths = new ToolpathModel(aDocument);
                int aTool = new ToolModel(aDocument).CreateTool(new GALDELIO.Core.ToolLibrary.ToolClass { ClassID = "EndMill", DefaultParameterSet = new GALDELIO.Core.ToolLibrary.DefaultParameterSet() });
                int aFirst = aToolpaths.CreateToolpath(aTop, aTool, null), aSecond = aToolpaths.CreateToolpath(aTop, aTool, null);
                CoreController.SelectionController.OnAfterSetNewDocument(null, new DocumentEventArgs(aDocument));
                var aStack = CoreController.OperationStack;
                System.Action<int, int[]> assign = (thePhase, theToolpaths) =>
                {
                    ((OperationAssignToPhase)aStack.GetOperation((int)OperationID.AssignToPhase)).SetParameter(new OperationAssignToPhase.Parameters(thePhase, theToolpaths));
                    aStack.StartOperation((int)OperationID.AssignToPhase);
                };

                CoreController.SelectionController.SetSelected(new[] { aFirst, aSecond, aTop });
                assign(aBottom, null);
                Assert.Equal(new[] { aFirst, aSecond }, aPhases.GetToolpaths(aBottom));
                Assert.Empty(aPhases.GetToolpaths(aTop));

                assign(-1, new[] { aFirst });
                Assert.Equal(BaseModel.InvalidID, aPhases.GetPhaseOfToolpath(aFirst));

                assign(aTop, new[] { aSecond, aFirst + 100 });
                Assert.Equal(aBottom, aPhases.GetPhaseOfToolpath(aSecond));
            }
        }
    }
}
