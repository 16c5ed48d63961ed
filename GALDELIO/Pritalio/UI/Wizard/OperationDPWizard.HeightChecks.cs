using System;
using System.Threading;
using System.Windows.Forms;
using System.Drawing;
using GALDELIO.Core.UI;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.Alignment;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;

namespace GALDELIO.Pritalio.UI.Wizard
{
	/// <summary>
	/// Operation to initialize the dispenser for 2D processing
	/// </summary>
	internal class OperationDPWizard : OperationBaseWizard
	{
		#region Construction
		/// <summary>
		/// Construction operation
		/// </summary>
		public OperationDPWizard() : 
			base(OperationId)
		{}

		/// <summary>
		/// Startup operation
		/// </summary>
		protected override void startOperation()
		{
			// With no chapter active yet, every first chapter change counts as moving forward.
			this.myActualChapter = ChapterID.None;

			if (!UILogicController.InstanceRP.MachineController.IsMachineConnected)
			{
				CProMessageBox.ShowWarningOn(UILogicController.MainFrame,
											 TranslationController.tr("ERR_MACHINE", "GALDELIO.Pritalio.UI.MachineMessages"),
											 TranslationController.tr("MSG_ERR_NO_MACHINE"));
				// With no machine connected the wizard aborts before any form is created or any
				// event is subscribed.
				this.Abort();
				return;
			}

			if (!this.initValues())
			{
				this.Abort();
				return;
			}

			GALDELIO.Core.UI.View3D.TabWindow vframe2DMachine = (UILogicController.MainFrame as FormMainFrame).ViewFrame2DMachine;
			if (!vframe2DMachine.IsOpen)
			{
				// The wizard works in the 2D machine view, so that view is opened or brought to
				// the front before the form is shown.
				vframe2DMachine.Open(TD.SandDock.WindowOpenMethod.OnScreenActivate);
			}
			else
			{
				vframe2DMachine.Activate();
			}

			this.myForm.Show(UILogicController.MainFrame as FormMainFrame);
		}
		#endregion

		#region Chapter handling
		/// <summary>
		/// Ändert den aktiven Abschnitt, startet oder beendet ggf. Messungen
		/// </summary>
		/// <param name="sender">Event Trigger</param>
		/// <param name="theArgs">Argument für den aktiven Abschnitt</param>
		private void onChapterChanged(object sender, IdAndReturnEventArgs theArgs)
		{
			ChapterID cur_chapter = (ChapterID)theArgs.ID;

			// A tip height check that is still running is committed as it ends; its measured
			// height is kept only when moving forward.
			checkTipHeightEnd(cur_chapter > myActualChapter);

			// Skip the dispenser camera offset chapter when moving backwards.
			if (myClickButton == ButtonID.Previous && cur_chapter == ChapterID.DispenserCameraOffset)
			{
				// Moving back from the step after the camera offset lands one chapter earlier, so
				// the offset measurement does not run again; this relies on the chapter IDs being
				// consecutive.
				cur_chapter -= 1;
			}

			if (cur_chapter == ChapterID.DPWStartUp)
			{
				myForm.SelectAChapter(ChapterID.DPWStartUp);
				myForm.Refresh();
			}

			if (cur_chapter == ChapterID.MountDispenser)
			{
				// Any tool in the spindle is removed before the dispenser is mounted.
				removeTool();
			}

			if (cur_chapter == ChapterID.DefineServiceArea)
			{
				UILogicController.InstanceRP.MachineController.MoveToPause();
			}

			if (this.myActualChapter == ChapterID.MountDispenser && cur_chapter > myActualChapter && !this.isDispenserMounted)
			{
				// Moving forward is refused while no dispenser is detected; returning the current
				// chapter keeps the wizard where it is.
				theArgs.Return = (int)myActualChapter;
				return;
			}

			if (this.myActualChapter == ChapterID.DefineServiceArea && cur_chapter > myActualChapter)
			{
				// An invalid service block height keeps the wizard on the current chapter.
				cur_chapter = this.checkAndSetServiceArea(cur_chapter);
				myForm.SelectAChapter(cur_chapter);
				myForm.Refresh();
			}

			if (this.myActualChapter == ChapterID.SetServiceAreaPosition && cur_chapter > myActualChapter)
			{
				this.defineServiceArea();
			}

			if (cur_chapter == ChapterID.ServiceAreaHeightProfile && cur_chapter > myActualChapter)
			{
				myForm.SelectAChapter(cur_chapter);
				myForm.Refresh();

				// disable buttons on ressource intensive processings.
				myForm.PreviousButtonEnabled = myForm.CancelButtonEnabled = myForm.NextButtonEnabled = false;
				this.checkServiceAreaHeightStart();
				myForm.PreviousButtonEnabled = myForm.CancelButtonEnabled = myForm.NextButtonEnabled = true;

				// The height profile chapter is passed straight through once the measurement is
				// done.
				cur_chapter += 1;
			}

			if (cur_chapter == ChapterID.DispenseTipHeight)
			{
				checkTipHeightStart();
			}

			if (cur_chapter == ChapterID.DispenserPreCleaning)
			{
				UILogicController.InstanceRP.MachineController.MoveToCenterOfServiceArea();
			}

			if (cur_chapter == ChapterID.DispenserCameraOffset)
			{
				myForm.SelectAChapter(cur_chapter);
				myForm.Refresh();

				// disable buttons on ressource intensive processings.
				myForm.PreviousButtonEnabled = myForm.CancelButtonEnabled = myForm.NextButtonEnabled = false;
				// Measures on the UI thread; the wizard form does not respond until the
				// measurement returns.
				this.measureDispenserCameraOffset();
				myForm.PreviousButtonEnabled = myForm.CancelButtonEnabled = myForm.NextButtonEnabled = true;

				// The offset chapter is passed straight through after measuring.
				cur_chapter += 1;
			}

			// do more precheck or skips.
			cur_chapter = SetChapter(cur_chapter);
			
			// return the item
			theArgs.Return = (int)cur_chapter;

			// update the next button text, if the last chapter was selected.
			if (cur_chapter == ChapterID.DispensePreparationFinished)
			{
				myForm.NextButtonText = TranslationController.tr("BTN_DONE");
			}
			else
			{
				myForm.NextButtonText = TranslationController.tr("BTN_NEXT");
			}
		}
		#endregion

		#region Object handling
		/// <summary>
		/// Changed a section of this operation.
		/// </summary>
		/// <param name="sender">event trigger</param>
		/// <param name="theArgs">argument with ID, bool- and double value.</param>
		private void onSectionChanged(object sender, GuiEventArgs theArgs)
		{
			// NaN is passed because a section change only carries an ID and a state, with no
			// numeric value.
			this.ChangeSectionById(theArgs.ID, theArgs.State, double.NaN);
			this.GetSectionIdByIndex(theArgs.ID);
		}
		#endregion

		#region ServiceArea
		/// <summary>
		/// Überprüft  ob ein gültiger Dispenser gemounted ist
		/// </summary>
		private bool isDispenserMounted
		{
			get
			{
				var machine = UILogicController.InstanceRP.MachineController.Pritalio;
				var isConnected = false;

				machine.Dispenser.CheckTemperatureSensorState(out isConnected);
				// An S100 machine is treated as always having a dispenser, whatever the
				// temperature sensor reports.
				if (isConnected || machine.MachineType == GALDELIO.Machines.Pritalio.PritalioTypes.S100)
				{
					return true;
				}

				// Before reporting a missing dispenser the machine is moved back to zero, so the
				// user can reach the head to mount one.
				UILogicController.InstanceRP.MachineController.MoveToZero();

				CProMessageBox.ShowDialogOn(myForm,
					TranslationController.tr("FRM_ERR_NO_DISPENSER", this),
					TranslationController.tr("MSG_ERR_NO_DISPENSER", this),
					TranslationController.tr("BTN_TRY_AGAIN"),
					System.Windows.Forms.MessageBoxIcon.Hand);

				return false;
			}
		}
		
		/// <summary>
		/// Check the Service Areas and initialize the Measurements
		/// </summary>
		/// <param name="theChapter">
		/// The Chapter to check
		/// </param>
		private ChapterID checkAndSetServiceArea(ChapterID theChapter)
		{
			double sHeight = myForm.ServiceBlockHeight;
			var machine = UILogicController.InstanceRP.MachineController.Pritalio;
			double refHeight = machine.Pen.GetSurfaceHeight(sHeight);
			// Both heights must be positive, and the surface height must be above 1; a zero or
			// negative value entered in the form is rejected here.
			bool dataValid = (sHeight > 0d && refHeight > 1d);

			if (dataValid)
			{
				// The thickness is saved only after it has passed the check.
				machine.PritalioSettings.DispenserSettings.ServiceAreaThickness_mm = sHeight;
				return theChapter;
			}
			
			CProMessageBox.ShowErrorOn(myForm,
				TranslationController.tr("FRM_ERR_THICKNESS", this),
				TranslationController.tr("MSG_ERR_THICKNESS", this));

			return myActualChapter;
		}

		/// <summary>
		/// Set the service area and perform a validation
		/// </summary>
		private void defineServiceArea()
		{
			bool validating = true;
			
			// Open Operation
			UILogicController.OperationStack.StartOperation(ServiceAreaOperationId);
			var operation = UILogicController.OperationStack.GetOperation(ServiceAreaOperationId) as OperationServiceArea;

			// The loop repeats while the user answers No to the invalid area warning; answering
			// Yes accepts an invalid area and commits it.
			while (validating)
			{
				// minimize the wizard
				this.minimizeWizard(TranslationController.tr("FRM_MOUNT_AUX_BOARD", this),
									TranslationController.tr("MSG_MOUNT_AUX_BOARD", this));

				// restart the Operation if the Service area is not valid
				if (!operation.IsValidArea())
				{
					DialogResult validationAnswer = CProMessageBox.ShowDialog(TranslationController.tr("FRM_ERR_SERVISE_AREA_INVALID", this),
						TranslationController.tr("MSG_ERR_SERVISE_AREA_INVALID", this),
						MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

					validating = (validationAnswer == DialogResult.No);
				}
				else
				{
					validating = false;
				}
			}

			operation.Commit();

			// De-Minimize the Wizard at the End
			this.restoreWizard();
		}

		/// <summary>
		/// Starts check the height of an area
		/// </summary>
		private void checkServiceAreaHeightStart()
		{
			var machine = UILogicController.InstanceRP.MachineController;
			// The glue head is made active so the topography is read at the dispenser rather than
			// at the milling head.
			machine.Pritalio.Head.SetActiveHead(HeadTypes.Glue, true);
			myForm.ActualSection = SectionID.ServiceAreaHeightProfile;

			// startUp makes the first progress event set the step total rather than advance the
			// bar.
			this.myCheckServiceHeightState = processState.startUp;

			// prepare the operation values
			OperationReadTopography topo =
				UILogicController.OperationStack.GetOperation(ReadTopographyOperationId) as OperationReadTopography;

			topo.SetMode(true, OperationReadTopography.Area.Service);
			topo.AlignmentProgress += this.onReadTopography_AlignmentProgress;

			// Cover monitoring is on only while the topography reading runs.
			machine.CoverMonitoring = true;
			UILogicController.OperationStack.StartOperation(ReadTopographyOperationId);
			machine.CoverMonitoring = false;

			// The progress handler is detached right away, so later topography runs do not update
			// this wizard.
			topo.AlignmentProgress -= this.onReadTopography_AlignmentProgress;
			// inactive is set here because checkServiceAreaHeightEnd commits only when the state
			// is not inactive.
			this.myCheckServiceHeightState = processState.inactive;
		}

		/// <summary>
		/// End check the height of an area
		/// </summary>
		private void checkServiceAreaHeightEnd()
		{
			if (this.myCheckServiceHeightState != processState.inactive)
			{
				OperationReadTopography operation =
					UILogicController.OperationStack.GetOperation(ReadTopographyOperationId) as OperationReadTopography;

				operation.Commit();

				this.myCheckServiceHeightState = processState.inactive;
			}
		}

		/// <summary>
		/// Read topography progress, update wizard progressbar.
		/// </summary>
		/// <param name="theSender">event trigger</param>
		/// <param name="theArgs">alignment progress arguments</param>
		private void onReadTopography_AlignmentProgress(object theSender, AlignmentProgressArgs theArgs)
		{
			if (this.myCheckServiceHeightState == processState.startUp)
			{
				// The first report holds the total count, which later reports subtract from; for
				// example with 10 at start and 7 left, the phase is 3.
				this.myMaxSteps = theArgs.FiducialsLeft;
				myForm.ProcessingCyclesOfAllPhases = this.myMaxSteps;
				myForm.ProcessingCyclesOfActualPhases = this.myMaxSteps;
				myForm.ProcessingBarUpdate(theArgs.FiducialsLeft, 0d, 0d);
				this.myCheckServiceHeightState = processState.running;
			}
			else
			{
				int phase = this.myMaxSteps - theArgs.FiducialsLeft;
				myForm.ProcessingBarUpdate(phase, phase, phase);
			}
		}
		#endregion

		#region Dispenser Tip Height
		/// <summary>
		/// Start the operation to check the tip height.
		/// </summary>
		private void checkTipHeightStart()
		{
			// Exhaust is set to low before the tip height measurement begins.
			UILogicController.InstanceRP.MachineController.Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.Low);
			UILogicController.OperationStack.StartOperation(MeasureDispenserOffsetOperationId, myForm);
			this.myIsCheckTipHeightRunning = true;
		}

		/// <summary>
		/// End the operation to check the tip height and save the value.
		/// </summary>
		/// <param name="theIsOK">is true if heights are ok else is false</param>
		private void checkTipHeightEnd(bool theIsOK)
		{
			if (this.myIsCheckTipHeightRunning)
			{
				// Passing false throws away the measured tip height.
				myForm.UseActualHeight(theIsOK);

				OperationMeasureDispenserOffset operation =
					UILogicController.OperationStack.GetOperation(MeasureDispenserOffsetOperationId) as OperationMeasureDispenserOffset;

				operation.Commit();

				this.myIsCheckTipHeightRunning = false;
			}
		}
		#endregion

		#region Dispenser Camera Offset
		/// <summary>
		/// Read dispenser camera offset.
		/// </summary>
		private void measureDispenserCameraOffset()
		{
			var mController = UILogicController.InstanceRP.MachineController;
			// Cover monitoring is on only while the clean and offset measurement runs.
			mController.CoverMonitoring = true;

			var machine = mController.Pritalio;
			Result result = machine.Dispenser.CleanAndMeasureOffsetXY(mController.onAlignment_ManualCenteringNeeded);

			if (result != Result.Ok)
			{
				CProMessageBox.ShowDialogOn(myForm,
					TranslationController.tr("FRM_ERR_DISPENSER_OFFSET", this),
					TranslationController.tr("MSG_ERR_DISPENSER_OFFSET", this),
					TranslationController.tr("BTN_CLOSE"),
					System.Windows.Forms.MessageBoxIcon.Information);
			}

			// Cover monitoring is switched off again after a failed measurement as well.
			mController.CoverMonitoring = false;
		}
		#endregion

		#region Minimize and Maximize the Form
		/// <summary>
		/// minimize the wizard
		/// </summary>
		/// <param name="theTitle">box title text</param>
		/// <param name="theInfo">box info text</param>
		private void minimizeWizard(string theTitle, string theInfo)
		{
			// The wizard is hidden so the user can work in the main frame.
			this.myForm.Hide();

			// add a box to display a message
			CProMessageBox messageForm = new CProMessageBox();
			messageForm.MessageIcon = GALDELIO.Core.UI.Common.CoreResources.Icons.Wizard4;
			messageForm.HeaderText = theTitle;
			messageForm.InfoText = theInfo;
			messageForm.UpdateButtonText(CProStdButton.Next, TranslationController.tr("BTN_NEXT"));
			messageForm.UpdateButtons(CProStdButton.Next);
			messageForm.Show(UILogicController.MainFrame);

			// place the message
			FormMainFrame main = UILogicController.MainFrame as FormMainFrame;
			Point messagePosition = new Point(main.Location.X, main.Location.Y);

			// reduce for layout
			messagePosition.X += messageForm.Margin.Left;
			// The message box is placed at the lower left of the main frame client area, inset by
			// its own margins.
			messagePosition.Y += main.ClientRectangle.Size.Height
				- messageForm.Height
				- messageForm.Margin.Bottom;

			messageForm.Location = messagePosition;
			messageForm.BringToFront();

			// now wait until the button is clicked
			messageForm.DialogResult = DialogResult.None;

			// Polls until Next is pressed, with DoEvents keeping the UI responsive; the caller is
			// blocked until then.
			while (messageForm.DialogResult == DialogResult.None)
			{
				System.Windows.Forms.Application.DoEvents();
				Thread.Sleep(250);
			}

			messageForm.Close();
			messageForm.Dispose();
		}

		/// <summary>
		/// restore the wizard
		/// </summary>
		private void restoreWizard()
		{
			this.myForm.Show();
			this.myForm.BringToFront();
			this.myForm.Refresh();
		}
		#endregion

		#region Tool Handling
		/// <summary>
		/// Removes the active Tool
		/// </summary>
		private void removeTool()
		{
			var machine = UILogicController.InstanceRP.MachineController.Pritalio;
			int activeToolId = machine.ToolController.ActiveToolId;
			// If there is no active Tool, return
			if (activeToolId >= 0)	// ToolId -1 means: NO ACTIVE TOOL (from PritalioTypes.InvalidTool)
			{
				// Cover monitoring is on only while the tool is being removed.
				UILogicController.InstanceRP.MachineController.CoverMonitoring = true;
				machine.ToolController.RemoveTool();
				UILogicController.InstanceRP.MachineController.CoverMonitoring = false;
				UILogicController.InstanceRP.MachineController.UpdateToolHolderSettings(activeToolId);
			}

			if (machine.Head.ActiveHead != HeadTypes.Milling)
			{
				// Any head other than the milling head is sent back to the parking position.
				UILogicController.InstanceRP.MachineController.MoveToZero();		// Removing Tool -> Back to parking position (Machine coords: 0,0)
			}
		}
		#endregion

		#region Init
		/// <summary>
		/// Init the dispenser wizard and initialize the processing data
		/// </summary>
		/// <returns>true if succeeded</returns>
		private bool initValues()
		{
			// initialize restricted processing data for wizard
			UILogicController.InstanceRP.ProcessDatas.InitializeProcessingDatas();

			if (!UILogicController.InstanceRP.ProcessDatas.ProcessingDatasValid)
			{
				return false;
			}

			OperationMaterialParameters paramOp = UILogicController.OperationStack.GetOperation(MaterialParametersOperationId) as OperationMaterialParameters;

			// The wizard needs 2D material parameters; a missing operation or a failed preparation
			// aborts it.
			if (paramOp == null || !paramOp.Prepare2DMode())
			{
				return false;
			}

			myForm = new FormDPWizard();

			// link the drag value changed event to the Controlarray-Class
			myForm.SendChapterChanged += this.onChapterChanged;

			// link the drag value changed event to the Controlarray-Class
			myForm.ControlValueChanged += this.onSectionChanged;

			// link the drag value changed event to the Controlarray-Class
			myForm.SendClickButton += this.ClickButtonChanged;

			// Activate the close event
			myForm.Closed += this.onWizardClosed;

			// call Windows-'SendMessages'
			SendMessage += myForm.ReceiveMessage;

			// Call ControlArray (for enable or disable groups)
			ChangeControlShape += myForm.ReceiveEnableSection;

			// Call ControlArray (for rollDown a group)
			ChangeControlValue += myForm.ReceiveSelectSection;

			// get the section collection
			this.theSectionsAsArrayList = myForm.TheSections;

			// show the service area in main frame
			UILogicController.InstanceRP.ShowServiceArea = true;

			// change the message-parent of the machine-controller
			UILogicController.InstanceRP.MachineController.MessageParent = myForm;

			// All handlers are linked at this point; onWizardClosed unlinks the form events.
			return true;

		}
		#endregion

		#region Closing
		/// <summary>
		/// Called when closing the wizard
		/// </summary>
		/// <param name="theSender">event trigger</param>
		/// <param name="theArgs">event arguments</param>
		private void onWizardClosed(object theSender, EventArgs theArgs)
		{
			myForm.SendChapterChanged -= this.onChapterChanged;
			myForm.ControlValueChanged -= this.onSectionChanged;
			myForm.SendClickButton -= this.ClickButtonChanged;
			myForm.Closed -= this.onWizardClosed;

			// check if end operations are active
			this.checkTipHeightEnd(false);
			this.checkServiceAreaHeightEnd();

			UILogicController.InstanceRP.ShowServiceArea = false;

			UILogicController.InstanceRP.MachineController.MessageParent = UILogicController.MainFrame as FormMainFrame;

			UILogicController.InstanceRP.MachineController.Pritalio.VacuumCleaner.ForceSwitchOff();

			// The machine parks and the vacuum is switched off however the wizard was closed.
			UILogicController.InstanceRP.MachineController.MoveToPause();

			this.Commit();
		}
		#endregion

		#region Variables
		/// <summary>
		/// Operation id of the dispenser wizard
		/// </summary>
		private const int OperationId = 1044;

		/// <summary>
		/// Operation id of the service area definition
		/// </summary>
		private const int ServiceAreaOperationId = 1123;

		/// <summary>
		/// Operation id of the topography reading
		/// </summary>
		private const int ReadTopographyOperationId = 1120;

		/// <summary>
		/// Operation id of the dispenser offset measurement
		/// </summary>
		private const int MeasureDispenserOffsetOperationId = 1128;

		/// <summary>
		/// Operation id of the material parameters
		/// </summary>
		private const int MaterialParametersOperationId = 1059;

		/// <summary>
		/// Processing state
		/// </summary>
		private processState myCheckServiceHeightState = processState.inactive;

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
		#endregion

		#region Localisation
		/// <summary>
		/// ProcessState of a wizard chapter.
		/// </summary>
		private enum processState
		{
			/// <summary>
			/// full cycle. startup...
			/// </summary>
			startUp,

			/// <summary>
			/// wizard chapter in running state.
			/// </summary>
			running,

			/// <summary>
			/// waiting for wizard chapter to start.
			/// </summary>
			inactive
		}
		#endregion
	}
}
