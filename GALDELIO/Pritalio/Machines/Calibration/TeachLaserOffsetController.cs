/*
 * Runs the dialog-driven setup step that measures the laser head's XY offset against the camera.
 * Each button on the form reaches executeStep, which runs one of four stages: prepare the machine,
 * burn a small circle with the laser, switch to the camera and centre on that circle, and move to
 * the measuring position. The circle diameter and the position recorded just before burning are
 * kept in fields and reused when the offset is computed. The result is written into the laser
 * settings object and saved to disk when the form closes or at the End step.
 */
using System;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Alignment;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Alignment;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	/// <summary>
	/// Set-up step controller whose dialog lives as long as the form instance. Its fields carry
	/// state from the circle stage to the measuring stage.
	/// </summary>
	class TeachLaserOffsetController : SetUpStepController
	{
		/// <summary>
		/// Each value selects one branch in executeStep. The form's actions are mapped onto these
		/// values in m_Dialog_ActionCalled.
		/// </summary>
		public enum TeachLaserOffsetSteps
		{
			PrepareMachine,
			LaserCircle,
			FindFiducial,
			MoveToFiducial,
			End
		}

		/// <summary>
		/// Set to 1.5 each time a new dialog is created. It is the circle size, half of it is the
		/// arc radius argument and the Y shift, and it scales the fiducial search window.
		/// </summary>
		private double myLaserCircleDiameter_mm;
		/// <summary>
		/// Machine position taken right before the arc is burned. acceptCurrentPosition subtracts
		/// it from the centred camera position.
		/// </summary>
		private Point2D myPositionInit;
		private TeachCameraSettings m_CameraSettings;
		private EventHandler<GALDELIO.CPro2DBase.Machines.Alignment.ManualCenteringNeededEventArgs> m_ManualCenteringDelegate;
		/// <summary>
		/// Set true when a search starts and false when it finishes. Between moves the search
		/// returns Error_OperationAborted if this reads false.
		/// </summary>
		private bool m_IsCurrentlyMeasuringOffset;
		private TeachLaserOffsetForm m_Dialog;

		public TeachCameraSettings Parameters
		{
			get { return m_CameraSettings; }
			set { m_CameraSettings = value; }
		}

		/// <summary>
		/// Attached to the spiral search's ManualCenteringNeeded event only while its Run call is
		/// in progress.
		/// </summary>
		public EventHandler<GALDELIO.CPro2DBase.Machines.Alignment.ManualCenteringNeededEventArgs> ManualCenteringDelegate
		{
			get
			{
				return m_ManualCenteringDelegate;
			}
			set
			{
				m_ManualCenteringDelegate = value;
			}
		}

		#region Construction

		/// <summary>
		/// Uses CheckLaserOffset as the step.
		/// </summary>
		public TeachLaserOffsetController(PritalioController thePritalio)
			: this(thePritalio, SetUpSteps.CheckLaserOffset)
		{
		}

		public TeachLaserOffsetController(PritalioController thePritalio, SetUpSteps theStep)
			: base(thePritalio)
		{ 
			// the search reads the teaching settings (mode, automatic mode); nothing else hands them in
			m_CameraSettings = new TeachCameraSettings();
			m_CameraSettings.RefreshValues(thePritalio);
		}

		#endregion

		#region Override Base
		/// <summary>
		/// searchLaserCircleAndCenter compares this value with CheckCameraOffset to choose between
		/// a report-only search and the full centring search.
		/// </summary>
		public override SetUpSteps         StepOfController { get { return SetUpSteps.CheckLaserOffset; } }
		#endregion

		#region Start Stop Handling

		/// <summary>
		/// Returns Ok without touching the dialog or any motion in progress.
		/// </summary>
		internal override GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep()
		{
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.Ok;
		}

		protected override void startStepCpro(Form theParentForm)
		{
			startStep(theParentForm);
		}

		/// <summary>
		/// Reuses a live dialog, so its event handlers are attached once per form instance. The
		/// diameter and measuring flag are reset only when a new form is created.
		/// </summary>
		protected override void startStep(Form theParentForm)
		{
			if ((m_Dialog == null) || (m_Dialog.IsDisposed))
			{
				m_Dialog = new TeachLaserOffsetForm();
				m_Dialog.ActionCalled += new EventHandler<TeachLaserOffsetForm.ActionEventArgs>(m_Dialog_ActionCalled);

				m_Dialog.FormClosed += new FormClosedEventHandler(m_Dialog_FormClosed);

				m_Dialog.LaserParameters = Pritalio.PritalioSettings.Laser;

				myLaserCircleDiameter_mm = 1.5;
				m_IsCurrentlyMeasuringOffset = false;
			}

			updateView();

			// Both guards end the step as Aborted through fireStepDone before the form is shown.
			// The first guard trips when the camera settings report ShouldSerializeOffset_mm as
			// false.
			if (!Pritalio.PritalioSettings.Camera.ShouldSerializeOffset_mm())
			{
				System.Windows.Forms.MessageBox.Show("feature not available!");
				m_LastExecutionResult = ExecutionResult.Aborted;
				fireStepDone();
				return;
			}

			// The laser head must already be active when the step starts, not only after the
			// prepare stage.
			if (Pritalio.Head.ActiveHead != HeadTypes.Laser)
			{
				System.Windows.Forms.MessageBox.Show("feature not available!");
				m_LastExecutionResult = ExecutionResult.Aborted;
				fireStepDone();
				return;
			}

			Show(theParentForm);
		}

		protected override Form StepDialog
		{
			get { return m_Dialog; }
		}

		protected override void executePreShowSteps()
		{ }

		#endregion

		#region Ex...

		private void updateView()
		{
			if ((m_Dialog != null) && (!m_Dialog.IsDisposed))
				m_Dialog.LaserParameters = Pritalio.PritalioSettings.Laser;
		}

		/// <summary>
		/// Saves on every close, including Close and abort paths. Any offset that
		/// acceptCurrentPosition wrote into the laser settings is therefore persisted.
		/// </summary>
		private void m_Dialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			Pritalio.PritalioSettings.SaveSettings();
		}

		/// <summary>
		/// Unrecognised actions are ignored. Close calls m_Dialog.Close, which also triggers the
		/// save in m_Dialog_FormClosed, and then reports Unknown rather than Succeeded.
		/// </summary>
		private void m_Dialog_ActionCalled(object sender, TeachLaserOffsetForm.ActionEventArgs e)
		{
			TeachLaserOffsetForm.Actions aAction = e.Action;

			switch (aAction)
			{
				case TeachLaserOffsetForm.Actions.PrepareMachine: executeStep(TeachLaserOffsetSteps.PrepareMachine); break;
				case TeachLaserOffsetForm.Actions.LaserCircle: executeStep(TeachLaserOffsetSteps.LaserCircle); break;
				case TeachLaserOffsetForm.Actions.FindFiducial: executeStep(TeachLaserOffsetSteps.FindFiducial); break;
				case TeachLaserOffsetForm.Actions.MoveToFiducial: executeStep(TeachLaserOffsetSteps.MoveToFiducial); break;
				case TeachLaserOffsetForm.Actions.Close:
					m_Dialog.Close();
					m_LastExecutionResult = ExecutionResult.Unknown;
					fireStepDone();
					break;
				default:
					return;
			}
		}

		/// <summary>
		/// After each of the four action stages the command buttons are re-enabled whatever the
		/// result. lResult only decides whether an extra message box appears.
		/// </summary>
		private void executeStep(TeachLaserOffsetSteps theStep)
		{
			Result lResult = Result.Ok;
			switch (theStep)
			{
				case TeachLaserOffsetSteps.PrepareMachine:
					lResult = exPrepareTeaching();
					m_Dialog.SetCommandButtonAvailable();
					break;
				case TeachLaserOffsetSteps.LaserCircle:
					lResult = exLaserCircle();
					if (lResult == Result.Error_MovementAborted)
						MessageBox.Show("Laser circle could not be completed.");
					m_Dialog.SetCommandButtonAvailable();
					break;
				case TeachLaserOffsetSteps.FindFiducial:
					lResult = exMeasurePosition();
					m_Dialog.SetCommandButtonAvailable();
					break;
				case TeachLaserOffsetSteps.MoveToFiducial:
					lResult = exMoveToMeasurePosition();
					if (lResult != Result.Ok)
						MessageBox.Show("Moving to the measuring position failed.");
					// Shown after every move attempt, including right after the failure message.
					MessageBox.Show("Please check the laser circle in the camera image.");
					m_Dialog.SetCommandButtonAvailable();
					break;
				case TeachLaserOffsetSteps.End:
					Pritalio.PritalioSettings.SaveSettings();
					m_Dialog.Close();

					// Alles OK -> Step is OK
					m_LastExecutionResult = ExecutionResult.Succeeded;
					fireStepDone();
					break;
				default:
					break;
			}
		}

		/// <summary>
		/// Order matters: the tool is removed before the head moves to (100, 100), and the laser
		/// head is only activated after warm-up. The first non-Ok result is returned and the
		/// remaining steps are skipped. WaitUntilWarmUpReady blocks the caller until the laser is
		/// ready.
		/// </summary>
		private Result exPrepareTeaching()
		{
			Result lResult = Pritalio.ToolController.RemoveTool();
			if (Result.Ok != lResult) return lResult;

			lResult = Pritalio.Head.MoveAbs(100, 100);
			if (Result.Ok != lResult) return lResult;

			if (!Pritalio.PritalioLaser.WarmUpIsReady)
				Pritalio.PritalioLaser.WaitUntilWarmUpReady();

			Pritalio.Head.SetActiveHead(GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Laser, true);

			return Result.Ok;
		}

		/// <summary>
		/// Burns the reference circle. A head more than 0.001 mm away from (100, 100) only produces
		/// a warning and is then moved there. If pen-up fails, the laser is switched off before
		/// returning. After the arc the pen goes down, Z moves -5 and air cushion, air sealing and
		/// exhaust are switched off; the results of those last calls are not checked.
		/// </summary>
		private Result exLaserCircle()
		{
			Result lResult;
			Point3D aPositionInit = default(Point3D);
			Pritalio.Head.GetHeadPosition(CurrentPosition.Machine, out aPositionInit);
			Point2D aStartPosition = new Point2D(aPositionInit.X, aPositionInit.Y);

			if (aStartPosition.DistanceTo(new Point2D(100, 100)) > 0.001)
				MessageBox.Show("The head is not at the start position.");

			lResult = Pritalio.Head.MoveAbs(100, 100);
			if (Result.Ok != lResult) return lResult;

			Pritalio.PritalioLaser.EnableLaser(true, 0);
			Pritalio.Pen.CurrentToolType = PritalioToolType.LASER;

			lResult = Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Up);
			if (Result.Ok != lResult) { Pritalio.PritalioLaser.EnableLaser(false, 0); return lResult; }

			// Read from Movement after the move and pen-up, not from the head position read above.
			// This is the baseline for the offset.
			myPositionInit = new Point2D(Pritalio.Movement.CurrentPosition_mm.X, Pritalio.Movement.CurrentPosition_mm.Y);

			// With the default diameter of 1.5 mm the arc gets 0.75 as its second argument and a
			// full turn of 2π.
			lResult = Pritalio.Movement.MoveArcRelative(0, myLaserCircleDiameter_mm / 2, 2 * Math.PI);
			// The laser is switched off whether the circle was completed or not.
			Pritalio.PritalioLaser.EnableLaser(false, 0);
			if (Result.Ok != lResult) return lResult;

			lResult = Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Down);
			if (Result.Ok != lResult) return lResult;

			Pritalio.ZAxis.MoveRelZ(-5);

			Pritalio.Pressure.SwitchAirCushion(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
			Pritalio.Pressure.SwitchAirSealing(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.Off);
			Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.Off);

			return Result.Ok;
		}

		/// <summary>
		/// Switches to the camera head, shifts Y by half the diameter (0.75 mm by default) and
		/// autofocuses. None of these calls' results are checked, and the method returns Ok.
		/// </summary>
		private Result exMoveToMeasurePosition()
		{
			Pritalio.Head.SetActiveHead(GALDELIO.CPro2DBase.Machines.Enumerations.HeadTypes.Camera, true);
			Pritalio.Movement.MoveRel(0, myLaserCircleDiameter_mm / 2);

			// fokus setzen 
			Pritalio.Camera.FocusController.AutoFocus();

			return Result.Ok;
		}

		/// <summary>
		/// Returns Ok either way. A failed search shows the retry option, and a successful one
		/// accepts the position and hides abort.
		/// </summary>
		private Result exMeasurePosition()
		{
			Result lResult = searchLaserCircleAndCenter();

			if (Result.Ok != lResult)
			{
				m_Dialog.RetryFindFiducial();
			}
			else
			{
				acceptCurrentPosition();
				m_Dialog.HideAbort();
			}

			return Result.Ok;
		}

		/// <summary>
		/// Offset = (current − myPositionInit) + camera offset, then Y minus half the diameter.
		/// Example: current (120.5, 100.2), init (100, 100), camera offset (−20, 0.3), diameter 1.5
		/// gives (20.5, 0.2) + (−20, 0.3) = (0.5, 0.5), so the stored offset is (0.5, −0.25).
		/// </summary>
		private void acceptCurrentPosition()
		{
			Point2D aPoint = new Point2D();
			Result aResult = Pritalio.Movement.GetCameraOffset(Pritalio.Movement.CurrentPosition_mm.ToPoint2D(), ref aPoint);
			Point2D aOffset = new Point2D(Pritalio.Movement.CurrentPosition_mm) - myPositionInit;
			aOffset = aOffset + aPoint;
			// Takes back the same half-diameter Y distance that exMoveToMeasurePosition moves.
			aOffset.Y = aOffset.Y - myLaserCircleDiameter_mm / 2;
			// Writes into the laser settings object in place, only with a usable camera offset; the
			// values are persisted only when SaveSettings runs on form close or at the End step.
			bool isCameraOffsetUsable = aResult == Result.Ok && aPoint.DistanceTo(Point2D.Zero) < 9999;
			if (isCameraOffsetUsable)
				Point2D.DeepCopyValues(aOffset, Pritalio.PritalioSettings.Laser.OffsetXY_mm);

			string anInfo = "Achtung: es wurde an den aktuellen Laserinhalt addiert!!" + Environment.NewLine + "soll: " + aOffset.ToString();
			// A failed call or a camera offset at least 9999 mm from zero is treated as no usable
			// camera offset; the offset is then not stored above and the message says so.
			if (!isCameraOffsetUsable)
			{
				anInfo = anInfo + Environment.NewLine + "couldn't get camera offset!";
				string anOld = anInfo;
				// On the unusable path the status text is extended with the call result and the
				// raw camera offset it returned.
				string[] anInfoArr = new string[5];
				anInfoArr[0] = anOld;
				anInfoArr[1] = Environment.NewLine;
				anInfoArr[2] = "offset gesetzt: ";
				anInfoArr[3] = aResult.ToString();
				anInfoArr[4] = "Sie können den Offset am LaserX LaserY Wert einstellen. Wert einspielen über Settings speichern und Programm schließen und neu starten!";
				anInfo = String.Concat(anInfoArr);
				anInfo = anInfo + Environment.NewLine + "ist: " + aPoint.ToString();
			}
			m_Dialog.StatusMessage = anInfo;

			updateView();

			// The computed offset is shown whether or not it was stored.
			MessageBox.Show(String.Format("{0} {1}", aOffset.X, aOffset.Y));

			// Both the stored and the not-stored paths end with DialogResult OK and Succeeded.
			m_Dialog.DialogResult = DialogResult.OK;
			m_LastExecutionResult = ExecutionResult.Succeeded;
		}

		private Result searchLaserCircleAndCenter()
		{
			bool anOK;
			GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera.FiducialSearchResult aSearchResult;

			m_IsCurrentlyMeasuringOffset = true;

			// The search window is 0.7 to 1.3 times the circle diameter: with 1.5 mm that is 1.05
			// to 1.95 mm.
			double aMinFactor = 0.7;
			double aMaxFactor = 1.3;

			Pritalio.Camera.SearchController.FiducialSearchConfig.FiducialCircleDiameter = myLaserCircleDiameter_mm;
			Pritalio.Camera.SearchController.FiducialSearchConfig.MinFiducialDiameter = aMinFactor * myLaserCircleDiameter_mm;
			Pritalio.Camera.SearchController.FiducialSearchConfig.MaxFiducialDiameter = aMaxFactor * myLaserCircleDiameter_mm;
			Pritalio.Camera.SearchController.SetFiducialValues();

			// Report-only branch: one fiducial search whose position and distance from zero are
			// shown. It returns Ok whether or not anything was found and moves nothing.
			if (StepOfController == SetUpSteps.CheckCameraOffset)
			{
				Pritalio.Camera.ClearOverlay();
				Pritalio.Camera.ShowCircleOverlay(1, myLaserCircleDiameter_mm);
				Pritalio.Camera.SetCrosshairState(true);

				Result anOperationResult = Pritalio.Camera.SearchController.FindBestFiducial(out anOK, out aSearchResult);

				StringBuilder aStringBuilder = new StringBuilder();
				if (anOperationResult == Result.Ok && anOK && aSearchResult != null)
				{
					aStringBuilder.AppendFormat("Position X: {0}", aSearchResult.PosX);
					aStringBuilder.AppendFormat(", Y: {0}", aSearchResult.PosY);
					aStringBuilder.Append(Environment.NewLine);
					aStringBuilder.AppendFormat("Distance: {0}", new Point2D(aSearchResult.PosX, aSearchResult.PosY).DistanceTo(Point2D.Zero));
					aStringBuilder.Append(Environment.NewLine);
					aStringBuilder.Append(Environment.NewLine);
					aStringBuilder.Append("Laser circle found.");
				}
				else
				{
					if (anOperationResult == Result.Ok)
						aStringBuilder.Append(", no fiducial found");
					else
						aStringBuilder.AppendFormat("Search failed: {0}", anOperationResult);
					aStringBuilder.Append(Environment.NewLine);
					aStringBuilder.Append(Environment.NewLine);
					aStringBuilder.Append("Please check the laser circle ");
					aStringBuilder.Append("and repeat the measurement.");
				}

				Pritalio.EventsAndMessages.ShowInfo(Pritalio.MainApplicationForm, aStringBuilder.ToString());
				m_IsCurrentlyMeasuringOffset = false;
				return Result.Ok;
			}

			if (!m_IsCurrentlyMeasuringOffset)
				return Result.Error_OperationAborted;

			Result aRunResult = Result.Error_OperationFailed;
			double anAreaLength_mm = 10d;

			// Creates the spiral search or sets its parameters: 10 mm area, no acceptance prompt,
			// 0.05 mm threshold for direct acceptance, 0.1 s display. Both branches that construct
			// new parameters pass the same numbers.
			if (Pritalio.Camera.SpiralFiducialSearchController == null)
			{
				Pritalio.Camera.SpiralFiducialSearchController = new SpiralSearchControllerPritalio(Pritalio,
															new SpiralSearchParameters(anAreaLength_mm, false, 0.1, 0.05, false));
			}
			else if (Pritalio.Camera.SpiralFiducialSearchController.Parameters != null)
			{
				Pritalio.Camera.SpiralFiducialSearchController.Parameters.AreaLength_mm = anAreaLength_mm;
				Pritalio.Camera.SpiralFiducialSearchController.Parameters.AskForAcceptance = false;
				Pritalio.Camera.SpiralFiducialSearchController.Parameters.DistanceThresholdForDirectAcceptance_mm = 0.05;
				Pritalio.Camera.SpiralFiducialSearchController.Parameters.ShowFiducialTime_s = 0.1;
			}
			else
			{
				Pritalio.Camera.SpiralFiducialSearchController.Parameters = new SpiralSearchParameters(anAreaLength_mm, false, 0.1, 0.05, false);
			}

			if (m_CameraSettings.IsAutomaticMode)
				Pritalio.Camera.SpiralFiducialSearchController.Parameters.ManualCenteringIfNotFound = true;

			if (m_ManualCenteringDelegate != null)
				Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded += m_ManualCenteringDelegate;

			// The finally block detaches the delegate even if Run throws. Removing a null handler
			// from an event has no effect.
			try
			{
				// If a spiral search is already running, Run is skipped and aRunResult stays
				// Error_OperationFailed. That leads to the single-search fallback below.
				if (!Pritalio.Camera.SpiralFiducialSearchController.IsOperationRunning)
					aRunResult = Pritalio.Camera.SpiralFiducialSearchController.Run(null);
			}
			finally
			{
				Pritalio.Camera.SpiralFiducialSearchController.ManualCenteringNeeded -= m_ManualCenteringDelegate;
			}

			if (aRunResult == Result.Ok)
			{
				Point2D aMeasuredDistance = Pritalio.Camera.SpiralFiducialSearchController.MeasuredDistance_mm;
				// A correction move happens only for a measured distance above 0.001 mm in
				// CameraOffset mode. Each final approach first goes to target + (1, 1) mm, so it
				// always arrives from the same side.
				if (aMeasuredDistance.DistanceTo(Point2D.Zero) > 0.001 && Parameters.WorkingMode == TeachCameraSettings.Mode.CameraOffset)
				{
					Point2D aTarget = new Point2D(Pritalio.Movement.CurrentPosition_mm.X + aMeasuredDistance.X, Pritalio.Movement.CurrentPosition_mm.Y + aMeasuredDistance.Y);
					Pritalio.Movement.MoveAbs(aTarget + new Point2D(1d, 1d));
					Pritalio.Movement.MoveAbs(aTarget);
				}
			}
			else
			{
				// Fallback is one direct search relative to the current position. If nothing is
				// found, Error_FiducialNotFound is returned, which makes exMeasurePosition offer a
				// retry. The manual-centring hint is shown only outside automatic mode.
				Pritalio.Camera.SearchController.FindBestFiducial(out anOK, out aSearchResult);

				if (!anOK)
				{
					if (!m_CameraSettings.IsAutomaticMode)
					{
						UIHelper.ShowServiceInfo(m_Dialog, String.Concat(new string[] {
							"Laser circle not found.",
							Environment.NewLine,
							"Please center the laser circle manually",
							Environment.NewLine,
							"and repeat the measurement." }));
					}
					return Result.Error_FiducialNotFound;
				}

				if (!m_IsCurrentlyMeasuringOffset)
					return Result.Error_OperationAborted;

				// Move to nearcentre of the lasercircle
				double aTargetX = Pritalio.Movement.CurrentPosition_mm.X + aSearchResult.PosX;
				double aTargetY = Pritalio.Movement.CurrentPosition_mm.Y + aSearchResult.PosY;
				Pritalio.Movement.MoveAbs(aTargetX + 1d, aTargetY + 1d);
				Pritalio.Movement.MoveAbs(aTargetX, aTargetY);

				if (!m_IsCurrentlyMeasuringOffset)
					return Result.Error_OperationAborted;
			}

			// Draws the tool-diameter overlay and runs one more search whose result is not used.
			// It then clears the measuring flag and reports Ok.
			Pritalio.Camera.ClearOverlay();
			Pritalio.Camera.ShowCircleOverlay(1, m_CameraSettings.CurrentToolDiameter_mm);
			Pritalio.Camera.SetCrosshairState(true);

			if (!m_IsCurrentlyMeasuringOffset)
				return Result.Error_OperationAborted;

			Pritalio.Camera.SearchController.FindBestFiducial(out anOK, out aSearchResult);
			m_IsCurrentlyMeasuringOffset = false;

			return Result.Ok;
		}
        #endregion
    }
}
