/*
 * Runs an interactive operation that teaches the offset between the tool head and the camera, and
 * in other modes the camera's Z focus offset for 2.5D work. startOperation picks a path from the
 * current mode. The Z modes hand the work to a camera settings controller and commit straight
 * away. The XY path opens the 2D machine view, sets the first step and shows the operation view.
 * From then on the view's Apply, Close and OK events drive a small step machine through nextState
 * and setUserInfos, and the drilled result waits in fields until OK writes it to the settings. The
 * mouse mover state is saved on entry and restored on OK or abort, and the drill-area rectangle is
 * a temporary primitive erased on stop or suspend.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.Maths;

using GALDELIO.CPro2DBase.Machines.Auxiliaries;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.Utility.UI;


namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// Operation to teach the offset between camera and tool head
    /// </summary>
    internal sealed partial class OperationCameraHeadOffset : OperationController, IParameterizable
    {
		/// <summary>
		/// The mode field and SetParameter work with TeachCameraSettings.TeachCameraMode, which is
		/// a separate type from this nested enum.
		/// </summary>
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

        /// <summary>
        /// the current status of the camera calibration operation.
        /// </summary>
		private TeachCameraSettings.TeachCameraMode myMode = TeachCameraSettings.TeachCameraMode.Unknown;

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
        /// the camera settings controller of the current run, made on demand.
        /// </summary>
        private object myControllerVariable;

        /// <summary>
        /// whether the reference tool is in the clamp.
        /// </summary>
        private bool myIsToolInClamp;

        /// <summary>
        /// the drilled position that is stored with the new offset.
        /// </summary>
        private Point2D myTeachingPosition;

		/// <summary>
		/// the default constructor.
		/// Initializes the display name of the operation
        /// and associates the operation with its matching view.
		/// </summary>
		public OperationCameraHeadOffset() : base((int)OperationID.CameraHeadOffset)
		{
			// The view created here raises the Apply, Close and OK events that reach onViewApply,
			// onViewClose and onViewOk below.
			OperationView = new FormCameraHeadOffset();
			// With Unknown, startOperation matches none of its mode checks, so it takes the
			// drilling XY path. Only NoZOffset, which commitOperation and stopOperation set, makes
			// it ask the user which method to use.
			myMode = TeachCameraSettings.TeachCameraMode.Unknown;
			// These units are what measureFocusHeight uses when it turns millimetre readings into
			// the values shown in its result message.
			myUSInfo.AngleUnit = AngleUnits.Degrees;
			myUSInfo.LengthUnit = LengthUnits.mm;
		}
		
		/// <summary>
		/// Teachs the Z focus offset
		/// </summary>
		/// <returns>Result of the teaching procedure.</returns>
		private Result teachZFocusOffset()
		{	
			//Z - focus teaching is required
			try {
				// The result of each stage is checked in turn, and the first one that does not
				// succeed is returned unchanged to the caller.
				Result res;

				//pick the refinement tool
				res = pickFittingTool ();
				// If the 2.5D material parameters cannot be prepared, teaching ends here with that
				// result, before any head switch or movement.
				if (res != Result.Success)
					return res;
				
				//ensure working head is active
				myPritalio.Head.SetActiveHead (HeadTypes.mtWorkingHead, false);
				
				//prepare for all
				if (myPritalio.PritalioSettings.IsVacuumTableMounted)
					myPritalio.VacuumCleaner.SetVacuumStatus (GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.OFF);
				// The mouse mover is switched on so the user can jog the head to a free spot on
				// the table while the prompt below is open.
				UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = true;
				// Set after a failed position check, so the next prompt starts with the
				// invalid-position warning in front of the usual instruction.
				bool isRepetition = false;
				
				// This loop ends only in three ways: the head target lies inside the working area,
				// the user cancels, or the position or working area cannot be used.
				while (true) {
					// ask user to move in free field of the measuring table
					DialogResult aDlgResult = DialogResult.None;
					// The box is built and polled on the UI thread. Application.DoEvents every 100
					// ms pumps messages until a button sets a DialogResult, and only then is the
					// box hidden and closed.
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
						          	System.Threading.Thread.Sleep (100);
						          }
						          aDlgResult = dlg.DialogResult;
						          dlg.HideSafe ();
						          dlg.Close ();
					                                  });
					// Any answer other than OK, including closing the box, cancels the whole Z
					// teaching.
					if (aDlgResult != DialogResult.OK) {
						return Result.GenericCanceled;
					}
					
					//check current position and conditions
					Point3D position;
					// The working head's Target position, the place it was last commanded to, is
					// the one checked against the working area.
					Result posRes = myPritalio.Head.GetHeadPosition (HeadTypes.mtWorkingHead, CurrentPosition.Target, out position);
					// A missing position, a failed read, a missing working area or one with a
					// non-positive value ends teaching at once instead of asking the user again.
					if ((position == null) || (posRes != Result.Success) || myPritalio.PritalioSettings.WorkingArea_mm == null || !myPritalio.PritalioSettings.WorkingArea_mm.AreAllValuesPositive ()) {
						return Result.FocusRefinementInvalidPosition;
					}
					// This is the only way out of the loop that carries on with the refinement.
					if (myPritalio.PritalioSettings.WorkingArea_mm.IsInside (position))
						break;
					// A short pause keeps the UI responsive before the prompt is shown again with
					// the warning.
					Application.DoEvents ();
					System.Threading.Thread.Sleep (350);
					isRepetition = true;
				}
				
				//do refinement
				res = doZPostionRefinement (out double zPosRef);
				if (res != Result.Success)
					return res;
					
				// doZPostionRefinement reports -1 when it fails or is cancelled, so zero or less
				// is rejected. Any positive reading becomes the material surface level.
				if (zPosRef <= 0) {
					return Result.FocusRefinementInvalidHeight;
				} else
					myPritalio.PritalioSettings.Material.Material_SurfaceLevel_mm = zPosRef;

				// The TeachMaterialHeight25D flag is held only around the relative Z move of -0.25
				// and is removed right after. The finally block removes it again in case an
				// exception skipped that step.
				if (!myPritalio.ActiveOperations.Contains (ActiveOperation.TeachMaterialHeight25D))
					myPritalio.ActiveOperations.Add (ActiveOperation.TeachMaterialHeight25D);
				myPritalio.ZAxis.MoveRelZ (-0.25);
				if (myPritalio.ActiveOperations.Contains (ActiveOperation.TeachMaterialHeight25D))
					myPritalio.ActiveOperations.Remove (ActiveOperation.TeachMaterialHeight25D);
				
				//ask user to close the cover and remove the paper
				CProMessageBox.ShowDialogOn (UILogicController.MainFrame,
                                             TranslationController.tr ("FRM_TEACH_OFFSET", this), 
				                             TranslationController.tr ("MSG_CLOSE_COVER_AND_REMOVE_PAPER", this), 
                                             MessageBoxButtons.OK, 
                                             MessageBoxIcon.Asterisk);
				// The prompt keeps coming back while the cover reports anything other than Closed.
				// The loop also stops if the cover state cannot be read, and it never runs in
				// simulation.
				CoverState cs = default(CoverState);
				while (myPritalio.Cover.GetCoverState (ref cs, false) == Result.Success && cs != CoverState.Closed && myPritalio.ApplicationMode != ApplicationMode.Simulation) {
					CProMessageBox.ShowDialogOn (UILogicController.MainFrame,
                                                 TranslationController.tr ("FRM_TEACH_OFFSET", this), 
					                             TranslationController.tr ("MSG_CLOSE_COVER_AND_REMOVE_PAPER", this), 
                                                 MessageBoxButtons.OK, 
				                                 MessageBoxIcon.Asterisk);
				}
				
				// The camera head is made active before the focus height is measured, because that
				// measurement autofocuses the camera.
				myPritalio.Head.SetActiveHead (HeadTypes.CameraHead, false);
				
				//measure the paper thickness
				res = measureFocusHeight ();
				// The result of the focus measurement, including a user cancel, is what this whole
				// method returns.
				return res;	
			} finally {
				// Runs on every exit, including the early returns and exceptions, so the flag
				// added here or by doZPostionRefinement does not stay set.
				if (myPritalio.ActiveOperations.Contains (ActiveOperation.TeachMaterialHeight25D))
					myPritalio.ActiveOperations.Remove (ActiveOperation.TeachMaterialHeight25D);
			}

		}
		
		/// <summary>
		/// Apply moves from insertToolInMagazin to selectPosition once the reference tool is
		/// picked, and from selectPosition to finishOK or finishFault after drilling. A further
		/// Apply in a finish step goes back to selectPosition to repeat the run.
		/// </summary>
		private enum operationSteps
		{
			insertToolInMagazin = 0,
			selectPosition = 1,
			drillAndMeasure = 2,
			finishFault = 3,
			finishOK = 4
		};

        /// <summary>
        /// information about unit selection.
        /// </summary>
		private UnitSystemInfo myUSInfo;
		
		/// <summary>
		/// Measures the focus height.
		/// </summary>
		private Result measureFocusHeight()
		{
			//disable measuring movements
			myMachine.CoverMonitoring = true;
			// The finally block turns CoverMonitoring off again on every exit from the
			// measurement.
			try {
				
				//move to high level
				Result res = myPritalio.ZAxis.MoveAbsZ (0.0);
				if (res != Result.Success)
					return res;

				//move camera to current position
				Point3D headPosition;
				// The head's machine position is read so the camera can be centred over the same
				// XY where the Z height was just refined.
				res = myPritalio.Head.GetHeadPosition (CurrentPosition.Machine, out headPosition);
				if (res == Result.Success)
					res = myPritalio.Camera.MoveCameraToPosition (headPosition.X, headPosition.Y);
				if (res != Result.Success)
					return res;
				
				//make focusing y times
				double measuredHeight;
				List<double> allFocusHeight;
				int retryCount;
				Result posRes;
				Point3D position;
				DialogResult hdlg;
				// Each pass takes five focus samples and shows them. Yes stores the offset and
				// ends the method, No runs a fresh pass, and Cancel leaves the loop with
				// GenericCanceled.
				do {
					//do measurement
					measuredHeight = 0.0;
					allFocusHeight = new List<double> ();
					// Outside simulation, each autofocus call goes through a utility that repeats
					// it while the cover is open, the pressure is low or the table is open, using
					// the translated cover message.
					for (retryCount = 0; retryCount < 5; retryCount++) {
						if (myPritalio.ApplicationMode != ApplicationMode.Simulation)
							res = PritalioUtility.RepeatWhileCoverOpenOrPressureLowOrTableOpen (myPritalio.Camera.FocusController.AutoFocus, myPritalio, UILogicController.MainFrame, TranslationController.tr ("MSG_NO_MOVEMENT_COVER_OPEN", myMachine), TranslationController.tr ("TITLE_NO_MOVEMENT_COVER_OPEN", myMachine));
						else
							res =  myPritalio.Camera.FocusController.AutoFocus ();
						// A single failed autofocus stops the whole measurement and discards the
						// samples taken so far.
						if (res != Result.Success)
							return res;
						// The machine is synchronized before the Z reading so that the value
						// reflects the position reached by the autofocus.
						myPritalio.SynchronizeMachine ();
						Application.DoEvents ();
						
						measuredHeight = 0.0;
						// If the Z axis cannot be read, the Actual head position's Z is used
						// instead. A failed read, a null position or a negative Z ends with an
						// error, and FocusRefinementInvalidPosition is substituted when the read
						// itself succeeded.
						posRes = myPritalio.ZAxis.ReadMachinePosition (ref measuredHeight);
						if (posRes != Result.Success) {
							//take actual position
							posRes = myPritalio.Head.GetHeadPosition (CurrentPosition.Actual, out position);
							if ((posRes != Result.Success) || position == null || position.Z < 0) {
								if (posRes == Result.Success)
									posRes = Result.FocusRefinementInvalidPosition;
								return posRes;
							}
							//use saved value instead
							measuredHeight = position.Z;
						}
						// With no early return, each pass collects exactly five heights.
						allFocusHeight.Add (measuredHeight);
					}
					
					//process the values
					if (allFocusHeight.Count > 0) {
						//get the middle value
						allFocusHeight.Sort ();
						// After sorting in ascending order, index (Count-1)/2 is the median. For
						// example, 3.1, 3.0, 3.2, 2.9 and 3.05 sort to 2.9, 3.0, 3.05, 3.1, 3.2,
						// and index 2 gives 3.05.
						measuredHeight = allFocusHeight [(allFocusHeight.Count - 1) / 2];
					} else {
						// This branch is reached only if no samples were collected.
						return Result.FocusControlMeasurementError;
					}
					
					//calculate the new refine value
					double retVal = 
                        myPritalio.PritalioSettings.Material.Material_SurfaceLevel_mm 
                        + myPritalio.PritalioSettings.Material.Offset25DTeaching_SheetThickness_mm
                        - measuredHeight;
					// The offset is surface level plus sheet thickness minus the median height.
					// For example, 12.0 + 0.1 - 3.05 gives 9.05. A result of zero or less is
					// rejected as inconsistent.
					if (retVal <= 0) {
						return Result.FocusControlInconsitentValues;
					}
					
					
					// The message lists the previous offset, every sample with its own offset, the
					// sample spread and the new offset, followed by the instruction text.
					System.Text.StringBuilder sb = new System.Text.StringBuilder ();
					//add the previous value
					if (myPritalio.PritalioSettings.Material.Offset25DMaterialToCamera_mm > 0.001)
						sb.AppendFormat (TranslationController.tr ("MSG_PREVIOUS_VALUE_{0}_{1}_", this), UnitSystem.ConvertToUserValue (myPritalio.PritalioSettings.Material.Offset25DMaterialToCamera_mm, MeasureType.Length, myUSInfo), UnitSystem.GetUnitNotation (UnitSystem.UserUnits.LengthUnit));
					else
						sb.Append (TranslationController.tr ("MSG_PREVIOUS_VALUE_UNDEFINED", this));
					sb.Append (Environment.NewLine);
					sb.Append (Environment.NewLine);
					
					//process results
					sb.Append (TranslationController.tr ("MSG_RESULTS_ARE", this));
					foreach (double val in allFocusHeight) {
						// Each sample is shown with the offset it alone would give, so the user
						// can judge how much the offsets scatter before accepting the median.
						sb.AppendFormat (TranslationController.tr ("MSG_RESULT_{0}_{1}_{2}_{3}_", this), UnitSystem.ConvertToUserValue (val, MeasureType.Length, myUSInfo), UnitSystem.GetUnitNotation (UnitSystem.UserUnits.LengthUnit), UnitSystem.ConvertToUserValue (myPritalio.PritalioSettings.Material.Material_SurfaceLevel_mm + myPritalio.PritalioSettings.Material.Offset25DTeaching_SheetThickness_mm - val, MeasureType.Length, myUSInfo), UnitSystem.GetUnitNotation (UnitSystem.UserUnits.LengthUnit));
						sb.Append (Environment.NewLine);
					}
                    // Because the list is sorted ascending, these two are the largest and the
                    // smallest sample. Math.Abs turns their difference into the spread, for
                    // example 3.2 - 2.9 gives 0.3.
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
					// Yes sets the new offset in the material settings. It is written to machine
					// memory only if saving the settings succeeded, the machine supports writing,
					// and the user confirms with OK.
					if (hdlg == DialogResult.Yes) {
						//set focus to host value
						myPritalio.PritalioSettings.Material.Offset25DMaterialToCamera_mm = retVal;
					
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
							// The machine is synchronized after the flash write so the running
							// machine uses the values just written.
							myPritalio.SynchronizeMachine ();                
						}
						// The offset is already set in the in-memory settings at this point, so
						// Yes ends the method with Success.
						return Result.Success;
					}
				} while (hdlg != DialogResult.Cancel);
				// The loop is left only through Cancel, which reports the measurement as
				// cancelled.
				return Result.GenericCanceled;
			} finally {
				// Runs on every exit, so CoverMonitoring is off again after each return, including
				// the early error returns.
				myMachine.CoverMonitoring = false;
			}
		}
		
		/// <summary>
		/// Do a refinement movement for the focus height.
		/// </summary>
		/// <param name="theZPositionOfTool_mm">The teaching parameters.</param>
		private Result doZPostionRefinement(out double theZPositionOfTool_mm)
		{

            // The positioning view may be absent. In that case the panel restrictions below are
            // skipped and only the machine steps run.
            ViewFramePositioning aView = ((FormMainFrame)UILogicController.MainFrame).PositioningViewFrame;
            // -1 is only a starting value. The finally block restores prevMaxZStep only when a
            // view existed and its real step was saved.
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
                // Capping the Z step at maxZStepForRefining, 0.5, keeps each jog small while the
                // user lowers the tool onto the surface.
                aView.MaxZStep = maxZStepForRefining;
            }
			// This method adds the flag but does not remove it. The finally block in the
			// parameterless teachZFocusOffset takes care of that.
			if (!myPritalio.ActiveOperations.Contains (ActiveOperation.TeachMaterialHeight25D))
				myPritalio.ActiveOperations.Add (ActiveOperation.TeachMaterialHeight25D);
			try {
				double actualPos = 0;
				// If the current Z reading is below the pen-up height, the axis is raised to that
				// height before the user starts the refinement.
				if (myPritalio.ZAxis.ReadMachinePosition (ref actualPos) == Result.Success && actualPos < myPritalio.Pen.PenUpHeight_mm) {
					myPritalio.ZAxis.MoveAbsZ (myPritalio.Pen.PenUpHeight_mm);
				}
				//move away cover monitoring
				myMachine.CoverMonitoring = false;
				
				// inform the user
				DialogResult aDlgResult = DialogResult.None;
				// The prompt is polled on the UI thread every 100 ms until a button is chosen. The
				// Z step box gets the focus so the user can type a step straight away.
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
							System.Threading.Thread.Sleep (100);
						}
						aDlgResult = dlg.DialogResult;

						dlg.HideSafe ();
						dlg.Close ();
				                                  });			                      
				// On cancel the out value is set to -1, which the caller also rejects as an
				// invalid height.
				if (aDlgResult != DialogResult.OK) {
					theZPositionOfTool_mm = -1.0;
					return Result.GenericCanceled;
				}
				
				//store the actual z position
				theZPositionOfTool_mm = -1.0;
				// The Z reading taken after the user confirms is the tool height that is returned.
				Result posRes = myPritalio.ZAxis.ReadMachinePosition (ref theZPositionOfTool_mm);
				// If the Z axis cannot be read, the Actual head position's Z is used. A null
				// position, a failed read or a negative Z returns FocusRefinementErroneousPos with
				// -1.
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
				// Success means the out value holds a Z reading that is not negative, either from
				// the axis or from the head position.
				return Result.Success;
			} finally {
				//activate Gui again
                if (aView != null)
                {
                    //undo changes
                    aView.IsEnablingBlocked = ViewFramePositioning.Sections.None;
                    // All sections are enabled again, the movement restrictions are re-applied,
                    // and the autofocus button and the saved Z step are restored, whether the
                    // method returned normally or not.
                    aView.UpdateSectionsAvailability(ViewFramePositioning.Sections.All, true);
                    myMachine.updateNotAllowedMovings();
                    aView.IsAutoFocusAllowed = true;
                    aView.MaxZStep = prevMaxZStep;
                }
			}
			
			
			
		}

		/// <summary>
		/// The largest Z step the user may set while refining the Z height by hand.
		/// </summary>
		private const double maxZStepForRefining = 0.5;
        #region - New Methods

        /// <summary>
        /// Check, if this operation, operation A, is valid after operation B.
        /// </summary>
        /// <param name="theOtherOperationID">(i) Other operation.</param>
        /// <returns>(o) True, if this operation is valid in case it is executed after the other operation.</returns>
        public override bool IsValid(int theOtherOperationID)
        {
            // This operation may run after the tool magazine assignment and alignment operations, whatever the base class
            // decides for them.
            if (theOtherOperationID == (int)OperationID.ToolMagazinAsignment ||
                theOtherOperationID == (int)OperationID.Alignment)
            {
                return true;
            }

            // Every other preceding operation is judged by the base class.
            return base.IsValid(theOtherOperationID);
        }

        #endregion
        #region - process

        /// <summary>
        /// Called on start of the operation
        /// </summary>
        protected override void startOperation()
        {
            // These two fields are set only here, and every other member relies on them, so
            // startOperation has to run before any view event or helper.
            this.myMachine = UILogicController.InstanceRP.MachineControllerPritalio;
            this.myPritalio = this.myMachine.Pritalio;

            // isMachineConnected shows its own error box, so this branch only commits the
            // operation.
            if (!this.isMachineConnected)
            {
                this.Commit();
                return;
            }

            // The working head must be made active before any mode runs. If that fails, the result
            // code is shown in an error box and the operation is committed.
            Result aResult = this.myPritalio.Head.SetActiveHead(HeadTypes.mtWorkingHead, true);

            if (aResult != Result.NO_ERROR)
            {
                CProMessageBox.ShowDialogOn(UILogicController.MainFrame,
                                            TranslationController.tr("ID_ERROR", this),
                                            string.Format(TranslationController.tr("ID_ERROR_OPERATION_TEACH_CAMERA_WRONG_CONFIGURATION", this), aResult),
                                            TranslationController.tr("ID_OK"),
                                            MessageBoxIcon.Error);
                this.Commit();
                return;
            }

            // NoZOffset means no mode was given. Machines with 2.5D support let the user choose:
            // Yes gives AutomaticXY, No gives AutomaticFull and Cancel aborts. Other machines get
            // AutomaticXY without being asked.
            if (this.myMode == TeachCameraSettings.TeachCameraMode.NoZOffset)
            {
                if (this.myPritalio.Supports25DMode)
                {
                    DialogResult aResults;
                    CProMessageBox aMessageBox = new CProMessageBox();

                    aMessageBox.UpdateIcon(MessageBoxIcon.Question);
                    aMessageBox.HeaderText = TranslationController.tr("ID_QUESTION", this.OperationView);
                    aMessageBox.InfoText = TranslationController.tr("ID_Q_CAMERA_HEAD_OFFSET_ALTERNATIVE_METHOD", this);

                    aMessageBox.UpdateButtons(CProStdButton.Yes | CProStdButton.No | CProStdButton.Cancel);
                    aMessageBox.UpdateButtonText(CProStdButton.Yes, TranslationController.tr("ID_USE_STANDARD_REF_TOOL", this));
                    aMessageBox.UpdateButtonText(CProStdButton.No, TranslationController.tr("ID_USE_BIGGER_REF_TOOL", this));
                    aMessageBox.UpdateButtonText(CProStdButton.Cancel, TranslationController.tr("ID_CAMERA_HEAD_OFFSET_ALTERNATIVE_METHOD"));

                    aResults = aMessageBox.ShowDialog(UILogicController.MainFrame);

                    if (aResults == DialogResult.Yes)
                    {
                        this.myMode = TeachCameraSettings.TeachCameraMode.AutomaticXY;
                    }
                    else if (aResults == DialogResult.No)
                    {
                        this.myMode = TeachCameraSettings.TeachCameraMode.AutomaticFull;
                    }
                    else
                    {
                        this.Abort();
                        return;
                    }
                }
                else
                {
                    this.myMode = TeachCameraSettings.TeachCameraMode.AutomaticXY;
                }
            }

            // Clearing the field makes myController build a fresh settings controller for this run
            // instead of reusing one from an earlier run.
            this.myControllerVariable = null;

            // AutomaticFull runs the whole Z teaching through the controller and then commits. Any
            // result other than NO_ERROR or a user abort is reported as a camera fault.
            if (this.myMode == TeachCameraSettings.TeachCameraMode.AutomaticFull)
            {
                aResult = teachZFocusOffset(this.myMode);
                if (aResult != Result.NO_ERROR && aResult != Result.COMMAND_ABORTED_BY_USER)
                {
                    this.myMachine.faultMonitoring(MachineLogicController.errorUnit.Camera, aResult, TranslationController.format("ID_FAULT_OPERATION_TEACH_CAMERA_SETTINGS", this, aResult), GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.mtCaption);
                }

                this.Commit();
                return;
            }

            // AutomaticZOffset takes the same route as AutomaticFull but reports its faults under
            // a different message key.
            if (this.myMode == TeachCameraSettings.TeachCameraMode.AutomaticZOffset)
            {
                aResult = teachZFocusOffset(this.myMode);
                if (aResult != Result.NO_ERROR && aResult != Result.COMMAND_ABORTED_BY_USER)
                {
                    this.myMachine.faultMonitoring(MachineLogicController.errorUnit.Camera, aResult, string.Format(TranslationController.tr("ID_FAULT_CAMERA_HEAD_IS_NOT_MOUNTED", this), aResult), GALDELIO.Core.Client.IContracts.Enumerations.Type.InfoType.mtCaption);
                }

                this.Commit();
                return;
            }

            // Every remaining mode, including AutomaticXY and Unknown, takes the drilling path,
            // which needs the reference tool in the tool library.
            if (!this.isToolAvailiable)
            {
                this.Commit();
                return;
            }

            //Make sure that operation is valid in current frame
            TabWindow aTdiWindow = ((FormMainFrame)UILogicController.MainFrame).ViewFrame2DMachine;

            if (aTdiWindow.IsOpen)
            {
                aTdiWindow.Activate();
            }
            else
            {
                aTdiWindow.Open(TD.SandDock.WindowOpenMethod.OnScreenActivate);
            }

            // The initial step is set before the current offset is shown and before the view is
            // displayed, so the view opens with the right instruction and buttons.
            iniState();
            showResult(this.myPritalio.PritalioSettings.Camera.Offset_mm, null);
            this.OperationView.ShowView(UILogicController.MainFrame);
        }

        /// <summary>
        /// Created member camera settings controller on demands
        /// </summary>
        private TeachCameraSettingsController myController
        {
            // The controller is created on first use with the current machine and kept in an
            // object field, which is cast back on each access.
            get
            {
                if (this.myControllerVariable == null)
                {
                    this.myControllerVariable = new TeachCameraSettingsController(this.myPritalio);
                }

                return this.myControllerVariable as TeachCameraSettingsController;
            }
        }

        /// <summary>
        /// Check, if a machine is connected
        /// </summary>
        private bool isMachineConnected
        {
            get
            {
                // Besides returning false, this check shows the idle-machine error box to the
                // user.
                if (this.myMachine.IsMachineConnected == false)
                {
                    CProMessageBox.ShowErrorOn(UILogicController.MainFrame, TranslationController.tr("ID_IDLE_MACHINE"), TranslationController.tr("ID_OPERATION_NOT_SUPPORTED_BY_CURRENT_MACHINE"));
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Check, if the camera head is mountable for the current machine
        /// </summary>
        private bool isCameraHeadAvailable
        {
            get
            {
                // Returns false after telling the user, with the same translated text as both
                // title and message, that the current machine cannot mount a camera head.
                if (this.myPritalio.Head.IsHeadAvailableForMachine(GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.mtCameraHead) == false)
                {
                    CProMessageBox.ShowErrorOn(UILogicController.MainFrame, TranslationController.tr("ID_CONFIG_ERROR_OPERATION_NOT_SUPPORTED_BY_CURRENT_MACHINE"), TranslationController.tr("ID_CONFIG_ERROR_OPERATION_NOT_SUPPORTED_BY_CURRENT_MACHINE"));
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Check, if a tool, with the tool name as required for this operation, is available
        /// </summary>
        private bool isToolAvailiable
        {
            get
            {
                // The available tool classes are searched for the class ID of the standard spiral
                // drill. The first match stores its name and default diameter, which the
                // instruction text and drillAndMeasure use later.
                ToolDataHandler aToolHandle = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;
                string aClassIDRef = StandardToolIDs.ToolToClassID(StandardTools.SpiralDrill_38mm_1mm);
                bool isToolAvailiable = false;

                foreach (ToolClass aToolClass in aToolHandle.GetAvailableToolClasses())
                {
                    if (aToolClass.ClassID == aClassIDRef)
                    {
                        myRefToolName = aToolClass.Name;
                        myRefToolDiameter = aToolClass.DefaultParameterSet.Diameter;

                        /// Tool is available in tool library
                        isToolAvailiable = true;
                        break;
                    }
                }

                // The error box is shown here, so callers only need to stop the operation when
                // this returns false.
                if (isToolAvailiable == false)
                {
                    /// Tool is not available in the tool library
                    GALDELIO.Core.UI.Common.CoreResources.Forms.CProMessageBox.ShowErrorOn(UILogicController.MainFrame, TranslationController.tr("ID_ERROR", this), TranslationController.format("ID_ERROR_TOOL_NOT_FOUND_format", this, myRefToolName));
                }

                return isToolAvailiable;
            }
        }

        /// <summary>
        /// Check if the reference tool is in the optional tool magazin, defined by the machine
        /// </summary>
        private bool isToolInMagazin
        {
            get
            {
                string aReferenceToolClassId = StandardToolIDs.ToolToClassID(StandardTools.SpiralDrill_38mm_1mm);

                // Magazine spots are indexed from 1 to Count. A machine without a magazine always
                // counts as having the tool.
                if (OperationToolMagazin.HasMagazin)
                {
                    for (int i = 1; i <= myPritalio.ToolController.ToolHolderMagazine.Count; i++)
                    {
                        if (myPritalio.ToolController.ToolHolderMagazine[i].ToolType_ClassId == aReferenceToolClassId)
                        {
                            return true;
                        }
                    }

                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Pick up the reference tool and move to the teaching position
        /// </summary>
        /// <returns>(o) True, if the reference tool is ready for use</returns>
        private bool pickRefTool()
        {
            /// Tool is already mounted
            if (this.myIsToolInClamp)
            {
                // Once the tool is known to be in the clamp, nothing is picked and no move is
                // made.
                return true;
            }

            /// Ask user to assign the reference tool to the magazin
            if (!this.isToolInMagazin)
            {
                // The user is sent to the tool magazine assignment, and the magazine is checked
                // again afterwards, because the user may not have assigned the tool.
                string aMessage = TranslationController.format("ID_MOUNT_TOOL_format", "GALDELIO.Pritalio.UI.MachineLogicController", myRefToolName);
                OperationToolMagazin.ExecuteToolMagazineAssignment(aMessage);
            }

            if (!this.isToolInMagazin)
            {
                return false;
            }

            // From here on the tool is in the magazine, or the machine has no magazine.
            string aReferenceToolClassId = StandardToolIDs.ToolToClassID(StandardTools.SpiralDrill_38mm_1mm);

            /// Try to mount the tool automaticly
            if (this.myPritalio.HasAutoToolExchange &&
                this.myPritalio.ToolController.ToolHolderMagazine != null)
            {
                // Every spot holding the reference class is picked in turn, and any pick that
                // fails returns false.
                for (int aSpot = 1; aSpot <= this.myPritalio.ToolController.ToolHolderMagazine.Count; aSpot++)
                {
                    /// Find spot at magazin, which matches the tool
                    if (this.myPritalio.ToolController.ToolHolderMagazine[aSpot].ToolType_ClassId == aReferenceToolClassId)
                    {
                        if (OperationToolMagazin.PickTool(aSpot) != Result.NO_ERROR)
                        {
                            return false;
                        }
                    }
                }

                // After picking, the head moves to the controller's teaching position. This
                // succeeds only if that position exists, its values pass
                // AreAllValuesPositive(true) and the move returns NO_ERROR.
                Point2D aTeachingPosition = this.myController.TeachingPosition_mm;

                if (aTeachingPosition == null || !aTeachingPosition.AreAllValuesPositive(true))
                {
                    return false;
                }

                return this.myMachine.Pritalio.Movement.MoveAbs(aTeachingPosition) == Result.NO_ERROR;
            }

            /// Try to mount the tool manual
            Point4D aMachinePosition = null;
            // For a manual exchange the real head position is saved first, so the head can go back
            // to it after the user has been told to mount the tool.
            this.myMachine.Pritalio.Head.GetHeadPosition(CurrentPosition.mtRealPosition, out aMachinePosition);

            ToolControllerUtility.MoveToManualToolExchangePosition(this.myMachine.Pritalio);

            CProMessageBox.ShowDialogOn(UILogicController.MainFrame,
                                        TranslationController.tr("ID_INFORMATION", this),
                                        TranslationController.tr("ID_MOVE_OPERATION_FROM_TO_CLAMP_POSITION_format", this),
                                        TranslationController.tr("ID_OK"),
                                        MessageBoxIcon.Information);

            // Returning false keeps the step at inserting the tool. onViewClose later marks the
            // tool as clamped.
            this.myMachine.MoveToAbsPos(aMachinePosition);
            return false;
        }

        /// <summary>
        /// Set the initial state of the operation
        /// </summary>
        private void iniState()
        {
            // The drill area is drawn unless there is no motion device or the machine type is E33.
            if (this.myPritalio.SystemType != MotionIOConstants.SystemType.NoDevice &&
                this.myPritalio.MachineType != PritalioTypes.E33)
            {
                displayBndBox(true);
            }

            // The tool counts as clamped only if the loaded tool's class ID matches the reference
            // spiral drill.
            ToolInstance aLoadedTool = this.myMachine.Pritalio.ToolController.CurrentlyLoadedTool;
            this.myIsToolInClamp = aLoadedTool != null &&
                                   aLoadedTool.CurrentToolTask.ToolClass.ClassID == StandardToolIDs.ToolToClassID(StandardTools.SpiralDrill_38mm_1mm);
            // When the tool is clamped, pickRefTool returns true at once, so the step stays at
            // selectPosition. Otherwise the run starts at insertToolInMagazin.
            this.myStatus = operationSteps.selectPosition;

            if (this.myIsToolInClamp)
            {
                /// Ini State: Pick up reference tool
                if (!this.pickRefTool())
                {
                    this.myStatus = operationSteps.selectPosition;
                }
            }
            else
            {
                this.myStatus = operationSteps.insertToolInMagazin;
            }

            /// Move to initial point
            Point2D aTeachingPosition = this.myController.TeachingPosition_mm;
            // The head moves to the teaching position only if the controller has one whose values
            // pass AreAllValuesPositive(true).
            if (aTeachingPosition != null && aTeachingPosition.AreAllValuesPositive(true))
            {
                this.myMachine.Pritalio.Movement.MoveAbs(aTeachingPosition);
            }

            /// Backup current state
            this.myWasMouseMoverActive = UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive;
            UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = true;

            /// Set first step 
            setUserInfos(myStatus);
        }

        /// <summary>
        /// Switch to the next step of the operation
        /// </summary>
        private void nextState()
        {
            // Each Apply moves one step: selectPosition drills and ends in finishOK or
            // finishFault, a finish step returns to selectPosition for a repeat, and
            // insertToolInMagazin advances only when pickRefTool succeeds.
            switch (this.myStatus)
            {
                case operationSteps.selectPosition:
                    {
                        if (this.drillAndMeasure())
                        {
                            this.myStatus = operationSteps.finishOK;
                        }
                        else
                        {
                            this.myStatus = operationSteps.finishFault;
                        }
                        break;
                    }
                case operationSteps.drillAndMeasure:
                    {
                        break;
                    }
                case operationSteps.finishFault:
                case operationSteps.finishOK:
                    {
                        this.myStatus = operationSteps.selectPosition;
                        break;
                    }
                /// Perform Tool Tackle
                case operationSteps.insertToolInMagazin:
                    {
                        if (this.pickRefTool())
                        {
                            this.myStatus = operationSteps.selectPosition;
                        }
                        break;
                    }
                default:
                    {
                        break;
                    }
            }

            // The view is refreshed for whatever step is now current, even when the step did not
            // change.
            setUserInfos(myStatus);
        }

        /// <summary>
        /// Update the view for the given step
        /// </summary>
        /// <param name="theStatus">(i) current step</param>
        private void setUserInfos(operationSteps theStatus)
        {
            // ShowDialogButtons takes names separated by "|". OK is enabled only in finishOK, the
            // one step in which a new offset is held.
            FormCameraHeadOffset aCast = this.OperationView as FormCameraHeadOffset;

            switch (theStatus)
            {
                case operationSteps.finishOK:
                    {
                        aCast.Instruction = TranslationController.tr("ID_INSTRUCTION_CAMERA_HEAD_OFFSET_OK", this);
                        aCast.ShowDialogButtons = "Apply|Close|OK";
                        aCast.StartButtonLocKey = "ID_REPEAT";
                        aCast.EnableOKButton = true;
                        break;
                    }
                case operationSteps.finishFault:
                    {
                        aCast.Instruction = TranslationController.tr("ID_INSTRUCTION_CAMERA_HEAD_OFFSET_ERROR", this);
                        aCast.ShowDialogButtons = "Apply|Close";
                        aCast.StartButtonLocKey = "ID_REPEAT";
                        aCast.EnableOKButton = false;
                        break;
                    }
                case operationSteps.insertToolInMagazin:
                    {
                        aCast.Instruction = TranslationController.format("ID_INSTRUCTION_INSTALL_TOOL_format", this, myRefToolName);
                        aCast.ShowDialogButtons = "Apply|Close";
                        aCast.StartButtonLocKey = "ID_START";
                        aCast.SkipButtonLocKey = "ID_CANCEL";
                        aCast.EnableOKButton = false;
                        break;
                    }
                case operationSteps.selectPosition:
                    {
                        aCast.Instruction = TranslationController.tr("ID_INSTRUCTION_CAMERA_HEAD_OFFSET", this);
                        aCast.ShowDialogButtons = "Apply";
                        aCast.StartButtonLocKey = "ID_START";
                        aCast.EnableOKButton = false;
                        break;
                    }
                // drillAndMeasure and unlisted steps leave the view as it is.
                case operationSteps.drillAndMeasure:
                    {
                        break;
                    }
                default:
                    {
                        break;
                    }
            }
        }

        /// <summary>
        /// Called on abort of operation
        /// </summary>
        protected override void abortOperation()
        {
            //reset mousemover
            this.myMachine.MouseMoverActive = this.myWasMouseMoverActive;
        }

        /// <summary>
        /// Called on user hit OK button
        /// </summary>
        /// <param name="theSender">(i) Sender object.</param>
        /// <param name="theArgs">(i) View event parameters.</param>
        protected override void onViewOk(object theSender, EventArgs theArgs)
        {
            // Only the offset and drilled position from the last successful drillAndMeasure are
            // written to the settings, and the machine is synchronized before saving.
            this.myController.SetCameraOffset(this.myNewOffset, this.myTeachingPosition);
            this.myPritalio.SynchronizeMachine();

            // The flash write is offered only if saving succeeded and the machine supports writing
            // to machine memory, and it happens only when the user confirms with OK.
            if (this.myPritalio.PritalioSettings.SaveSettings() == Result.NO_ERROR &&
                this.myPritalio.SupportsWritingToMachineMemory)
            {
                DialogResult aResult = CProMessageBox.ShowDialogOn(UILogicController.MainFrame,
                    TranslationController.tr("ID_FINISH_CAMERA_HEAD", this),
                    TranslationController.tr("ID_QUESTION", this),
                    TranslationController.tr("ID_OK"),
                    TranslationController.tr("ID_CANCEL"),
                    MessageBoxIcon.Question);

                if (aResult == DialogResult.OK)
                {
                    this.myPritalio.FlashMemory.WriteSettingsToMachineMemory();
                    this.myPritalio.SynchronizeMachine();
                }
            }

            //reset mousemover
            UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = this.myWasMouseMoverActive;
            // The mouse mover is restored before the base class finishes the operation.
            base.onViewOk(theSender, theArgs);
        }

        /// <summary>
        /// Called on operation hit "Apply"
        /// </summary>
        /// <param name="theSender">(i) Sender object.</param>
        /// <param name="theArgs">(i) View event parameters.</param>
        protected override void onViewApply(object theSender, EventArgs theArgs)
        {
            // Apply is the only event that advances the step machine without also changing the
            // clamp state.
            this.nextState();
        }

        
        /// <summary>
        /// Called on user hit close button
        /// </summary>
        /// <param name="theSender">(i) Sender object.</param>
        /// <param name="theArgs">(i) View event parameters.</param>
        protected override void onViewClose(object theSender, EventArgs theArgs)
        {
            // Close means the user has put the reference tool in the clamp. A new instance of the
            // reference class is loaded into spot 0 and the tool library is saved.
            ToolDataHandler aToolHandle = UILogicController.InstanceRP.ToolLibrary.ToolDataHandler;

            // ...put camera centering tool in clamp spot
            string aReferenceToolClassId = StandardToolIDs.ToolToClassID(StandardTools.SpiralDrill_38mm_1mm);
            ToolClass aToolClass = aToolHandle.FindToolClass(aReferenceToolClassId);

            ToolInstance aToolInstance = null;
            // If no instance is created, the clamp and the library are left unchanged, but the
            // tool is still marked as clamped below.
            aToolHandle.CreateToolInstance(aToolClass, out aToolInstance);

            if (aToolInstance != null)
            {
                /// Update tool in clamp spot
                this.myMachine.Pritalio.ToolController.SetCurrentlyLoadedTool(0, aToolInstance);
                aToolHandle.Save();
                // The tool holder view is refreshed so it shows the tool now set in spot 0.
                UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderView();
            }

            this.myIsToolInClamp = true;
            // With the tool now marked as clamped, nextState's call to pickRefTool succeeds at
            // once and moves the run on to selectPosition. In the finish steps, Close leads back
            // to selectPosition the same way.
            this.nextState();
        }

        /// <summary>
        /// Drill the reference cross and measure it with the camera
        /// </summary>
        /// <returns>(o) True, if a new offset was determined</returns>
        private bool drillAndMeasure()
        {
            FormCameraHeadOffset aCast =  this.OperationView as FormCameraHeadOffset;

            // The view is disabled and the machine is set up for drilling: cover monitoring on,
            // drilling mode, mouse mover off and vacuum on. All of this is undone after the
            // controller step.
            aCast.Enabled = false;
            this.myMachine.CoverMonitoring = true;
            this.myPritalio.ProcessingMode = GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode.plDrilling;
            UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = false;

            this.myPritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.ON);

            // The offset is copied before the run because it is copied back into the settings
            // afterwards. The settings keep the old value until the user confirms with OK.
            Point2D aOldOffset = new Point2D(this.myPritalio.PritalioSettings.Camera.Offset_mm);

            TeachCameraSettingsController aController = this.myController;
            // Automatic mode and the reference tool diameter found by isToolAvailiable are passed
            // to the controller before its step starts.
            aController.Parameters.IsAutomaticMode = true;
            aController.Parameters.CurrentToolDiameter_mm = this.myRefToolDiameter;

            // KeepToolInClamp is forced on during the run and set back to its saved value
            // afterwards.
            bool aKeepToolInClamp = this.myPritalio.Camera.KeepToolInClamp;
            this.myPritalio.Camera.KeepToolInClamp = true;

            aController.ManualCenteringDelegate = this.myMachine.onAlignment_ManualCenteringNeeded;
            // The controller runs its advanced step on the main frame and calls the machine's
            // manual centering handler when it needs centering by hand. The code below runs only
            // after StartStep returns.
            aController.StartStep(((GALDELIO.CPro2DBase.UI.FormMainFrame)(UILogicController.MainFrame)), SetUpControllerMode.Advanced);

            // The settings are restored in the reverse order of the setup above, whatever the
            // controller's result.
            this.myPritalio.Camera.KeepToolInClamp = aKeepToolInClamp;
            this.myMachine.CoverMonitoring = false;
            this.myPritalio.VacuumCleaner.ForceSwitchOff();
            this.myPritalio.ProcessingMode = GALDELIO.CPro2DBase.Machines.Enumerations.ProcessingMode.plMilling;
            UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = true;
            aCast.Enabled = true;

            /// Update state of reference tool
            if (aController.Parameters.CameraOffset_mm == null)
            {
                this.showError("ID_ERROR_CANNOT_UPDATE_CAMERA_HEAD_REF_TOOL", Result.COMMAND_TOOLCHANGER_REFTOOL_QUERY_FAILED);
                return false;
            }

            // A copy of the measured offset is kept, separate from the controller's parameters,
            // until onViewOk applies it.
            myNewOffset = new Point2D(aController.Parameters.CameraOffset_mm);

            /// Keep the old offset in the settings until the user confirms the new one
            Point2D.DeepCopyValues(aOldOffset, this.myPritalio.PritalioSettings.Camera.Offset_mm);

            // Both offsets are shown so the user can compare them before pressing OK.
            showResult(aOldOffset, this.myNewOffset);

            this.myTeachingPosition = new Point2D();
            // The last drilled position is copied so onViewOk can store it together with the new
            // offset.
            Point2D.DeepCopyValues(aController.Parameters.LastDrilledPosition_mm, this.myTeachingPosition);
            return true;
        }

        /// <summary>
        /// Create and update the bounding box display, to show the user, where the
        /// camera head has drilled the cross.
        /// </summary>
        /// <param name="isUpdateView">(i) True, if the bnd box should be updated on screen, too</param>
        protected void displayBndBox(bool isUpdateView)
        {
            TeachCameraSettingsController aController = this.myController;
            ViewController aView = (ViewController)UILogicController.InstanceRP.MachiningDisplay.MachiningView;

            // Without a machining view nothing is drawn, and no rectangle id is created.
            if (aView == null)
            {
                return;
            }

            /// 1.) Determine color and 2d rect object for usage in cpro
            if (this.myRect2dId == -1)
            {
                // The temporary rectangle is created once. An id of -1 means none exists, and
                // stopOperation and suspendOperation set it back to -1 after erasing it.
                this.myRect2dId = aView.DisplayerPrimitives.CreateTemporary(PrimitiveType.Rectangle2d);
            }

            // The color is looked up only once, while it is still Transparent, from a preference
            // entry, with orange as the fallback.
            if (this.myAreaColor == Color.Transparent)
            {
                if (GALDELIO.Core.UI.UILogicController.PreferencesController.IsValueFound(null, 1023))
                {
                    this.myAreaColor = GALDELIO.Core.UI.UILogicController.PreferencesController.GetColorValue(null, 1023);
                }
                else
                {
                    this.myAreaColor = Color.Orange;
                }
            }

            /// 2.) determine area in cpro for controller
            if (this.myAreaRectangle == null && aController == null)
            {
                // myController always returns an instance, so this return is not reached from
                // here, and the rectangle is copied from the controller's DrillArea on each call.
                return;
            }

            if (aController != null)
            {
                this.myAreaRectangle = aController.DrillArea.DeepCopy();
            }

            // The rectangle is passed as XMin, YMin, XMax, YMax, in that order, and drawn with a
            // line width of 2.0.
            double[] aArrayDrillArea = new double[4];
            aArrayDrillArea[0] = this.myAreaRectangle.XMin;
            aArrayDrillArea[1] = this.myAreaRectangle.YMin;
            aArrayDrillArea[2] = this.myAreaRectangle.XMax;
            aArrayDrillArea[3] = this.myAreaRectangle.YMax;

            List<double> aArrayOutlineRestrictions = new List<double>(aArrayDrillArea);
            
            aView.DisplayerPrimitives.DisplayTemporary(myRect2dId, aArrayOutlineRestrictions,
                                                                                     this.myAreaColor, 2.0);
            if (isUpdateView)
            {
                // The display is refreshed only when the caller asks for it. iniState does ask.
                aView.DisplayerPrimitives.UpdateTemporaryContext();
            }
        }

        /// <summary>
        /// Show result
        /// </summary>
        /// <param name="theOldOffset">(i) old offset</param>
        /// <param name="theNewOffset">(i) new offset</param>
        private void showResult(GALDELIO.Core.Utility.Point2D theOldOffset, GALDELIO.Core.Utility.Point2D theNewOffset)
        {
            FormCameraHeadOffset aCast = this.OperationView as FormCameraHeadOffset;

            // Without a new offset, only the old offset is shown, as at the start of the
            // operation.
            if (theNewOffset != null)
            {
                aCast.ResultString = TranslationController.format("ID_CAMERA_HEAD_OFFSET_format", this, theNewOffset.X, theNewOffset.Y, theOldOffset.X, theOldOffset.Y);
            }
            else
            {
                aCast.ResultString = TranslationController.format("ID_CAMERA_HEAD_OLD_CAMERA_OFFSET_format", this, theOldOffset.X, theOldOffset.Y);
            }
        }

        /// <summary>
        /// Set result
        /// </summary>
        /// <param name="theError">(i) error message</param>
        /// <param name="theReason">(i) error reason</param>
        private void showError(string theError, Result theReason)
        {
            FormCameraHeadOffset aCast = this.OperationView as FormCameraHeadOffset;

            // The error key is formatted with the name of the Result value.
            aCast.ResultString = TranslationController.format(theError, this, theReason.ToString());
        }

        /// <summary>
        /// Teach camera's z focus offset
        /// </summary>
        /// <param name="theMode">(i) operation mode</param>
        /// <returns>(o) current error, see Result for details</returns>
        private Result teachZFocusOffset(TeachCameraSettings.TeachCameraMode theMode)
        {
            Result aResult;

            /// 1st step -> find a fitting tool
            aResult = this.pickFittingTool();
            // Z teaching stops here if the material parameters cannot be prepared for 2.5D mode.
            if (aResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.NO_ERROR)
            {
                return aResult;
            }

            // On a machine with a full Z axis, the positioning frame's Z button 0 is toggled
            // before teaching starts.
            if (this.myPritalio.ZAxis1.IsFullAxis)
            {
                (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame.ToggleZButton(0);
            }

            UILogicController.InstanceRP.MachineControllerPritalio.MouseMoverActive = true;

            /// Disables maximum 10mm step to allow using civil material
            double anOldZStep_mm = -1.0;

            // The field is cleared so this teaching run works with a fresh controller.
            this.myControllerVariable = null;
            TeachCameraSettingsController aController = this.myController;

            /// Prepare Z-axis for automatic mode
            Action aEnable = delegate()
            {
                // These are the same restrictions as in doZPostionRefinement: only Z positioning
                // stays usable, autofocus is off, and the Z step is capped at 0.5 mm.
                ViewFramePositioning aPosFrame = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
                if (aPosFrame != null)
                {
                    aPosFrame.UpdateSectionsAvailability(ViewFramePositioning.Sections.All, false);
                    aPosFrame.UpdateSectionsAvailability(ViewFramePositioning.Sections.Z_Positioning, true);
                    aPosFrame.IsAutoFocusAllowed = false;
                    aPosFrame.IsEnablingBlocked = ViewFramePositioning.Sections.XY_Positioning |
                                                  ViewFramePositioning.Sections.Heads |
                                                  ViewFramePositioning.Sections.WorkingHeadActions |
                                                  ViewFramePositioning.Sections.CameraHeadActions |
                                                  ViewFramePositioning.Sections.Operating;
                    // The old step is captured by the closure, so aDisable can restore it. If
                    // aEnable never ran, it restores -1.
                    anOldZStep_mm = aPosFrame.MaxZStep;
                    aPosFrame.MaxZStep = 0.5;
                    aPosFrame.FocusZStepBox();
                }
            };

            /// Enable always all sections again
            Action aDisable = delegate()
            {
                // Undoes everything aEnable changed and re-applies the machine's movement
                // restrictions.
                ViewFramePositioning aPosFrame = (UILogicController.MainFrame as FormMainFrame).PositioningViewFrame;
                if (aPosFrame != null)
                {
                    aPosFrame.IsEnablingBlocked = ViewFramePositioning.Sections.None;
                    aPosFrame.UpdateSectionsAvailability(ViewFramePositioning.Sections.All, true);
                    this.myMachine.updateNotAllowedMovings();
                    aPosFrame.IsAutoFocusAllowed = true;
                    aPosFrame.MaxZStep = anOldZStep_mm;
                }
            };

            /// Teach Z-axis with automatic mode
            return aController.TeachZOffset25D(aEnable, aDisable, this.myMode);
        }

        /// <summary>
        /// Prepare the material parameters for the 2.5D mode
        /// </summary>
        /// <returns>(o) current error, see Result for details</returns>
        private GALDELIO.Core.Client.IContracts.Enumerations.Result pickFittingTool()
        {
            //Find tool for z axis measurement

            GALDELIO.CPro2DBase.UI.OperationMaterialParameters aOpMat = UILogicController.OperationStack.GetOperation((int)OperationID.MaterialParameters) as GALDELIO.CPro2DBase.UI.OperationMaterialParameters;

            // The material parameters operation must be an OperationMaterialParameters. If it is not, the Z teach
            // stops with COMMAND_INVALID_PARAMETER.
            if (aOpMat == null)
            {
                // The operation stack entry for material parameters is cast with as, so a
                // different type gives null here.
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.COMMAND_INVALID_PARAMETER;
            }

            // If the 2.5D preparation fails, the result is INVALID_PARAMETER_VALUES.
            if (!aOpMat.Prepare25DMode())
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.INVALID_PARAMETER_VALUES;
            }

            return GALDELIO.Core.Client.IContracts.Enumerations.Result.NO_ERROR;
        }

        /// <summary>
        /// Called on commit
        /// </summary>
        protected override void commitOperation()
        {
            // Resetting to NoZOffset makes the next start ask the user for the method again,
            // unless SetParameter sets a mode first.
            this.myMode = TeachCameraSettings.TeachCameraMode.NoZOffset;
        }

        /// <summary>
        /// Called on stop
        /// </summary>
        protected override void stopOperation()
        {
            // Stopping resets the mode just as commit does, and also erases the drill-area
            // rectangle if one was drawn.
            this.myMode = TeachCameraSettings.TeachCameraMode.NoZOffset;

            /// remove drilling area
            if (this.myRect2dId != -1)
            {
                ViewController aView = ((ViewController)(UILogicController.InstanceRP.MachiningDisplay.MachiningView));

                if (aView != null)
                {
                    aView.DisplayerPrimitives.EraseTemporary(myRect2dId);
                }

                this.myRect2dId = -1;
            }
        }

        /// <summary>
        /// Called on resume
        /// </summary>
        protected override void resumeOperation()
        {
        }

        /// <summary>
        /// Called on suspend
        /// </summary>
        protected override void suspendOperation()
        {
            /// remove drilling area
            if (this.myRect2dId != -1)
            {
                // Suspending erases the rectangle but keeps the mode. The next displayBndBox call
                // creates a new id.
                ViewController aView = ((ViewController)(UILogicController.InstanceRP.MachiningDisplay.MachiningView));

                if (aView != null)
                {
                    aView.DisplayerPrimitives.EraseTemporary(myRect2dId);
                }

                this.myRect2dId = -1;
            }
        }

        /// <summary>
        /// Set parameter
        /// </summary>
        /// <param name="theParameter">(i) Teach mode</param>
        public void SetParameter(object theParameter)
        {
            // Values of any other type are ignored. A mode set here takes effect when
            // startOperation next runs and lasts until commit or stop resets it.
            if (theParameter is TeachCameraSettings.TeachCameraMode)
            {
                this.myMode = (TeachCameraSettings.TeachCameraMode)theParameter;
            }
        }

        #endregion
    }
}
