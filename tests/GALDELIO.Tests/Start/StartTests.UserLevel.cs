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
        /// Settings > Options, the first user level of the general page's list (it asks for no password) chosen and OK:
        /// Settings > Options opens again and File > Exit ends the program (the level had no stored rights, so every
        /// operation was refused).
        /// </summary>
        [Fact]
        public void AUserLevelChosenInSettingsOptionsMayStillOpenOptionsAndExit()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, level chosen, options open again, exit",
                start(false, withUserLevel: true));
        }

        /// <summary>Settings > Options, the general page's user level row given the first entry of its list, OK; Options again, Cancel.</summary>
        private static string userLevelChosen(Form theFrame)
        {
            var anOptionsEntry = ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_SETTINGS"]).DropDownItems["MNU_OPTIONS"];
            anOptionsEntry.PerformClick();
            FormSettings anOptions = Application.OpenForms.OfType<FormSettings>().First(f => f.Visible);
            anOptions.SettingsPanel.Tree.SelectedNode = anOptions.SettingsPanel.Tree.Nodes[0];
            var aGrid = (PropertyGrid)anOptions.Controls.Find("PropertiesGrid", true)[0];
            GridItem aRoot = aGrid.SelectedGridItem;
            while (aRoot.Parent != null) aRoot = aRoot.Parent;
            System.Func<GridItem, IEnumerable<GridItem>> anItems = null;
            anItems = theItem => new[] { theItem }.Concat(theItem.GridItems.Cast<GridItem>().SelectMany(i => anItems(i)));
            GridItem aRow = anItems(aRoot).Single(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == "UserLevel");
            object aFirst = aRow.PropertyDescriptor.Converter.GetStandardValues((ITypeDescriptorContext)aRow).Cast<object>().First();
            aRow.PropertyDescriptor.SetValue(aGrid.SelectedObject, aFirst);
            object aChosen = aRow.PropertyDescriptor.GetValue(aGrid.SelectedObject);
            string aFindings = aChosen.Equals(aFirst) ? ", level chosen" : ", level " + aChosen;
            ((Button)anOptions.Controls.Find("myOkBtn", true)[0]).PerformClick();
            anOptionsEntry.PerformClick();
            anOptions = Application.OpenForms.OfType<FormSettings>().FirstOrDefault(f => f.Visible);
            if (anOptions == null) return aFindings;
            ((Button)anOptions.Controls.Find("myCancelBtn", true)[0]).PerformClick();
            return aFindings + ", options open again";
        }
    }
}
