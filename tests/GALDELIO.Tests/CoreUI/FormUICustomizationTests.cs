using System.Collections.Generic;
using System.Windows.Forms;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.CoreUI
{
    public class FormUICustomizationTests
    {
        [Fact]
        public void CustomizationFormRaisesItsEvents()
        {
            using (var f = new FormUICustomization())
            {
                var r = new List<string>();
                f.AddLayoutsToListBox += (s, e) => r.Add("layouts");
                f.CategoryChanged += (s, e) => r.Add("cat");
                f.SetNewShortCut += (s, e) => r.Add("short:" + e.ShortCut);
                f.ChangeToolStripVisibility += (s, e) => r.Add("vis:" + e.ListViewItem.Checked);
                f.Show();
                f.FillCategoriesAndLayoutsListBoxes(new[] { "File" });
                Assert.Contains("layouts", r);
                Assert.Contains("cat", r);
                var i = new MenuItemGaldelio("MNU_OPEN", "Open", "", "", "", "", "", "", "CMD_OPEN") { CommandValue = new CommandGaldelio("File", "6", "", "Command") };
                f.SetKeyboardNodesInListBox(new[] { i });
                ((ListBox)f.Controls.Find("myKeyboardCommandsLst", true)[0]).SelectedIndex = 0;
                f.Controls.Find("myCurrentShortCutEdt", true)[0].Text = "K, Control";
                var t = (TabControl)f.Controls.Find("tabControl", true)[0];
                t.SelectedTab = (TabPage)f.Controls.Find("tabPageKeyboard", true)[0];
                ((Button)f.Controls.Find("myDeleteShortCutBtn", true)[0]).PerformClick();
                Assert.Contains("short:None", r);
                Assert.Equal(Keys.None, i.ShortCutValue);
                f.SetToolStripsToListView(new Dictionary<string, bool> { { "Main", true } });
                t.SelectedTab = (TabPage)f.Controls.Find("tabPageToolbars", true)[0];
                Application.DoEvents();
                ((ListView)f.Controls.Find("myToolbarsLv", true)[0]).Items[0].Checked = false;
                Assert.Contains("vis:False", r);
            }
        }
    }
}
