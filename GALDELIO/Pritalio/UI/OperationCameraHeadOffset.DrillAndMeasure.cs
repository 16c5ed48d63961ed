using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.Drawing;

using TD.SandDock;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Machines.Pritalio;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Core.ToolLibrary;
using PritalioController = GALDELIO.Machines.Pritalio.Machine.PritalioController;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using Color = System.Drawing.Color;

namespace GALDELIO.Pritalio.UI
{
	internal sealed class OperationCameraHeadOffset : OperationController, IParameterizable
	{
		public enum TeachCameraMode
		{
			Unknown,        
			/// <summary>
			/// Distance between tool and camera
			/// </summary>
			XY,
			/// <summary>
			/// Distance in the Z direction between the tool and the focus point of the camera.
			/// </summary>
			ZFocusOffset
		};

		private const double maxZStepForRefining = 0.5;

        /// <summary>
        /// Drill tool for refinement of Z height.
        /// </summary>
		private const StandardTools myRefTool = StandardTools.DRILLTOOL_1000;

        /// <summary>
        /// information about unit selection.
        /// </summary>
		private UnitSystemInfo myUSInfo;

        /// <summary>
        /// the current status of the camera calibration operation.
        /// </summary>
		private TeachCameraMode myMode = TeachCameraMode.Unknown;

        /// <summary>
        /// saves the actual working area.
        /// </summary>
        private Rect2D myAreaRectangle;

        /// <summary>
        /// saves the actual working area color.
        /// </summary>
        private Color myAreaColor = Color.Transparent;

        /// <summary>
        /// current stage of the calibration run.
        /// </summary>
		private operationSteps myStatus;

        /// <summary>
        /// direct access to logic controller of the machine.
        /// </summary>
		private MachineLogicController myMachine;

        /// <summary>
        /// direct access to pritalio machine.
        /// </summary>
		private PritalioController myPritalio;

        /// <summary>
        /// stores whether mouse mover was already active / not shall be left in this state after
        /// operating the calibration.
        /// </summary>
		private bool myWasMouseMoverActive;

        /// <summary>
        /// new camera offset value.
        /// </summary>
		private Point2D myNewOffset;

        /// <summary>
        /// the name of the tool with that hole should be drilled.
        /// </summary>
		private string myRefToolName;

        /// <summary>
        /// diameter of the tool.
        /// </summary>
		private double myRefToolDiameter;

        /// <summary>
        /// Id of working area rectangle.
        /// </summary>
        private int myRect2dId = BaseModel.InvalidID;

		/// <summary>
		/// the default constructor.
		/// Initializes the display name of the operation
        /// and associates the operation with its matching view.
		/// </summary>
		public OperationCameraHeadOffset() : base(1133)
		{
			OperationView = new FormCameraHeadOffset();
			myMode = TeachCameraMode.Unknown;
			myUSInfo.AngleUnit = AngleUnits.DEG;
			myUSInfo.LengthUnit = LengthUnits.mm;
		}

		/// <summary>
		///
		/// Parameters:	theOtherOperationID 
		/// </summary>
		public override bool IsValid(int theOtherOperationID)
		{
            switch (theOtherOperationID)
            {
                case 1051: return true;
                case 1062: return true;
                default: return base.IsValid(theOtherOperationID);
            }
		}

		protected override void startOperation()
		{
			myMachine = UILogicController.InstanceRP.MachineController;
			myPritalio = myMachine.Pritalio;
			if (!isMachineOK) {
				Commit ();
				return;
			}
			// The mode question is asked only when the mode wasn't preset through SetParameter and
			// the pen supports removing the depth limiter. Otherwise an unset mode goes on to the
			// XY path.
			if (myMode == TeachCameraMode.Unknown && myPritalio.Pen.SupportsRemovingDepthLimiter) {
				CProMessageBox dlg = new CProMessageBox ();
				dlg.UpdateIcon (MessageBoxIcon.Question);
				dlg.HeaderText = TranslationController.tr ("FRM_CAMERA_HEAD_OFFSET", OperationView);
				dlg.InfoText = TranslationController.tr ("MSG_CHOSE_TEACHING_TYPE", this);
				dlg.UpdateButtons (CProStdButton.YesNoCancel);
				dlg.UpdateButtonText (CProStdButton.Yes, TranslationController.tr ("BTN_XY_OFFSET", this));
				dlg.UpdateButtonText (CProStdButton.No, TranslationController.tr ("BTN_FOCUS_OFFSET", this));
				dlg.UpdateButtonText (CProStdButton.Cancel, TranslationController.tr ("BTN_CANCEL"));
				DialogResult res = dlg.ShowDialog (UILogicController.MainFrame);
				if (res == DialogResult.Yes) {
					myMode = TeachCameraMode.XY;
				} else if (res == DialogResult.No) {
					myMode = TeachCameraMode.ZFocusOffset;
				} else {
					Abort ();
					return;
				}
			}
			
			
			// The focus path runs entirely modally and commits at once, whatever the result. A
			// cancel is not reported as a fault.
			if (myMode == TeachCameraMode.ZFocusOffset) {
				//do the focus offset
				Result res = teachZFocusOffset ();
				if (res != Result.Success && res != Result.GenericCanceled)
					myMachine.faultMonitoring (ErrorUnit.Camera, res, string.Format (TranslationController.tr ("MSG_ERROR_{0}_TEACH_OFFSET", this), res), GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.Error);
				
				Commit ();
				return;
			}

			// The XY path needs the reference drill in the tool library, because its name and
			// default diameter are read from there.
			if (!isToolAvailiable) {
				Commit ();
				return;
			}

			TabWindow viewFrame = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;
			if (!viewFrame.IsOpen)
				viewFrame.Open (WindowOpenMethod.OnScreenFloating);
			else
				viewFrame.Activate ();

			// iniState records the mouse-mover state before enabling it, and abortOperation and
			// onViewOk restore that saved state.
			iniState ();
			// The stored offset is shown as "old" until a measurement gives a new value.
			showResult (myPritalio.PritalioSettings.CameraOffset_mm, null);
			
			OperationView.ShowView(UILogicController.MainFrame);
		}

		/// <summary>
		/// Gets a value indicating whether [this machine is ok].
		/// </summary>
		/// <value><c>true</c> if [this machine is ok]; otherwise, <c>false</c>.</value>
		private bool isMachineOK
		{
			get {
				if (!myMachine.IsMachineConnected || myMachine.IsMachineOperating) {
					CProMessageBox.ShowErrorOn (UILogicController.MainFrame, TranslationController.tr ("MSG_ERR_MACHINE"), TranslationController.tr ("MSG_ERR_NO_MACHINE_ACCESS"));
					return false;
				}
				if (!myPritalio.Head.IsHeadAvailableForMachine (HeadTypes.CameraHead)) {
					CProMessageBox.ShowErrorOn (UILogicController.MainFrame, TranslationController.tr ("MSG_ERR_MACHINE"), TranslationController.tr ("MSG_ERR_NO_CAMERA_HEAD"));
					return false;
				}
				return true;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether [this tool is availiable].
		/// </summary>
		/// <value><c>true</c> if [this tool is availiable]; otherwise, <c>false</c>.</value>
		private bool isToolAvailiable
		{
			get {
				ToolDataHandler handler = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
				//get tool parameter
				string toolClassID = StandardToolIDs.ToolToClassID (OperationCameraHeadOffset.myRefTool);
				foreach (ToolClass toolClass in handler.GetAvailableToolClasses()) {
					if (toolClass.ClassID == toolClassID) {
						myRefToolName = toolClass.Name;
						myRefToolDiameter = toolClass.DefaultParameterSet.Diameter;
						return true;
					}
				}
				//no tool exists -> error
				CProMessageBox.ShowErrorOn (UILogicController.MainFrame, TranslationController.tr ("MSG_ERR_TOOL_MISSING", this), string.Format (TranslationController.tr ("MSG_ERR_NO_TOOL_INSTANCE", this), myRefToolName));
				return false;
			}
		}
		
		/// <summary>
		/// Gets a value indicating whether [this tool is in magazin].
		/// </summary>
		/// <value><c>true</c> if [this tool is in magazin]; otherwise, <c>false</c>.</value>
		private bool isToolInMagazin
		{
			get {
				// Without a magazine the tool counts as present, and picking is left to PickTool.
				if (OperationToolMagazin.HasMagazin == true) {
					string toolTypeClassId = StandardToolIDs.ToolToClassID (OperationCameraHeadOffset.myRefTool);
					// The magazine is indexed from 1 to Count inclusive, so it is treated as
					// one-based.
					for (int i = 1; i <= myPritalio.ToolController.ToolHolderMagazine.Count; i++) {
						if (myPritalio.ToolController.ToolHolderMagazine [i].ToolType_ClassId == toolTypeClassId) {
							return true;
						}
					}
					return false;
				} else
					return true;
			}
		}
		
		/// <summary>
		/// Picks the ref tool.
		/// </summary>
		private bool pickRefTool()
		{
			if (isToolInMagazin == false) {
				string text = string.Format (TranslationController.tr ("MSG_CHANGE_TOOL", "GALDELIO.Pritalio.UI.MachineLogicController"), myRefToolName); 
				OperationToolMagazin.ExecuteToolMagazineAssignment (text);
			
				// After the operator assigns tools, the magazine is checked again. The pick is
				// tried only if the tool is now there.
				if (isToolInMagazin == false)
					return false;
			}
			if (!myMachine.PickTool (OperationCameraHeadOffset.myRefTool))
				return false;
			return true;
		}
		
		/// <summary>
		/// Inits the state.
		/// </summary>
		private void iniState()
		{
			displayBndBox (true);
			
			myStatus = operationSteps.selectPosition;
			// If the tool is missing, or it is present but the pick fails, the start button
			// first tries to pick it again.
			if (isToolInMagazin == false) {
				myStatus = operationSteps.insertToolInMagazin;
			} else if (pickRefTool () == false)
				myStatus = operationSteps.insertToolInMagazin;

			myWasMouseMoverActive = UILogicController.InstanceRP.MachineController.MouseMoverActive;
			UILogicController.InstanceRP.MachineController.MouseMoverActive = true;
			setUserInfos (myStatus);
		}
		
		/// <summary>
		/// Nexts the state.
		/// </summary>
		private void nextState()
		{
			operationSteps newStatus = myStatus;
			
			// Both finish states go back to selectPosition, so pressing Start again repeats the
			// drilling. The drillAndMeasure step is never assigned here.
			switch (myStatus) {
			case operationSteps.insertToolInMagazin:
				if (pickRefTool ())
					newStatus = operationSteps.selectPosition;
				break;
			case operationSteps.selectPosition:
				if (drillAndMeasure ()) {
					newStatus = operationSteps.finishOK;
				} else {
					newStatus = operationSteps.finishFault;
				}
				break;
			case operationSteps.finishFault:
				newStatus = operationSteps.selectPosition;
				break;
			case operationSteps.finishOK:
				newStatus = operationSteps.selectPosition;
				break;
			}
			myStatus = newStatus;
			setUserInfos (myStatus);
		}
		
		/// <summary>
		/// Sets the OperationView infos.
		/// </summary>
		/// <param name="theStatus">The TIP.</param>
		private void setUserInfos(operationSteps theStatus)
		{
			FormCameraHeadOffset view = OperationView as FormCameraHeadOffset;
			switch (theStatus) {
			case operationSteps.insertToolInMagazin:
				//insert tool in device
				view.Instruction = string.Format (TranslationController.tr ("MSG_INSERT_TOOL", this), myRefToolName);
				view.StartButtonLocKey = "BTN_START";
				view.EnableOKButton = false;
				break;
			case operationSteps.selectPosition:
				//move to position
				view.Instruction = TranslationController.tr ("MSG_SELECT_POS", this);
				view.StartButtonLocKey = "BTN_START";
				view.EnableOKButton = false;
				break;
			case operationSteps.finishFault:
				//Measurement not successful
				view.Instruction = TranslationController.tr ("MSG_FINISH_FAULT", this);
				view.StartButtonLocKey = "BTN_START";
				view.EnableOKButton = false;
				break;
			case operationSteps.finishOK:
				//Measurement done
				view.Instruction = TranslationController.tr ("MSG_FINISH_OK", this);
				view.StartButtonLocKey = "BTN_START";
				view.EnableOKButton = true;
				break;
			}
		}
		
		/// <summary>
		/// Called when [abort operation].
		/// </summary>
		protected override void abortOperation()
		{
			UILogicController.InstanceRP.MachineController.MouseMoverActive = myWasMouseMoverActive;
		}
		
		/// <summary>
		/// Called when [view ok].
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The args.</param>
		protected override void onViewOk(object theSender, EventArgs theArgs)
		{
			// myNewOffset is set only by a successful measurement. OK is enabled only in finishOK,
			// which keeps this copy from reading an unset value.
			Point2D.DeepCopyValues (myNewOffset, myPritalio.PritalioSettings.CameraOffset_mm);
			
			//send updated value to embedded software
			myPritalio.SynchronizeMachine ();
            // Writing to machine memory is offered only after the local save succeeds and the
            // machine supports it.
            if (myPritalio.PritalioSettings.SaveSettings() == Result.Success 
                && myPritalio.SupportsWritingToMachineMemory 
                && CProMessageBox.ShowDialogOn(UILogicController.MainFrame, 
                                               TranslationController.tr("FRM_SAVE_MACHINE", this),
                                               TranslationController.tr("MSG_SAVE_MACHINE", this),
                                               TranslationController.tr("BTN_SAVE"), 
                                               TranslationController.tr("BTN_CANCEL"),
                                               MessageBoxIcon.Question) == DialogResult.OK) {
				//write to machine
				myPritalio.FlashMemory.WriteSettingsToMachineMemory ();
				myPritalio.SynchronizeMachine ();                
			}
			
			UILogicController.InstanceRP.MachineController.MouseMoverActive = myWasMouseMoverActive;
			base.onViewOk (theSender, theArgs);
		}
		
		/// <summary>
		/// Called when [view apply].
		/// </summary>
		/// <param name="theSender">The sender.</param>
		/// <param name="theArgs">The args.</param>
		protected override void onViewApply(object theSender, EventArgs theArgs)
		{
			nextState ();
		}
		
		/// <summary>
		/// Drills the and measure.
		/// </summary>
		private bool drillAndMeasure()
		{
			FormCameraHeadOffset teachWindow = OperationView as FormCameraHeadOffset;
			//switch GUI off
			teachWindow.Enabled = false;
			myMachine.CoverMonitoring = true;
			
			//VacuumOff
			myPritalio.ProcessingMode = ProcessingMode.Prototyping;
			UILogicController.InstanceRP.MachineController.MouseMoverActive = false;
			myPritalio.VacuumCleaner.SetVacuumStatus(State.ExhaustState.Off);
			
			// A copy of the old offset is taken because the teach controller may change the live
			// settings. Those settings are restored below, and the new value takes effect only on
			// OK.
			Point2D oldOffset = new Point2D(myPritalio.PritalioSettings.CameraOffset_mm);
			

			TeachCameraSettingsController teachController = new TeachCameraSettingsController(myPritalio);

			teachController.Parameters.IsAutomaticMode = true;

			teachController.Parameters.CurrentToolDiameter_mm = myRefToolDiameter;
			
			teachController.ManualCenteringDelegate = myMachine.onAlignment_ManualCenteringNeeded;

			teachController.StartStep(UILogicController.MainFrame, SetUpControllerMode.Settings2D);
			// Cover monitoring, vacuum, processing mode and mouse mover are always restored after
			// the teach step, whatever its outcome.
			myMachine.CoverMonitoring = false;
			myPritalio.VacuumCleaner.ForceSwitchOff();
			myPritalio.ProcessingMode = ProcessingMode.Production;
			UILogicController.InstanceRP.MachineController.MouseMoverActive = true;
			//switch GUI on
			teachWindow.Enabled = true;
			// A null offset from the teach controller means the measurement failed.
			if (teachController.Parameters.CameraOffset_mm != null) {
				myNewOffset = new Point2D(teachController.Parameters.CameraOffset_mm);
                Point2D.DeepCopyValues(oldOffset, myPritalio.PritalioSettings.CameraOffset_mm);
				showResult(oldOffset, myNewOffset);
				return true;
			} else {
				showError("MSG_ERR_MEASURE", Result.MeasurementFailed);
			}
			return false;
		}

		/// <summary>
		/// Displays the BND box.
		/// </summary>
		/// <param name="isUpdateView">if set to <c>true</c> [is update view].</param>
		protected void displayBndBox(bool isUpdateView)
		{
			ViewController aView = UILogicController.InstanceRP.MachiningDisplay.MachiningView;

			if (aView != null) 
			{
				if (myRect2dId == BaseModel.InvalidID) 
				{
					myRect2dId = aView.DisplayerPrimitives.CreateTemporary(GALDELIO.Core.UI.View3D.PrimitiveType.RectPrim);
				}

				// Transparent marks that no color has been chosen yet. The preference is read
				// once, with orange as the fallback.
				if (myAreaColor == Color.Transparent) 
				{
					if (UILogicController.PreferencesController.IsValueFound(null, (int)ViewPreferenceKeys.WORKING_AREA_COLOR)) 
					{
						myAreaColor = UILogicController.PreferencesController.GetColorValue(null, (int)ViewPreferenceKeys.WORKING_AREA_COLOR);
					}
					else 
					{
						myAreaColor = Color.Orange;
					}
				}

				// The drill area is copied once and kept for the rest of the operation. If the
				// controller has no area yet, nothing is drawn.
				if (myAreaRectangle == null) 
				{
					if(TeachCameraSettingsController.DrillArea == null)
					{
						return;
					}
					myAreaRectangle = TeachCameraSettingsController.DrillArea.DeepCopy();
				}

				List<double> insertPoints = new List<double>(new double[4] {myAreaRectangle.XMin, myAreaRectangle.YMin, myAreaRectangle.XMax, myAreaRectangle.YMax});
				aView.DisplayerPrimitives.DisplayTemporary(myRect2dId, insertPoints, myAreaColor, 2.0);

				if (isUpdateView) 
				{
					aView.DisplayerPrimitives.UpdateTemporaryContext();
				}
			}
		}				
		


		/// <summary>
		/// Shows the result.
		/// </summary>
		/// <param name="theOldOffset">The old offset.</param>
		/// <param name="theNewOffset">The new offset.</param>
		private void showResult(Point2D theOldOffset, Point2D theNewOffset)
		{
			FormCameraHeadOffset view = OperationView as FormCameraHeadOffset;
			if (theNewOffset == null) {
				view.ResultString = string.Format (TranslationController.tr ("MSG_OLD_OFFSET", this), theOldOffset.X, theOldOffset.Y);
			} else {
				view.ResultString = string.Format (TranslationController.tr ("MSG_NEW_OFFSET", this), theNewOffset.X, theNewOffset.Y, theOldOffset.X, theOldOffset.Y);
			}
		}
		
		/// <summary>
		/// Shows the error.
		/// </summary>
		/// <param name="theError">The error.</param>
		/// <param name="theReason">The reason.</param>
		private void showError(string theError, Result theReason)
		{
			FormCameraHeadOffset view = OperationView as FormCameraHeadOffset;
			view.ResultString = string.Format (TranslationController.tr (theError, this), theReason.ToString ());
		}
		
		/// <summary>
		/// Teachs the Z focus offset
		/// </summary>
		/// <returns>Result of the teaching procedure.</returns>
		private Result teachZFocusOffset()
		{	
			//Z - focus teaching is required
			try {
				Result res;

				//pick the refinement tool
				res = pickFittingTool ();
				if (res != Result.Success)
					return res;
				
				//ensure working head is active
				myPritalio.Head.SetActiveHead (HeadTypes.WorkingHead, false);
				
				//prepare for all
				if (myPritalio.PritalioSettings.IsVacuumTableMounted)
					myPritalio.VacuumCleaner.SetVacuumStatus (State.ExhaustState.Off);
				UILogicController.InstanceRP.MachineController.MouseMoverActive = true;
				bool isRepetition = false;
				
				while (true) {
					// ask user to move in free field of the measuring table
					DialogResult aDlgResult = DialogResult.None;
					// This dialog is shown modeless and polled with DoEvents every 100 ms, so the
					// operator can still jog the machine to the position while it is open.
					ThreadSafeAccess.InvokeIfRequired(UILogicController.MainFrame, delegate()
					                                  {
					                                  	CProMessageBox dlg = new CProMessageBox ();
					                                  	dlg.DialogResult = DialogResult.None;

							string text = TranslationController.tr ("MSG_MOVE_TO_TEACH_POS", this);
							if (isRepetition)
								text = TranslationController.tr ("MSG_Z_OFFSET_INVALID_POS", this) + Environment.NewLine + Environment.NewLine + text;
							dlg.InfoText = text;
							dlg.HeaderText = TranslationController.tr ("FRM_TEACH_OFFSET", this);
							dlg.UpdateButtons (MessageBoxButtons.OKCancel);
							dlg.Owner = UILogicController.MainFrame;
							dlg.ShowOn (UILogicController.MainFrame);
						          // wait till answer exist
						          while (dlg.DialogResult == DialogResult.None) {
						          	Application.DoEvents ();
						          	Thread.Sleep (100);
						          }
						          aDlgResult = dlg.DialogResult;
						          dlg.HideSafe ();
						          dlg.Close ();
					                                  });
					if (aDlgResult != DialogResult.OK) {
						return Result.GenericCanceled;
					}
					
					//check current position and conditions
					Point3D position;
					Result posRes = myPritalio.Head.GetHeadPosition (HeadTypes.WorkingHead, CurrentPosition.Target, out position);
					// Containment can only be checked with a known target position and a working
					// area that has all values positive. If either is missing, the whole teaching
					// stops instead of asking again.
					if ((position == null) || (posRes != Result.Success) || myPritalio.PritalioSettings.WorkingArea_mm == null || !myPritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive ()) {
						return Result.FocusRefinementInvalidPosition;
					}
					// If the position lies outside the working area, the loop asks again and
					// prepends the invalid-position notice. It keeps asking until the position is
					// inside or the operator cancels.
					if (myPritalio.PritalioSettings.WorkingArea_mm.IsInside (position))
						break;
					Application.DoEvents ();
					Thread.Sleep (350);
					isRepetition = true;
				}
				
				//do refinement
				res = doZPostionRefinement (out double zPosRef);
				if (res != Result.Success)
					return res;
					
				// A surface level of zero or less cannot be used as a reference. Only a positive
				// height is stored as the material surface level.
				if (zPosRef <= 0) {
					return Result.FocusRefinementInvalidHeight;
				} else
					myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm = zPosRef;

				// Mounting25DMaterial is held only around this small relative move, which drops Z
				// by 0.25 mm, and is removed right after. The finally block removes it again if
				// anything throws in between.
				if (!myPritalio.ActiveOperations.Contains (ActiveOperation.Mounting25DMaterial))
					myPritalio.ActiveOperations.Add (ActiveOperation.Mounting25DMaterial);
				myPritalio.ZAxis.MoveRelZ (-0.25);
				if (myPritalio.ActiveOperations.Contains (ActiveOperation.Mounting25DMaterial))
					myPritalio.ActiveOperations.Remove (ActiveOperation.Mounting25DMaterial);
				
				//ask user to close the cover and remove the paper
				CProMessageBox.ShowDialogOn (UILogicController.MainFrame,
                                             TranslationController.tr ("FRM_TEACH_OFFSET", this), 
				                             TranslationController.tr ("MSG_CLOSE_COVER_AND_REMOVE_PAPER", this), 
                                             MessageBoxButtons.OK, 
                                             MessageBoxIcon.Asterisk);
				// The prompt repeats while the cover can be read and is not closed. It stops if
				// reading the cover state fails or the machine is offline.
				while (myPritalio.Cover.GetCoverState (out CoverState cs, false) == Result.Success && cs != CoverState.Closed && myPritalio.ApplicationMode != ApplicationMode.Offline) {
					CProMessageBox.ShowDialogOn (UILogicController.MainFrame,
                                                 TranslationController.tr ("FRM_TEACH_OFFSET", this), 
					                             TranslationController.tr ("MSG_CLOSE_COVER_AND_REMOVE_PAPER", this), 
                                                 MessageBoxButtons.OK, 
				                                 MessageBoxIcon.Asterisk);
				}
				
				// The camera head is activated only after the cover is closed, and before the
				// focus measurement moves the camera.
				myPritalio.Head.SetActiveHead (HeadTypes.CameraHead, false);
				
				//measure the paper thickness
				res = measureFocusHeight ();
				return res;	
			} finally {
				if (myPritalio.ActiveOperations.Contains (ActiveOperation.Mounting25DMaterial))
					myPritalio.ActiveOperations.Remove (ActiveOperation.Mounting25DMaterial);
			}

		}
		
		/// <summary>
		/// Measures the focus height.
		/// </summary>
		private Result measureFocusHeight()
		{
			//disable measuring movements
			myMachine.CoverMonitoring = true;
			// The finally block always turns cover monitoring off again, whether the method
			// returns early, succeeds or throws.
			try {
				
				//move to high level
				Result res = myPritalio.ZAxis.MoveAbsZ (0.0);
				if (res != Result.Success)
					return res;

				//move camera to current position
				res = myPritalio.Camera.MoveCameraToCurrentHeadPosition ();
				if (res != Result.Success)
					return res;
				
				//make focusing y times
				double measuredHeight;
				List<double> allFocusHeight;
				int retryCount;
				Result posRes;
				Point3D position;
				DialogResult hdlg;
				// Each round rebuilds both the list and the median, so results from a rejected
				// round never mix with the next one.
				do {
					//do measurement
					measuredHeight = 0.0;
					allFocusHeight = new List<double> ();
					// Autofocus runs exactly five times per round, and all five readings must
					// succeed. The first failure ends the whole measurement with that result.
					for (retryCount = 0; retryCount < 5; retryCount++) {
						// On a connected machine the autofocus is repeated while the cover is
						// open, with a prompt to the operator. In offline mode there is no cover
						// to wait for, so it is called directly.
						if (myPritalio.ApplicationMode != ApplicationMode.Offline)
							res = PritalioUtility.RepeatWhileCoverOpen (myPritalio.Camera.AutoFocus, myPritalio, UILogicController.MainFrame, TranslationController.tr ("MSG_NO_MOVEMENT_COVER_OPEN", myMachine), TranslationController.tr ("TITLE_NO_MOVEMENT_COVER_OPEN", myMachine));
						else
							res =  myPritalio.Camera.AutoFocus ();
						if (res != Result.Success)
							return res;
						myPritalio.SynchronizeMachine ();
						Application.DoEvents ();
						
						measuredHeight = 0.0;
						// The reading is reset to 0.0 before every call because it is passed by
						// ref. If the axis read fails, the actual head position is used instead,
						// and a negative Z is rejected.
						posRes = myPritalio.ZAxis.ReadMachinePosition (ref measuredHeight);
						if (posRes != Result.Success) {
							//take actual position
							posRes = myPritalio.Head.GetHeadPosition (CurrentPosition.Actual, out position);
							if ((posRes != Result.Success) || position == null || position.Z < 0) {
								// A negative Z comes back with a Success status, so it is replaced
								// by a failure code here. Otherwise the caller would treat the
								// abort as a success.
								if (posRes == Result.Success)
									posRes = Result.FocusRefinementInvalidPosition;
								return posRes;
							}
							//use saved value instead
							measuredHeight = position.Z;
						}
						allFocusHeight.Add (measuredHeight);
					}
					
					//process the values
					if (allFocusHeight.Count > 0) {
						//get the middle value
						allFocusHeight.Sort ();
						// Sorting puts the five readings in ascending order, and index (Count - 1)
						// / 2 takes the median, so one bad autofocus run can't move the result.
						// With 5 values the index is 2, the third smallest.
						measuredHeight = allFocusHeight [(allFocusHeight.Count - 1) / 2];
					} else {
						return Result.FocusControlMeasurementError;
					}
					
					//calculate the new refine value
					double retVal = 
                        myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm 
                        + myPritalio.PritalioSettings.MaterialSettings.Offset25DTeaching_SheetThickness_mm
                        - measuredHeight;
					if (retVal <= 0) {
						return Result.FocusControlInconsitentValues;
					}
					
					
					StringBuilder sb = new StringBuilder ();
					//add the previous value
					if (myPritalio.PritalioSettings.MaterialSettings.Offset25DMaterialToCamera_mm > 0.001)
						sb.AppendFormat (TranslationController.tr ("MSG_PREVIOUS_VALUE_{0}_{1}_", this), UnitSystem.ConvertToUserValue (myPritalio.PritalioSettings.MaterialSettings.Offset25DMaterialToCamera_mm, MeasureType.Length, myUSInfo), UnitSystem.GetUnitNotation (UnitSystem.UserUnits.LengthUnit));
					else
						sb.Append (TranslationController.tr ("MSG_PREVIOUS_VALUE_UNDEFINED", this));
					sb.Append (Environment.NewLine);
					sb.Append (Environment.NewLine);
					
					//process results
					sb.Append (TranslationController.tr ("MSG_RESULTS_ARE", this));
					foreach (double val in allFocusHeight) {
						sb.AppendFormat (TranslationController.tr ("MSG_RESULT_{0}_{1}_{2}_{3}_", this), UnitSystem.ConvertToUserValue (val, MeasureType.Length, myUSInfo), UnitSystem.GetUnitNotation (UnitSystem.UserUnits.LengthUnit), UnitSystem.ConvertToUserValue (myPritalio.PritalioSettings.MaterialSettings.Material_SurfaceLevel_mm + myPritalio.PritalioSettings.MaterialSettings.Offset25DTeaching_SheetThickness_mm - val, MeasureType.Length, myUSInfo), UnitSystem.GetUnitNotation (UnitSystem.UserUnits.LengthUnit));
						sb.Append (Environment.NewLine);
					}
                    // After the ascending sort the last element is the largest and the first the
                    // smallest, so these names are swapped. The range line is still right, because
                    // Math.Abs(max - min) doesn't depend on which is which.
                    double min = allFocusHeight[allFocusHeight.Count - 1];
                    double max = allFocusHeight[0];
					sb.AppendFormat (TranslationController.tr ("MSG_RANGE_{0}_{1}_", this), UnitSystem.ConvertToUserValue (Math.Abs (max - min), MeasureType.Length, myUSInfo), UnitSystem.GetUnitNotation (UnitSystem.UserUnits.LengthUnit));
					sb.Append (Environment.NewLine);
					sb.Append (Environment.NewLine);
					
					sb.AppendFormat (TranslationController.tr ("MSG_NEW_OFFSET_{0}_{1}_", this), UnitSystem.ConvertToUserValue (retVal, MeasureType.Length, myUSInfo), UnitSystem.GetUnitNotation (UnitSystem.UserUnits.LengthUnit));
					sb.Append (Environment.NewLine);
					sb.Append (Environment.NewLine);
					
					sb.Append (TranslationController.tr ("MSG_INSTRUCTION", this));
					hdlg = CProMessageBox.ShowDialogOn (UILogicController.MainFrame, TranslationController.tr ("FRM_TEACH_OFFSET", this), sb.ToString (), MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
					// Only Yes stores and saves the offset. No leaves the loop condition true, so
					// all five measurements are repeated. Only Cancel ends the loop without
					// storing anything.
					if (hdlg == DialogResult.Yes) {
						//set focus to host value
						myPritalio.PritalioSettings.MaterialSettings.Offset25DMaterialToCamera_mm = retVal;
					
						//save value
						if (myPritalio.PritalioSettings.SaveSettings() == Result.Success 
                            && myPritalio.SupportsWritingToMachineMemory 
                            && CProMessageBox.ShowDialogOn (UILogicController.MainFrame, 
                                                           TranslationController.tr("FRM_SAVE_MACHINE", this),
                                                           TranslationController.tr("MSG_SAVE_MACHINE", this),
                                                           TranslationController.tr("BTN_SAVE"),
                                                           TranslationController.tr("BTN_CANCEL"),
                                                           MessageBoxIcon.Question) == DialogResult.OK) {
							//write to machine
							myPritalio.FlashMemory.WriteSettingsToMachineMemory ();
							myPritalio.SynchronizeMachine ();                
						}
						return Result.Success;
					}
				} while (hdlg != DialogResult.Cancel);
				return Result.GenericCanceled;
			} finally {
				myMachine.CoverMonitoring = false;
			}
		}
		
		/// <summary>
		/// Do a refinement movement for the focus height.
		/// </summary>
		/// <param name="theZPositionOfTool_mm">The teaching parameters.</param>
		private Result doZPostionRefinement(out double theZPositionOfTool_mm)
		{

            ViewFramePositioning aView = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
            // -1 stays as the value only when there is no positioning view. In that case the
            // finally block doesn't restore anything.
            double prevMaxZStep = -1;
            if (aView != null)
            {
                //Close all the sections
                aView.UpdateSectionsAvailability(ViewFramePositioning.Sections.All, false);
                //open only Z_Positioning section
                aView.UpdateSectionsAvailability(ViewFramePositioning.Sections.Z_Positioning, true);
                //disable the auto focus button
                aView.IsAutoFocusAllowed = false;
            	//but last user can change z-step value
                aView.IsEnablingBlocked = (ViewFramePositioning.Sections.XY_Positioning |
                    ViewFramePositioning.Sections.Heads |
                    ViewFramePositioning.Sections.WorkingHeadActions |
                    ViewFramePositioning.Sections.CameraHeadActions |
                    ViewFramePositioning.Sections.Operating);

                //now set max z-step value
                prevMaxZStep = aView.MaxZStep;
                // While refining, the operator's Z jog step is capped at 0.5 mm. The previous
                // limit is put back in finally.
                aView.MaxZStep = maxZStepForRefining;
            }
			if (!myPritalio.ActiveOperations.Contains (ActiveOperation.Mounting25DMaterial))
				myPritalio.ActiveOperations.Add (ActiveOperation.Mounting25DMaterial);
			try {
				double actualPos = 0;
				// If the axis is below pen-up height, it is raised to pen-up height before the
				// operator starts jogging.
				if (myPritalio.ZAxis.ReadMachinePosition (ref actualPos) == Result.Success && actualPos < myPritalio.Pen.PenUpHeight_mm) {
					myPritalio.ZAxis.MoveAbsZ (myPritalio.Pen.PenUpHeight_mm);
				}
				//move away cover monitoring
				myMachine.CoverMonitoring = false;
				
				// inform the user
				DialogResult aDlgResult = DialogResult.None;
				ThreadSafeAccess.InvokeIfRequired(UILogicController.MainFrame, delegate()
				                                  {
				                                  	CProMessageBox dlg = new CProMessageBox ();
				                                  	dlg.DialogResult = DialogResult.None;

						dlg.InfoText = TranslationController.tr ("MSG_REFINE_Z", this);
						dlg.HeaderText = TranslationController.tr ("FRM_REFINE_Z", this);
						dlg.UpdateButtons (MessageBoxButtons.OKCancel);
						dlg.Owner = UILogicController.MainFrame;
						dlg.ShowOn (UILogicController.MainFrame);

						// aView is used here only if the positioning view exists.
						if (aView != null)
							aView.FocusZStepBox ();
						
						// wait till answer exist
						while (dlg.DialogResult == DialogResult.None) {
							Application.DoEvents ();
							Thread.Sleep (100);
						}
						aDlgResult = dlg.DialogResult;

						dlg.HideSafe ();
						dlg.Close ();
				                                  });			                      
				if (aDlgResult != DialogResult.OK) {
					theZPositionOfTool_mm = -1.0;
					return Result.GenericCanceled;
				}
				
				//store the actual z position
				theZPositionOfTool_mm = -1.0;
				Result posRes = myPritalio.ZAxis.ReadMachinePosition (ref theZPositionOfTool_mm);
				if (posRes != Result.Success) {
					//take actual position
					Result headRes = myPritalio.Head.GetHeadPosition (CurrentPosition.Actual, out Point3D position);
					if ((position == null) || (headRes != Result.Success) || position.Z < 0) {
						theZPositionOfTool_mm = -1.0;
						return Result.FocusRefinementErroneousPos;
					}
					//use saved value instead
					theZPositionOfTool_mm = position.Z;
				}
				return Result.Success;
			} finally {
				//activate Gui again
                if (aView != null)
                {
                    //undo changes
                    aView.IsEnablingBlocked = ViewFramePositioning.Sections.None;
                    // Changes made to the view are undone in reverse order. After the sections are
                    // re-enabled, updateNotAllowedMovings reapplies the machine's own movement
                    // limits.
                    aView.UpdateSectionsAvailability(ViewFramePositioning.Sections.All, true);
                    myMachine.updateNotAllowedMovings();
                    aView.IsAutoFocusAllowed = true;
                    aView.MaxZStep = prevMaxZStep;
                }
			}
			
			
			
		}
		
		/// <summary>
		/// Picks the refinement tool.
		/// </summary>
		private Result pickFittingTool()
		{
			// The material parameters operation is looked up on the operation stack, and its absence is reported as
			// MagazinNotAvailable.
			OperationMaterialParameters paramOpr = UILogicController.OperationStack.GetOperation((int)OperationID.MaterialParameters) as OperationMaterialParameters;
			if (paramOpr == null)
				return Result.MagazinNotAvailable;

			//needed to have mounting for the 25D material
			if (!paramOpr.Prepare25DMode ())
				return Result.FocusRefinementInvalidPosition;
			return Result.Success;
		}

		/// <summary>
		/// Called when [commit operation].
		/// </summary>
		protected override void commitOperation()
		{
			myMode = TeachCameraMode.Unknown;
		}
		
		/// <summary>
		/// Called when [stop operation].
		/// </summary>
		protected override void stopOperation()
		{
			myMode = TeachCameraMode.Unknown;

			// Erase Temporary rect2d
			if (myRect2dId != BaseModel.InvalidID) 
			{
				ViewController aView = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
				if (aView != null) 
				{
					aView.DisplayerPrimitives.EraseTemporary(myRect2dId);
				}
				myRect2dId = BaseModel.InvalidID;
			}
		}
		
		/// <summary>
		/// Called when [resume operation].
		/// </summary>
		protected override void resumeOperation()
		{
		}
		
		/// <summary>
		/// Called when [suspend operation].
		/// </summary>
		protected override void suspendOperation()
		{
			// Erase Temporary rect2d
			if (myRect2dId != BaseModel.InvalidID) 
			{
				ViewController aView = UILogicController.InstanceRP.MachiningDisplay.MachiningView;
				if (aView != null) 
				{
					aView.DisplayerPrimitives.EraseTemporary(myRect2dId);
				}
				myRect2dId = BaseModel.InvalidID;
			}
		}
		
		/// <summary>
		/// sets the kind of calibration be made.
		/// </summary>
		/// <param name="theParameter">calibration type: TeachCameraMode enumeration.</param>
		public void SetParameter(object theParameter)
		{
			// Only a TeachCameraMode value changes the mode, and any other argument is ignored.
			// Commit and stop reset the mode to Unknown, so a preset applies to a single run.
			if (theParameter is TeachCameraMode)
				myMode = (TeachCameraMode)theParameter;
		}
		
		private enum operationSteps
		{
			insertToolInMagazin = 0,
			selectPosition = 1,
			drillAndMeasure = 2,
			finishFault = 3,
			finishOK = 4
		};
	}
}
