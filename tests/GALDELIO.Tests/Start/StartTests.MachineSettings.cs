using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// On the connected machine, Machine > Service machining > Machine settings shows the machine's device type (the
        /// settings asked for it under a name of the version that the machine controller did not answer, so it stayed empty).
        /// </summary>
        [Fact]
        public void TheMachineSettingsOfTheConnectedMachineShowItsDeviceType()
        {
            Assert.Equal(Machine + "device type GALDELIO Pritalio, disconnected, exit", start(false, theMachineJob: "settings"));
        }

        /// <summary>Machine > Service machining > Machine settings, as the user clicks them; the service dialog is closed again.</summary>
        private static string machineSettings(Form theFrame, List<string> theTexts)
        {
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_SERVICE_MACHINING"].PerformClick();
            Form aService = Application.OpenForms.OfType<GALDELIO.Pritalio.Machines.UI.ServiceModeOperations>().Single(f => f.Visible);
            ((Button)aService.Controls.Find("buttonMachineSettings", true)[0]).PerformClick();
            aService.Close();
            string aType = theTexts.LastOrDefault(t => t.StartsWith("DeviceType="));
            return aType == null ? ", no machine settings" : ", device type " + aType.Substring("DeviceType=".Length).Trim();
        }

        /// <summary>The value the machine settings' grid shows in the given row, and Cancel.</summary>
        private static string machineSettingsRow(Form theSettings, string theRow)
        {
            var aGrid = controls(theSettings).OfType<PropertyGrid>().First();
            GridItem aRoot = aGrid.SelectedGridItem;
            while (aRoot != null && aRoot.Parent != null) aRoot = aRoot.Parent;
            System.Func<GridItem, IEnumerable<GridItem>> anItems = null;
            anItems = theItem => new[] { theItem }.Concat(theItem.GridItems.Cast<GridItem>().SelectMany(i => anItems(i)));
            GridItem aFound = aRoot == null ? null : anItems(aRoot).FirstOrDefault(i => i.PropertyDescriptor != null && i.PropertyDescriptor.Name == theRow);
            theSettings.CancelButton.PerformClick();
            return theRow + "=" + (aFound == null ? "(no row)" : aFound.Value);
        }
    }
}
