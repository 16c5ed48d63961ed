/*
 * Runs the multi-chapter dispenser preparation wizard. startOperation checks the machine
 * connection, builds the form through initValues and opens the 2D machine view; after that,
 * onChapterChanged reacts to each chapter switch the form reports. Moving forward drives machine
 * steps: removing the tool, checking the dispenser is mounted, validating the service block
 * thickness, defining the service area, reading its height profile, and measuring tip height and
 * camera offset. Two fields track whether the topography read and the tip-height measurement are
 * still open, so they can be committed on a later chapter change or when the form closes.
 * onWizardClosed unhooks the form events, commits pending measurements, restores the machine state
 * and commits the wizard.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

using TD.SandDock;

using GALDELIO.Core;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.Dispensing;

namespace GALDELIO.Pritalio.UI.Wizard
{
    /// <summary>
    /// class to handle the dispenser wizard 
    /// </summary>
    internal partial class OperationDPWizard : OperationBaseWizard
    {
		/// <summary>
		/// Processing state
		/// </summary>
		private processState myCheckServiceHeightState;

		/// <summary>
		/// Max steps for readTopography
		/// </summary>
		private int myMaxSteps;

		/// <summary>
		/// Save the actual dialog
		/// </summary>
		private FormDPWizard myForm;

		/// <summary>
		/// is set to true if the tip height is currently checked
		/// </summary>
		private bool myIsCheckTipHeightRunning;

        #region Constants

        /// <summary>
        /// Life cycle of the service area topography read: startUp is set just before the read
        /// starts, the first progress event switches it to running, and inactive means nothing is
        /// left to commit.
        /// </summary>
        private enum processState
        {
            inactive,
            startUp,
            running
        }
        
        #endregion

        #region Constructors

        /// <summary>
        /// default constructor
        /// </summary>
        public OperationDPWizard() : base((int)OperationID.DispensePreparationWizard)
        {
            // intentionally left blank
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// starts the wizard
        /// </summary>
        protected override void startOperation()
        {
            TabWindow dispenserWindow;

            // Reset so the first chapter change is compared against None and counts as a forward
            // move.
            myActualChapter = ChapterID.None;

            // Without a connected machine, the user is warned and the operation aborts before any
            // form exists, so myForm is still unset at this point.
            if (!UILogicController.InstanceRP.MachineControllerPritalio.IsMachineConnected)
            {
                CProMessageBox.ShowWarningOn((Control)UILogicController.MainFrame,
                                             TranslationController.tr("PWizard_3_0_1044", UILogicController.Instance2DBase.MachineController.MachineMessages),
                                             TranslationController.tr("PWizard_3_1_1044"));
                Abort();
                return;
            }

            //start wizard  
            if (!initValues())
            {
                // initValues fails when the processing data is invalid or the material parameters
                // cannot be prepared for 2D mode; in both cases no form has been created.
                Abort();
                return;
            }

            // Assumes the main frame is the 2D base FormMainFrame; the machine view is activated
            // if open, or opened otherwise, so the user sees the head while the wizard runs.
            dispenserWindow = ((GALDELIO.CPro2DBase.UI.FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;

            if (dispenserWindow.IsOpen)
                dispenserWindow.Activate();
            else
                dispenserWindow.Open(WindowOpenMethod.OnScreenActivate);

            myForm.Show(UILogicController.MainFrame as FormMainFrame);
        }

        #endregion Public Methods

        #region Private Event Handlers

        /// <summary>
        /// check if the chapter was changed and handle the reaction
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onChapterChanged(Object theSender, IdAndReturnEventArgs theArgs)
        {
            // The chapter the form asks to switch to; it may be changed below, and the value
            // finally written to theArgs.Return is the chapter the form actually shows.
            ChapterID tempNewChapter = (ChapterID)theArgs.ID;

            // A running tip-height measurement is committed first. Moving forward counts as
            // accepting the measured height: from DispenseTipHeight to a higher chapter passes
            // true, while going back passes false.
            checkTipHeightEnd(tempNewChapter > myActualChapter);

            // the camera offset chapter is skipped when going back
            if (myClickButton == ButtonID.Previous && tempNewChapter == ChapterID.DispenserCameraOffset)
                tempNewChapter--;

            // Re-selects the start chapter on the form whenever it is entered.
            if (tempNewChapter == ChapterID.DPWStartUp)
            {
                myForm.SelectAChapter(ChapterID.DPWStartUp);
                myForm.Refresh();
            }

            // Entering the mount chapter first takes any tool out of the spindle, so the dispenser
            // can be fitted.
            if (tempNewChapter == ChapterID.MountDispenser)
                removeTool();

            // Leaving the mount chapter forward requires a mounted dispenser. Because of
            // short-circuit evaluation, isDispenserMounted, which may move the machine and show a
            // dialog, runs only in this case. On failure the form is kept on the current chapter
            // and the rest of the handler is skipped.
            if (myActualChapter == ChapterID.MountDispenser && tempNewChapter > myActualChapter && !isDispenserMounted)
            {
                myForm.SelectAChapter(myActualChapter);
                myForm.Refresh();
                theArgs.Return = (int)myActualChapter;
                return;
            }

            // The machine is moved to its pause position when service area definition begins.
            if (tempNewChapter == ChapterID.DefineServiceArea)
                UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();

            // An invalid service block thickness makes checkAndSetServiceArea return the current
            // chapter, so the form stays where it is instead of advancing.
            if (myActualChapter == ChapterID.DefineServiceArea && tempNewChapter > myActualChapter)
            {
                tempNewChapter = checkAndSetServiceArea(tempNewChapter);
                myForm.SelectAChapter(tempNewChapter);
                myForm.Refresh();
            }

            // Leaving the position chapter forward runs the service area sub-operation, which
            // hides the wizard until the user confirms.
            if (myActualChapter == ChapterID.SetServiceAreaPosition && tempNewChapter > myActualChapter)
                defineServiceArea();

            // The height profile is read only when this chapter is entered moving forward. The
            // buttons stay disabled while the read runs, and the increment then moves past this
            // chapter to the next one in enum order.
            if (tempNewChapter == ChapterID.ServiceAreaHeightProfile && tempNewChapter > myActualChapter)
            {
                myForm.SelectAChapter(tempNewChapter);
                myForm.Refresh();
                myForm.NextButtonEnabled = false;
                myForm.CancelButtonEnabled = false;
                myForm.PreviousButtonEnabled = false;
                checkServiceAreaHeightStart();
                myForm.NextButtonEnabled = true;
                myForm.CancelButtonEnabled = true;
                myForm.PreviousButtonEnabled = true;
                tempNewChapter++;
            }

            // The tip-height measurement starts whenever this chapter is reached, whether moving
            // forward or back.
            if (tempNewChapter == ChapterID.DispenseTipHeight)
                checkTipHeightStart();

            // Pre-cleaning happens over the centre of the service area with cover monitoring
            // switched off.
            if (tempNewChapter == ChapterID.DispenserPreCleaning)
            {
                UILogicController.InstanceRP.MachineControllerPritalio.MoveToCenterOfServiceArea();
                UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
            }

            // The camera offset is measured while the buttons are disabled, then the chapter is
            // skipped by the increment. Going back skips it through the decrement above, so this
            // chapter is never left on screen as a resting point.
            if (tempNewChapter == ChapterID.DispenserCameraOffset)
            {
                myForm.SelectAChapter(tempNewChapter);
                myForm.Refresh();
                myForm.NextButtonEnabled = false;
                myForm.CancelButtonEnabled = false;
                myForm.PreviousButtonEnabled = false;
                measureDispenserCameraOffset();
                myForm.NextButtonEnabled = true;
                myForm.CancelButtonEnabled = true;
                myForm.PreviousButtonEnabled = true;
                tempNewChapter++;
            }

            // The base class applies the chapter and may adjust it; the result is handed back to
            // the form through theArgs.Return.
            tempNewChapter = SetChapter(tempNewChapter);
            theArgs.Return = (int)tempNewChapter;

            // On the final chapter the Next button gets a different label than on every other
            // chapter.
            if (tempNewChapter == ChapterID.DispensePreparationFinished)
                myForm.NextButtonText = TranslationController.tr("PWizard_13_1044");
            else
                myForm.NextButtonText = TranslationController.tr("PWizard_12_1044");
        }

        /// <summary>
        /// changes the section selected by the user
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onSectionChanged(Object theSender, GuiEventArgs theArgs)
        {
            // Passes the section id and state from the form to the base class with no numeric
            // value, which is why NaN is given.
            ChangeSectionById(theArgs.ID, theArgs.State, double.NaN);
            GetSectionIdByIndex(theArgs.ID);
        }

        /// <summary>
        /// returns if the dispenser is mounted
        /// </summary>
        private bool isDispenserMounted
        {
            // Reports whether a dispenser is fitted. This has side effects: when no dispenser is
            // found, the machine moves to zero and an error dialog is shown before false is
            // returned.
            get
            {
                GALDELIO.Pritalio.Machines.Machine.PritalioController tempPritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
                Boolean tempTemperatureCallOK;

                tempTemperatureCallOK = false;

                // A successful temperature sensor call is taken as proof that the dispenser is
                // mounted.
                tempPritalio.Dispenser.CheckTemperatureSensorState(out tempTemperatureCallOK);

                if (tempTemperatureCallOK)
                    return true;

                // Flyer machines skip this check and always count as mounted.
                if (tempPritalio.MachineType == PritalioTypes.Flyer)
                    return true;

                // Otherwise the head is moved to zero before the error is shown.
                UILogicController.InstanceRP.MachineControllerPritalio.MoveToZero();

                CProMessageBox.ShowDialogOn(myForm, TranslationController.tr("PMsgBox_46_1101", this),
                                            TranslationController.tr("PMsgBox_46_1621", this),
                                            TranslationController.tr("PMsgBox_46_1622"), MessageBoxIcon.Error);

                return false;
            }
        }

        /// <summary>
        /// checks if the measured thickness is in the specified range otherwise informs the user
        /// </summary>
        /// <param name="theChapter">the current chapter</param>
        /// <returns>the chapter to continue with</returns>
        private ChapterID checkAndSetServiceArea(ChapterID theChapter)
        {
            // Validates the service block thickness and stores it in the dispenser settings; it
            // returns the chapter to continue with, or the current chapter on failure.
            double tempThickness;
            double tempSurfaceHeight;
            GALDELIO.Pritalio.Machines.Machine.PritalioController tempMachine;

            // The thickness is the value the user entered on the form.
            tempThickness = myForm.ServiceBlockHeight;

            tempMachine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            // The surface height is derived by the pen unit from the entered thickness.
            tempSurfaceHeight = tempMachine.Pen.GetSurfaceHeight(tempThickness);

            // Both limits must hold: a thickness of 0 fails at once, and a positive thickness
            // whose surface height comes out at 1 or lower fails too.
            bool tempResult = tempThickness > 0d && tempSurfaceHeight > 1d;
            if (!tempResult)
            {
                CProMessageBox.ShowErrorOn(myForm, TranslationController.tr("PWizard_77_1120", this),
                                           TranslationController.tr("PWizard_78_1120", this));
                // Returning the current chapter keeps the user on the input chapter.
                return myActualChapter;
            }

            // The thickness is written to the settings only after it passed the check.
            tempMachine.PritalioSettings.Dispenser.ServiceAreaThickness_mm = tempThickness;

            return theChapter;
        }
        
        /// <summary>
        /// opens a new wizard dealing with the definition of the service area
        /// </summary>
        private void defineServiceArea()
        {
            bool tempAskAgain;
            OperationServiceArea tempDefineOperation;

            tempAskAgain = true;

            // The service area operation is started first and then fetched from the stack, so this
            // method can poll and commit it.
            UILogicController.OperationStack.StartOperation((int)OperationID.ServiceArea);
            tempDefineOperation = UILogicController.OperationStack.GetOperation((int)OperationID.ServiceArea) as OperationServiceArea;

            // Each pass hides the wizard and waits for the user's OK. If the area is still
            // invalid, a Yes/No dialog follows: No repeats the loop, while Yes ends it with the
            // invalid area.
            while (tempAskAgain)
            {
                minimizeWizard(TranslationController.tr("PWizard_50_1123", this), TranslationController.tr("PWizard_51_1123", this));

                if (tempDefineOperation.IsValidArea())
                {
                    tempAskAgain = false;
                }
                else
                {
                    DialogResult tempResult = CProMessageBox.ShowDialog(TranslationController.tr("PWizard_50_1123", this),
                                                         TranslationController.tr("PWizard_51_1123", this),
                                                         MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    tempAskAgain = tempResult == DialogResult.No;
                }
            }

            // Commit runs whether or not the area was valid.
            tempDefineOperation.Commit();

            restoreWizard();
        }

        /// <summary>
        /// activates the dispenser head and measures the height profile of the service area
        /// </summary>
        private void checkServiceAreaHeightStart()
        {
            OperationReadTopography tempReadTopography;

            // The dispenser head is made active before its height profile is measured.
            UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.Head.SetActiveHead(HeadTypes.Dispenser, true);

            //set section to start analysis
            myForm.ActualSection = SectionID.ServiceAreaHeightProfile;

            // startUp lets the first progress event size the progress bar before counting begins.
            myCheckServiceHeightState = processState.startUp;

            tempReadTopography = UILogicController.OperationStack.GetOperation((int)OperationID.ReadTopography) as OperationReadTopography;

            // Switches the topography read to the service area.
            tempReadTopography.SetMode(true, OperationReadTopography.Area.Service);

            // The progress handler is attached only around the StartOperation call and removed
            // right after it.
            tempReadTopography.AlignmentProgress += onReadTopography_AlignmentProgress;

            // Cover monitoring is on only while the read moves the head.
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;

            UILogicController.OperationStack.StartOperation((int)OperationID.ReadTopography);

            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;

            tempReadTopography.AlignmentProgress -= onReadTopography_AlignmentProgress;

            // Reset after the read returns, so checkServiceAreaHeightEnd finds nothing to commit
            // afterwards.
            myCheckServiceHeightState = processState.inactive;
        }

        /// <summary>
        /// commits the measurement of the service area height if it is still active
        /// </summary>
        private void checkServiceAreaHeightEnd()
        {
            OperationReadTopography tempReadTopography;

            // Only a read that is still in progress gets committed.
            if (myCheckServiceHeightState == processState.inactive)
                return;

            tempReadTopography =
                UILogicController.OperationStack.GetOperation((int)OperationID.ReadTopography) as OperationReadTopography;
            tempReadTopography.Commit();

            myCheckServiceHeightState = processState.inactive;
        }

        /// <summary>
        /// hook up to get progress information about the service area height alignment
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        private void onReadTopography_AlignmentProgress(object theSender, AlignmentProgressArgs theArgs)
        {
            // Once running, progress is the count of fiducials done. For example, a first event
            // with 12 left sets myMaxSteps to 12; a later event with 5 left then passes 7 as all
            // three bar values.
            if (this.myCheckServiceHeightState == processState.running)
            {
                int tempCycles = this.myMaxSteps - theArgs.FiducialsLeft;

                this.myForm.ProcessingBarUpdate(tempCycles, tempCycles, tempCycles);
                return;
            }

            // The first event fixes the total step count and initialises both cycle totals on the
            // form.
            this.myMaxSteps = theArgs.FiducialsLeft;
            this.myForm.ProcessingCyclesOfAllPhases = this.myMaxSteps;
            this.myForm.ProcessingCyclesOfActualPhases = this.myMaxSteps;

            this.myForm.ProcessingBarUpdate(theArgs.FiducialsLeft, 0.0, 0.0);
            this.myCheckServiceHeightState = processState.running;
        }

        /// <summary>
        /// switches the exhaust on and starts the measurement of the tip height
        /// </summary>
        private void checkTipHeightStart()
        {
            // Full exhaust is switched on before the tip measurement; onWizardClosed switches the
            // vacuum off again.
            UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.VacuumCleaner.SetVacuumStatus(
                Core.Client.IContracts.Enumerations.State.ExhaustState.FullExhaust);

            // The measurement operation gets the wizard form as its argument.
            UILogicController.OperationStack.StartOperation((int)OperationID.MeasureDispenserOffset, myForm);

            // This flag marks that checkTipHeightEnd still has to commit the measurement.
            myIsCheckTipHeightRunning = true;
        }

        /// <summary>
        /// Notifies the wizard about the measured height and commits the measurement of the tip height.
        /// </summary>
        /// <param name="theIsOK"></param>
        private void checkTipHeightEnd(Boolean theIsOK)
        {
            OperationMeasureDispenserOffset tempRefOperation;

            // Does nothing unless a measurement was started, so the call on chapter change and the
            // call on close together commit it at most once.
            if (!myIsCheckTipHeightRunning)
                return;

            // Notify wizard to set the title of next button.
            myForm.UseActualHeight(theIsOK);

            tempRefOperation =
                UILogicController.OperationStack.GetOperation((int)OperationID.MeasureDispenserOffset)
                    as OperationMeasureDispenserOffset;

            // The measurement operation is committed after the form has been told whether the
            // height is used.
            tempRefOperation.Commit();

            myIsCheckTipHeightRunning = false;
        }

        #endregion Private Event Handlers


        #region Private Methods

        /// <summary>
        /// starts camera offset measurement proccess
        /// </summary>
        private void measureDispenserCameraOffset()
        {
            GALDELIO.Pritalio.Machines.Machine.PritalioController tempMachine;

            // Cover monitoring stays on during the clean-and-measure run and is switched off
            // afterwards.
            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;

            tempMachine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

            // The controller's manual centering handler is passed in for the case where the
            // measurement needs the user to centre by hand.
            Core.Client.IContracts.Enumerations.Result tempResult =
            tempMachine.Dispenser.CleanAndMeasureOffsetXY(UILogicController.InstanceRP.MachineControllerPritalio.
                                                                             onAlignment_ManualCenteringNeeded);

            // A result other than Ok only shows an information dialog; the caller still moves past
            // the camera offset chapter.
            if (tempResult != Core.Client.IContracts.Enumerations.Result.Ok)
            {
                CProMessageBox.ShowDialogOn(myForm, TranslationController.tr("PWizard_114_1130", this),
                                            TranslationController.tr("PWizard_115_1130", this),
                                            TranslationController.tr("PWizard_116_1130"), MessageBoxIcon.Information);
            }

            UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;
        }

        /// <summary>
        /// hides the wizard and shows a messagebox with given title and information at the bottom of the main frame
        /// until the user closes it
        /// </summary>
        /// <param name="theTitle">the title for the messagebox</param>
        /// <param name="theInfo">the information text for the user</param>
        private void minimizeWizard(String theTitle, String theInfo)
        {
            CProMessageBox tempMessage;
            FormMainFrame tempMainForm;
            Point tempPosition;

            // Hides the wizard and shows a non-modal message box that stays up until the user
            // presses OK.
            myForm.Hide();

            tempMessage = new CProMessageBox();

            tempMessage.MessageIcon = GALDELIO.Core.UI.Common.CoreResources.Icons.Wizard4;
            tempMessage.HeaderText = theTitle;
            tempMessage.InfoText = theInfo;

            // Only an OK button is offered, with its own translated label.
            tempMessage.UpdateButtonText(CProStdButton.Ok, TranslationController.tr("PWizard_122_1123"));
            tempMessage.UpdateButtons(CProStdButton.Ok);

            tempMessage.Show((IWin32Window)UILogicController.MainFrame);

            tempMainForm = UILogicController.MainFrame as FormMainFrame;

            // Places the box at the bottom left of the main frame. For example, a frame at (100,
            // 50) with a client height of 800, a box 150 high and margins of 10 gives (110, 690).
            tempPosition = new Point(tempMainForm.Location.X, tempMainForm.Location.Y);
            tempPosition.X = tempPosition.X + tempMessage.Margin.Left;
            tempPosition.Y = tempPosition.Y + (tempMainForm.ClientRectangle.Height - tempMessage.Height
                                               - tempMessage.Margin.Bottom);

            tempMessage.Location = tempPosition;
            tempMessage.BringToFront();

            // A polling loop stands in for a modal dialog: DoEvents keeps the UI responsive and
            // the loop checks every 250 ms until a button click sets DialogResult.
            tempMessage.DialogResult = DialogResult.None;
            while (tempMessage.DialogResult == DialogResult.None)
            {
                System.Windows.Forms.Application.DoEvents();

                Thread.Sleep(250);
            }

            // The box is closed and disposed here, because it was created in this method.
            tempMessage.Close();
            tempMessage.Dispose();
        }

        /// <summary>
        /// shows the wizard again and brings it to the front
        /// </summary>
        private void restoreWizard()
        {
            // Brings the hidden wizard back on top after minimizeWizard.
            myForm.Show();
            myForm.BringToFront();
            myForm.Refresh();
        }

        /// <summary>
        /// removes the active tool and moves to zero when another head than the brush head is active
        /// </summary>
        private void removeTool()
        {
            GALDELIO.Pritalio.Machines.Machine.PritalioController tempMachine;
            int tempOldSpot;

            tempMachine = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            // Only a non-negative active tool id leads to a removal; the old id is kept so the
            // tool holder settings can be updated for that spot.
            tempOldSpot = tempMachine.ToolController.ActiveToolId;

            if (tempOldSpot >= 0)
            {
                // Cover monitoring is on only for the duration of the removal.
                UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = true;

                tempMachine.ToolController.RemoveTool();

                UILogicController.InstanceRP.MachineControllerPritalio.CoverMonitoring = false;

                UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderSettings(tempOldSpot);
            }

            // Unless the brush head is active, the machine moves to zero whether or not a tool was
            // removed.
            if (tempMachine.Head.ActiveHead != HeadTypes.Brush)
                UILogicController.InstanceRP.MachineControllerPritalio.MoveToZero();
        }

        #endregion Private Methods

        #region Initialize validation

        /// <summary>
        /// initialyses the form 
        /// </summary>
        private bool initValues()
        {
            ((MachineProcessDatas)UILogicController.InstanceRP.ProcessDatas).InitializeProcessingDatas();

            // Stops the wizard when the processing data is invalid after initialisation.
            if (((MachineProcessDatas)UILogicController.InstanceRP.ProcessDatas).ProcessingDatasValid == false)
                return false;

            // Material parameters must exist and be prepared for 2D mode before the form is built.
            OperationMaterialParameters theOperation = UILogicController.OperationStack.GetOperation((int)OperationID.MaterialParameters) as OperationMaterialParameters;

            if (theOperation == null || theOperation.Prepare2DMode() == false)
            {
                return false;
            }

            // The form is created only after all checks have passed, so a failed start leaves no
            // form behind.
            myForm = new FormDPWizard();

            ((FormBaseWizard)myForm).SendChapterChanged += onChapterChanged;
            ((FormBaseWizard)myForm).ControlValueChanged += onSectionChanged;
            ((FormBaseWizard)myForm).SendClickButton += ClickButtonChanged;
            ((FormBaseWizard)myForm).Closed += onWizardClosed;

            // Routes the operation's messages and section state changes into the form.
            SendMessage += myForm.ReceiveMessage;
            ChangeControlShape += myForm.ReceiveEnableSection;
            ChangeControlValue += myForm.ReceiveSelectSection;

            // The base class works on the form's section list.
            theSectionsAsArrayList = ((FormBaseWizard)myForm).TheSections;

            // Shows the service area while the wizard runs, and machine messages are parented to
            // the wizard until onWizardClosed resets both.
            UILogicController.InstanceRP.ShowServiceArea = true;
            UILogicController.InstanceRP.MachineControllerPritalio.MachineMessages.ParentForm = myForm;
            return true;
        }

        //this event is called when the wizard closes
        private void onWizardClosed(object theSender, System.EventArgs theArgs)
        {
            //release the events
            ((FormBaseWizard)myForm).SendChapterChanged -= onChapterChanged;
            ((FormBaseWizard)myForm).ControlValueChanged -= onSectionChanged;
            ((FormBaseWizard)myForm).SendClickButton -= ClickButtonChanged;
            ((FormBaseWizard)myForm).Closed -= onWizardClosed;

            // Closing counts as not accepting a measured tip height, so a pending measurement is
            // committed with false.
            checkTipHeightEnd(false);
            // Commits a topography read that is still in progress.
            checkServiceAreaHeightEnd();

            UILogicController.InstanceRP.ShowServiceArea = false;

            // Machine messages return to the main frame.
            UILogicController.InstanceRP.MachineControllerPritalio.MachineMessages.ParentForm = 
                (Control)UILogicController.MainFrame;

            // The exhaust that checkTipHeightStart switched on is forced off.
            UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.VacuumCleaner.ForceSwitchOff();

            // The machine is moved to its pause position, then the wizard operation is committed.
            UILogicController.InstanceRP.MachineControllerPritalio.MoveToPause();

            Commit();
        }
        #endregion
    }
}
