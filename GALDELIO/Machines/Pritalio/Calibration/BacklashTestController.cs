/*
 * Runs the backlash-teaching set-up step. A dialog edits a test configuration seeded from the
 * machine's X/Y backlash settings. RunScenario writes those values to the settings and the
 * machine, starts the spindle if needed, mills a line pattern around the current position and
 * moves the camera over it. Closing the dialog with OK commits the values; any other close
 * restores the values recorded when the step started. Aborting is cooperative: a flag is checked
 * between motion steps.
 */
#region Using directives
using System;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.UI;
#endregion

namespace GALDELIO.Machines.Pritalio.Calibration
{
	public class BacklashTestController : SetUpStepController
	{
		#region Public methods but only internal usage within this Program
		/// <summary>
		/// determines the set-up step of the controller
		/// </summary>
		public override SetUpSteps StepOfController
		{
			get
			{
				return SetUpSteps.TeachBacklash;
			}
		}

		/// <summary>
		/// indicates if Scenario is running
		/// </summary>
		public bool IsScenarioRunning
		{
			get
			{
				return m_IsScenarioRunning;
			}
			set
			{
				m_IsScenarioRunning = value;
			}

		}

		/// <summary>
		/// This Constructor is only usable if the value is set to default
		/// </summary>
		/// <param name="thePritalio">instance of the PritalioController computer control class</param>
		public BacklashTestController(PritalioController thePritalio)
			: this(thePritalio, null)
		{
		}

		/// <summary>
		/// This Constructor is only usable if the value is set to default
		/// </summary>
		/// <param name="thePritalio">instance of the PritalioController computer control class</param>
		/// <param name="theConfig">overrides the default values</param>
		public BacklashTestController(PritalioController thePritalio, BacklashTestConfig theConfig)
			: base(thePritalio)
		{
			if (theConfig == null)
			{
				m_Configuration = new BacklashTestConfig();
			}
			else
			{
				m_Configuration = theConfig.DeepCopy();
			}

			// Whichever configuration was chosen, its backlash fields are overwritten here, so the
			// dialog always opens with the machine's current settings.
			m_Configuration.BacklashX_mm = m_Pritalio.PritalioSettings.BacklashX_mm;
			m_Configuration.BacklashY_mm = m_Pritalio.PritalioSettings.BacklashY_mm;

			m_IsScenarioRunning = false;
			m_HasScenarioBeenAborted = false;
			m_HasScenarioBeenExecuted = false;

			// instantiate dialog and set default values
			m_Dialog = new BacklashTestForm(this);
			m_Dialog.TestConfig = m_Configuration;
			m_Dialog.FormClosing += Dialog_FormClosing;

			// Stays null until startStep records the settings; while it is null, a cancelled close
			// has nothing to restore.
			m_PreviousBacklash = null;
		}

		protected override void executePreShowSteps()
		{
			// The configuration is handed to the dialog again before each showing, so the dialog
			// shows the current object.
			m_Dialog.TestConfig = m_Configuration;
		}

		#endregion

		#region eventhandler

		/// <summary>
		/// method called when the dialog is closing
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Dialog_FormClosing(object sender, FormClosingEventArgs e)
		{
			// A non-OK close puts the values recorded in startStep back into the configuration and
			// writes them out only if they differ from the settings; an OK close commits whatever
			// was entered.
			if (m_Dialog.DialogResult != DialogResult.OK)
			{
				if (m_PreviousBacklash != null)
				{
					m_Configuration.BacklashX_mm = m_PreviousBacklash.X;
					m_Configuration.BacklashY_mm = m_PreviousBacklash.Y;
					if (m_Configuration.BacklashX_mm != m_Pritalio.PritalioSettings.BacklashX_mm
						|| m_Configuration.BacklashY_mm != m_Pritalio.PritalioSettings.BacklashY_mm)
					{
						forwardBacklashValues();
					}
				}
			}
			else
			{
				SynchronizeBacklashValues();
			}

			// A mismatch can remain here, for example after a non-OK close when no previous values
			// were recorded; answering No cancels the close and skips the step-done notification.
			if (m_Configuration.BacklashX_mm != m_Pritalio.PritalioSettings.BacklashX_mm
				|| m_Configuration.BacklashY_mm != m_Pritalio.PritalioSettings.BacklashY_mm)
			{
				if (UIHelper.ShowServiceMessageBox(m_Dialog, m_Dialog, "You have changed the Backlash values but haven't forwarded them to the settings and the machine." + Environment.NewLine +

					"Do you really want to close the Dialog ? (If you click 'YES' then the entered values are lost)",
					"Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
				{
					e.Cancel = true;
					return;
				}
			}

			// A step closed without any recorded result counts as aborted.
			if (m_LastExecutionResult == ExecutionResult.NotRun)
			{
				m_LastExecutionResult = ExecutionResult.Aborted;
			}

			fireStepDone();
		}


		#endregion

		#region protected methods

		/// <summary>
		/// Always forwards the values, but marks the step Succeeded only when a complete BOTH-mode
		/// run has happened since the last run started.
		/// </summary>
		public void SynchronizeBacklashValues()
		{
			forwardBacklashValues();

			if (m_HasScenarioBeenExecuted)
			{
				m_LastExecutionResult = ExecutionResult.Succeeded;
			}
		}

		/// <summary>
		/// forward Backlashvalues to the machine and let everybody know the message
		/// </summary>
		/// <returns></returns>
		private Result forwardBacklashValues()
		{
			// The settings object is updated before synchronizing, so after a failed
			// synchronization it already holds the new values without being saved; on success
			// SaveSettings decides the result.
			m_Pritalio.PritalioSettings.BacklashX_mm = m_Configuration.BacklashX_mm;
			m_Pritalio.PritalioSettings.BacklashY_mm = m_Configuration.BacklashY_mm;
			Result vResult = SettingSynchronization.SynchronizeBacklashValues(m_Pritalio, m_Pritalio.PritalioSettings);
			if (vResult != Result.Ok)
			{
				UIHelper.ShowServiceInfo(m_Dialog, m_Dialog, "Synchronizing backlash values failed. " +
					"Result: " + vResult, "Error");
				return vResult;
			}

			return m_Pritalio.PritalioSettings.SaveSettings();
		}

		/// <summary>
		/// Only sets a flag; RunScenario and millPattern check it between moves, so a move or cut
		/// already issued finishes before the abort takes effect.
		/// </summary>
		public void AbortScenario()
		{
			m_HasScenarioBeenAborted = true;
		}

		internal override Result StopStep()
		{
			AbortScenario();
			return Result.Ok;
		}

		public Result RunScenario()
		{
			// A call made while a run is in progress returns Ok at once and does nothing.
			if (!m_IsScenarioRunning)
			{
				m_HasScenarioBeenExecuted = false;

				// These two flags steer the cleanup in finally: by default the spindle is switched
				// off and the head goes to pause; early exits clear the pause move, and the
				// spindle switch-off alone runs once the spindle may have been started.
				Boolean vMoveToPauseAfterRun = true;
				Boolean vSpindleStarted = false;
				try
				{
					m_IsScenarioRunning = true;
					m_HasScenarioBeenAborted = false;

					// Returns before anything moves, so the pause move is cleared and the head
					// stays where it is.
					if (!m_Pritalio.Pen.CurrentToolType.IsMillingTool())
					{
						UIHelper.ShowServiceInfo(m_Dialog, m_Dialog, "Milling tool needed! Please load a milling tool and restart!", "Error");

						vMoveToPauseAfterRun = false;
						return Result.Failed;
					}

					if (m_HasScenarioBeenAborted)
					{
						vMoveToPauseAfterRun = false;
						return Result.UserAbort;
					}

					Result vResult = forwardBacklashValues();
					if (vResult != Result.Ok)
					{
						return vResult;
					}

					// Set before the rotation attempt so that a failed SetRotation still leads to
					// a spindle switch-off in finally.
					vSpindleStarted = true;
					// MillingMotor mit richtiger Drehzahl anschmeißen (10.000 für MCC2-Motor)
					if (m_Pritalio.SpindleMotor.ExpectedMotorRotation < 10000.0)
					{
						// The spindle is started only when its expected rotation is below 10000;
						// the tool-specific default rpm is preferred when positive, otherwise the
						// general milling default is used.
						if (m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm > 0)
						{
							vResult = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
						}
						else
						{
							vResult = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultMotorRotationMill_rpm);
						}

						// NotSupported from SetRotation is accepted so the run can continue.
						if ((vResult != Result.Ok) && (vResult != Result.NotSupported))
						{
							return vResult;
						}

						// The vacuum is switched on only inside this branch, i.e. only when a
						// rotation was requested here.
						m_Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.On);
					}

					if (m_HasScenarioBeenAborted)
					{
						return Result.UserAbort;
					}

					// synchronize machine
					Result vSyncResult = m_Pritalio.SynchronizeMachine();
					if (vSyncResult != Result.Ok)
					{
						return vSyncResult;
					}
					// Lets the dialog process pending window messages before the long milling
					// sequence.
					Application.DoEvents();

					// check if current position is within the camera working area 
					if (m_Pritalio.PritalioSettings.Camera.HasCamera == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.True)
					{
						Rect2D vWorkingArea;
						Result vRes = m_Pritalio.Head.GetWorkingArea(HeadTypes.Camera, out vWorkingArea);

						// The check applies only when the working area was fetched, is non-null
						// and has all-positive values; if the position is outside it, the run
						// stops and finally still moves to pause.
						if ((vRes == Result.Ok) && (vWorkingArea != null) && vWorkingArea.AreAllValuesPositive() &&
							!vWorkingArea.IsInside(m_Pritalio.Movement.CurrentPosition_mm))
						{
							UIHelper.ShowServiceInfo(m_Dialog, m_Dialog, "The current position is not inside the working area of the camera." +
								"Please move to a differnet position and restart.", "Not in Working Area");
							return Result.NotInWorkingArea;
						}
					}

					// do milling for the scenario
					Point2D vCenterOfLine;
					// millPattern can clear vMoveToPauseAfterRun through the ref parameter when a
					// circle fails, so the head stays put.
					Result vResultMillPattern = millPattern(ref vMoveToPauseAfterRun, out vCenterOfLine);
					if (vResultMillPattern != Result.Ok)
					{
						return vResultMillPattern;
					}

					// With a real camera, a successful move cancels the pause move so the camera
					// stays over the pattern and autofocuses; if the camera move fails, the head
					// goes to pause instead.
					if (vCenterOfLine != null && !(m_Pritalio.Camera is Auxiliaries.Camera.Camera_None))
					{
						Result vMove = m_Pritalio.Camera.MoveCameraToPosition(vCenterOfLine);
						if (vMove == Result.Ok)
						{
							vMoveToPauseAfterRun = false;
							m_Pritalio.Camera.AutoFocusAroundFocusHeight();
						}
						else
						{
							vMoveToPauseAfterRun = true;
						}
					}

					// Only BOTH mode marks the run as executed; HORIZONTAL or VERTICAL runs never
					// lead to a Succeeded result.
					if (m_Configuration.MillingLineMode == BacklashTestMode.BOTH)
					{
						m_HasScenarioBeenExecuted = true;
					}
				}
				finally
				{
					if (vMoveToPauseAfterRun)
					{
						m_Pritalio.SpindleMotor.SwitchOff(true, true);
						m_Pritalio.Movement.MoveToPause();
					}
					else if (vSpindleStarted)
					{
						m_Pritalio.SpindleMotor.SwitchOff(true, true);
					}

					m_IsScenarioRunning = false;

					// A BOTH-mode run that left early for any reason records Failed.
					if (m_Configuration.MillingLineMode == BacklashTestMode.BOTH && !m_HasScenarioBeenExecuted)
					{
						m_LastExecutionResult = ExecutionResult.Failed;
					}
				}
			}

			return Result.Ok;
		}

		/// <summary>
		/// mills the test pattern of the backlash test
		/// </summary>
		private Result millPattern(ref Boolean theMoveToPauseAfterRun, out Point2D theCenterOfLine)
		{
			// Each line is cut in two halves that end at the centre from opposite sides. Each
			// approach point is offset by DirectionToComeFromInStep1_mm, mirrored for the second
			// half. Example: centre (100,50), LineLength 5, direction (-1,0): approach (94,50) and
			// mill 95→100, then approach (106,50) and mill 105→100.
			theCenterOfLine = null;

			if (m_Configuration.MillingLineMode == BacklashTestMode.BOTH || m_Configuration.MillingLineMode == BacklashTestMode.HORIZONTAL)
			{
				// moving and millling of horizontal line
				theCenterOfLine = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y);
				m_Pritalio.Movement.MoveAbs(theCenterOfLine.X - m_Configuration.LineLength_mm + m_Configuration.DirectionToComeFromInStep1_mm.X, theCenterOfLine.Y + m_Configuration.DirectionToComeFromInStep1_mm.Y);
				if (m_HasScenarioBeenAborted)
				{
					return Result.UserAbort;
				}

				Point2D vStop = new Point2D(theCenterOfLine.X - m_Configuration.LineLength_mm, theCenterOfLine.Y);
				m_Pritalio.Milling.MillLine(vStop, theCenterOfLine);

				if (m_HasScenarioBeenAborted)
				{
					return Result.UserAbort;
				}

				m_Pritalio.Movement.MoveAbs(theCenterOfLine.X + m_Configuration.LineLength_mm - m_Configuration.DirectionToComeFromInStep1_mm.X, theCenterOfLine.Y - m_Configuration.DirectionToComeFromInStep1_mm.Y);

				if (m_HasScenarioBeenAborted)
				{
					return Result.UserAbort;
				}

				vStop = new Point2D(theCenterOfLine.X + m_Configuration.LineLength_mm, theCenterOfLine.Y);
				m_Pritalio.Milling.MillLine(vStop, theCenterOfLine);

				if (m_HasScenarioBeenAborted)
				{
					return Result.UserAbort;
				}

				// create annular outline
				if (m_Configuration.MarkingCircleDiameter_mm > 0.0)
				{
					// The full turn of -2π starts half the diameter to the right of the centre;
					// diameter 4 at centre (100,50) starts at (102,50).
					Result vRes = m_Pritalio.Milling.MillCircle(theCenterOfLine, new Point2D(theCenterOfLine.X + 0.5 * m_Configuration.MarkingCircleDiameter_mm, theCenterOfLine.Y), -2.0 * Math.PI);
					if (vRes != Result.Ok)
					{
						theMoveToPauseAfterRun = false;
						return vRes;
					}

					if (m_HasScenarioBeenAborted)
					{
						return Result.UserAbort;
					}
				}
			}

			if (m_Configuration.MillingLineMode == BacklashTestMode.BOTH || m_Configuration.MillingLineMode == BacklashTestMode.VERTICAL)
			{
				// moving and milling of vertical line
				if (theCenterOfLine != null)
				{
					// In BOTH mode the vertical pattern sits to the right of the horizontal one by
					// 5 + 2·LineLength (LineLength 5 moves x from 100 to 115). Because the out
					// point itself is changed, the caller's camera move targets the vertical
					// centre.
					theCenterOfLine.X += 5 + 2 * m_Configuration.LineLength_mm;
				}
				else
				{
					theCenterOfLine = new Point2D(m_Pritalio.Movement.CurrentPosition_mm.X, m_Pritalio.Movement.CurrentPosition_mm.Y);
				}

				// Vertical halves follow the same scheme along Y: approach (cx+Dx, cy+L+Dy) and
				// mill from (cx, cy+L) to the centre, then approach (cx−Dx, cy−L−Dy) and mill from
				// (cx, cy−L) to the centre.
				m_Pritalio.Movement.MoveAbs(theCenterOfLine.X + m_Configuration.DirectionToComeFromInStep1_mm.X, theCenterOfLine.Y + m_Configuration.LineLength_mm + m_Configuration.DirectionToComeFromInStep1_mm.Y);

				if (m_HasScenarioBeenAborted)
				{
					return Result.UserAbort;
				}
				Point2D vStop = new Point2D(theCenterOfLine.X, theCenterOfLine.Y + m_Configuration.LineLength_mm);
				m_Pritalio.Milling.MillLine(vStop, theCenterOfLine);

				if (m_HasScenarioBeenAborted)
				{
					return Result.UserAbort;
				}

				m_Pritalio.Movement.MoveAbs(theCenterOfLine.X - m_Configuration.DirectionToComeFromInStep1_mm.X, theCenterOfLine.Y - m_Configuration.LineLength_mm - m_Configuration.DirectionToComeFromInStep1_mm.Y);

				if (m_HasScenarioBeenAborted)
				{
					return Result.UserAbort;
				}

				vStop = new Point2D(theCenterOfLine.X, theCenterOfLine.Y - m_Configuration.LineLength_mm);
				m_Pritalio.Milling.MillLine(vStop, theCenterOfLine);

				if (m_HasScenarioBeenAborted)
				{
					return Result.UserAbort;
				}

				// create annular outline
				if (m_Configuration.MarkingCircleDiameter_mm > 0.0)
				{
					Result vRes = m_Pritalio.Milling.MillCircle(theCenterOfLine, new Point2D(theCenterOfLine.X + 0.5 * m_Configuration.MarkingCircleDiameter_mm, theCenterOfLine.Y), -2.0 * Math.PI);
					if (vRes != Result.Ok)
					{
						theMoveToPauseAfterRun = false;
						return vRes;
					}

					if (m_HasScenarioBeenAborted)
					{
						return Result.UserAbort;
					}
				}
			}
			return Result.Ok;
		}

		public Point2D PreviousBacklash
		{
			get
			{
				return m_PreviousBacklash;
			}
			set
			{
				m_PreviousBacklash = value;
			}
		}

		/// <summary>
		/// The settings captured here are what a non-OK close restores.
		/// </summary>
		protected override void startStep(Form theParentForm)
		{
			Show(theParentForm);

			updateView();

			m_PreviousBacklash = new Point2D(m_Pritalio.PritalioSettings.BacklashX_mm, m_Pritalio.PritalioSettings.BacklashY_mm);
		}

		/// <summary>
		/// Change the points to move relative to the actual values after changing the Mode
		/// </summary>
		private void updateView()
		{
			// if the dialog is not null selected depending on the users selection
			if (m_Dialog != null && !m_Dialog.IsDisposed)
			{
				// Change the visable values for the currently selected mode(mode 0, mode 1)
				m_Configuration.SetBrowsableAttributes(m_Mode);
				// set to the dialog to update the property grid
				m_Dialog.TestConfig = m_Configuration;
			}
		}



		#endregion protected methods

		#region Member variables

		/// <summary>
		/// defines the values for the test of the backlash if null default constructor is choosen
		/// other values are feasible to define the backlash test
		/// </summary>
		private BacklashTestConfig m_Configuration;

		/// <summary>
		/// Guards RunScenario against a second run starting while one is active; it is cleared in
		/// finally.
		/// </summary>
		private Boolean m_IsScenarioRunning;

		/// <summary>
		/// Reset at the start of each run and set by AbortScenario or StopStep.
		/// </summary>
		private Boolean m_HasScenarioBeenAborted;

		/// <summary>
		/// Cleared at the start of each run and set only after a complete BOTH-mode pattern.
		/// </summary>
		private Boolean m_HasScenarioBeenExecuted;

		/// <summary>
		/// refernce to the dialog
		/// </summary>
		private BacklashTestForm m_Dialog;

		private Point2D m_PreviousBacklash;

		#endregion Member variables

		protected override Form StepDialog
		{
			get
			{
				return m_Dialog;
			}
		}
	}
}
