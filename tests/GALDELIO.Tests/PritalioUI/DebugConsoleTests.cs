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

        // Machine > Service machining: the laser configuration button opens the (modal) laser configuration; its
        // Load, given the program's Plugins.xml as a user picks it, lists the shipped beam with its laser; a second
        // Load whose note is cancelled keeps that list.
        [Fact]
        public void TheServiceDialogOpensTheLaserConfigurationWhichLoadsTheShippedList()
        {
            Form aDialog = ServiceDialog();
            string aShown = null;
            bool isChosen = false;
            bool isCancelling = false;
            const BindingFlags aAll = BindingFlags.NonPublic | BindingFlags.Instance;
            // the answerer picks the program's Plugins.xml in the file dialog and confirms the note, while the
            // driver's tick waits in the Load it pressed
            using (var anAnswerer = new Timer { Interval = 100 })
            using (var aDriver = new Timer { Interval = 100 })
            {
                anAnswerer.Tick += (s, e) =>
                {
                    Form[] aForms = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToArray();
                    Form aFile = aForms.FirstOrDefault(f => f.GetType().Name == "DialogForm");
                    Form aNote = aForms.FirstOrDefault(f => f.GetType().Name.Contains("MessageBox"));
                    if (aFile != null && !isChosen)
                    {
                        isChosen = true;
                        object aBrowser = aFile.GetType().GetFields(aAll).First(f => typeof(CommonDialog).IsAssignableFrom(f.FieldType)).GetValue(aFile);
                        ((ComboBox)typeof(FileDialog).GetField("fileNameComboBox", aAll).GetValue(aBrowser)).Text =
                            System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(NorbeMex.FormLaserConfig).Assembly.Location), "Plugins.xml");
                        // queued, so that a box the file dialog opens on its Open is answered by a later tick
                        aFile.BeginInvoke((Action)(() => typeof(FileDialog).GetMethod("OnClickOpenSaveButton", aAll).Invoke(aBrowser, new object[] { null, EventArgs.Empty })));
                    }
                    else if (aNote != null)
                    {
                        aNote.DialogResult = isCancelling ? DialogResult.Cancel : DialogResult.OK;
                        aNote.Close();
                        // a box over the file dialog refused the name (its list, still filling, may have reset it): pick again
                        isChosen = aFile == null;
                    }
                };
                aDriver.Tick += (s, e) =>
                {
                    var aConfig = Application.OpenForms.OfType<NorbeMex.FormLaserConfig>().FirstOrDefault(f => f.Visible);
                    if (aConfig == null || aShown != null) return;
                    aShown = "";
                    try
                    {
                        ((Button)aConfig.Controls.Find("buttonLoadConfig", true).Single()).PerformClick();
                        aShown = string.Join("|", ((ListBox)aConfig.Controls.Find("listBoxEntry", true).Single()).Items.Cast<object>())
                            + "/" + ((ComboBox)aConfig.Controls.Find("comboBoxLaserType", true).Single()).SelectedItem;
                        isCancelling = true;
                        isChosen = false;
                        ((Button)aConfig.Controls.Find("buttonLoadConfig", true).Single()).PerformClick();
                        aShown += "/" + string.Join("|", ((ListBox)aConfig.Controls.Find("listBoxEntry", true).Single()).Items.Cast<object>());
                    }
                    finally
                    {
                        aConfig.Close();
                    }
                };
                anAnswerer.Start();
                aDriver.Start();
                try
                {
                    ((Button)aDialog.Controls.Find("buttonLaserConfiguration", true).Single()).PerformClick();
                }
                finally
                {
                    aDialog.Close();
                }
            }
            Assert.Equal("Beam1/GALDELIO.Core.IPGYLPB1.IpgYlpB1Laser/Beam1", aShown);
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
