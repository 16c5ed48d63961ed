using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>2.5D milling: the document's solids and the end mills for the project material are offered and checked; without a machine chosen in the equipment configuration nothing is computed.</summary>
    public class Milling25DTests
    {
        [Fact]
        public void TheSolidAndTheEndMillAreOfferedAndWithoutAChosenMachineOkLeavesTheDocumentAsItWas()
        {
            int aCopper;
            using (var aDocument = TechDialogTests.Board(out aCopper, InsulateTests.LibraryWith("EndMill_36mm_2mm", (int)ToolType.END_MILL, "End mill 2.0 mm", "2")))
            using (var aMessages = new ControlMessageView())
            {
                ((MessageViewController)CoreController.MessageController).SetRedirection(aMessages);
                // the project material as the material dialog stores it
                CoreController.PreferencesController.RegisterParameter(GALDELIO.Core.UI.PreferenceKeys.MaterialGUID, "MaterialGUID", "MaterialGUID", ParameterScope.Global);
                CoreController.PreferencesController.SetValue(null, GALDELIO.Core.UI.PreferenceKeys.MaterialGUID, "75b36904-08a1-40d0-b8e6-c7f96059b6ef");
                aDocument.CreateObject(ObjectType.BRep, "Part");

                CoreController.OperationStack.StartOperation((int)OperationID.Milling25DToolpath);
                var aForm = Application.OpenForms.OfType<FormMilling25DToolpath>().Single();
                var aSources = (CheckedListBox)aForm.Controls.Find("mySourceObjects", true)[0];
                var aTools = (CheckedListBox)aForm.Controls.Find("myTools", true)[0];
                Assert.Equal(new[] { "Part" }, aSources.CheckedItems.Cast<object>().Select(o => o.ToString()));
                // (the library's end mills, and the spiral drill as the start drill of the 1.0 mm one)
                Assert.Equal(new[] { "End mill 1.0 mm", "End mill 2.0 mm", "Spiral drill 1.0 mm" }, aTools.CheckedItems.Cast<object>().Select(o => o.ToString()));

                ((Button)aForm.Controls.Find("myOkBtn", true)[0]).PerformClick();
                Assert.Contains(aMessages.GetMessageItems(MessageScope.All), m => m.Text.Contains("OpErrorMachineNotSelected"));
                Assert.Empty(aDocument.GetObjects(ObjectType.ToolpathGroup));
                Assert.False(aDocument.HasUndos());
                aForm.Close();
            }
        }
    }
}
