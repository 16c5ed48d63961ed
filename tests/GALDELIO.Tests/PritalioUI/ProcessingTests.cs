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
                Assert.Equal(new[] { "End mill 1.0 mm", "Spiral drill 1.0 mm", "UNKNOWN", "NONE" }, aHolders));
        }

        /// <summary>
        /// The phase's tool chosen in the manual tool exchange and the tool check then passed over, the
        /// job confirms the toolpath's depth mode, switches to the milling head for the end mill (before,
        /// every tool that is not a laser was sent to the laser head, which the S62 lacks, and the job
        /// ended there) and goes on to the tool change, which finds the tool's task for the inserted
        /// material (before, the material was kept under its name and read as its GUID, and the missing
        /// tool was asked for without end) and asks the tool changer for it (the untaught magazine holds
        /// no spot with the tool, so the change fails there, as the exchange did). The motion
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
        /// Connects the virtual machine, makes a phase with a 10 mm toolpath, chooses it and starts the
        /// process-phase operation; modal forms are answered with theAnswer (the manual tool exchange with
        /// Cancel, its holder choices kept; or, given theAfterInsert, with the phase's tool chosen and
        /// continued, the next form then answered with theAfterInsert); then theCheck runs.
        /// </summary>
        private static void process(DialogResult theAnswer, DialogResult? theAfterInsert, List<string> theTexts, List<string> theHolders,
            Action<GALDELIO.CPro2DBase.UI.MachineProcessDatas, MachineLogicController, ViewFramePositioning> theCheck)
        {
            using (var aDocument = new OccDocument())
            using (var aStatusServer = new StatusInfoServer(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                UILogicController aController = PritalioApp.Host(aDocument);
                // the status server the program's start opens
                typeof(UILogicController).GetField("myStatusServer", Fields).SetValue(aController, aStatusServer);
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
                        theTexts.AddRange(aForm.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).Select(c => c.Text));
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
                var aClass = aController.ToolLibrary.ToolDataHandler.GetAvailableToolClasses().First();
                aToolName = aClass.Name;
                int aTool = aDatas.ToolModel.CreateTool(aClass);
                aDatas.ToolpathModel.CreateToolpath(aPhase, aTool, new List<Toolpath2DElement> { new Toolpath2DElement(new Point2D(10, 10), new Point2D(20, 10), Toolpath2DElementType.TypeSegment) });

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

                anAnswer = theAnswer;
                CoreController.OperationStack.StartOperation((int)OperationID.ProcessAll);
                anAnswerer.Dispose();
                theCheck(aDatas, aMachine, aPanel);
            }
        }
    }
}
