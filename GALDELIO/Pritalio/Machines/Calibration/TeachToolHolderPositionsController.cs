using State = GALDELIO.Core.Client.IContracts.Enumerations.State;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;


using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.CoverSwitches;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.MovementControlling;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.ZAxes;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	/// <summary>
	/// Controller class to perform the setup step "simple teaching" 
	/// </summary>
	[ComVisible(false)]
	public class TeachToolHolderPositionsController : SetUpStepController
	{
		public TeachToolHolderPositionsController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
		    : base(thePritalio)
		{
		}

		/// <summary>
		/// The view interface, which is implemented by the Dialog
		/// </summary>
		[ComVisible(false)]
		public interface ITeachToolHolderView : IWin32Window
		{
			/// <summary>
			/// Returns the underlying control
			/// </summary>
			[ComVisible(false)]
			Control UnderlyingControl { get; }

			/// <summary>
			/// Event will be raised when the user has clicked on the start button
			/// </summary>
			event EventHandler<EventArgs> StartCalled;

			/// <summary>
			/// Event will be raised when the user has clicked on the stop button
			/// </summary>
			event EventHandler<EventArgs> StopCalled;

			/// <summary>
			/// Returns the dialogs result
			/// </summary>
			DialogResult DialogResult { get; }

			/// <summary>
			/// Returns a value indicating whether the form has been disposed
			/// </summary>
			bool IsDisposed { get; }

			/// <summary>
			/// Sets the status Text of the stepDialog
			/// </summary>
			string StatusText { set; }

			/// <summary>
			/// Enables or disables the save button
			/// </summary>
			/// <param name="theValue"></param>
			void EnableSaveButton(bool theValue);

			/// <summary>
			/// Enables or disables all buttons
			/// </summary>
			/// <param name="theValue"></param>
			void EnableButtons(bool theValue);

			/// <summary>
			/// Sets the mode text 
			/// </summary>
			/// <param name="theText"></param>
			void SetModeText(string theText);

			/// <summary>
			/// Event will be raised when the dialog is about to close
			/// </summary>
			event FormClosingEventHandler FormClosing;

			/// <summary>
			/// Event will be raised when the dialog has been closed
			/// </summary>
			event FormClosedEventHandler FormClosed;

			/// <summary>
			/// Sets the parameters
			/// </summary>
			TeachToolHolderPositionsParameter Parameters { set; }

			/// <summary>
			/// Sets the controllers mode
			/// </summary>
			void SetMode(SetUpControllerMode theMode);

			/// <summary>
			/// Sets the next step the controller should perform
			/// </summary>
			TeachToolHolderPositionsParameter.TeachSteps NextStep { set; }

			/// <summary>
			/// Returns the position number, which is shown in the Dialog
			/// </summary>
			int ToolHolderPos { get; }

			/// <summary>
			/// Returns or sets the id of the tool holder, with which the user 
			/// wants to perform a manual operation
			/// </summary>
			int SelectedHolderIdForManualOperation { get; set; }

			/// <summary>
			/// Event is raised when the user wants to clear the automatic holder check settings
			/// </summary>
			event EventHandler<IdEventArgs> ManualToolHolderCheckOperationCalled;

			/// <summary>
			/// Event is raised when the user wants to move to a tool holder
			/// </summary>
			event EventHandler<EventArgs> MoveToToolHolderCalled;

			/// <summary>
			/// Event is raised when the user wants to refresh the dialog
			/// </summary>
			event EventHandler<EventArgs> RefreshCalled;

			/// <summary>
			/// Event is raised when the user shows the advamced dialog
			/// </summary>
			event EventHandler<EventArgs> AdvancedClicked;
		}

		/// <summary>
		/// The dialog where all values can be set
		/// </summary>
		private ITeachToolHolderView m_Dialog;

		/// <summary>
		/// The parameters including the current state
		/// </summary>
		private TeachToolHolderPositionsParameter m_Parameters = new TeachToolHolderPositionsParameter();

		/// <summary>
		/// flag indicating whether currently a manual or automatic teaching process is running
		/// </summary>
		private bool m_IsCurrentlyRunning;

		/// <summary>
		/// Flag indicating whether the teaching process has been aborted by the user
		/// </summary>
		private bool m_IsAborted;

		/// <summary>
		/// Returns the controller type
		/// </summary>
		public override SetUpSteps StepOfController
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return SetUpSteps.TeachToolHolderPositions; }
		}

		/// <summary>
		/// Event is raised when the Dialog wants to be refreshed
		/// </summary>
		/// <param name="sender">the originator of the event</param>
		/// <param name="e">the arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Dialog_RefreshCalled(object sender, EventArgs e)
		{
			refreshDialog();
		}

		/// <summary>
		/// Method will be called to refresh the Dialog
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void refreshDialog()
		{
			try
			{
				if (isInvalidMagazine())
				{
					// no information available
					return;
				}
				// The holder count comes from MaxToolPositions, but the list is filled from the
				// spots that exist, so the two can differ.
				m_Parameters.NumberOfToolHolderPositions = Pritalio.ToolController.ToolHolderMagazine.MaxToolPositions;
				m_Parameters.Positions = new List<Point2D>();
				ToolHolderMagazineSpot aSpot;
				for (int i = 1; i <= Pritalio.ToolController.ToolHolderMagazine.Count; i++)
				{
					aSpot = Pritalio.ToolController.ToolHolderMagazine[i];
					m_Parameters.Positions.Add(new Point2D(aSpot.Position.X, aSpot.Position.Y));
				}
				// Holders without an existing spot get an untaught entry, which is moved to the
				// default position on the magazine row.
				while (m_Parameters.Positions.Count < m_Parameters.NumberOfToolHolderPositions)
				{
					m_Parameters.Positions.Add(new Point2D());
				}
				// Check whether an offset is available for the tool holders...
				Point2D theToolHolderOffsetForAutomaticPositioning = new Point2D();
				bool theToolHolderPosIsValid;
				Pritalio.ToolController.ToolExchange.
					GetToolHolderOffsetForAutomaticPositioning(ref theToolHolderOffsetForAutomaticPositioning,
															out theToolHolderPosIsValid);
				// The stored circle offset is replaced only when the tool exchange reports a valid
				// one; otherwise the previous value stays.
				if (theToolHolderPosIsValid)
				{
					// Calculate the position via Offset of the tool holder
					m_Parameters.OffsetFromCircleToToolHolderPosition = theToolHolderOffsetForAutomaticPositioning;
				}
			}
			finally
			{
				// The view is updated even when the magazine is invalid or something throws.
				updateView();
			}
		}

		/// <summary>
		/// Method will be called to update the view
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void updateView()
		{
			m_Dialog.Parameters = m_Parameters;
			m_Dialog.NextStep = m_Parameters.NextStep;
			m_Dialog.SetMode(m_Mode);
		}

		/// <summary>
		/// Returns a value indicating whether the teaching process is manual 
		/// or automatic
		/// </summary>
		private bool isTeachManually
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return Pritalio.TypeOfToolExchange == ToolExchangeType.FROMSIDE_WITHHELPER; }
		}

		/// <summary>
		/// Event is raised, when the dialog is about to close
		/// </summary>
		/// <param name="sender">the originator of the event</param>
		/// <param name="e">the arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Dialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing is blocked while the background operation runs, because it uses the dialog.
			if (m_IsCurrentlyRunning)
			{
				// not allowed to do this!
				e.Cancel = true;
			}
			else if (m_Dialog.DialogResult == DialogResult.OK)
			{
				bool anApplyResult = true;
				// Positions are written only up to Pritalio.MaxToolPositions. A negative maximum means
				// there is no limit.
				for (int i = 1; i <= m_Parameters.Positions.Count &&
					(i <= Pritalio.MaxToolPositions || Pritalio.MaxToolPositions < 0); i++)
				{
					try
					{
						if (Pritalio.ToolController.ToolHolderMagazine == null)
						{
							// create new instance!
							Pritalio.ToolController.ToolHolderMagazine = new ToolHolderMagazine(Pritalio.MaxToolPositions);
						}

						// Magazine spots are one-based: existing spots are updated in place and
						// missing ones are appended.
						if (Pritalio.ToolController.ToolHolderMagazine.Count >= i)
						{
							// Update the existing spot
							ToolHolderMagazineSpot aSpot = Pritalio.ToolController.ToolHolderMagazine[i];
							aSpot.Position.X = m_Parameters.Positions[i - 1].X;
							aSpot.Position.Y = m_Parameters.Positions[i - 1].Y;
						}
						else
						{
							ToolHolderMagazineSpot aNewMagazineSpot = new ToolHolderMagazineSpot();
							aNewMagazineSpot.Position.X = m_Parameters.Positions[i - 1].X;
							aNewMagazineSpot.Position.Y = m_Parameters.Positions[i - 1].Y;
							Pritalio.ToolController.ToolHolderMagazine.AddMagazineSpot(aNewMagazineSpot);
						}
					}
					catch
					{
						anApplyResult = false;
						Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
							TranslationWrapper.format("IDS_MAGAZINESPOT_COULD_NOT_BE_ADDED", "IDS_MAGAZINESPOT_COULD_NOT_BE_ADDED", i));
						// The first failing spot stops the loop. Spots written before it stay
						// changed in memory, but nothing is saved.
						break;
					}
				}

				if (anApplyResult)
				{
					// Everything went well
					Pritalio.ToolController.SaveToolHolderMagazineSettings();
					m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
				}
				else
				{
					// Something went wrong, keep the dialog open
					e.Cancel = true;
					m_LastExecutionResult = SetUpStepController.ExecutionResult.Failed;
				}
			}

			// Runs on every close attempt, including a cancelled one, so the pneumatics are always
			// restored in manual mode.
			if (isTeachManually && Pritalio.ToolBox != null)
			{
				Pritalio.ToolBox.SetPneumaticState(State.SwitchState.On);
			}
		}

		/// <summary>
		/// Event will be raised when the dialog has started
		/// </summary>
		/// <param name="sender">the originator of the event</param>
		/// <param name="e">the arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Dialog_StartCalled(object sender, EventArgs e)
		{
			// Runs the operation on a thread-pool thread so the dialog stays responsive and Stop
			// can set m_IsAborted while it runs. Its Result is dropped because EndInvoke is never
			// called.
			Func<Result> aDelegateFunc = startOperation;
			aDelegateFunc.BeginInvoke(null, null);
		}

		/// <summary>
		/// Method will be called to start the operation
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Result startOperation()
		{
			Result aResult = Result.SUCCESS;
			// This check and the flag set below are not atomic, so two fast Start clicks can both
			// pass.
			if (m_IsCurrentlyRunning)
			{
				// Another operation is still running
				return Result.BUSY;
			}

			// Fast stop is switched on only if it was off, and it is switched back off at the end
			// only in that case, which keeps the state the caller had.
			bool aFastStopSwitchedOn = false;
			if (Pritalio.ApplicationMode != ApplicationMode.Stand_alone &&
				Pritalio.Host != HostApplication.CamManager &&
				!Pritalio.Cover.IsFastStopActive)
			{
				aFastStopSwitchedOn = true;
				Pritalio.Cover.SwitchFastStop(true);
			}

			m_IsCurrentlyRunning = true;
			m_IsAborted = false;
			try
			{
			switch (m_Parameters.NextStep)
			{
				case TeachToolHolderPositionsParameter.TeachSteps.Start:
					m_Dialog.EnableButtons(false);
					executeFirstStep();
					m_Dialog.EnableButtons(true);
					m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.TeachFirstToolHolder;
					break;

				case TeachToolHolderPositionsParameter.TeachSteps.TeachFirstToolHolder:
					// Each teach step runs in two clicks. The first moves to the holder and sets
					// ManualAcceptanceNeededForCurrentStep; the second applies the position and
					// moves on.
					if (m_Parameters.ManualAcceptanceNeededForCurrentStep)
					{
						applyPosition(1);
						m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.TeachLastToolHolder;
						// Teaching the first holder also moves straight to the last holder and
						// waits for acceptance there.
						teachOnePosition(m_Parameters.NumberOfToolHolderPositions, false);
					}
					else
					{
						m_Dialog.EnableButtons(false);
						executeFirstStep();
						m_Dialog.EnableButtons(true);
					}
					break;

				case TeachToolHolderPositionsParameter.TeachSteps.TeachOnlyOnePosition:
					if (m_Parameters.ManualAcceptanceNeededForCurrentStep)
					{
						applyPosition(m_Parameters.PositionForOneHolderTeaching);
					}
					else
					{
						teachOnePosition(m_Parameters.PositionForOneHolderTeaching, false);
					}
					break;

				case TeachToolHolderPositionsParameter.TeachSteps.TeachLastToolHolder:
					if (m_Parameters.ManualAcceptanceNeededForCurrentStep)
					{
						applyPosition(m_Parameters.NumberOfToolHolderPositions);
						m_Parameters.ManualAcceptanceNeededForCurrentStep = false;
						m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Interpolate;
						// In manual teaching the positions between first and last are only
						// interpolated; the automatic ring check runs only with the camera.
						if (isTeachManually)
						{
							ThreadSafeAccess.InvokeIfRequired(m_Dialog as Control, () =>
								m_Dialog.StatusText = TranslationController.format("IDS_TEACH_INTERPOLATE_MANUAL", "IDS_TEACH_INTERPOLATE_MANUAL",
								TranslationController.tr("IDS_TEACH_INTERPOLATE_MANUAL_EXPLANATION", "IDS_TEACH_INTERPOLATE_MANUAL_EXPLANATION")));
						}
						else
						{
							ThreadSafeAccess.InvokeIfRequired(m_Dialog as Control, () =>
								m_Dialog.StatusText = TranslationController.format("IDS_TEACH_INTERPOLATE", "IDS_TEACH_INTERPOLATE",
								TranslationController.tr("IDS_TEACH_INTERPOLATE_EXPLANATION", "IDS_TEACH_INTERPOLATE_EXPLANATION")));
						}
						interpolateToolHolderPositions();
						if (!isTeachManually)
						{
							m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.CheckAllHolder;
							checkAllHolders();
						}
						// The pneumatics switched off in executeFirstStep for manual teaching are
						// switched back on once teaching ends.
						if (isTeachManually && Pritalio.ToolBox != null)
						{
							Pritalio.ToolBox.SetPneumaticState(State.SwitchState.On);
						}
						m_Dialog.EnableSaveButton(true);
						m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Done;
					}
					else
					{
						teachOnePosition(m_Parameters.NumberOfToolHolderPositions, false);
					}
					break;

				case TeachToolHolderPositionsParameter.TeachSteps.Interpolate:
					interpolateToolHolderPositions();
					m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.CheckAllHolder;
					break;

				case TeachToolHolderPositionsParameter.TeachSteps.CheckAllHolder:
					checkAllHolders();
					if (isTeachManually && Pritalio.ToolBox != null)
					{
						Pritalio.ToolBox.SetPneumaticState(State.SwitchState.On);
					}
					m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Done;
					m_Dialog.EnableSaveButton(true);
					break;

				case TeachToolHolderPositionsParameter.TeachSteps.Done:
					m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.TeachFirstToolHolder;
					m_Dialog.EnableButtons(false);
					executeFirstStep();
					m_Dialog.EnableButtons(true);
					break;

				case TeachToolHolderPositionsParameter.TeachSteps.TeachStressTest:
					stressTest();
					m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Done;
					m_Dialog.EnableSaveButton(true);
					break;

				default:
					Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
						TranslationController.format("IDS_INVALID_NEXT_TEACH_STEP", "IDS_INVALID_NEXT_TEACH_STEP",
						m_Parameters.NextStep));
					aResult = Result.INVALID;
					break;
			}

			updateView();
			}
			catch (Exception ex)
			{
				Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl, ex.Message);
				aResult = Result.INVALID;
			}
			finally
			{
			// The running flag is cleared after the view update. An abort during the step is also
			// cleared here, so the next start begins clean.
			m_IsCurrentlyRunning = false;
			m_IsAborted = false;
			if (aFastStopSwitchedOn)
			{
				Pritalio.Cover.SwitchFastStop(false);
			}
			}
			return aResult;
		}

		/// <summary>
		/// Method will be called from the startOperation
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void executeFirstStep()
		{
			m_Dialog.EnableSaveButton(false);

			// A loaded tool is taken care of before moving: with a ramp adjuster only its adjusted
			// height is marked invalid, otherwise the tool is set to 0, and in manual mode it is
			// also dropped from the collet.
			if (Pritalio.ToolController.ActiveToolId >= 0)
			{
				if (Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp)
				{
					Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false;
				}
				else
				{
					Pritalio.ToolController.SetCurrentlyLoadedTool(0);
					if (isTeachManually &&
						Pritalio.ToolController.RemoveToolByDropping(ToolExchangeWithAuxiliaryClamp.ToolLocation.Collet) != Result.SUCCESS)
					{
						// Returning here leaves fast stop untouched, because it has not been
						// switched yet.
						return;
					}
				}
			}

			bool aFastStopSwitchedOn = false;
			if (Pritalio.ApplicationMode != ApplicationMode.Stand_alone &&
				Pritalio.Host != HostApplication.CamManager &&
				!Pritalio.Cover.IsFastStopActive)
			{
				aFastStopSwitchedOn = true;
				Pritalio.Cover.SwitchFastStop(true);
			}

			if (isTeachManually)
			{
				Result aResult = Result.TOOLBOX_NOT_AVAILABLE;
				if (Pritalio.ToolBox != null)
				{
					aResult = Pritalio.ToolBox.SetPneumaticState(State.SwitchState.Off);
				}
				if (aResult != Result.SUCCESS)
				{
					// This return happens after fast stop was switched on, so fast stop stays on.
					return;
				}
			}
			else
			{
				// The camera parameter set is loaded on the UI thread.
				ThreadSafeAccess.InvokeIfRequired(m_Dialog as Control, () =>
					Pritalio.Camera.LoadCameraParameterSet(
						CameraParameterSetNameSpecification.GetDefaultName(CameraParameterSetTypes.ToolHolder, Pritalio.Host), false));
			}

			teachOnePosition(1, false);

			if (isTeachManually)
			{
				m_Dialog.StatusText = TranslationController.format("IDS_TEACH_FIRST_HOLDER_MANUAL", "IDS_TEACH_FIRST_HOLDER_MANUAL",
					TranslationController.tr("IDS_TEACH_FIRST_HOLDER_MANUAL_EXPLANATION", "IDS_TEACH_FIRST_HOLDER_MANUAL_EXPLANATION"));
			}
			else
			{
				m_Dialog.StatusText = TranslationController.format("IDS_TEACH_AUTOFOCUS", "IDS_TEACH_AUTOFOCUS");
				Pritalio.Camera.FocusController.AutoFocus();
				m_Dialog.StatusText = TranslationController.format("IDS_TEACH_FIRST_HOLDER", "IDS_TEACH_FIRST_HOLDER",
					TranslationController.tr("IDS_TEACH_FIRST_HOLDER_EXPLANATION", "IDS_TEACH_FIRST_HOLDER_EXPLANATION"));
			}

			if (aFastStopSwitchedOn)
			{
				Pritalio.Cover.SwitchFastStop(false);
			}
		}

		/// <summary>
		/// Method will be called to perform a stressTest
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void stressTest()
		{
			// create a corresponding report...
			CAAManagerData aStressTestResults = new CAAManagerData();

			for (int aRun = 0; aRun < m_Parameters.NumberOfRunsInStressTest && !m_IsAborted; aRun++)
			{
				String aResultString = TranslationController.format("IDS_STRESS_TEST_RESULTS", "IDS_STRESS_TEST_RESULTS") +
					Environment.NewLine;
				CAAManagerData aRunData = new CAAManagerData();
				List<Point2D> aMeasuredPositions = new List<Point2D>();
				for (int i = 1; i <= m_Parameters.NumberOfToolHolderPositions && !m_IsAborted; i++)
				{
					Point2D aMeasuredPositionOfRing = null;
					// A failure in either pass on any holder ends the whole stress test, and that
					// run's measurements are not stored.
					if (!checkSingleHolder(i, aRunData, ref aMeasuredPositionOfRing, ref aResultString, false) ||
						!checkSingleHolder(i, aRunData, ref aMeasuredPositionOfRing, ref aResultString, true))
					{
						m_IsAborted = true;
					}
					else
					{
						aMeasuredPositions.Add(aMeasuredPositionOfRing);
					}
				}

				if (!m_IsAborted)
				{
					// store result!
					foreach (Point2D aSingleMeasurement in aMeasuredPositions)
					{
						var aDataPoint = new CAADataPoint();
						aDataPoint.X_mm = aSingleMeasurement.X;
						aDataPoint.Y_mm = aSingleMeasurement.Y;
						aDataPoint.XNew_mm = aSingleMeasurement.X;
						aDataPoint.YNew_mm = aSingleMeasurement.Y;
						aStressTestResults.AddDataPoint(aDataPoint);
					}
				}
				m_Dialog.StatusText = aResultString;
			}

			// Store Data...
			CAAFileReaderWriter.SaveDataToFile(aStressTestResults, CAAFileType.TBL, "stresstest");
		}

		/// <summary>
		/// Method will be called to check all tool holders
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void checkAllHolders()
		{
			m_Dialog.StatusText = TranslationController.format("IDS_CHECKING_TOOL_HOLDERS", "IDS_CHECKING_TOOL_HOLDERS");

			Result aLoadParameterSetResult = Result.PARAMETER_SET_NOT_LOADED;
			// Loading is marshalled to the dialog's thread, and the result is captured through the
			// closure. A failed load only raises a warning; the check still goes on.
			ThreadSafeAccess.InvokeIfRequired(m_Dialog as Control, () =>
			{
				aLoadParameterSetResult = Pritalio.Camera.LoadCameraParameterSet(
					CameraParameterSetNameSpecification.GetDefaultName(CameraParameterSetTypes.ToolHolder, Pritalio.Host), false);
			});
			if (aLoadParameterSetResult != Result.SUCCESS)
			{
				Pritalio.EventsAndMessages.ShowWarning(m_Dialog.UnderlyingControl,
					TranslationWrapper.format("IDS_CAMERA_PARAMETER_SET_NOT_LOADED", "IDS_CAMERA_PARAMETER_SET_NOT_LOADED",
					CameraParameterSetNameSpecification.GetDefaultName(CameraParameterSetTypes.ToolHolder, Pritalio.Host)));
			}
			ThreadSafeAccess.InvokeIfRequired(m_Dialog as Control, () => Pritalio.Camera.InitFindCirclesParams());

			String theResultString = TranslationController.format("IDS_TOOL_HOLDER_CHECK_RESULTS", "IDS_TOOL_HOLDER_CHECK_RESULTS") +
				Environment.NewLine;

			CAAManagerData aToolHolderCheckCaa = new CAAManagerData();

			List<Point2D> aToolHolderGoodPositions = new List<Point2D>();

			for (int i = 1; i <= m_Parameters.NumberOfToolHolderPositions && !m_IsAborted; i++)
			{
				Point2D aMeasuredPositionOfRing = null;
				// Each holder is measured twice. The coarse pass moves relative to the stored
				// position; the refining pass starts from the centre the coarse pass found.
				if (!checkSingleHolder(i, aToolHolderCheckCaa, ref aMeasuredPositionOfRing, ref theResultString, false))
				{
					Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
						TranslationWrapper.format("IDS_CHECKING_TOOL_HOLDER_POSITION_PROBLEM",
						"IDS_CHECKING_TOOL_HOLDER_POSITION_PROBLEM", i));
					m_IsAborted = true;
					break;
				}
				if (!checkSingleHolder(i, aToolHolderCheckCaa, ref aMeasuredPositionOfRing, ref theResultString, true))
				{
					m_IsAborted = true;
					Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
						TranslationWrapper.format("IDS_REFINING_TOOL_HOLDER_POSITION_PROBLEM",
						"IDS_REFINING_TOOL_HOLDER_POSITION_PROBLEM", i));
					break;
				}
				aToolHolderGoodPositions.Add(aMeasuredPositionOfRing);
			}

			if (m_IsAborted)
			{
				m_Dialog.EnableSaveButton(false);
				m_Dialog.StatusText = TranslationController.format("IDS_TEACHING_ABORTED", "IDS_TEACHING_ABORTED");
			}
			else
			{
				m_Dialog.StatusText = TranslationController.format("IDS_CALCULATING_TOOL_HOLDER_POSITIONS",
					"IDS_CALCULATING_TOOL_HOLDER_POSITIONS");
				calculateToolHolderPositions(aToolHolderGoodPositions, ref theResultString);
			}

			// Positions are replaced only when every holder was measured. An abort part-way leaves
			// the counts different, so the old positions are kept. Each measured ring centre,
			// minus the circle offset, becomes the holder position.
			if (aToolHolderGoodPositions.Count == m_Parameters.Positions.Count)
			{
				for (int i = 0; i < aToolHolderGoodPositions.Count; i++)
				{
					m_Parameters.Positions[i] = aToolHolderGoodPositions[i] - m_Parameters.OffsetFromCircleToToolHolderPosition;
				}
			}

			m_Dialog.StatusText = theResultString;

			// Log results...
			writeEndOfTeachingDebugData(ref theResultString, aToolHolderCheckCaa);
		}

		/// <summary>
		/// Method will be called to write the results of the teaching for trouble shooting
		/// </summary>
		/// <param name="theMessageString"></param>
		/// <param name="theData"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		[Conditional("DEBUG")]
		private void writeEndOfTeachingDebugData(ref String theMessageString, CAAManagerData theData)
		{
			// This runs only in DEBUG builds, so release builds write no file here.
			CAAFileReaderWriter.SaveDataToFile(theData, CAAFileType.TBL, "ToolHolderCheck.csv");

			if (m_IsAborted)
			{
				theMessageString = theMessageString + Environment.NewLine + "ABORTED" + Environment.NewLine;
			}

			String aPath = string.Empty;
			Pritalio.AddPathInformation(ref aPath);
			aPath = aPath + "ToolHolderCheck\\";
			if (!Directory.Exists(aPath))
			{
				Directory.CreateDirectory(aPath);
			}
			// The text file is overwritten on every run.
			StreamWriter aWriter = new StreamWriter(aPath + "ToolHolderCheck.txt");
			aWriter.WriteLine(theMessageString);
			aWriter.Close();
		}

		/// <summary>
		/// Method will be called to calculate the correct positions of the toolholders, by interpolation
		/// </summary>
		/// <param name="theTeachRingPositions"></param>
		/// <param name="theMessageString"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void calculateToolHolderPositions(List<Point2D> theTeachRingPositions, ref String theMessageString)
		{
			double aLineSlope, aLineIntercept;
			// A line can fail to fit, for example with too few points; in that case no position is
			// changed.
			if (!MathEx.GetBestFitLine(theTeachRingPositions, out aLineSlope, out aLineIntercept))
			{
				Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
					TranslationWrapper.tr("IDS_INTERPOLATION_FAILED_1", "IDS_INTERPOLATION_FAILED_1"));
				return;
			}
			String aInterpolationText = TranslationController.format("IDS_INTERPOLATION_FACTOR_RESULTS",
				"IDS_INTERPOLATION_FACTOR_RESULTS",
				aLineSlope, aLineIntercept);
			theMessageString = theMessageString + Environment.NewLine + aInterpolationText;

			List<int> aBadIDs = new List<int>();

			// Compensate for constant offset
			double anAngleOffset = Math.Atan(aLineSlope);
			Point2D aNewOffsetAxis =
				new Point2D(m_Parameters.OffsetFromCircleToToolHolderPosition.X*Math.Cos(anAngleOffset) -
						m_Parameters.OffsetFromCircleToToolHolderPosition.Y*Math.Sin(anAngleOffset),
							m_Parameters.OffsetFromCircleToToolHolderPosition.X*Math.Sin(anAngleOffset) +
							m_Parameters.OffsetFromCircleToToolHolderPosition.Y*Math.Cos(anAngleOffset));

			theMessageString = theMessageString + TranslationController.format("IDS_NEW_OFFSET_AXIS",
				"IDS_NEW_OFFSET_AXIS",
				Environment.NewLine, anAngleOffset, 
				aNewOffsetAxis);

			// This loop runs only when ManualAcceptanceNeededForCurrentStep is set. Otherwise no
			// position is changed here and the bad list stays empty.
			for (int i = 0; i < theTeachRingPositions.Count; i++)
			{
				// After an abort, every index from here to the end is listed as bad and the method
				// returns before the summary below is built.
				if (m_IsAborted)
				{
					// add other unchecked toolholders = bad ids
					for (int j = i; j < theTeachRingPositions.Count; j++)
					{
						aBadIDs.Add(j);
						theMessageString = theMessageString + TranslationController.format("IDS_NEW_OFFSET_DENIED_ABORT",
						"IDS_NEW_OFFSET_DENIED_ABORT", j);
					}
					return;
				}

				// Ask for manual Acceptance if needed
				if (m_Parameters.ManualAcceptanceNeededForCurrentStep)
				{
					askForManualAcceptanceOfRing(aLineSlope, aLineIntercept,
						aBadIDs, aNewOffsetAxis, i,
						theTeachRingPositions[i], ref theMessageString);
				}
			}

			// If the blacklist still contains bad values, such a teaching process is not exactly reliable
			if (aBadIDs.Count > 0)
			{
				String aBadIdStr = TranslationController.format("IDS_STATUS_MESSAGE05", "IDS_STATUS_MESSAGE05");
				foreach (int i in aBadIDs)
				{
					aBadIdStr += TranslationController.format("IDS_STATUS_MESSAGE06", "IDS_STATUS_MESSAGE06",
					Environment.NewLine, i + 1, m_Parameters.Positions[i]);
				}

				// add info...
				theMessageString = theMessageString + aBadIdStr;

				// The service info box is skipped only when running inside the circuit board
				// plotter host in a non-stand-alone mode.
				if (Pritalio.Host != HostApplication.CircuitBoardPlotter ||
					Pritalio.ApplicationMode == ApplicationMode.Stand_alone)
				{
					UIHelper.ShowServiceInfo(m_Dialog, aBadIdStr);
				}
			}
		}

		/// <summary>
		/// Method will be called to check for manually acceptance of the current ring
		/// </summary>
		/// <param name="aLineSlope"></param>
		/// <param name="aLineIntercept"></param>
		/// <param name="aBadIDs"></param>
		/// <param name="aNewOffsetAxis"></param>
		/// <param name="i"></param>
		/// <param name="aCurrentRingPosition"></param>
		/// <param name="theMessageString"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void askForManualAcceptanceOfRing(double aLineSlope, double aLineIntercept,
			List<int> aBadIDs, Point2D aNewOffsetAxis,
			int i, Point2D aCurrentRingPosition, ref String theMessageString)
		{
			// Positions whose perpendicular distance to the best-fit line is greater than
			// AcceptanceDistanceFromBestFitLine are rejected without asking the user.
			double dist = aCurrentRingPosition.DistanceToLine(aLineSlope, aLineIntercept);
			if (dist > m_Parameters.AcceptanceDistanceFromBestFitLine)
			{
				// Add the ID to the bad list
				aBadIDs.Add(i);
				theMessageString = theMessageString + TranslationController.format("IDS_NEW_OFFSET_DENIED_FIT_FAIL",
				"IDS_NEW_OFFSET_DENIED_FIT_FAIL",
				Environment.NewLine, i,
				aCurrentRingPosition, dist);
				return;
			}

			// Move to the next position
			Pritalio.Camera.MoveCameraToPosition(aCurrentRingPosition.X, aCurrentRingPosition.Y);

			// Show an overlay
			Pritalio.Camera.ClearOverlay();
			Pritalio.Camera.ShowCircleOverlay(1, 2 * m_Parameters.RadiusCircle_mm);

			// Show a messagebox to ask, whether the individual ring is okay or not
			Point2D aPossibleNewToolHolderPosition = aCurrentRingPosition - aNewOffsetAxis;

			// Create message box strings...
			String aMessageString = TranslationWrapper.format("IDS_STATUS_MESSAGE07", "IDS_STATUS_MESSAGE07",
				aCurrentRingPosition, aPossibleNewToolHolderPosition);
			aMessageString += Environment.NewLine;
			aMessageString += Environment.NewLine;
			aMessageString += TranslationWrapper.format("IDS_STATUS_MESSAGE08", "IDS_STATUS_MESSAGE08",
				2 * m_Parameters.RadiusCircle_mm);

			// Check with the user whether the position was measured correctly!
			if (Pritalio.EventsAndMessages.ShowMessage(m_Dialog.UnderlyingControl, m_Dialog.UnderlyingControl, aMessageString,
				TranslationWrapper.tr("IDS_FIT_NOT_OKAY", "IDS_FIT_NOT_OKAY"), MessageBoxButtons.YesNo, 
				MessageBoxIcon.Question) == DialogResult.Yes)
			{
				// add new position with offset
				m_Parameters.Positions[i] = aPossibleNewToolHolderPosition;
				theMessageString = theMessageString + TranslationController.format("IDS_NEW_OFFSET_MANUAL_ACCEPTANCE",
				"IDS_NEW_OFFSET_MANUAL_ACCEPTANCE",
				Environment.NewLine, i, 
				aCurrentRingPosition, dist, m_Parameters.Positions[i]);
				return;
			}

			// Reached only when the user answers No; the ring index goes onto the bad list.
			aBadIDs.Add(i);
			theMessageString = theMessageString + TranslationController.format("IDS_NEW_OFFSET_DENIED_MANUAL_ACCEPTANCE",
			"IDS_NEW_OFFSET_DENIED_MANUAL_ACCEPTANCE",
			Environment.NewLine, i,
			aCurrentRingPosition, dist);
		}

		/// <summary>
		/// Method will be called to check a single tool holder by measuring the ring center
		/// on several points around the tool holder
		/// </summary>
		/// <param name="theHolderIndex"></param>
		/// <param name="theData"></param>
		/// <param name="theTeachRingPosition"></param>
		/// <param name="theMessageString"></param>
		/// <param name="isRefining"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool checkSingleHolder(int theHolderIndex, CAAManagerData theData,
			ref Point2D theTeachRingPosition, ref String theMessageString, bool isRefining)
		{
			m_Dialog.StatusText =
				TranslationController.format("IDS_CHECK_TOOLHOLDERPOS", "IDS_CHECK_TOOLHOLDERPOS", theHolderIndex);

			// Outside the refining pass the ring position is reset to (-1,-1), so a stale value is
			// never used.
			if (theTeachRingPosition == null || !isRefining)
			{
				theTeachRingPosition = new Point2D(-1, -1);
			}
			if (m_IsAborted)
			{
				return false;
			}

			var aMeasuredCircleCenters = new List<Point2D>();

			// First check...
			Result aResult;
			// Refining approaches from DirectionToComeFrom_mm first and then moves onto the exact
			// point, like MoveCameraOverToolHolderPos does.
			if (isRefining)
			{
				// first move over the zone around the center of the ring...
				aResult = Pritalio.Camera.MoveCameraToPosition(theTeachRingPosition.X + m_Parameters.DirectionToComeFrom_mm.X,
														theTeachRingPosition.Y + m_Parameters.DirectionToComeFrom_mm.Y);
				// then move to the exact position...
				aResult = Pritalio.Camera.MoveCameraToPosition(theTeachRingPosition.X, theTeachRingPosition.Y);
			}
			else
			{
				aResult = MoveCameraOverToolHolderPos(theHolderIndex, null, m_Parameters.DirectionToComeFrom_mm);
			}
			if (aResult != Result.SUCCESS)
			{
				return false;
			}
			findCenter(theHolderIndex, aMeasuredCircleCenters);
			if (m_IsAborted)
			{
				return false;
			}

			// Check the points on a circle around the center
			int aNumberOfPoints;
			if (isRefining)
			{
				aNumberOfPoints = m_Parameters.NumberOfPointsForAutomaticTeachingRefining;
			}
			else
			{
				aNumberOfPoints = m_Parameters.NumberOfPointsForAutomaticTeaching;
			}
			// Sample points are spread evenly around the circle. With 8 points the step is pi/4,
			// and j runs from 1 to 8, so the last point lands back at angle 2*pi.
			double anAngleOffset = 2 * Math.PI / aNumberOfPoints;
			for (int j = 1; j <= aNumberOfPoints; j++)
			{
				if (m_IsAborted)
				{
					return false;
				}
				checkOnePointOnCircleAroundCenter(theHolderIndex, theTeachRingPosition, aMeasuredCircleCenters,
					anAngleOffset, j, isRefining);
			}
			if (m_IsAborted)
			{
				return false;
			}

			// Every image in this holder gave no usable circle, so the holder fails and the
			// average below would divide by zero.
			if (aMeasuredCircleCenters.Count <= 0)
			{
				theMessageString =
					theMessageString +
					TranslationController.format("IDS_NO_CIRCLE_DISALLOW_REPEAT", "IDS_NO_CIRCLE_DISALLOW_REPEAT", theHolderIndex);
				Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
					TranslationWrapper.format("IDS_NO_CIRCLE_FOUND", "IDS_NO_CIRCLE_FOUND", theHolderIndex));
				return false;
			}

			theMessageString = theMessageString + Environment.NewLine +
				TranslationController.format("IDS_MEASURED_RING_CENTERS", "IDS_MEASURED_RING_CENTERS", theHolderIndex);

			// Calculate the average of all measured ring centers
			Point2D anAverageRingCenter = new Point2D(0, 0);
			foreach (Point2D aSinglePoint in aMeasuredCircleCenters)
			{
				theMessageString = theMessageString + aSinglePoint.ToString() + Environment.NewLine;
				anAverageRingCenter = anAverageRingCenter + aSinglePoint;
			}
			// The holder centre is the plain mean of all centres found, from the middle image and
			// from each image around it.
			anAverageRingCenter = anAverageRingCenter/(1.0*aMeasuredCircleCenters.Count);
			if (isRefining)
			{
				theMessageString = theMessageString +
					TranslationController.format("IDS_AVERAGE_RING_CENTER_REFINED", "IDS_AVERAGE_RING_CENTER_REFINED",
					anAverageRingCenter) + Environment.NewLine;
			}
			else
			{
				theMessageString = theMessageString +
					TranslationController.format("IDS_AVERAGE_RING_CENTER", "IDS_AVERAGE_RING_CENTER",
					anAverageRingCenter) + Environment.NewLine;
			}

			// Each data point pairs the average centre with one single measurement, so the spread
			// per holder can be read from the file.
			foreach (Point2D aSinglePosition in aMeasuredCircleCenters)
			{
				theData.AddDataPoint(new CAADataPoint
				{
					X_mm = anAverageRingCenter.X,
					Y_mm = anAverageRingCenter.Y,
					XNew_mm = aSinglePosition.X,
					YNew_mm = aSinglePosition.Y
				});
			}

			theTeachRingPosition = anAverageRingCenter;
			return true;
		}

		/// <summary>
		/// Method will be called to find a ring center on a tool holder
		/// </summary>
		/// <param name="theHolderIndex"></param>
		/// <param name="aCenterList"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void findCenter(int theHolderIndex,
								List<Point2D> aCenterList)
		{
			// wait until the internal buffer has been emptied
			if (m_Parameters.WaitingTimeForPicture_s > 0.0)
			{
				// Waits the configured number of seconds before the picture is taken, converted to
				// milliseconds.
				Thread.Sleep((Int32) (1000.0*m_Parameters.WaitingTimeForPicture_s));
			}

			if (m_IsAborted)
			{
				// Aborted by user, nothing more to do
				return;
			}

			if (!(Pritalio.Camera.SearchControllerNT is Imaging_None))
			{
				bool aSearchResult = false;
				FiducialSearchResult aSearchCircleResult = new FiducialSearchResult();

				// The expected ring diameter is searched with a window of plus or minus 0.2 mm on
				// the diameter.
				Result aResult = Pritalio.Camera.SearchControllerNT.FindCircle(2*m_Parameters.RadiusCircle_mm, -0.2 + 2*m_Parameters.RadiusCircle_mm, 0.2 +2*m_Parameters.RadiusCircle_mm,
						   Pritalio.PritalioSettings.FiducialSettings.ToolholderFiducialParameters.FiducialQuality, Imaging_Base.CircleType.RING, Imaging_Base.AlgoType.RANSAC_IMAGJ, out aSearchResult, out aSearchCircleResult);

				// A single failed search is retried once. If the retry also fails, or finds no
				// circle, no centre is added for this image.
				if (aResult != Result.SUCCESS || !aSearchResult)
				{
					// Just retry...
					aResult = Pritalio.Camera.SearchControllerNT.FindCircle(2*m_Parameters.RadiusCircle_mm, -0.2 + 2*m_Parameters.RadiusCircle_mm, 0.2 +2*m_Parameters.RadiusCircle_mm,
							   Pritalio.PritalioSettings.FiducialSettings.ToolholderFiducialParameters.FiducialQuality,
							   Imaging_Base.CircleType.RING, Imaging_Base.AlgoType.RANSAC_IMAGJ, out aSearchResult, out aSearchCircleResult);
					if (aResult != Result.SUCCESS)
					{
						return;
					}
					else
					{
						// Evaluate
						if (aSearchResult)
						{
							// The search result is relative to the image, so it is added to the
							// camera's current absolute position.
							aCenterList.Add(calculatedTeachRingPosition +
										new Point2D(aSearchCircleResult.PosX, aSearchCircleResult.PosY));
						}
					}
				}
				else
				{
					// Evaluate
					aCenterList.Add(calculatedTeachRingPosition +
									new Point2D(aSearchCircleResult.PosX, aSearchCircleResult.PosY));
				}
			}
			else
			{
				// Start a takepicture and search for a circle...
				double aMeasuredRadius = 0.0;
				Point2D aMeasureDistanceToCenter = new Point2D();
				Result aResult = Pritalio.Camera.SearchController.FindAndReturnBestCircle(ref aMeasuredRadius, ref aMeasureDistanceToCenter);

				if (aResult != Result.SUCCESS)
				{
					return;
				}
				addPointToCenterListIfOK(theHolderIndex, aCenterList, aMeasuredRadius, aMeasureDistanceToCenter);
			}
		}

		/// <summary>
		/// Method will be called to check whether the measured radius is okay within a 15% boundary. 
		/// If required the user is asked to accept the measurement
		/// </summary>
		/// <param name="theHolderIndex"></param>
		/// <param name="aCenterList"></param>
		/// <param name="aMeasuredRadius"></param>
		/// <param name="aMeasureDistanceToCenter"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void addPointToCenterListIfOK(int theHolderIndex,
											List<Point2D> aCenterList,
											double aMeasuredRadius,
											Point2D aMeasureDistanceToCenter)
		{
			// Rings whose radius is more than 15% away from the expected one are left out. With a
			// 2 mm radius, only 1.7 to 2.3 mm is accepted.
			if (Math.Abs(aMeasuredRadius - m_Parameters.RadiusCircle_mm) > 0.15*m_Parameters.RadiusCircle_mm)
			{
				// Ring has not correct geometry
				String aMessageString = TranslationController.format("IDS_STATUS_MESSAGE15",
					"IDS_STATUS_MESSAGE15",
					calculatedTeachRingPosition + aMeasureDistanceToCenter,
					aMeasuredRadius, theHolderIndex);
				Pritalio.EventsAndMessages.ShowWarning(m_Dialog.UnderlyingControl, aMessageString);
				// Ignore this point
			}
			else
			{
				// add toolholderposition to list
				String aMessageString =
					TranslationController.format("IDS_STATUS_MESSAGE12",
					"IDS_STATUS_MESSAGE12",
					calculatedTeachRingPosition + aMeasureDistanceToCenter, aMeasuredRadius,
					theHolderIndex, aMeasureDistanceToCenter);

				if (m_Parameters.ManualAcceptanceForWholeScenario)
				{
					if (UIHelper.ShowServiceMessageBox(m_Dialog.UnderlyingControl,
						TranslationController.format("IDS_MANUAL_ACCEPT_WHOLE_SCENARIO",
						"IDS_MANUAL_ACCEPT_WHOLE_SCENARIO",
						aMessageString,
						Environment.NewLine), 
						"IDS_USER_ACCEPTANCE",
						MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						// Measurement has been rejected manually...
						return;
					}						
				}
				// Add Center
				aCenterList.Add(calculatedTeachRingPosition + aMeasureDistanceToCenter);
			}
		}

		/// <summary>
		/// Method will be called to check with the fitted circle for an measurement point, takes 
		/// two parameters into account Angleoffset in [0..2Pi] and the anAngleOffset
		/// </summary>
		/// <param name="i"></param>
		/// <param name="theRingCenter"></param>
		/// <param name="aCenterList"></param>
		/// <param name="anAngleOffset"></param>
		/// <param name="j"></param>
		/// <param name="isRefining"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void checkOnePointOnCircleAroundCenter(int i,
												Point2D theRingCenter, 
												List<Point2D> aCenterList,
												double anAngleOffset,
												int j, bool isRefining)
		{
			// Use larger offest radius for refining check
			double aRadius = m_Parameters.CircleRadiusForAutomaticTeachingPoints;
			if (isRefining)
			{
				// The refining pass samples on its own radius.
				aRadius = m_Parameters.CircleRadiusForAutomaticTeachingRefining;
			}

			// go counter clockwise 
			Point2D anOffsetFromCircleCenter = aRadius*new Point2D(Math.Cos(anAngleOffset*j),
																	Math.Sin(anAngleOffset*j));
			Result aResult;

			if (!isRefining)
			{
				aResult = MoveCameraOverToolHolderPos(i,
												anOffsetFromCircleCenter,
												m_Parameters.DirectionToComeFrom_mm);
			}
			else
			{
				// first move over the zone around the center of the ring...
				aResult = Pritalio.Camera.MoveCameraToPosition(theRingCenter.X + anOffsetFromCircleCenter.X + m_Parameters.DirectionToComeFrom_mm.X,
														theRingCenter.Y + anOffsetFromCircleCenter.Y + m_Parameters.DirectionToComeFrom_mm.Y);

				// then move to the exact position...
				aResult = Pritalio.Camera.MoveCameraToPosition(theRingCenter.X + anOffsetFromCircleCenter.X,
														theRingCenter.Y + anOffsetFromCircleCenter.Y);
			}

			// If a move fails, that sample point is skipped and the others still count; the holder
			// fails only if no centre is found at all.
			if (aResult != Result.SUCCESS)
			{
				// Just go to the next circle position and try to find the circle there...
				return;
			}
			findCenter(i, aCenterList);
		}


		/// <summary>
		/// Method will be called to interpolate the toolholder position
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void interpolateToolHolderPositions()
		{
			// With two or fewer holders there is no inner position to fill in, and the division
			// below would not make sense.
			if (m_Parameters.NumberOfToolHolderPositions <= 2)
			{
				// nothing to interpolate
				return;
			}

			Point2D anOffset = m_Parameters.Positions[0];
			// Interpolate the points, there should be a line, so simply calculate the difference between the last toolholder and the first one...
			Point2D aDifference = m_Parameters.Positions[m_Parameters.NumberOfToolHolderPositions - 1] -
								  anOffset;
			// With n holders there are n-1 gaps. For example, first (10,285) and last (78.61,285)
			// with n = 4 give a step of (22.87,0).
			Point2D anInterpolationJump = (1/(1.0*m_Parameters.NumberOfToolHolderPositions - 1))*aDifference;
			// Only the inner entries are rewritten; the first and last taught positions stay as
			// they are.
			for (int i = 1; i < (m_Parameters.NumberOfToolHolderPositions - 1); i++)
			{
				m_Parameters.Positions[i] = m_Parameters.Positions[0] + i*anInterpolationJump;
			}
		}

		/// <summary>
		/// Event will be raised when the Dialog wants to stop the operation
		/// </summary>
		/// <param name="sender">the originator of the event</param>
		/// <param name="e">the arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Dialog_StopCalled(object sender, EventArgs e)
		{
			// Reuse it...
			StopStep();
		}

		/// <summary>
		/// Method will be called during external stop
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal override Result StopStep()
		{
			// The flag is only set while an operation runs. Running loops check m_IsAborted and
			// stop at their next check.
			if (m_IsCurrentlyRunning)
			{
				m_IsAborted = true;
			}
			if (m_Parameters != null)
			{
				m_Parameters.ManualAcceptanceNeededForCurrentStep = false;
				// After a stop, the next Start begins again from the first step.
				m_Parameters.NextStep = TeachToolHolderPositionsParameter.TeachSteps.Start;
			}
			if (m_Dialog != null && !m_Dialog.IsDisposed)
			{
				m_Dialog.StatusText = TranslationController.format("IDS_TEACHING_STOPPED", "IDS_TEACHING_STOPPED");
				updateView();
			}
			return Result.SUCCESS;
		}

		/// <summary>
		/// Method will be called externally from the SetUpControlWizard or from the TeachToolHolder Dialog to Stop execution
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result Stop()
		{
			// Call intern method...
			return StopStep();
		}


		/// <summary>
		/// Method will be called after the dialog has been closed
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Closing without OK or a failure counts as aborted.
			if (m_LastExecutionResult == ExecutionResult.Unknown)
			{
				m_LastExecutionResult = ExecutionResult.Aborted;
			}
			fireStepDone();
		}

		/// <summary>
		/// Method will be called to move to the tool holder
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Dialog_MoveToToolHolderCalled(object sender, EventArgs e)
		{
			if (!m_IsCurrentlyRunning)
			{
				MoveCameraOverToolHolderPos(m_Dialog.ToolHolderPos);
			}
		}


		/// <summary>
		/// Method will be called to teach one target position with the help of the camera
		/// </summary>
		/// <param name="thePosition"></param>
		/// <param name="isAutomatic"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void teachOnePosition(int thePosition, bool isAutomatic)
		{
			m_Dialog.StatusText = TranslationController.format("IDS_MOVING_TO_TOOL_HOLDER", "IDS_MOVING_TO_TOOL_HOLDER");

			if (isTeachManually)
			{
				// Perform the movement of the head first...
				m_Dialog.EnableButtons(false);
				moveToToolHolderPos(thePosition);
				// The machine is synchronized before the buttons come back on, so the user cannot
				// act during the move.
				Pritalio.SynchronizeMachine();
				m_Dialog.EnableButtons(true);
			}
			else
			{
				MoveCameraOverToolHolderPos(thePosition);
			}

			// With isAutomatic set, only the move is made and no acceptance is requested.
			if (isAutomatic)
			{
				return;
			}

			if (isTeachManually)
			{
				// ask for manual positioning
				m_Dialog.StatusText = TranslationController.format("IDS_PLEASE_MOVE_TO_POSITION",
					"IDS_PLEASE_MOVE_TO_POSITION", thePosition,
					TranslationController.tr("IDS_MOVE_MANUAL_EXPLANATION", "IDS_MOVE_MANUAL_EXPLANATION"));
			}
			else
			{
				// ask for acceptance of the ring position
				m_Dialog.StatusText = TranslationController.format("IDS_CHECK_RING_POSITION",
					"IDS_CHECK_RING_POSITION", thePosition,
					TranslationController.tr("IDS_CHECK_RING_POSITION_EXPLANATION", "IDS_CHECK_RING_POSITION_EXPLANATION"));
				Pritalio.Camera.ClearOverlay();
				Pritalio.Camera.SetCrosshairState(true);
				Pritalio.Camera.ShowCircleOverlay(1, 2 * m_Parameters.RadiusCircle_mm);
			}

			// Wait for the user to accept the position
			m_Parameters.ManualAcceptanceNeededForCurrentStep = true;
		}

		/// <summary>
		/// Method will be called to apply a position from the human to be permantly saved
		/// <remarks>The position is applied, but won't be accepted by the full automatic check and interpolating routine!</remarks>
		/// </summary>
		/// <param name="thePosition"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void applyPosition(int thePosition)
		{
			if (isTeachManually)
			{
				// The head position is the tool holder position
				m_Parameters.Positions[thePosition - 1] = Pritalio.Movement.CurrentPosition_mm.ToPoint2D();
			}
			else if (m_Parameters.NextStep == TeachToolHolderPositionsParameter.TeachSteps.TeachOnlyOnePosition &&
				UIHelper.ShowServiceMessageBox(m_Dialog.UnderlyingControl,
					TranslationController.format("IDS_USE_BEST_FIT_LINE", "IDS_USE_BEST_FIT_LINE"), "",
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				double aLineSlope, aLineIntercept;
				if (!MathEx.GetBestFitLine(m_Parameters.Positions, out aLineSlope, out aLineIntercept))
				{
					Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
						TranslationWrapper.tr("IDS_INTERPOLATION_FAILED_2", "IDS_INTERPOLATION_FAILED_2"));
					return;
				}
				// Same rotation as in calculateToolHolderPositions: the circle-to-holder offset is
				// turned by the angle of the best-fit line through all current positions.
				double anAngleOffset = Math.Atan(aLineSlope);

				Point2D aRotatedAobsolutePosition =
					new Point2D(m_Parameters.OffsetFromCircleToToolHolderPosition.X * Math.Cos(anAngleOffset) -
							m_Parameters.OffsetFromCircleToToolHolderPosition.Y * Math.Sin(anAngleOffset),
								m_Parameters.OffsetFromCircleToToolHolderPosition.X * Math.Sin(anAngleOffset) +
								m_Parameters.OffsetFromCircleToToolHolderPosition.Y * Math.Cos(anAngleOffset));
				// The ring position seen under the camera, minus the rotated offset, becomes the
				// holder position.
				m_Parameters.Positions[thePosition - 1] = calculatedTeachRingPosition - aRotatedAobsolutePosition;
			}
			else
			{
				m_Parameters.Positions[thePosition - 1] = calculatedToolHolderPosition;
			}

			// Switch the acceptance of the positions off...
			m_Parameters.ManualAcceptanceNeededForCurrentStep = false;

			m_Dialog.StatusText =
				TranslationController.format("IDS_POSITION_APPLIED", "IDS_POSITION_APPLIED",
				m_Parameters.Positions[thePosition - 1], thePosition);
		}

		/// <summary>
		/// Property returns the calculated toolholder position
		/// </summary>
		private Point2D calculatedToolHolderPosition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				Point2D CameraOffsetFromToolHolder = null;
				Pritalio.Movement.GetCameraOffset(Pritalio.Movement.CurrentPosition_mm.ToPoint2D(),
											ref CameraOffsetFromToolHolder);
				// The camera offset is added to the head position to get the camera point, and
				// then the circle offset is removed to get the holder.
				Point2D TheNewToolHolderPosition = Pritalio.Movement.CurrentPosition_mm.ToPoint2D() + CameraOffsetFromToolHolder;
				return TheNewToolHolderPosition - m_Parameters.OffsetFromCircleToToolHolderPosition;
			}
		}

		/// <summary>
		/// Property returns the calculated teach ring position
		/// </summary>
		private Point2D calculatedTeachRingPosition
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				Point2D CameraOffsetFromToolHolder = null;
				Pritalio.Movement.GetCameraOffset(Pritalio.Movement.CurrentPosition_mm.ToPoint2D(), ref CameraOffsetFromToolHolder);
				// Same as calculatedToolHolderPosition but without removing the circle offset,
				// which gives the ring centre under the camera.
				Point2D TheNewToolHolderPosition = Pritalio.Movement.CurrentPosition_mm.ToPoint2D();
				return TheNewToolHolderPosition + CameraOffsetFromToolHolder;
			}
		}

		/// <summary>
		/// Method will be called to move the camera over a tool holder...
		/// </summary>
		/// <param name="thePosition"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public Result MoveCameraOverToolHolderPos(int thePosition)
		{
			return MoveCameraOverToolHolderPos(thePosition, null, null);
		}

		/// <summary>
		/// Method will be called to move the camera over a tool holder...
		/// </summary>
		/// <param name="thePosition"></param>
		/// <param name="theAdditionalOffset"></param>
		/// <param name="theDirectionToComeFrom_mm"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private Result MoveCameraOverToolHolderPos(int thePosition, Point2D theAdditionalOffset, Point2D theDirectionToComeFrom_mm)
		{
			if (thePosition <= 0 || isInvalidMagazine() ||
				m_Parameters.NumberOfToolHolderPositions < thePosition || Pritalio.Camera == null)
			{
				return Result.INVALID;
			}

			Point2D theToolHolderPosOffset = new Point2D();
			Boolean theToolHolderPosIsValid;
			Pritalio.ToolController.ToolExchange.
				GetToolHolderOffsetForAutomaticPositioning(ref theToolHolderPosOffset,
															out theToolHolderPosIsValid);
			// The offset returned by the tool exchange is overwritten here, so only its validity
			// flag is used; the applied offset always comes from the parameters.
			theToolHolderPosOffset = m_Parameters.OffsetFromCircleToToolHolderPosition;

			Point2D aToolHolderPos = new Point2D();
			m_Parameters.Positions[thePosition - 1].CopyValuesTo(ref aToolHolderPos);
			// A stored position counts as untaught when Y is below 275 and X is not past
			// (n-1)*22.87; it is then replaced by X = 4.8 + (n-1)*22.87, Y = 285. For holder 3
			// that gives X = 50.54, Y = 285.
			if (aToolHolderPos.Y < 275.0 && aToolHolderPos.X <= (thePosition - 1) * 22.87)
			{
				// No valid position taught, use a default position
				aToolHolderPos.X = 4.8 + (thePosition - 1) * 22.87;
				aToolHolderPos.Y = 285.0;
			}

			if (theToolHolderPosIsValid)
			{
				aToolHolderPos.X = aToolHolderPos.X + theToolHolderPosOffset.X;
				aToolHolderPos.Y = aToolHolderPos.Y + theToolHolderPosOffset.Y;
			}

			if (theAdditionalOffset != null)
			{
				aToolHolderPos = aToolHolderPos + theAdditionalOffset;
			}

			// The processing mode is switched to ProductLineMode before every camera move and is
			// not restored in this method.
			Pritalio.ProcessingMode = ProcessingMode.ProductLineMode;

			Result aResult;
			// A pre-move to the position shifted by the approach direction is made only when that
			// direction is longer than 0.001 mm on either axis, so every final move arrives from
			// the same side. Its result is overwritten by the final move, so a failed pre-move is
			// not reported.
			if (theDirectionToComeFrom_mm != null &&
				!(Math.Abs(theDirectionToComeFrom_mm.X) < 0.001 && Math.Abs(theDirectionToComeFrom_mm.Y) < 0.001))
			{
				// create a position from outside the bed!
				aResult = Pritalio.Camera.MoveCameraToPosition(aToolHolderPos.X + theDirectionToComeFrom_mm.X,
					aToolHolderPos.Y + theDirectionToComeFrom_mm.Y);
			}
			aResult = Pritalio.Camera.MoveCameraToPosition(aToolHolderPos.X, aToolHolderPos.Y);
			Thread.Sleep(1);
			return aResult;
		}

		/// <summary>
		/// Method will be called to check if the tool holders are well configured...
		/// </summary>
		/// <returns></returns>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private bool isInvalidMagazine()
		{
			// First check for valid Pritalio...
			if (Pritalio != null)
			{
				if (Pritalio.ToolController != null)
				{
					// The magazine counts as invalid whenever it or its owners are missing, or
					// when no spots are defined.
					if (Pritalio.ToolController.ToolHolderMagazine != null)
					{
						// Exist magazine spots?
						return !Pritalio.ToolController.ToolHolderMagazine.IsMagazineDefined;
					}
				}
			}
			return true;
		}

		/// <summary>
		/// Sets the teaching Dialog
		/// </summary>
		public ITeachToolHolderView View
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			set { m_Dialog = value; }
		}

		/// <summary>
		/// Returns the dialog of the step
		/// </summary>
		protected override Form StepDialog
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get { return m_Dialog as Form; }
		}

		/// <summary>
		/// Method will be called before the dialog is shown
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void executePreShowSteps()
		{
			refreshDialog();
		}

		/// <summary>
		/// Method is called by CPro 2.0 during external start
		/// </summary>
		/// <param name="theParentForm">the parent form</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void startStepCpro(Form theParentForm)
		{
			// Open the dialog...
			if (m_Dialog == null || m_Dialog.IsDisposed)
			{
				// The dialog is created on the parent form's UI thread.
				ThreadSafeAccess.InvokeIfRequired(theParentForm, () => m_Dialog = new FormTeachToolHolderPositionsDialog());
				m_Dialog.MoveToToolHolderCalled += Dialog_MoveToToolHolderCalled;
				m_Dialog.StartCalled += Dialog_StartCalled;
				m_Dialog.FormClosing += Dialog_FormClosing;
				m_Dialog.FormClosed += Dialog_FormClosed;
				m_Dialog.RefreshCalled += Dialog_RefreshCalled;
				m_Dialog.StopCalled += Dialog_StopCalled;
				m_Dialog.AdvancedClicked += Dialog_AdvancedClicked;
				m_Dialog.ManualToolHolderCheckOperationCalled += m_Dialog_ManualToolHolderCheckOperationCalled;
			}

			startStep(theParentForm);
		}

		/// <summary>
		/// Method is called by CPro 2.0 in internal mode
		/// </summary>
		/// <param name="theParentForm">the parent form</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		protected override void startStep(Form theParentForm)
		{
			// The error is shown over the parent form, as the dialog may not exist yet.
			if (Pritalio == null || Pritalio.ToolController == null || Pritalio.ToolController.ToolHolderMagazine == null)
			{
				if (Pritalio != null)
				Pritalio.EventsAndMessages.ShowError(theParentForm,
					TranslationWrapper.tr("IDS_DK_IS_NULL", "IDS_DK_IS_NULL"));
				fireStepDone();
				return;
			}

			if (m_Dialog == null || m_Dialog.IsDisposed)
			{
				m_Dialog = new FormTeachToolHolderPositionsDialog();
				m_Dialog.MoveToToolHolderCalled += Dialog_MoveToToolHolderCalled;
				m_Dialog.StartCalled += Dialog_StartCalled;
				m_Dialog.FormClosing += Dialog_FormClosing;
				m_Dialog.FormClosed += Dialog_FormClosed;
				m_Dialog.RefreshCalled += Dialog_RefreshCalled;
				m_Dialog.StopCalled += Dialog_StopCalled;
				m_Dialog.AdvancedClicked += Dialog_AdvancedClicked;
				m_Dialog.ManualToolHolderCheckOperationCalled += m_Dialog_ManualToolHolderCheckOperationCalled;
			}

			Show(theParentForm);

			// Add operation...
			Pritalio.ActiveOperations.Add(ActiveOperation.SetupTeachingOps);

			// The H103 moves straight to each point without an approach direction.
			if (Pritalio.MachineType == PritalioTypes.H103)
			{
				m_Parameters.DirectionToComeFrom_mm.X = 0.0;
				m_Parameters.DirectionToComeFrom_mm.Y = 0.0;
			}
			// Z moves to 0 before the first teaching move.
			Pritalio.ZAxis.MoveAbsZ(0.0);

			m_Dialog.EnableButtons(false);
			executeFirstStep();
			m_Dialog.EnableButtons(true);

			// Update view...
			updateView();
		}

		/// <summary>
		/// Event will be raised when the user selected the advanced tab
		/// </summary>
		/// <param name="sender">the originator of the event</param>
		/// <param name="e">the arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Dialog_AdvancedClicked(object sender, EventArgs e)
		{
			if (m_Mode == SetUpControllerMode.Advanced)
			{
				m_Mode = SetUpControllerMode.Simple;
				m_Dialog.SetModeText("IDS_UIPART_NORMAL_MODE");
			}
			else
			{
				m_Mode = SetUpControllerMode.Advanced;
				m_Dialog.SetModeText("IDS_UIPART_ADVANCED");
			}
			updateView();
		}

		/// <summary>
		/// Event is raised when a check should be manually performed
		/// </summary>
		/// <param name="sender">the originator of the event</param>
		/// <param name="e">the arguments</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void m_Dialog_ManualToolHolderCheckOperationCalled(object sender, IdEventArgs e)
		{
			if (m_IsCurrentlyRunning)
			{
				return;
			}
			switch (e.ID)
			{
				// The IDs are 0 = move head, 1 = take head position, 2 = interpolate; any other ID
				// does nothing.
				case 0:
					moveHeadToToolHolderPos(m_Dialog.SelectedHolderIdForManualOperation);
					break;
				case 1:
					setHeadPosAsHolderPos(m_Dialog.SelectedHolderIdForManualOperation);
					break;
				case 2:
					interpolateHolderPositions();
					break;

				default:
					return;
			}
		}

		/// <summary>
		/// Method will be called to set the head position as holder position
		/// </summary>
		/// <param name="thePosition"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void setHeadPosAsHolderPos(int thePosition)
		{
			if (m_IsCurrentlyRunning)
			{
				return;
			}

			if (Pritalio == null)
			{
				return;
			}

			if (m_Parameters.Positions == null) return;

			// Holder numbers are one-based.
			if (thePosition <= 0 || thePosition > m_Parameters.Positions.Count)
			{
				return;
			}

			Point2D aHeadPosition = Pritalio.Movement.GetExpectedPosition();
			// Only a head position with all values positive is taken, and then Z is moved to 0.
			if (aHeadPosition.AreAllValuesPositive(true))
			{
				m_Parameters.Positions[thePosition - 1] = aHeadPosition;

				// Move the Z Axis
				Pritalio.ZAxis.MoveAbsZ(0);
			}
		}

		/// <summary>
		/// Method will be called to interpolate the holder positions after manual check
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void interpolateHolderPositions()
		{
			if (m_IsCurrentlyRunning || Pritalio == null || m_Parameters == null || m_Parameters.Positions == null) return;

			// Uses the actual list count, not NumberOfToolHolderPositions, so it also works when
			// the two differ.
			if (m_Parameters.Positions.Count <= 2) return;

			Point2D firstPosition = m_Parameters.Positions[0];
			// Interpolate the points, there should be a line, so simply calculate the difference between
			// the last toolholder and the first one...
			Point2D aDifference = m_Parameters.Positions[m_Parameters.Positions.Count - 1] -
								  firstPosition;
			Point2D anInterpolationJump = (1/(1.0*m_Parameters.Positions.Count - 1))*aDifference;
			// Each entry is built from the one before it, so the positions grow step by step from
			// the first. For evenly spaced values this gives the same result as the loop in
			// interpolateToolHolderPositions.
			for (int i = 1; i < (m_Parameters.Positions.Count - 1); i++)
			{
				m_Parameters.Positions[i] = m_Parameters.Positions[i - 1] + anInterpolationJump;
			}
		}

		/// <summary>
		/// Method will be called to move the head to a tool holder for manual teaching
		/// </summary>
		/// <param name="thePosition"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void moveToToolHolderPos(int thePosition)
		{
			if (m_Parameters == null || m_Parameters.Positions == null || m_Parameters.Positions.Count < thePosition)
			{
				// no valid position
				Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
					TranslationWrapper.tr("IDS_NO_VALID_POSITION_FOUND", "IDS_NO_VALID_POSITION_FOUND"));
				return;
			}

			// Conditions are evaluated in order, so a failed clamp opening stops the Z and XY
			// moves.
			if (Pritalio.Clamp.Open() != Result.SUCCESS ||
				Pritalio.ZAxis.MoveAbsZ(0) != Result.SUCCESS ||
				Pritalio.Movement.MoveAbs(m_Parameters.Positions[thePosition - 1]) != Result.SUCCESS)
			{
				Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
					TranslationWrapper.tr("IDS_MOVEMENT_FAILED", "IDS_MOVEMENT_FAILED"));
			}
		}

		/// <summary>
		/// Method will be called to move head to tool holder manually with x and y axis
		/// </summary>
		/// <param name="thePosition"></param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private void moveHeadToToolHolderPos(int thePosition)
		{
			if (m_IsCurrentlyRunning || m_Parameters == null || m_Parameters.Positions == null ||
				m_Parameters.Positions.Count < thePosition)
			{
				// no valid position
				Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
					TranslationWrapper.tr("IDS_NO_VALID_POSITION_FOUND", "IDS_NO_VALID_POSITION_FOUND"));
				return;
			}

			// First remove the tool
			if (Pritalio.ToolController.RemoveTool() != Result.SUCCESS)
			{
				Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
					TranslationWrapper.tr("IDS_TOOL_COULD_NOT_BE_REMOVED", "IDS_TOOL_COULD_NOT_BE_REMOVED"));
				return;
			}

			// Then open the clamp, move the head up and move to the x/y position
			if (Pritalio.Clamp.Open() != Result.SUCCESS ||
				Pritalio.ZAxis.MoveAbsZ(0) != Result.SUCCESS ||
				Pritalio.Movement.MoveAbs(m_Parameters.Positions[thePosition - 1]) != Result.SUCCESS)
			{
				Pritalio.EventsAndMessages.ShowError(m_Dialog.UnderlyingControl,
					TranslationWrapper.tr("IDS_PROBLEMS_WITH_MOVEMENT", "IDS_PROBLEMS_WITH_MOVEMENT"));
			}
		}
	}
}
