using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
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
        [Fact]
        public void TheOutlineIsRoutedWithTheRouterAfterTheUserGoesOnWithoutAStartDrill()
        {
            int aCopper;
            using (var aDocument = TechDialogTests.Board(out aCopper, InsulateTests.LibraryWith("ContourRouter_38mm_1mm", (int)ToolType.Router, "Router 1.0 mm", "1")))
            {
                var aLayers = new LayerModel(aDocument);
                int anOutline = aLayers.CreateNewLayer("Outline");
                aLayers.SetTechnology(anOutline, LayerModel.TD_MECHANICAL);
                new GeomBuildModel(aDocument).CreateRectangle(anOutline, 0, 0, 50, 30);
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
                    aPanel.SourceObjectID = anOutline;
                    aDialog.InsulateProcessOn = aDialog.DrillProcessOn = false;
                    aDialog.DialogResult = DialogResult.OK;
                };
                aTimer.Start();
                CoreController.OperationStack.StartOperation((int)OperationID.TechDialog);
                aTimer.Dispose();

                Assert.Equal("Router 1.0 mm", aTool.ToString());
                Assert.True(anAsked);
                int aGroup = aDocument.GetObjects(ObjectType.ToolpathGroup).Single();
                Assert.Equal("ContourRouting", aDocument.GetObjectName(aGroup));
                var aReport = Application.OpenForms.OfType<FormReport>().Single();
                // the routing step reports its method; the four others were off
                Assert.Equal(5, aReport.Messages.Count(m => m.Type == MSG_TYPE.MSG_INFORM));
                aReport.Close();
            }
        }
    }
}
