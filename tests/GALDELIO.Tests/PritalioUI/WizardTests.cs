using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using GALDELIO.Pritalio.UI.Wizard;
using Xunit;
using CoreController = GALDELIO.Core.UI.UILogicController;

namespace GALDELIO.Tests.PritalioUI
{
    /// <summary>
    /// The wizards, started by their ids through the product's operation stack as its menus do, on the
    /// product's logic controller with its machine controllers (no machine connected); each modal wizard
    /// is driven from the message loop while it is shown.
    /// </summary>
    public class WizardTests
    {
        private const BindingFlags Any = BindingFlags.Instance | BindingFlags.NonPublic;

        /// <summary>Starts the wizard and hands its open form to the driver while it is shown.</summary>
        private static bool Run(int theId, Action<FormBaseWizard> theDriver)
        {
            Exception aFault = null;
            Timer aTimer = new Timer { Interval = 50 };
            aTimer.Tick += (s, e) =>
            {
                FormBaseWizard aForm = Application.OpenForms.OfType<FormBaseWizard>().FirstOrDefault();
                if (aForm == null)
                    return;
                aTimer.Stop();
                try { theDriver(aForm); }
                catch (Exception anError) { aFault = anError; aForm.Close(); }
            };
            aTimer.Start();
            Timer aGuard = new Timer { Interval = 1000 };
            // a message the wizard shows is answered as the user closes it
            aGuard.Tick += (s, e) =>
            {
                foreach (Form aForm in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !(f is FormBaseWizard)).ToList())
                    aForm.Close();
            };
            aGuard.Start();
            bool aStarted = CoreController.OperationStack.StartOperation(theId);
            aTimer.Dispose();
            aGuard.Dispose();

            if (aFault != null)
                System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(aFault).Throw();
            return aStarted;
        }

        private static ChapterID Chapter(FormBaseWizard theForm)
        {
            return (ChapterID)typeof(FormBaseWizard).GetField("myActualChapter", Any).GetValue(theForm);
        }

        [Fact]
        public void EquipmentConfigurationKeepsTheMachineChapterUntilAMachineIsChosenAndCancelSavesNothing()
        {
            PritalioApp.Host(null);
            var aVisited = new System.Collections.Generic.List<ChapterID>();
            Assert.True(Run(1040, theForm =>
            {
                aVisited.Add(Chapter(theForm));
                theForm.PressNextButton();
                aVisited.Add(Chapter(theForm));
                theForm.PressNextButton();
                aVisited.Add(Chapter(theForm));
                theForm.BtnCancel.PerformClick();
            }));
            Assert.Equal(new[] { ChapterID.Connect, ChapterID.Machine, ChapterID.Machine }, aVisited.ToArray());
            Assert.True(CoreController.PreferencesController.GetIntegerValue(null, 1000) <= 0);
        }

        /// <summary>Ticks the section's button on the wizard's page as the user does.</summary>
        private static void Tick(FormBaseWizard theForm, SectionID theSection)
        {
            int anId = theForm.TheSections.Cast<SectionDescriptor>().Single(d => d.section == theSection).Id;
            Func<Control, GALDELIO.Core.UI.Common.CoreResources.Controls.ControlCheckBox> find = null;
            find = theParent => theParent.Controls.OfType<GALDELIO.Core.UI.Common.CoreResources.Controls.ControlCheckBox>().FirstOrDefault(b => b.ButtonHandle == anId)
                ?? theParent.Controls.Cast<Control>().Select(find).FirstOrDefault(b => b != null);
            find(theForm).Checked = true;
        }

        [Fact]
        public void ProcessPlanningOffersThePagesOfTheChosenProcessAndSummarisesTheChoices()
        {
            PritalioApp.Host(null);
            var aVisited = new System.Collections.Generic.List<ChapterID>();
            string aSummary = null;
            string[] aChosen = null;
            Assert.True(Run(1041, theForm =>
            {
                aVisited.Add(Chapter(theForm));
                Tick(theForm, SectionID.TypePcbMode);
                foreach (SectionID aChoice in new[] { SectionID.DoubleSide, SectionID.MaterialFR4FR5, SectionID.None })
                {
                    theForm.PressNextButton();
                    aVisited.Add(Chapter(theForm));
                    if (aChoice != SectionID.None)
                        Tick(theForm, aChoice);
                }
                aChosen = theForm.TheSections.Cast<SectionDescriptor>().Where(d => d.section == SectionID.DoubleSide || d.section == SectionID.MaterialFR4FR5).Select(d => d.Name).ToArray();
                Func<Control, System.Collections.Generic.IEnumerable<string>> texts = null;
                texts = c => new[] { c.Text }.Concat(c.Controls.Cast<Control>().SelectMany(texts));
                aSummary = string.Join("\n", texts(theForm));
                theForm.PressNextButton();
            }));
            // the PCB process skips the 2.5D sides, and plating and finishing that the equipment lacks
            Assert.Equal(new[] { ChapterID.ProcessType, ChapterID.Layers, ChapterID.Substrate, ChapterID.PPWsummary }, aVisited.ToArray());
            Assert.All(aChosen, theName => Assert.Contains(" " + theName + "\n", aSummary));
        }

        /// <summary>The program's controller with the connected virtual machine as its machine.</summary>
        private static GALDELIO.Pritalio.Machines.Machine.PritalioController onVirtualMachine()
        {
            var aController = PritalioApp.Host(null);
            var aMachine = GALDELIO.Tests.Machines.VirtualMachine.Connected();
            typeof(GALDELIO.CPro2DBase.UI.MachineLogicController).GetField("myMachine", Any).SetValue(aController.MachineControllerPritalio, aMachine);
            return aMachine;
        }

        [Fact]
        public void ToolSensorCheckOpensOnTheVirtualMachineAndWalksFromTheDescriptionToTheCheck()
        {
            var aMachine = onVirtualMachine();
            var aVisited = new System.Collections.Generic.List<ChapterID>();
            bool isMarked = false;
            Assert.True(Run((int)GALDELIO.Pritalio.UI.OperationID.LSCWizard, theForm =>
            {
                aVisited.Add(Chapter(theForm));
                theForm.PressNextButton();
                aVisited.Add(Chapter(theForm));
                isMarked = aMachine.ActiveOperations.Contains(GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation.LSC);
                theForm.BtnCancel.PerformClick();
            }));
            aMachine.Connection.DisconnectDevice();
            // the check takes the shipped catalog's 0.4 mm drill; on this machine one of its checks (tool, cover, warm-up)
            // fails and it goes on to its failure page
            Assert.Equal(new[] { ChapterID.LSCDescription, ChapterID.LSCFinishedFail }, aVisited.ToArray());
            Assert.True(isMarked);
        }

        [Fact]
        public void MaintenanceRunsUnderTheIdTheStackMadeItForAndPostponingTheDueClampMaintenanceKeepsTheCounters()
        {
            var aMachine = onVirtualMachine();
            var aCounters = aMachine.PritalioSettings.LifeTimeData;
            // the virtual clamp asks for maintenance every 100000 cycles
            aCounters.ClampCycles = 250000;
            aCounters.LastClampMaintenanceCycles = 100000;
            int aHelpId = 0;
            Timer aTimer = new Timer { Interval = 50 };
            aTimer.Tick += (s, e) =>
            {
                var aPrompt = Application.OpenForms.OfType<GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox>().FirstOrDefault(f => f.Visible);
                if (aPrompt == null)
                    return;
                aTimer.Stop();
                // F1 on the prompt asks help for the running operation, as the help operation maps it
                aHelpId = GALDELIO.Core.UI.HelpIDs.GetReplacementID(CoreController.OperationStack.CurrentOperation.ID);
                aPrompt.DialogResult = DialogResult.Cancel;
            };
            aTimer.Start();
            Assert.True(CoreController.OperationStack.StartOperation((int)GALDELIO.CPro2DBase.UI.OperationID2DBase.MaintenanceWizard));
            aTimer.Dispose();
            aMachine.Connection.DisconnectDevice();

            Assert.Equal(1005005, aHelpId);
            Assert.Equal(100000u, aCounters.LastClampMaintenanceCycles);
        }

        [Fact]
        public void MachineWizardsRefuseWithoutAConnectedMachine()
        {
            PritalioApp.Host(null);
            // board production, dispense preparation and dispensing
            foreach (int anId in new[] { 1043, 1044, 1130 })
            {
                bool isShown = false;
                Run(anId, theForm => { isShown = true; theForm.Close(); });
                Assert.False(isShown);
                Assert.Equal(GALDELIO.Core.IContracts.OperationState.Inactive, CoreController.OperationStack.GetOperation(anId).State);
            }
        }

        [Fact]
        public void TheAddAndDeleteListFormAndItsButtonsPaintWithoutFault()
        {
            var aFaults = new System.Collections.Generic.List<Exception>();
            System.Threading.ThreadExceptionEventHandler aHandler = (s, e) => aFaults.Add(e.Exception);
            Application.ThreadException += aHandler;
            try
            {
                using (var aForm = new FormAddDel("Workflow"))
                {
                    aForm.Show();
                    aForm.Refresh();
                    Application.DoEvents();
                    aForm.Close();
                }
            }
            finally
            {
                Application.ThreadException -= aHandler;
            }
            // the form's frame is drawn on the paint event's Graphics, which its buttons' backgrounds are painted on afterwards
            Assert.Empty(aFaults);
        }

        /// <summary>An item added to the new list and deleted back is shown once in the actual list after Reset.</summary>
        [Fact]
        public void ResetShowsAnItemAddedAndDeletedBackOnce()
        {
            using (var aForm = new FormAddDel("Workflow"))
            {
                aForm.AddRightListChapter(1, "Milling");
                aForm.AddRightListChapter(2, "Drilling");
                aForm.Show();
                foreach (string aButton in new[] { "myAddButton", "myDelButton", "myResetButton" })
                    ((Button)aForm.Controls.Find(aButton, true)[0]).PerformClick();
                Assert.Equal(2, aForm.Controls.Find("myRightListBox", true)[0].Controls.OfType<ListBox>().Single().Items.Count);
                Assert.Empty(aForm.NewLeftList);
                aForm.Close();
            }
        }
    }
}
