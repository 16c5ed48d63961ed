/*
 * Runs the calibration adjustment dialog and carries out each operation the user picks in it.
 * ExecuteCalibrationAdjustment shows the form, and each CallOperationClicked event is matched to
 * AdjustmentOperation. The form is hidden while the step runs and shown again afterwards. The
 * steps run through a single PointMeasurementScenarioController, created lazily and shared by all
 * steps; its StepDone event brings the form back. When the form closes, pending reference-hole
 * drilling is cancelled, unusable last-drilled hole positions are reset, and the settings are
 * saved.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.Operations;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.Machines.Common;
using GALDELIO.Pritalio.Machines.UI;
using ApplicationTexts = GALDELIO.Pritalio.Machines.Properties.Resources;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	/// <summary>
	/// Holds the adjustment form, the shared scenario controller and a finished flag that stops
	/// late StepDone events from reopening the form.
	/// </summary>
	public class CalibrationAdjustmentController
	{
		/// <summary>
		/// The numeric values are the IDs the form sends in IdEventArgs, so changing them changes
		/// which operation a button starts.
		/// </summary>
		private enum AdjustmentOperation
		{
			DisableAdjustedCorrection = 0,
			DrillReferenceHoles = 1,
			MillCircles = 2,
			MeasureCircles = 3,
			CreateAdjustedCorrection = 4,
			Finish = 5
		}

		/// <summary>
		/// Static, so it is shared by every instance. It picks the stencil-board path in drilling,
		/// milling, measuring and correction creation.
		/// </summary>
		private static bool m_UseStencilBoard = true;
		/// <summary>
		/// Kept in a field so ExecuteCalibrationAdjustment can detach and reattach the same handler
		/// on each call.
		/// </summary>
		private FormClosedEventHandler m_DialogClosedHandler;
		/// <summary>
		/// Set by Finish and by form closing, and cleared by ExecuteCalibrationAdjustment. While it
		/// is set, StepDone leaves the form closed.
		/// </summary>
		private bool m_IsFinished;
		private PritalioController m_Pritalio;
		/// <summary>
		/// Null until a step needs it. DrillReferenceHoles clears it so drilling starts from a
		/// fresh scenario configuration.
		/// </summary>
		private GALDELIO.Pritalio.Machines.Calibration.PointMeasurementScenarioController m_ScenarioController;
		private CalibrationAdjustmentForm m_CalibrationAdjustmentForm;


		public CalibrationAdjustmentController(PritalioController thePritalio)
		{
			m_Pritalio = thePritalio;
			m_ScenarioController = null;

			m_DialogClosedHandler = new FormClosedEventHandler(m_CalibrationAdjustmentForm_FormClosed);
		}

		/// <summary>
		/// Refreshes the form only while it is alive, passing in whether the adjusted correction is
		/// currently in use.
		/// </summary>
		private void updateCalibrationAdjustmentForm()
		{
			if (m_CalibrationAdjustmentForm != null && !m_CalibrationAdjustmentForm.IsDisposed)
			{
				m_CalibrationAdjustmentForm.UpdateView(m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection);
			}
		}

		/// <summary>
		/// Runs after every scenario step. If the form was disposed meanwhile, it creates a new one
		/// on the UI thread, then shows it owned by the machine's invokable form.
		/// </summary>
		private void CalibrationAdjustmentController_StepDone(object sender, EventArgs e)
		{
			// A step that ends after Finish or after the form closed must not reopen the dialog.
			if (m_IsFinished)
			{
				return;
			}

			if (m_CalibrationAdjustmentForm != null && m_CalibrationAdjustmentForm.IsClosing)
			{
				return;
			}

			if (m_CalibrationAdjustmentForm == null || m_CalibrationAdjustmentForm.IsDisposed)
			{
				m_Pritalio.InvokableForm.InvokeIfRequired(delegate()
				{
					m_CalibrationAdjustmentForm = new CalibrationAdjustmentForm();
					m_CalibrationAdjustmentForm.CallOperationClicked += this.CalibrationAdjustment_CallOperationClicked;
				});
			}

			if (!m_CalibrationAdjustmentForm.Visible)
			{
				m_CalibrationAdjustmentForm.InvokeIfRequired(delegate()
				{
					m_CalibrationAdjustmentForm.Show(m_Pritalio.InvokableForm);
				});
			}

			updateCalibrationAdjustmentForm();
		}

		/// <summary>
		/// Subscribed only by executeMilling, so it runs after a milling step. If the user answers
		/// Yes, it starts the circle test check at once.
		/// </summary>
		private void CalibrationAdjustmentControllerMillCircles_StepDone(object sender, EventArgs e)
		{
			updateCalibrationAdjustmentForm();

			DialogResult aResult = UIHelper.ShowServiceMessageBox(m_CalibrationAdjustmentForm, m_CalibrationAdjustmentForm, ApplicationTexts.ERROR_CAPTION_NEEDADJUSTMENT, ApplicationTexts.ERROR_NEEDADJUSTMENT, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
			if (aResult == DialogResult.Yes)
			{
				m_ScenarioController.Configuration.Mode = GALDELIO.Pritalio.Machines.Calibration.ScenarioMode.CIRCLETEST_CHECK;
				m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
			}

			// Unsubscribes itself, so later steps, including the check just started, reach only
			// the general StepDone handler.
			m_ScenarioController.StepDone -= CalibrationAdjustmentControllerMillCircles_StepDone;
		}

		/// <summary>
		/// Does nothing once a scenario controller exists, so the configuration of a running
		/// session survives between operations.
		/// </summary>
		private void createCalibrationAdjustmentController()
		{
			if (m_ScenarioController == null)
			{
				m_ScenarioController = new GALDELIO.Pritalio.Machines.Calibration.PointMeasurementScenarioController(m_Pritalio);

				// Starts in drilling mode. Each operation then switches Mode before calling
				// StartStep.
				m_ScenarioController.Configuration = GALDELIO.Pritalio.Machines.Calibration.PointMeasurementScenario.CreateCircleTestScenario(GALDELIO.Pritalio.Machines.Calibration.ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST);
				m_ScenarioController.StepDone += CalibrationAdjustmentController_StepDone;

				m_ScenarioController.IsScenarioReadOnly = false;
				m_ScenarioController.IsCreateCalibrationReadOnly = true;
				// Leaves the scenario editable but the calibration-creation page read-only. Only
				// CreateAdjustedCorrection unlocks that page.
				m_ScenarioController.SetActiveTab(3);

				if (m_UseStencilBoard)
				{
					m_ScenarioController.Configuration.CircleDiameter_mm = 1.5;
				}

				// This check runs after the stencil-board one, so these machine types always get
				// 0.5 mm. For example, a PW104 with the stencil board ends at 0.5, not 1.5.
				if (m_Pritalio.MachineType == PritalioTypes.PW104 || m_Pritalio.MachineType == PritalioTypes.VIRTUALPROTOWELD)
				{
					m_ScenarioController.Configuration.CircleDiameter_mm = 0.5;
				}
			}
		}

		/// <summary>
		/// Handles a button press from the form. A null argument is ignored. Otherwise the form is
		/// hidden first, so the scenario dialogs are not covered by it.
		/// </summary>
		private void CalibrationAdjustment_CallOperationClicked(object sender, IdEventArgs e)
		{
			if (e == null)
			{
				return;
			}

			m_CalibrationAdjustmentForm.InvokeIfRequired(delegate()
			{
				if (m_CalibrationAdjustmentForm != null && !m_CalibrationAdjustmentForm.IsDisposed)
				{
					m_CalibrationAdjustmentForm.Hide();
				}
			});

			switch ((AdjustmentOperation)e.ID)
			{
				case AdjustmentOperation.DisableAdjustedCorrection:
					// Settings are pushed to the machine right after the flag changes, so the
					// machine stops applying the adjusted correction.
					m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = false;
					GALDELIO.Pritalio.Machines.SettingsManagement.SettingSynchronization.synchronizeAllSettingsToMachine(m_Pritalio, m_Pritalio.PritalioSettings, true);
					break;
				case AdjustmentOperation.DrillReferenceHoles:
					// Dropping the reference forces executeDrill to build a new scenario
					// controller with default circle-test settings.
					m_ScenarioController = null;
					executeDrill();
					break;
				case AdjustmentOperation.MillCircles:
					createCalibrationAdjustmentController();
					executeMilling();
					break;
				case AdjustmentOperation.MeasureCircles:
					executeMeasure();
					break;
				case AdjustmentOperation.CreateAdjustedCorrection:
					createCalibrationAdjustmentController();
					m_ScenarioController.IsCreateCalibrationReadOnly = false;
					m_ScenarioController.CreateCalibrationController.Configuration.CalibrationMode = GALDELIO.Pritalio.Machines.Calibration.CreateCalibrationDataParameters.CalibrationSpecialType.Adjusted;
					// An existing adjusted-correction file is extended in place. Without one, a
					// new file named from a label and the current date and time is created in the
					// machine's path.
					if (m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection && !string.IsNullOrEmpty(m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection))
					{
						m_ScenarioController.CreateCalibrationController.Configuration.OutputFileName = m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection;
						m_ScenarioController.CreateCalibrationController.Configuration.AddToCurrentCalibration = true;
					}
					else
					{
						string aFileName = string.Format("{0} {1}", ApplicationTexts.LABEL_CORRECTION, Machines2DUtility.GetCurrentDateTime_Short(Machines2DUtility.DateTimeStringMode.FullDateAndTime));
						m_Pritalio.AddPathInformation(ref aFileName);
						m_ScenarioController.CreateCalibrationController.Configuration.OutputFileName = aFileName;
						m_ScenarioController.CreateCalibrationController.Configuration.AddToCurrentCalibration = false;
					}

					// With the stencil board, the last stored measurement data is the input;
					// without it, the last stored centre differences are. The scenario mode is set
					// to match.
					if (m_UseStencilBoard)
					{
						m_ScenarioController.CreateCalibrationController.Configuration.InputFileName = m_ScenarioController.Configuration.LastStoredData;
						m_ScenarioController.Configuration.Mode = GALDELIO.Pritalio.Machines.Calibration.ScenarioMode.STENCIL_BOARD_MEASUREMENT;
					}
					else
					{
						m_ScenarioController.CreateCalibrationController.Configuration.InputFileName = m_ScenarioController.Configuration.LastStoredCenterDifference;
						m_ScenarioController.Configuration.Mode = GALDELIO.Pritalio.Machines.Calibration.ScenarioMode.CIRCLETEST_CHECK;
					}

					m_ScenarioController.RefreshCreateCalibrationPage();
					// Resets the previous result before switching to the creation tab and
					// starting, so an earlier outcome is not reused.
					m_ScenarioController.LastExecutionResult = GALDELIO.Pritalio.Machines.Calibration.SetUpStepController.ExecutionResult.Unknown;
					m_ScenarioController.SetActiveTab(4);
					m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
					break;
				// Finish closes the form itself. Returning here skips the re-show below, and
				// IsClosing makes a StepDone raised during the close return early.
				case AdjustmentOperation.Finish:
					m_IsFinished = true;
					if (m_ScenarioController != null)
					{
						m_ScenarioController.IsClosed = true;
					}
					m_CalibrationAdjustmentForm.InvokeIfRequired(delegate()
					{
						if (m_CalibrationAdjustmentForm != null && !m_CalibrationAdjustmentForm.IsDisposed)
						{
							m_CalibrationAdjustmentForm.IsClosing = true;
							m_CalibrationAdjustmentForm.Close();
							m_CalibrationAdjustmentForm = null;
						}
					});
					return;
				default:
					break;
			}

			// Every other ID, including unknown ones, brings the hidden form back and refreshes
			// its state.
			if (!m_IsFinished)
			{
				m_CalibrationAdjustmentForm.InvokeIfRequired(delegate()
				{
					if (m_CalibrationAdjustmentForm != null && !m_CalibrationAdjustmentForm.IsDisposed)
					{
						m_CalibrationAdjustmentForm.Visible = true;
					}
				});
			}

			updateCalibrationAdjustmentForm();
		}

		/// <summary>
		/// Without the stencil board, it asks whether to keep the alignment and runs the circle
		/// test check. With the stencil board, it first makes sure no tool is held before
		/// measuring.
		/// </summary>
		private void executeMeasure()
		{
			createCalibrationAdjustmentController();

			if (!m_UseStencilBoard)
			{
				m_ScenarioController.AskForKeepingAlignment();
				m_ScenarioController.Configuration.Mode = GALDELIO.Pritalio.Machines.Calibration.ScenarioMode.CIRCLETEST_CHECK;
				m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
				return;
			}

			m_ScenarioController.Configuration.Mode = GALDELIO.Pritalio.Machines.Calibration.ScenarioMode.STENCIL_BOARD_MEASUREMENT;
			m_ScenarioController.Configuration.AcceptableDistanceToCenter_mm = 9999;

			// A reference-hole drilling left pending while a tool is held on an auto-exchange
			// machine is reported as cancelled. In both branches the tool is removed and the focus
			// distance reset to -1.
			if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.REFERENCEHOLEDRILLING) && m_Pritalio.ToolController.ActiveToolId >= 0 && m_Pritalio.HasAutoToolExchange)
			{
				UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, ApplicationTexts.ERROR_LAST_CALIBRATION_DRILLING_CANCELLED, ApplicationTexts.LABEL_ATTENTION);
				m_Pritalio.ActiveOperations.Remove(ActiveOperation.REFERENCEHOLEDRILLING);
				m_Pritalio.ToolController.RemoveTool();
				m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
			}
			else if (m_Pritalio.ToolController.ActiveToolId >= 0)
			{
				m_Pritalio.ToolController.RemoveTool();
				m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
			}

			// If a tool is still held after RemoveTool on an auto-exchange machine, the device is
			// not ready, so the measurement is abandoned.
			if (m_Pritalio.ToolController.ActiveToolId >= 0 && m_Pritalio.HasAutoToolExchange)
			{
				UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, ApplicationTexts.TEXT_PRITALIO_FRENCH_DEU, ApplicationTexts.MESSAGE_DEVICE_NOT_READY_TOOL_EXCHANGE);
				return;
			}

			// Marks the REFERENCEHOLEDRILLING operation as active. If the form closes while it is
			// still set, the close handler reports it as cancelled.
			if (!m_Pritalio.ActiveOperations.Contains(ActiveOperation.REFERENCEHOLEDRILLING))
			{
				UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, ApplicationTexts.MESSAGE_START_CIRCLE_TEST_MEASUREMENT, ApplicationTexts.LABEL_CIRCLE_TEST);
				m_Pritalio.ActiveOperations.Add(ActiveOperation.REFERENCEHOLEDRILLING);
				m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
			}

			// The measurement grid is locked before the stencil-board measurement starts.
			m_ScenarioController.IsGridReadOnly = true;
			m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
		}

		/// <summary>
		/// With the stencil board set, this returns at once, and the one-shot StepDone handler is
		/// not attached.
		/// </summary>
		private void executeMilling()
		{
			if (m_UseStencilBoard)
			{
				return;
			}

			m_ScenarioController.Configuration.Mode = GALDELIO.Pritalio.Machines.Calibration.ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST;
			m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
			m_ScenarioController.StepDone += CalibrationAdjustmentControllerMillCircles_StepDone;
		}

		/// <summary>
		/// Without the stencil board, it drills circle-test holes through the scenario. Otherwise
		/// it clears any pending drilling, asks for confirmation, and drills both reference holes
		/// directly.
		/// </summary>
		private void executeDrill()
		{
			createCalibrationAdjustmentController();

			if (!m_UseStencilBoard)
			{
				m_ScenarioController.Configuration.Mode = GALDELIO.Pritalio.Machines.Calibration.ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST;
				m_ScenarioController.StartStep(m_CalibrationAdjustmentForm, SetUpControllerMode.Advanced);
				return;
			}

			if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.REFERENCEHOLEDRILLING))
			{
				UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, ApplicationTexts.ERROR_LAST_CALIBRATION_DRILLING_CANCELLED, ApplicationTexts.LABEL_ATTENTION);
				m_Pritalio.ActiveOperations.Remove(ActiveOperation.REFERENCEHOLEDRILLING);
				m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
			}

			DialogResult aResult = UIHelper.ShowServiceMessageBox(m_CalibrationAdjustmentForm, m_CalibrationAdjustmentForm,
				ApplicationTexts.MESSAGE_REFERENCE_HOLE_DRILLING_PART1 + Environment.NewLine + Environment.NewLine + ApplicationTexts.MESSAGE_REFERENCE_HOLE_DRILLING_PART2 + Environment.NewLine + ApplicationTexts.MESSAGE_REFERENCE_HOLE_DRILLING_PART3,
				ApplicationTexts.TEXT_PRITALIO_FRENCH_DEU, MessageBoxButtons.OKCancel, MessageBoxIcon.Asterisk);
			if (aResult != DialogResult.OK)
			{
				return;
			}

			// A tool change is needed only when hosted in BOARDMASTER, with auto tool exchange,
			// and when the pen does not already hold the reference-hole drilling tool. The
			// controller receives the inverse of this.
			bool isToolChangeRequired = m_Pritalio.Host == HostApplication.BOARDMASTER && m_Pritalio.Pen.CurrentToolType != PritalioToolType.REFHOLEDRILLING && m_Pritalio.HasAutoToolExchange;

			ReferenceHoleDrillingController aReferenceHoleDrillingController = new ReferenceHoleDrillingController(m_Pritalio, !isToolChangeRequired);
			aReferenceHoleDrillingController.Parameters.HolderWithRefHoleDrillingTool = m_Pritalio.HasAutoToolExchange ? -2 : 0;

			Point2D aCameraOffset = default(Point2D);
			// The camera offset at the home position sets the drilling offsets. For example, an
			// offset of (12, 5) gives OffsetToHome 12 and OrthogonalOffset 45.
			m_Pritalio.Movement.GetCameraOffset(m_Pritalio.PritalioSettings.HomePosition_mm.ToPoint2D(), ref aCameraOffset);
			aReferenceHoleDrillingController.Parameters.OffsetToHome_mm = aCameraOffset.X;
			aReferenceHoleDrillingController.Parameters.OrthogonalOffset_mm = aCameraOffset.Y + 40.0;

			if (m_Pritalio.PritalioSettings.IsVacuumTableMounted)
			{
				aReferenceHoleDrillingController.IsSinterPlatePins = true;
			}

			aReferenceHoleDrillingController.ExecuteDrillBoth();
		}

		/// <summary>
		/// Can be called again while the form exists. It reuses the live form, clears the finished
		/// flag and always returns Result.OK.
		/// </summary>
		public GALDELIO.Core.Client.IContracts.Enumerations.Result ExecuteCalibrationAdjustment(Form theParent)
		{
			m_IsFinished = false;
			if (m_CalibrationAdjustmentForm == null || m_CalibrationAdjustmentForm.IsDisposed)
			{
				m_Pritalio.InvokableForm.InvokeIfRequired(delegate()
				{
					m_CalibrationAdjustmentForm = new CalibrationAdjustmentForm();
					m_CalibrationAdjustmentForm.CallOperationClicked += this.CalibrationAdjustment_CallOperationClicked;
				});
			}

			if (!m_CalibrationAdjustmentForm.Visible)
			{
				m_CalibrationAdjustmentForm.InvokeIfRequired(delegate()
				{
					m_CalibrationAdjustmentForm.Show(theParent);
				});
			}

			// Removing before adding keeps exactly one FormClosed subscription, however many times
			// this is called.
			m_CalibrationAdjustmentForm.FormClosed -= m_DialogClosedHandler;
			m_CalibrationAdjustmentForm.FormClosed += m_DialogClosedHandler;
			updateCalibrationAdjustmentForm();

			return Result.OK;
		}

		/// <summary>
		/// Marks the session finished, so no StepDone reopens the form. It cleans up pending
		/// drilling and finally saves the settings on every close.
		/// </summary>
		private void m_CalibrationAdjustmentForm_FormClosed(object sender, FormClosedEventArgs e)
		{
			m_IsFinished = true;

			if (m_Pritalio.ActiveOperations.Contains(ActiveOperation.REFERENCEHOLEDRILLING))
			{
				UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, ApplicationTexts.ERROR_LAST_CALIBRATION_DRILLING_CANCELLED, ApplicationTexts.LABEL_ATTENTION);
				m_Pritalio.ActiveOperations.Remove(ActiveOperation.REFERENCEHOLEDRILLING);
				m_Pritalio.PritalioSettings.Camera.CurrentFocusDistanceToSurface_mm = -1;
			}

			// Fails when mirroring is on, the vacuum table is mounted, or a last-drilled hole's Y
			// differs from home Y by more than 0.001 mm. For example, home Y 100 and hole Y
			// 100.002 fails, while 100.0005 passes.
			if ((m_Pritalio.MirroringAxis != MirroringAxisType.None)
				|| m_Pritalio.PritalioSettings.IsVacuumTableMounted
				|| (m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mmSpecified && Math.Abs(m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm.Y - m_Pritalio.PritalioSettings.HomePosition_mm.Y) > 0.001)
				|| (m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mmSpecified && Math.Abs(m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm.Y - m_Pritalio.PritalioSettings.HomePosition_mm.Y) > 0.001))
			{
				string aErrorMessage = ApplicationTexts.MESSAGE_NOT_POSSIBLE_TO_CREATE_ADJUSTED_CORRECTION_WHEN_USING_CORRECTION_WITH_MIRRORING;
				// The extra offset explanation is added only when no vacuum table is mounted.
				if (!m_Pritalio.PritalioSettings.IsVacuumTableMounted)
				{
					aErrorMessage += Environment.NewLine + Environment.NewLine + ApplicationTexts.LCKM_OFFSET_CAUSE_CALIBRATION_MSG;
				}

				UIHelper.ShowServiceInfo(m_Pritalio.InvokableForm, m_Pritalio.InvokableForm, aErrorMessage, ApplicationTexts.LABEL_ERROR);

				if (m_Pritalio != null && m_Pritalio.PritalioSettings != null)
				{
					// Both last-drilled hole positions are reset to (-1, -1), so these values do
					// not trigger the check again on the next close.
					m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled1stHole_mm = new Point2D(-1, -1);
					m_Pritalio.PritalioSettings.ReferenceHole_LastDrilled2ndHole_mm = new Point2D(-1, -1);
				}
			}

			m_Pritalio.PritalioSettings.SaveSettings();
		}
	}
}
