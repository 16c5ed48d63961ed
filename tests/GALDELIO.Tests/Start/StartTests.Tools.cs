using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.UI.Common;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// After the technology job (on the connected virtual machine the library stands on the S104), CAM > Tool library as a
        /// user adds a custom drill: Add / Edit > custom tool, the drill type, a name, 1 mm, the spiral drill as its base and FR4
        /// ticked; Add shows it with its FR4 task (a drill's task was filed under a spindle of its own, so the tool stood greyed
        /// with none), the library is saved as it is left, and in CAM > Technology dialog it is chosen as the drilling step's
        /// drill. The user's library is then the shipped one again for the next start.
        /// </summary>
        private static string customDrillByHand(Form theFrame, Timer theAnswer)
        {
            string aFindings = "";
            theAnswer.Stop();
            // the library's dialog and the dialogs it opens are answered by timers of their own (Mono fires no timer again
            // while its tick waits in a dialog)
            Timer aUser = new Timer { Interval = 300 }, aDialogs = new Timer { Interval = 300 };
            aUser.Tick += (s, e) =>
            {
                var aLibrary = Application.OpenForms.OfType<GALDELIO.Core.ToolLibrary.FormPritalio>().SingleOrDefault(f => f.Visible);
                if (aLibrary == null) return;
                aUser.Stop();
                Control aField(string theName) => aLibrary.Controls.Find(theName, true)[0];
                ((Button)aField("myBtnAddTool")).PerformClick();
                var aTool = ((TreeView)aField("myToolsTreeView")).Nodes.Cast<TreeNode>().SingleOrDefault(n => n.Text == "MyDrill07");
                if (aTool != null && aTool.Nodes.Cast<TreeNode>().Any(n => n.Text == "FR4")) aFindings += ", custom drill with its material";
                ((Button)aField("myBtnCancel")).PerformClick();
            };
            aDialogs.Tick += (s, e) =>
            {
                Form aTop = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                Control aField(string theName) => aTop.Controls.Find(theName, true)[0];
                if (aTop is GALDELIO.Core.ToolLibrary.FormAddToolSelect) ((Button)aField("myCustomBtn")).PerformClick();
                else if (aTop is GALDELIO.Core.ToolLibrary.FormAddTool)
                {
                    var aTypes = (ComboBox)aField("myComboToolType");
                    aTypes.SelectedIndex = aTypes.FindStringExact("tooltype-TOOLTYPEDRILL");
                    aField("myTextToolName").Focus();
                    aField("myTextToolName").Text = "MyDrill07";
                    type(aField("mySpinToolDiam"), "1");
                    var aBases = (ComboBox)aField("myComboBaseTool");
                    aBases.SelectedIndex = aBases.FindStringExact("Spiral drill 1.0 mm");
                    // a click on FR4 ticks and selects it
                    var aMaterials = (CheckedListBox)aField("m_ListBoxMaterials");
                    aMaterials.SetItemChecked(aMaterials.FindStringExact("FR4"), true);
                    aMaterials.SelectedIndex = aMaterials.FindStringExact("FR4");
                    ((Button)aField("myAddBtn")).PerformClick();
                    ((Button)aField("myCloseBtn")).PerformClick();
                }
                // the question whether to save the library
                else if (aTop is GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox) aTop.DialogResult = DialogResult.Yes;
                // the technology dialog: drilling switched on, its details show the drills of the drill layers; closed
                else if (aTop is GALDELIO.Pritalio.UI.FormTechDialog)
                {
                    object aMember(object theObject, string theName) =>
                        theObject.GetType().GetField(theName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(theObject);
                    ((CheckBox)aMember(aTop, "myProcessDrillsButton")).Checked = true;
                    ((Button)aMember(aTop, "myDrillsButton")).PerformClick();
                    var aDrills = aMember(aTop, "myDrillsDialog");
                    ((ComboBox)aMember(aDrills, "mySourceCombo")).SelectedIndex = 0;
                    // a drill without a task for the material and the machine's spindle is listed greyed and cannot be chosen
                    var aDrill = (ComboBox)aMember(aDrills, "myToolCombo");
                    aDrill.SelectedIndex = aDrill.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == "MyDrill07");
                    if (aDrill.Text == "MyDrill07") aFindings += ", custom drill chosen";
                    ((Button)aMember(aTop, "myClose")).PerformClick();
                }
            };
            aDialogs.Start();
            aUser.Start();
            var aCam = (ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_CAM"];
            aCam.DropDownItems["MNU_TOOL_LIBRARY"].PerformClick();
            aCam.DropDownItems["MNU_TECHNOLOGY_DIALOG"].PerformClick();
            aUser.Dispose();
            aDialogs.Dispose();
            // (its tools and, for the custom tool's instance, its tool instances)
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ToolLibrary.dsrc"), Path.Combine(Application.UserAppDataPath, "ToolLibrary.dsrc"), true);
            File.Copy(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "ToolInstances.xml"), Path.Combine(SettingsConfiguration.GetUserProfilePath(), "ToolInstances.xml"), true);
            theAnswer.Start();
            return aFindings;
        }
    }
}
