using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public class StartTests
    {
        /// <summary>
        /// The start runs in a domain of its own, as the program does in its process: the logic controller
        /// hooks static events and holds the singleton, which must not reach the other tests.
        /// </summary>
        [Fact]
        public void TheStartBuildsTheMainFrameWithItsViewsRunsUnlicensedInDemoModeMakesTheFirstDocumentAndConnectsOnceShownAndFileExitClosesIt()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, connection dialog, menu, customize, exit",
                start(false));
        }

        [Fact]
        public void ABoardNamedOnTheCommandLineIsOpenedInPlaceOfTheFirstDocumentsTemplateDialog()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, board opened with its group, connection dialog, menu, customize, exit",
                start(true));
        }

        [Fact]
        public void TheImportOfTheFileMenuBringsAGerberFileIntoTheDocumentAsOneUndoableStep()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, connection dialog, menu, gerber imported, exit",
                start(false, true));
        }

        [Fact]
        public void OnAFirstStartTheDefaultUserLevelMayUseEveryMenuEntryAndTheEntriesOfTheMachineUIAndThe2DBaseRunTheirOperations()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, connection dialog, menu, every entry granted, connect, aperture lists, exit",
                start(false, false, true));
        }

        [Fact]
        public void AnExcellonFileComesInThroughTheImportDialogAndTheCreateMenusFormsMakeTheirObjectsFromTypedCoordinates()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, connection dialog, menu, "
                + "excellon text shown, excellon imported, rectangle, polyline, circle, FormDefineText, FormCreatePolygonWithCutouts, FormCreateCopperPouring, fiducial, assign to phase left to the data view, exit",
                start(false, false, false, true));
        }

        private static string start(bool withBoard, bool withImport = false, bool withFirstStart = false, bool withMenuJobs = false)
        {
            string aBase = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain aDomain = AppDomain.CreateDomain("start", null, new AppDomainSetup
            {
                ApplicationBase = aBase,
                ConfigurationFile = Path.Combine(aBase, "GALDELIO.exe.config")
            });
            try
            {
                aDomain.SetData("board", withBoard);
                aDomain.SetData("import", withImport);
                aDomain.SetData("first start", withFirstStart);
                aDomain.SetData("menu jobs", withMenuJobs);
                aDomain.DoCallBack(startAsMainDoes);
                return (string)aDomain.GetData("findings");
            }
            finally
            {
                AppDomain.Unload(aDomain);
            }
        }

        /// <summary>
        /// File > Import and the Create menu as a user takes them: the file dialog is given an Excellon file, whose text the
        /// import dialog shows before its OK brings the file in; each create form takes typed coordinates and its Apply
        /// creates the object on the chosen layer, which stays once the form is closed.
        /// </summary>
        private static string menuJobs(Form theFrame)
        {
            string aFindings = "", aText = "M48\nINCH,LZ\nT1C0.0350\n%\nT1\nX001000Y001000\nX002000Y001000\nM30\n", aShown = null;
            string aDrill = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".drl");
            File.WriteAllText(aDrill, aText);
            Func<Control, string, Control> find = (theParent, theName) => theParent.Controls.Find(theName, true)[0];
            Timer aUser = new Timer { Interval = 200 };
            aUser.Tick += (s, e) =>
            {
                Form aTop = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal && f.Visible);
                if (aTop is GALDELIO.CPro2DBase.UI.FormImport)
                {
                    aShown = find(aTop, "myTbxText").Text;
                    ((Button)find(aTop, "myOkBtn")).PerformClick();
                }
                else if (aTop != null)
                {
                    // the file dialog takes the file's name; any other box (an error) is only closed
                    var aControls = new List<Control>();
                    Action<Control> collect = null;
                    collect = c => { aControls.Add(c); foreach (Control aChild in c.Controls) collect(aChild); };
                    collect(aTop);
                    var aName = aControls.OfType<ComboBox>().FirstOrDefault(c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    var anOpen = aControls.OfType<Button>().FirstOrDefault(b => b.Text.Contains("Open"));
                    if (aName != null && anOpen != null) { aName.Text = aDrill; anOpen.PerformClick(); }
                    else aTop.Close();
                }
            };
            aUser.Start();
            ((ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_FILE"]).DropDownItems["MNU_IMPORT"].PerformClick();
            aUser.Dispose();
            File.Delete(aDrill);
            IDocument aDocument = GALDELIO.Core.UI.UILogicController.Document;
            if (aShown != null && aShown.Replace("\r", "").Trim() == aText.Trim()) aFindings += ", excellon text shown";
            if (aDocument.GetObjects(ObjectType.GroupObject).Any(g => aDocument.GetObjectName(g) == Path.GetFileName(aDrill))) aFindings += ", excellon imported";

            var aCreate = (ToolStripMenuItem)theFrame.MainMenuStrip.Items["MNU_CREATE"];
            var aLayers = new GALDELIO.Core.OCC.Common.LayerModel((GALDELIO.Core.OCC.Common.OccDocument)aDocument);
            foreach (var aJob in new[] { new { Entry = "MNU_RECTANGLE", Name = "rectangle", Fields = "myStartX myStartY myEndX myEndY" },
                new { Entry = "MNU_POLYLINE", Name = "polyline", Fields = "myStartX myStartY myEndX myEndY" },
                new { Entry = "MNU_CIRCLE", Name = "circle", Fields = "myCenterX myCenterY myDiameter" } })
            {
                aCreate.DropDownItems[aJob.Entry].PerformClick();
                var aForm = Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormCreateGeomBase>().Single(f => f.Visible);
                int aLayer = aForm.LayerID, aBefore = aLayers.GetReferencedObjects(aLayer).Count;
                double aValue = 1;
                foreach (string aField in aJob.Fields.Split(' '))
                    ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)find(aForm, aField)).Value = aValue++;
                // a polyline takes its typed segment with Set point
                if (aJob.Name == "polyline") ((Button)find(aForm, "mySetPointBtn")).PerformClick();
                // the user clicks the buttons the form shows
                foreach (Button aButton in new[] { find(aForm, "myApplyBtn"), find(aForm, "myCloseBtn") }.Where(b => b.Visible))
                    aButton.PerformClick();
                if (!aForm.Visible && aLayers.GetReferencedObjects(aLayer).Count == aBefore + 1) aFindings += ", " + aJob.Name;
            }
            foreach (var aJob in new[] { new { Entry = "MNU_TEXT", Form = "FormDefineText" }, new { Entry = "MNU_POLYGON_WITH_CUTOUTS", Form = "FormCreatePolygonWithCutouts" },
                new { Entry = "MNU_COPPER_POURING", Form = "FormCreateCopperPouring" } })
            {
                aCreate.DropDownItems[aJob.Entry].PerformClick();
                if (Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.GetType().Name == aJob.Form)) aFindings += ", " + aJob.Form;
            }
            // Fiducial drops down the fiducial layers and a new-layer entry, which makes a fiducial layer and opens the
            // fixed circle's form on it, for a circle of the fiducial diameter the settings hold; closing the form ends
            // the fiducial operation too
            GALDELIO.Core.UI.UILogicController.PreferencesController.SetValue(null, (int)GALDELIO.CPro2DBase.UI.Parameter2DBase.FiducialDiameter, 0.5);
            var aFiducial = (ToolStripMenuItem)aCreate.DropDownItems["MNU_FIDUCIAL"];
            aCreate.ShowDropDown();
            aFiducial.ShowDropDown();
            aFiducial.DropDownItems.OfType<ToolStripMenuItem>().Single(i => Equals(i.Tag, -3)).PerformClick();
            var aCircle = Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormCreateCircle>().Single(f => f.Visible);
            ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)find(aCircle, "myCenterX")).Value = 5;
            ((Button)find(aCircle, "myApplyBtn")).PerformClick();
            ((Button)find(aCircle, "myCloseBtn")).PerformClick();
            if (aLayers.GetLayersByTech(GALDELIO.Core.OCC.Common.LayerModel.TD_FIDUCIALS).Any(l => aLayers.GetReferencedObjects(l).Count == 1)
                && !GALDELIO.Core.UI.UILogicController.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.CreateFiducial).IsRunning())
                aFindings += ", fiducial";
            return aFindings;
        }

        private static void startAsMainDoes()
        {
            // The shared settings folder and the install folders stand as an installation leaves them;
            // DBG is the program's own switch that leaves out the system-requirements warnings.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigWindows", "DefaultSettingsCore.xml"),
                Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName), true);
            // a first start: no settings in the user's folders; else only the user's menus and toolbars
            // begin as the shipped default customization
            bool aFirstStart = (bool)AppDomain.CurrentDomain.GetData("first start");
            if (aFirstStart)
                Directory.Delete(SettingsConfiguration.GetUserProfilePath(), true);
            File.Delete(Path.Combine(SettingsConfiguration.GetUserConfigPath(), "Customization.xml"));
            foreach (string anInstallFolder in new[] { "ExampleData", "Templates" })
                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, anInstallFolder));
            Environment.SetEnvironmentVariable("DBG", "1");
            // A board saved by the document's own save, named on the command line.
            string aBoard = null;
            if ((bool)AppDomain.CurrentDomain.GetData("board"))
                using (var aSource = new GALDELIO.Core.OCC.Common.OccDocument())
                {
                    aSource.AddRootObjectType("Board", true);
                    aSource.FileName = aBoard = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cbf");
                    aSource.Save();
                }
            // The demo mode's message is answered as a user would, the first document is made from the default template.
            Timer anAnswer = new Timer { Interval = 300 };
            anAnswer.Tick += (s, e) =>
            {
                foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    if (aForm is GALDELIO.Core.UI.FormSelectProjectTemplate) aForm.DialogResult = DialogResult.OK;
                    else aForm.AcceptButton.PerformClick();
            };
            anAnswer.Start();

            OperationTracker aTracker = new OperationTracker();
            var aController = GALDELIO.Tests.PritalioUI.PritalioApp.NewController();
            aController.SetCallingParameter(aBoard == null ? new[] { "GALDELIO.exe" } : new[] { "GALDELIO.exe", aBoard });
            // the status server listens on a free port (other runs on this machine may hold 4710)
            aController.StatusServerPort = 0;
            var aFrame = new GALDELIO.Pritalio.UI.FormMainFrame(aTracker);
            string aFindings = "";
            try
            {
                if (aController.Init(aFrame, aTracker)) aFindings += "initialised";
                if (aController.InitialiseDemoMode(true) && aController.IsDemoMode) aFindings += ", demo";
                aFrame.Show();
                Application.DoEvents();
                if (GALDELIO.Core.UI.UILogicController.MainFrame == aFrame) aFindings += ", frame";
                // the processing view is the positioning view
                if (aFrame.GetView(ViewType.Processing) is GALDELIO.Pritalio.UI.ViewFramePositioning) aFindings += ", processing view";
                if (aFrame.PositioningViewFrame != null) aFindings += ", positioning view";
                if (aFrame.DataViewFrame(ViewType.DataList) != null) aFindings += ", toolpath list";
                if (aController.MachineControllerPritalio != null) aFindings += ", machine controller";
                IDocument aDocument = GALDELIO.Core.UI.UILogicController.Document;
                if (aDocument != null) aFindings += ", document";
                // the board's load went through (it took the place of the template dialog) and holds the board's group
                if (aBoard != null && aDocument.FileName == aBoard && aDocument.GetObjects(ObjectType.GroupObject).Any(g => aDocument.GetObjectName(g) == "Board")
                    && GALDELIO.Core.UI.UILogicController.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.Load).ExecutionStatus == ExecutionStatus.COMMITTED)
                    aFindings += ", board opened with its group";
                // once shown, the frame starts the automatic connection, whose dialog lists the machines
                if (Application.OpenForms.Cast<Form>().Any(f => f is GALDELIO.Pritalio.UI.FormConnection)) aFindings += ", connection dialog";
                // every entry of the main window's menu that opens no submenu is tied to an operation
                Func<ToolStripItemCollection, IEnumerable<ToolStripItem>> anEntries = null;
                anEntries = theItems => theItems.OfType<ToolStripMenuItem>().SelectMany(i => i.HasDropDownItems ? anEntries(i.DropDownItems) : new[] { i });
                if (anEntries(aFrame.MainMenuStrip.Items).All(i => aTracker.GetOperationIDForObject(i) >= 0)) aFindings += ", menu";
                // the import File > Import starts, given a Gerber file as its dialog takes one: the file's group and layer
                // come into the document, as one step the user can undo
                if ((bool)AppDomain.CurrentDomain.GetData("import"))
                {
                    // the start's questions are answered and the connection dialog is cancelled (its operation gives way to
                    // no other); the import's dialog closes itself once its file is loaded
                    anAnswer.Stop();
                    foreach (Form aForm in Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().ToArray())
                        aForm.CancelButton.PerformClick();
                    Application.DoEvents();
                    string aGerber = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gbr");
                    File.WriteAllText(aGerber, "%FSLAX24Y24*%\n%MOIN*%\n%ADD10C,0.010*%\nD10*\nX0Y0D02*\nX1000Y0D01*\nM02*\n");
                    int anImport = aTracker.GetOperationIDForObject(((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_FILE"]).DropDownItems["MNU_IMPORT"]);
                    var aStack = GALDELIO.Core.UI.UILogicController.OperationStack;
                    aStack.StartOperation(anImport, new GALDELIO.CPro2DBase.UI.OperationImport.QuietModeParams(
                        new GALDELIO.CPro2DBase.UI.OperationImport.QuietModeParams.ImportFileDefinition { FileName = aGerber }));
                    File.Delete(aGerber);
                    IDocument anImported = GALDELIO.Core.UI.UILogicController.Document;
                    if (aStack.GetOperation(anImport).ExecutionStatus == ExecutionStatus.COMMITTED && anImported.HasUndos()
                        && anImported.GetObjects(ObjectType.GroupObject).Any(g => anImported.GetObjectName(g) == Path.GetFileName(aGerber))
                        && anImported.GetObjects(ObjectType.LayerObject).Count > 0)
                        aFindings += ", gerber imported";
                }
                else if ((bool)AppDomain.CurrentDomain.GetData("menu jobs"))
                {
                    anAnswer.Stop();
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    aFindings += menuJobs(aFrame);
                    anAnswer.Start();
                    // assign to phase takes its phase from the data view (drag and drop, popup menu): the menu offers no entry for it
                    if (!anEntries(aFrame.MainMenuStrip.Items).Any(i => aTracker.GetOperationIDForObject(i) == (int)GALDELIO.Core.UI.OperationID.AssignToPhase))
                        aFindings += ", assign to phase left to the data view";
                }
                else if (aFirstStart)
                {
                    // the default user level may use the operation of each entry of the menu (a mode's entry: its operation's);
                    // Machine > Connect (the machine UI's) and Edit > Aperture lists (the 2D base's) open their operations' views
                    int anOperation, aMode;
                    if (anEntries(aFrame.MainMenuStrip.Items).All(i =>
                    {
                        OperationTracker.GetOperationPlusModeID(aTracker.GetOperationIDForObject(i), out anOperation, out aMode);
                        return GALDELIO.Core.UI.UILogicController.AccessController.IsOperationValid(anOperation);
                    }))
                        aFindings += ", every entry granted";
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_CONNECT"].PerformClick();
                    Form aConnection = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().SingleOrDefault(f => f.Visible);
                    if (aConnection != null) { aFindings += ", connect"; aConnection.CancelButton.PerformClick(); }
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_EDIT"]).DropDownItems["MNU_APERTURE_LISTS"].PerformClick();
                    Form aLists = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "FormApertureList" && f.Visible);
                    if (aLists != null) { aFindings += ", aperture lists"; ((Button)aLists.Controls.Find("myCloseBtn", true)[0]).PerformClick(); }
                }
                else
                {
                    // once the connection dialog is closed, View > Customize opens the customization dialog
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_VIEW"]).DropDownItems["MNU_CUSTOMIZE"].PerformClick();
                    Form aCustomize = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is GALDELIO.Core.UI.FormUICustomization && f.Visible);
                    if (aCustomize != null) { aFindings += ", customize"; ((Button)aCustomize.Controls.Find("myCloseBtn", true)[0]).PerformClick(); }
                }
                // File > Exit in the main window's menu starts the exit operation, which closes the frame (in demo mode
                // saving is forbidden, so the changed document is dropped without a question)
                GALDELIO.Core.UI.UILogicController.Document.SetModified(true);
                ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_FILE"]).DropDownItems["MNU_EXIT"].PerformClick();
                if (aFrame.IsDisposed) aFindings += ", exit";
            }
            finally
            {
                anAnswer.Dispose();
                foreach (Form aForm in Application.OpenForms.Cast<Form>().ToArray())
                    aForm.Dispose();
                AppDomain.CurrentDomain.SetData("findings", aFindings);
                if (aBoard != null) File.Delete(aBoard);
            }
        }
    }
}
