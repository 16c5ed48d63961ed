using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using GALDELIO.Pritalio.UI.Wizard;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// On the connected virtual machine, CAM > Wizards > Equipment configuration walked with Next to its end: its optional
        /// devices offer the camera ticked (the wizard took the virtual machine for no machine, left its camera disabled and
        /// unticked and stored it as not mounted), and once the machine is connected again (Machine > Connect: Disconnect,
        /// then Connect), Machine > Camera's entries are enabled. Walked once with the spiral drill 1.0 mm unticked among its
        /// tools and again with it ticked, the drill is saved in the library with the laser tools its end adds, each with its
        /// instance (the catalogue lacked the lasers: the saved library lost its standard tools and the instances file was
        /// emptied; the catalogue marked the drill available, so the second end took it for present and left it out).
        /// Then, VIRTUAL disconnected, S63 chosen in Machine > Connect and in the wizard's Machine page ends in the program's
        /// own connection message (the stand-in is no S63), and the wizard's end saves the library (S63's unset default
        /// teaching position stopped the connect with an error row, and the end in a NullReferenceException).
        /// </summary>
        [Fact]
        public void MachineCameraIsEnabledAfterTheEquipmentConfigurationWizardSaidACameraIsMounted()
        {
            Assert.Equal(Machine + "camera offered, wizard finished, chosen and laser tools saved, camera entries enabled, S63 connect told, S63 wizard finished, disconnected, exit", start(false, theMachineJob: "camera wizard"));
        }

        private static string cameraMountedByWizard(Form theFrame, Func<string, ToolStripMenuItem> theEntry, Timer theAnswer)
        {
            string aFindings = "";
            bool isDrillTicked = false;
            // the machine clicked on the wizard's Machine page (none: the wizard takes the connected one)
            SectionID aMachine = SectionID.UNDEFINED;
            theAnswer.Stop();
            // the wizard's Next is pressed once the tick has ended (Mono fires no timer again while its tick waits in a dialog
            // that Next opens)
            Timer aUser = new Timer { Interval = 300 };
            aUser.Tick += (s, e) =>
            {
                Form aTop = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (!(aTop is FormECWizard aWizard))
                {
                    // the question to choose tools is answered with its second button, to go on without them, and so is the
                    // one on the machine not connected (its Abort), to go on without it
                    Button anAbort = aTop == null ? null : controls(aTop).OfType<Button>().FirstOrDefault(b => b.Visible && b.DialogResult == DialogResult.Abort);
                    if (aTop?.CancelButton != null) aTop.CancelButton.PerformClick();
                    else if (anAbort != null) anAbort.PerformClick();
                    else if (aTop?.AcceptButton != null) aTop.AcceptButton.PerformClick();
                    return;
                }
                // a section's tick box, where the wizard's page shows it, and a click on it as the mouse clicks
                Func<SectionID, GALDELIO.Core.UI.Common.CoreResources.Controls.ControlCheckBox> aBox = theSection =>
                {
                    int anId = aWizard.TheSections.Cast<SectionDescriptor>().Single(d => d.section == theSection).Id;
                    return controls(aWizard).OfType<GALDELIO.Core.UI.Common.CoreResources.Controls.ControlCheckBox>().FirstOrDefault(b => b.ButtonHandle == anId && b.Visible);
                };
                Action<Control> aClick = theBox => typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(theBox, new object[] { EventArgs.Empty });
                var aButton = aBox(SectionID.Camera);
                if (aButton != null && aButton.Enabled && aButton.Checked && !aFindings.Contains("camera offered")) aFindings += ", camera offered";
                // among the tools, the spiral drill 1.0 mm is left unticked in the first walk and clicked to be ticked in the second
                var aDrillButton = aBox(SectionID.SpiralDrill_10);
                if (aDrillButton != null && aDrillButton.Checked != isDrillTicked) aClick(aDrillButton);
                var aMachineButton = aMachine == SectionID.UNDEFINED ? null : aBox(aMachine);
                if (aMachineButton != null && !aMachineButton.Checked) aClick(aMachineButton);
                aWizard.BeginInvoke((Action)aWizard.BtnNext.PerformClick);
            };
            aUser.Start();
            theEntry("MNU_EQUIPMENT_CONFIGURATION").PerformClick();
            isDrillTicked = true;
            theEntry("MNU_EQUIPMENT_CONFIGURATION").PerformClick();
            aUser.Stop();
            // its end stored the machine chosen (the virtual one, connected)
            if (OperationECWizard.MachineSelected == GALDELIO.Pritalio.Machines.PritalioTypes.VIRTUAL) aFindings += ", wizard finished";
            // the library and the instances the next start reads hold the chosen drill and the lasers
            string aLibrary = File.ReadAllText(Path.Combine(Application.UserAppDataPath, "ToolLibrary.dsrc"));
            string anInstances = File.ReadAllText(Path.Combine(SettingsConfiguration.GetUserProfilePath(), "ToolInstances.xml"));
            var aLasers = GALDELIO.Core.ToolLibrary.StandardToolIDs.PritalioLaserTools.Concat(GALDELIO.Core.ToolLibrary.StandardToolIDs.ProtoWeldLaserTools)
                .Select(GALDELIO.Core.ToolLibrary.StandardToolIDs.ToolToClassID).ToList();
            if (aLasers.Append("StandardTool_SpiralDrill_38mm_1mm_DisplayName").All(c => aLibrary.Contains("\"" + c + "\"") && anInstances.Contains("\"" + c + "\"")))
                aFindings += ", chosen and laser tools saved";
            theAnswer.Start();
            theEntry("MNU_CONNECT").PerformClick();
            Form aConnection = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single(f => f.Visible);
            ((Button)aConnection.Controls.Find("myApplyBtn", true)[0]).PerformClick();
            ((Button)aConnection.Controls.Find("myOkBtn", true)[0]).PerformClick();
            // the menu refreshed once the machine is connected
            waitUntil(() => false, 2);
            if (theEntry("MNU_CAMERA").DropDownItems.OfType<ToolStripMenuItem>().All(i => i.Enabled)) aFindings += ", camera entries enabled";
            // VIRTUAL disconnected, S63 chosen and Connect pressed: the message view tells the connection and lists no error
            theEntry("MNU_CONNECT").PerformClick();
            aConnection = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single(f => f.Visible);
            ((Button)aConnection.Controls.Find("myApplyBtn", true)[0]).PerformClick();
            var aTypes = (ComboBox)aConnection.Controls.Find("myMachinesBox", true)[0];
            aTypes.SelectedIndex = aTypes.FindStringExact("S63");
            ((Button)aConnection.Controls.Find("myOkBtn", true)[0]).PerformClick();
            aConnection.CancelButton.PerformClick();
            waitUntil(() => isListed(theFrame, "connecting to S63"), 10);
            if (isListed(theFrame, "connecting to S63") && !isListed(theFrame, "ErrorOccured")) aFindings += ", S63 connect told";
            // the wizard walked with S63 clicked on its Machine page ends and saves the library
            theAnswer.Stop();
            aMachine = SectionID.S63;
            string aLibraryFile = Path.Combine(Application.UserAppDataPath, "ToolLibrary.dsrc");
            DateTime aSaved = File.GetLastWriteTimeUtc(aLibraryFile);
            aUser.Start();
            theEntry("MNU_EQUIPMENT_CONFIGURATION").PerformClick();
            aUser.Dispose();
            theAnswer.Start();
            if (OperationECWizard.MachineSelected == GALDELIO.Pritalio.Machines.PritalioTypes.S63 && File.GetLastWriteTimeUtc(aLibraryFile) > aSaved && !isListed(theFrame, "ErrorOccured"))
                aFindings += ", S63 wizard finished";
            // finishing the wizard wrote its standard tools into the user's library: the shipped one again for the next start
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ToolLibrary.dsrc"), Path.Combine(Application.UserAppDataPath, "ToolLibrary.dsrc"), true);
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ToolInstances.xml"), Path.Combine(SettingsConfiguration.GetUserProfilePath(), "ToolInstances.xml"), true);
            return aFindings;
        }
    }
}
