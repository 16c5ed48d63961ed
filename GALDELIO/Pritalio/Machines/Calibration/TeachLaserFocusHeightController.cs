/*
 * Runs a laser focus-height teach routine as one set-up step. startStep prepares and shows the
 * dialog, and the dialog's action events then drive executeStep through warm-up, two rounds of
 * test cuts and saving the chosen height. Each round switches on air cushion, air sealing, exhaust
 * and laser, then cuts zigzag lines while moving Z axis 1 by one step per line. Round one scans
 * the range typed in the Z min and max boxes, and round two rescans the range typed after it,
 * using the refinement length, step and distance. m_AbortRequested, m_ClosingByStep and
 * m_LastExecutionResult are shared by the loops, the Abort action and the FormClosed handler, so
 * each close path reports the step done once.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.UI;
using Resources = GALDELIO.Pritalio.Machines.Properties.Resources;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	/// <summary>
	/// TeachLaserFocusHeightController class for TeachLaserFocusHeightForm.
	/// </summary>
	internal class TeachLaserFocusHeightController : SetUpStepController
	{
		//*************************************
		// Private members
		//*************************************

		private double m_Z2MinCutDefault;
		/// <summary>
		/// Round-one defaults set in startStep. The minimum (0) is also the height Z axis 1 moves
		/// to before the laser is enabled in round one. The maximum is the machine's MaxZ2_mm and
		/// is used only as the initial Z max text.
		/// </summary>
		private double m_Z2MaxCutDefault;

		/// <summary>
		/// Created in startStep and reused until disposed. Its ActionCalled and FormClosed events
		/// drive the whole sequence.
		/// </summary>
		private TeachLaserFocusHeightForm m_Dialog;

		/// <summary>
		/// Round-two Z range, parsed from the dialog in exSecondRound and ordered so that min is
		/// not above max. startStep resets both to -1.
		/// </summary>
		private double m_Z2MinCut;
		private double m_Z2MaxCut;

		/// <summary>
		/// True only while this class closes the dialog itself. This makes m_Dialog_FormClosed skip
		/// fireStepDone, and the caller raises it once after Close returns.
		/// </summary>
		private bool m_ClosingByStep;

		/// <summary>
		/// Set by the Abort action and checked by both cutting loops before each line. It is
		/// cleared only in startStep.
		/// </summary>
		private bool m_AbortRequested;
        
		#region constructor
		/// <summary>
		///    Constructor of this class.
		/// </summary>
		public TeachLaserFocusHeightController(Machine.PritalioController thePritalio)
			: this(thePritalio, SetUpSteps.TeachLaserFocusHeight)
		{
		}

		/// <summary>
		///    Constructor of this class.
		/// </summary>
		public TeachLaserFocusHeightController(Machine.PritalioController thePritalio, SetUpSteps theStep)
			: base(thePritalio)
		{
		}
		#endregion

		#region enumTeachLaserFocusHeightSteps
		/// <summary>
		/// Steps of the laser focus height teaching.
		/// </summary>
		public enum TeachLaserFocusHeightSteps
		{
			/// <summary>PrepareMachine</summary>
			PrepareMachine,
			/// <summary>LaserRoundOne</summary>
			LaserRoundOne,
			/// <summary>PrepareRoundTwo</summary>
			PrepareRoundTwo,
			/// <summary>LaserRoundTwo</summary>
			LaserRoundTwo,
			/// <summary>End</summary>
			End
		}
		#endregion

		/// <summary>
		/// Getter for the current StepSetUpStep.
		/// </summary>
		public override SetUpSteps StepOfController
		{
			get { return SetUpSteps.TeachLaserFocusHeight; }
		}

		/// <summary>
		/// Getter for the dialog of this step.
		/// </summary>
		protected override Form StepDialog
		{
			// Null until startStep first runs.
			get { return this.m_Dialog; }
		}

		#region private methods
        
		/// <summary>
		/// Stops the step.
		/// </summary>
		internal override Result StopStep()
		{
			// Reports success without acting on the machine or the dialog.
			return Result.NoError;
		}

		/// <summary>
		/// Method startStep.
		/// </summary>
		protected override void startStepCpro(Form theParentForm)
		{
			// The Cpro entry point runs the same setup as startStep.
			this.startStep(theParentForm);
		}

		/// <summary>
		/// Method startStep and show of the Dialog.
		/// </summary>
		protected override void startStep(Form theParentForm)
		{
			// Defaults for the refinement (round-two) boxes, which are written with the true flag.
			// The round-one boxes get the literal values set further down.
			double refinementLength = 10;
			double refinementStepSize = 0.1;
			double refinementDistance = 5;

			// Check if the Dialog already exists. If not create a new one.
			if (this.m_Dialog == null || this.m_Dialog.IsDisposed)
			{
				// Handlers are attached only when a new form is created, so restarting the step
				// with a live dialog does not subscribe them twice.
				this.m_Dialog = new TeachLaserFocusHeightForm();
				this.m_Dialog.ActionCalled += this.m_Dialog_ActionCalled;
				this.m_Dialog.FormClosed += this.m_Dialog_FormClosed;
			}

			this.updateView();
			this.m_Dialog.SetAdvancedTextBoxEnabled(false);

			// Without the laser head active, the step ends as Aborted and the dialog is not shown
			// here, so fireStepDone is raised directly.
			if (this.Pritalio.Head.ActiveHead != HeadTypes.Laser)
			{
				this.m_LastExecutionResult = SetUpStepController.ExecutionResult.Aborted;
				MessageBox.Show("The laser head is not active.");
				this.fireStepDone();
				return;
			}

			// Set the default values
			this.m_Z2MinCutDefault = 0.0;
			this.m_Z2MaxCutDefault = this.Pritalio.PritalioSettings.Dimensions.MaxZ2_mm;

			// Set Values
			this.m_Dialog.SetInfoText(Resources.INF_TEACH_LFH_INIT);
			this.m_Dialog.SetZAxisName(Resources.DIMENSION_Z);

			// Open TextBoxes
			this.m_Dialog.SetTextBoxEnabled(true, true, false);

			this.m_Dialog.SetZMinText(this.m_Z2MinCutDefault.ToString(CultureInfo.InvariantCulture));
			this.m_Dialog.SetZMaxText(this.m_Z2MaxCutDefault.ToString(CultureInfo.InvariantCulture));
			this.m_Dialog.SetLength("10", false);
			this.m_Dialog.SetStepSize("0.1", false);
			this.m_Dialog.SetDistance("5", false);

			this.m_Dialog.SetDistance(refinementDistance.ToString(CultureInfo.InvariantCulture), true);
			this.m_Dialog.SetLength(refinementLength.ToString(CultureInfo.InvariantCulture), true);
			this.m_Dialog.SetStepSize(refinementStepSize.ToString(CultureInfo.InvariantCulture), true);

			// -1 marks the round-two range as not yet read. exSecondRound overwrites both values
			// before they are used.
			this.m_Z2MinCut = -1.0;
			this.m_Z2MaxCut = -1.0;
			this.m_AbortRequested = false;

			// Show the Dialog
			this.Show(theParentForm);
		}

		/// <summary>
		/// Steps to execute before the dialog is shown.
		/// </summary>
		protected override void executePreShowSteps()
		{
		}

		/// <summary>
		/// Updates the view of the dialog.
		/// </summary>
		private void updateView()
		{
			if (this.m_Dialog == null || this.m_Dialog.IsDisposed)
				return;
		}
        
		// ============================================
		#region Steps
		/// <summary>
		/// Execute the PrepareMachine-step.
		/// </summary>
		private Result exPrepareLaser()
		{
			// Check if warmUpIsReady
			if (!this.Pritalio.PritalioLaser.WarmUpIsReady)
				this.Pritalio.PritalioLaser.WaitUntilWarmUpReady();

			// If warm-up is still not ready after the wait, the step reports a timeout instead of
			// continuing.
			if (!this.Pritalio.PritalioLaser.WarmUpIsReady)
				return Result.GoingToWarmupTimedOut;

			return Result.NoError;
		}

		/// <summary>
		/// Execute the PrepareLaserValue-step.
		/// </summary>
		private Result exSetLaserPower()
		{
			// executeStep ignores this result, so it does not stop the PrepareMachine step.
			return Result.CriticalUnknown;
		}

		/// <summary>
		/// Execute the LaserRoundOne-step.
		/// </summary>
		private Result exFirstRound()
		{
			Result mccResult;
			// These initial values are replaced by the parsed dialog values. A parse failure
			// returns before any of them reaches the machine.
			double length = 10;
			double stepSize = 0.5;
			double distance = 2;
			double zMin = 0;
			double zMax = 22;

			// Air and exhaust go on before any movement. Every early return after this point
			// leaves them on, and executeStep then calls switchOffLaserAndAir because the result
			// is not NoError.
			this.Pritalio.Pressure.SwitchAirCushion(SwitchState.On);
			this.Pritalio.Pressure.SwitchAirSealing(SwitchState.On);
			this.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);

			// Z axis 1 starts at the default minimum (0) before the laser is enabled, whatever the
			// Z min box holds.
			mccResult = this.Pritalio.ZAxis1.MoveAbsZ(this.m_Z2MinCutDefault);
			if (mccResult != Result.NoError)
				return mccResult;

			this.Pritalio.PritalioLaser.EnableLaser(true, 0);

			this.Pritalio.Pen.CurrentToolType = PritalioToolType.LASER;

			try
			{
				length = double.Parse(this.m_Dialog.GetLength(false), CultureInfo.InvariantCulture);
				stepSize = double.Parse(this.m_Dialog.GetStepSize(false), CultureInfo.InvariantCulture);
				distance = double.Parse(this.m_Dialog.GetDistance(false), CultureInfo.InvariantCulture);
				zMin = double.Parse(this.m_Dialog.GetZMinText(), CultureInfo.InvariantCulture);
				zMax = double.Parse(this.m_Dialog.GetZMaxText(), CultureInfo.InvariantCulture);
			}
			catch
			{
				// Any unparsable or empty box aborts the round; the caller then switches the
				// laser, air cushion, air sealing and exhaust off again.
				MessageBox.Show(Resources.ERR_TEACH_LFH_ZAXIS_WRONG);
				return Result.takeSetupStepController_InitFailed;
			}

			// A zero or negative step would never move Z axis 1 toward zMax, so the loop could not
			// end on its own.
			if (stepSize <= 0)
			{
				MessageBox.Show(Resources.ERR_TEACH_LFH_ZAXIS_WRONG);
				return Result.takeSetupStepController_InitFailed;
			}

			// Both Z axes go to zMin, but only Z axis 1 is stepped in the loop. Z axis therefore
			// stays at zMin for the whole round.
			mccResult = this.Pritalio.ZAxis.MoveAbsZ(zMin);
			if (mccResult != Result.NoError)
				return mccResult;

			mccResult = this.Pritalio.ZAxis1.MoveAbsZ(zMin);
			if (mccResult != Result.NoError)
				return mccResult;

			// The loop runs while the expected Z2 position is below zMax + stepSize, so the last
			// line is cut at or just past zMax. Example: zMin 0, zMax 22, step 0.5 gives 45 lines
			// at 0, 0.5 … 22. A zero or negative step size is rejected above.
			while (!this.m_AbortRequested && this.Pritalio.ZAxis1.ExpectedZPosition_mm < zMax + stepSize)
			{
				// Each pass cuts one line: pen down, move length along the first axis, keep the
				// pen down, shift by distance along the second axis, then move Z axis 1 by
				// +stepSize.
				mccResult = this.Pritalio.Pen.PenDown(0);
				if (mccResult != Result.NoError)
					return mccResult;

				mccResult = this.Pritalio.Movement.MoveRel(length, 0);
				if (mccResult != Result.NoError)
					return mccResult;

				mccResult = this.Pritalio.Pen.SetPenState(PenState.Down);
				if (mccResult != Result.NoError)
					return mccResult;

				mccResult = this.Pritalio.Movement.MoveRel(0, distance);
				if (mccResult != Result.NoError)
					return mccResult;

				mccResult = this.Pritalio.ZAxis1.MoveRelZ(stepSize);
				if (mccResult != Result.NoError)
					return mccResult;

				// The next line is cut in the opposite direction
				length *= -1;

				this.Pritalio.SynchronizeMachine();

				// DoEvents processes pending dialog events, including Abort, which sets
				// m_AbortRequested before the loop condition is checked again.
				Application.DoEvents();
			}

			// Reached on normal end or after an abort. It does the same work as
			// switchOffLaserAndAir.
			this.Pritalio.PritalioLaser.EnableLaser(false, 0);
			this.Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
			this.Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
			this.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
			this.Pritalio.SynchronizeMachine();

			return Result.NoError;
		}

		/// <summary>
		/// Execute the LaserRoundTwo-step.
		/// </summary>
		private Result exSecondRound()
		{
			Result mccResult;
			double length = 10;
			double stepSize = 0.1;
			double distance = 5;
			double swap;

			try
			{
				// Round two reads the refinement boxes (true flag) but the same Z min and max
				// boxes as round one. Those boxes were emptied after round one so a new range can
				// be typed.
				length = double.Parse(this.m_Dialog.GetLength(true), CultureInfo.InvariantCulture);
				stepSize = double.Parse(this.m_Dialog.GetStepSize(true), CultureInfo.InvariantCulture);
				distance = double.Parse(this.m_Dialog.GetDistance(true), CultureInfo.InvariantCulture);
				this.m_Z2MinCut = double.Parse(this.m_Dialog.GetZMinText(), CultureInfo.InvariantCulture);
				this.m_Z2MaxCut = double.Parse(this.m_Dialog.GetZMaxText(), CultureInfo.InvariantCulture);
			}
			catch
			{
				MessageBox.Show(Resources.ERR_TEACH_LFH_ZAXIS_WRONG);
				return Result.takeSetupStepController_InitFailed;
			}

			if (stepSize <= 0)
			{
				MessageBox.Show(Resources.ERR_TEACH_LFH_ZAXIS_WRONG);
				return Result.takeSetupStepController_InitFailed;
			}

			// The range is accepted in either order. Example: min 8.4 and max 7.9 are swapped to
			// 7.9 and 8.4, and with step 0.1 the loop cuts lines from 7.9 up to about 8.4,
			// stopping once the expected position reaches 8.5.
			if (this.m_Z2MinCut > this.m_Z2MaxCut)
			{
				swap = this.m_Z2MaxCut;
				this.m_Z2MaxCut = this.m_Z2MinCut;
				this.m_Z2MinCut = swap;
			}

			this.Pritalio.Pressure.SwitchAirCushion(SwitchState.On);
			this.Pritalio.Pressure.SwitchAirSealing(SwitchState.On);
			this.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);

			// Z axis 1 goes to the refined minimum before the laser is enabled, then Z axis
			// follows. As in round one, only Z axis 1 moves during the loop.
			mccResult = this.Pritalio.ZAxis1.MoveAbsZ(this.m_Z2MinCut);
			if (mccResult != Result.NoError)
				return mccResult;

			this.Pritalio.PritalioLaser.EnableLaser(true, 0);

			this.Pritalio.Pen.CurrentToolType = PritalioToolType.LASER;

			mccResult = this.Pritalio.ZAxis.MoveAbsZ(this.m_Z2MinCut);
			if (mccResult != Result.NoError)
				return mccResult;

			while (!this.m_AbortRequested && this.Pritalio.ZAxis1.ExpectedZPosition_mm < this.m_Z2MaxCut + stepSize)
			{
				mccResult = this.Pritalio.Pen.PenDown(0);
				if (mccResult != Result.NoError)
					return mccResult;

				mccResult = this.Pritalio.Movement.MoveRel(length, 0);
				if (mccResult != Result.NoError)
					return mccResult;

				mccResult = this.Pritalio.Pen.SetPenState(PenState.Down);
				if (mccResult != Result.NoError)
					return mccResult;

				mccResult = this.Pritalio.Movement.MoveRel(0, distance);
				if (mccResult != Result.NoError)
					return mccResult;

				mccResult = this.Pritalio.ZAxis1.MoveRelZ(stepSize);
				if (mccResult != Result.NoError)
					return mccResult;

				// The next line is cut in the opposite direction
				length *= -1;

				this.Pritalio.SynchronizeMachine();

				Application.DoEvents();
			}

			this.Pritalio.PritalioLaser.EnableLaser(false, 0);
			this.Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
			this.Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
			this.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
			this.Pritalio.SynchronizeMachine();

			return Result.NoError;
		}

		/// <summary>
		/// Execute the Final-step.
		/// </summary>
		private Result exFinalStep()
		{
			double focusHeight;

			// Neither the empty check nor the parse check shows a message, so on failure
			// executeStep simply leaves the dialog open.
			if (this.m_Dialog.GetZFocusText().Length == 0)
				return Result.InvalidValue;

			// Invariant culture without thousands separators, so a comma decimal is rejected
			// instead of being read as a separator.
			if (!double.TryParse(this.m_Dialog.GetZFocusText(), NumberStyles.Float, CultureInfo.InvariantCulture, out focusHeight))
				return Result.InvalidValue;

			// Accepted heights run from 0 to MaxZ2_mm inclusive. A height at either bound passes.
			if (focusHeight < 0)
				return Result.InvalidValue;

			if (focusHeight > this.Pritalio.PritalioSettings.Dimensions.MaxZ2_mm)
				return Result.InvalidValue;

			// The value is stored and saved here, and executeStep saves the settings again on
			// success.
			this.Pritalio.PritalioSettings.Laser.FocusHeight_mm = focusHeight;

			this.Pritalio.PritalioSettings.SaveSettings();
			return Result.NoError;
		}

		/// <summary>
		/// Switches off laser, air and exhaust.
		/// </summary>
		private void switchOffLaserAndAir()
		{
			this.Pritalio.PritalioLaser.EnableLaser(false, 0);
			this.Pritalio.Pressure.SwitchAirCushion(SwitchState.Off);
			this.Pritalio.Pressure.SwitchAirSealing(SwitchState.Off);
			this.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
			this.Pritalio.SynchronizeMachine();
		}
        
		/// <summary>
		/// executeStep method
		/// execute the chosen step
		/// </summary>
		private void executeStep(TeachLaserFocusHeightSteps theStep)
		{
			Result result;

			switch (theStep)
			{
				case TeachLaserFocusHeightSteps.PrepareMachine:
					// A warm-up that timed out stops here; the result of the power call is ignored.
					result = this.exPrepareLaser();
					if (result != Result.NoError)
					{
						MessageBox.Show("Failure code: " + result);
						return;
					}
					this.Pritalio.SynchronizeMachine();

					this.exSetLaserPower();
					this.Pritalio.SynchronizeMachine();

					this.m_Dialog.SetCommandButtonAvailable();
					this.m_Dialog.SetInfoText(Resources.INF_TEACH_LFH_BEGIN);

					// PrepareMachine moves to 70, 70 and PrepareRoundTwo to 90, 70, so rounds run
					// in that order start 20 apart along the first axis.
					this.Pritalio.Movement.MoveAbs(70, 70);
					break;
				case TeachLaserFocusHeightSteps.LaserRoundOne:

					this.m_Dialog.SetInfoText(Resources.INF_TEACH_LFH_LASER);
					Application.DoEvents();
					// The boxes are disabled while cutting. DoEvents just above lets the new info
					// text paint before the long-running round starts.
					this.m_Dialog.SetTextBoxEnabled(false, false, false);

					// Whatever the outcome, the dialog is reset so the round-two Z range can be
					// typed. The Z boxes are reopened and emptied, and the info text embeds the
					// round-one step size.
					if (this.exFirstRound() != Result.NoError)
						this.switchOffLaserAndAir();

					this.m_Dialog.SetCommandButtonAvailable();
					this.m_Dialog.SetTextBoxEnabled(true, true, false);
					this.m_Dialog.SetZMinText("");
					this.m_Dialog.SetZMaxText("");

					this.m_Dialog.SetInfoText(Resources.INF_TEACH_LFH_ZAXIS_MIN
							+ this.m_Dialog.GetStepSize(false) + Resources.INF_TEACH_LFH_ZAXIS_MAX);

					this.Pritalio.Movement.MoveToPause();
					break;
				case TeachLaserFocusHeightSteps.PrepareRoundTwo:

					this.m_Dialog.SetCommandButtonAvailable();

					// Only moves the head and updates the text. Nothing is cut until the SecondRun
					// action arrives.
					this.Pritalio.Movement.MoveAbs(90, 70);

					this.m_Dialog.SetInfoText(Resources.INF_TEACH_LFH_ZAXIS_ANALYZE);

					break;
				case TeachLaserFocusHeightSteps.LaserRoundTwo:

					this.m_Dialog.SetTextBoxEnabled(false, false, false);
					this.m_Dialog.SetInfoText(Resources.INF_TEACH_LFH_LASER);
					Application.DoEvents();

					result = this.exSecondRound();

					// Only success enables the focus-height entry (third flag). On failure the
					// machine is switched off and the same boxes as before round one reopen for
					// another attempt.
					if (result == Result.NoError)
					{
						this.m_Dialog.SetCommandButtonAvailable();
						this.m_Dialog.SetTextBoxEnabled(false, false, true);
						this.m_Dialog.SetInfoText(Resources.INF_TEACH_LFH_BEFORESAVE
								+ this.m_Dialog.GetStepSize(true) + Resources.INF_TEACH_LFH_END);
						this.Pritalio.Movement.MoveToPause();
					}
					else
					{
						this.switchOffLaserAndAir();
						this.m_Dialog.SetTextBoxEnabled(true, true, false);
					}
					break;
				case TeachLaserFocusHeightSteps.End:

					// An invalid focus height leaves the dialog open with no message. Only success
					// saves, moves to pause and closes the step as Succeeded.
					result = this.exFinalStep();

					if (result == Result.NoError)
					{
						this.Pritalio.PritalioSettings.SaveSettings();
						this.Pritalio.Movement.MoveToPause();
						this.m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
						// Closing raises FormClosed, which saves settings again; fireStepDone is
						// raised once below.
						this.m_ClosingByStep = true;
						this.m_Dialog.Close();
						this.m_ClosingByStep = false;
						this.fireStepDone();
					}
					break;
			}
		}
		#endregion
		#region eventHandler
		/// <summary>
		/// Event which is called when the Dialog is closed.
		/// </summary>
		private void m_Dialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			// When the window is closed any other way, this reports the step done with whatever
			// m_LastExecutionResult holds. Settings are saved on every close.
			if (!this.m_ClosingByStep)
				this.fireStepDone();
			this.Pritalio.PritalioSettings.SaveSettings();
		}

		/// <summary>
		/// Event is called when an action was called.
		/// </summary>
		private void m_Dialog_ActionCalled(object sender, TeachLaserFocusHeightForm.ActionEventArgs e)
		{
			// No step order is enforced here; each action runs its step directly.
			switch (e.Action)
			{
				#region Switch States
				case TeachLaserFocusHeightForm.Actions.PrepareMachine:
					this.executeStep(TeachLaserFocusHeightSteps.PrepareMachine);
					break;
				case TeachLaserFocusHeightForm.Actions.FirstRun:
					this.executeStep(TeachLaserFocusHeightSteps.LaserRoundOne);
					break;
				case TeachLaserFocusHeightForm.Actions.SecondRun:
					this.executeStep(TeachLaserFocusHeightSteps.LaserRoundTwo);
					break;
				case TeachLaserFocusHeightForm.Actions.PrepareSecondRun:
					this.executeStep(TeachLaserFocusHeightSteps.PrepareRoundTwo);
					break;
				// If Abort arrives during a cutting round, this handler runs inside that round's
				// DoEvents call. The round's loop then sees m_AbortRequested and switches laser,
				// air and exhaust off after the dialog has closed.
				case TeachLaserFocusHeightForm.Actions.Abort:
					this.m_AbortRequested = true;
					this.Pritalio.Movement.MoveToPause();
					// The result is set to Aborted before Close triggers FormClosed.
					this.m_LastExecutionResult = SetUpStepController.ExecutionResult.Aborted;
					this.m_ClosingByStep = true;
					this.m_Dialog.Close();
					this.m_ClosingByStep = false;
					this.fireStepDone();
					break;
				case TeachLaserFocusHeightForm.Actions.Close:
					this.executeStep(TeachLaserFocusHeightSteps.End);
					break;
					#endregion
			}
		}
		#endregion
		#endregion
	}
}
