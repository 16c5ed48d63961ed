using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Pritalio.UI;
using GALDELIO.Tests.CoreUI;
using Xunit;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The controller debug console, opened beside the product's logic controller: a sent
    /// command is listed, newest on top, with the controller's reply; a machine command without a reply
    /// is answered ERR; an empty input sends nothing.
    /// </summary>
    public class DebugConsoleTests
    {
        [Fact]
        public void ACommandIsListedWithItsReplyAndAnEmptyInputSendsNothing()
        {
            object aLists = ProgramDomain.Run(() =>
            {
                // the product's logic controller, as the start makes it
                PritalioApp.NewController();
                using (FormSMCUIVDEBUGCommand aConsole = new FormSMCUIVDEBUGCommand())
                {
                    aConsole.Show();
                    TextBox anInput = (TextBox)aConsole.Controls["cProTextInput"];
                    Button aSend = (Button)aConsole.Controls["cProButton1"];
                    ListBox aList = (ListBox)aConsole.Controls["cProListBox1"];
                    anInput.Text = "M56 1";
                    aSend.PerformClick();
                    string aFirst = string.Join("|", aList.Items.Cast<object>()) + "|" + anInput.Text;
                    aSend.PerformClick();
                    anInput.Text = "m012";
                    aSend.PerformClick();
                    AppDomain.CurrentDomain.SetData("lists", aFirst + "/" + string.Join("|", aList.Items.Cast<object>()));
                    aConsole.Close();
                }
            }, "lists");

            Assert.Equal("ERR|> M56 1|/> m012|ERR|> M56 1", aLists);
        }

        // Machine > Service machining: the service dialog's debug-console button opens the console, owned by that dialog.
        [Fact]
        public void TheServiceDialogOpensTheConsole()
        {
            Form aDialog = ServiceDialog();
            try
            {
                ((Button)aDialog.Controls.Find("buttonDebugConsole", true).Single()).PerformClick();
                Assert.Same(aDialog, Application.OpenForms.OfType<FormSMCUIVDEBUGCommand>().Single().Owner);
            }
            finally
            {
                aDialog.Close();
            }
        }

        // The service dialog of Machine > Service machining, over a virtual machine that is not connected.
        private static Form ServiceDialog()
        {
            var aController = PritalioApp.Host(null);
            var aMachine = GALDELIO.Tests.Machines.VirtualMachine.Create(GALDELIO.Tests.Machines.VirtualMachine.NewConfigPath());
            typeof(GALDELIO.CPro2DBase.UI.MachineLogicController).GetField("myMachine", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(aController.MachineControllerPritalio, aMachine);
            Assert.True(GALDELIO.Core.UI.UILogicController.OperationStack.StartOperation((int)OperationID.ServiceMachining));
            return Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.ServiceModeOperations>().Single();
        }
    }
}
