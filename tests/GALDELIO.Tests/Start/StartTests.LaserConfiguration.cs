using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// On the connected machine, Machine > Service machining > Laser configuration: Load config, given the program's
        /// Plugins.xml as a user picks it and its note confirmed, lists the shipped beam with its laser; a second Load whose
        /// note is cancelled keeps that list (it was emptied before the note was asked).
        /// </summary>
        [Fact]
        public void TheServiceDialogsLaserConfigurationLoadsTheShippedListAndACancelledLoadKeepsIt()
        {
            Assert.Equal(Machine + "Beam1 with GALDELIO.Core.IPGYLPB1.IpgYlpB1Laser loaded, Beam1 kept, disconnected, exit",
                start(false, theMachineJob: "laser configuration"));
        }

        /// <summary>
        /// Machine > Service machining > Laser configuration and its Load config twice, as the user clicks them; this job
        /// answers the file dialog and the notes itself while the start's answerer waits. The dialogs are closed again.
        /// </summary>
        private static string laserConfiguration(Form theFrame, Timer theAnswer)
        {
            theAnswer.Stop();
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_SERVICE_MACHINING"].PerformClick();
            Form aService = Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.ServiceModeOperations>().Single(f => f.Visible);
            string aShown = null;
            bool isChosen = false;
            bool isCancelling = false;
            const BindingFlags aAll = BindingFlags.NonPublic | BindingFlags.Instance;
            // the answerer picks the program's Plugins.xml in the file dialog and confirms the first note (cancels the
            // second), while the driver's tick waits in the Load it pressed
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
                    Button aLoad = (Button)aConfig.Controls.Find("buttonLoadConfig", true).Single();
                    ListBox aList = (ListBox)aConfig.Controls.Find("listBoxEntry", true).Single();
                    try
                    {
                        aLoad.PerformClick();
                        aShown = ", " + string.Join("|", aList.Items.Cast<object>()) + " with "
                            + ((ComboBox)aConfig.Controls.Find("comboBoxLaserType", true).Single()).SelectedItem + " loaded";
                        isCancelling = true;
                        isChosen = false;
                        aLoad.PerformClick();
                        aShown += ", " + string.Join("|", aList.Items.Cast<object>()) + " kept";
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
                    ((Button)aService.Controls.Find("buttonLaserConfiguration", true).Single()).PerformClick();
                }
                finally
                {
                    aService.Close();
                }
            }
            theAnswer.Start();
            return aShown ?? ", no laser configuration";
        }
    }
}
