using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>Contour routing, the technology dialog's second step: the board outline with the router the library offers for the material.</summary>
    public class ContourRoutingTests
    {
        /// <summary>A board with a 50 x 30 outline on a mechanical layer (the library's router, 2 mm, is the one the panel preselects for FR4).</summary>
        private static OccDocument board(out int theOutline)
        {
            int aCopper;
            var aDocument = TechDialogTests.Board(out aCopper);
            var aLayers = new LayerModel(aDocument);
            theOutline = aLayers.CreateNewLayer("Outline");
            aLayers.SetTechnology(theOutline, LayerModel.TD_MECHANICAL);
            new GeomBuildModel(aDocument).CreateRectangle(theOutline, 0, 0, 50, 30);
            return aDocument;
        }

        /// <summary>Runs the technology dialog with its routing step alone on the outline; the router chosen and whether a start drill was asked for come back.</summary>
        private static object route(int theOutline, out bool isAsked)
        {
            object aTool = null;
            bool anAsked = false;
            var aTimer = new Timer { Interval = 50 };
            aTimer.Tick += (s, e) =>
            {
                // no start drill for the router in the library: the user goes on without one
                var aQuestion = Application.OpenForms.OfType<CProMessageBox>().FirstOrDefault(f => f.Visible);
                if (aQuestion != null) { anAsked = true; aQuestion.DialogResult = DialogResult.OK; return; }
                var aDialog = Application.OpenForms.OfType<FormTechDialog>().FirstOrDefault(f => f.Visible);
                if (aDialog == null) return;
                var aPanel = (FormContourRoutingBase)aDialog.ContourRoutingBaseDialog;
                aTool = aPanel.Tool;
                aPanel.SourceObjectID = theOutline;
                aDialog.InsulateProcessOn = aDialog.DrillProcessOn = false;
                aDialog.DialogResult = DialogResult.OK;
            };
            aTimer.Start();
            CoreController.OperationStack.StartOperation((int)OperationID.TechDialog);
            aTimer.Dispose();
            isAsked = anAsked;
            return aTool;
        }

        [Fact]
        public void TheOutlineIsRoutedWithTheRouterAfterTheUserGoesOnWithoutAStartDrill()
        {
            int anOutline;
            using (var aDocument = board(out anOutline))
            {
                bool anAsked;
                object aTool = route(anOutline, out anAsked);

                Assert.Equal("Contour router 2.0 mm", aTool.ToString());
                Assert.True(anAsked);
                int aGroup = aDocument.GetObjects(ObjectType.ToolpathGroup).Single();
                Assert.Equal("ContourRouting", aDocument.GetObjectName(aGroup));
                var aReport = Application.OpenForms.OfType<FormReport>().Single();
                // the routing step reports its method; the four others were off
                Assert.Equal(5, aReport.Messages.Count(m => m.Type == MSG_TYPE.MSG_INFORM));
                aReport.Close();
            }
        }

        [Fact]
        public void TabsAddedMovedAndRemovedOnTheRoutedContourAreAppliedToItWithAGapOfHalfTheRouter()
        {
            int anOutline;
            using (var aDocument = board(out anOutline))
            {
                bool anAsked;
                route(anOutline, out anAsked);
                Application.OpenForms.OfType<FormReport>().Single().Close();
                int aGroup = aDocument.GetObjects(ObjectType.ToolpathGroup).Single();
                var aView = new ViewController(new ViewPort2D(), ViewType.View2D);
                aView.CreateContexts(false, false);
                CoreController.DisplayController.InstallDisplayView(aView);

                Assert.True(CoreController.OperationStack.StartOperation((int)OperationID.EditBreakOutTabs));
                var aDialog = Application.OpenForms.OfType<FormEditBreakOutTabs>().Single();
                System.Func<string, Control> find = theName => aDialog.Controls.Find(theName, true)[0];
                System.Action<double, double> project = (x, y) =>
                {
                    ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)find("myXSpn")).Value = x;
                    ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)find("myYSpn")).Value = y;
                    ((Button)find("myProjectBtn")).PerformClick();
                };
                // the routed contour is the one to choose
                var aChoice = (ComboBox)find("myAlgoCombo");
                Assert.Equal(1, aChoice.Items.Count);
                aChoice.SelectedIndex = 0;
                // a tab moved to the right side, two more added, the last removed: the first becomes active again and moves to the left side
                ((Button)find("myAddBtn")).PerformClick();
                project(50, 15);
                ((Button)find("myAddBtn")).PerformClick();
                ((Button)find("myAddBtn")).PerformClick();
                ((Button)find("myRemoveBtn")).PerformClick();
                Assert.Equal(50.0, aDialog.PointX);
                project(0, 15);
                ((Button)find("myApplyBtn")).PerformClick();

                var anAlgo = new ContourRoutingAlgo(aDocument);
                Assert.Equal(new[] { "0;15", "0;0" }, anAlgo.GetBreakOutPoints(aGroup).Select(p => p.Location.X + ";" + p.Location.Y).ToArray());
                Assert.Equal(1.0, anAlgo.GetGapWidth(aGroup));
                ((Button)find("myCloseBtn")).PerformClick();
            }
        }
    }
}
