using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// What the operations make, change or take away reaches the views: File > Import of two Gerber files and a drill
        /// file shows their layers by name in the layer view, each import's message counts the objects of its file alone; a
        /// layer row copied and pasted gives a layer with its objects, cut and pasted it goes and comes back with them; a
        /// rectangle made on a layer chosen by name in its form shows in the layer view; Edit > Undo and Redo take them away
        /// and bring them back there, and the design rule check lists the layers by name.
        /// </summary>
        private static string viewJobs(Form theFrame)
        {
            string aFindings = "", aStem = Path.GetRandomFileName();
            string aGerber = "%FSLAX24Y24*%\n%MOIN*%\n%ADD10C,0.010*%\nD10*\nX0Y0D02*\nX1000Y0D01*\nM02*\n";
            var aFiles = new[] { aStem + "-top.gbr", aStem + "-bottom.gbr", aStem + "-holes.drl" };
            File.WriteAllText(Path.Combine(Path.GetTempPath(), aFiles[0]), aGerber);
            File.WriteAllText(Path.Combine(Path.GetTempPath(), aFiles[1]), aGerber);
            File.WriteAllText(Path.Combine(Path.GetTempPath(), aFiles[2]), "M48\nINCH,LZ\nT1C0.0350\n%\nT1\nX001000Y001000\nX002000Y001000\nM30\n");
            Func<Control, string, Control> find = (theParent, theName) => theParent.Controls.Find(theName, true)[0];
            Func<ToolStripItemCollection, IEnumerable<ToolStripMenuItem>> anItems = null;
            anItems = theItems => theItems.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(anItems(i.DropDownItems)));
            Func<string, ToolStripMenuItem> anEntry = theName => anItems(theFrame.MainMenuStrip.Items).First(i => i.Name == theName);

            // the import dialog takes the first file from its file dialog and the others from its Add button, then OK
            var aToGive = new Queue<string>(aFiles);
            int aListed = 0;
            bool isAdding = false;
            Timer aUser = new Timer { Interval = 200 };
            aUser.Tick += (s, e) =>
            {
                Form aTop = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (aTop is GALDELIO.CPro2DBase.UI.FormImport && !isAdding)
                {
                    // clicked once this tick has ended: the ticks go on while the file dialog that Add opens is shown
                    isAdding = true;
                    Button aButton = (Button)find(aTop, aToGive.Count > 0 ? "myAddBtn" : "myOkBtn");
                    aTop.BeginInvoke((Action)(() => { aButton.PerformClick(); isAdding = false; }));
                }
                else if (aTop != null && !(aTop is GALDELIO.CPro2DBase.UI.FormImport))
                {
                    var aName = controls(aTop).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    var anOpen = controls(aTop).OfType<Button>().FirstOrDefault(b => b.Text.Contains("Open"));
                    if (aName == null || anOpen == null) aTop.Close();
                    else if (controls(aTop).OfType<ListView>().Any(l => l.Items.Count > 0) && ++aListed > 2)
                    {
                        aListed = 0;
                        aName.Text = Path.Combine(Path.GetTempPath(), aToGive.Dequeue());
                        anOpen.PerformClick();
                    }
                }
            };
            aUser.Start();
            anEntry("MNU_IMPORT").PerformClick();
            aUser.Dispose();
            foreach (string aFile in aFiles)
                File.Delete(Path.Combine(Path.GetTempPath(), aFile));

            // the layer view's rows: their names (with the number of objects on each) as shown
            var aLayerFrame = (ViewFrameLayer)((GALDELIO.Pritalio.UI.FormMainFrame)theFrame).GetView(ViewType.Layer);
            var aGrid = aLayerFrame.LayerView;
            // (the layers are named as the import dialog names a file's layer: without its extension)
            string[] aNames = aFiles.Select(Path.GetFileNameWithoutExtension).ToArray();
            Func<string> aRows = () => string.Join(" ", aGrid.Rows.Cast<DataGridViewRow>().Where(r => r.Visible)
                .Select(r => ((string)r.Cells[(int)LayerViewColumns.cLayerName].Value).Replace(aStem, "")).OrderBy(n => n));
            string anImported = aRows();
            if (anImported == "-bottom (1) -holes (1) -top (1)") aFindings += ", imported layers shown by name";
            // each import's message counts the one group its file brought
            var aMessages = controls(theFrame).OfType<GALDELIO.Core.UI.Common.ControlMessageView>().Single();
            // (the list shows its items virtually, as its cacher adds them)
            Func<string, string[]> aCounts = theText => Enumerable.Range(0, aMessages.VirtualListSize).Select(n => aMessages.Items[n]).Where(i => i.Text.Contains(theText))
                .Select(i => i.SubItems[1].Text.Replace("#!#", "")).ToArray();
            waitUntil(() => aCounts(".Info.Import.Ok").Length >= 3, 10);
            string[] anImportCounts = aCounts(".Info.Import.Ok");
            if (anImportCounts.Length == 3 && anImportCounts.All(c => c == "1 entity")) aFindings += ", true import counts";
            else aFindings += ", import counts " + string.Join("/", anImportCounts);

            // the top layer's row chosen in the layer view (its click makes the view the active one): Edit > Copy and Paste
            // give a layer of its name with its objects; that layer's row chosen, Edit > Cut takes it away with them and
            // Edit > Paste brings them back
            IDocument aDocument = UILogicController.Document;
            Func<int> aTopGroups = () => aDocument.GetObjects(ObjectType.GroupObject).Count(g => aDocument.GetObjectName(g) == aFiles[0]);
            DataGridViewRow aTop = aGrid.Rows.Cast<DataGridViewRow>().Single(r => ((string)r.Cells[0].Value).Contains("-top"));
            aLayerFrame.Activate();
            aGrid.ClearSelection();
            aTop.Selected = true;
            anEntry("MNU_COPY").PerformClick();
            anEntry("MNU_PASTE").PerformClick();
            string aPasted = aRows();
            if (aPasted == "-bottom (1) -holes (1) -top (1) -top (1)" && aTopGroups() == 2) aFindings += ", layer pasted with its objects";
            else aFindings += ", after paste " + aPasted;
            aGrid.ClearSelection();
            aGrid.Rows.Cast<DataGridViewRow>().Single(r => ((string)r.Cells[0].Value).Contains("-top") && r != aTop).Selected = true;
            anEntry("MNU_CUT").PerformClick();
            string aCut = aRows();
            int aCutGroups = aTopGroups();
            anEntry("MNU_PASTE").PerformClick();
            if (aCut == anImported && aCutGroups == 1 && aRows() == aPasted && aTopGroups() == 2) aFindings += ", layer cut and pasted with its objects";
            else aFindings += ", after cut " + aCut + ", pasted " + aRows();

            // Create > Rectangle lists the layers by name; the rectangle applied on the top layer counts in its row
            anEntry("MNU_RECTANGLE").PerformClick();
            var aForm = Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormCreateGeomBase>().Single(f => f.Visible);
            var aLayerList = controls(aForm).OfType<ComboBox>().FirstOrDefault(c => c.Items.Cast<object>().Any(i => i.ToString() == aNames[0]));
            if (aLayerList != null && aNames.All(f => aLayerList.Items.Cast<object>().Any(i => i.ToString() == f))) aFindings += ", rectangle form lists layers by name";
            aForm.LayerID = (int)aTop.Tag;
            double aValue = 1;
            foreach (string aField in new[] { "myStartX", "myStartY", "myEndX", "myEndY" })
                ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)find(aForm, aField)).Value = aValue++;
            foreach (Button aButton in new[] { find(aForm, "myApplyBtn"), find(aForm, "myCloseBtn") }.Where(b => b.Visible))
                aButton.PerformClick();
            string aMade = aRows();
            if (((string)aTop.Cells[0].Value).EndsWith("(2)")) aFindings += ", rectangle counted in its layer's row";
            else aFindings += ", after rectangle " + aMade;

            // Edit > Undo takes the rectangle and the pasted layer away in the layer view, Edit > Redo brings them back
            anEntry("MNU_UNDO").PerformClick();
            anEntry("MNU_UNDO").PerformClick();
            string anUndone = aRows();
            anEntry("MNU_REDO").PerformClick();
            anEntry("MNU_REDO").PerformClick();
            if (anUndone == anImported && aRows() == aMade) aFindings += ", undo and redo shown in the layer view";
            else aFindings += ", undone " + anUndone + ", redone " + aRows();
            waitUntil(() => aCounts("Redoing").Length >= 2, 10);
            // each undo and redo message (the newest first) counts the objects its step took away or brought back: the
            // rectangle, the pasted layer with its group
            string aStepCounts = string.Join("/", aCounts("Undoing").Concat(aCounts("Redoing")));
            if (aStepCounts == "2 entities/1 entity/1 entity/2 entities") aFindings += ", true undo and redo counts";
            else aFindings += ", undo and redo counts " + aStepCounts;

            // the design rule check lists the layers by name among its sources
            anEntry("MNU_DESIGN_RULE_CHECK").PerformClick();
            Form aCheck = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FormDesignRuleCheck" && f.Visible);
            if (aCheck != null)
            {
                // its first list: the source
                var aSources = controls(aCheck).OfType<ComboBox>().First();
                if (aNames.All(f => aSources.Items.Cast<object>().Any(i => i.ToString() == f))) aFindings += ", design rule check lists layers by name";
                else aFindings += ", design rule check lists " + string.Join("/", aSources.Items.Cast<object>());
                ((Button)find(aCheck, "myCloseBtn")).PerformClick();
            }
            return aFindings;
        }

        /// <summary>
        /// View > Show views closes the positioning view, whose tab lies before the layer view's shown in their group: the
        /// layer view stays in front and the group's tabs are drawn (Mono could keep the group's selected index, past its last
        /// tab, and drawing the tabs ended the program); View > Layouts > Standard brings the positioning view back.
        /// </summary>
        private static string shownViewKeptInFront(Form theFrame, Func<string, ToolStripMenuItem> theEntry)
        {
            Control aLayers = ((GALDELIO.Pritalio.UI.FormMainFrame)theFrame).GetView(ViewType.Layer);
            var aPage = (TabPage)aLayers.Parent;
            var aGroup = (TabControl)aPage.Parent;
            bool isBehind = aGroup.SelectedTab == aPage && aGroup.TabPages.IndexOf(aPage) > 0 && aGroup.TabPages[0].Controls.Contains((Control)((GALDELIO.Pritalio.UI.FormMainFrame)theFrame).PositioningViewFrame);
            theEntry("ToolStripMenuItemViewPositioning").PerformClick();
            Application.DoEvents();
            bool isKept = aGroup.TabPages.Count > 0 && aGroup.SelectedIndex == aGroup.TabPages.IndexOf(aPage) && aLayers.Visible;
            using (var aPicture = new System.Drawing.Bitmap(aGroup.Width, aGroup.Height))
                aGroup.DrawToBitmap(aPicture, new System.Drawing.Rectangle(0, 0, aGroup.Width, aGroup.Height));
            theEntry("MNU_LAYOUT_STANDARD").PerformClick();
            return isBehind && isKept ? ", shown view kept in front" : "";
        }

        /// <summary>
        /// A view closed in front of its dock group (from View > Show views) leaves another of the group's views seen there
        /// (the group stayed blank).
        /// </summary>
        private static string anotherViewOfTheGroupSeen(TabControl theGroup)
        {
            TabPage aPage = theGroup.SelectedTab;
            return aPage != null && aPage.Controls.Cast<Control>().Any(c => c is TD.SandDock.DockControl && c.Visible) ? ", another view of its group seen" : "";
        }
    }
}
