using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>The technology dialog: the board's layers switch its production steps on, OK runs them and the report lists each step.</summary>
    public class TechDialogTests
    {
        /// <summary>A board with a copper layer and a drill layer (a pad and a hole), the program's controller over it, the board material chosen.</summary>
        internal static OccDocument Board(out int theCopperLayer, string theToolLibrary = null)
        {
            var aDocument = new OccDocument();
            var aController = PritalioApp.Host(aDocument, theToolLibrary);
            aController.ProcessTools.ActualMaterial = aController.ToolLibrary.ToolDataHandler.GetAvailableMaterials().First(m => m.Name == "FR4");
            var aLayers = new LayerModel(aDocument);
            int aTop = aLayers.CreateNewLayer("Top"), aDrill = aLayers.CreateNewLayer("Drill");
            aLayers.SetTechnology(aTop, LayerModel.TD_WIRING);
            aLayers.SetTechnology(aDrill, LayerModel.TD_DRILLING);
            new GeomBuildModel(aDocument).CreateCircle(aTop, 1, 1, 0.5, true, false);
            theCopperLayer = aTop;
            new GeomBuildModel(aDocument).CreateCircle(aDrill, 1, 1, 0.5, true, false);
            return aDocument;
        }

        [Fact]
        public void TheBoardsLayersSwitchTheStepsOnAndTheReportListsAllFiveSteps()
        {
            int aCopper;
            using (var aDocument = Board(out aCopper))
            {
                bool[] aSteps = null;
                var aTimer = new Timer { Interval = 50 };
                aTimer.Tick += (s, e) =>
                {
                    var aDialog = Application.OpenForms.OfType<FormTechDialog>().FirstOrDefault(f => f.Visible);
                    if (aDialog == null) return;
                    aTimer.Stop();
                    aSteps = new[] { aDialog.InsulateProcessOn, aDialog.ContourProcessOn, aDialog.DrillProcessOn, aDialog.FiducialProcessOn, aDialog.PocketsProcessOn };
                    aDialog.DialogResult = DialogResult.OK;
                };
                aTimer.Start();
                CoreController.OperationStack.StartOperation((int)OperationID.TechDialog);
                aTimer.Dispose();

                // insulation and contour always, drilling for the drill layer; no fiducial or pocket layer
                Assert.Equal(new[] { true, true, true, false, false }, aSteps);
                var aReport = Application.OpenForms.OfType<FormReport>().Single();
                Assert.Equal(5, aReport.Messages.Select(m => m.Group).Distinct().Count());
                // the steps that were off are reported as not processed, the others with their findings: the insulation
                // took the wiring layer, its default source (its method reported)
                Assert.Equal(3, aReport.Messages.Count(m => m.Type == MSG_TYPE.MSG_INFORM));
                Assert.DoesNotContain(aReport.Messages, m => m.Text != null && m.Text.Contains(Strings.tbMessageOP_NoSourceObject));
                aReport.Close();
            }
        }
    }
}
