/*
 * Closes the set-up dialog, stops a running set-up step, and runs common machine commands chosen
 * by an ID. Closing runs on the dialog's own thread. It hides the dialog, lets go of the camera
 * dialog, writes the executed steps to a connected machine and raises the done and closed
 * notifications. Stopping marks any fiducial search as aborted, then cancels either the point
 * measurement or the last used step controller. Command IDs are cast to CommonMachineCommands and
 * sent through a switch. Some cases call the switch again to move another axis first, and every
 * call ends with updateView.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.ID;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.MotionIO.Enumerations;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.UI;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;

namespace GALDELIO.Pritalio.Machines.Calibration
{
	public partial class MachineSetUpController
	{
		#region GUI-Event handling
		
		/// <summary>
		/// The closing work runs directly when the dialog is null, disposed or already on its own
		/// thread; otherwise Invoke runs it on the dialog's thread and waits for it to finish.
		/// </summary>
		void MainDialog_FormClosing(object sender, FormClosingEventArgs e)
		{
		
			//Shutdown all operations before dialog is really closed
			ThreadSafeAccess.ParameterlessVoidFunctionDelegate closingOperationsDelegate = new ThreadSafeAccess.ParameterlessVoidFunctionDelegate(executeFormClosingOperations);
			
			if (m_MainDialog == null || m_MainDialog.IsDisposed || !m_MainDialog.InvokeRequired)
			{
				executeFormClosingOperations();
			}
			else
			{
				m_MainDialog.Invoke(closingOperationsDelegate);
			}
		}
		
		#endregion
		
		/// <summary>
		/// Returns without any notification when the dialog or m_Pritalio is gone. An exception is
		/// shown to the user and not rethrown, so any steps after the failing one are skipped.
		/// </summary>
		void executeFormClosingOperations()
		{
			try
			{
				if (m_MainDialog == null || m_MainDialog.IsDisposed || m_Pritalio == null)
				{
					return;
				}

				// The dialog is hidden, not disposed, so the same instance is shown again next time.
				m_MainDialog.Hide();
				
				// With the CircuitPro host the camera dialog is handed back through
				// ShowCameraDialog; otherwise the camera reference is cleared only if this dialog
				// owns it.
				if (m_Pritalio.Host == HostApplication.CircuitPro)
				{
					m_Pritalio.Camera.ShowCameraDialog(m_MainDialog, false);
				}
				else
				{
					Form[] dialogs = m_MainDialog.OwnedForms;
					for (Int32 index = 0; index < dialogs.Length; index++)
					{
						Form tempdialog = dialogs[index];

						if (tempdialog is CameraDialog && m_Pritalio.Camera.CameraDialog == tempdialog)
						{
							m_Pritalio.Camera.CameraDialog = null;
						}
					}
				}
				
				// Steps are written only to a connected machine, but both notifications below are
				// raised either way.
				if (m_Pritalio.IsConnected)
				{
					// write the executed steps to the machine
					writeExecutedStepsToMachine();
				}

				// notify the resources that the dialog was closed 
				fireSetUpControllerDone();

				//The MachineSetUpDialog should never be opened by CircuitPro-Client because this dialogs controls the PRITALIO independent from the states of CP-Client
				//Because of that we call here the Method closingDialog, which sets resets the state and DataMonitoringState
				m_Pritalio.EventsAndMessages.fireDialogClosed(Dialogs.MachineSetUpDialog, true);
			}
            catch(Exception e)
            {
            	UIHelper.ServiceExceptionMessage(this, e, CommonStringLiterals.OperationNotCompletedFirstPartOfServiceExceptionMessage);
            }
		}
		
		#region GUI handling of stop button of any step
		
		/// <summary>
		/// The step is stopped only when one is recorded. The spindle warm-up abort is sent on
		/// every click, even when no step is running.
		/// </summary>
		void Dialog_StopStepEvent(object sender, System.EventArgs e)
		{
			if (m_CurrentExecutedStep != SetUpSteps.Unknown)
			{
				stopCurrentStep();
			}

			m_Pritalio.SpindleMotor.AbortWarmUp(true);
		}

		/// <summary>
		/// Cancels whatever set-up step is running. A running fiducial search is flagged as aborted first, then either
		/// the point measurement (calibration pattern drilling) or the last used step controller is
		/// cancelled.
		/// </summary>
		void stopCurrentStep()
		{
			// The time is taken before the StopStep calls so that the double-click window is
			// measured from the click itself.
			DateTime timeOfMouseDownEvent = System.DateTime.Now;

			if (m_Pritalio != null && m_Pritalio.Camera != null && m_Pritalio.Camera.SpiralFiducialSearchController != null)
			{
				m_Pritalio.Camera.SpiralFiducialSearchController.HasOperationBeenAborted = true;
			}

			if (m_CurrentExecutedStep == SetUpSteps.DrillCalibrationPattern)
			{
				#region Reset Point Measurement (for Security Reasons)
				if (m_PointMeasurementController != null)
				{
					m_PointMeasurementController.StopStep();
				}
				#endregion
			}
			else
			{
				#region Reset SetUpStepController
				// Starts as ErrorCancel so that, when there is no step controller, the status text
				// reports that the step was not cancelled.
				Result result = Result.ErrorCancel;

				if (m_LastUsedStepController != null)
				{
					result = m_LastUsedStepController.StopStep();
				}

				if (result != Result.Success)
				{
					m_MainDialog.GaldelioShowStatusText(CommonStringLiterals.StepNotCanceledInformation + m_CurrentExecutedStep.ToString());
				}
				#endregion
			}

            #region Protect against double commands
			// Setting of the last step to unknown causes a stop click not to be executed
			TimeSpan deltaTime = timeOfMouseDownEvent - m_TimeOfLastStopClick;
			// Example: clicks at 0 s and 1.5 s give a delta of 1.5, which is under 2, so the step
			// becomes Unknown and the next stop click skips stopCurrentStep. The time is stored on
			// every click, so a run of quick clicks keeps resetting the window.
			if (deltaTime.TotalSeconds < 2)
			{
				m_CurrentExecutedStep = SetUpSteps.Unknown;
			}
			
			m_TimeOfLastStopClick = timeOfMouseDownEvent;
            #endregion
		}
		
		#endregion
		
		#region MachineCommand Handling
		
		void MachineCommandEventHandler(object sender, IdEventArgs e)
		{
			CommonMachineCommands currentCommand = CommonMachineCommands.Unknown;
			
			try
			{
				// A value that casts but matches no case ends in the default branch of the
				// dispatcher.
				currentCommand = (CommonMachineCommands) e.ID;
			}
			catch
			{
				m_MainDialog.GaldelioShowStatusText(CommonStringLiterals.StartingOfMachineCommandFailedFirstPartOfInformation + e.ID + CommonStringLiterals.StartingOfMachineCommandFailedLastPartOfInformation);
				return;
			}
			
			executeCommonMachineCommand(currentCommand);
		}
		
		void executeCommonMachineCommand(CommonMachineCommands aCurrentCommand)
		{
			// Position and Z are read once here. Nested calls read their own, but this call's
			// final MoveAbs still uses the values read here.
			Point2D currentPosition = m_Pritalio.Movement.GetExpectedPosition();
			double currentZPosition = m_Pritalio.ZAxis.ExpectedZPosition_mm;

			switch (aCurrentCommand)
			{
				case CommonMachineCommands.MoveToOrigin:
					{
						// Both Z axes go to 0 before the XY move to the origin.
						m_Pritalio.ZAxis.MoveAbsZ(0);
						m_Pritalio.ZAxis1.MoveAbsZ(0);
						m_Pritalio.Movement.MoveAbs(0, 0);
						break;
					}
					
				case CommonMachineCommands.ChangeClampState:
					{
						executeClampChange();
						break;
					}
					
				case CommonMachineCommands.MoveToXMin:
					{
						m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMin, currentPosition.Y);
						
						break;
					}
					
				case CommonMachineCommands.MoveToXMax:
					{
						m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.XMax, currentPosition.Y);
						
						break;
					}
					
				case CommonMachineCommands.MoveToZMin:
					{
						m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMin);
						
						break;
					}

				case CommonMachineCommands.MoveToZMax:
					{
						// On Pritalio_SMCU4 machines with Y more than 10 mm below YMax, Y moves
						// first: to YMin on E33, otherwise to YMax. Example: with YMax 300 and Y
						// 250, 250 < 290, so Y moves. That nested call also lowers Z to ZMin when
						// Z is above 10, and it runs its own updateView.
						if (currentPosition.Y < m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.YMax - 10 && m_Pritalio is Machine.SMCU4.Pritalio_SMCU4)
						{
							if (m_Pritalio.MachineType == PritalioTypes.E33)
							{
								executeCommonMachineCommand(CommonMachineCommands.MoveToYMin);
							}
							else
							{
								executeCommonMachineCommand(CommonMachineCommands.MoveToYMax);
							}
						}

						m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ZMax);
						break;
					}

				case CommonMachineCommands.ReferenceZ:
					{
						// ZAxis1's sensor is switched on only while ZAxis moves to its reference,
						// then switched off again.
						m_Pritalio.ZAxis1.setSensorState(SwitchState.On);
						m_Pritalio.ZAxis.MoveToReference();
						m_Pritalio.ZAxis1.setSensorState(SwitchState.Off);
						break;
					}
					
				case CommonMachineCommands.ReferenceX:
					{
						m_Pritalio.Movement.MoveAxisToReference(AxisID.X);
						break;
					}
					
				case CommonMachineCommands.ReferenceY:
					{
						m_Pritalio.Movement.MoveAxisToReference(AxisID.Y);
						break;
					}
					
				case CommonMachineCommands.MoveToYMin:
					{
						// With Z above 10 mm, Z first goes to ZMin through a nested call; X stays
						// at the position read before the switch.
						if (currentZPosition > 10)
						{
							executeCommonMachineCommand(CommonMachineCommands.MoveToZMin);
						}

						m_Pritalio.Movement.MoveAbs(currentPosition.X, m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.YMin);
						break;
					}
					
				case CommonMachineCommands.MoveToYMax:
					{
						// Same Z guard as MoveToYMin; only the Y target differs.
						if (currentZPosition > 10)
						{
							executeCommonMachineCommand(CommonMachineCommands.MoveToZMin);
						}

						m_Pritalio.Movement.MoveAbs(currentPosition.X, m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.YMax);
						break;
					}
					
				case CommonMachineCommands.MoveToPause:
					{
						m_Pritalio.Movement.MoveToPause();
						break;
					}
					
				case CommonMachineCommands.EnterSafeStateForSwitchingOff:
					{
						m_Pritalio.Startup.EnterSafeStateForSwitchingOff();
						break;
					}
					
				case CommonMachineCommands.MoveToHome:
					m_Pritalio.Movement.MoveToHome();
					break;
					
				case CommonMachineCommands.MoveToPackingPosition:
					// After the move to the packing position, the user is asked whether to reset
					// the life-time data.
					executeMoveToPackingPosition();
					askForResettingLifeTimeData();
					break;
					
				case CommonMachineCommands.ReferenceZ2:
					{
						// Same sensor sequence as ReferenceZ, but here ZAxis1 moves to its own
						// reference.
						m_Pritalio.ZAxis1.setSensorState(SwitchState.On);
						m_Pritalio.ZAxis1.MoveToReference();
						m_Pritalio.ZAxis1.setSensorState(SwitchState.Off);
						break;
					}
					
				case CommonMachineCommands.MeasureAxisRanges:
					{
						executeMeasureAxisRanges();
						break;
					}
					
				default:
					{
						// Unhandled commands are only reported by name; updateView still runs
						// after the switch.
						m_MainDialog.GaldelioShowStatusText(CommonStringLiterals.MachineCommandNotFoundFirstPartOfInformationMessage + aCurrentCommand.ToString());
						break;
					}
			}    
			
			updateView();
		}
		
		void executeMeasureAxisRanges()
		{
			Result ioResult;
			String resultText;
			String textToLog;
			
			// When either Z axis can move and a tool is held (ActiveToolId >= 0), the tool is
			// removed first. If a tool is still held afterwards, the measurement does not start.
			if ((m_Pritalio.ZAxis.IsMoveableAxis || m_Pritalio.ZAxis1.IsMoveableAxis) && m_Pritalio.ToolController.ActiveToolId >= 0)
			{
				m_Pritalio.ToolController.RemoveTool();
				
				if (m_Pritalio.ToolController.ActiveToolId >= 0)
				{
					m_MainDialog.GaldelioShowStatusText(CommonStringLiterals.AxisRangesMeasurementNotStartedInformation);
					return;
				}
			}
			
			// The status text is built from IdentifyRange's result: the success or failure text
			// and the Result value go into the format string.
			ioResult = m_Pritalio.AxisRanges.IdentifyRange();
			
			resultText = CommonStringLiterals.AxisRangesMeasurementFailedText;
			if (ioResult == Result.Success)
			{
				resultText = CommonStringLiterals.AxisRangesMeasurementSucceededText;
			}
			
			textToLog = String.Format(CommonStringLiterals.AxisRangesMeasurementResultFormat, resultText, ioResult);
			
			// The soft frame is added only when the settings and dimensions exist; otherwise a
			// not-available text is added.
			if (m_Pritalio != null && m_Pritalio.PritalioSettings != null && m_Pritalio.PritalioSettings.Dimensions != null)
			{
				textToLog = textToLog + m_Pritalio.PritalioSettings.Dimensions.SoftFrame_mm.ToString();
			}
			else
			{
				textToLog = textToLog + CommonStringLiterals.AxisRangesNotAvailableInformation;
			}
			
			// The Z2 maximum is added only when ZAxis1 can move.
			if (m_Pritalio.ZAxis1.IsMoveableAxis)
			{
				textToLog = textToLog + String.Format(CommonStringLiterals.Z2AxisRangeFormat, m_Pritalio.PritalioSettings.Dimensions.MaxZ2_mm);
			}

			m_MainDialog.GaldelioShowStatusText(textToLog);
		}
		#endregion
	}
}
