//
// CLASS : OperationDispenseWizard
// Desc : operation class for the dispense wizard
//----------------------------------------------------------
using TD.SandDock;

using System;
using System.Collections;
using System.Collections.Generic;

using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines.Alignment;
using GALDELIO.Pritalio.Machines.Machine;
using BaseDescriptorObject = GALDELIO.Core.OCC.Common.BaseDescriptorObject;

namespace GALDELIO.Pritalio.UI.Wizard
{
  using PhaseID = GALDELIO.CPro2DBase.UI.PhaseID;
  using PhaseInfo = GALDELIO.CPro2DBase.UI.PhaseInfo;
  using PhaseTyp = GALDELIO.CPro2DBase.UI.PhaseTyp;

	internal partial class OperationDispenseWizard : OperationBaseWizard
	{
        /// <summary>
        /// To Manage processing status of OperationDispenseWizard.ProcessingCheckBoardHeight
        /// </summary>
        private enum processState : int { startUp = 0, running = 1, inactive = 2 }

        /// <summary>
        /// Runs a step-by-step dispensing wizard for the machine. startOperation checks the machine
        /// connection and prerequisites, picks the dispense phase, opens the machine view and loops
        /// until the process data fits both head working areas; only then is the form shown. Each
        /// chapter change passes through onChapterChanged, which can keep the user on the current
        /// chapter, skip chapters or run blocking work: storing the board height, selecting and
        /// manually centring two toolpath elements, measuring the board height profile, then
        /// starting the dispensing. Machine and topography events drive the form's progress bar.
        /// Handlers attached in initValues are detached in onWizardClosed, which also commits the
        /// operation.
        /// </summary>
        private OperationDispenseToolpath.OperationResult mySelectedToolPathElement;
        /// <summary>
        /// Transformation from the first manual centring; null means the next centring counts as
        /// the first checkpoint, so it is cleared on entering ManualMoveCenter1.
        /// </summary>
        private CAATransformationBuilder myFirstResult;
        /// <summary>
        /// Fiducial (position and diameter) from the first centring, paired with the second
        /// centring's fiducial to build the final alignment.
        /// </summary>
        private FiducialDescription myFirstFiducialDescription;
        /// <summary>
        /// Fiducial count from the first ReadTopography progress event; later events subtract their
        /// remaining count from it to get the number done.
        /// </summary>
        private int myMaxSteps;
        /// <summary>
        /// startUp until the first topography progress event arrives, running after it, inactive
        /// whenever checkBoardHeightStart is not inside its StartOperation call.
        /// </summary>
        private processState myCheckServiceHeightState;
        /// <summary>
        /// First dispense phase with a positive processing cycle, chosen by selectDispensePhase;
        /// used by toolpath selection and by StartProcessing.
        /// </summary>
        private GALDELIO.Core.OCC.Common.PhaseDescriptorObject myCurrentDispensePhase;
        private FormDispenseWizard myForm;
        /// <summary>
        /// Total processing cycle for the bar; set in runDispensing and replaced by remaining-cycle
        /// events whose ID is not 2.
        /// </summary>
        private double myCompleteProcessingCycle;
        private ChapterID myNextChapter;
		#region constructor
    //-------------------------------------------------------
    /// <summary>
    /// Constructor of the operation
    /// </summary>
    public OperationDispenseWizard ()
      : base ((int) OperationID.DispenseProcessWizard)
    {
    } // OperationDispenseWizard
		#endregion
	
		
		#region startOperation
    //-------------------------------------------------------
    /// <summary>
    /// if the operation should be started
    /// </summary>
    protected override void startOperation ()
    {
      // Resets the chapter so the first chapter change starts from None.
      myActualChapter = ChapterID.None;

      // An unconnected machine stops the wizard before any form or handler exists, so Abort alone
      // is enough here.
      MachineLogicController mc = UILogicController.InstanceRP.MachineControllerPritalio;
      if (!mc.IsMachineConnected)
      {
        CProMessageBox.ShowWarningOn ((System.Windows.Forms.Control)UILogicController.MainFrame, TranslationController.tr (WizardText.MessMachineNotConnected, CPro2DBase.UI.UILogicController.Instance2DBase.MachineController.MachineMessages), TranslationController.tr (WizardText.MessMachineNotConnectedTitle));
        Abort ();
        return;
      }

      // initValues creates the form and attaches handlers only after every check passes, so a
      // false result leaves nothing to undo.
      if (!initValues ())
      {
        Abort ();
        return;
      }

			// open the 2D machine view
      TabWindow viewFrame = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;
      // Opens the 2D machine tab if it is closed, otherwise brings the open tab to the front.
      if (!viewFrame.IsOpen)
      {
        viewFrame.Open ((WindowOpenMethod)3);
      }
      else
      {
        viewFrame.Activate ();
      }

      // wait until the board is placed inside the working area
      if (!isPlacementOK ())
      {
        // The form was never shown, so release what initValues attached before leaving.
        ((FormBaseWizard)myForm).SendChapterChanged -= new EventHandler<IdAndReturnEventArgs>(onChapterChanged);
        myForm.CancelClicked -= new EventHandler<System.EventArgs>(onCancelClicked);
        ((FormBaseWizard)myForm).SendClickButton -= new EventHandler<IdAndBoolEventArgs>(this.ClickButtonChanged);
        ((System.Windows.Forms.Form)myForm).Closed -= new EventHandler (onWizardClosed);
        // The service-area display and message parent that initValues changed are restored too, as
        // onWizardClosed does.
        MachineProcessingController processing = UILogicController.InstanceRP.MachineProcessing;
        processing.ProcessFinished -= new EventHandler<IdEventArgs>(onProcessFinished);
        processing.ProcessAborted -= new EventHandler<IdEventArgs>(onProcessAborted);
        processing.RemainingProcessCycle -= new EventHandler<Point3DEventArgs>(onRemainingProcessCycle);
        mc.ManualToolChangeActive -= new EventHandler<IdAndBoolEventArgs>(onManualToolChangeActive);
        UILogicController.InstanceRP.ShowServiceArea = false;
        mc.MachineMessages.ParentForm = (System.Windows.Forms.Control)UILogicController.MainFrame;
        // The form was never shown, so it is disposed here directly.
        myForm.Dispose ();
        Abort ();
        return;
      }

			// show wizard
      ((System.Windows.Forms.Form)myForm).Show (UILogicController.MainFrame as FormMainFrame);
      // Show with an owner is modeless, so startOperation returns while the wizard stays open;
      // later work happens in the event handlers.
      mc.MoveToPause ();
    } // startOperation
		#endregion
		
		
		#region public methods IsValid
		//-------------------------------------------------------
		/// <summary>
		/// adjusts the operation, operation stack and sets up all necessary operations or just simply returns true
		/// </summary>
		/// <param name="theOperationID">id of the operation to check</param>
		/// <returns>true or false</returns>
		public override bool IsValid (int theOperationID)
		{
			// These operations may start while the wizard is active (isPlacementOK starts
			// MaterialParameters, for example); any other ID is left to the base class.
			switch (theOperationID)
			{
				case (int)OperationID.VacuumOnOff:
				case (int)OperationID.Dispense:
				case (int)OperationID.MaterialParameters:
				case (int)OperationID.MaterialPlacement:
					return true;
			}
			return base.IsValid (theOperationID);
		}
		#endregion

		#region private methods


    #region onChapterChanged
    //-------------------------------------------------------
    /// <summary>
    /// chapter have changed
    /// </summary>
    /// <param name="theSender">event sender</param>
    /// <param name="theArgs">event arguments</param>
    private void onChapterChanged (object theSender, IdAndReturnEventArgs theArgs)
    {
      // The form raises this with the requested chapter. The checks below run in a fixed order,
      // and each one may replace nextChapter with the current chapter (the user stays) or advance
      // it. The final value goes through SetChapter and is written back into theArgs.Return for
      // the form to show.
      ChapterID nextChapter = (ChapterID)theArgs.ID;

      // Entering the mount-board chapter resets the Next button text, which the finish handlers
      // change to Finish.
      if (nextChapter == ChapterID.DPMountBoard)
        ((FormBaseWizard)myForm).NextButtonText = TranslationController.tr (WizardText.Next);

      // Leaving the mount-board chapter requires a positive board height; otherwise the user stays
      // on the chapter.
      if (myActualChapter == ChapterID.DPMountBoard)
        nextChapter = checkAndSetServiceArea (nextChapter);

      // Leaving the first selection chapter runs the toolpath selection. On failure nextChapter
      // becomes the current chapter, so the ManualMoveCenter1 check below does not fire.
      if (myActualChapter == ChapterID.SelectDrillToolpath1)
        nextChapter = checkSelectDrillToolpath (nextChapter);

      // Clearing myFirstResult makes centerToDrillManualy treat this centring as the first
      // checkpoint. On success nextChapter++ moves past the centring chapter, which relies on the
      // enum order; on failure the user returns to the first selection.
      if (nextChapter == ChapterID.ManualMoveCenter1)
      {
        myFirstResult = null;
        if (centerToDrillManualy ())
          nextChapter++;
        else
          nextChapter = ChapterID.SelectDrillToolpath1;
      }

      // The second selection uses the same check as the first.
      if (myActualChapter == ChapterID.SelectDrillToolpath2)
        nextChapter = checkSelectDrillToolpath (nextChapter);

      // The second centring keeps myFirstResult, so centerToDrillManualy combines both checkpoints
      // into the dispense alignment.
      if (nextChapter == ChapterID.ManualMoveCenter2)
      {
        if (centerToDrillManualy ())
          nextChapter++;
        else
          nextChapter = ChapterID.SelectDrillToolpath2;
      }

      // The board height profile runs synchronously inside this handler. The chapter is selected
      // and the form refreshed first so it is visible, Next and Cancel are disabled while it runs,
      // and afterwards the chapter is skipped.
      if (nextChapter == ChapterID.BoardHeightProfile)
      {
        ((FormBaseWizard)myForm).SelectAChapter (nextChapter);
        ((System.Windows.Forms.Control)myForm).Refresh ();

        ((FormBaseWizard)myForm).NextButtonEnabled = false;
        ((FormBaseWizard)myForm).CancelButtonEnabled = false;
        checkBoardHeightStart ();
        ((FormBaseWizard)myForm).NextButtonEnabled = true;
        ((FormBaseWizard)myForm).CancelButtonEnabled = true;

        nextChapter++;
      }

      // The cleaning chapter moves the head to the middle of the service area and turns cover
      // monitoring off.
      if (nextChapter == ChapterID.DispenserCleaning)
      {
        MachineLogicController mc = UILogicController.InstanceRP.MachineControllerPritalio;
        mc.MoveToCenterOfServiceArea ();
        mc.CoverMonitoring = false;
      }

      // The drop-size chapter is always skipped.
      if (nextChapter == ChapterID.CheckDropSize)
        nextChapter++;

      // Locks navigation and relabels Cancel as Abort before dispensing starts. runDispensing only
      // starts the process; its end arrives through onProcessFinished or onProcessAborted.
      if (nextChapter == ChapterID.ProcessDispensing)
      {
        ((FormBaseWizard)myForm).NextButtonEnabled = false;
        ((FormBaseWizard)myForm).CancelButtonText = TranslationController.tr (WizardText.Abort);
        ((FormBaseWizard)myForm).MouseClickAllowed = false;
        runDispensing ();
      }

      // Leaving the finished chapter unlocks mouse clicks and sets the Close and Finish labels.
      if (myActualChapter == ChapterID.DispenseProcessFinished)
      {
        ((FormBaseWizard)myForm).MouseClickAllowed = true;
        ((FormBaseWizard)myForm).CancelButtonText = TranslationController.tr (WizardText.Close);
        ((FormBaseWizard)myForm).NextButtonText = TranslationController.tr (WizardText.Finish, this);
      }

      // current chapter -> give back the changed one
      nextChapter = SetChapter (nextChapter);
      theArgs.Return = (int)nextChapter;
    } // onChapterChanged
    #endregion

		#region checkAndSetServiceArea
		//-------------------------------------------------------
    private ChapterID checkAndSetServiceArea (ChapterID theChapter)
    {
      // The height comes from the form; the value is stored as material thickness only if it
      // passes the check below.
      double boardHeight = myForm.BoardHeight;

      // The negated comparison also rejects NaN along with zero and negatives; returning
      // myActualChapter keeps the user on the mount-board chapter.
      if (!(boardHeight > 0))
      {
        CProMessageBox.ShowErrorOn ((System.Windows.Forms.Control)myForm, TranslationController.tr (WizardText.MessIncludeBoardHeight, this), TranslationController.tr (WizardText.MessAbortWizard, this));

        return myActualChapter;
      }

      // An accepted height, say 1.6, becomes MaterialThickness_mm in the machine settings.
      PritalioController mc = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
      mc.PritalioSettings.Material.MaterialThickness_mm = boardHeight;

			return theChapter;
    } // checkAndSetServiceArea
		#endregion
		
		#region checkBoardHeightStart
		//-------------------------------------------------------
    private void checkBoardHeightStart ()
    {
			((FormBaseWizard)myForm).ActualSection = SectionID.BoardHeightProfile;
      // startUp lets the first progress event set the bar's maximum. The handler is detached and
      // the state set to inactive right after StartOperation returns, so progress reaches the bar
      // only during that call.
      myCheckServiceHeightState = processState.startUp;

      OperationReadTopography operation = UILogicController.OperationStack.GetOperation ((int)OperationID.ReadTopography) as OperationReadTopography;
			// Arguments passed as shown; the meaning of the mode lies in OperationReadTopography.
			operation.SetMode(true, OperationReadTopography.Area.NextPhase);
      operation.AlignmentProgress += new EventHandler<AlignmentProgressArgs>(onReadTopography_AlignmentProgress);

      UILogicController.OperationStack.StartOperation ((int)OperationID.ReadTopography);

			operation.AlignmentProgress -= new EventHandler<AlignmentProgressArgs>(onReadTopography_AlignmentProgress);
      myCheckServiceHeightState = processState.inactive;
    } // checkBoardHeightStart
		#endregion

    #region checkBoardHeightEnd
    //-------------------------------------------------------
    private void checkBoardHeightEnd ()
    {
      // Called when the wizard closes; a state other than inactive means the topography read is
      // still under way, so that operation is committed.
      if (myCheckServiceHeightState != processState.inactive)
      {
        // operation could not be stopped
        OperationReadTopography operation = UILogicController.OperationStack.GetOperation ((int)OperationID.ReadTopography) as OperationReadTopography;
        operation.Commit ();
      }
      
			myCheckServiceHeightState = processState.inactive;
    } // checkBoardHeightEnd
    #endregion

		#region onReadTopography_AlignmentProgress
		//-------------------------------------------------------
		private void onReadTopography_AlignmentProgress(object theSender, AlignmentProgressArgs theArgs)
		{
			switch (myCheckServiceHeightState)
			{
				// The first event gives the total: with 12 fiducials left, myMaxSteps becomes 12
				// and the bar starts at 0.
				case processState.startUp:
					this.myMaxSteps = theArgs.FiducialsLeft;
					((FormBaseWizard)myForm).ProcessingCyclesOfAllPhases = myMaxSteps;
					((FormBaseWizard)myForm).ProcessingCyclesOfActualPhases = myMaxSteps;
					((FormBaseWizard)myForm).ProcessingBarUpdate(theArgs.FiducialsLeft, 0, 0);
					myCheckServiceHeightState = processState.running;
					return;

				default:
					// A later event with 9 left gives 12 - 9 = 3 done, which is passed for all
					// three bar values.
					int fidsDone = myMaxSteps - theArgs.FiducialsLeft;
					((FormBaseWizard)myForm).ProcessingBarUpdate(fidsDone, fidsDone, fidsDone);
					break;
			}
		} // onReadTopography_AlignmentProgress
		#endregion

		#region checkSelectDrillToolpath
		//-------------------------------------------------------
		private ChapterID checkSelectDrillToolpath (ChapterID theChapter)
		{
			// The mouse mover is switched off during toolpath selection and set back to its
			// previous value afterwards.
			MachineLogicController mc = UILogicController.InstanceRP.MachineControllerPritalio;
			bool mouseMoverActive = mc.MouseMoverActive;
			mc.MouseMoverActive = false;

			UILogicController.OperationStack.StartOperation ((int)OperationID.DispenseToolpath, myCurrentDispensePhase);
			// Blocks here, keeping messages pumped, until the user confirms the info box. Only
			// then is the toolpath operation committed and its Result read.
			minimizeWizard(TranslationController.tr(WizardText.WaitForSelectToolpathTitle, "GALDELIO.Pritalio.UI.Wizard.WizardText"));

			OperationDispenseToolpath operation = UILogicController.OperationStack.GetOperation ((int)OperationID.DispenseToolpath) as OperationDispenseToolpath;
			operation.Commit ();
			mySelectedToolPathElement = operation.Result;

			restoreWizard();
			mc.MouseMoverActive = mouseMoverActive;

			// A valid element lets the requested chapter through; otherwise an error is shown and
			// the user stays on the selection chapter.
			if (mySelectedToolPathElement != null && mySelectedToolPathElement.isValid ())
				return theChapter;

			CProMessageBox.ShowDialogOn((System.Windows.Forms.Control)myForm, TranslationController.tr(WizardText.WaitForSelectToolpathErrorTitle, this), TranslationController.tr(WizardText.WaitForSelectToolpathError, this), TranslationController.tr(WizardText.WaitForSelectToolpathErrorHead), System.Windows.Forms.MessageBoxIcon.Hand);
			return myActualChapter;
		} // checkSelectDrillToolpath
		#endregion

		#region centerToDrillManualy
		//-------------------------------------------------------
    /// <summary>
    /// center to the selected toolpath element
    /// </summary>
    private bool centerToDrillManualy ()
    {
			// The wizard is hidden during centring; the outer finally shows it again on every exit
			// path.
			hideWizard();

			try
			{
				CPro2DBase.UI.MachineProcessDatas uiProcessDatas = UILogicController.InstanceRP.ProcessDatas; 
				PhaseDescriptorObject theFirstPhase = null; // the first dispense phase
				// Takes the first dispense phase in phase order without checking its processing
				// cycle, unlike selectDispensePhase. It decides the mirrored side and the phase
				// selected in the positioning view.
				IList<PhaseDescriptorObject> myPhases = uiProcessDatas.PhaseModel.GetPhases(true);
				foreach (PhaseDescriptorObject myPhase in myPhases)
				{
					if (PhaseCheck.IsDispensePhase(myPhase.Technology))
					{
						theFirstPhase = myPhase;
						break;
					}
				}

				if (theFirstPhase == null)
				{
					restoreWizard();
					return false;
				}

				MachineLogicController mc = UILogicController.InstanceRP.MachineControllerPritalio;
				PritalioController mcp = mc.Pritalio;

				// we have to have fiducial values to do this, in this case we take them from the settings
				SpiralSearchParameters spiralParameter = new SpiralSearchParameters(0.1, false, 0.0, 10.0, true);
				if ((mcp != null) && (mcp.Camera != null) && (mcp.Camera.SpiralFiducialSearchController != null) && (mcp.Camera.SpiralFiducialSearchController.Parameters != null))
					spiralParameter = mcp.Camera.SpiralFiducialSearchController.Parameters;
				if (OperationAlignment.IsAlignmentSet())
					MachineLogicController.forwardAlignmentParameters(spiralParameter);

				// create alignment controller
				CAATransformationBuilder myResult = null;
				// The machine controller handles manual-centring requests. The search area is set
				// to 0.1 mm with manual centring as fallback, and ForceManualCentering is forced
				// on so the user always centres by hand; the inner finally restores its previous
				// value.
				AlignmentWithSpiralSearch align = new AlignmentWithSpiralSearch(mcp, spiralParameter);
				align.ManualCenteringNeeded += new EventHandler<ManualCenteringNeededEventArgs>(mc.onAlignment_ManualCenteringNeeded);
				align.SpiralSearchParams.AreaLength_mm = 0.1;
				align.SpiralSearchParams.ManualCenteringIfNotFound = true;

				bool manualCentering = align.SpiralSearchParams.ForceManualCentering;
				align.SpiralSearchParams.ForceManualCentering = true;

				List<FiducialDescription> myNewList = new List<FiducialDescription>();

				try
				{
					OperationDispenseToolpath operation = UILogicController.OperationStack.GetOperation((int)OperationID.DispenseToolpath) as OperationDispenseToolpath;
					if (operation == null)
						restoreWizard();

					if (mySelectedToolPathElement == null || !mySelectedToolPathElement.isValid())
					{
						CProMessageBox.ShowErrorOn((System.Windows.Forms.Control)UILogicController.MainFrame, Properties.Resources.passnumberchange, Properties.Resources.DispensingPass);
						restoreWizard();
						return false;
					}

					// The selected element's location and diameter form the single fiducial to
					// centre on.
					myNewList.Add(new FiducialDescription(mySelectedToolPathElement.ElementLocation, mySelectedToolPathElement.Diameter));

					ViewFramePositioning positioning = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
					if (theFirstPhase != null && positioning != null)
						positioning.SetSelectedPhase(((BaseDescriptorObject)theFirstPhase).ID);

					UILogicController.InstanceRP.MachiningDisplay.UpdateProcessedPresentation();

					#region center to fiducials
					// myFirstResult is null in the first centring and holds the earlier
					// transformation in the second. A status other than COMPLETE, or no
					// transformation, ends with false.
					Result result = align.CalculateTranslateScaleRotateAlignment(myNewList, myFirstResult, out myResult);
					
					if (result != Result.COMPLETE || myResult == null)
						return false;
					#endregion center to fiducials
				}
				finally
				{
					align.SpiralSearchParams.ForceManualCentering = manualCentering;
				}

				// Processing data is initialised again after centring.
				uiProcessDatas.InitializeProcessingDatas();

				#region save checkpoint 
				// The first centring only stores its transformation and fiducial; the second one
				// continues below.
				if (myFirstResult == null)
				{
					myFirstResult = myResult;
					myFirstFiducialDescription = myNewList[0];
					return myResult != null;
				}

				#region transform the saved coordinates to current system
				// Each checkpoint is passed through the transformation from its own centring: the
				// stored fiducial through myFirstResult, the new one through myResult. This fills
				// in their XNew/YNew values.
				CAADataPoint checkPointCenter = new CAADataPoint(myFirstFiducialDescription.Position_mm);
				double x = checkPointCenter.X_mm;
				double y = checkPointCenter.Y_mm;
				double xnew = checkPointCenter.XNew_mm;
				double ynew = checkPointCenter.YNew_mm;
				myFirstResult.Transform(ref x, ref y, ref xnew, ref ynew);
				checkPointCenter.XNew_mm = xnew;
				checkPointCenter.YNew_mm = ynew;

				CAADataPoint checkPointFiducial = new CAADataPoint(myNewList[0].Position_mm);
				x = checkPointFiducial.X_mm;
				y = checkPointFiducial.Y_mm;
				xnew = checkPointFiducial.XNew_mm;
				ynew = checkPointFiducial.YNew_mm;
				myResult.Transform(ref x, ref y, ref xnew, ref ynew);
				checkPointFiducial.XNew_mm = xnew;
				checkPointFiducial.YNew_mm = ynew;
				#endregion

				CAATransformationBuilder alignment = null;
				// Builds a translate-rotate-scale alignment from the two point pairs. It is stored
				// under DispenseBottom when the first dispense phase is mirrored, otherwise under
				// DispenseTop.
				GALDELIO.Core.CAAManager.AlignmentCreation.AlignmentCreator.CreateTranslateRotateScale(new List<ICAADataPoint>() { checkPointCenter, checkPointFiducial }, out alignment);

				if (alignment != null)
				{
					if (theFirstPhase.IsMirrored)
						mc.myAlignments[GALDELIO.Pritalio.UI.PhaseID.DispenseBottom] = alignment;
					else
						mc.myAlignments[GALDELIO.Pritalio.UI.PhaseID.DispenseTop] = alignment;

					return true;
				}

				// No alignment could be built from the two checkpoints, so an error is shown and
				// false returned.
				CProMessageBox.ShowErrorOn((System.Windows.Forms.Control)UILogicController.MainFrame, TranslationController.tr(WizardText.MessAlignment, this), TranslationController.tr(WizardText.MessAbortWizard, this));
				return false;
				#endregion save checkpoint
			}
			finally
			{
				restoreWizard();
			}
    } // centerToDrillManualy
    #endregion

		#region runDispensing
		//-------------------------------------------------------
    /// <summary>
    /// start of the real dispensing
    /// </summary>
    private void runDispensing ()
    {
      // Without a dispense phase it returns before touching the form or the machine.
      if (myCurrentDispensePhase == null)
        return;

      MachineLogicController mc = UILogicController.InstanceRP.MachineControllerPritalio;
      ((FormBaseWizard)myForm).ActualSection = SectionID.ProcessDispensing;

      // calculate the processing cycles of the selected phase
      double maxSeconds = UILogicController.InstanceRP.ProcessDatas.GetProcessingCycle(myCurrentDispensePhase.Technology);
      ((FormBaseWizard)myForm).ProcessingCyclesOfAllPhases = maxSeconds;
      ((FormBaseWizard)myForm).ProcessingCyclesOfActualPhases = maxSeconds;
      myCompleteProcessingCycle = maxSeconds;

      ((FormBaseWizard)myForm).ProcessingBarUpdate ((int)maxSeconds, 0, 0);
      ((FormBaseWizard)myForm).ProcessingBarAutoTime = true;
      ((System.Windows.Forms.Control)myForm).Refresh ();

      // start processing
      myForm.IsProcessing = true;
      // Starts the dispensing task and returns; progress and the end arrive as events registered
      // in initValues.
      mc.StartProcessing (ProcessTask.ProcessDispensing, myCurrentDispensePhase);
		}	// runDispensing
		#endregion

		#region minimizeWizard & hideWizard & restoreWizard
		//-------------------------------------------------------
    private void minimizeWizard (string theInfo)
    {
			((System.Windows.Forms.Control)myForm).Hide();

			// A modeless info box replaces the hidden wizard so the user can work in the main
			// window during toolpath selection.
			CProMessageBox f = new CProMessageBox();
			f.MessageIcon = Icons.Wizard4;
			f.HeaderText = TranslationController.tr(WizardText.WaitForSelectToolpathHead, "GALDELIO.Pritalio.UI.Wizard.WizardText");
			f.InfoText = theInfo;
			f.UpdateButtonText(CProStdButton.Ok, TranslationController.tr(WizardText.Ok));
			f.UpdateButtons(CProStdButton.Ok);
			f.Show((System.Windows.Forms.IWin32Window)UILogicController.MainFrame);
			
			FormMainFrame mainFrame = UILogicController.MainFrame as FormMainFrame;
			// The box is placed at the lower-left of the main frame using its margins. For
			// example, frame at (100, 50), client height 800, box height 150, margins 3: the
			// location is (103, 50 + 800 - 150 - 3) = (103, 697).
			System.Drawing.Point loc = new System.Drawing.Point(mainFrame.Location.X, mainFrame.Location.Y);
			loc.X = loc.X + f.Margin.Left;
			loc.Y = loc.Y + (mainFrame.ClientRectangle.Size.Height - f.Height - f.Margin.Bottom);
			f.Location = loc;
			f.BringToFront();

			// Clearing DialogResult and polling it every 250 ms with DoEvents blocks the caller
			// while the UI stays responsive; the loop ends once the user closes the box with a
			// result.
			f.DialogResult = System.Windows.Forms.DialogResult.None;
			while (f.DialogResult == System.Windows.Forms.DialogResult.None)
			{
				System.Windows.Forms.Application.DoEvents();
				System.Threading.Thread.Sleep(250);
			}

			f.Close();
			f.Dispose();
		}

    private void hideWizard ()
    {
      ((System.Windows.Forms.Control)myForm).Hide();
    }

    private void restoreWizard ()
    {
      ((System.Windows.Forms.Control)myForm).Show();
      ((System.Windows.Forms.Control)myForm).BringToFront();
      ((System.Windows.Forms.Control)myForm).Refresh();
		}
		#endregion
		
		#region isPlacementOK
    //-------------------------------------------------------
    /// <summary>
    /// is the placement of the board inside the workarea ?
    /// if not give a message and a  retry and cancel button
    /// wait until correct or break by cancel
    /// </summary>
    private bool isPlacementOK ()
    {
			// Fills in the dispenser and camera head working areas; if either query fails, an
			// error is shown and false returned.
			Rect2D dispenserArea = default(Rect2D);
			Rect2D cameraArea = default(Rect2D);

      PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
			if (pritalioController.Head.GetWorkingArea(HeadTypes.DispenserHead, out dispenserArea) != Result.COMPLETE)
			{
				CProMessageBox.ShowErrorOn((System.Windows.Forms.Control)UILogicController.MainFrame, TranslationController.tr(WizardText.MessDispenserWorkingArea, this), TranslationController.tr(WizardText.MessDispenserWorkingAreaTitle, this));
				return false;
			}

			if (pritalioController.Head.GetWorkingArea(HeadTypes.MulticamHead, out cameraArea) != Result.COMPLETE)
			{
				CProMessageBox.ShowErrorOn((System.Windows.Forms.Control)UILogicController.MainFrame, TranslationController.tr(WizardText.MessCameraWorkingArea, this), TranslationController.tr(WizardText.MessCameraWorkingAreaTitle, this));
				return false;
			}

      CPro2DBase.UI.MachineProcessDatas myProcessDatas = UILogicController.InstanceRP.ProcessDatas;
			// The DispenseTop process data must lie inside both areas. Retry opens
			// MaterialParameters so the user can fix the placement and then checks again; any
			// other answer returns false.
			while (!myProcessDatas.AreProcessDataInArea(PhaseID.DispenseTop, dispenserArea) || !myProcessDatas.AreProcessDataInArea(PhaseID.DispenseTop, cameraArea))
			{
				System.Windows.Forms.DialogResult answer = CProMessageBox.ShowDialogOn((System.Windows.Forms.Control)UILogicController.MainFrame, TranslationController.tr(Properties.Resources.ToolPathProcessAndboardAreaNotSimilar, this), TranslationController.tr(Properties.Resources.FailTheSafetyChecksPlsConfirmOrAbrt, this), System.Windows.Forms.MessageBoxButtons.RetryCancel, System.Windows.Forms.MessageBoxIcon.Exclamation);
				if (answer != System.Windows.Forms.DialogResult.Retry)
					return false;

				UILogicController.OperationStack.StartOperation ((int)OperationID.MaterialParameters);
			}
			return true;
		} // isPlacementOK
		#endregion

		#region initValues
    //-------------------------------------------------------
    /// <summary>
    /// initVariables
    /// </summary>
    /// <returns></returns>
    private bool initValues ()
    {
      PritalioController pc = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;

      // Requires dispenser settings with a valid XY offset and a service-area topography with at
      // least one transformation.
      if (pc.PritalioSettings.Dispenser == null
        || !pc.PritalioSettings.Dispenser.CurrentOffsetXY_mmValid
        || pc.Dispenser.Topography_ServiceArea == null
        || pc.Dispenser.Topography_ServiceArea.Transformations == null
        || pc.Dispenser.Topography_ServiceArea.Transformations.Count < 1)
      {
        CProMessageBox.ShowDialogOn ((System.Windows.Forms.Control)UILogicController.MainFrame, TranslationController.tr (WizardText.MessPreparativWorksTitle, this), TranslationController.tr (WizardText.MessPreparativWorks, this), TranslationController.tr (WizardText.MessPreparativWorksHead), System.Windows.Forms.MessageBoxIcon.Exclamation);
        return false;
      }

      CPro2DBase.UI.MachineProcessDatas mpd = UILogicController.InstanceRP.ProcessDatas;
      // The processing data is initialised before its validity is checked.
      mpd.InitializeProcessingDatas ();

      if (!mpd.ProcessingDatasValid)
      {
        CProMessageBox.ShowDialogOn ((System.Windows.Forms.Control)UILogicController.MainFrame, TranslationController.tr (WizardText.MessMaterialDefinitionTitle, this), TranslationController.tr (WizardText.MessMaterialDefinition, this), TranslationController.tr (WizardText.MessMaterialDefinitionHead), System.Windows.Forms.MessageBoxIcon.Exclamation);
        return false;
      }

      // Needs a usable drilling phase (plated or unplated), existing topography data and a usable
      // dispense phase (top or bottom).
      if ((!mpd.IsPhaseUsable (PhaseID.DrillingPlated) && !mpd.IsPhaseUsable (PhaseID.DrillingUnplated))
        || !mpd.IsReadTopographyExisting
        || (!mpd.IsPhaseUsable (PhaseID.DispenseTop) && !mpd.IsPhaseUsable (PhaseID.DispenseBottom)))
      {
        CProMessageBox.ShowDialogOn ((System.Windows.Forms.Control)UILogicController.MainFrame, TranslationController.tr (WizardText.MessOnePassBeforeDispenseTitle, this), TranslationController.tr (WizardText.MessOnePassBeforeDispense, this), TranslationController.tr (WizardText.MessOnePassBeforeDispenseHead), System.Windows.Forms.MessageBoxIcon.Exclamation);
        return false;
      }

      // Fails if no dispense phase has a positive processing cycle.
      if (!selectDispensePhase ())
      {
        CProMessageBox.ShowDialogOn ((System.Windows.Forms.Control)UILogicController.MainFrame, TranslationController.tr (WizardText.MessNothingDispensedTitle, this), TranslationController.tr (WizardText.MessNothingDispensed, this), TranslationController.tr (WizardText.MessNothingDispensedHead), System.Windows.Forms.MessageBoxIcon.Exclamation);
        return false;
      }

			#region add eventhandler
      // The form and every handler are created only after all checks pass; onWizardClosed detaches
      // the same set.
      myForm = new FormDispenseWizard ();
      ((FormBaseWizard)myForm).SendChapterChanged += new EventHandler<IdAndReturnEventArgs>(onChapterChanged);
      myForm.CancelClicked += new EventHandler<System.EventArgs>(onCancelClicked);
      ((FormBaseWizard)myForm).SendClickButton += new EventHandler<IdAndBoolEventArgs>(this.ClickButtonChanged);
			// add form closed handler for security after abort reasons
      ((System.Windows.Forms.Form)myForm).Closed += new EventHandler (onWizardClosed);

      MachineProcessingController processing = UILogicController.InstanceRP.MachineProcessing;
      processing.ProcessFinished += new EventHandler<IdEventArgs>(onProcessFinished);
      processing.ProcessAborted += new EventHandler<IdEventArgs>(onProcessAborted);
      processing.RemainingProcessCycle += new EventHandler<Point3DEventArgs>(onRemainingProcessCycle);

      MachineLogicController mc = UILogicController.InstanceRP.MachineControllerPritalio;
      mc.ManualToolChangeActive += new EventHandler<IdAndBoolEventArgs>(onManualToolChangeActive);
			#endregion add eventhandler

      // Resets state from any earlier run so that toolpath selection and centring start fresh.
      myActualChapter = ChapterID.None;
			myCompleteProcessingCycle = 0;
			theSectionsAsArrayList = ((FormBaseWizard)myForm).TheSections;
      // Machine messages are parented to the wizard while it is open; this is restored when it
      // closes.
      mc.MachineMessages.ParentForm = (System.Windows.Forms.Control)myForm;
      mySelectedToolPathElement = null;
      myFirstResult = null;

			// all wizard -> serviceArea turned on
      UILogicController.InstanceRP.ShowServiceArea = true;

			return true;
		} // initValues
		#endregion

		#region selectDispensePhase
		private bool selectDispensePhase ()
    {
			// Cleared first, so a failed search leaves no earlier phase behind.
			myCurrentDispensePhase = null;

			CPro2DBase.UI.MachineProcessDatas mpd = UILogicController.InstanceRP.ProcessDatas;
			mpd.InitializeProcessingDatas();

			IList<PhaseDescriptorObject> myPhases = mpd.PhaseModel.GetPhases(true);
			// Picks the first dispense phase, in phase order, whose processing cycle is above
			// zero; phases with a zero cycle are passed over.
			foreach (PhaseDescriptorObject myPhase in myPhases)
			{
				if (PhaseCheck.IsDispensePhase(myPhase.Technology))
				{
					if (mpd.GetProcessingCycle(myPhase.Technology) > 0)
					{
						myCurrentDispensePhase = myPhase;
						break;
					}
				}
			}

      return myCurrentDispensePhase != null;
    } // selectDispensePhase
		#endregion

		#region OnCancelClicked
		//-------------------------------------------------------
		private void onCancelClicked (object theSender, System.EventArgs theArgs)
    {
      ((FormBaseWizard)myForm).ProcessingBarAutoTime = false;

      // The bar timer is stopped while pausing is requested. If pausing succeeds the form closes,
      // which runs onWizardClosed; otherwise processing continues and the timer restarts.
      if (UILogicController.InstanceRP.MachineControllerPritalio.PauseProcessing ())
      {
        myForm.IsProcessing = false;
        myNextChapter = ChapterID.AbortWizard;
        ((System.Windows.Forms.Form)myForm).Close ();
      }
      else
      {
        myForm.IsProcessing = true;
        ((FormBaseWizard)myForm).ProcessingBarAutoTime = true;
      }
    } // onCancelClicked
		#endregion
		
		#region OnWizardClosed
		//-------------------------------------------------------
		private void onWizardClosed(object theSender, System.EventArgs theArgs)
    {
      ((FormBaseWizard)myForm).SendChapterChanged -= new EventHandler<IdAndReturnEventArgs>(onChapterChanged);
			// Detaching with new delegates works because delegate equality compares target and
			// method. The set matches what initValues attached.
			myForm.CancelClicked -= new EventHandler<System.EventArgs>(onCancelClicked);
			((FormBaseWizard)myForm).SendClickButton -= new EventHandler<IdAndBoolEventArgs>(this.ClickButtonChanged);
			((System.Windows.Forms.Form)myForm).Closed -= new EventHandler (onWizardClosed);

			MachineProcessingController processing = UILogicController.InstanceRP.MachineProcessing;
			processing.ProcessFinished -= new EventHandler<IdEventArgs>(onProcessFinished);
			processing.ProcessAborted -= new EventHandler<IdEventArgs>(onProcessAborted);
			processing.RemainingProcessCycle -= new EventHandler<Point3DEventArgs>(onRemainingProcessCycle);

			MachineLogicController mc = UILogicController.InstanceRP.MachineControllerPritalio;
			mc.ManualToolChangeActive -= new EventHandler<IdAndBoolEventArgs>(onManualToolChangeActive);

			// Ends a topography read that is still open, then restores the service area and
			// message parent before committing.
			checkBoardHeightEnd();
			UILogicController.InstanceRP.ShowServiceArea = false;
			mc.MachineMessages.ParentForm = (System.Windows.Forms.Control)UILogicController.MainFrame;

			Commit();
		}
		#endregion

		#region getPhaseType
		//-------------------------------------------------------
		private PhaseTyp getPhaseType (PhaseID thePhaseID)
    {
			// Initialises the data only if it is invalid, then returns the Typ of the first
			// PhaseInfo with this ID, or EmptyData if none matches.
			CPro2DBase.UI.MachineProcessDatas mpd = UILogicController.InstanceRP.ProcessDatas;

			if (!mpd.ProcessingDatasValid)
				mpd.InitializeProcessingDatas();

			foreach (PhaseInfo phase in mpd.PhaseInfos)
			{
				if (phase.PhaseID == thePhaseID)
					return phase.Typ;
			}

			return PhaseTyp.EmptyData;
		}
		#endregion
		
		#region OnProcessFinished
		//-------------------------------------------------------
		private void onProcessFinished(object theSender, IdEventArgs theArgs)
		{
			// Jumps the form to the finished chapter, shows a full bar using
			// myCompleteProcessingCycle for both totals, and relabels the buttons Close and
			// Finish.
			myForm.IsProcessing = false;
			myNextChapter = ChapterID.DispenseProcessFinished;
			((FormBaseWizard)myForm).SelectAChapter(myNextChapter);

			((FormBaseWizard)myForm).ActualSection = SectionID.DispenseProcessFinished;
			((FormBaseWizard)myForm).ProcessingBarText = TranslationController.tr (WizardText.Ok, "GALDELIO.Pritalio.UI.Wizard.OperationBPWizard");
			((FormBaseWizard)myForm).ProcessingBarUpdate(theArgs.ID, myCompleteProcessingCycle, myCompleteProcessingCycle);
			((FormBaseWizard)myForm).ProcessingBarAutoTime = false;

			((FormBaseWizard)myForm).NextButtonEnabled = true;
			((FormBaseWizard)myForm).CancelButtonText = TranslationController.tr (WizardText.Close);
			((FormBaseWizard)myForm).NextButtonText = TranslationController.tr (WizardText.Finish, this);
		}
		#endregion
		
		#region OnProcessAborted
		//-------------------------------------------------------
		private void onProcessAborted(object theSender, IdEventArgs theArgs)
		{
			((FormBaseWizard)myForm).NextButtonEnabled = true;
			// Jumps to the finished chapter as well, but hides Next and shows the aborted text.
			// The form is shown again in case a tool change had hidden it.
			myForm.IsProcessing = false;
			myNextChapter = ChapterID.DispenseProcessFinished;
			((FormBaseWizard)myForm).SelectAChapter(myNextChapter);
			((FormBaseWizard)myForm).NextButtonVisible = false;

			((FormBaseWizard)myForm).ActualSection = SectionID.DispenseProcessFinished;
			((FormBaseWizard)myForm).ProcessingBarText = TranslationController.tr("dispenseprocessaborted", this);
			((FormBaseWizard)myForm).ProcessingBarAutoTime = false;
			((FormBaseWizard)myForm).CancelButtonText = TranslationController.tr (WizardText.Close);

			((System.Windows.Forms.Control)myForm).Show();
			((System.Windows.Forms.Control)myForm).BringToFront();
			((System.Windows.Forms.Control)myForm).Refresh();
		}
		#endregion

		#region OnRemainingProcessCycle
		//-------------------------------------------------------
		private void onRemainingProcessCycle (object theSender, Point3DEventArgs theArgs)
    {
			// For ID 2, X is the remaining cycle: with a total of 120 and X = 45, 75 is done. Y is
			// passed as the bar's first value. Any other ID gives a new total in X and resets the
			// bar.
			if (theArgs.ID == 2)
			{
				int cyclesDone = (int)(((FormBaseWizard)myForm).ProcessingCyclesOfActualPhases - theArgs.X);
				int totalCyclesDone = (int)(myCompleteProcessingCycle - theArgs.X);
				((FormBaseWizard)myForm).ProcessingBarUpdate ((int)theArgs.Y, cyclesDone, totalCyclesDone);
			}
			else
			{
				myCompleteProcessingCycle = theArgs.X;
				((FormBaseWizard)myForm).ProcessingBarUpdate (0, 0, myCompleteProcessingCycle);
			}
		}
		#endregion

		#region OnManualToolChange
		//-------------------------------------------------------
		private void onManualToolChangeActive (object theSender, IdAndBoolEventArgs theArgs)
		{
			// The wizard is hidden while a manual tool change is active and shown again when it
			// ends.
			if (theArgs.State)
				hideWizard();
			else
			{
				((System.Windows.Forms.Control)myForm).Show();
				((System.Windows.Forms.Control)myForm).BringToFront();
			}
		}
		#endregion
		#endregion private methods
	}
}
