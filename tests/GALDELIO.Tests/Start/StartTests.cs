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

        /// <summary>
        /// The connection dialog that the start opens lists the program's virtual machine (drawn in its box once chosen):
        /// Connect with no type chosen leaves the dialog open (it used to close it), the chosen type connects, and the
        /// dialog's Disconnect disconnects.
        /// </summary>
        [Fact]
        public void TheConnectionDialogConnectsTheVirtualMachineChosenInItsListAndStaysOpenWithoutAChoice()
        {
            Assert.Equal(Machine + "disconnected, exit", start(false, theMachineJob: "connect"));
        }

        /// <summary>
        /// With a tool in the clamp, the positioning view jogs the connected machine by the typed step (the jog's
        /// "leave Z where it is" was refused as a move out of range), sends it to the pause position and switches the vacuum on.
        /// </summary>
        [Fact]
        public void ThePositioningViewJogsTheConnectedMachineSendsItToThePausePositionAndSwitchesTheVacuum()
        {
            Assert.Equal(Machine + "jogged, pause, vacuum, disconnected, exit", start(false, theMachineJob: "jog"));
        }

        /// <summary>
        /// Machine > Tool magazine on the untaught magazine opens the manual tool exchange: the end mill chosen there is
        /// inserted by hand and becomes the machine's tool (the magazine's exchange found no spot holding it).
        /// </summary>
        [Fact]
        public void TheManualToolExchangeOfAnUntaughtMagazineLoadsTheEndMillInsertedByHand()
        {
            Assert.Equal(Machine + "end mill loaded, disconnected, exit", start(false, theMachineJob: "exchange"));
        }

        /// <summary>
        /// On the taught magazine, a phase chosen in the positioning view is processed from Machine > Process all (the
        /// machine view shown): the job changes the tool, the question which tool is in the clamp answered, and ends with
        /// its finished message.
        /// </summary>
        [Fact]
        public void MachineProcessAllRunsTheChosenPhaseToTheFinishedMessage()
        {
            Assert.Equal(Machine + "finished, disconnected, exit", start(false, theMachineJob: "process"));
        }

        private const string Machine = "initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, connection dialog, menu, no choice, VIRTUAL shown, connected, ";

        private static string start(bool withBoard, bool withImport = false, bool withFirstStart = false, string theMachineJob = null)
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
                aDomain.SetData("machine job", theMachineJob);
                aDomain.DoCallBack(startAsMainDoes);
                return (string)aDomain.GetData("findings");
            }
            finally
            {
                AppDomain.Unload(aDomain);
            }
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
            string aMachineJob = (string)AppDomain.CurrentDomain.GetData("machine job");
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
            var aTexts = new List<string>();
            Timer anAnswer = new Timer { Interval = 300 };
            anAnswer.Tick += (s, e) =>
            {
                foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    if (aForm is GALDELIO.Core.UI.FormSelectProjectTemplate) aForm.DialogResult = DialogResult.OK;
                    else
                    {
                        // the texts of the machine's messages; the question which tool is in the clamp: tool 1 for jogging, else
                        // none; the manual tool exchange: the end mill chosen, then Continue
                        aTexts.AddRange(aForm.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).Select(c => c.Text));
                        if (aForm is GALDELIO.Core.UI.Common.CoreResources.Controls.CProSpinBoxDialog aClamp)
                            aClamp.SpinBoxSelected = aMachineJob == "jog" ? "1" : GALDELIO.Core.Utility.TranslationController.tr("NoneToolText");
                        if (aForm is GALDELIO.Pritalio.UI.FormManualToolExchange)
                        {
                            Func<string, object> aField = theName => typeof(GALDELIO.Pritalio.UI.FormManualToolExchange)
                                .GetField(theName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(aForm);
                            ((ComboBox)aField("myToolsComboBox")).SelectedItem = "End mill 1.0 mm";
                            ((Button)aField("myContinueBtn")).PerformClick();
                        }
                        else aForm.AcceptButton.PerformClick();
                    }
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
                else if (aMachineJob != null)
                {
                    // the connection dialog that the start opens: Connect with no machine chosen leaves it open; the virtual
                    // machine chosen in its list connects; at the end its Disconnect disconnects
                    var aMachine = aController.MachineControllerPritalio;
                    Form aConnection = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single();
                    var aTypes = (ComboBox)aConnection.Controls.Find("myMachinesBox", true)[0];
                    var aConnect = (Button)aConnection.Controls.Find("myOkBtn", true)[0];
                    aConnect.PerformClick();
                    if (aConnection.Visible && !aMachine.IsMachineConnected) aFindings += ", no choice";
                    aTypes.SelectedIndex = aTypes.FindStringExact("VIRTUAL");
                    // the chosen type is drawn in the box (dark text on the light box)
                    using (var aPicture = new System.Drawing.Bitmap(aTypes.Width, aTypes.Height))
                    {
                        aTypes.DrawToBitmap(aPicture, new System.Drawing.Rectangle(0, 0, aTypes.Width, aTypes.Height));
                        if (Enumerable.Range(0, aPicture.Width * aPicture.Height).Any(i => aPicture.GetPixel(i % aPicture.Width, i / aPicture.Width).GetBrightness() < 0.3))
                            aFindings += ", " + aTypes.Text + " shown";
                    }
                    aConnect.PerformClick();
                    if (!aConnection.Visible && aMachine.IsMachineConnected) aFindings += ", connected";
                    // the positioning view brought up on its tab
                    var aPanel = aFrame.PositioningViewFrame;
                    var aPage = (TabPage)aPanel.Parent;
                    ((TabControl)aPage.Parent).SelectedTab = aPage;
                    Func<string, Control> aControl = theName => (Control)typeof(GALDELIO.Pritalio.UI.ViewFramePositioning)
                        .GetField(theName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(aPanel);
                    var anEndMill = aController.ToolLibrary.ToolDataHandler.GetAvailableToolClasses().Single(c => c.Name == "End mill 1.0 mm");
                    if (aMachineJob == "jog")
                    {
                        Func<GALDELIO.Core.Utility.Point4D> aPosition = () =>
                        {
                            aMachine.Pritalio.MotionIO.WaitExecutionFinished(5000);
                            GALDELIO.Core.Utility.Point4D aPos;
                            aMachine.Pritalio.Head.GetHeadPosition(GALDELIO.CPro2DBase.Machines.Enumerations.CurrentPosition.Actual, out aPos);
                            return aPos;
                        };
                        ((GALDELIO.Core.UI.Common.CoreResources.Controls.CProNumericUpDown)aControl("myXYStepBox")).Value = 10;
                        var aStart = aPosition();
                        ((Button)aControl("myXYUpBtn")).PerformClick();
                        var aJogged = aPosition();
                        if (Math.Abs(aJogged.X - aStart.X) + Math.Abs(aJogged.Y - aStart.Y) == 10) aFindings += ", jogged";
                        var aPause = aMachine.Pritalio.PritalioSettings.Dimensions.PausePosition_mm;
                        ((Button)aControl("myPauseButton")).PerformClick();
                        var aPaused = aPosition();
                        if (aPaused.X == aPause.X && aPaused.Y == aPause.Y) aFindings += ", pause";
                        ((Button)aControl("myVacuumButton")).PerformClick();
                        if (aMachine.Pritalio.VacuumCleaner.CurrentState == GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.On) aFindings += ", vacuum";
                    }
                    else if (aMachineJob == "exchange")
                    {
                        ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_TOOL_MAGAZINE"].PerformClick();
                        var aLoaded = aMachine.Pritalio.ToolController.CurrentlyLoadedTool;
                        if (aLoaded != null && aLoaded.ToolClass.ClassID == anEndMill.ClassID) aFindings += ", end mill loaded";
                        aMachine.Pritalio.ToolController.RemoveTool();
                    }
                    else if (aMachineJob == "process")
                    {
                        // the magazine taught as in the processing tests, a phase with an isolation toolpath of the end mill
                        // (made as they make one) chosen in the positioning view, the machine view's tab brought up
                        Action anUndo = GALDELIO.Tests.PritalioUI.ProcessingTests.Teach(aMachine, anEndMill);
                        try
                        {
                            var aDatas = aController.ProcessDatas;
                            int aPhase = aDatas.PhaseModel.CreatePhase("Milling top", 23, false, true);
                            aDatas.ToolpathModel.CreateToolpath(aPhase, aDatas.ToolModel.CreateTool(anEndMill), new List<GALDELIO.Core.OCC.Common.Toolpath2DElement> {
                                new GALDELIO.Core.OCC.Common.Toolpath2DElement(new GALDELIO.Core.Utility.Point2D(10, 10), new GALDELIO.Core.Utility.Point2D(20, 10), GALDELIO.Core.OCC.Common.Toolpath2DElementType.TypeSegment) });
                            aDatas.UpdateProcessingPhases();
                            var aPhases = (ComboBox)aControl("myPhasesBox");
                            aPhases.SelectedIndex = aPhases.FindStringExact("Milling top");
                            var aMachinePage = (TabPage)aFrame.ViewFrame2DMachine.Parent;
                            ((TabControl)aMachinePage.Parent).SelectedTab = aMachinePage;
                            ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_PROCESS_ALL"].PerformClick();
                            // the spooler hands the elements on at its timer's ticks, the finished message comes last
                            for (var aStart = DateTime.Now; !aTexts.Any(t => t.Contains("T1171")) && DateTime.Now - aStart < TimeSpan.FromSeconds(30); System.Threading.Thread.Sleep(20))
                                Application.DoEvents();
                            if (aTexts.Any(t => t.Contains("T1171")) && !aMachine.IsMachineOperating) aFindings += ", finished";
                        }
                        finally
                        {
                            anUndo();
                        }
                    }
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_CONNECT"].PerformClick();
                    ((Button)aConnection.Controls.Find("myApplyBtn", true)[0]).PerformClick();
                    aConnection.CancelButton.PerformClick();
                    if (!aMachine.IsMachineConnected) aFindings += ", disconnected";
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
