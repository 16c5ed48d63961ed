using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.CPro2DBase.OCC.Algo;
using GALDELIO.Pritalio.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>Dispensing: the solder paste layers are the dialog's first source; a run the kernel refuses leaves the document as it was.</summary>
    public class DispenseTests
    {
        [Fact]
        public void ThePasteLayersReachTheKernelAndARefusedRunLeavesNoGroupNorUndoStep()
        {
            int aCopper;
            using (var aDocument = TechDialogTests.Board(out aCopper))
            using (var aMessages = new ControlMessageView())
            {
                ((MessageViewController)CoreController.MessageController).SetRedirection(aMessages);
                var aLayers = new LayerModel(aDocument);
                int aPaste = aLayers.CreateNewLayer("Paste");
                aLayers.SetTechnology(aPaste, LayerModel.TD_SOLDER_PASTE);
                new GeomBuildModel(aDocument).CreateRectangle(aPaste, 0, 0, 2, 1);

                CoreController.OperationStack.StartOperation((int)OperationID.Dispense);
                var aForm = Application.OpenForms.OfType<FormDispensing>().Single();
                ((Button)aForm.Controls.Find("myApplyBtn", true)[0]).PerformClick();

                // the paste layer was found as source (no "no source objects" warning): the run went to the kernel, which refused it
                Assert.DoesNotContain(aMessages.GetMessageItems(MessageScope.All), m => m.Text.Contains("NO_SOURCE_OBJECTS"));
                Assert.Empty(aDocument.GetObjects(ObjectType.ToolpathGroup));
                Assert.False(aDocument.HasUndos());
                Assert.True(aForm.Visible);
                aForm.Close();
            }
        }
    }
}
