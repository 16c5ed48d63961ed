/*
 * Runs a multi-chapter wizard dialog that drives a tool-sensor teach sequence on the machine
 * through a TeachLSCToolSensorController. startOperation builds or reuses the form, registers the
 * LSC active operation, hands this object to the controller as its ITeachLSCII callback, and shows
 * the dialog modally. While the dialog runs, chapter changes and drill clicks raise ActionCalled
 * events carrying action codes; when a receiver is registered, each raise disables the navigation
 * buttons until UnblockGUI is called. Results come back through LSCParameters and
 * ReadFiducialFinished, which the finish chapter polls. After the dialog closes, a successful run
 * syncs parameters and may write settings to machine memory, then the form's event wiring is
 * removed and the form disposed.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Threading;
using System.Windows.Forms;


using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Core.Device;
using GALDELIO.Core.Device.SyreDex;

using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources;

using GALDELIO.CPro2DBase.UI;

using GALDELIO.Core.ToolLibrary;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Calibration;

using ActiveOperation = GALDELIO.CPro2DBase.Machines.Enumerations.ActiveOperation;
using PritalioController = GALDELIO.Pritalio.Machines.Machine.PritalioController;

namespace GALDELIO.Pritalio.UI.Wizard
{
    public partial class OperationLSCWizard : OperationBaseWizard, TeachLSCToolSensorController.ITeachLSCII
    {
        #region Fields

        /// <summary>
        /// Reused only while not null and not disposed; cleanUpForm disposes it at the end of each
        /// run, so every later start creates a fresh form.
        /// </summary>
        private FormLSCWizard myForm;
        private TeachLSCToolSensorController m_Controller;
        /// <summary>
        /// Set only through LSCParameters; the finish chapter reads and resets ReadSuccess on it,
        /// so it must be assigned before a finish chapter is entered.
        /// </summary>
        private TeachLSCToolSensorParameter m_Parameters;
        /// <summary>
        /// Set by ReadFiducialFinished and polled by the wait loop in ChapterChanged; reset to
        /// false after each evaluation and in initValues so a later visit waits for a new read.
        /// </summary>
        private bool isFiducialRead;

        #endregion

        #region Construction and Destruction

        /// <summary>
        /// Registers this wizard with the base class under the LSCWizard operation id.
        /// </summary>
        public OperationLSCWizard() : base((int)OperationID.LSCWizard) { }

        #endregion //Construction and Destruction



        #region Implementation of ITeachLSCII

        /// <summary>
        /// Write-only: the object handed in here is the one whose ReadSuccess decides the finish
        /// chapter.
        /// </summary>
        public TeachLSCToolSensorParameter LSCParameters
        {
          set { m_Parameters = value; }
        }


        /// <summary>
        /// Part of the callback contract; no GUI change is made here.
        /// </summary>
        public void UpdateGUI()
        {
        }

        /// <summary>
        /// Ends the wait loop in ChapterChanged at its next 100 ms check.
        /// </summary>
        public void ReadFiducialFinished()
        {
            isFiducialRead = true;
        }

        /// <summary>
        /// Re-enables the Next, Drill and Previous buttons that fireActionCalled disabled.
        /// </summary>
        public void UnblockGUI()
        {
            blockGUI(false);
        }

        /// <summary>
        /// Raised only by fireActionCalled.
        /// </summary>
        public event EventHandler<TeachLSCToolSensorParameter.ActionEventArgs> ActionCalled;

        /// <summary>
        /// Shows a translated prompt to insert the tool in a plain message box without an owner
        /// window.
        /// </summary>
        public void ToolNotPresent()
        {
            MessageBox.Show(TranslationController.tr(Properties.Resources.PritalioPleaseInsertTool, this));
        }

        #endregion // Implementation of ITeachLSCII



        #region Operation base overrides

        /// <summary>
        /// Returns true only for SetZeroPoint, MoveLayerToZero and TeachToolHolder; any other id,
        /// this wizard's own included, gives false.
        /// </summary>
        public override bool IsValid(int theOtherOperationID)
        {
            switch (theOtherOperationID)
            {
                case ((int)OperationID.SetZeroPoint):
                case ((int)OperationID.MoveLayerToZero):
                case ((int)OperationID.TeachToolHolder):
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Starting the wizard
        /// </summary>
        protected override void startOperation()
        {
          // Must run first so myForm exists before the controller is started and the dialog is
          // shown.
          initValues();

          // The Contains check keeps the LSC entry from being added twice.
          if (!UILogicController.InstanceRP.MachineControllerPritalio.Machine.ActiveOperations.Contains(ActiveOperation.LSC))
          {
              UILogicController.InstanceRP.MachineControllerPritalio.Machine.ActiveOperations.Add(ActiveOperation.LSC);
          }

          // A new controller is created on every start.
          m_Controller = new TeachLSCToolSensorController(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio);

          // Passes this wizard in Simple mode so results can be reported back through the
          // ITeachLSCII members.
          m_Controller.StartSetpCproWizard(UILogicController.MainFrame, SetUpControllerMode.Simple, this);

          // Blocks until the dialog closes; ChapterChanged, onSectionChanged and drill clicks all
          // run inside this call.
          if (myForm.ShowDialog(UILogicController.MainFrame as FormMainFrame) == DialogResult.OK)
          {
              // Parameter sync and the memory write happen only when the dialog ended with OK and
              // the inherited myActualChapter is LSCFinishedOK.
              if (myActualChapter == ChapterID.LSCFinishedOK)
              {
                  fireActionCalled(TeachLSCToolSensorParameter.Actions.ParameterSync);

                  writeToMachine();
              }

              // The LSC entry is removed only on an OK result.
              UILogicController.InstanceRP.MachineControllerPritalio.Machine.ActiveOperations.Remove(ActiveOperation.LSC);
          }

          // Commit and the Exit action run on every path, OK or not.
          Commit();
          fireActionCalled(TeachLSCToolSensorParameter.Actions.Exit);

          // Runs last because the Exit action above blocks the GUI through the form, which must
          // still exist.
          cleanUpForm();
        }

        #endregion // Operation base overrides



        #region private methods

        /// <summary>
        /// Evaluates the entered chapter id and takes the business logic according
        /// to it.
        /// </summary>
        /// <param name="theSender">This ChapterChanged method is 'registered' on the
        /// ChapterChanged event of the FormLSCWizard.</param>
        /// <param name="theArgs">Contains the ID- and Return-parameters.</param>
        private void ChapterChanged(object theSender, IdAndReturnEventArgs theArgs)
        {
            // aChapterID may be redirected below; it always ends in SetChapter and is reported
            // back to the form through theArgs.Return.
            ChapterID aChapterID = (ChapterID)theArgs.ID;

            myForm.BtnNext.Visible = true;
            myForm.BtnNext.Text = TranslationController.tr("LSC_BtnNext");

            if (aChapterID == ChapterID.LSCDescription)
            {
              myForm.SelectAChapter(aChapterID);
              myForm.Refresh();

              // Entering the description chapter raises Prepare after the page is shown.
              fireActionCalled(TeachLSCToolSensorParameter.Actions.Prepare);
            }

            if (aChapterID == ChapterID.LSCCheck)
            {
              myForm.SelectAChapter(aChapterID);
              myForm.Refresh();

              // Short-circuit order: tool insertion first, then cover closed, then warm-up; once
              // one fails the rest are skipped. checkAndWarmUp returns false when warm-up is due,
              // e.g. 5 h since switch-off against 2 h needed raises PickupTool and still leads to
              // the failure branch.
              if (!checkForTool() || !activateCoverMonitoring() || !checkAndWarmUp())
              {
                // Failure layout: OK branch hidden, Previous and Cancel offered, Next hidden.
                myForm.HideBranches(new List<int>() { (int)ChapterID.LSCFinishedOK });
                myForm.BtnPrevious.Visible = true;
                myForm.BtnPrevious.Enabled = true;
                myForm.BtnNext.Visible = false;
                myForm.BtnCancel.Visible = true;

                aChapterID = ChapterID.LSCFinishedFail;
                myForm.SelectAChapter(aChapterID);
                myForm.Refresh();

                // Returns early with the fail chapter; cover monitoring is switched off because
                // activateCoverMonitoring may have left it on.
                aChapterID = SetChapter(aChapterID);
                theArgs.Return = (int)aChapterID;

                UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
                return;
              }

              // Reached only when all three checks passed.
              prepareMachine();

              UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
            }

            // A finish chapter first raises Read, then waits for the result.
            if (aChapterID == ChapterID.LSCFinishedFail || aChapterID == ChapterID.LSCFinishedOK)
            {
              fireActionCalled(TeachLSCToolSensorParameter.Actions.Read);

              // wait until the fiducial was read
              while (!isFiducialRead)
              {
                // Sleeping 100 ms and pumping messages keeps the dialog responsive while polling;
                // the loop has no timeout and ends only once ReadFiducialFinished is called.
                Thread.Sleep(100);
                Application.DoEvents();
              }

              // ReadSuccess, not the requested chapter, picks the outcome: a request for
              // LSCFinishedOK after a failed read is shown as LSCFinishedFail.
              if (m_Parameters.ReadSuccess)
              {
                myForm.HideBranches(new List<int>() { (int)ChapterID.LSCFinishedFail });
                myForm.BtnNext.Visible = true;
                myForm.BtnPrevious.Visible = false;
                myForm.BtnNext.Text = TranslationController.tr("LSC_BtnFinish");
                aChapterID = ChapterID.LSCFinishedOK;
              }
              else
              {
                myForm.HideBranches(new List<int>() { (int)ChapterID.LSCFinishedOK });
                myForm.BtnPrevious.Visible = true;
                myForm.BtnNext.Visible = false;
                myForm.BtnCancel.Visible = true;
                aChapterID = ChapterID.LSCFinishedFail;
              }

              myForm.SelectAChapter(aChapterID);
              myForm.Refresh();

              // Both are cleared so the next visit needs a fresh read and cannot reuse an old
              // success.
              isFiducialRead = false;
              m_Parameters.ReadSuccess = false;
            }

            // Every path except the early return ends here.
            aChapterID = SetChapter(aChapterID);
            theArgs.Return = (int)aChapterID;
        }

        
        /// <summary>
        /// Checks if the value of the changed gui item is a measured value and writes it back
        /// into the parameter.
        /// Entering Chapters and Buttonclicks in the Wizardform are evaluated here.
        /// </summary>
        /// <param name="sender">record of the event fired in the form.</param>
        /// <param name="args">Contains the ID of the control which value changed.</param>
        private void onSectionChanged(object sender, GuiEventArgs args)
        {
            // Forwards the control id and state to the base class with NaN as the value.
            ChangeSectionById(args.ID, args.State, Double.NaN );
            GetSectionIdByIndex(args.ID);

        }//end onSectionChanged

        /// <summary>
        /// Creates the wizard form if needed and initializes its values.
        /// </summary>
        private void initValues()
        {
            // init the calibrationtool form
            if (myForm == null || myForm.IsDisposed)
            {
                // Handlers are attached only when a new form is created, so a reused form gets no
                // duplicate subscriptions.
                myForm = new FormLSCWizard();
                myForm.SendChapterChanged += new EventHandler<IdAndReturnEventArgs>(ChapterChanged);
                myForm.ControlValueChanged += new EventHandler<GuiEventArgs>(onSectionChanged);
                myForm.SendClickButton += new EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndBoolEventArgs>(ClickButtonChanged);
                myForm.DrillButton.ButtonControl.Click += new EventHandler(onDrillButtonClicked);
                // The wizard's own events are routed into the form's receivers.
                SendMessage += new EventHandler<IdAndReturnEventArgs>(myForm.ReceiveMessage);
                this.ChangeControlShape += new EventHandler<IdAndBoolEventArgs>(myForm.ReceiveEnableSection);
                SendDisableSection += new EventHandler<IdAndBoolEventArgs>(myForm.OnDisableSection);
                ChangeControlValue += new EventHandler<GALDELIO.Core.Utility.EventArgs.GuiEventArgs>(myForm.ReceiveSelectSection);
            }

            // Layout is suspended so the following changes are applied in one pass at
            // ResumeLayout/PerformLayout.
            myForm.SuspendLayout();
            myForm.StartPosition = FormStartPosition.CenterParent;
          
            // init basic form
            myForm.DrillButton.ButtonToolTip = TranslationController.tr(Properties.Resources.PritalioClickToDrillTrace, this);
            myForm.DrillButton.ButtonImage = GALDELIO.Core.UI.Common.CoreResources.Icons.Start.ToBitmap();
            // Every run starts at the description chapter.
            myActualChapter = ChapterID.LSCDescription;
            myForm.NextButtonText = TranslationController.tr(Properties.Resources._BtnNext, this);
            // Points the base class's section list at the form's sections.
            theSectionsAsArrayList = myForm.TheSections;
            isFiducialRead = false;
            // The run starts with the OK finish branch hidden.
            myForm.HideBranches(new List<int>() { (int)ChapterID.LSCFinishedOK });
            myForm.ResumeLayout(false);
            myForm.PerformLayout();
            UILogicController.MainFrame.Refresh();
        }

        /// <summary>
        /// Cleans up the pointers and events.
        /// </summary>
        private void cleanUpForm()
        {
            //event handling
            myForm.SendChapterChanged -= new EventHandler<IdAndReturnEventArgs>(ChapterChanged);
            // These removals work with new delegate instances because delegates compare equal when
            // target and method match.
            myForm.ControlValueChanged -= new EventHandler<GuiEventArgs>(onSectionChanged);
            myForm.SendClickButton -= new EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndBoolEventArgs>(ClickButtonChanged);
            myForm.DrillButton.ButtonControl.Click -= new EventHandler(onDrillButtonClicked);
            SendMessage -= new EventHandler<IdAndReturnEventArgs>(myForm.ReceiveMessage);
            ChangeControlShape -= new EventHandler<IdAndBoolEventArgs>(myForm.ReceiveEnableSection);
            SendDisableSection -= new EventHandler<IdAndBoolEventArgs>(myForm.OnDisableSection);
            ChangeControlValue -= new EventHandler<GALDELIO.Core.Utility.EventArgs.GuiEventArgs>(myForm.ReceiveSelectSection);
            // After disposal initValues creates a new form on the next run.
            myForm.Dispose();

        }//end cleanUpForm

        /// <summary>
        /// LSC drill
        /// </summary>
        /// <param name="theSender">drill button</param>
        /// <param name="theArgs">event args, unused</param>
        private void onDrillButtonClicked(object theSender, EventArgs theArgs)
        {
            // Drilling happens only when the cover is confirmed closed; otherwise the same failure
            // layout as in the check chapter is shown.
            if (activateCoverMonitoring())
            {
              drill();
            }
            else
            {
              myForm.HideBranches(new List<int>() { (int)ChapterID.LSCFinishedOK });
              myForm.BtnPrevious.Visible = true;
              myForm.BtnPrevious.Enabled = true;
              myForm.BtnNext.Visible = false;
              myForm.BtnCancel.Visible = true;
              myForm.SelectAChapter(ChapterID.LSCFinishedFail);
              myForm.Refresh();
            }

            // Cover monitoring is switched off after either path.
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
        }

        /// <summary>
        /// Fires an ActionCalled-event if there are registered receivers.
        /// </summary>
        /// <param name="theAction">The action that should be raised.</param>
        private void fireActionCalled(TeachLSCToolSensorParameter.Actions theAction)
        {
          // With no receivers nothing is raised and the GUI is not blocked; a receiver is expected
          // to call UnblockGUI later.
          if (ActionCalled != null)
            {
                blockGUI(true);
                // Handlers run synchronously before this method returns.
                ActionCalled(this, new TeachLSCToolSensorParameter.ActionEventArgs(theAction));
            }
        }          

        /// <summary>
        /// Checks the tool and warms up the machine.
        /// </summary>
        private void prepareMachine()
        {
          PritalioController aController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

          // In case of a new machine we want a warmup to have a more reliable LSC result also!
          if (aController.ToolController.CurrentlyLoadedTool == null ||
              aController.ToolController.CurrentlyLoadedTool.ToolClass.ClassID != getLSCTool().ClassID)
          {
            // PickupTool and AdjustTool are raised only when no tool is loaded or the loaded
            // tool's class differs from getLSCTool's class.
            fireActionCalled(TeachLSCToolSensorParameter.Actions.PickupTool);
            fireActionCalled(TeachLSCToolSensorParameter.Actions.AdjustTool);
          }

          // MoveToPosition is raised in every case.
          fireActionCalled(TeachLSCToolSensorParameter.Actions.MoveToPosition);
        }

        /// <summary>
        /// Raises AdjustTool then Drill, each blocking the GUI.
        /// </summary>
        private void drill()
        {
          fireActionCalled(TeachLSCToolSensorParameter.Actions.AdjustTool);
          fireActionCalled(TeachLSCToolSensorParameter.Actions.Drill);
        }

        /// <summary>
        /// Blocks or releases the GUI. To be left thread safe it must be released somewhere else
        /// after this method was called once.
        /// </summary>
        /// <param name="block">true to block, otherwise false.</param>
        private void blockGUI(bool block)
        {
            // All three controls are toggled together.
            myForm.BtnNext.Enabled = !block;
            myForm.DrillButton.Enabled = !block;
            myForm.BtnPrevious.Enabled = !block;
        }

        /// <summary>
        /// Stores the pritalios settings in the machines memory.
        /// </summary>
        private void writeToMachine()
        {
            PritalioController aController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

            // The user is asked only when the machine supports it; answering No leaves machine
            // memory unchanged.
            if (aController.SupportsWritingToMachineMemory)
            {
                DialogResult aResult = CProMessageBox.ShowDialogOn(UILogicController.MainFrame,
                    TranslationController.tr(Properties.Resources._Msg0070, this),
                    TranslationController.tr(Properties.Resources._Title_Question, this), MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (aResult == DialogResult.Yes)
                {
                  aController.FlashMemory.WriteSettingsToMachineMemory();
                }
            }
        }

        /// <summary>
        /// Retrieves the tool which is right for the LSC, searches the catalog ~ the magazine
        /// for a matching tool.
        /// </summary>
        /// <returns>A right tool for the LSC or null.</returns>
        private ToolClass getLSCTool()
        {
          // Returns the first catalog class that is a Drill with diameter within 0.01 of 0.4:
          // 0.395 matches, 0.41 does not. Returns null when none matches.
          foreach (ToolClass aClass in UILogicController.InstanceRP.ToolLibrary.ToolDataHandler.GetCatalogToolClasses())
          {
            if(aClass.Type == GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolType.Drill && Math.Abs(aClass.Diameter - 0.4) < 0.01)
                {
                    return aClass;
                }
          }
          
          return null;
        }

        /// <summary>
        /// Requests a warmup if the machine was switched off for at least the warm up time.
        /// </summary>
        /// <returns>True if the time since the last switch off is below the warm up time.</returns>
        private bool checkAndWarmUp()
        {
            PritalioController aController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

            // The threshold is inclusive: equal hours count as warm-up needed.
            if (aController.PritalioSettings.WarmUpInfo.TimeSinceLastSwitchOff_h >= aController.WarmUpNeededTime_h)
            {
              fireActionCalled(TeachLSCToolSensorParameter.Actions.PickupTool);
            }

            // True means no warm-up is needed and the check passes.
            return aController.PritalioSettings.WarmUpInfo.TimeSinceLastSwitchOff_h < aController.WarmUpNeededTime_h;
        }

        /// <summary>
        /// Checks if the right tool is in the machine.
        /// </summary>
        /// <returns>True if the right tool is loaded.</returns>
        private bool checkForTool()
        {
            // The result of InsertToolInMagazine is passed through unchanged.
            if (!UILogicController.InstanceRP.MachineControllerPritalio.ProcessTools.InsertToolInMagazine(getLSCTool()))
            {
                return false;
            }

            return true;
        }

        private bool activateCoverMonitoring()
        {
            // Monitoring is switched on before waiting so it is active during the wait; on failure
            // it is reset here, on success callers switch it off.
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;

            if (UILogicController.InstanceRP.MachineControllerPritalio.WaitUntilCoverClosed() != Result.OK)
            {
              UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
              return false;
            }

            return true;
        }

        #endregion // private methods

    }// end class

}// end namespace
