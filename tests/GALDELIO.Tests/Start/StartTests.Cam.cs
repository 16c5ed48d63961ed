using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>The technology job's steps, as a user takes them on screen.</summary>
        private static string camByHand(GALDELIO.Pritalio.UI.FormMainFrame theFrame, Timer theAnswer)
        {
            string aFindings = "";
            Func<string, int> aLayerOf = theName => GALDELIO.Core.UI.UILogicController.Document.GetObjects(ObjectType.Layer)
                .FirstOrDefault(l => GALDELIO.Core.UI.UILogicController.Document.GetObjectName(l) == theName);
            Func<object, string, object> aField = (theObject, theName) =>
                theObject.GetType().GetField(theName, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(theObject);
            // an entry of a list by its text (a tool, a layer by its name)
            Action<ComboBox, string> aChoose = (theBox, theText) =>
                theBox.SelectedIndex = theBox.Items.Cast<object>().ToList().FindIndex(i => i.ToString() == theText);
            // the source list's first entry: the layers of the step's technology
            Action<ComboBox> aChooseTechnologyLayers = theBox => theBox.SelectedIndex = 0;
            // the board: its copper and its outline as Gerber layers, its holes as an Excellon file
            string aFolder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(aFolder);
            var aFiles = new Dictionary<string, string>
            {
                { "copper.gbr", "%FSLAX24Y24*%\n%MOIN*%\n%ADD10C,0.010*%\n%ADD11C,0.060*%\nD10*\nX1000Y1000D02*\nX2000Y1000D01*\nD11*\nX1000Y1000D03*\nX2000Y1000D03*\nM02*\n" },
                { "outline.gbr", "%FSLAX24Y24*%\n%MOIN*%\n%ADD10C,0.010*%\nD10*\nX0Y0D02*\nX3000Y0D01*\nX3000Y2000D01*\nX0Y2000D01*\nX0Y0D01*\nM02*\n" },
                { "holes.drl", "M48\nINCH,LZ\nT1C0.0350\n%\nT1\nX001000Y001000\nX002000Y001000\nM30\n" },
            };
            // the layer view: New layer for each file, named as the import dialog names the file's layer (its name without
            // its extension) and given its technology while it is empty (a layer with objects is read-only): the copper
            // wiring, the outline mechanical, the holes drilling (the technology column lists the layer model's technologies:
            // unknown, wiring, drilling, ..., mechanical; their names are hidden strings)
            var aLayerFrame = (GALDELIO.Core.UI.ViewFrameLayer)theFrame.GetView(ViewType.Layer);
            var aLayerView = aLayerFrame.LayerView;
            Action<DataGridViewCell, Action<Control>> anEdit = (theCell, theInput) =>
            {
                aLayerView.CurrentCell = theCell;
                if (aLayerView.BeginEdit(true)) { theInput(aLayerView.EditingControl); aLayerView.EndEdit(); }
            };
            foreach (var aChoice in new[] { new { Layer = "copper", Item = 1 }, new { Layer = "outline", Item = 12 }, new { Layer = "holes", Item = 2 } })
            {
                var aRows = aLayerView.Rows.Cast<DataGridViewRow>().ToList();
                aLayerFrame.Toolstrip.Items["myNewLayerBtn"].PerformClick();
                DataGridViewRow aNew = aLayerView.Rows.Cast<DataGridViewRow>().Except(aRows).Single();
                anEdit(aNew.Cells[(int)GALDELIO.Core.UI.LayerViewColumns.cLayerName], theBox => theBox.Text = aChoice.Layer);
                anEdit(aNew.Cells[(int)GALDELIO.Core.UI.LayerViewColumns.cTechnology], theBox => ((ComboBox)theBox).SelectedIndex = aChoice.Item);
            }
            // File > Import of each file, its dialog's Layer column left at the file's layer: the layer of that name
            // (the start's answers, which cancel a file dialog, wait meanwhile)
            theAnswer.Stop();
            foreach (var aFile in aFiles)
            {
                File.WriteAllText(Path.Combine(aFolder, aFile.Key), aFile.Value);
                importByMenu(theFrame, Path.Combine(aFolder, aFile.Key));
            }
            Directory.Delete(aFolder, true);
            theAnswer.Start();
            IDocument aDocument = GALDELIO.Core.UI.UILogicController.Document;
            var aLayers = new GALDELIO.Core.OCC.Common.LayerModel((GALDELIO.Core.OCC.Common.OccDocument)aDocument);
            if (aFiles.Keys.All(f => aLayers.GetReferencedObjects(aLayerOf(Path.GetFileNameWithoutExtension(f))).Any(g => aDocument.GetObjectName(g) == f)))
                aFindings += ", imported";
            if (aLayers.GetTechnology(aLayerOf("copper")) == GALDELIO.Core.OCC.Common.LayerModel.TD_WIRING
                && aLayers.GetTechnology(aLayerOf("outline")) == GALDELIO.Core.OCC.Common.LayerModel.TD_MECHANICAL
                && aLayers.GetTechnology(aLayerOf("holes")) == GALDELIO.Core.OCC.Common.LayerModel.TD_DRILLING)
                aFindings += ", technologies";

            // CAM > Technology dialog: the insulation's details show its source list (inside its group) and its tools,
            // drilling is switched on and its details offer the library's drill, the contour's details offer the router;
            // the sources (the wiring layers, the drill layers, the outline's layer) and tools are chosen there, and Start
            // runs the steps
            bool isPanelShown = false, isDrillOffered = false, isRouterOffered = false;
            // (the dialog is run twice: each contour routing run puts its group into the contour routing phase)
            for (int aRun = 0; aRun < 2; aRun++)
            {
                var aUser = new Timer { Interval = 300 };
                aUser.Tick += (s, e) =>
                {
                    var aDialog = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormTechDialog>().SingleOrDefault(f => f.Visible && f.Modal);
                    if (aDialog == null) return;
                    aUser.Stop();
                    ((Button)aField(aDialog, "myInsulateDetailButton")).PerformClick();
                    var anInsulation = (Control)aField(aDialog, "myInsulationBaseDialog");
                    isPanelShown = reachable((Control)aField(anInsulation, "mySrcCombo"));
                    aChooseTechnologyLayers((ComboBox)aField(anInsulation, "mySrcCombo"));
                    aChoose((ComboBox)aField(anInsulation, "myPrimToolCombo"), "Universal cutter 0.2 mm");
                    ((Button)aField(aDialog, "myInsulateDetailButton")).PerformClick();
                    ((CheckBox)aField(aDialog, "myProcessDrillsButton")).Checked = true;
                    ((Button)aField(aDialog, "myDrillsButton")).PerformClick();
                    var aDrills = aField(aDialog, "myDrillsDialog");
                    aChooseTechnologyLayers((ComboBox)aField(aDrills, "mySourceCombo"));
                    var aDrill = (ComboBox)aField(aDrills, "myToolCombo");
                    aChoose(aDrill, "Spiral drill 1.0 mm");
                    isDrillOffered = aDrill.Text == "Spiral drill 1.0 mm";
                    // (the library holds no marking tool: no drill markings)
                    ((CheckBox)aField(aDrills, "myMarkingChk")).Checked = false;
                    ((Button)aField(aDialog, "myContourDetailButton")).PerformClick();
                    var aContour = aField(aDialog, "myContourBaseDialog");
                    aChoose((ComboBox)aField(aContour, "mySrcCombo"), "outline");
                    var aRouter = (ComboBox)aField(aContour, "myToolCombo");
                    aChoose(aRouter, "Contour router 2.0 mm");
                    isRouterOffered = aRouter.Text == "Contour router 2.0 mm";
                    ((Button)aField(aDialog, "myStart")).PerformClick();
                };
                aUser.Start();
                ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_CAM"]).DropDownItems["MNU_TECHNOLOGY_DIALOG"].PerformClick();
                aUser.Dispose();
                Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormReport>().SingleOrDefault()?.Close();
            }
            // each step made its toolpath group (their toolpaths are the kernel's work, which its stand-in leaves out)
            var aGroups = new GALDELIO.CPro2DBase.OCC.Algo.ToolpathModelExt((GALDELIO.Core.OCC.Common.OccDocument)aDocument);
            Func<GALDELIO.CPro2DBase.OCC.Algo.ToolpathGroup, bool> aMade = theGroup => aDocument.GetObjects(ObjectType.ToolpathGroup).Any(g => aGroups.DetectAlgoGroup(g) == theGroup);
            if (isPanelShown) aFindings += ", insulation panel shown";
            if (aMade(GALDELIO.CPro2DBase.OCC.Algo.ToolpathGroup.Insulation)) aFindings += ", isolation";
            if (isDrillOffered && aMade(GALDELIO.CPro2DBase.OCC.Algo.ToolpathGroup.Drills)) aFindings += ", drilling";
            if (isRouterOffered && aMade(GALDELIO.CPro2DBase.OCC.Algo.ToolpathGroup.ContourRouting)) aFindings += ", contour";
            // both contour routing runs put their group into one phase, of the contour routing's technology
            if (new GALDELIO.Core.OCC.Common.PhaseModel((GALDELIO.Core.OCC.Common.OccDocument)aDocument).GetPhases(true)
                .Count(p => p.Technology == (int)GALDELIO.Pritalio.UI.PhaseID.ContourRouting) == 1)
                aFindings += ", one contour routing phase for two runs";
            // CAM > Break-out tabs on the routed contour: a tab typed on its right side, projected and applied; Help > Profiler
            // pauses the editor and its window is closed again; Apply then keeps the tab (the paused editor forgot it)
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_CAM"]).DropDownItems["MNU_BREAK_OUT_TABS"].PerformClick();
            Form aTabsEditor = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormEditBreakOutTabs>().SingleOrDefault(f => f.Visible);
            if (aTabsEditor != null)
            {
                Func<string, Control> aTabsField = theName => aTabsEditor.Controls.Find(theName, true)[0];
                var aRouting = new GALDELIO.CPro2DBase.OCC.Algo.ContourRoutingAlgo((GALDELIO.Core.OCC.Common.OccDocument)aDocument);
                Func<string> aTabs = () => string.Join(" ", aDocument.GetObjects(ObjectType.ToolpathGroup)
                    .Where(g => aGroups.DetectAlgoGroup(g) == GALDELIO.CPro2DBase.OCC.Algo.ToolpathGroup.ContourRouting)
                    .SelectMany(g => aRouting.GetBreakOutPoints(g)).Select(p => p.Location.X + ";" + p.Location.Y));
                ((ComboBox)aTabsField("myAlgoCombo")).SelectedIndex = 0;
                ((Button)aTabsField("myAddBtn")).PerformClick();
                type(aTabsField("myXSpn"), "7.62");
                type(aTabsField("myYSpn"), "2.5");
                ((Button)aTabsField("myProjectBtn")).PerformClick();
                ((Button)aTabsField("myApplyBtn")).PerformClick();
                string anApplied = aTabs();
                ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_HELP"]).DropDownItems["MNU_PROFILER"].PerformClick();
                GALDELIO.Core.Utility.Profiler.ProfilingController.Instance.ProfilingView.Close();
                ((Button)aTabsField("myApplyBtn")).PerformClick();
                if (anApplied != "" && aTabs() == anApplied) aFindings += ", break-out tab kept after a pause";
                ((Button)aTabsField("myCloseBtn")).PerformClick();
            }
            // Create > Drill hole with the library's drill: its marking (the library's end mill, the mill it looks for) shown
            // ticked in its group, the centre typed; Apply makes the hole's toolpath of the drill and the marking's of the
            // end mill (their geometry is the kernel's work)
            var aToolpaths = new GALDELIO.Core.OCC.Common.ToolpathModel((GALDELIO.Core.OCC.Common.OccDocument)aDocument);
            var aTools = new GALDELIO.Core.OCC.Common.ToolModel((GALDELIO.Core.OCC.Common.OccDocument)aDocument);
            Func<string, int> aToolpathsOf = theClass => aDocument.GetObjects(ObjectType.Toolpath).Count(t => aTools.GetClassID(aToolpaths.GetTool(t)) == "StandardTool_" + theClass + "_DisplayName");
            int aDrilled = aToolpathsOf("SpiralDrill_38mm_1mm"), aMarked = aToolpathsOf("EndMill_36mm_1mm");
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_CREATE"]).DropDownItems["MNU_DRILL_HOLE"].PerformClick();
            Form aDrillHole = Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormCreateDrillHole>().SingleOrDefault(f => f.Visible);
            if (aDrillHole != null)
            {
                Func<string, Control> aHoleField = theName => aDrillHole.Controls.Find(theName, true)[0];
                aChoose((ComboBox)aHoleField("myToolCombo"), "Spiral drill 1.0 mm");
                bool isMarkingShown = ((CheckBox)aHoleField("myMarkDrillCheckBox")).Checked && reachable(aHoleField("myMarkDrillCheckBox"))
                    && ((ComboBox)aHoleField("myMarkDrillComboBoxTool")).SelectedItem?.ToString() == "End mill 1.0 mm";
                type(aHoleField("myCenterX"), "12");
                type(aHoleField("myCenterY"), "12");
                ((Button)aHoleField("myApplyBtn")).PerformClick();
                if (isMarkingShown && reachable(aHoleField("myCenterY")) && aToolpathsOf("SpiralDrill_38mm_1mm") == aDrilled + 1 && aToolpathsOf("EndMill_36mm_1mm") == aMarked + 1)
                    aFindings += ", drill hole drilled and marked";
                aDrillHole.Close();
            }
            // the toolpath list shows the steps' toolpath groups and the hole's and its marking's toolpaths
            string[] aListed = listed(theFrame, ViewType.DataList);
            if (new[] { "Insulation", "Drills", "ContourRouting", "CAM_OBJECT_NAME_MAIN_HOLE_Spiral drill 1.0 mm", "CAM_OBJECT_NAME_AUX_HOLE_End mill 1.0 mm" }.All(aListed.Contains))
                aFindings += ", toolpath list shows them";
            // CAM > Fiducials offers the library's drill: a point typed and set (which applies it) makes the fiducial step, a
            // new phase with the point's toolpath of the drill
            int aPhases = aDocument.GetObjects(ObjectType.Phase).Count;
            aDrilled = aToolpathsOf("SpiralDrill_38mm_1mm");
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_CAM"]).DropDownItems["MNU_FIDUCIALS"].PerformClick();
            Form aFiducials = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormFiducials>().SingleOrDefault(f => f.Visible);
            if (aFiducials != null)
            {
                Func<string, Control> aFiducialField = theName => aFiducials.Controls.Find(theName, true)[0];
                bool isFiducialDrill = ((ComboBox)aFiducialField("myToolCombo")).SelectedItem?.ToString() == "Spiral drill 1.0 mm";
                type(aFiducialField("myCoordX"), "5");
                type(aFiducialField("myCoordY"), "5");
                ((Button)aFiducialField("mySetBtn")).PerformClick();
                if (isFiducialDrill && aDocument.GetObjects(ObjectType.Phase).Count == aPhases + 1 && aToolpathsOf("SpiralDrill_38mm_1mm") == aDrilled + 1)
                    aFindings += ", fiducial step";
                aFiducials.Close();
            }
            // CAM > Dispense: the label in the row of its fill strategy list names the fill strategy
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_CAM"]).DropDownItems["MNU_DISPENSE"].PerformClick();
            Form aDispensing = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormDispensing>().SingleOrDefault(f => f.Visible);
            if (aDispensing != null)
            {
                var anOptions = (TableLayoutPanel)aDispensing.Controls.Find("myOptionsPanel", true)[0];
                if (anOptions.GetControlFromPosition(0, anOptions.GetRow(aDispensing.Controls.Find("myFillStrategy", true)[0])).Text == "LABEL_FILL_STRATEGY")
                    aFindings += ", fill strategy captioned in dispensing";
                aDispensing.Close();
            }
            return aFindings;
        }

        /// <summary>
        /// Machine > Process all after the technology job (the machine view's tab never chosen): the positioning view lists
        /// the contour routing's phase, its first entry (all phases) is chosen once the fiducial step rebuilt the list (the
        /// user chooses none) and the preparation ends in its box for a job with no machining time (the steps' toolpaths
        /// are the kernel's work, which its stand-in leaves out).
        /// </summary>
        private static string processAllByHand(GALDELIO.Pritalio.UI.FormMainFrame theFrame, List<string> theMessages)
        {
            string aFindings = "";
            var aPhases = (ComboBox)typeof(GALDELIO.Pritalio.UI.ViewFramePositioning)
                .GetField("myPhasesBox", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(theFrame.PositioningViewFrame);
            if (aPhases.Items.Cast<object>().Any(i => i.ToString() == "ContourRouting")) aFindings += ", phase offered";
            if (aPhases.SelectedIndex == 0 && aPhases.Text == aPhases.Items[0].ToString()) aFindings += ", all phases chosen";
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_PROCESS_ALL"].PerformClick();
            if (theMessages.Any(m => m.Contains("No robot detected"))
                && !GALDELIO.Pritalio.UI.UILogicController.InstanceRP.MachineControllerPritalio.IsMachineOperating)
                aFindings += ", process all ends with no machining time";
            // Process following on all phases, Process all and Process following on the selected elements (its second
            // entry) reach the same preparation and its box
            var aMachine = (ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_MACHINE"];
            int aBoxes = theMessages.Count(m => m.Contains("No robot detected"));
            foreach (var aJob in new[] { new { Entry = 0, Item = "MNU_PROCESS_FOLLOWING" }, new { Entry = 1, Item = "MNU_PROCESS_ALL" }, new { Entry = 1, Item = "MNU_PROCESS_FOLLOWING" } })
            {
                aPhases.SelectedIndex = aJob.Entry;
                aMachine.DropDownItems[aJob.Item].PerformClick();
            }
            if (theMessages.Count(m => m.Contains("No robot detected")) == aBoxes + 3 && !theMessages.Any(m => m.Contains("MachineProcessnumberNotFlip")))
                aFindings += ", following and selected elements end so too";
            return aFindings;
        }

        /// <summary>The texts of a data view's nodes (the object list's, the toolpath list's), all levels.</summary>
        private static string[] listed(Form theFrame, ViewType theView)
        {
            Func<TreeNodeCollection, IEnumerable<TreeNode>> aNodes = null;
            aNodes = theNodes => theNodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(aNodes(n.Nodes)));
            return aNodes(controls(((GALDELIO.Pritalio.UI.FormMainFrame)theFrame).GetView(theView)).OfType<TreeView>().Single().Nodes).Select(n => n.Text).ToArray();
        }

        /// <summary>File > Import (or the File menu's entry named) as a user takes it: the file dialog is given the file's name,
        /// the import dialog shows its text (handed back) and its OK brings it in.</summary>
        private static string importByMenu(Form theFrame, string theFile, Action<Form> theDialogJob = null, string theEntry = "MNU_IMPORT")
        {
            int aListed = 0;
            string aShown = null;
            var aUser = new Timer { Interval = 200 };
            aUser.Tick += (s, e) =>
            {
                Form aTop = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (aTop is GALDELIO.CPro2DBase.UI.FormImport)
                {
                    // the user clicks once the dialog lists the chosen file
                    if (((DataGridView)aTop.Controls.Find("gridFiles", true)[0]).Rows.Count == 0) return;
                    aShown = aTop.Controls.Find("myTbxText", true)[0].Text;
                    theDialogJob?.Invoke(aTop);
                    // with no window manager, Mono places each new window further down and right, in time partly off the
                    // screen: the user moves the dialog onto the screen, as a window manager keeps it there
                    System.Drawing.Rectangle aScreen = Screen.PrimaryScreen.Bounds;
                    aTop.Location = new System.Drawing.Point(Math.Max(0, Math.Min(aTop.Left, aScreen.Right - aTop.Width)), Math.Max(0, Math.Min(aTop.Top, aScreen.Bottom - aTop.Height)));
                    // the user clicks the OK that the dialog shows
                    var anOk = aTop.Controls.Find("myOkBtn", true)[0];
                    if (reachable(anOk)) ((Button)anOk).PerformClick();
                    else aTop.Close();
                }
                else if (aTop != null)
                {
                    // the file dialog takes the file's name once it has listed its folder (Mono's listing thread reports to
                    // the dialog and fails once it is closed); any other box (an error) is only closed
                    var aName = controls(aTop).OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    var anOpen = controls(aTop).OfType<Button>().FirstOrDefault(b => b.Text.Contains("Open"));
                    if (aName == null || anOpen == null) aTop.Close();
                    else if (controls(aTop).OfType<ListView>().Any(l => l.Items.Count > 0) && ++aListed > 2) { aName.Text = theFile; anOpen.PerformClick(); }
                }
            };
            aUser.Start();
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_FILE"]).DropDownItems[theEntry].PerformClick();
            aUser.Dispose();
            return aShown;
        }
    }
}
