using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// On the connected virtual machine (its camera mounted), Machine > Service machining > Machine setup, step 4 (Teach
        /// camera settings) shows its dialog, whose Accept position ends the step, with the main window usable again (the
        /// step waited for the dialog on its own window's thread: the program froze, no click reaching the dialog).
        /// </summary>
        [Fact]
        public void MachineSetupsTeachCameraSettingsTakesAcceptPosition()
        {
            Assert.Equal(Machine + "camera settings shown, accepted, step ended, windows usable, disconnected, exit", start(false, theMachineJob: "camera setup"));
        }

        private static string cameraSettingsTaught(Form theFrame)
        {
            string aFindings = "";
            // the user presses Accept position in the step's dialog once it shows
            bool isShown = false, isAccepted = false;
            var aUser = new Timer { Interval = 300 };
            aUser.Tick += (s, e) =>
            {
                Form aDialog = Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.TeachCameraSettingsDialog>().FirstOrDefault(f => f.Visible);
                if (aDialog == null || isAccepted) return;
                isShown = true;
                isAccepted = true;
                controls(aDialog).OfType<Button>().Single(b => b.Text == "AcceptPosition").PerformClick();
            };
            aUser.Start();
            Form aService;
            Form aSetUp = machineSetUpShown(theFrame, out aService);
            // the step starts on a worker thread, which tells (a message box) that it is taking action once it has ended
            ((Button)aSetUp.Controls.Find("buttonTeachCameraSettings", true)[0]).PerformClick();
            waitUntil(() => isAccepted && !Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.TeachCameraSettingsDialog>().Any(f => f.Visible), 60);
            aUser.Dispose();
            if (isShown) aFindings += ", camera settings shown";
            if (isAccepted && !Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.TeachCameraSettingsDialog>().Any(f => f.Visible)) aFindings += ", accepted";
            // the next step is taken (step 2 shows its dialog): the step before has ended
            ((Button)aSetUp.Controls.Find("buttonTeachTableHeight", true)[0]).PerformClick();
            Func<Form> aTable = () => Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.TeachTableHeightDialog>().SingleOrDefault(f => f.Visible);
            if (waitUntil(() => aTable() != null, 30)) { aFindings += ", step ended"; aTable().Close(); }
            aSetUp.Close();
            aService.Close();
            if (theFrame.Enabled && theFrame.CanFocus) aFindings += ", windows usable";
            return aFindings;
        }
    }
}
