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
            using (var aDocument = new OccDocument())
            using (var aStatusServer = new StatusInfoServer(new IPEndPoint(IPAddress.Loopback, 0)))
            {
                UILogicController aController = PritalioApp.Host(aDocument);
                // the status server the program's start opens
                typeof(UILogicController).GetField("myStatusServer", Fields).SetValue(aController, aStatusServer);
                MachineLogicController aMachine = aController.MachineControllerPritalio;
                var aTexts = new List<string>();
                var anAnswer = DialogResult.OK;
                var anAnswerer = new Timer { Interval = 200 };
                anAnswerer.Tick += (s, e) =>
                {
                    foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToArray())
                    {
                        aTexts.AddRange(aForm.Controls.Cast<Control>().SelectMany(c => c.Controls.Cast<Control>().Concat(new[] { c })).Select(c => c.Text));
                        aForm.DialogResult = anAnswer;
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
                int aTool = aDatas.ToolModel.CreateTool(aController.ToolLibrary.ToolDataHandler.GetAvailableToolClasses().First());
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

                // the tools-missing warning declined
                anAnswer = DialogResult.Cancel;
                CoreController.OperationStack.StartOperation((int)OperationID.ProcessAll);
                anAnswerer.Dispose();

                Assert.Equal(10.0, aDatas.AllProcessingCycle, 6);
                Assert.DoesNotContain(aTexts, t => t.Contains("No robot detected."));
                Assert.DoesNotContain(aTexts, t => t.Contains("MachineProcessnumberNotFlip"));
                Assert.False(aMachine.IsMachineOperating);
                Assert.False(aPanel.IsOperating);
            }
        }
    }
}
