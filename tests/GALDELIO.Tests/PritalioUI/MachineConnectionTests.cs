using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The product's machine connection: the connection operation handed the virtual machine type connects
    /// it through the machine controller and the motion library stand-in; its dialog then shows the machine
    /// connected, and its disconnect button disconnects it.
    /// </summary>
    public class MachineConnectionTests
    {
        [Fact]
        public void TheConnectionOperationConnectsTheVirtualMachineAndItsDialogDisconnectsIt()
        {
            using (var aDocument = new OccDocument())
            {
                MachineLogicController aMachine = PritalioApp.Host(aDocument).MachineControllerPritalio;

                // the start-up asks which tool is in the clamp: answered with the one it offers
                var anAnswer = new Timer { Interval = 200 };
                anAnswer.Tick += (s, e) => { foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray()) aForm.DialogResult = DialogResult.OK; };
                anAnswer.Start();
                CoreController.OperationStack.StartOperation((int)OperationID.MachineConnect, PritalioTypes.VIRTUAL);
                anAnswer.Dispose();
                Assert.True(aMachine.IsMachineConnected);
                Assert.Equal(PritalioTypes.VIRTUAL, aMachine.Pritalio.MachineType);

                CoreController.OperationStack.StartOperation((int)OperationID.MachineConnect);
                FormConnection aDialog = Application.OpenForms.OfType<FormConnection>().Single();
                Assert.True(aDialog.IsMachineConnected);
                ((Button)aDialog.Controls.Find("myApplyBtn", true).Single()).PerformClick();

                Assert.False(aMachine.IsMachineConnected);
                Assert.False(aDialog.IsMachineConnected);
                aDialog.Close();
            }
        }
    }
}
