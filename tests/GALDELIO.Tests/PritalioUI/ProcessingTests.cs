using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ParameterServer;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.UI;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// Processing on the virtual machine: the process-phase operation hands the phase chosen in the
    /// positioning panel to the machine controller, which prepares that phase's job.
    /// </summary>
    public class ProcessingTests
    {
        private const BindingFlags Fields = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>
        /// The start rebuilds the job data it invalidates, so the job holds the machining time of the phase's
        /// toolpath elements (the segment's length) and passes to the tool check; the operator declining to
        /// insert the tool the magazine lacks leaves the machine idle (before, the job was refused as having
        /// no machining time).
        /// </summary>
        [Fact]
        public void TheProcessPhaseOperationPreparesTheChosenPhaseWithItsMachiningTimeUpToTheToolCheck()
        {
            var aTexts = new List<string>();
            var aHolders = new List<string>();
            process(DialogResult.Cancel, null, aTexts, aHolders, (aDatas, aMachine, aPanel) =>
            {
                Assert.Equal(10.0, aDatas.AllProcessingCycle, 6);
                Assert.DoesNotContain(aTexts, t => t.Contains("No robot detected."));
                Assert.DoesNotContain(aTexts, t => t.Contains("MachineProcessnumberNotFlip"));
                Assert.False(aMachine.IsMachineOperating);
                Assert.False(aPanel.IsOperating);
                Assert.Empty(aHolders);
            });
        }

        /// <summary>
        /// The operator agreeing to insert the missing tool: the spindle is switched off and the manual tool
        /// exchange opens with the library's drilling and milling tools, then the unknown-tool and the
        /// empty-holder entries (before, the shipped tools' types were read under no Pritalio tool type and the
        /// list held the two entries only). The exchange cancelled, the tool check asks again, as long as the
        /// tool is missing; declined then, the job ends.
        /// </summary>
        [Fact]
        public void AgreeingToInsertTheMissingToolOpensTheManualToolExchangeWithTheHolderChoices()
        {
            var aHolders = new List<string>();
            process(DialogResult.OK, null, new List<string>(), aHolders, (aDatas, aMachine, aPanel) =>
                Assert.Equal(new[] { "Universal cutter 0.2 mm", "End mill 1.0 mm", "Contour router 2.0 mm", "Spiral drill 1.0 mm", "UNKNOWN", "NONE" }, aHolders));
        }

        /// <summary>
        /// The phase's tool chosen in the manual tool exchange and the tool check then passed over, the
        /// job confirms the toolpath's depth mode, switches to the milling head for the end mill (before,
        /// every tool that is not a laser was sent to the laser head, which the S62 lacks, and the job
        /// ended there) and goes on to the tool change, which finds the tool's task for the inserted
        /// material (before, the material was kept under its name and read as its GUID, and the missing
        /// tool was asked for without end) and asks the tool changer for it (the untaught magazine holds
        /// no spot with the tool: the operator is asked to insert it by hand, as after the exchange). The motion
        /// library's wait meanwhile returns while the machine's callbacks wait for the user-interface
        /// thread (before, the job hung in it).
        /// </summary>
        [Fact]
        public void TheJobWithTheInsertedToolSwitchesToTheMillingHeadAndGoesOnToTheToolChange()
        {
            var aTexts = new List<string>();
            process(DialogResult.OK, DialogResult.Retry, aTexts, new List<string>(), (aDatas, aMachine, aPanel) =>
            {
                Assert.Contains(aTexts, t => t.Contains("ConfirmRaise"));
                Assert.Equal(GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Mill, aMachine.Pritalio.Head.ActiveHead);
                // the tool change was asked for the tool of the phase's toolpath
                int anAskedTool = (int)typeof(MachineLogicController).GetField("myAbortedToolID", Fields).GetValue(aMachine);
                Assert.NotEmpty(aDatas.ToolModel.GetAssignedToolpaths(anAskedTool));
            });
        }

        /// <summary>
        /// With the magazine taught (the phase's tool in spot 1, the change height, the adjuster ramp with its
        /// depth calibration) and the clamp empty, the job takes the tool from spot 1, adjusts its depth on the
        /// ramp, and its spooler sends the three elements, each reported done with the remaining time shown
        /// beside the progress, and the job ends with the finished message. Before, the spindle start asked for
        /// a material placement that the machine without a placement unit cannot make valid, the element's pen
        /// state refused the toolpath's 0.35 mm milling mode (FunctionNotImplemented), the first element's
        /// report aborted the job because the spindle turned, and the job's normal end was reported cancelled.
        /// </summary>
        [Fact]
        public void WithTheToolInTheTaughtMagazineTheJobRunsToItsEndWithProgressAndTimeEstimate()
        {
            var aTexts = new List<string>();
            process(DialogResult.OK, null, aTexts, new List<string>(), (aDatas, aMachine, aPanel) =>
            {
                Assert.Equal(1, aMachine.Pritalio.ToolController.ActiveToolId);
                Assert.EndsWith(" s", ((Label)typeof(ViewFramePositioning).GetField("myEstimationLabel", Fields).GetValue(aPanel)).Text);
                Assert.Contains(aTexts, t => t.Contains("T1171"));
                Assert.DoesNotContain(aTexts, t => t.Contains("ShowProcessCanceled"));
                Assert.False(aMachine.IsMachineOperating);
            }, Teach);
        }

        /// <summary>
        /// The board production wizard, started by its id as the menu starts it, runs the job of the taught
        /// magazine when Start is pressed and, at the job's end, receives its finished report: the wizard turns
        /// to its last chapter with only Cancel left, and no finished message box is shown beside it. Before,
        /// the wizard's job ran as a plain job: it ended with the finished message box and the wizard was never told.
        /// </summary>
        [Fact]
        public void TheBoardProductionWizardRunsTheJobAndTurnsToItsFinishedChapter()
        {
            var aTexts = new List<string>();
            GALDELIO.Pritalio.UI.Wizard.FormBPWizard aWizard = null;
            process(DialogResult.OK, null, aTexts, new List<string>(), (aDatas, aMachine, aPanel) =>
            {
                Assert.Equal(GALDELIO.Pritalio.UI.Wizard.ChapterID.BoardProductionFinished,
                    typeof(GALDELIO.Pritalio.UI.Wizard.FormBaseWizard).GetField("myActualChapter", Fields).GetValue(aWizard));
                Assert.False(aWizard.NextButtonVisible);
                Assert.False(aDatas.WasProcessAborted);
                Assert.DoesNotContain(aTexts, t => t.Contains("T1171") || t.Contains("T1170"));
                aWizard.BtnCancel.PerformClick();
                Assert.Equal(GALDELIO.Core.IContracts.OperationState.Inactive, CoreController.OperationStack.GetOperation((int)OperationID.BoardProductionWizard).State);
            }, Teach, () =>
            {
                CoreController.OperationStack.StartOperation((int)OperationID.BoardProductionWizard);
                aWizard = Application.OpenForms.OfType<GALDELIO.Pritalio.UI.Wizard.FormBPWizard>().Single();
                aWizard.PressNextButton();
                // the wizard's end of processing hides its Next button
                return () => !aWizard.NextButtonVisible;
            });
        }

        /// <summary>
        /// Teaches the magazine through the machine's settings and tool library as the set-up and the magazine
        /// dialog store it (a new tool instance in spot 1 beyond the working area, the change height, the
        /// adjuster ramp with its depth calibration, the table height) and counts the spindle as warm; the returned
        /// action puts the tool back and stores the untaught magazine, ramp and heights, as other tests expect them.
        /// </summary>
        internal static Action Teach(MachineLogicController theMachine, GALDELIO.Core.ToolLibrary.ToolClass theTool)
        {
            var aPritalio = theMachine.Pritalio;
            var aSettings = aPritalio.PritalioSettings;
            var aSpot = aPritalio.ToolController.ToolHolderMagazine[1];
            var aRamp = aSettings.MillingWidthAdjusterConfig;
            double aChangeHeight = aSettings.ToolMagazineChangeHeight_mm;
            aSettings.ToolMagazineChangeHeight_mm = 35;
            // the table's height, from which the pen goes down
            double aTable = aSettings.TableHeightLevel_mm;
            aSettings.TableHeightLevel_mm = 40;
            // the spindle ran a moment ago: no warm-up
            DateTime aSwitchOff = aSettings.WarmUpInfo.LastMotorSwitchOffTime;
            aSettings.WarmUpInfo.LastMotorSwitchOffTime = DateTime.Now;
            var aTools = (GALDELIO.Core.ToolLibrary.ToolDataHandler)aPritalio.ToolLibrary.ToolDataHandler;
            aTools.CreateToolInstance(theTool, out GALDELIO.Core.ToolLibrary.ToolInstance anInstance);
            aSpot.Position = new Point2D(20, 300);
            aSpot.Tool = theTool.Name;
            aSpot.ToolInstance_GUID = anInstance.GUID;
            aSpot.ToolType_ClassId = theTool.ClassID;
            aSettings.MillingWidthAdjusterConfig = new GALDELIO.Pritalio.Machines.SettingsManagement.PritalioSettings_AdjusterRamp
            {
                HighestPositionX = 100, HighestPositionY = 290, LowestPositionX = 140, LowestPositionY = 290,
                DropHeight = 30, BlockHeight = 35, DepthUpperPoint_mm = 0.1, DistanceUpperPoint_Depth_mm = 5, DepthLowerPoint_mm = 1, DistanceLowerPoint_Depth_mm = 35,
            };
            return () =>
            {
                if (aPritalio.ToolController.ActiveToolId > 0)
                    aPritalio.ToolController.RemoveTool();
                aPritalio.ToolController.ToolHolderMagazine.UnderlyingSpots[0] = new GALDELIO.Pritalio.Machines.ToolControlling.ToolHolderMagazineSpot();
                aTools.RemoveToolInstance(anInstance);
                aSettings.MillingWidthAdjusterConfig = aRamp;
                aSettings.ToolMagazineChangeHeight_mm = aChangeHeight;
                aSettings.TableHeightLevel_mm = aTable;
                aSettings.WarmUpInfo.LastMotorSwitchOffTime = aSwitchOff;
                aSettings.SaveSettings();
            };
        }

        /// <summary>
        /// Connects the virtual machine, makes a phase with a 10 mm toolpath of three segments, chooses it and
        /// starts the process-phase operation, taught first by theTeach when given (undone at the end); modal
        /// forms are answered with theAnswer (the manual tool exchange with Cancel, its holder choices kept; or,
        /// given theAfterInsert, with the phase's tool chosen and continued, the next form then answered with
        /// theAfterInsert); once the job has ended, theCheck runs. theStart, when given, starts the job in place of the
        /// process-all operation and returns whether its end is shown.
        /// </summary>
        private static void process(DialogResult theAnswer, DialogResult? theAfterInsert, List<string> theTexts, List<string> theHolders,
            Action<GALDELIO.CPro2DBase.UI.MachineProcessDatas, MachineLogicController, ViewFramePositioning> theCheck,
            Func<MachineLogicController, GALDELIO.Core.ToolLibrary.ToolClass, Action> theTeach = null, Func<Func<bool>> theStart = null)
        {
            using (var aDocument = new OccDocument())
            using (var aStatusServer = new StatusInfoServer(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                UILogicController aController = PritalioApp.Host(aDocument);
                // the status server the program's start opens
                typeof(UILogicController).GetField("myStatusServer", Fields).SetValue(aController, aStatusServer);
                // the fault monitor the start builds with the views
                typeof(GALDELIO.CPro2DBase.UI.UILogicController).GetField("myFaultMonitorCtrl", Fields).SetValue(aController, new GALDELIO.Core.UI.FaultMonitorController(
                    (GALDELIO.Core.FaultMonitor.FaultMonitorViewPanel)((FormMainFrame)CoreController.MainFrame).FaultMonitorViewFrame.FaultMonitorPanel));
                MachineLogicController aMachine = aController.MachineControllerPritalio;
                var anAnswer = DialogResult.OK;
                string aToolName = null;
                var anAnswerer = new Timer { Interval = 200 };
                anAnswerer.Tick += (s, e) =>
                {
                    foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        var aCombo = aForm is FormManualToolExchange ? (ComboBox)typeof(FormManualToolExchange).GetField("myToolsComboBox", Fields).GetValue(aForm) : null;
                        if (aCombo != null)
                        {
                            theHolders.AddRange(aCombo.Items.Cast<object>().Select(i => i.ToString()));
                            if (theAfterInsert != null)
                            {
                                // the phase's tool inserted, then the next form answered as given
                                aCombo.SelectedItem = aToolName;
                                anAnswer = theAfterInsert.Value;
                                ((Button)typeof(FormManualToolExchange).GetField("myContinueBtn", Fields).GetValue(aForm)).PerformClick();
                                continue;
                            }
                            // the form cancelled, the warning comes again: declined then
                            anAnswer = DialogResult.Cancel;
                        }
                        // the clamp of the taught machine is empty
                        if (theTeach != null && aForm is GALDELIO.Core.UI.Common.CoreResources.Controls.CProSpinBoxDialog aClamp)
                            aClamp.SpinBoxSelected = TranslationController.tr("NoneToolText");
                        var aFormTexts = aForm.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).Select(c => c.Text).ToList();
                        theTexts.AddRange(aFormTexts);
                        // the question to insert the tool by hand (untaught magazine) is confirmed
                        if (aFormTexts.Any(t => t.Contains("92292")))
                        {
                            aForm.DialogResult = DialogResult.OK;
                            continue;
                        }
                        aForm.DialogResult = aCombo != null ? DialogResult.Cancel : anAnswer;
                        if (anAnswer == theAfterInsert)
                            anAnswer = DialogResult.OK;
                    }
                };
                anAnswerer.Start();
                CoreController.OperationStack.StartOperation((int)OperationID.MachineConnect, PritalioTypes.VIRTUAL);
                Assert.True(aMachine.IsMachineConnected);

                // the document set after the program's controllers stand, as the start sets it
                var aDocumentSet = (EventHandler<GALDELIO.Core.Utility.EventArgs.DocumentEventArgs>)typeof(CoreController).GetField("DocumentSet", Fields).GetValue(aController);
                aDocumentSet(aController, new GALDELIO.Core.Utility.EventArgs.DocumentEventArgs(aDocument));
                var aDatas = aController.ProcessDatas;
                int aPhase = aDatas.PhaseModel.CreatePhase("Milling top", 23, false, true);
                var aClass = aController.ToolLibrary.ToolDataHandler.GetAvailableToolClasses().First(c => c.Name == "End mill 1.0 mm");
                aToolName = aClass.Name;
                int aTool = aDatas.ToolModel.CreateTool(aClass);
                aDatas.ToolpathModel.CreateToolpath(aPhase, aTool, new List<Toolpath2DElement> { new Toolpath2DElement(new Point2D(10, 10), new Point2D(14, 10), Toolpath2DElementType.TypeSegment),
                    new Toolpath2DElement(new Point2D(14, 10), new Point2D(17, 10), Toolpath2DElementType.TypeSegment), new Toolpath2DElement(new Point2D(17, 10), new Point2D(20, 10), Toolpath2DElementType.TypeSegment) });

                // the machining view as the program's start builds it, open, and the phase chosen in the positioning panel
                typeof(CoreController).GetMethod("createGraphicViewController", Fields).Invoke(aController, new object[] {
                    ((FormMainFrame)CoreController.MainFrame).ViewFrame2DMachine, GALDELIO.Core.IContracts.ViewType.MachView, true, true, true });
                aController.MachiningDisplay.ShowMachiningView();
                ((Form)CoreController.MainFrame).Show();
                aDatas.UpdateProcessingPhases();
                ViewFramePositioning aPanel = ((FormMainFrame)CoreController.MainFrame).PositioningViewFrame;
                // the panel's special tasks (the chosen phase among them) go to the machine as the start hooks them
                aPanel.SpecialTaskActivated += aMachine.OnSpecialTaskActivated;
                aPanel.SetSelectedPhase(aPhase);
                Assert.Equal("Milling top", aPanel.GetSelectedPhase().Name);

                Action anUndo = theTeach == null ? null : theTeach(aMachine, aClass);
                try
                {
                    anAnswer = theAnswer;
                    Func<bool> isEndShown = () => theTexts.Any(t => t.Contains("T2138") || t.Contains("T1170"));
                    if (theStart == null)
                        CoreController.OperationStack.StartOperation((int)OperationID.ProcessAll);
                    else
                        isEndShown = theStart();
                    // the spooler hands the elements on at its timer's ticks
                    // a taught job ends with the finished (or cancelled) message, which comes after the operating flag
                    for (var aStart = DateTime.Now; (aMachine.IsMachineOperating || theTeach != null && !isEndShown())
                        && DateTime.Now - aStart < TimeSpan.FromSeconds(30); )
                    {
                        Application.DoEvents();
                        System.Threading.Thread.Sleep(20);
                    }
                    anAnswerer.Dispose();
                    theCheck(aDatas, aMachine, aPanel);
                }
                finally
                {
                    anUndo?.Invoke();
                }
            }
        }
    }
}
