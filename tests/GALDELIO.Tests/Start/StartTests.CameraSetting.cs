using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// The virtual machine's settings file holding its camera as Yes (as the connection stores it where a machine has one
        /// camera, and the equipment configuration wizard as YES): connected again (Machine > Connect: Disconnect, then
        /// Connect), Machine > Camera's entries are enabled (they were disabled: the camera was looked for under another name
        /// of that state, True).
        /// </summary>
        [Fact]
        public void MachineCameraIsEnabledWhenTheSettingsFileHoldsTheCameraAsYes()
        {
            Assert.Equal(Machine + "camera read as Yes, disconnected, exit", start(false, theMachineJob: "camera setting"));
        }

        private static string cameraReadAsYes(Func<string, ToolStripMenuItem> theEntry)
        {
            theEntry("MNU_CONNECT").PerformClick();
            Form aConnection = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single(f => f.Visible);
            ((Button)aConnection.Controls.Find("myApplyBtn", true)[0]).PerformClick();
            string aFile = Path.Combine(GALDELIO.CPro2DBase.UI.MachineLogicController.GetConfigPath(), "Settings_.xml");
            string aText = File.ReadAllText(aFile);
            File.WriteAllText(aFile, aText.Replace("<HasCamera>True</HasCamera>", "<HasCamera>Yes</HasCamera>"));
            ((Button)aConnection.Controls.Find("myOkBtn", true)[0]).PerformClick();
            // the menu refreshed once the machine is connected
            waitUntil(() => false, 2);
            return aText.Contains("<HasCamera>True</HasCamera>") && !aConnection.Visible
                && theEntry("MNU_CAMERA").DropDownItems.OfType<ToolStripMenuItem>().All(i => i.Enabled) ? ", camera read as Yes" : "";
        }
    }
}
