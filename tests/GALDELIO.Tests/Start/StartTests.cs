using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.UI.Common;
using Xunit;

namespace GALDELIO.Tests.Start
{
    public partial class StartTests
    {
        /// <summary>
        /// The start runs in a domain of its own, as the program does in its process: the logic controller
        /// hooks static events and holds the singleton, which must not reach the other tests.
        /// </summary>
        [Fact]
        public void TheStartBuildsTheMainFrameWithItsViewsRunsUnlicensedInDemoModeMakesTheFirstDocumentAndConnectsOnceShownAndFileExitClosesIt()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, customize, new phase dialog whole, open lists boards, help file found, exit",
                start(false));
        }

        [Fact]
        public void AtTheStartTheTemplateDialogsCloseApplicationEndsTheProgramAlsoWithAMissingBoardOnTheCommandLine()
        {
            Assert.Equal("initialised, demo, closed", start(false, withCloseApplication: true));
            Assert.Equal("initialised, demo, closed", start(false, withMissingBoard: true, withCloseApplication: true));
        }

        [Fact]
        public void ABoardNamedOnTheCommandLineIsOpenedInPlaceOfTheFirstDocumentAlsoOnceAFirstStartStoredADefaultTemplateAndIsTheFirstRecentProject()
        {
            // the first start's template dialog makes the shipped template the default, from which a later start makes its
            // document quietly
            start(false, withDefaultTemplate: true);
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, connection dialog, menu, customize, new phase dialog whole, open lists boards, help file found, exit",
                start(false, isAgain: true, withDefaultTemplate: true));
            const string aBoardStart = "initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, board opened with its group, its layer listed, connection dialog, menu, customize, new phase dialog whole, open lists boards, help file found, board first among recent projects, none twice, layouts listed once, opened again with each file once in the object list, exit";
            Assert.Equal(aBoardStart, start(true, isAgain: true, withDefaultTemplate: true));
            // a second board comes before the first one (the options applied at the start took back what the load had
            // stored: the first one was listed twice, the second not at all)
            Assert.Equal(aBoardStart, start(true, isAgain: true, withDefaultTemplate: true));
        }

        [Fact]
        public void AFirstStartWithABoardOnTheCommandLineThatDoesNotExistTellsSoAndThenOffersTheTemplateDialogWhoseAnswerMakesTheDocument()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, board not found told, connection dialog, menu, customize, new phase dialog whole, open lists boards, help file found, exit",
                start(false, withMissingBoard: true));
        }

        [Fact]
        public void TheImportOfTheFileMenuBringsAGerberFileIntoTheDocumentAsOneUndoableStep()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, gerber imported, exit",
                start(false, true));
        }

        [Fact]
        public void ViewFaultMonitorShowsTheFaultMonitorOnItsStoreMadeFromTheShippedSettings()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, fault monitor, exit, fault monitor closed",
                start(false, theFaultMonitor: true));
        }

        [Fact]
        public void ViewSaveMessagesOffersTheMessagesToSaveBesideTheFile()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, messages to save offered, exit",
                start(false, theMessages: true));
        }

        [Fact]
        public void TheTemplateDialogsWizardButtonOpensTheProcessPlanningWizard()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, template dialog whole, process planning wizard, connection dialog, menu, exit",
                start(false, theWizard: true));
        }

        [Fact]
        public void TheUndoLevelsSetInSettingsOptionsAreShownThereAgainAfterARestart()
        {
            // the first start's template dialog was answered with a click on the template, which makes no default: the
            // restart asks again
            start(false, withOptions: true);
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, customize, new phase dialog whole, open lists boards, help file found, options keep mm, options show 20 undo levels, exit",
                start(false, isAgain: true, withOptions: true));
        }

        [Fact]
        public void OnAFirstStartTheDefaultUserLevelMayUseEveryMenuEntryAndTheEntriesOfTheMachineUIAndThe2DBaseRunTheirOperations()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, every entry granted, connect, aperture lists, exit",
                start(false, false, true));
        }

        [Fact]
        public void AnExcellonFileComesInThroughTheImportDialogAndTheCreateMenusFormsMakeTheirObjectsFromTypedCoordinates()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, "
                + "excellon text shown, format kept once its list closes unchosen, excellon imported, chosen format imported, rectangle, two polylines from one form, circle, FormDefineText, text counted in its layer's row, FormCreatePolygonWithCutouts, FormCreateCopperPouring, object list shows the imported file, object list shows the text, fiducial form shows diameter 1.500 and typed centre 5.000, fiducial, assign to phase left to the data view, exit",
                start(false, withMenuJobs: true));
        }

        [Fact]
        public void WhatTheImportPasteRectangleUndoAndRedoMakeOrTakeShowsInTheLayerViewByNameWithTrueCounts()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, "
                + "imported layers shown by name, true import counts, layer pasted with its objects, layer cut and pasted with its objects, rectangle form lists layers by name, "
                + "rectangle counted in its layer's row, undo and redo shown in the layer view, true undo and redo counts, design rule check lists layers by name, exit",
                start(false, withViewJobs: true));
        }

        [Fact]
        public void The2DViewIsSeenAtTheStartEditSwitchesASelectionFiltersKindAndTheLayerViewShownFromTheViewMenuAddsLayersWhereChosenAndRestoresASavedLayout()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, 2D view seen, shown view kept in front, selection filter, layer view, another view of its group seen, new layer question, layer view in front, new layer after the chosen one, custom layout, exit",
                start(false, false, false, true));
        }

        /// <summary>
        /// The tool library loads at the start through the program's own system configuration: once S62 has started up
        /// in the start's connection dialog (it has no camera: Machine > Camera's entries are disabled), CAM > Tool library
        /// opens the library's dialog with the shipped tools, where a standard tool of the catalogue is added and saved, and
        /// Create > Drill hole opens its form. A client of the status broadcast receives S62's cover state (by one of the
        /// names of its value, as Mono picks it), its changes and a fault, which View > Fault monitor shows.
        /// </summary>
        [Fact]
        public void TheStartLoadsTheToolLibrarySoS62StartsUpAndTheToolLibraryAndDrillHoleOpen()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, S62 started up, camera entries disabled, statuses Warning CoverClose/Error Opened/Error Pritalio/Warning CoverClose, fault shown, tool library, standard tool added, drill hole form, exit",
                start(false, withJobs: true));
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
        /// "leave Z where it is" was refused as a move out of range), once for a button held down (StartTests.Machine.cs), sends it
        /// to the pause position and switches the vacuum on;
        /// its head button keeps the pen up while the spindle stands (StartTests.Pen.cs).
        /// </summary>
        [Fact]
        public void ThePositioningViewJogsTheConnectedMachineSendsItToThePausePositionAndSwitchesTheVacuum()
        {
            Assert.Equal(Machine + "jogged, held button stepped once, pause, vacuum, jogged X Y Z, home shown, head kept up on the stopped spindle, disconnected, exit", start(false, theMachineJob: "jog"));
        }

        /// <summary>
        /// Machine > Tool magazine on the untaught magazine opens the manual tool exchange: the end mill chosen there is
        /// inserted by hand and becomes the machine's tool (the magazine's exchange found no spot holding it); with it in the
        /// spindle, the positioning view's head button lowers and raises the pen on the running spindle (StartTests.Pen.cs).
        /// </summary>
        [Fact]
        public void TheManualToolExchangeOfAnUntaughtMagazineLoadsTheEndMillInsertedByHand()
        {
            Assert.Equal(Machine + "end mill loaded, no tool error, head down shown, head up shown, disconnected, exit", start(false, theMachineJob: "exchange"));
        }

        /// <summary>
        /// Machine > Tool magazine on the untaught magazine, the end mill chosen in the manual tool exchange, and its question to
        /// insert the tool by hand answered with Cancel: the message view tells that the tool change was aborted, not that it
        /// failed (the exchange's abort by the user had a value of its own beside the one the message tests, so it was shown
        /// as a tool change error).
        /// </summary>
        [Fact]
        public void TheManualToolExchangeCancelledWhereItAsksToInsertTheToolIsToldAsAbortedNotFailed()
        {
            Assert.Equal(Machine + "tool change aborted, disconnected, exit", start(false, theMachineJob: "exchange cancelled"));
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

        /// <summary>
        /// CAM by hand on the connected machine (StartTests.Cam.cs): the layer view makes a layer with its technology for each
        /// of two Gerber files and an Excellon file, File > Import brings each file onto its layer, as its dialog's Layer
        /// column names it, CAM > Technology dialog makes the isolation, drilling and
        /// contour toolpath groups of the source layers and tools chosen in its panels (the insulation's shown by its
        /// details button; run twice, its contour routing runs use one phase), Create > Drill hole makes the hole's and its
        /// marking's toolpaths of the library's drill and end mill, which the toolpath list shows with the groups,
        /// CAM > Fiducials the fiducial step of the library's drill, CAM > Dispense captions its fill strategy list; the positioning view offers the contour routing's
        /// phase with all phases chosen, and Machine > Process all ends in the preparation's box for a job with no machining
        /// time (the kernel's stand-in makes no toolpaths); every other CAM entry shows its window or ends its operation. A custom drill
        /// added in CAM > Tool library has its FR4 task and is chosen in the technology dialog (StartTests.Tools.cs).
        /// </summary>
        [Fact]
        public void CamByHandMakesTheIsolationDrillingAndContourToolpathGroupsOfAnImportedBoardAndEveryOtherCamEntryDoesItsWork()
        {
            Assert.Equal(Machine + "imported, technologies, insulation panel shown, isolation, drilling, contour, one contour routing phase for two runs, break-out tab kept after a pause, drill hole drilled and marked, toolpath list shows them, fiducial step, fill strategy captioned in dispensing, phase offered, all phases chosen, process all ends with no machining time, following and selected elements end so too, every CAM entry does its work, custom drill with its material, custom drill chosen, disconnected, exit",
                start(false, theMachineJob: "technology"));
        }

        /// <summary>
        /// The technology dialog after File > New and an import (StartTests.TechnologyAfterNew.cs) offers the new document's
        /// layers as insulation sources.
        /// </summary>
        [Fact]
        public void AfterFileNewAndAnImportTheTechnologyDialogOffersTheNewDocumentsLayers()
        {
            Assert.Equal(Machine + "new document's layers offered, disconnected, exit", start(false, theMachineJob: "technology after new"));
        }

        /// <summary>
        /// On the connected machine (its camera a head of its own): View > Camera view shows the camera window, Machine >
        /// Camera > Spiral search reports its search, Machine > Alignment stores its parameters and Machine > Camera head
        /// offset shows the untaught machine's offset (its teaching, taken as a user takes it, reaches its OK step);
        /// Machine > Alignment after that teaching's manual centring shows its parameter dialog again and stores a value.
        /// </summary>
        [Fact]
        public void TheCameraViewSpiralSearchAlignmentAndCameraHeadOffsetEndInTheirResults()
        {
            Assert.Equal(Machine + "camera view, spiral search result, alignment stored, alignment quality kept, camera head offset shown, camera head offset failed by restarted search, repeat taught by accept position, windows usable, alignment quality kept, exit", start(false, theMachineJob: "camera"));
        }

        /// <summary>
        /// Edit > Transform (StartTests.Transform.cs) on a rectangle made on a new layer, chosen in the layer view: enabled, its
        /// move page takes the typed offsets and its Apply hands the rectangle's move to the kernel.
        /// </summary>
        [Fact]
        public void EditTransformMovesTheRectangleOfALayerChosenInTheLayerViewByTheOffsetsTypedInItsDialog()
        {
            Assert.Equal("initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, "
                + "transform enabled, move fields usable, rectangle's move handed to the kernel, exit",
                start(false, withTransform: true));
        }

        private const string Machine = "initialised, demo, frame, processing view, positioning view, toolpath list, machine controller, document, template dialog whole, connection dialog, menu, no choice, VIRTUAL shown, connected, ";

        private static string start(bool withBoard, bool withImport = false, bool withFirstStart = false, bool withViews = false, bool theWizard = false,
            bool isAgain = false, bool withOptions = false, bool theFaultMonitor = false, bool theMessages = false, bool withJobs = false,
            string theMachineJob = null, bool withMenuJobs = false, bool withViewJobs = false, bool withTransform = false, bool withDefaultTemplate = false,
            bool withInches = false, bool withUserLevel = false, string theOptionsChoice = null, bool withMissingBoard = false, bool withCloseApplication = false)
        {
            string aBase = AppDomain.CurrentDomain.BaseDirectory;
            // Settings > Options lists a page's properties, and a document made from a template takes the program's version,
            // through the entry assembly, which a domain has once it executed GALDELIO.exe: such a start runs in the
            // program's domain (its own start ended).
            bool isInProgram = withOptions || withDefaultTemplate || withInches || withUserLevel;
            AppDomain aDomain = isInProgram ? CoreUI.ProgramDomain.Domain : AppDomain.CreateDomain("start", null, new AppDomainSetup
            {
                ApplicationBase = aBase,
                ConfigurationFile = Path.Combine(aBase, "GALDELIO.exe.config")
            });
            try
            {
                aDomain.SetData("board", withBoard);
                aDomain.SetData("missing board", withMissingBoard);
                aDomain.SetData("close application", withCloseApplication);
                aDomain.SetData("import", withImport);
                aDomain.SetData("first start", withFirstStart);
                aDomain.SetData("views", withViews);
                aDomain.SetData("wizard", theWizard);
                aDomain.SetData("again", isAgain);
                aDomain.SetData("options", withOptions);
                aDomain.SetData("faults", theFaultMonitor);
                aDomain.SetData("messages", theMessages);
                aDomain.SetData("jobs", withJobs);
                aDomain.SetData("machine job", theMachineJob);
                aDomain.SetData("menu jobs", withMenuJobs);
                aDomain.SetData("view jobs", withViewJobs);
                aDomain.SetData("transform", withTransform);
                aDomain.SetData("inches", withInches);
                aDomain.SetData("user level", withUserLevel);
                aDomain.SetData("options choice", theOptionsChoice);
                aDomain.SetData("template", isInProgram ? (withDefaultTemplate ? "made default" : "clicked") : null);
                aDomain.DoCallBack(startAsMainDoes);
                return (string)aDomain.GetData("findings");
            }
            finally
            {
                if (!isInProgram) AppDomain.Unload(aDomain);
            }
        }

        /// <summary>
        /// File > Import and the Create menu as a user takes them: the file dialog is given an Excellon file, whose text the
        /// import dialog shows before its OK brings the file in; each create form takes typed coordinates and its Apply
        /// creates the object on the chosen layer, which stays once the form is closed.
        /// </summary>
        private static string menuJobs(Form theFrame)
        {
            string aFindings = "", aText = "M48\nINCH,LZ\nT1C0.0350\n%\nT1\nX001000Y001000\nX002000Y001000\nM30\n";
            string aDrill = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".drl");
            File.WriteAllText(aDrill, aText);
            Func<Control, string, Control> find = (theParent, theName) => theParent.Controls.Find(theName, true)[0];
            // the first file's Format list opened and closed, the other entry chosen in it where asked; the cell's value then
            Func<Control, bool, string> aFormatOf = (theDialog, isOtherChosen) =>
            {
                var aGrid = (DataGridView)find(theDialog, "gridFiles");
                aGrid.CurrentCell = aGrid.Rows[0].Cells["myFormatColumn"];
                if (aGrid.BeginEdit(true))
                {
                    var aList = (ComboBox)aGrid.EditingControl;
                    aList.DroppedDown = true;
                    if (isOtherChosen)
                        aList.SelectedIndex = aList.Items.IndexOf(aList.Items.Cast<object>().First(f => !Equals(f, aGrid.CurrentCell.Value)));
                    aList.DroppedDown = false;
                    aGrid.EndEdit();
                }
                return Convert.ToString(aGrid.Rows[0].Cells["myFormatColumn"].Value);
            };
            // the Format column's list opened and closed without a choice (Mono's grid commits that edit too): the cell keeps
            // the recognised format, with which the file is imported
            string aFormat = null;
            string aShown = importByMenu(theFrame, aDrill, theDialog => aFormat = aFormatOf(theDialog, false));
            File.Delete(aDrill);
            IDocument aDocument = GALDELIO.Core.UI.UILogicController.Document;
            if (aShown != null && aShown.Replace("\r", "").Trim() == aText.Trim()) aFindings += ", excellon text shown";
            aFindings += aFormat == "FMT_EXCELLON" ? ", format kept once its list closes unchosen" : ", format " + aFormat;
            if (aDocument.GetObjects(ObjectType.GroupObject).Any(g => aDocument.GetObjectName(g) == Path.GetFileName(aDrill))) aFindings += ", excellon imported";

            // a file the recognition does not know is listed with no format; the other entry of its Format list (an aperture
            // list) chosen there is the format the file is imported with
            string anUnknown = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".txt"), aChosen = null;
            File.WriteAllText(anUnknown, "no known format\n");
            importByMenu(theFrame, anUnknown, theDialog => aChosen = aFormatOf(theDialog, true));
            File.Delete(anUnknown);
            var anImport = new GALDELIO.CPro2DBase.OCC.Algo.ImportModel((GALDELIO.Core.OCC.Common.OccDocument)aDocument);
            foreach (int aGroup in aDocument.GetObjects(ObjectType.GroupObject).Where(g => aDocument.GetObjectName(g) == Path.GetFileName(anUnknown)))
            {
                string aFile, anImported, anInfo, aLayer, anApertures;
                IList<string> aLayerNames;
                anImport.GetImportProperties(aGroup, out aFile, out anImported, out anInfo, out aLayer, out anApertures, out aLayerNames);
                aFindings += anImported == aChosen ? ", chosen format imported" : ", chosen " + aChosen + " imported as " + anImported;
            }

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
                // the rectangle's and circle's fields lie within their forms (the polyline's right column and Close reach
                // past its form's greatest width while its buttons carry untranslated keys: they are seen in part)
                bool isWhole = aJob.Name == "polyline" || aJob.Fields.Split(' ').All(f => reachable(find(aForm, f)));
                // a polyline takes its typed segment with Set point and the width typed in its Curve width group, seen in the
                // form; its Apply makes it and the form, still open, makes a second one (in this document with no apertures)
                int aMade = aJob.Name == "polyline" ? 2 : 1;
                for (int aTimes = 0; aTimes < aMade; aTimes++)
                {
                    foreach (string aField in aJob.Fields.Split(' '))
                        type(find(aForm, aField), (aValue++).ToString());
                    if (aJob.Name != "polyline") continue;
                    Control aWidth = find(aForm, "myPathWidth");
                    isWhole &= aForm.ClientRectangle.Contains(aForm.PointToClient(aWidth.PointToScreen(new System.Drawing.Point(0, aWidth.Height))));
                    type(aWidth, "0.2");
                    ((Button)find(aForm, "mySetPointBtn")).PerformClick();
                    if (aTimes + 1 < aMade) ((Button)find(aForm, "myApplyBtn")).PerformClick();
                }
                // the user clicks the buttons the form shows
                foreach (Button aButton in new[] { find(aForm, "myApplyBtn"), find(aForm, "myCloseBtn") }.Where(b => b.Visible))
                    aButton.PerformClick();
                if (isWhole && !aForm.Visible && aLayers.GetReferencedObjects(aLayer).Count == aBefore + aMade) aFindings += aMade > 1 ? ", two " + aJob.Name + "s from one form" : ", " + aJob.Name;
            }
            foreach (var aJob in new[] { new { Entry = "MNU_TEXT", Form = "FormDefineText" }, new { Entry = "MNU_POLYGON_WITH_CUTOUTS", Form = "FormCreatePolygonWithCutouts" },
                new { Entry = "MNU_COPPER_POURING", Form = "FormCreateCopperPouring" } })
            {
                aCreate.DropDownItems[aJob.Entry].PerformClick();
                if (Application.OpenForms.Cast<Form>().Any(f => f.Visible && f.GetType().Name == aJob.Form)) aFindings += ", " + aJob.Form;
                if (aJob.Entry == "MNU_TEXT") aFindings += textMade(theFrame, aLayers);
            }
            // the object list shows the imported file's group under the geometry's root and the text under the texts' root
            // (2.5D geometry is listed there where Settings > Options shows the geometry in the data view, else only its groups),
            // each once: no root entry is listed under another
            string[] aListed = listed(theFrame, ViewType.ObjectData);
            if (aListed.Count(t => t == Path.GetFileName(aDrill)) == 1 && aListed.Distinct().Count() == aListed.Length) aFindings += ", object list shows the imported file";
            if (aListed.Contains("ABC")) aFindings += ", object list shows the text";
            // Fiducial drops down the fiducial layers and a new-layer entry, which makes a fiducial layer and opens the
            // fixed circle's form on it, for a circle of the fiducial diameter the settings hold (Settings > Options'
            // default); closing the form ends the fiducial operation too
            Form aCircle = fiducialFormOnANewLayer(theFrame);
            bool isCircleWhole = new[] { "myCenterX", "myApplyBtn", "myCloseBtn" }.All(f => reachable(find(aCircle, f)));
            type(find(aCircle, "myCenterX"), "5");
            // the fields show their values with the decimals of their kind (lengths in mm: three)
            aFindings += ", fiducial form shows diameter " + find(aCircle, "myDiameter").Text + " and typed centre " + find(aCircle, "myCenterX").Text;
            ((Button)find(aCircle, "myApplyBtn")).PerformClick();
            ((Button)find(aCircle, "myCloseBtn")).PerformClick();
            if (isCircleWhole && aLayers.GetLayersByTech(GALDELIO.Core.OCC.Common.LayerModel.TD_FIDUCIALS).Any(l => aLayers.GetReferencedObjects(l).Count == 1)
                && !GALDELIO.Core.UI.UILogicController.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.CreateFiducial).IsRunning())
                aFindings += ", fiducial";
            return aFindings;
        }

        /// <summary>A Gerber file brought in by File > Import; its name.</summary>
        private static string gerberImported(Form theFrame)
        {
            string aFile = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".gbr");
            File.WriteAllText(aFile, "%FSLAX24Y24*%\n%MOIN*%\n%ADD10C,0.010*%\nD10*\nX0Y0D02*\nX1000Y0D01*\nM02*\n");
            importByMenu(theFrame, aFile);
            File.Delete(aFile);
            return Path.GetFileName(aFile);
        }

        /// <summary>The texts of the main window's message view, row by row.</summary>
        private static string[] messageRows(Form theFrame)
        {
            var aMessages = controls(theFrame).OfType<ControlMessageView>().Single();
            return Enumerable.Range(0, aMessages.VirtualListSize).Select(n => aMessages.Items[n].Text).ToArray();
        }

        /// <summary>Whether a row of the main window's message view holds the text.</summary>
        private static bool isListed(Form theFrame, string theText)
        {
            return messageRows(theFrame).Any(m => m.Contains(theText));
        }

        /// <summary>
        /// The text typed in Create > Text's form and applied is made on the form's layer and counted in that layer's row of
        /// the layer view, with no display error among the messages.
        /// </summary>
        private static string textMade(Form theFrame, GALDELIO.Core.OCC.Common.LayerModel theLayers)
        {
            var aForm = Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormDefineText>().Single(f => f.Visible);
            var anArea = (TextBoxBase)aForm.Controls.Find("myTextArea", true)[0];
            anArea.Focus();
            anArea.Text = "ABC";
            ((Button)aForm.Controls.Find("myApplyBtn", true)[0]).PerformClick();
            IDocument aDocument = GALDELIO.Core.UI.UILogicController.Document;
            int aLayer = theLayers.GetObjectLayer(aDocument.GetObjects(ObjectType.TextObject).Single());
            var aGrid = ((GALDELIO.Core.UI.ViewFrameLayer)((GALDELIO.Pritalio.UI.FormMainFrame)theFrame).GetView(ViewType.Layer)).LayerView;
            var aRow = aGrid.Rows.Cast<DataGridViewRow>().Single(r => (int)r.Tag == aLayer);
            waitUntil(() => isListed(theFrame, "created on layer"), 10);
            if (((string)aRow.Cells[(int)GALDELIO.Core.UI.LayerViewColumns.cLayerName].Value).EndsWith("(" + theLayers.GetReferencedObjects(aLayer).Count + ")")
                && !isListed(theFrame, "ERR_DISPLAY"))
                return ", text counted in its layer's row";
            return ", text row " + aRow.Cells[(int)GALDELIO.Core.UI.LayerViewColumns.cLayerName].Value + (isListed(theFrame, "ERR_DISPLAY") ? " ERR_DISPLAY" : "");
        }

        private static void startAsMainDoes()
        {
            // The shared settings folder and the install folders stand as an installation leaves them (a start again:
            // as the earlier start left them); DBG is the program's own switch that leaves out the system-requirements warnings.
            Directory.CreateDirectory(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                GALDELIO.Core.Utility.ApplicationInfo.ProductSubDirectory));
            bool aFirstStart = (bool)AppDomain.CurrentDomain.GetData("first start");
            string aMachineJob = (string)AppDomain.CurrentDomain.GetData("machine job");
            if (!(bool)AppDomain.CurrentDomain.GetData("again"))
            {
                File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ConfigWindows", "DefaultSettingsCore.xml"),
                    Path.Combine(SettingsConfiguration.GetGlobalConfigPath(), SettingsConfiguration.GlobalSettingsFileName), true);
                // a first start: no settings in the user's folders; else only the user's menus and toolbars
                // begin as the shipped default customization
                if (aFirstStart)
                    Directory.Delete(SettingsConfiguration.GetUserProfilePath(), true);
                File.Delete(Path.Combine(SettingsConfiguration.GetUserConfigPath(), "Customization.xml"));
                // a machine job begins on the machine as installed: no settings of the machines connected before (an S62
                // connected earlier, in this run or before it, leaves the camera off)
                if (aMachineJob != null && Directory.Exists(GALDELIO.CPro2DBase.UI.MachineLogicController.GetConfigPath()))
                    Directory.Delete(GALDELIO.CPro2DBase.UI.MachineLogicController.GetConfigPath(), true);
            }
            foreach (string anInstallFolder in new[] { "ExampleData", "Templates" })
                Directory.CreateDirectory(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, anInstallFolder));
            Environment.SetEnvironmentVariable("DBG", "1");
            // A board with a layer, saved by the document's own save, named on the command line.
            string aBoard = null;
            if ((bool)AppDomain.CurrentDomain.GetData("board"))
                using (var aSource = new GALDELIO.Core.OCC.Common.OccDocument())
                {
                    aSource.CreateObject(ObjectType.GroupObject, "Board");
                    new GALDELIO.Core.OCC.Common.LayerModel(aSource).CreateNewLayer("Fiducial");
                    aSource.FileName = aBoard = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cbf");
                    aSource.Save();
                }
            // The demo mode's message is answered as a user would. The template dialog is seen whole; in the program's
            // domain the user clicks the shipped template in its list (having ticked "Load always the default template"
            // where the test makes it the default), elsewhere the dialog is closed with OK on its own default, which names
            // no template (an empty document is made); its WIZARD button, where asked, opens the process planning wizard;
            // its Close application is pressed where asked.
            // A file dialog (Mono's DialogForm) is cancelled once its filter is read.
            bool isTemplateWhole = false, isWizard = false;
            string aFileFilter = null;
            string[] aRecentFiles = null;
            List<string> aMessages = new List<string>();
            // The message boxes' questions are kept (Mono's message box holds its text in msgbox_text).
            List<string> aQuestions = new List<string>();
            var aTexts = new List<string>();
            Timer anAnswer = new Timer { Interval = 300 };
            anAnswer.Tick += (s, e) =>
            {
                foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    if (aForm is GALDELIO.Core.UI.FormSelectProjectTemplate)
                    {
                        isTemplateWhole = shownWhole(aForm);
                        aRecentFiles = ((ListView)aForm.Controls.Find("myProjectsListView", true)[0]).Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                        if ((bool)AppDomain.CurrentDomain.GetData("close application")) ((Button)aForm.Controls.Find("myCloseAppBtn", true)[0]).PerformClick();
                        else if ((bool)AppDomain.CurrentDomain.GetData("wizard")) ((Button)aForm.Controls.Find("myWizardBtn", true)[0]).PerformClick();
                        else if (AppDomain.CurrentDomain.GetData("template") == null) aForm.DialogResult = DialogResult.OK;
                        else
                        {
                            System.Reflection.BindingFlags aProtected = System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic;
                            if ((string)AppDomain.CurrentDomain.GetData("template") == "made default")
                                typeof(Control).GetMethod("OnClick", aProtected).Invoke(aForm.Controls.Find("myLoadDefaultChk", true)[0], new object[] { EventArgs.Empty });
                            var aTemplates = (ListView)aForm.Controls.Find("myDisplayListView", true)[0];
                            var aPlace = aTemplates.Items.Cast<ListViewItem>().Single(i => i.Text == "Vorlagen.Einfache_Vorlagen.Skizze.cpro_t").Bounds;
                            typeof(Control).GetMethod("OnMouseClick", aProtected).Invoke(aTemplates, new object[] {
                                new MouseEventArgs(MouseButtons.Left, 1, aPlace.X + aPlace.Width / 2, aPlace.Y + aPlace.Height / 2, 0) });
                        }
                    }
                    else if (aForm is GALDELIO.Pritalio.UI.Wizard.FormPPWizard) { isWizard = cancelWizard(aForm); }
                    else if (aForm is GALDELIO.Pritalio.UI.FormTechDialog) continue; // the technology job works it on screen
                    else if (aForm is GALDELIO.Pritalio.Machines.UI.SettingsForm) aTexts.Add(machineSettingsRow(aForm, "DeviceType"));
                    else if (aForm is GALDELIO.Core.UI.Common.CoreResources.Forms.CProProgressBox) continue; // the spindle's warm-up box runs out by itself
                    else if (aForm.GetType().Name == "DialogForm")
                    {
                        if (!aForm.Visible) continue;
                        aFileFilter = ((FileDialog)aForm.GetType().GetFields(System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                            .First(f => typeof(CommonDialog).IsAssignableFrom(f.FieldType)).GetValue(aForm)).Filter;
                        aForm.DialogResult = DialogResult.Cancel;
                    }
                    else
                    {
                        aQuestions.Add(aForm.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)?.GetValue(aForm) as string);
                        if (aForm is GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox)
                            aMessages.Add(string.Join(" ", controls(aForm).OfType<Label>().Select(l => l.Text)));
                        // the texts of the machine's messages; the question which tool is in the clamp: tool 1 for jogging (also
                        // after the machine setup), else none; the manual tool exchange: the end mill chosen, then Continue
                        aTexts.AddRange(aForm.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).Select(c => c.Text));
                        if (aForm is GALDELIO.Core.UI.Common.CoreResources.Controls.CProSpinBoxDialog aClamp)
                            aClamp.SpinBoxSelected = aMachineJob == "jog" || aMachineJob == "setup" ? "1" : GALDELIO.Core.Utility.TranslationController.tr("NoneToolText");
                        if (aForm is GALDELIO.Pritalio.UI.FormManualToolExchange)
                        {
                            Func<string, object> aField = theName => typeof(GALDELIO.Pritalio.UI.FormManualToolExchange)
                                .GetField(theName, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(aForm);
                            ((ComboBox)aField("myToolsComboBox")).SelectedItem = "End mill 1.0 mm";
                            ((Button)aField("myContinueBtn")).PerformClick();
                        }
                        // the question to insert the chosen tool by hand answered with Cancel (a box that offers no Cancel, as
                        // the info on a machine message that has no wait box of its own, is accepted)
                        else if (aMachineJob == "exchange cancelled" && aForm is GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox
                            && !(aForm is GALDELIO.Core.UI.Common.CoreResources.Controls.CProSpinBoxDialog) && aForm.CancelButton != null)
                            aForm.CancelButton.PerformClick();
                        else aForm.AcceptButton.PerformClick();
                    }
            };
            anAnswer.Start();

            OperationTracker aTracker = new OperationTracker();
            var aController = GALDELIO.Tests.PritalioUI.PritalioApp.NewController();
            // the board named on the command line, or one that does not exist
            string aCalled = aBoard ?? ((bool)AppDomain.CurrentDomain.GetData("missing board") ? Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".cbf") : null);
            aController.SetCallingParameter(aCalled == null ? new[] { "GALDELIO.exe" } : new[] { "GALDELIO.exe", aCalled });
            // the status server listens on a free port (other runs on this machine may hold 4710)
            TcpListener aProbe = new TcpListener(IPAddress.Loopback, 0);
            aProbe.Start();
            aController.StatusServerPort = ((IPEndPoint)aProbe.LocalEndpoint).Port;
            aProbe.Stop();
            var aFrame = new GALDELIO.Pritalio.UI.FormMainFrame(aTracker);
            string aFindings = "";
            try
            {
                if (aController.Init(aFrame, aTracker)) aFindings += "initialised";
                if (aController.InitialiseDemoMode(true) && aController.IsDemoMode) aFindings += ", demo";
                aFrame.Show();
                Application.DoEvents();
                // the start's template dialog left with its Close application: the main window is closed
                if ((bool)AppDomain.CurrentDomain.GetData("close application"))
                {
                    if (aFrame.IsDisposed) aFindings += ", closed";
                    return;
                }
                if (GALDELIO.Core.UI.UILogicController.MainFrame == aFrame) aFindings += ", frame";
                // the processing view is the positioning view
                if (aFrame.GetView(ViewType.Processing) is GALDELIO.Pritalio.UI.ViewFramePositioning) aFindings += ", processing view";
                if (aFrame.PositioningViewFrame != null && keepsItsHeight((Control)aFrame.PositioningViewFrame)) aFindings += ", positioning view";
                if (aFrame.DataViewFrame(ViewType.DataList) != null) aFindings += ", toolpath list";
                if (aController.MachineControllerPritalio != null) aFindings += ", machine controller";
                IDocument aDocument = GALDELIO.Core.UI.UILogicController.Document;
                if (aDocument != null) aFindings += ", document";
                if (isTemplateWhole) aFindings += ", template dialog whole";
                if (aBoard != aCalled && aMessages.Any(m => m.Contains("MSG_FILE_NOT_FOUND"))) aFindings += ", board not found told";
                if (isWizard) aFindings += ", process planning wizard";
                // the board's load went through (it took the place of the template dialog) and holds the board's group
                if (aBoard != null && aDocument.FileName == aBoard && aDocument.GetObjects(ObjectType.GroupObject).Any(g => aDocument.GetObjectName(g) == "Board")
                    && GALDELIO.Core.UI.UILogicController.OperationStack.GetOperation((int)GALDELIO.Core.UI.OperationID.Load).ExecutionStatus == ExecutionStatus.COMMITTED)
                    aFindings += ", board opened with its group";
                // the layer view lists the board's layer
                if (aBoard != null && ((GALDELIO.Core.UI.ViewFrameLayer)aFrame.GetView(ViewType.Layer)).LayerView.Rows.Cast<DataGridViewRow>()
                    .Any(r => (string)r.Cells[(int)GALDELIO.Core.UI.LayerViewColumns.cLayerName].Value == "Fiducial (0)"))
                    aFindings += ", its layer listed";
                // once shown, the frame starts the automatic connection, whose dialog lists the machines
                if (Application.OpenForms.Cast<Form>().Any(f => f is GALDELIO.Pritalio.UI.FormConnection)) aFindings += ", connection dialog";
                // every entry of the main window's menu that opens no submenu is tied to an operation
                Func<ToolStripItemCollection, IEnumerable<ToolStripMenuItem>> anEntries = null, anItems = null;
                anEntries = theItems => theItems.OfType<ToolStripMenuItem>().SelectMany(i => i.HasDropDownItems ? anEntries(i.DropDownItems) : new[] { i });
                // an item of the menu by its name, a submenu's too
                anItems = theItems => theItems.OfType<ToolStripMenuItem>().SelectMany(i => new[] { i }.Concat(anItems(i.DropDownItems)));
                Func<string, ToolStripMenuItem> anEntry = theName => anItems(aFrame.MainMenuStrip.Items).First(i => i.Name == theName);
                if (anEntries(aFrame.MainMenuStrip.Items).All(i => aTracker.GetOperationIDForObject(i) >= 0)) aFindings += ", menu";
                int anImport = aTracker.GetOperationIDForObject(((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_FILE"]).DropDownItems["MNU_IMPORT"]);
                var aStack = GALDELIO.Core.UI.UILogicController.OperationStack;
                // File > Import, given a Gerber file in its file dialog and its import dialog's OK: the file's group and layer
                // come into the document, as one step the user can undo
                if ((bool)AppDomain.CurrentDomain.GetData("import"))
                {
                    // the start's questions are answered and the connection dialog is cancelled (its operation gives way to
                    // no other)
                    anAnswer.Stop();
                    foreach (Form aForm in Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().ToArray())
                        aForm.CancelButton.PerformClick();
                    Application.DoEvents();
                    string aGerber = gerberImported(aFrame);
                    IDocument anImported = GALDELIO.Core.UI.UILogicController.Document;
                    if (aStack.GetOperation(anImport).ExecutionStatus == ExecutionStatus.COMMITTED && anImported.HasUndos()
                        && anImported.GetObjects(ObjectType.GroupObject).Any(g => anImported.GetObjectName(g) == aGerber)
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
                    // no machine chosen is no machine type: no failed connection is reported in the fault monitor
                    long aFailed = -1;
                    aFrame.FaultMonitorViewFrame.FaultMonitorPanel.FaultMonitor.GetTypeCount(
                        GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.ErrorWithRetryCancel, false, false, ref aFailed);
                    if (aConnection.Visible && !aMachine.IsMachineConnected && aFailed == 0) aFindings += ", no choice";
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
                        aFindings += heldButtonStepsOnce(aControl, aPosition);
                        var aPause = aMachine.Pritalio.PritalioSettings.Dimensions.PausePosition_mm;
                        ((Button)aControl("myPauseButton")).PerformClick();
                        var aPaused = aPosition();
                        if (aPaused.X == aPause.X && aPaused.Y == aPause.Y) aFindings += ", pause";
                        ((Button)aControl("myVacuumButton")).PerformClick();
                        if (aMachine.Pritalio.VacuumCleaner.CurrentState == GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.On) aFindings += ", vacuum";
                        aFindings += jogSteps(aMachine, aControl, aPosition, aFrame);
                        aFindings += headKeptUpOnTheStoppedSpindle(aMachine, aControl);
                    }
                    else if (aMachineJob == "exchange")
                    {
                        ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_TOOL_MAGAZINE"].PerformClick();
                        var aLoaded = aMachine.Pritalio.ToolController.CurrentlyLoadedTool;
                        if (aLoaded != null && aLoaded.ToolClass.ClassID == anEndMill.ClassID) aFindings += ", end mill loaded";
                        // the library's tools each have their instance: no error box (a catalogue tool not in the library had none)
                        if (!aMessages.Any(m => m.Contains("NEW_TOOL_ERROR"))) aFindings += ", no tool error";
                        aFindings += headDownAndUpOnTheRunningSpindle(aFrame, aMachine, aControl);
                        aMachine.Pritalio.ToolController.RemoveTool();
                    }
                    else if (aMachineJob == "exchange cancelled")
                        aFindings += exchangeCancelled(aFrame);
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
                            waitUntil(() => aTexts.Any(t => t.Contains("T1171")), 30);
                            if (aTexts.Any(t => t.Contains("T1171")) && !aMachine.IsMachineOperating) aFindings += ", finished";
                        }
                        finally
                        {
                            anUndo();
                        }
                    }
                    else if (aMachineJob == "technology")
                    {
                        aFindings += camByHand(aFrame, anAnswer);
                        aFindings += processAllByHand(aFrame, aMessages);
                        var aCam = (ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_CAM"];
                        // every other entry of the CAM menu shows a window or ends its operation (with its result or a message):
                        // none only starts an operation that another part drives; the windows it shows are cancelled
                        anAnswer.Stop();
                        var aWindows = new HashSet<Form>();
                        var aBefore = new List<Form>();
                        var aCanceller = new Timer { Interval = 300 };
                        aCanceller.Tick += (s, e) =>
                        {
                            foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Visible).Except(aBefore).ToArray())
                            {
                                aWindows.Add(aForm);
                                aForm.DialogResult = DialogResult.Cancel;
                            }
                        };
                        aCanceller.Start();
                        if (anEntries(aCam.DropDownItems).Where(i => i.Name != "MNU_TECHNOLOGY_DIALOG").All(i =>
                        {
                            int anOperation, aMode;
                            OperationTracker.GetOperationPlusModeID(aTracker.GetOperationIDForObject(i), out anOperation, out aMode);
                            aBefore = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                            aWindows.Clear();
                            i.PerformClick();
                            Application.DoEvents();
                            aWindows.UnionWith(Application.OpenForms.Cast<Form>().Where(f => f.Visible).Except(aBefore));
                            foreach (Form aForm in aWindows.Where(f => f.Visible).ToArray())
                                aForm.Close();
                            return aStack.CurrentOperation == aStack.GetOperation(anOperation) && (aWindows.Count > 0 || !aStack.CurrentOperation.IsRunning());
                        }))
                            aFindings += ", every CAM entry does its work";
                        aCanceller.Dispose();
                        anAnswer.Start();
                        aFindings += customDrillByHand(aFrame, anAnswer);
                    }
                    else if (aMachineJob == "camera")
                    {
                        // View > Camera view shows the camera window and closes it; a layout set with the camera connected opens it
                        anEntry("MNU_CAMERA_VIEW").PerformClick();
                        bool aShown = aFrame.CameraViewFrame.Visible;
                        anEntry("MNU_CAMERA_VIEW").PerformClick();
                        bool aClosed = !aFrame.CameraViewFrame.IsOpen;
                        anEntry("MNU_LAYOUT_STANDARD").PerformClick();
                        if (aShown && aClosed && aFrame.CameraViewFrame.IsOpen) aFindings += ", camera view";
                        // the spiral search, started in its dialog, reports what it found (on the stand-in's blank frames: nothing);
                        // the camera entries are enabled while the machine is not operating: the user waits for the entry and the dialog
                        Func<Form> aSearchDialog = () => Application.OpenForms.OfType<GALDELIO.CPro2DBase.Machines.Alignment.SpiralSearchDialog>().LastOrDefault();
                        waitUntil(() => anEntry("MNU_SPIRAL_SEARCH").Enabled, 15);
                        anEntry("MNU_SPIRAL_SEARCH").PerformClick();
                        waitUntil(() => aSearchDialog() != null, 15);
                        Form aSearch = aSearchDialog();
                        if (aSearch != null)
                        {
                            ((Button)aSearch.Controls.Find("buttonStart", true)[0]).PerformClick();
                            waitUntil(() => aTexts.Any(t => t.Contains("Found:")), 60);
                            if (aTexts.Any(t => t.Contains("Found: False"))) aFindings += ", spiral search result";
                            aSearch.Close();
                        }
                        // the alignment's dialog confirmed stores its parameters
                        anEntry("MNU_ALIGNMENT").PerformClick();
                        ((Button)Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormAlignment>().Single(f => f.Visible).Controls.Find("myOkBtn", true)[0]).PerformClick();
                        if (aStack.GetOperation((int)GALDELIO.Pritalio.UI.OperationID.Alignment).ExecutionStatus == ExecutionStatus.COMMITTED) aFindings += ", alignment stored";
                        aFindings += alignmentKept(anEntry);
                        // the camera head offset's teaching (the standard reference tool taken) first shows the machine's offset
                        anEntry("MNU_CAMERA_HEAD_OFFSET").PerformClick();
                        Form anOffset = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormCameraHeadOffset>().SingleOrDefault(f => f.Visible);
                        if (anOffset != null && controls(anOffset).Any(c => c.Name == "myResultLabel" && c.Text.Length > 0)) aFindings += ", camera head offset shown";
                        if (anOffset != null) aFindings += cameraHeadOffsetTaught(aFrame, anOffset, anAnswer) + alignmentKept(anEntry);
                        // its Close confirms the reference tool, its Start teaches the offset; it stays current until the exit ends it
                    }
                    else if (aMachineJob == "technology after new")
                        aFindings += technologyAfterNewByHand(aFrame, anAnswer);
                    else if (aMachineJob == "camera setting")
                        aFindings += cameraReadAsYes(anEntry);
                    else if (aMachineJob == "camera wizard")
                        aFindings += cameraMountedByWizard(aFrame, anEntry, anAnswer);
                    else if (aMachineJob == "camera setup")
                        aFindings += cameraSettingsTaught(aFrame);
                    else if (aMachineJob == "setup")
                        aFindings += machineSetup(aFrame) + tableHeightTaught(aFrame, aMachine, aControl);
                    else if (aMachineJob == "settings")
                        aFindings += machineSettings(aFrame, aTexts);
                    else if (aMachineJob == "laser configuration")
                        aFindings += laserConfiguration(aFrame, anAnswer);
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_CONNECT"].PerformClick();
                    ((Button)aConnection.Controls.Find("myApplyBtn", true)[0]).PerformClick();
                    aConnection.CancelButton.PerformClick();
                    if (!aMachine.IsMachineConnected) aFindings += ", disconnected";
                }
                else if ((bool)AppDomain.CurrentDomain.GetData("view jobs"))
                {
                    anAnswer.Stop();
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    aFindings += viewJobs(aFrame);
                    anAnswer.Start();
                }
                else if ((bool)AppDomain.CurrentDomain.GetData("transform"))
                {
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    aFindings += transformJob(aFrame);
                }
                else if ((bool)AppDomain.CurrentDomain.GetData("inches"))
                {
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    aFindings += inchesJob(aFrame);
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
                    if (aLists != null && closeApertureLists(aLists)) aFindings += ", aperture lists";
                }
                else if ((bool)AppDomain.CurrentDomain.GetData("views"))
                {
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    // the 2D view is seen: shown in its container, which no edge container covers
                    Control a2D = aFrame.GetView(ViewType.View2D), aCentre = a2D.Parent;
                    while (!(aCentre is TD.SandDock.DockContainer)) aCentre = aCentre.Parent;
                    if (a2D.Visible && aCentre.Parent.Controls.Cast<Control>().All(c => c == aCentre || !c.Visible || !c.Bounds.IntersectsWith(aCentre.Bounds)))
                        aFindings += ", 2D view seen";
                    aFindings += shownViewKeptInFront(aFrame, anEntry);
                    // Edit > Selection filters starts the filter operation, whose entries then show every kind on;
                    // Texts switches the texts' kind (0x10) off
                    anEntry("MNU_SELECTION_FILTERS").PerformClick();
                    ToolStripMenuItem aTextsKind = anEntry("MNU_SELECTION_FILTER_TEXTS");
                    bool aShown = aTextsKind.Checked && anEntry("MNU_SELECTION_FILTER_TOOLPATHS").Checked;
                    aTextsKind.PerformClick();
                    var aFilters = (IVariform)GALDELIO.Core.UI.UILogicController.OperationStack.GetOperation(1069);
                    if (aShown && !aTextsKind.Checked && !aFilters.IsModeOnOff(0x10) && aFilters.IsModeOnOff(0x40)) aFindings += ", selection filter";
                    // the Standard layout docks the layer view; View > Show views > Layer view closes it and opens it again
                    var aLayers = (GALDELIO.Core.UI.ViewFrameLayer)aFrame.GetView(ViewType.Layer);
                    bool anOpen = aLayers.IsOpen;
                    var aGroup = (TabControl)aLayers.Parent.Parent;
                    anEntry("ToolStripMenuItemViewLayers").PerformClick();
                    bool aClosed = !aLayers.IsOpen;
                    string anOther = anotherViewOfTheGroupSeen(aGroup);
                    anEntry("ToolStripMenuItemViewLayers").PerformClick();
                    if (anOpen && aClosed && aLayers.IsOpen) aFindings += ", layer view";
                    aFindings += anOther;
                    // with the layer view behind the toolpath list, its New layer asks whether to show the new layer
                    aFrame.GetView(ViewType.DataList).Activate();
                    int anAsked = aQuestions.Count;
                    aLayers.Toolstrip.Items["myNewLayerBtn"].PerformClick();
                    if (aQuestions.Count == anAsked + 1 && aQuestions.Last().Contains("The new layer")) aFindings += ", new layer question";
                    aFindings += layerViewInFront(aLayers);
                    // New layer with the first of two layers chosen puts the new one (chosen then) between them by Z order
                    // (it ended the program: the Z order shown for the layer that follows was handled as typed by the user)
                    aLayers.Toolstrip.Items["myNewLayerBtn"].PerformClick();
                    aLayers.LayerView.ClearSelection();
                    aLayers.LayerView.Rows[0].Selected = true;
                    aLayers.Toolstrip.Items["myNewLayerBtn"].PerformClick();
                    if (string.Join(" ", aLayers.LayerView.Rows.Cast<DataGridViewRow>().Select(r => r.Selected + ":" + r.Cells[(int)GALDELIO.Core.UI.LayerViewColumns.cLayerOrder].Value))
                        == "False:0 True:1 False:2") aFindings += ", new layer after the chosen one";
                    // a layout saved in View > Customize, with the layer view open, comes back from its entry in View > Layouts
                    anEntry("MNU_CUSTOMIZE").PerformClick();
                    Form aCustomize = Application.OpenForms.Cast<Form>().First(f => f is GALDELIO.Core.UI.FormUICustomization && f.Visible);
                    Control aSave = aCustomize.Controls.Find("mySaveCurrentLayoutBtn", true)[0];
                    ((TabControl)aCustomize.Controls.Find("tabControl", true)[0]).SelectedTab = (TabPage)aSave.Parent.Parent;
                    ((Button)aSave).PerformClick();
                    ((Button)aCustomize.Controls.Find("myCloseBtn", true)[0]).PerformClick();
                    anEntry("ToolStripMenuItemViewLayers").PerformClick();
                    aClosed = !aLayers.IsOpen;
                    ToolStripMenuItem aLayouts = anEntry("ToolStripMenuItemViewDesignsLayout");
                    aLayouts.DropDownItems.Cast<ToolStripItem>().FirstOrDefault(i => i.Name != "MNU_LAYOUT_STANDARD")?.PerformClick();
                    if (aClosed && aLayers.IsOpen) aFindings += ", custom layout";
                    // the next starts begin with the Standard layout again
                    anEntry("MNU_LAYOUT_STANDARD").PerformClick();
                }
                else if ((bool)AppDomain.CurrentDomain.GetData("faults"))
                {
                    // View > Fault monitor shows the fault monitor, whose store the shipped settings put in the shared folder
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_VIEW"]).DropDownItems["MNU_FAULT_MONITOR"].PerformClick();
                    long aCount = -1;
                    if (aFrame.FaultMonitorViewFrame.FaultMonitorPanel.Visible && GALDELIO.CPro2DBase.UI.UILogicController.Instance2DBase.FaultMonitor.GetTypeCount(
                            GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error, false, false, ref aCount) == GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok
                        && aCount == 0 && Directory.Exists(Path.Combine(SettingsConfiguration.GetGlobalProfilePath(), "FaultMonitor")))
                        aFindings += ", fault monitor";
                }
                else if ((bool)AppDomain.CurrentDomain.GetData("messages"))
                {
                    // View > Save messages asks for the file and offers the messages to save; the file chosen is written
                    // (its first line names the entry assembly, which this domain lacks, so its lines are checked in
                    // MessageLogOperationTests)
                    anAnswer.Stop();
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    string aLog = Path.Combine(Path.GetTempPath(), Path.GetFileNameWithoutExtension(Path.GetRandomFileName()));
                    string anOffered = null;
                    var aSaver = new Timer { Interval = 300 };
                    aSaver.Tick += (s, e) =>
                    {
                        foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                        {
                            aForm.Controls.Find("myFileName", true).Single().Text = aLog;
                            var aChoices = (ComboBox)aForm.Controls.Find("myChoices", true).Single();
                            anOffered = string.Join(", ", aForm.Controls.OfType<Control>().Single().Controls.OfType<Label>().Single().Text,
                                string.Join("/", aChoices.Items.Cast<object>()));
                            aChoices.SelectedIndex = 4;
                            aForm.AcceptButton.PerformClick();
                        }
                    };
                    aSaver.Start();
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_VIEW"]).DropDownItems["MNU_SAVE_MESSAGES"].PerformClick();
                    aSaver.Dispose();
                    if (anOffered == "Messages to save:, Visible messages/Selected messages/All messages/Error messages/Warning messages/Info messages/Service messages"
                        && File.Exists(aLog + ".txt"))
                        aFindings += ", messages to save offered";
                    File.Delete(aLog + ".txt");
                }
                else if ((bool)AppDomain.CurrentDomain.GetData("jobs"))
                {
                    // S62 chosen in the start's connection dialog connects on the motion stand-in and starts up (its questions
                    // answered); that needs the tool library the start loaded
                    var aConnection = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single();
                    aConnection.SelectedType = GALDELIO.Pritalio.Machines.PritalioTypes.S62;
                    // a client of the status broadcast, connected meanwhile, receives the cover's state read at the
                    // start-up, its opening and closing on the stand-in's cover switch and a fault the controller reports
                    var aStatuses = new System.Collections.Concurrent.ConcurrentQueue<string>();
                    var aClient = new GALDELIO.Core.ParameterServer.StatusInfoClient(new IPEndPoint(IPAddress.Loopback, aController.StatusServerPort));
                    aClient.StatusChanged += (s, e) => aStatuses.Enqueue(e.Status.StatusType + " " + (e.Status.Origin == GALDELIO.Core.ParameterServer.MachineStatusOriginCP.Pritalio ? "Pritalio" : e.Status.Message));
                    aClient.Connect();
                    ((Button)aConnection.Controls.Find("myOkBtn", true)[0]).PerformClick();
                    var aMachine = aController.MachineControllerPritalio;
                    if (aMachine.IsMachineConnected && aMachine.Pritalio.MachineType == GALDELIO.Pritalio.Machines.PritalioTypes.S62
                        && aMachine.Pritalio.Startup.IsMachineReady == GALDELIO.CPro2DBase.Machines.Auxiliaries.Initializing.Startup2DBase.StartupState.Startup_Done)
                        aFindings += ", S62 started up";
                    // S62 has no camera: Machine > Camera's entries are disabled
                    if (((ToolStripMenuItem)((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_MACHINE"]).DropDownItems["MNU_CAMERA"]).DropDownItems.OfType<ToolStripMenuItem>().All(i => !i.Enabled))
                        aFindings += ", camera entries disabled";
                    Action<int> aWait = theCount => waitUntil(() => aStatuses.Count >= theCount, 2);
                    CLPKFMotionIO_Lib.SwitchInput(15, 0);
                    CLPKFMotionIO_Lib.Fail(706);
                    aWait(3);
                    CLPKFMotionIO_Lib.SwitchInput(15, 1);
                    aWait(4);
                    aClient.Dispose();
                    aFindings += ", statuses " + string.Join("/", aStatuses);
                    // the fault shows in View > Fault monitor
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_VIEW"]).DropDownItems["MNU_FAULT_MONITOR"].PerformClick();
                    long aFaults = -1;
                    aFrame.FaultMonitorViewFrame.FaultMonitorPanel.FaultMonitor.GetTypeCount(GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error, true, false, ref aFaults);
                    if (aFrame.FaultMonitorViewFrame.FaultMonitorPanel.Visible && aFaults == 1) aFindings += ", fault shown";
                    anAnswer.Stop();
                    // the library's dialog lists the five shipped tools and its buttons show their keys; with the machine type of
                    // the shipped tasks picked, Add / Edit > standard tool offers the catalogue's tool that the library lacks,
                    // added for FR4 and saved with OK it is listed when the dialog opens again (closed with Cancel)
                    Timer aLook = new Timer { Interval = 300 }, anAdd = new Timer { Interval = 300 };
                    anAdd.Tick += (s, e) =>
                    {
                        foreach (Form aQuestion in Application.OpenForms.OfType<GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox>().Where(f => f.Modal).ToArray())
                            aQuestion.DialogResult = DialogResult.No;
                        var aSelect = Application.OpenForms.OfType<GALDELIO.Core.ToolLibrary.FormAddToolSelect>().SingleOrDefault(f => f.Visible);
                        if (aSelect != null) ((Button)aSelect.Controls.Find("myStandardBtn", true)[0]).PerformClick();
                        var anAddTool = Application.OpenForms.OfType<GALDELIO.Core.ToolLibrary.FormAddTool>().SingleOrDefault(f => f.Visible);
                        if (anAddTool == null) return;
                        var aTools = (ComboBox)anAddTool.Controls.Find("myComboTools", true)[0];
                        aTools.SelectedItem = aTools.Items.Cast<object>().SingleOrDefault(i => i.ToString() == "End mill 2.0 mm");
                        var aMaterials = (CheckedListBox)anAddTool.Controls.Find("m_ListBoxMaterials", true)[0];
                        if (aMaterials.Items.Count == 1) { aMaterials.SetItemChecked(0, true); aMaterials.SelectedIndex = 0; }
                        ((Button)anAddTool.Controls.Find("myAddBtn", true)[0]).PerformClick();
                        ((Button)anAddTool.Controls.Find("myCloseBtn", true)[0]).PerformClick();
                    };
                    int aShown = 0;
                    bool isLooking = false;
                    aLook.Tick += (s, e) =>
                    {
                        var aLibrary = Application.OpenForms.OfType<GALDELIO.Core.ToolLibrary.FormPritalio>().SingleOrDefault(f => f.Visible);
                        if (aLibrary == null || isLooking) return;
                        isLooking = true;
                        var aTree = (TreeView)aLibrary.Controls.Find("myToolsTreeView", true)[0];
                        if (aShown++ > 0)
                        {
                            if (aTree.Nodes.Cast<TreeNode>().Any(n => n.Text == "End mill 2.0 mm")) aFindings += ", standard tool added";
                            // its question whether to keep what changed since it opened (after a job: the tools' instances) is answered No
                            anAdd.Start();
                            ((Button)aLibrary.Controls.Find("myBtnCancel", true)[0]).PerformClick();
                            anAdd.Stop();
                        }
                        else
                        {
                            if (new[] { "Spiral drill 1.0 mm", "End mill 1.0 mm", "Dispense needle 0.4 mm", "Universal cutter 0.2 mm", "Contour router 2.0 mm" }
                                .All(t => aTree.Nodes.Cast<TreeNode>().Any(n => n.Text == t)) && new[] { "myBtnAddTool", "myBtnDeleteTool", "myBtnOK", "myBtnCancel" }
                                .All(n => aLibrary.Controls.Find(n, true)[0].Text.Length > 0)) aFindings += ", tool library";
                            var anS103 = GALDELIO.Core.ToolLibrary.PritalioMachineType.PritalioMachineType_S103;
                            var aMachineType = controls(aLibrary).OfType<ComboBox>().First(c => c.Items.Contains(anS103));
                            aMachineType.SelectedItem = anS103;
                            typeof(ComboBox).GetMethod("OnSelectionChangeCommitted", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                                .Invoke(aMachineType, new object[] { EventArgs.Empty });
                            anAdd.Start();
                            ((Button)aLibrary.Controls.Find("myBtnAddTool", true)[0]).PerformClick();
                            anAdd.Stop();
                            ((Button)aLibrary.Controls.Find("myBtnOK", true)[0]).PerformClick();
                        }
                        isLooking = false;
                    };
                    aLook.Start();
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_CAM"]).DropDownItems["MNU_TOOL_LIBRARY"].PerformClick();
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_CAM"]).DropDownItems["MNU_TOOL_LIBRARY"].PerformClick();
                    aLook.Dispose();
                    anAdd.Dispose();
                    // the user's library begins again as the shipped one
                    File.Copy(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ToolLibrary.dsrc"), Path.Combine(Application.UserAppDataPath, "ToolLibrary.dsrc"), true);
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_CREATE"]).DropDownItems["MNU_DRILL_HOLE"].PerformClick();
                    Form aDrillHole = Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormCreateDrillHole>().SingleOrDefault(f => f.Visible);
                    if (aDrillHole != null) { aFindings += ", drill hole form"; aDrillHole.Close(); }
                }
                else if ((bool)AppDomain.CurrentDomain.GetData("user level"))
                {
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    aFindings += userLevelChosen(aFrame);
                }
                else if (!isWizard)
                {
                    // once the connection dialog is closed, View > Customize opens the customization dialog
                    Application.OpenForms.OfType<GALDELIO.Pritalio.UI.FormConnection>().Single().CancelButton.PerformClick();
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_VIEW"]).DropDownItems["MNU_CUSTOMIZE"].PerformClick();
                    Form aCustomize = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f is GALDELIO.Core.UI.FormUICustomization && f.Visible);
                    if (aCustomize != null) { aFindings += ", customize"; ((Button)aCustomize.Controls.Find("myCloseBtn", true)[0]).PerformClick(); }
                    // CAM > New phase shows its dialog whole
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_CAM"]).DropDownItems["MNU_NEW_PHASE"].PerformClick();
                    Form aPhase = Application.OpenForms.OfType<GALDELIO.CPro2DBase.UI.FormNewPhase>().FirstOrDefault(f => f.Visible);
                    if (aPhase != null && shownWhole(aPhase)) aFindings += ", new phase dialog whole";
                    if (aPhase != null) ((Button)aPhase.Controls.Find("myCloseBtn", true)[0]).PerformClick();
                    // File > Open lists the program's boards
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_FILE"]).DropDownItems["MNU_OPEN"].PerformClick();
                    if (aFileFilter != null && aFileFilter.EndsWith("|*.cbf")) aFindings += ", open lists boards";
                    // Help > Help topics finds the shipped help file
                    aMessages.Clear();
                    ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_HELP"]).DropDownItems["MNU_HELP_TOPICS"].PerformClick();
                    if (aMessages.Count == 1 && !aMessages[0].Contains("HelpFilesAreInvalid")) aFindings += ", help file found";
                    // Settings > Options shows the undo levels kept in the settings and, answered with OK, keeps 20
                    // or, where the test chooses units or a language there, what it chose or what the start applied of it
                    if (AppDomain.CurrentDomain.GetData("options choice") != null)
                        aFindings += optionsKeepTheUnit(aFrame) + optionsChosen(aFrame, (string)AppDomain.CurrentDomain.GetData("options choice"));
                    else if ((bool)AppDomain.CurrentDomain.GetData("options"))
                    {
                        aFindings += optionsKeepTheUnit(aFrame);
                        FormSettings anOptions;
                        GridItem aRow = generalRow(aFrame, "UndoRedoLevel", out anOptions);
                        aFindings += ", options show " + aRow.Value + " undo levels";
                        typeInRow((PropertyGrid)anOptions.Controls.Find("PropertiesGrid", true)[0], aRow, "20");
                        ((Button)anOptions.Controls.Find("myOkBtn", true)[0]).PerformClick();
                    }
                    // File > New offers the opened board first among the recent projects of its template dialog, each once;
                    // before it a Gerber file imported into the board, which is saved by the document's own save (File > Save
                    // is greyed in demo mode), and after it the board opened again by File > Open and a second file imported
                    if (aBoard != null)
                    {
                        anAnswer.Stop();
                        var aFiles = new List<string> { gerberImported(aFrame) };
                        IDocument aSaved = GALDELIO.Core.UI.UILogicController.Document;
                        int aRoots = aSaved.GetObjects(ObjectType.DataView).Count;
                        aSaved.Save();
                        anAnswer.Start();
                        ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_FILE"]).DropDownItems["MNU_NEW"].PerformClick();
                        if (aRecentFiles != null && aRecentFiles.FirstOrDefault() == Path.GetFileName(aBoard)) aFindings += ", board first among recent projects";
                        if (aRecentFiles != null && aRecentFiles.Distinct().Count() == aRecentFiles.Length) aFindings += ", none twice";
                        aFindings += layoutsListedOnce(aFrame);
                        // the object list shows each file once and nothing twice, and the document holds the data view's root
                        // entries it was saved with, none added again
                        anAnswer.Stop();
                        importByMenu(aFrame, aBoard, theEntry: "MNU_OPEN");
                        aFiles.Add(gerberImported(aFrame));
                        anAnswer.Start();
                        // the object list is read as the user sees it once the window has handled what it still has to
                        // show (up to 10 s)
                        IDocument anOpened = GALDELIO.Core.UI.UILogicController.Document;
                        Func<bool> isOpenedAgain = () =>
                        {
                            string[] aListed = listed(aFrame, ViewType.ObjectData);
                            return anOpened != aSaved && anOpened.FileName == aBoard && anOpened.GetObjects(ObjectType.DataView).Count == aRoots
                                && aFiles.All(f => aListed.Count(t => t == f) == 1) && aListed.Distinct().Count() == aListed.Length;
                        };
                        bool isOpened;
                        var aWait = System.Diagnostics.Stopwatch.StartNew();
                        while (!(isOpened = isOpenedAgain()) && aWait.ElapsedMilliseconds < 10000) Application.DoEvents();
                        if (isOpened)
                            aFindings += ", opened again with each file once in the object list";
                    }
                }
                // File > Exit in the main window's menu starts the exit operation, which closes the frame (in demo mode
                // saving is forbidden, so the changed document is dropped without a question)
                GALDELIO.Core.UI.UILogicController.Document?.SetModified(true);
                ((ToolStripMenuItem)aFrame.MainMenuStrip.Items["MNU_FILE"]).DropDownItems["MNU_EXIT"].PerformClick();
                if (aFrame.IsDisposed) aFindings += ", exit";
                if ((bool)AppDomain.CurrentDomain.GetData("faults")) aFindings += faultMonitorClosed();
            }
            finally
            {
                // the answers go on while the forms are disposed: a dialog that a disposal opens is answered too
                foreach (Form aForm in Application.OpenForms.Cast<Form>().ToArray())
                    aForm.Dispose();
                anAnswer.Dispose();
                AppDomain.CurrentDomain.SetData("findings", aFindings);
                if (aBoard != null) File.Delete(aBoard);
            }
        }

        /// <summary>
        /// Lets the program run (its timers, its machine's answers) until the condition holds or the seconds have passed;
        /// whether it holds.
        /// </summary>
        private static bool waitUntil(Func<bool> theDone, int theSeconds)
        {
            for (var aStart = DateTime.Now; !theDone() && DateTime.Now - aStart < TimeSpan.FromSeconds(theSeconds); System.Threading.Thread.Sleep(20))
                Application.DoEvents();
            return theDone();
        }

        private static IEnumerable<Control> controls(Control theControl)
        {
            return theControl.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(controls(c)));
        }

        /// <summary>A form is shown whole: each of its visible buttons lies inside its client area (Mono drew the kit's self-sizing forms 1x1).</summary>
        private static bool shownWhole(Form theForm)
        {
            List<Button> aButtons = controls(theForm).OfType<Button>().Where(b => b.Visible).ToList();
            return aButtons.Count > 0 && aButtons.All(b => theForm.ClientRectangle.Contains(theForm.RectangleToClient(b.RectangleToScreen(b.ClientRectangle))));
        }
    }
}
