using System;
using System.Collections.Generic;
using System.ComponentModel;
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
        /// machine's set-up dialog (it used to invoke on that dialog before its window existed), whose Laser Panel button opens
        /// the machine's panel, and its misc option Save settings as default saves again on the same day; its step 2 teaches the table height, on which the positioning view steps Z down and up, and
        /// with the dialog open the set-up's and the positioning view's moves end (StartTests.Machine.cs).
        /// </summary>
        [Fact]
        public void ServiceMachiningsMachineSetupShowsTheSetUpDialog()
        {
            Assert.Equal(Machine + "machine setup shown, laser panel shown, saved as default three times, table height taught, Z jogged down and up, homed and head moved with machine setup open, disconnected, exit", start(false, theMachineJob: "setup"));
        }

        /// <summary>
        /// The units chosen in Settings > Options (from their list, which names each unit once) are applied at the next start:
        /// the status bar shows inches, which opening and cancelling Options keeps (the start applied no stored units, which
        /// only Options' page applied, Cancel or not; the list named a unit under each of its names).
        /// </summary>
        [Fact]
        public void TheUnitsChosenInSettingsOptionsFromTheirListAreAppliedAtTheNextStart()
        {
            const string aStart = "initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, customize, new phase dialog whole, open lists boards, help file found, ";
            Assert.Equal(aStart + "options keep mm, each unit listed once, inches chosen, exit", start(false, withOptions: true, theOptionsChoice: "units"));
            Assert.Equal(aStart + "options keep in, inches at the start, exit", start(false, isAgain: true, withOptions: true, theOptionsChoice: "units"));
        }

        /// <summary>
        /// The language chosen in Settings > Options is applied at the next start (the start read it under a name nothing
        /// wrote, and before the names were registered; the start's Apply of the options then went back to the system's
        /// language): the toolbar and, once the start has finished, Options show the language file's texts.
        /// </summary>
        [Fact]
        public void TheLanguageChosenInSettingsOptionsIsAppliedAtTheNextStart()
        {
            const string aStart = "initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, customize, new phase dialog whole, open lists boards, help file found, options keep mm, ";
            Assert.Equal(aStart + "Deutsch chosen, exit", start(false, withOptions: true, theOptionsChoice: "language"));
            Assert.Equal(aStart + "Deutsch at the start, exit", start(false, isAgain: true, withOptions: true, theOptionsChoice: "language"));
        }

        /// <summary>Machine > Service machining > Machine setup, as the user clicks them; the dialogs are closed again.</summary>
        private static string machineSetup(Form theFrame)
        {
            string aFindings = "";
            Form aService;
            Form aSetUp = machineSetUpShown(theFrame, out aService);
            if (aSetUp != null)
            {
                aFindings += ", machine setup shown";
                // its Laser Panel button opens the machine's panel
                ((Button)aSetUp.Controls.Find("buttonLaserPanel", true)[0]).PerformClick();
                Form aPanel = Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.PanelFormSX4>().SingleOrDefault(f => f.Visible);
                if (aPanel != null) { aFindings += ", laser panel shown"; aPanel.Close(); }
                // its misc option Save settings as default executed three times on one day, the third a second later: each
                // keeps the earlier defaults aside and reports as the first did (the third found the backup's name taken and failed)
                var aStatus = aSetUp.Controls.Find("textBoxStatusOutput", true)[0];
                ((ComboBox)aSetUp.Controls.Find("comboBoxMiscOptions", true)[0]).SelectedItem = GALDELIO.Pritalio.Machines.Calibration.MiscOptions.SaveSettingsAsDefault;
                var aReports = new List<string>();
                for (int aSave = 0; aSave < 3; aSave++)
                {
                    if (aSave == 2) System.Threading.Thread.Sleep(1100);
                    string aBefore = aStatus.Text;
                    ((Button)aSetUp.Controls.Find("buttonMiscOptions", true)[0]).PerformClick();
                    aReports.Add(aStatus.Text.Substring(aBefore.Length));
                }
                if (aReports[0] != "" && aReports.Distinct().Count() == 1) aFindings += ", saved as default three times";
                aSetUp.Close();
            }
            aService.Close();
            return aFindings;
        }

        /// <summary>
        /// Settings > Options opened and cancelled: the units the status bar shows stay those of the start (millimetres, or
        /// the units chosen before a restart), which the general page shows too (its own units began as metres, which opening
        /// the dialog applied and Cancel kept; the start applied no stored units, which opening the dialog did).
        /// </summary>
        private static string optionsKeepTheUnit(Form theFrame)
        {
            var anUnits = new List<GALDELIO.Core.Utility.LengthUnits> { GALDELIO.Core.Utility.UnitSystem.UserUnits.LengthUnit };
            FormSettings anOptions;
            anUnits.Add((GALDELIO.Core.Utility.LengthUnits)generalRow(theFrame, "Units", out anOptions).Value);
            anUnits.Add(GALDELIO.Core.Utility.UnitSystem.UserUnits.LengthUnit);
            ((Button)anOptions.Controls.Find("myCancelBtn", true)[0]).PerformClick();
            anUnits.Add(GALDELIO.Core.Utility.UnitSystem.UserUnits.LengthUnit);
            return anUnits.Distinct().Count() == 1 ? ", options keep " + GALDELIO.Core.Utility.UnitSystem.GetUnitNotation(anUnits[0]) : ", options units " + string.Join("/", anUnits);
        }

        /// <summary>
        /// Settings > Options' general page, on a first start: the units (each listed once in their row's list) or the language
        /// (Deutsch, of the tests' Lang file) chosen from their row's list, and OK. On the start again: what the start applied of
        /// them, the status bar in inches or the toolbar's Open and Options' Language in Deutsch.
        /// </summary>
        private static string optionsChosen(Form theFrame, string theChoice)
        {
            if ((bool)AppDomain.CurrentDomain.GetData("again"))
            {
                var anItems = controls(theFrame).OfType<ToolStrip>().SelectMany(s => s.Items.Cast<ToolStripItem>()).Select(i => i.Text).ToList();
                if (theChoice == "units")
                    return GALDELIO.Core.Utility.UnitSystem.UserUnits.LengthUnit == GALDELIO.Core.Utility.LengthUnits.Inches && anItems.Any(t => t != null && t.EndsWith(" in")) ? ", inches at the start" : ", start in " + GALDELIO.Core.Utility.UnitSystem.UserUnits.LengthUnit;
                FormSettings anAgain;
                string aLabel = generalRow(theFrame, "Language", out anAgain).Label;
                ((Button)anAgain.Controls.Find("myCancelBtn", true)[0]).PerformClick();
                return anItems.Contains("Öffnen") && aLabel == "Sprache" ? ", Deutsch at the start" : ", start untranslated";
            }
            FormSettings anOptions;
            GridItem aRow = generalRow(theFrame, theChoice == "units" ? "Units" : "Language", out anOptions);
            // the entries of the row's list, as it shows them
            var aConverter = aRow.PropertyDescriptor.Converter;
            var aList = aConverter.GetStandardValues((ITypeDescriptorContext)aRow).Cast<object>().Select(v => aConverter.ConvertToString(v)).ToList();
            string aFindings = "";
            if (theChoice == "units")
                aFindings += aList.Distinct().Count() == aList.Count ? ", each unit listed once" : ", units listed " + string.Join("/", aList);
            string aChosen = theChoice == "units" ? aConverter.ConvertToString(GALDELIO.Core.Utility.LengthUnits.Inches) : "Deutsch";
            if (aList.Contains(aChosen))
            {
                typeInRow((PropertyGrid)anOptions.Controls.Find("PropertiesGrid", true)[0], aRow, aChosen);
                aFindings += theChoice == "units" ? ", inches chosen" : ", Deutsch chosen";
            }
            ((Button)anOptions.Controls.Find("myOkBtn", true)[0]).PerformClick();
            return aFindings;
        }

        /// <summary>Machine > Service machining, its Machine setup clicked: the set-up dialog shown, if any (the service dialog stays open).</summary>
        private static Form machineSetUpShown(Form theFrame, out Form theService)
        {
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_SERVICE_MACHINING"].PerformClick();
            theService = Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.ServiceModeOperations>().Single(f => f.Visible);
            ((Button)theService.Controls.Find("buttonSetUpMachine", true)[0]).PerformClick();
            return Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.SettingUpMachineForm>().SingleOrDefault(f => f.Visible);
        }

        /// <summary>Settings > Options opened on its general page, the page shown first: the row of the general settings' property of that name.</summary>
        private static GridItem generalRow(Form theFrame, string theName, out FormSettings theOptions)
        {
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_SETTINGS"]).DropDownItems["MNU_OPTIONS"].PerformClick();
            theOptions = Application.OpenForms.OfType<FormSettings>().First(f => f.Visible);
            theOptions.SettingsPanel.Tree.SelectedNode = theOptions.SettingsPanel.Tree.Nodes[0];
            GridItem aRoot = ((PropertyGrid)theOptions.Controls.Find("PropertiesGrid", true)[0]).SelectedGridItem;
            while (aRoot.Parent != null) aRoot = aRoot.Parent;
            Func<GridItem, IEnumerable<GridItem>> aRows = null;
            aRows = theItem => new[] { theItem }.Concat(theItem.GridItems.Cast<GridItem>().SelectMany(i => aRows(i)));
            return aRows(aRoot).First(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == theName);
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
