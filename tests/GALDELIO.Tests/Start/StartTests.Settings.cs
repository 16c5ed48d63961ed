using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// On the connected machine, Machine > Service machining opens the service dialog, whose Machine setup shows the
        /// machine's set-up dialog (it used to invoke on that dialog before its window existed).
        /// </summary>
        [Fact]
        public void ServiceMachiningsMachineSetupShowsTheSetUpDialog()
        {
            Assert.Equal(Machine + "machine setup shown, disconnected, exit", start(false, theMachineJob: "setup"));
        }

        /// <summary>Machine > Service machining > Machine setup, as the user clicks them; the dialogs are closed again.</summary>
        private static string machineSetup(Form theFrame)
        {
            string aFindings = "";
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_SERVICE_MACHINING"].PerformClick();
            Form aService = Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.ServiceModeOperations>().Single(f => f.Visible);
            ((Button)aService.Controls.Find("buttonSetUpMachine", true)[0]).PerformClick();
            Form aSetUp = Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.SettingUpMachineForm>().SingleOrDefault(f => f.Visible);
            if (aSetUp != null) { aFindings += ", machine setup shown"; aSetUp.Close(); }
            aService.Close();
            return aFindings;
        }
    }
}
