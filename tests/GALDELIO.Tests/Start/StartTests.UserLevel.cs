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

        /// <summary>Settings > Options, the general page's user level row its list's first entry typed, OK; Options again, Cancel.</summary>
        private static string userLevelChosen(Form theFrame)
        {
            var anOptionsEntry = ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_SETTINGS"]).DropDownItems["MNU_OPTIONS"];
            FormSettings anOptions;
            GridItem aRow = generalRow(theFrame, "UserLevel", out anOptions);
            var aGrid = (PropertyGrid)anOptions.Controls.Find("PropertiesGrid", true)[0];
            var aConverter = aRow.PropertyDescriptor.Converter;
            string aFirst = aConverter.ConvertToString(aConverter.GetStandardValues((ITypeDescriptorContext)aRow).Cast<object>().First());
            typeInRow(aGrid, aRow, aFirst);
            string aChosen = aConverter.ConvertToString(aRow.PropertyDescriptor.GetValue(aGrid.SelectedObject));
            string aFindings = aChosen == aFirst ? ", level chosen" : ", level " + aChosen;
            ((Button)anOptions.Controls.Find("myOkBtn", true)[0]).PerformClick();
            anOptionsEntry.PerformClick();
            anOptions = Application.OpenForms.OfType<FormSettings>().FirstOrDefault(f => f.Visible);
            if (anOptions == null) return aFindings;
            ((Button)anOptions.Controls.Find("myCancelBtn", true)[0]).PerformClick();
            return aFindings + ", options open again";
        }
    }
}
