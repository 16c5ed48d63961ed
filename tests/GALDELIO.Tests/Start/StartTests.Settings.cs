using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// On the connected machine, Machine > Service machining opens the service dialog, whose Machine setup shows the
        /// machine's set-up dialog (it used to invoke on that dialog before its window existed); its step 2 teaches the
        /// table height, on which the positioning view steps Z down and up, and with the dialog open the set-up's and the
        /// positioning view's moves end (StartTests.Machine.cs).
        /// </summary>
        [Fact]
        public void ServiceMachiningsMachineSetupShowsTheSetUpDialog()
        {
            Assert.Equal(Machine + "machine setup shown, table height taught, Z jogged down and up, homed and head moved with machine setup open, disconnected, exit", start(false, theMachineJob: "setup"));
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

        /// <summary>
        /// Settings > Options opened and cancelled: the units the status bar shows stay millimetres, which the general page
        /// shows too (its own units began as metres, which opening the dialog applied and Cancel kept).
        /// </summary>
        private static string optionsKeepTheUnit(Form theFrame)
        {
            var anUnits = new List<GALDELIO.Core.Utility.LengthUnits> { GALDELIO.Core.Utility.UnitSystem.UserUnits.LengthUnit };
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_SETTINGS"]).DropDownItems["MNU_OPTIONS"].PerformClick();
            FormSettings anOptions = Application.OpenForms.OfType<FormSettings>().First(f => f.Visible);
            anOptions.SettingsPanel.Tree.SelectedNode = anOptions.SettingsPanel.Tree.Nodes[0];
            anUnits.Add(((GALDELIO.CPro2DBase.UI.SettingsGeneral)((PropertyGrid)anOptions.Controls.Find("PropertiesGrid", true)[0]).SelectedObject).Units);
            anUnits.Add(GALDELIO.Core.Utility.UnitSystem.UserUnits.LengthUnit);
            ((Button)anOptions.Controls.Find("myCancelBtn", true)[0]).PerformClick();
            anUnits.Add(GALDELIO.Core.Utility.UnitSystem.UserUnits.LengthUnit);
            return anUnits.All(u => u == GALDELIO.Core.Utility.LengthUnits.Millimeters) ? ", options keep mm" : ", options units " + string.Join("/", anUnits);
        }

        /// <summary>
        /// View > Layouts names each layout once, also on a start after View > Customize was closed (it saved Standard as a
        /// layout of the user's, which the next start listed beside the menu's own Standard).
        /// </summary>
        private static string layoutsListedOnce(Form theFrame)
        {
            Func<ToolStripItemCollection, IEnumerable<ToolStripMenuItem>> anItems = null;
            anItems = theItems => theItems.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(anItems(i.DropDownItems)));
            var aLayouts = anItems(theFrame.MainMenuStrip.Items).First(i => i.Name == "ToolStripMenuItemViewDesignsLayout")
                .DropDownItems.OfType<ToolStripMenuItem>().Select(i => i.Text).ToList();
            return aLayouts.Contains("Standard") && aLayouts.Distinct().Count() == aLayouts.Count ? ", layouts listed once" : ", layouts " + string.Join("/", aLayouts);
        }

        /// <summary>
        /// Once File > Exit has ended the program, its fault monitor is closed (its faults saved, and archived where auto
        /// archiving is on): its store answers no more. Nothing closed it before.
        /// </summary>
        private static string faultMonitorClosed()
        {
            long aCount = -1;
            return GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.FaultMonitor.GetTypeCount(GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error, false, false, ref aCount)
                != GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok ? ", fault monitor closed" : "";
        }

        /// <summary>The layer view's tab is in front (once the question whether to show the new layer is answered OK, it stayed behind).</summary>
        private static string layerViewInFront(Control theLayers)
        {
            var aPage = theLayers.Parent as TabPage;
            return aPage != null && ((TabControl)aPage.Parent).SelectedTab == aPage ? ", layer view in front" : "";
        }
    }
}
