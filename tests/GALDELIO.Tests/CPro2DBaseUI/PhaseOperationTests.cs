using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;
using OperationID = GALDELIO.Core.UI.OperationID;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.CPro2DBaseUI
{
    /// <summary>The application's 2D base operation stack, and a core test host that uses it with the 2D base main frame.</summary>
    internal sealed class Stack2D : GALDELIO.CPro2DBase.UI.OperationStack
    {
        protected override ToolType getDefaultToolType() { return default(ToolType); }

        /// <summary>The application's stack starts the path conversion as the 2D base layer gives it.</summary>
        protected override GALDELIO.Core.IContracts.IOperationController createOperation(int theOperationId)
        {
            return theOperationId == (int)OperationID2DBase.ConvertPathToToolpath ? new OperationConvertPathToToolpath() : base.createOperation(theOperationId);
        }

        internal static void Host(OccDocument theDocument)
        {
            new Shell(theDocument);
            typeof(CoreController).GetField("myOperationStack", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(CoreController.Instance, new Stack2D());
            // the 2D base layer's main frame (its status bar holds the progress the operations report)
            var aFrame = new GALDELIO.CPro2DBase.UI.FormMainFrame(null);
            aFrame.InitializeComponents();
            typeof(CoreController).GetField("myMainFrame", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(CoreController.Instance, aFrame);
        }
    }

    public class PhaseOperationTests
    {
        [Fact]
        public void ANewPhaseFromTheDialogTakesItsPlaceInTheProcessingOrderAndMovesTheLaterOnes()
        {
            using (var aDocument = new OccDocument())
            {
                Stack2D.Host(aDocument);
                Assert.True(CoreController.OperationStack.StartOperation((int)OperationID.NewPhase));
                var aDialog = (FormNewPhase)((GALDELIO.Core.UI.Common.OperationController)CoreController.OperationStack.GetOperation((int)OperationID.NewPhase)).OperationView;
                var anApply = (Button)aDialog.Controls.Find("myApplyBtn", true)[0];
                var aPhases = new PhaseModel(aDocument);
                System.Func<string, PhaseID, int, int> create = (theName, theTech, theOrder) =>
                {
                    aDialog.Technology = theTech;
                    aDialog.NewName = theName;
                    aDialog.Order = theOrder;
                    anApply.PerformClick();
                    return aPhases.GetPhases(false).Single(p => p.Name == theName).ID;
                };

                int aTop = create("Top", PhaseID.MillingTop, 0);
                int aBottom = create("Bottom", PhaseID.MillingBottom, 1);
                int aDrill = create("Drill", PhaseID.DrillingPlated, 0);

                Assert.Equal((int)PhaseID.DrillingPlated, aPhases.GetPhaseInfo(aDrill).Technology);
                Assert.Equal(new[] { aDrill, aTop, aBottom }, aPhases.GetPhases(true).Select(p => p.ID));
                Assert.Equal(new[] { 0, 1, 2 }, new[] { aDrill, aTop, aBottom }.Select(aPhases.GetOrder));
                aDialog.Close();
            }
        }
    }
}
