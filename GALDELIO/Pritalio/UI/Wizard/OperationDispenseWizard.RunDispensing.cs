/*
 * Runs the dispensing wizard, a step-by-step dialog that prepares the machine, takes the board
 * data and drives one dispensing pass. startOperation first checks the machine connection, then
 * the setup data in initValues, then the placement of the drilling data in isPlacementOK, and only
 * then shows the form. After that, onChapterChanged reacts to each page change. It runs blocking
 * sub-operations (toolpath selection, manual centering, height profile) and then starts
 * processing. Machine events for progress, finish, abort and tool change update the same form.
 * onWizardClosed detaches every handler and commits. The fields are shared by these handlers and
 * only hold meaning in the order the pages are visited.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;
using System.Drawing;
using System.Threading;
using System.Runtime.CompilerServices;
using TD.SandDock;
using GALDELIO.Core;
using GALDELIO.Core.OCC;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.Forms.MainFrame;
using GALDELIO.Core.UI.Operation;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Alignment;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.CAAManager;
using GALDELIO.CAAManager.AlignmentCreation;

namespace GALDELIO.Pritalio.UI.Wizard
{
    #region OperationDispenseWizard

    /// <exclude />
    class OperationDispenseWizard : OperationBaseWizard
    {
        /// <summary>
        /// To Manage processing status of OperationDispenseWizard.ProcessingCheckBoardHeight
        /// </summary>
        private enum processState : int { startUp = 0, running = 1, inactive = 2 }

        /// <summary>
        /// Toolpath element the user picked in checkSelectDrillToolpath; centerToDrillManualy
        /// centers on its location and diameter, so it must be valid before a centering chapter
        /// runs.
        /// </summary>
        private OperationDispenseToolpath.OperationResult mySelectedToolPathElement;
        /// <summary>
        /// Alignment from the first manual centering; it is reset to null on entering
        /// ManualMoveCenter1 so the next centering is treated as the first point.
        /// </summary>
        private CAATransformationBuilder myFirstResult;
        /// <summary>
        /// Fiducial measured together with myFirstResult; the second centering combines it with the
        /// new fiducial to build the stored two-point alignment.
        /// </summary>
        private FiducialDescription myFirstFiducialDescription;
        /// <summary>
        /// Fiducial count reported by the first height-profile progress event, used as the total
        /// for the progress bar.
        /// </summary>
        private int myMaxSteps;
        /// <summary>
        /// Tracks the height-profile run so that the first progress event sets up the bar and a
        /// close during the run commits the topography operation.
        /// </summary>
        private processState myCheckServiceHeightState;
        /// <summary>
        /// Dispense phase chosen by selectDispensePhase; runDispensing does nothing while it is
        /// null.
        /// </summary>
        private GALDELIO.Core.OCC.Common.PhaseDescriptorObject myCurrentDispensePhase;
        /// <summary>
        /// Wizard form created in initValues; every handler here assumes it exists, so none may run
        /// before initValues succeeds.
        /// </summary>
        private FormDispenseWizard myForm;
        /// <summary>
        /// Total cycle count for the current run, set by runDispensing and replaced when a
        /// remaining-cycle event carries a new total.
        /// </summary>
        private double myCompleteProcessingCycle;
        private ChapterID myNextChapter;

        /// <exclude />
        [MethodImpl(MethodImplOptions.NoInlining)]
        public OperationDispenseWizard()
            : base(OperationID.Dispense)
        {
        }


        #region operation overrides

        /// <summary>
        /// overwrite start operation to check service area from OperationDrilling
        /// alert user that machine has left working area
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            // Reset before any check so that a later page change starts from no previous chapter.
            this.myActualChapter = ChapterID.None;
            // Without a connection the wizard aborts before initValues, so no form or event
            // handlers exist yet and nothing needs releasing.
            if (UILogicController.InstanceRP.MachineController.IsMachineConnected == false)
            {
                CProMessageBox.ShowWarningOn
                    (
                      UILogicController.MainFrame,
                      Core.Utility.TranslationController.tr("ERR_MACHINE", "GALDELIO.Pritalio.UI.MachineMessages"),
                      Core.Utility.TranslationController.tr("MSG_ERR_NO_MACHINE")
                    );
                Abort();
                return;
            }
            // initValues only creates the form and attaches handlers after all its checks pass, so
            // an early false return leaves nothing to undo here.
            if (this.initValues() == false)
            {
                Abort();
                return;
            }
            // The 2D machine view is opened or activated before the placement check, so it is in
            // front when the service-area operation may be started from isPlacementOK.
            TabWindow wmf2DTmp = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;
            if (wmf2DTmp.IsOpen == false)
            {
                // the 2D-Window must be the active one
                wmf2DTmp.Open(WindowOpenMethod.OnScreenActivate);
            }
            else
            {
                wmf2DTmp.Activate();
            }
            if (this.isPlacementOK() == false)
            {
                // The form was never shown, so release what initValues attached before leaving.
                myForm.SendChapterChanged -= new System.EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndReturnEventArgs>(onChapterChanged);
                myForm.CancelClicked -= new EventHandler<EventArgs>(onCancelClicked);
                myForm.SendClickButton -= new System.EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndBoolEventArgs>(ClickButtonChanged);
                myForm.Closed -= new EventHandler(onWizardClosed);
                UILogicController.InstanceRP.MachineProcessing.ProcessFinished -= new EventHandler<Core.Utility.EventArgs.IdEventArgs>(onProcessFinished);
                UILogicController.InstanceRP.MachineProcessing.ProcessAborted -= new EventHandler<Core.Utility.EventArgs.IdEventArgs>(onProcessAborted);
                UILogicController.InstanceRP.MachineProcessing.RemainingProcessCycle -= new EventHandler<Point3DEventArgs>(onRemainingProcessCycle);
                UILogicController.InstanceRP.MachineController.ManualToolChangeActive -= new EventHandler<Core.Utility.EventArgs.IdAndBoolEventArgs>(this.onManualToolChangeActive);
                // Undoes the service-area display and message parent that initValues changed,
                // matching what onWizardClosed does on a normal close.
                UILogicController.InstanceRP.ShowServiceArea = false;
                UILogicController.InstanceRP.MachineController.MessageParent = UILogicController.MainFrame as FormMainFrame;
                myForm.Dispose();
                Abort();
                return;
            }
            // Showing the form is the last step, so page-change events can only arrive after all
            // checks have passed.
            myForm.Show(UILogicController.MainFrame as FormMainFrame);
            // Moves the machine to its pause position once the wizard is visible.
            UILogicController.InstanceRP.MachineController.MoveToPause();
        }


        /// <exclude />
        [MethodImpl(MethodImplOptions.NoInlining)]
        public override bool IsValid(int theOperationID)
        {
            // These three operations are accepted while the wizard runs; every other ID is decided
            // by the base class.
            if (theOperationID == OperationID.CloseMachine) return true;

            if (theOperationID == OperationID.OpenMachine) return true;

            if (theOperationID == OperationID.ServiceArea) return true;

            return base.IsValid(theOperationID);
        }

        #endregion

        /// <summary>
        /// Select next dialog, if this is selected
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="theArgs"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onChapterChanged(object sender, Core.Utility.EventArgs.IdAndReturnEventArgs theArgs)
        {
            // Decides the page to show. Tests on myActualChapter react to the page being left, and
            // tests on actChapter react to the page being entered. Each test may change
            // actChapter, and later tests see the changed value. Moving a test therefore changes
            // which steps run on a single click.
            ChapterID actChapter = (ChapterID)theArgs.ID;
            if (actChapter == ChapterID.DPMountBoard)
            {
                // The Next label is reset here, as the finished page may have changed it to the
                // next-board label.
                myForm.NextButtonText = Core.Utility.TranslationController.tr("BTN_NEXT");
            }
            if (this.myActualChapter == ChapterID.DPMountBoard)
            {
                // Leaving the board-mount page stores the thickness; an invalid value returns the
                // current chapter, so the wizard stays on that page.
                actChapter = checkAndSetServiceArea(actChapter);
            }
            if (this.myActualChapter == ChapterID.SelectDrillToolpath1)
            {
                // Leaving the first toolpath page requires a valid selection, or the page is kept.
                actChapter = checkSelectDrillToolpath(actChapter);
            }
            if (actChapter == ChapterID.ManualMoveCenter1)
            {
                // Clearing the first result makes centerToDrillManualy treat this centering as the
                // first point rather than combining it with an earlier run.
                myFirstResult = null;
                if (this.centerToDrillManualy() == true)
                {
                    // After a successful centering the centering page itself is skipped. A failed
                    // centering returns to the first toolpath selection so the user can pick
                    // again.
                    actChapter = actChapter + 1;
                }
                else
                {
                    actChapter = ChapterID.SelectDrillToolpath1;
                }
            }
            if (this.myActualChapter == ChapterID.SelectDrillToolpath2)
            {
                actChapter = checkSelectDrillToolpath(actChapter);
            }
            if (actChapter == ChapterID.ManualMoveCenter2)
            {
                if (this.centerToDrillManualy() == true)
                {
                    actChapter = actChapter + 1;
                }
                else
                {
                    actChapter = ChapterID.SelectDrillToolpath2;
                }
            }
            // The height profile runs synchronously inside this handler. The page is selected and
            // repainted first so it is visible, and both buttons stay disabled until the
            // measurement returns. The wizard then moves to the following chapter.
            if (actChapter == ChapterID.BoardHeightProfile)
            {
                myForm.SelectAChapter(actChapter);
                myForm.Refresh();
                myForm.CancelButtonEnabled = myForm.NextButtonEnabled = false; 
                this.checkBoardHeightStart();
                myForm.CancelButtonEnabled = myForm.NextButtonEnabled = true;
                actChapter = actChapter + 1;
            }
            if (actChapter == ChapterID.DispenserCleaning)
            {
                UILogicController.InstanceRP.MachineController.MoveToCenterOfServiceArea();
            }
            // The drop-size page is always passed over by moving one chapter further.
            if (actChapter == ChapterID.CheckDropSize)
            {
                actChapter = actChapter + 1;
            }
            // Entering the processing page locks navigation: Next is disabled, Cancel becomes
            // Abort and mouse clicks on the chapter list are blocked. Processing then starts, and
            // progress arrives through onRemainingProcessCycle.
            if (actChapter == ChapterID.ProcessDispensing)
            {
                myForm.NextButtonEnabled = false;
                myForm.CancelButtonText = Core.Utility.TranslationController.tr("BTN_ABORT");
                myForm.MouseClickAllowed = false;
                this.runDispensing();
            }
            // Leaving the finished page restores clicking and the finished-state labels.
            if (this.myActualChapter == ChapterID.DispenseProcessFinished)
            {
                myForm.MouseClickAllowed = true;
                myForm.CancelButtonText = Core.Utility.TranslationController.tr("BTN_FINISH");
                myForm.NextButtonText = Core.Utility.TranslationController.tr("BTN_NEXT_BOARD", this);
            }
            // The base class applies the chapter, and the value it returns is handed back to the
            // form through the event arguments.
            actChapter = SetChapter(actChapter);
            theArgs.Return = (int)actChapter;
        }



        /// <summary>
        /// check the board thickness entered by the user and store it.
        /// If the thickness is not valid, the actual chapter is kept
        /// </summary>
        /// <param name="theChapter">proposal from wizard</param>
        /// <returns>proposal from operation</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ChapterID checkAndSetServiceArea(ChapterID theChapter)
        {
            // Example: a thickness of 1.6 is stored in the settings and the wizard moves on; 0 or
            // any negative value shows an error and keeps the current chapter.
            double thickness = myForm.BoardHeight;
            if (thickness > 0.0)
            {
                PritalioController pritalio = UILogicController.InstanceRP.MachineController.Pritalio;
                pritalio.PritalioSettings.MaterialThickness_mm = thickness;
                return theChapter;
            }
            else
            {
                CProMessageBox.ShowErrorOn(myForm,
                  Core.Utility.TranslationController.tr("FRM_ERR_THICKNESS", this),
                  Core.Utility.TranslationController.tr("MSG_ERR_THICKNESS", this));
                return this.myActualChapter;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkBoardHeightStart()
        {
            // Marks startUp before the operation starts, so the first progress event initialises
            // the bar.
            myForm.ActualSection = SectionID.BoardHeightProfile;
            myCheckServiceHeightState = processState.startUp;
            OperationReadTopography myOperation =
                UILogicController.OperationStack.GetOperation(OperationID.ReadTopography) as OperationReadTopography;
            // Sets the topography read to the next-phase area before it is started.
            myOperation.SetMode(true, OperationReadTopography.Area.NextPhase);

            // The handler is attached only for the duration of StartOperation. Only progress
            // raised during that call reaches the wizard, and the state becomes inactive once it
            // returns.
            myOperation.AlignmentProgress += new EventHandler<AlignmentProgressArgs>(onReadTopography_AlignmentProgress);
            UILogicController.OperationStack.StartOperation(OperationID.ReadTopography);
            myOperation.AlignmentProgress -= new EventHandler<AlignmentProgressArgs>(onReadTopography_AlignmentProgress);
            myCheckServiceHeightState = processState.inactive;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void checkBoardHeightEnd()
        {
            // Only commits when the height profile did not reach the inactive state, which happens
            // when the wizard is closed while checkBoardHeightStart has not returned.
            if (myCheckServiceHeightState != processState.inactive)
            {
                OperationReadTopography myOperation =
                    UILogicController.OperationStack.GetOperation(OperationID.ReadTopography) as OperationReadTopography;
                myOperation.Commit();
                myCheckServiceHeightState = processState.inactive;
            }
        }


        /// <summary>
        /// update process bar at height profile
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onReadTopography_AlignmentProgress(Object theSender, AlignmentProgressArgs theArgs)
        {
            // Example: the first event reports 12 fiducials left, so the bar is sized to 12 steps.
            // A later event with 5 left shows 12 - 5 = 7 steps done.
            if (myCheckServiceHeightState == processState.startUp)
            {
                this.myMaxSteps = theArgs.FiducialsLeft;
                myForm.ProcessingCyclesOfAllPhases = this.myMaxSteps;
                myForm.ProcessingCyclesOfActualPhases = this.myMaxSteps;
                myForm.ProcessingBarUpdate(theArgs.FiducialsLeft, 0.0, 0.0);
                myCheckServiceHeightState = processState.running;
            }
            else
            {
                int work = this.myMaxSteps - theArgs.FiducialsLeft;
                myForm.ProcessingBarUpdate(work, work, work);
            }
        }
        /// <summary>
        /// check if a drill toolpath is selected; if not - inform the user
        /// </summary>
        /// <param name="theChapter"></param>
        /// <returns>theChapter if a drill toolpath is selected; if not theActualChpater</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private ChapterID checkSelectDrillToolpath(ChapterID theChapter)
        {
            // the mouse mover must be temporarily deactivated to prevent thata the next chapter is chosen unintentionally
            bool oldMouseMoverState = UILogicController.InstanceRP.MachineController.MouseMoverActive;
            // The previous mouse-mover state is restored after the selection, whatever it was.
            UILogicController.InstanceRP.MachineController.MouseMoverActive = false;
            // Starts toolpath selection on the chosen dispense phase. minimizeWizard then blocks
            // until the user presses Continue, and only after that is the operation committed and
            // its result read.
            UILogicController.OperationStack.StartOperation(OperationID.DispenseToolPath, myCurrentDispensePhase);

            this.minimizeWizard(Core.Utility.TranslationController.tr("MSG_DPW_SELECT_DRILL_TOOLPATH", this));
            OperationDispenseToolpath myOperation =
                UILogicController.OperationStack.GetOperation(OperationID.DispenseToolPath) as OperationDispenseToolpath;
            myOperation.Commit();
            this.mySelectedToolPathElement = myOperation.Result;
            this.restoreWizard();
            UILogicController.InstanceRP.MachineController.MouseMoverActive = oldMouseMoverState;

            // A null or invalid result keeps the current chapter, so leaving the page repeats the
            // selection.
            if (mySelectedToolPathElement == null || mySelectedToolPathElement.isValid() == false)
            {
                CProMessageBox.ShowDialogOn(myForm,
                  Core.Utility.TranslationController.tr("FRM_ERR_SELECT_TOOLPATH", this),
                  Core.Utility.TranslationController.tr("MSG_ERR_SELECT_TOOLPATH", this),
                  Core.Utility.TranslationController.tr("BTN_RETRY"),
                  MessageBoxIcon.Error);
                return myActualChapter;
            }
            return theChapter;
        }

        /// <summary>
        /// Centers the camera on the selected toolpath element with forced manual centering and
        /// builds an alignment. On the first call it only stores the result and returns true. On
        /// the second call it maps both measured fiducials through their own transformations and
        /// builds one translate-rotate-scale alignment from the two points. It stores that
        /// alignment for the top or bottom fiducials and returns true. It returns false when no
        /// dispense phase, no valid selection or no transformation is available.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool centerToDrillManualy()
        {
            this.hideWizard();
            try
            {
                MachineProcessDatas theCntrlrProcessDatas = UILogicController.InstanceRP.ProcessDatas;

                // first find a phase used for dispensing
                GALDELIO.Core.OCC.Common.PhaseDescriptorObject thePhase = null;
                // Takes the first dispense phase in the list; unlike selectDispensePhase, it does
                // not check the processing cycle.
                IList<GALDELIO.Core.OCC.Common.PhaseDescriptorObject> thePhases = theCntrlrProcessDatas.PhaseModel.GetPhases(true);
                foreach (GALDELIO.Core.OCC.Common.PhaseDescriptorObject aPhase in thePhases)
                {
                    if (PhaseCheck.IsDispensePhase(aPhase.Technology))
                    {
                        thePhase = aPhase;
                        break;
                    }
                }
                if (thePhase == null)
                {
                    // this should not appair
                    restoreWizard();
                    return false;
                }

                MachineLogicController cntrl = UILogicController.InstanceRP.MachineController;
                PritalioController theController = cntrl.Pritalio;
                // Default spiral-search parameters, used only when the camera has no parameters of
                // its own.
                SpiralSearchParameters theParams =
                    new SpiralSearchParameters(0.1, false, 0, 10, true);   // search area 0.1 mm
                if (theController != null && theController.Camera != null &&
                  theController.Camera.SpiralFiducialSearchController != null &&
                  theController.Camera.SpiralFiducialSearchController.Parameters != null)
                {
                    theParams = theController.Camera.SpiralFiducialSearchController.Parameters;
                }
                // Existing alignment settings are forwarded to the parameters only when an
                // alignment is set.
                if (OperationAlignment.IsAlignmentSet())
                {
                    MachineLogicController.forwardAlignmentParameters(theParams);
                }

                CAATransformationBuilder theResult = null;
                AlignmentWithSpiralSearch theAlign = new AlignmentWithSpiralSearch(theController, theParams);
                theAlign.ManualCenteringNeeded += cntrl.onAlignment_ManualCenteringNeeded;
                // The search area and the centering flags are overridden so that the user always
                // centers by hand. Only ForceManualCentering is restored in the finally block
                // below.
                theAlign.SpiralSearchParams.AreaLength_mm = 0.1;
                theAlign.SpiralSearchParams.ManualCenteringIfNotFound = true;
                bool oldFrceMnlCntr = theAlign.SpiralSearchParams.ForceManualCentering;
                theAlign.SpiralSearchParams.ForceManualCentering = true;
                List<FiducialDescription> theFiducials = new List<FiducialDescription>();
                try
                {
                    OperationDispenseToolpath myOperation =
                        UILogicController.OperationStack.GetOperation(OperationID.DispenseToolPath) as OperationDispenseToolpath;
                    if (myOperation == null)
                    {
                        restoreWizard();
                    }
                    if (mySelectedToolPathElement == null || mySelectedToolPathElement.isValid() == false)
                    {
                        CProMessageBox.ShowErrorOn(
                          UILogicController.MainFrame, 
                          "Fiducials kaputt. Nix selected.",
                          "Kaputt.");
                        restoreWizard();
                        return false;
                    }
                    theFiducials.Add(new FiducialDescription(mySelectedToolPathElement.ElementLocation, mySelectedToolPathElement.Diameter));
                    // The first result is passed in, so the second measurement builds on the first
                    // alignment; on the first call it is null.
                    Core.Client.IContracts.Enumerations.Result theRes = theAlign.CalculateTranslateScaleRotateAlignment(theFiducials, myFirstResult, out theResult);
                    if (theRes != Core.Client.IContracts.Enumerations.Result.OK || theResult == null)
                    {
                        return false;
                    }
                }
                finally
                {
                    theAlign.SpiralSearchParams.ForceManualCentering = oldFrceMnlCntr;
                }

                // Processing data is re-initialized after the measurement and before the alignment
                // is stored.
                theCntrlrProcessDatas.InitializeProcessingDatas();

                // With no earlier result, this measurement becomes the reference point for the
                // next centering.
                if (myFirstResult == null)
                {
                    // the first transformation. store it!
                    myFirstResult = theResult;
                    myFirstFiducialDescription = theFiducials[0];
                    return (theResult != null);
                }

                {
                    // Each point keeps its nominal X/Y, and its new X/Y is filled from the
                    // transformation measured for that fiducial. The two points pair a nominal
                    // position with a measured position for CreateTranslateRotateScale.
                    CAADataPoint theFirstPoint = new CAADataPoint(myFirstFiducialDescription.Position_mm);
                    double tmp = theFirstPoint.X_mm;
                    double x_New = theFirstPoint.XNew_mm;
                    double y_tmp = theFirstPoint.Y_mm;
                    double y_New = theFirstPoint.YNew_mm;
                    myFirstResult.Transform(ref tmp, ref y_tmp, ref x_New, ref y_New);
                    theFirstPoint.XNew_mm = x_New;
                    theFirstPoint.YNew_mm = y_New;

                    CAADataPoint theSecondPoint = new CAADataPoint(theFiducials[0].Position_mm);
                    tmp = theSecondPoint.X_mm;
                    x_New = theSecondPoint.XNew_mm;
                    y_tmp = theSecondPoint.Y_mm;
                    y_New = theSecondPoint.YNew_mm;
                    theResult.Transform(ref tmp, ref y_tmp, ref x_New, ref y_New);
                    theSecondPoint.XNew_mm = x_New;
                    theSecondPoint.YNew_mm = y_New;

                    List<Core.Utility.ICAADataPoint> theMarks = new List<Core.Utility.ICAADataPoint>();
                    theMarks.Add(theFirstPoint);
                    theMarks.Add(theSecondPoint);
                    Core.Client.IContracts.Enumerations.Result myRes;
                    CAATransformationBuilder theNewResult;
                    myRes = AlignmentCreator.CreateTranslateRotateScale(theMarks, out theNewResult);
                    // The choice depends on theNewResult being non-null; the returned status code
                    // is not checked.
                    if (theNewResult != null)
                    {
                        // store the alignment
                        if (thePhase.IsMirrored)
                        {
                            // bottom
                            cntrl.myAlignments[PhaseID.ReadFiducialsBottom] = theNewResult;
                        }
                        else
                        {
                            // top
                            cntrl.myAlignments[PhaseID.ReadFiducialsTop] = theNewResult;
                        }

                        return true;
                    }
                    else
                    {
                        CProMessageBox.ShowErrorOn(
                          UILogicController.MainFrame,
                          Core.Utility.TranslationController.tr("FRM_ERR_SELECT_TOOLPATH", this),
                          Core.Utility.TranslationController.tr("ERR_COMPUTING_TRANSLATION", this)
                          );
                        return false;
                    }
                }
            }
            finally
            {
                // reset user interface
                restoreWizard();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void runDispensing()
        {
            if (myCurrentDispensePhase == null)
            {
                return;
            }

            MachineLogicController cntrl = UILogicController.InstanceRP.MachineController;
            MachineProcessDatas theCntrlrProcessDatas = UILogicController.InstanceRP.ProcessDatas;
            myForm.ActualSection = SectionID.ProcessDispensing;
            // The cycle count of the chosen phase sets both progress totals and
            // myCompleteProcessingCycle, which the finished and remaining-cycle handlers later
            // use.
            double cycle = theCntrlrProcessDatas.GetProcessingCycle((PhaseID)myCurrentDispensePhase.Technology);
            myForm.ProcessingCyclesOfAllPhases = cycle;
            myForm.ProcessingCyclesOfActualPhases = cycle;
            myCompleteProcessingCycle = cycle;
            myForm.ProcessingBarUpdate((int)cycle, 0.0, 0.0);
            myForm.ProcessingBarAutoTime = true;
            myForm.Refresh();
            myForm.IsProcessing = true;
            // Starts one wizard processing task. The end is reported through onProcessFinished or
            // onProcessAborted, not by this call.
            cntrl.StartProcessing(ProcessTask.WizardSingle, myCurrentDispensePhase);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void minimizeWizard(string theInfo)
        {
            // Hides the wizard and shows a small hint box instead, then blocks the caller until
            // the user presses Continue.
            myForm.Hide();
            CProMessageBox theHelpDsplay = new CProMessageBox();
            theHelpDsplay.MessageIcon = Core.UI.Common.CoreResources.Icons.Wizard4;
            theHelpDsplay.HeaderText = Core.Utility.TranslationController.tr("FRM_DISPENSING_HEADLINE", "GALDELIO.Pritalio.UI.Wizard.WizardText");
            theHelpDsplay.InfoText = theInfo;
            theHelpDsplay.UpdateButtonText(CProStdButton.Continue, Core.Utility.TranslationController.tr("BTN_NEXT"));
            theHelpDsplay.UpdateButtons(CProStdButton.Continue);
            theHelpDsplay.Show(UILogicController.MainFrame);

            FormMainFrame mainFrame = UILogicController.MainFrame as FormMainFrame;
            Point thePoint;
            // Places the box at the lower left of the main frame. Example: frame at (100, 50),
            // client height 800, box height 150, bottom margin 3 gives Y = 50 + 800 - 150 - 3 =
            // 697.
            thePoint = new Point(mainFrame.Location.X, mainFrame.Location.Y);
            thePoint.X += theHelpDsplay.Margin.Left;
            thePoint.Y += (mainFrame.ClientRectangle.Size.Height - theHelpDsplay.Height - theHelpDsplay.Margin.Bottom);
            theHelpDsplay.Location = thePoint;
            theHelpDsplay.BringToFront();

            // Polls every 250 ms with DoEvents, so the main window keeps processing input while
            // the caller waits for the box to set a DialogResult.
            theHelpDsplay.DialogResult = DialogResult.None;
            while (theHelpDsplay.DialogResult == DialogResult.None)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(250);
            }
            theHelpDsplay.Close();
            theHelpDsplay.Dispose();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void hideWizard()
        {
            myForm.Hide();
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void restoreWizard()
        {
            myForm.Show();
            myForm.BringToFront();
            myForm.Refresh();
        }

        /// <summary>
        /// check if the drilling process fits to the platform
        /// </summary>
        /// <returns>true, if so</returns>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isPlacementOK()
        {
            PritalioController myPritalio = UILogicController.InstanceRP.MachineController.Pritalio;
            Rect2D theCamerArea;
            // The camera and dispenser working areas are both required; failing to read either
            // ends the check with false.
            if (myPritalio.Head.GetWorkingArea(HeadTypes.CameraCenterOpticsHead, out theCamerArea) != CmdResult.OK)
            {
                CProMessageBox.ShowErrorOn(
                  UILogicController.MainFrame,
                  Core.Utility.TranslationController.tr("FRM_ERR_READ_CAMERA_AREA", this),
                  Core.Utility.TranslationController.tr("MSG_ERR_READ_CAMERA_AREA", this)
                  );
                return false;
            }
            Rect2D theDispenserArea;
            if (myPritalio.Head.GetWorkingArea(HeadTypes.DispenserHead, out theDispenserArea) != CmdResult.OK)
            {
                CProMessageBox.ShowErrorOn(
                  UILogicController.MainFrame,
                  Core.Utility.TranslationController.tr("FRM_ERR_READ_DISPENSER_AREA", this),
                  Core.Utility.TranslationController.tr("MSG_ERR_READ_DISPENSER_AREA", this)
                  );
                return false;
            }
            MachineProcessDatas theProcessDatas = UILogicController.InstanceRP.ProcessDatas;
            // Repeats until the plated-drilling data lies inside both areas. Retry runs the
            // service-area operation and checks again, and Cancel returns false. There is no retry
            // limit.
            while (theProcessDatas.AreProcessDataInArea(PhaseID.DrillingPlated, theCamerArea) == false ||
              theProcessDatas.AreProcessDataInArea(PhaseID.DrillingPlated, theDispenserArea) == false)
            {
                // Alert user!
                DialogResult result =
                  CProMessageBox.ShowDialogOn(UILogicController.MainFrame,
                  Core.Utility.TranslationController.tr("FRM_LEAVING_WORKING_AREA", this),
                  Core.Utility.TranslationController.tr("MSG_LEAVING_WORKING_AREA", this),
                  MessageBoxButtons.RetryCancel,
                  MessageBoxIcon.Warning);
                if (result == DialogResult.Retry)
                {
                    // Move again!
                    UILogicController.OperationStack.StartOperation(OperationID.ServiceArea);
                }
                else
                {
                    // abort!
                    return false;
                }
            }
            return true;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool initValues()
        {
            // check if the zero point is calibrated
            PritalioController myPritalio = UILogicController.InstanceRP.MachineController.Pritalio;
            // Requires the dispenser offset to be valid and at least one service-area topography
            // transformation to be present; otherwise the wizard cannot start.
            if (myPritalio.PritalioSettings.DispenserSettings == null ||
              myPritalio.PritalioSettings.DispenserSettings.CurrentOffsetXY_mmValid == false ||
              myPritalio.Dispenser.Topography_ServiceArea == null ||
              myPritalio.Dispenser.Topography_ServiceArea.Transformations == null ||
              myPritalio.Dispenser.Topography_ServiceArea.Transformations.Count < 1
              )
            {
                CProMessageBox.ShowDialogOn(
                  UILogicController.MainFrame,
                  Core.Utility.TranslationController.tr("FRM_ERR_DISPENSE_PREP", this),
                  Core.Utility.TranslationController.tr("MSG_ERR_DISPENSE_PREP", this),
                  Core.Utility.TranslationController.tr("BTN_ABORT"),
                  MessageBoxIcon.Warning
                );
                return false;
            }

            // check if the datas are valid
            MachineProcessDatas theCntrlrProcessDatas = UILogicController.InstanceRP.ProcessDatas;
            // Processing data is re-initialized before its validity is read.
            theCntrlrProcessDatas.InitializeProcessingDatas();
            if (theCntrlrProcessDatas.ProcessingDatasValid == false)
            {
                CProMessageBox.ShowDialogOn(
                  UILogicController.MainFrame,
                  Core.Utility.TranslationController.tr("FRM_ERR_DATAS", this),
                  Core.Utility.TranslationController.tr("MSG_ERR_INI_DATAS", this),
                  Core.Utility.TranslationController.tr("BTN_ABORT"),
                  MessageBoxIcon.Warning
                );
                return false;
            }
            // Needs a usable top or bottom dispense phase, existing topography data and a usable
            // plated-drilling phase.
            if ((theCntrlrProcessDatas.IsPhaseUsable(PhaseID.DispenseTop) == false &&
              theCntrlrProcessDatas.IsPhaseUsable(PhaseID.DispenseBottom) == false) ||
              theCntrlrProcessDatas.IsReadTopographyExisting == false ||
              theCntrlrProcessDatas.IsPhaseUsable(PhaseID.DrillingPlated) == false)
            {
                CProMessageBox.ShowDialogOn(
                  UILogicController.MainFrame,
                  Core.Utility.TranslationController.tr("FRM_ERR_DATAS", this),
                  Core.Utility.TranslationController.tr("MSG_ERR_DATAS_INCOMPLETE", this),
                  Core.Utility.TranslationController.tr("BTN_ABORT"),
                  MessageBoxIcon.Warning
                );
                return false;
            }

            // get the phase used for dispensing
            if (this.selectDispensePhase() == false)
            {
                CProMessageBox.ShowDialogOn(
                  UILogicController.MainFrame,
                  Core.Utility.TranslationController.tr("FRM_ERR_DATAS", this),
                  Core.Utility.TranslationController.tr("MSG_ERR_DATAS_INCOMPLETE", this),
                  Core.Utility.TranslationController.tr("BTN_ABORT"),
                  MessageBoxIcon.Warning
                );
                return false;

            }

            // prepare form
            myForm = new FormDispenseWizard();

            // register events 
            myForm.SendChapterChanged += new EventHandler<Core.Utility.EventArgs.IdAndReturnEventArgs>(onChapterChanged);
            myForm.CancelClicked += new EventHandler<EventArgs>(onCancelClicked);
            myForm.SendClickButton += new EventHandler<Core.Utility.EventArgs.IdAndBoolEventArgs>(ClickButtonChanged);
            myForm.Closed += new EventHandler(onWizardClosed);
            // The machine-processing and tool-change handlers are attached on a shared controller.
            // onWizardClosed, or the cleanup in startOperation, must remove exactly this set.
            UILogicController.InstanceRP.MachineProcessing.ProcessFinished += new EventHandler<Core.Utility.EventArgs.IdEventArgs>(onProcessFinished);
            UILogicController.InstanceRP.MachineProcessing.ProcessAborted += new EventHandler<Core.Utility.EventArgs.IdEventArgs>(onProcessAborted);
            UILogicController.InstanceRP.MachineProcessing.RemainingProcessCycle += new EventHandler<Point3DEventArgs>(onRemainingProcessCycle);
            UILogicController.InstanceRP.MachineController.ManualToolChangeActive += new EventHandler<Core.Utility.EventArgs.IdAndBoolEventArgs>(this.onManualToolChangeActive);

            this.myActualChapter = ChapterID.None;
            myCompleteProcessingCycle = 0.0;
            theSectionsAsArrayList = myForm.TheSections;
            // Machine messages are parented to the wizard while it runs, and the main frame takes
            // them back when it closes.
            UILogicController.InstanceRP.MachineController.MessageParent = myForm;

            this.mySelectedToolPathElement = null;
            this.myFirstResult = null;

            UILogicController.InstanceRP.ShowServiceArea = true;

            return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool selectDispensePhase()
        {
            // Keeps the first dispense phase that has a positive processing cycle. Example: with
            // phases A (cycle 0), B (cycle 40) and C (cycle 25), B is chosen. Returns false when
            // no such phase exists.
            this.myCurrentDispensePhase = null;
            MachineProcessDatas theCntrlrProcessDatas = UILogicController.InstanceRP.ProcessDatas;
            theCntrlrProcessDatas.InitializeProcessingDatas();
            IList<GALDELIO.Core.OCC.Common.PhaseDescriptorObject> thePhases = theCntrlrProcessDatas.PhaseModel.GetPhases(true);
            foreach (GALDELIO.Core.OCC.Common.PhaseDescriptorObject aPhase in thePhases)
            {
                if (PhaseCheck.IsDispensePhase(aPhase.Technology))
                {
                    double cycle = theCntrlrProcessDatas.GetProcessingCycle((PhaseID)aPhase.Technology);
                    if (cycle > 0)
                    {
                        if (this.myCurrentDispensePhase == null)
                        {
                            this.myCurrentDispensePhase = aPhase;
                        }
                    }
                }
            }
            return this.myCurrentDispensePhase != null;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onCancelClicked(object theSender, EventArgs theArgs)
        {
            myForm.ProcessingBarAutoTime = false;
            // When pausing succeeds the form is closed, and its Closed event runs onWizardClosed.
            // When pausing fails, the processing flags and auto timing are switched back on and
            // the wizard stays open.
            if (UILogicController.InstanceRP.MachineController.PauseProcessing())
            {
                myForm.IsProcessing = false;
                myNextChapter = ChapterID.AbortWizard;
                myForm.Close();
            }
            else
            {
                myForm.IsProcessing = true;
                myForm.ProcessingBarAutoTime = true;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onWizardClosed(object theSender, EventArgs theArgs)
        {
            // Removes every handler attached in initValues, so a later wizard run does not receive
            // events meant for this one.
            myForm.SendChapterChanged -= new System.EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndReturnEventArgs>(onChapterChanged);
            myForm.CancelClicked -= new EventHandler<EventArgs>(onCancelClicked);
            myForm.SendClickButton -= new System.EventHandler<GALDELIO.Core.Utility.EventArgs.IdAndBoolEventArgs>(ClickButtonChanged);
            myForm.Closed -= new EventHandler(onWizardClosed);
            UILogicController.InstanceRP.MachineProcessing.ProcessFinished -= new EventHandler<Core.Utility.EventArgs.IdEventArgs>(onProcessFinished);
            UILogicController.InstanceRP.MachineProcessing.ProcessAborted -= new EventHandler<Core.Utility.EventArgs.IdEventArgs>(onProcessAborted);
            UILogicController.InstanceRP.MachineProcessing.RemainingProcessCycle -= new EventHandler<Point3DEventArgs>(onRemainingProcessCycle);
            UILogicController.InstanceRP.MachineController.ManualToolChangeActive -= new EventHandler<Core.Utility.EventArgs.IdAndBoolEventArgs>(this.onManualToolChangeActive);
            // Commits a height-profile read that is still running before the wizard releases the
            // machine.
            checkBoardHeightEnd();
            UILogicController.InstanceRP.ShowServiceArea = false;
            UILogicController.InstanceRP.MachineController.MessageParent = UILogicController.MainFrame as FormMainFrame;
            // Commit is the last step, after all handlers are detached and the shared state is
            // restored.
            Commit();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private PhaseTyp getPhaseType(PhaseID thePhaseID)
        {
            PhaseTyp theRet;

            // Data is initialized first if it is invalid. The phase list is then searched in
            // order, and EmptyData is returned when no entry matches the ID.
            if (UILogicController.InstanceRP.ProcessDatas.ProcessingDatasValid == false)
            {
                UILogicController.InstanceRP.ProcessDatas.InitializeProcessingDatas();
            }
            foreach (PhaseInfo aPhaseInfo in UILogicController.InstanceRP.ProcessDatas.PhaseInfos)
            {
                if (aPhaseInfo.PhaseID == thePhaseID)
                {
                    theRet = aPhaseInfo.Typ;
                    return theRet;
                }
            }
            return PhaseTyp.EmptyData;
        }

        /// <summary>
        /// check wizard if process is finished
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onProcessFinished(object theSender, Core.Utility.EventArgs.IdEventArgs theArgs)
        {
            // Moves to the finished page and fills the bar with the full cycle count. Next becomes
            // the next-board button and Cancel becomes Finish.
            myForm.IsProcessing = false;
            myNextChapter = ChapterID.DispenseProcessFinished;
            myForm.SelectAChapter(myNextChapter);
            myForm.ActualSection = SectionID.DispenseProcessFinished;
            myForm.ProcessingBarText = Core.Utility.TranslationController.tr("MSG_BOARD_FINISHED", "GALDELIO.Pritalio.UI.Wizard.OperationBPWizard");
            myForm.ProcessingBarUpdate((int)theArgs.ID, this.myCompleteProcessingCycle, this.myCompleteProcessingCycle);
            myForm.ProcessingBarAutoTime = false;
            myForm.NextButtonEnabled = true;
            myForm.CancelButtonText = Core.Utility.TranslationController.tr("BTN_FINISH");
            myForm.NextButtonText = Core.Utility.TranslationController.tr("BTN_NEXT_BOARD", this);
        }
        /// <summary>
        /// check wizard if process is finished
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onProcessAborted(object theSender, Core.Utility.EventArgs.IdEventArgs theArgs)
        {
            // Like the finished case, except that Next is hidden so no further board can be
            // started. The form is shown again in case a tool change had hidden it.
            myForm.NextButtonEnabled = true;
            myForm.IsProcessing = false;
            myNextChapter = ChapterID.DispenseProcessFinished;
            myForm.SelectAChapter(myNextChapter);
            myForm.NextButtonVisible = false;
            myForm.ActualSection = SectionID.DispenseProcessFinished;
            myForm.ProcessingBarText = Core.Utility.TranslationController.tr("MSG_PROCESSINGABORTED", this);
            myForm.ProcessingBarAutoTime = false;
            myForm.CancelButtonText = Core.Utility.TranslationController.tr("BTN_FINISH");
            myForm.Show();
            myForm.BringToFront();
            myForm.Refresh();
        }

        /// <summary>
        /// received when a new drilling cycle runs; set displayed values
        /// </summary>
        /// <param name="theSender"></param>
        /// <param name="theArgs"></param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onRemainingProcessCycle(Object theSender, Point3DEventArgs theArgs)
        {
            // When the ID is 2.0, X is treated as the remaining cycles. Example: with 120 cycles
            // in the phase and X = 30, the phase bar shows 90 done. For any other ID, X replaces
            // the total and the bar restarts at zero.
            if (theArgs.ID == 2.0)
            {
                int onePhase = (int)(myForm.ProcessingCyclesOfActualPhases - theArgs.X);
                int allPhase = (int)(myCompleteProcessingCycle - theArgs.X);
                myForm.ProcessingBarUpdate((int)theArgs.Y, onePhase, allPhase);
            }
            else
            {
                myCompleteProcessingCycle = theArgs.X;
                myForm.ProcessingBarUpdate(0, 0.0, myCompleteProcessingCycle);
            }
        }
        /// <summary>
        /// if active, wizard must be invisible to prevent miss navigation
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onManualToolChangeActive(object theSender, Core.Utility.EventArgs.IdAndBoolEventArgs theArgs)
        {
            // The form is hidden while a manual tool change is active and shown again when it
            // ends, so the wizard cannot be navigated during the change.
            if (theArgs.State == true)
            {
                myForm.Hide();
            }
            else
            {
                myForm.Show();
                myForm.BringToFront();
            }
        }
    }
    #endregion
}
