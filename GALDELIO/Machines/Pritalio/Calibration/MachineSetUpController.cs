/*
 * Drives the interactive machine set-up dialog. It creates the SettingUpMachineForm on demand,
 * subscribes to its command events and turns each command id into a machine call (moves, clamp,
 * vacuum, spindle, correction) or into a set-up step controller. Steps start on a thread-pool
 * thread through executeStep, and m_CurrentExecutedStep lets only one run at a time. A
 * controller's StepDone event clears that marker and records the outcome in m_ExecutedSteps, which
 * is merged from machine flash and the settings file and written back to flash on disconnect,
 * after WriteToMachine and when the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using GALDELIO.CommonClass;
using GALDELIO.Core.UI.Common;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.Alignment;
using GALDELIO.Machines.Pritalio.AutomatedAdjusting;
using GALDELIO.Machines.Pritalio.Auxiliaries;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Operations;
using GALDELIO.Machines.Pritalio.SettingsManagement;
using GALDELIO.Machines.Pritalio.ToolControlling;
using GALDELIOProcessingBase;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Machines.Pritalio.Geometry;
using GALDELIO.Machines.Pritalio.Production_SetUp;
using GALDELIO.Machines.Pritalio.Protocol;
using System.Reflection;
using GALDELIO.Machines.Pritalio.Variadic_END;
using System.Threading;

namespace GALDELIO.Machines.Pritalio.Calibration
{
    /// <summary>
    /// The constructor subscribes to the machine's info events once. The form itself is created
    /// lazily by initDialog and created again whenever the previous form has been disposed, so
    /// every dialog-dependent method first checks for a live, undisposed form.
    /// </summary>
    public class MachineSetUpController
    {
        #region Internal definitions
        /// <summary>
        /// Used with BeginInvoke so executeStep runs on a thread-pool thread and the dialog's event
        /// handler can return at once instead of waiting for the step to start.
        /// </summary>
        delegate void ExecuteStepDelegate(SetUpSteps theStep);
        #endregion Internal definitions

        #region Fields
        /// <summary>
        /// Passed to each step controller's StartStep and to the dialog through SetMode in
        /// updateView. The SwitchAdvanced configuration command toggles it between Advanced and
        /// Simple.
        /// </summary>
        public SetUpControllerMode Mode { get; set; }

        /// <summary>
        /// Scenario templates built once in the constructor. They are only handed to step
        /// controllers through DeepCopy, so a running step works on its own copy and not on these
        /// fields.
        /// </summary>
        private readonly BacklashTestConfig ConfigForBacklashTest;
        private readonly PointMeasurementScenario ConfigForDrillCalibration_Sxx3;
        private readonly PointMeasurementScenario ConfigForDrillCalibration_E33;
        private readonly PointMeasurementScenario ConfigForCircleTest;

        /// <summary>
        /// Shared by the DrillCalibrationPattern and CreateCalibrationFile steps.
        /// createPointMeasurementControllerIfNull creates it once, and its read-only flags, step
        /// tag and active tab are set again each time one of those steps starts.
        /// </summary>
        private PointMeasurementScenarioController m_PointMeasurementController = null;
        /// <summary>
        /// Shared by both circle-test steps. Only its scenario Mode is switched between drilling
        /// and milling when a step starts.
        /// </summary>
        private PointMeasurementScenarioController m_CircleTestController = null;
        /// <summary>
        /// Cached after the first TeachTableHeight run so its StepDone subscription is made only
        /// once.
        /// </summary>
        private TeachTableHeightController m_TeachTableHeightController = null;
        /// <summary>
        /// Cached after the first stress test run; besides StepDone, its OperationCalled event is
        /// routed into MachineCommandEventHandler.
        /// </summary>
        private MovementStressTestController m_MovementStressTestController = null;
        /// <summary>
        /// Built on first use from the machine's tool controller and reused for every later
        /// ShowSimpleToolExchange command.
        /// </summary>
        private DummyToolExchangeController m_SimpleToolExchangeController = null;
        /// <summary>
        /// Created by ExecuteCalibrationAdjustment on its first call and reused afterwards.
        /// </summary>
        private CalibrationAdjustmentController m_CalibAdjustController = null;
        /// <summary>
        /// The controller most recently created by executeStep, or null when the chosen step had
        /// none. stopCurrentStep stops it and executeStepDone reads its LastExecutionResult.
        /// </summary>
        private SetUpStepController m_LastUsedStepController = null;

        private PritalioController m_Pritalio = null;
        private SettingUpMachineForm m_MainDialog = null;
        /// <summary>
        /// Unknown means no step is running. Any other value makes StartStepEventHandler and
        /// executeStep refuse to start another step until StepDone, a double stop click or an
        /// exception clears it.
        /// </summary>
        private SetUpSteps m_CurrentExecutedStep = SetUpSteps.Unknown;
        /// <summary>
        /// Time of the previous stop click; stopCurrentStep compares against it to detect two
        /// clicks less than two seconds apart.
        /// </summary>
        private DateTime m_TimeOfLastStopClick;
        /// <summary>
        /// Maps each set-up step to whether it succeeded. Entries come from flash memory and the
        /// settings file, and writeExecutedStepsToMachine merges only its true entries into flash.
        /// </summary>
        private Dictionary<SetUpSteps, bool> m_ExecutedSteps = null;

        /// <summary>
        /// Kept in a field so Show can remove this exact delegate before adding it again.
        /// </summary>
        EventHandler<VacuumCleaner.VacuumEventArgs> m_VacuumTimeExceededHandler = null;

        #endregion Fields

        #region Object creation and disposal
        //----------------------------------------------------------
        internal MachineSetUpController(PritalioController thePritalio)
        {
            // Template for the TeachBacklash step. createStepController gives each run a DeepCopy
            // of it.
            ConfigForBacklashTest = new BacklashTestConfig(new GALDELIO.Core.Utility.Point2D(-1, 1), 5d, 1d,
                                                           BacklashTestMode.BOTH);

            // Drill-calibration grid for every machine that is not an E33Pritalio.
            // createPointMeasurementControllerIfNull picks this one or the E33 one by the
            // controller's runtime type.
            ConfigForDrillCalibration_Sxx3 = PointMeasurementScenario.CreateDrillCalibrationScenario(
                new GridDefinition(
                    new GALDELIO.Core.Utility.Point2D(35d, 22.5),
                    12,
                    9,
                    24,
                    24,
                    new GALDELIO.Core.Utility.Point2D(1, 1)),
                3,
                3);

            // Same grid as the Sxx3 template except that the second and third grid arguments are
            // swapped, 9 and 12 instead of 12 and 9.
            ConfigForDrillCalibration_E33 = PointMeasurementScenario.CreateDrillCalibrationScenario(
                new GridDefinition(
                new GALDELIO.Core.Utility.Point2D(35d, 22.5),
                9,
                12,
                24,
                24,
                new GALDELIO.Core.Utility.Point2D(1, 1)),
                3,
                3);

            // Circle-test template. Its Mode is overwritten for each circle-test step in
            // createCircleTestController.
            ConfigForCircleTest = PointMeasurementScenario.CreateCircleTestScenario(ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST);

            m_Pritalio = thePritalio;
            Mode = SetUpControllerMode.Advanced;
            // This handler stays subscribed for the controller's lifetime. Pritalio_OnInfo ignores
            // events while no live dialog exists.
            m_Pritalio.EventsAndMessages.PritalioControllerInfo += Pritalio_OnInfo;
            // Stored rather than created in Show so that the -= and += pair there always refers to
            // the same delegate instance.
            m_VacuumTimeExceededHandler = VacuumCleaner_VacuumTimeExceeded;

            m_MainDialog = null;
            m_CurrentExecutedStep = SetUpSteps.Unknown;

            m_PointMeasurementController = null;
            m_CircleTestController = null;
            m_TeachTableHeightController = null;
            m_MovementStressTestController = null;
            m_TimeOfLastStopClick = DateTime.Now; // initialize here, important!
            m_CalibAdjustController = null;
            m_LastUsedStepController = null;

            // Needs m_Pritalio assigned above, because it reads the connection state, flash memory
            // and settings of that controller.
            getExecutedStepsFromMachine();

        }

        private void VacuumCleaner_VacuumTimeExceeded(object sender, VacuumCleaner.VacuumEventArgs e)
        {
            // Only writes the current and maximum vacuum times to the status line; while the
            // dialog is absent or disposed the event is dropped.
            if (m_MainDialog != null && !(m_MainDialog.IsDisposed))
            {
                m_MainDialog.GaldelioShowStatusText(string.Format("Vacuum Time Exceeded: Current: {0} Max: {1}", e.CurrentVacuumTime_s, e.MaxVacuumTime_s));
            }
        }

        /// <summary>
        /// Rebuilds m_ExecutedSteps. Flash memory is read only when the machine is connected and
        /// supports writing to its memory, and the out argument replaces the fresh dictionary.
        /// Every succeeded entry of the settings file is then laid over it. Example: flash holds
        /// TeachBacklash=false and the settings list has TeachBacklash succeeded, so the result
        /// holds true. A settings entry with false never overrides flash.
        /// </summary>
        private void getExecutedStepsFromMachine()
        {
            m_ExecutedSteps = new Dictionary<SetUpSteps, bool>();
            if ((m_Pritalio.IsConnected) && (m_Pritalio.SupportsWritingToMachineMemory))
            {
                m_Pritalio.FlashMemory.ReadExecutedSetUpSteps(out m_ExecutedSteps);
            }

            if (m_Pritalio.PritalioSettings.ExecutedSetUpSteps != null)
            {
                foreach (SetUpStepController.StepValuePair stepValuePair in m_Pritalio.PritalioSettings.ExecutedSetUpSteps)
                {
                    if (stepValuePair.ExecutionSucceeded)
                    {
                        m_ExecutedSteps[stepValuePair.SetUpStep] = stepValuePair.ExecutionSucceeded;
                    }
                }
            }
        }

        #endregion Object creation and disposal

        #region Public methods
        // --------------------------------
        public event EventHandler<EventArgs> SetUpControllerDone;
        // --------------------------------
        private void fireSetUpControllerDone()
        {
            // Notifies subscribers first and then removes the MachineSetUpDialog entry that Show
            // added to ActiveOperations.
            if (SetUpControllerDone != null)
            {
                SetUpControllerDone(this, new EventArgs());
            }
            m_Pritalio.ActiveOperations.Remove(ActiveOperation.MachineSetUpDialog);
        } // EO fireSetUpControllerDone

        //----------------------------------------------------------
        private void Pritalio_OnInfo(object theSender, GALDELIO.Core.Client.InfoEventArgs theEventArgs)
        {
            if (m_MainDialog == null || m_MainDialog.IsDisposed)
            {
                return;
            }

            // Each info code updates one readout. Position, rotation and pen state are read from
            // the machine objects, not from the event, and the event description feeds only the
            // status line and the message boxes.
            switch (theEventArgs.InfoCode)
            {
                case (int)PritalioInfoCodes.CURRENT_POSITION_CHANGED:
                    m_MainDialog.GaldelioSetCurrentPositionText(m_Pritalio.Movement.CurrentPosition_mm);
                    break;
                case (int)PritalioInfoCodes.CURRENT_ROTATION_CHANGED:
                    // The rotation is cast to long, so any fractional rpm is dropped before
                    // display.
                    m_MainDialog.GaldelioSetCurrentRotationText((long)m_Pritalio.SpindleMotor.CurrentMotorRotation);
                    break;
                case (int)PritalioInfoCodes.VACUUM_ON:
                    m_MainDialog.GaldelioSetVacuumState(true);
                    break;
                case (int)PritalioInfoCodes.VACUUM_OFF:
                    m_MainDialog.GaldelioSetVacuumState(false);
                    break;
                case (int)PritalioInfoCodes.PEN_MOUNTING_NOT_ALLOWED:
                    // Pen-mounting messages are shown as modal service boxes parented to the
                    // dialog, except when the host application is CircuitPro.
                    if (m_Pritalio.Host != HostApplication.CircuitPro)
                    {
                        UIHelper.ShowServiceMessageBox(m_MainDialog, "Mounting dispenser not allowed! Please remove the dispenser until it is safe to mount: " + theEventArgs.InfoCodeDescription, "Dispensing", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    break;
                case (int)PritalioInfoCodes.STATUS_INFORMATION:
                    m_MainDialog.GaldelioShowStatusText(theEventArgs.InfoCodeDescription);
                    break;
                // A change of the possible set-up steps is only reported as text here. Step
                // availability in the dialog is pushed by Show, and only while the dialog is not
                // yet visible.
                case (int)PritalioInfoCodes.POSSIBLE_SETUPSTEPS_CHANGED:
                    m_MainDialog.GaldelioShowStatusText(theEventArgs.InfoCodeDescription);
                    break;
                case (int)PritalioInfoCodes.PEN_MOUNTING_FAILED:
                    if (m_Pritalio.Host != HostApplication.CircuitPro)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Switching to dispense head failed: " + theEventArgs.InfoCodeDescription, "Dispensing");
                    }
                    break;
                case (int)PritalioInfoCodes.PEN_UNPROTECTED_VALUE_CHANGED:
                    m_MainDialog.GaldelioSetPenState(m_Pritalio.Pen.CurrentState);
                    break;
                // Warm-up start and stop are recognised but change nothing in this dialog.
                case (int)PritalioInfoCodes.WARMUP_STARTED:
                    break;
                case (int)PritalioInfoCodes.WARMUP_STOPPED:
                    break;
                default:
                    break;
            }
        } // EO Pritalio_OnInfo

        //----------------------------------------------------------
        private void initDialog()
        {
            // A live form is reused, so connectToDialogEvents never adds a second set of handlers
            // to the same form. A new form is made only when none exists or the old one was
            // disposed.
            if (m_MainDialog == null || m_MainDialog.IsDisposed)
            {
                m_MainDialog = new SettingUpMachineForm();
                connectToDialogEvents();
            }
        } // EO initDialog

        //------------------------------------------------------------------------
        private void connectToDialogEvents()
        {
            // Every dialog command reaches this controller through these handlers. FormClosing
            // starts the write-back of executed steps and the done notification.
            if ((m_MainDialog != null) && !m_MainDialog.IsDisposed)
            {
                m_MainDialog.GaldelioStartStepEvent += StartStepEventHandler;
                m_MainDialog.GaldelioCommonMachineCommandEvent += MachineCommandEventHandler;
                m_MainDialog.GaldelioStopStepEvent += Dialog_StopStepEvent;
                m_MainDialog.GaldelioBasicMachineCommandEvent += BasicMachineCommandEventHandler;
                m_MainDialog.GaldelioConfigurationCommandEvent += ConfigurationCommandEventHandler;
                m_MainDialog.FormClosing += MainDialog_FormClosing;
            } // EO if Dialog available
        } // EO connectToDialogEvents

        //------------------------------------------------------------------------
        private void MainDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // When FormClosing arrives on a thread other than the dialog's, the closing work is
            // marshalled with Invoke so the form and its owned windows are touched on their own
            // thread.
            if ((m_MainDialog != null) && (!m_MainDialog.IsDisposed) && m_MainDialog.InvokeRequired)
            {
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate invokeDelegate = executeFormClosingOperations;
                m_MainDialog.Invoke(invokeDelegate);
            }
            else
            {
                executeFormClosingOperations();
            }
        }

        //------------------------------------------------------------------------
        private void executeFormClosingOperations()
        {
            try
            {
                // Closing work is skipped entirely once the form is disposed or there is no
                // machine controller.
                if ((m_MainDialog == null) || m_MainDialog.IsDisposed || (m_Pritalio == null))
                {
                    return;
                }
                m_MainDialog.Hide();
                // For other hosts, only the CameraDialog that is both owned by this form and the
                // current camera view has CameraDialogOwner cleared. Other owned camera dialogs
                // are left as they are.
                if (m_Pritalio.Host != HostApplication.SetUpTool)  // don't close the camera view which was created by the setup tool on its start
                {
                    foreach (Form anOwnedForm in m_MainDialog.OwnedForms)
                    {
                        if (anOwnedForm is CameraDialog)
                        {
                            if (m_Pritalio.Camera.CameraView == anOwnedForm)
                            {
                                m_Pritalio.Camera.CameraDialogOwner = null;
                            }
                        }
                    }
                }
                else
                {
                    // With the SetUpTool host the camera dialog stays owned and is instead flagged
                    // to terminate when it closes.
                    m_Pritalio.Camera.IsDialogTerminatedAtClose = true;
                }

                // Executed steps are flushed to flash only while connected. The done event and the
                // DialogClosed message follow whether or not that happens.
                if ((m_Pritalio != null) && m_Pritalio.IsConnected)
                {
                    writeExecutedStepsToMachine();
                }

                fireSetUpControllerDone();
                m_Pritalio.EventsAndMessages.fireDialogClosed(Dialogs.MachineSetUpDialog, true);
            }
            catch (Exception exc)
            {
                // Exceptions are shown as a service message and not rethrown, so the form's
                // closing itself is not interrupted by a failing write-back.
                UIHelper.ServiceExceptionMessage(this, exc, "Exception on closing MachineSetUpController dialog");
            }
        }

        //------------------------------------------------------------------------
        private void Dialog_StopStepEvent(object sender, EventArgs e)
        {
            // A stop click with no step running still aborts a running spindle warm-up.
            if (m_CurrentExecutedStep != SetUpSteps.Unknown)
            {
                stopCurrentStep();
            }
            // abort warm up anyway if running
            m_Pritalio.SpindleMotor.AbortWarmUp(true);
        } // EO Dialog_StopStepEvent

        //------------------------------------------------------------------------
        private void stopCurrentStep()
        {
            // The click time is taken before any stop call, so the two-click test below measures
            // the gap between clicks, independent of how long the stop calls take.
            DateTime currentTime = DateTime.Now;
            // Any spiral fiducial search is flagged as aborted, whichever step is running.
            if ((m_Pritalio != null) && (m_Pritalio.Camera != null) && (m_Pritalio.Camera.SpiralFiducialSearchController != null))
            {
                m_Pritalio.Camera.SpiralFiducialSearchController.HasOperationBeenAborted = true;
            }

            switch (m_CurrentExecutedStep)
            {
                // The drill calibration step is stopped through the shared point measurement
                // controller, and its stop result is not checked or reported.
                case SetUpSteps.DrillCalibrationPattern:
                    if (m_PointMeasurementController != null)
                    {
                        m_PointMeasurementController.StopStep();
                    }
                    break;
                default:
                    // Other steps are stopped through m_LastUsedStepController. With no controller
                    // the result stays Unknown, so the "Can't stop" text is shown.
                    GALDELIO.Core.Client.IContracts.Enumerations.Result stoppingResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Unknown;
                    if (m_LastUsedStepController != null)
                    {
                        stoppingResult = m_LastUsedStepController.StopStep();
                    }
                    if (stoppingResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        m_MainDialog.GaldelioShowStatusText("Can't stop current step " + m_CurrentExecutedStep.ToString());
                    }
                    break;
            }

            // Example: stops at 10.0 s and 11.5 s give 1.5 < 2, so m_CurrentExecutedStep becomes
            // Unknown even if the controller failed to stop, and a new step can be started. A
            // single click leaves the marker for StepDone to clear. Because the constructor sets
            // the time, a first stop within two seconds of construction also clears it.
            if ((currentTime - m_TimeOfLastStopClick).TotalSeconds < 2) // two clicks at close range will force a reset
            {
                m_CurrentExecutedStep = SetUpSteps.Unknown;
            }
            m_TimeOfLastStopClick = currentTime;

        } // EO stopCurrentStep

        //------------------------------------------------------------------------
        private void MachineCommandEventHandler(object sender, GALDELIO.Core.Utility.EventArgs.IdEventArgs e)
        {
            CommonMachineCommands isKnownCommand = CommonMachineCommands.Unknown;
            try
            {
                isKnownCommand = (CommonMachineCommands)(e.ID);
            }
            catch
            {
                UIHelper.ShowServiceInfo(m_MainDialog, "Command " + e.ID + " unknown");
                return; // Our default case!
            }
            // Values not named in the switch of executeCommonMachineCommand reach its default
            // branch, which reports the command as unknown.
            executeCommonMachineCommand(isKnownCommand);
        } // EO MachineCommandEventHandler
        //------------------------------------------------------------------------
        private void executeCommonMachineCommand(CommonMachineCommands aCurrentCommand)
        {
            // Position and Z are taken from the expected values before the switch. The recursive
            // calls below read them again, so each nested move starts from the then expected
            // state.
            GALDELIO.Core.Utility.Point2D currentPosition = m_Pritalio.Movement.GetExpectedPosition();
            double currentZ = m_Pritalio.ZAxis.ExpectedZPosition_mm;

            switch (aCurrentCommand)
            {
                case CommonMachineCommands.ChangeClampState:
                    executeClampChange();
                    break;
                case CommonMachineCommands.MoveToXMax:
                    // X moves keep the current Y and travel to the matching soft frame limit.
                    m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.SoftFrame_mm.XMax, currentPosition.Y);
                    break;
                case CommonMachineCommands.MoveToXMin:
                    m_Pritalio.Movement.MoveAbs(m_Pritalio.PritalioSettings.SoftFrame_mm.XMin, currentPosition.Y);
                    break;
                case CommonMachineCommands.MoveToYMax:
                    // When Z is above 10 the head first goes to ZMin before any Y travel. Example:
                    // Z = 12 moves to ZMin and then to YMax; Z = 8 moves in Y straight away. The
                    // nested call also runs updateView.
                    if(currentZ > 10)
                        executeCommonMachineCommand(CommonMachineCommands.MoveToZMin);
                    m_Pritalio.Movement.MoveAbs(currentPosition.X, m_Pritalio.PritalioSettings.SoftFrame_mm.YMax);
                    break;
                case CommonMachineCommands.MoveToYMin:
                    if(currentZ > 10)
                        executeCommonMachineCommand(CommonMachineCommands.MoveToZMin);
                    m_Pritalio.Movement.MoveAbs(currentPosition.X, m_Pritalio.PritalioSettings.SoftFrame_mm.YMin);
                    break;
                case CommonMachineCommands.MoveToZMax:
                    // Fix the position to the table heat plate to a save location
                    if (currentPosition.Y < m_Pritalio.PritalioSettings.SoftFrame_mm.YMax-10 && m_Pritalio is Pritalio_SMCU4)
                    {
                        if (m_Pritalio is E33Pritalio)
                        {
                            executeCommonMachineCommand(CommonMachineCommands.MoveToYMin);
                        }
                        else
                        {
                            executeCommonMachineCommand(CommonMachineCommands.MoveToYMax);
                        }
                    }
                    m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.SoftFrame_mm.ZMax);
                    break;
                case CommonMachineCommands.MoveToZMin:
                    m_Pritalio.ZAxis.MoveAbsZ(m_Pritalio.PritalioSettings.SoftFrame_mm.ZMin);


                    break;
                case CommonMachineCommands.ReferenceX:
                    m_Pritalio.Movement.MoveAxisToReference(Axis.X);
                    break;
                case CommonMachineCommands.ReferenceY:
                    m_Pritalio.Movement.MoveAxisToReference(Axis.Y);
                    break;
                case CommonMachineCommands.ReferenceZ:
                    m_Pritalio.ZAxis.MoveToReference();
                    break;
                case CommonMachineCommands.MoveToHome:
                    m_Pritalio.Movement.MoveToHome();
                    break;
                case CommonMachineCommands.MoveToPause:
                    m_Pritalio.Movement.MoveToPause();
                    break;
                case CommonMachineCommands.MoveToPackingPosition:
                    executeMoveToPackingPosition();
                    break;
                case CommonMachineCommands.MoveToOrigin:
                    // Z is set to 0 before X and Y travel to (0, 0).
                    m_Pritalio.ZAxis.MoveAbsZ(0);
                    m_Pritalio.Movement.MoveAbs(0d, 0d);
                    break;
                case CommonMachineCommands.EnterSafeStateForSwitchingOff:
                    m_Pritalio.Startup.EnterSafeStateForSwitchingOff();
                    break;

                default:
                    UIHelper.ShowServiceInfo(m_MainDialog, "No operation known for command: " + aCurrentCommand.ToString());
                    break;
            } // EO switch CurrentCommand
            // The panel is refreshed after every command, unknown ones included.
            updateView();
        } // EO executeCommonMachineCommand

        //------------------------------------------------------------------------
        private void executeMoveToPackingPosition()
        {
            DialogResult aMessageResult = DialogResult.None;
            // The question runs on a thread-pool thread through BeginInvoke while this thread
            // pumps messages every 20 ms. This keeps the dialog's Open Clamp and Close Clamp
            // buttons usable while the question is open.
            Action aChangeClampStateHandler = delegate
                {
                    aMessageResult =
                        CoreResources.Forms.CProMessageBox.ShowDialogOnTopMost(
                            m_MainDialog,
                            "Packaging",
                            "Click OK after you loaded the dummy tool." + Environment.NewLine + "Use Open Clamp/Close Clamp to do this.",
                            MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Question
                                            );
                };
            IAsyncResult theResult = aChangeClampStateHandler.BeginInvoke(null, null);
            while (!theResult.IsCompleted)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }

            // Processing is switched to synchronous and the clamp is closed before the answer is
            // checked. The packing move happens only when the answer was OK and the clamp then
            // reports Closed; otherwise the method returns with the clamp closed and synchronous
            // processing left set.
            m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;
            m_Pritalio.Clamp.Close();
            if ((aMessageResult != DialogResult.OK) || (m_Pritalio.Clamp.State != ToolClampState.Closed))
            {
                return;
            }
            // Records slot 0 with no tool and the BLIND tool type before the packing move.
            m_Pritalio.ToolController.SetCurrentlyLoadedTool(0, null);
            m_Pritalio.ToolController.SetCurrentToolType(GALDELIO.Machines.Pritalio.PritalioToolType.BLIND);
            m_Pritalio.Movement.MoveToPackingPosition();
        } // EO executeMoveToPackingPosition

        //------------------------------------------------------------------------
        private void ConfigurationCommandEventHandler(object sender, GALDELIO.Core.Utility.EventArgs.IdEventArgs e)
        {
            // Exceptions from the cast and from the command's own machine calls are both shown as
            // one service exception message with the command id.
            try
            {
                ConfigurationCommands aConfigurationCommand = (ConfigurationCommands)(e.ID);
                executeConfigurationCommand(aConfigurationCommand);
            }
            catch (Exception exception)
            {
                UIHelper.ServiceExceptionMessage(this, exception, "ConfigurationCommandEventHandler: Error with command id : {0}", e.ID);
            }
        } // EO ConfigurationCommandEventHandler ()
        //------------------------------------------------------------------------
        private void executeConfigurationCommand(ConfigurationCommands theCommand)
        {
            switch (theCommand)
            {
                case ConfigurationCommands.ShowSettings:
                    if (m_Pritalio != null)
                    {
                        m_Pritalio.ShowSettings();
                    }
                    break;
                case ConfigurationCommands.ShowSimpleToolExchange:
                    if ((m_Pritalio != null) && (m_Pritalio.ToolController != null))
                    {
                        createAndShowSimpleToolExchange();
                    }
                    break;
                case ConfigurationCommands.MiscOptions:
                    if (m_Pritalio != null)
                    {
                        // Runs the option currently selected in the dialog's misc list, which
                        // setMiscOptions keeps limited to allowed options.
                        executeMiscOption(m_MainDialog.SelectedMiscOption);
                    }
                    break;
                case ConfigurationCommands.SwitchOffCorrection:
                    switchOffCorrection();
                    break;
                case ConfigurationCommands.SwitchAdvanced:
                    // Toggles between the two modes. The new mode reaches the dialog through
                    // updateView and later step starts.
                    if (Mode == SetUpControllerMode.Advanced)
                    {
                        Mode = SetUpControllerMode.Simple;
                    }
                    else
                    {
                        Mode = SetUpControllerMode.Advanced;
                    }
                    updateView();
                    break;
                default:
                    UIHelper.ShowServiceInfo(m_MainDialog, "Unknown command: " + theCommand.ToString());
                    break;
            } // EO switch theCommand
            updateView();
        } // EO executeConfigurationCommand

        //------------------------------------------------------------------------
        private void switchOffCorrection()
        {
            // Offers only corrections that are currently on and maps the chosen label back by
            // case-insensitive comparison with the same strings. Example: with both spindle flags
            // on, file calibration on and an adjusted-correction file set and enabled, the list is
            // None, Spindle X, Spindle Y, Field Calibration and Adjustment, Calibration Adjustment
            // Only, All.
            string caption = "None";
            string calibAndSpindleX = "Spindle X + Field Calibration";
            string calibAndSpindleY = "Spindle Y + Field Calibration";
            string calibOnly = "Field Calibration only";
            string calibrationAdjustmentOnly = "Calibration Adjustment Only";
            string calibrationAndAdjustment = "Field Calibration and Adjustment";
            string all = "All";

            List<string> stringList = new List<string>();
            // Cleared when either spindle correction is off, so All is offered only when both
            // spindle X and Y corrections are on.
            bool allItemsAvailable = true;


            stringList.Add(caption);
            if (m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX)
            {
                stringList.Add(calibAndSpindleX);
            } else
            {
                allItemsAvailable = false;
            }

            if (m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY)
            {
                stringList.Add(calibAndSpindleY);
            }
            else
            {
                allItemsAvailable = false;
            }

            if (m_Pritalio.PritalioSettings.UseCalibrationFromFile)
            {
                // Both adjusted-correction entries need a file name and the UseAdjustedCorrection
                // flag; otherwise only the plain field calibration entry is offered.
                if (!string.IsNullOrEmpty(m_Pritalio.PritalioSettings.Calibration.FileName_AdjustedCorrection)
                    && m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection)
                {
                    stringList.Add(calibrationAndAdjustment);
                    stringList.Add(calibrationAdjustmentOnly);
                }
                else
                {
                    stringList.Add(calibOnly);
                }
            }

            if (allItemsAvailable)
            {
                stringList.Add(all);
            }

            PickFromStringsDialog result
                = new PickFromStringsDialog("Switch Off Correction",
                    "Please Choose which correction to switch off?",
                    stringList.ToArray());

            // Cancel, an empty selection and the None entry all return without changing any
            // setting.
            if (result.ShowDialog(m_MainDialog) != DialogResult.OK)
            {
                return;
            }

            string stringToExecute = result.SelectedString;

            if (string.IsNullOrEmpty(stringToExecute))
            {
                return;
            }

            if (string.Equals(stringToExecute, caption, StringComparison.InvariantCultureIgnoreCase))
            {
                return;
            }
            // Each branch clears the matching settings flags, then switches movement correction
            // off and returns, so only the first matching label acts.
            if (string.Equals(stringToExecute, calibAndSpindleX, StringComparison.InvariantCultureIgnoreCase))
            {
                m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX = false;
                m_Pritalio.Movement.SwitchCorrection(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.csOff);
                return;
            }
            if (string.Equals(stringToExecute, calibAndSpindleY, StringComparison.InvariantCultureIgnoreCase))
            {
                m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY = false;
                m_Pritalio.Movement.SwitchCorrection(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.csOff);
                return;
            }

            // Field calibration only switches movement correction off and leaves all settings
            // flags untouched.
            if (string.Equals(stringToExecute, calibOnly, StringComparison.InvariantCultureIgnoreCase))
            {
                m_Pritalio.Movement.SwitchCorrection(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.csOff);
                return;
            }

            if(string.Equals(stringToExecute, all, StringComparison.InvariantCultureIgnoreCase))
            {
                m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX = false;
                m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY = false;
                m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = false;
                m_Pritalio.Movement.SwitchCorrection(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.csOff);
                return;
            }
            if (string.Equals(stringToExecute, calibrationAndAdjustment, StringComparison.InvariantCultureIgnoreCase))
            {
                m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = false;
                m_Pritalio.Movement.SwitchCorrection(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.csOff);
                return;
            }
            // Clears only the adjusted correction flag and then switches movement correction back
            // on, unlike the other entries.
            if (string.Equals(stringToExecute, calibrationAdjustmentOnly, StringComparison.InvariantCultureIgnoreCase))
            {
                m_Pritalio.PritalioSettings.Calibration.UseAdjustedCorrection = false;
                m_Pritalio.Movement.SwitchCorrection(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.csOn);
                return;
            }
        }

        //------------------------------------------------------------------------
        private void executeMiscOption(MiscOptions miscOptions)
        {
            // Every branch assigns currentResult, which is reported in the status line after the
            // switch. Several branches also show their own info box.
            GALDELIO.Core.Client.IContracts.Enumerations.Result currentResult;
            Dictionary<SetUpSteps, bool> resetAllSetUpSteps;
            switch (miscOptions)
            {
                case MiscOptions.SaveSettingsAsDefault:
                    if (m_Pritalio != null)
                    {
                        currentResult = SettingsReaderWriter.SaveSettingsAsDefault(m_Pritalio,
                                                                                    m_Pritalio.PritalioSettings);
                        if (currentResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                        {
                            UIHelper.ShowServiceInfo(m_MainDialog, "Save Settings As Default successful.");
                        }
                        else
                        {
                            UIHelper.ShowServiceInfo(m_MainDialog, "Saving settings as default failed. Return Code: " + currentResult);
                        }
                    }
                    else
                    {
                        // Reported as ReferencedObjectWasNull when there is no machine controller,
                        // and no box is shown.
                        currentResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.ReferencedObjectWasNull;
                    }

                    break;
                case MiscOptions.ShowCameraImage:
                    if ((m_Pritalio != null) && (m_Pritalio.Camera != null))
                    {
                        m_Pritalio.Camera.ShowCameraDialog(m_MainDialog, true);
                    }
                    // Succeeded is reported even when no camera exists and nothing was shown.
                    currentResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;

                    break;
                case MiscOptions.UpdateAndShowTemperatures:
                    currentResult = m_Pritalio.LifeTimeCounter.ReadAndUpdateTemperatures();
                    if (currentResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Updating temperature values failed.");
                    }
                    // The temperature dialog is shown even after a failed update, so it then
                    // displays the values read earlier.
                    m_Pritalio.LifeTimeCounter.ShowDialog(m_MainDialog, m_MainDialog);
                    break;
                case MiscOptions.DeleteSettingsInMachine:
                    currentResult = m_Pritalio.FlashMemory.DeleteSettingsInMachineMemory();
                    if (currentResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Deleting settings in machine memory succeeded.");
                    }
                    else
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Deleting settings in machine memory failed. Return code: " + currentResult);
                    }
                    break;
                case MiscOptions.DeleteSetUpStepProgress:
                    // Writes false for every SetUpSteps value, Unknown included, so flash holds an
                    // explicit false entry for each step.
                    resetAllSetUpSteps = new Dictionary<SetUpSteps, bool>();
                    foreach (SetUpSteps step in Enum.GetValues(typeof(SetUpSteps)))
                    {
                        resetAllSetUpSteps[step] = false;
                    }
                    currentResult = m_Pritalio.FlashMemory.WriteExecutedSetUpSteps(resetAllSetUpSteps);
                    if (currentResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Re-setting progress in machine memory succeeded.");
                    }
                    else
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Re-setting progress in machine memory failed. Return code: " + currentResult);
                    }
                    break;
                case MiscOptions.LoadDefaultSettings:
                    currentResult = m_Pritalio.LoadDefaultSettings(true);
                    if (currentResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Loading default values succeeded.");
                    }
                    else
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Loading default values failed. Return code: " + currentResult);
                    }
                    break;
                case MiscOptions.MeasureTopographyProfile:
                    TopographyAlignmentWithAutoFocus measureDialog = new TopographyAlignmentWithAutoFocus(m_Pritalio);
                    measureDialog.ShowTestDialog(m_MainDialog, m_MainDialog);
                    currentResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
                    break;
                case MiscOptions.CleanDispenser:
                    currentResult = m_Pritalio.Dispenser.CleanDispenser();
                    break;
                case MiscOptions.MeasureDispenserSizes:
                    List<double> measuredValues = new List<double>();
                    // The mean and each measured size go into one info box. An empty list gives a
                    // count of 0 and no value lines.
                    currentResult = m_Pritalio.Dispenser.CheckDispenseShotSize(out double aMeanValue, ref measuredValues);
                    string message = MiscOptions.MeasureDispenserSizes + " returned " + currentResult.ToString();
                    message += Environment.NewLine;
                    message += "Mean Size (mm) " + aMeanValue;
                    message += Environment.NewLine;
                    message += " Number of measured points : " + measuredValues.Count;
                    foreach (double aValue in measuredValues)
                    {
                        double theValue = (double)aValue;
                        message += Environment.NewLine;
                        message += " Measured value (mm): " + theValue;
                    }
                    UIHelper.ShowServiceInfo(m_MainDialog, message);
                    break;
                case MiscOptions.MovementStressTest:
                    // The stress test is dispatched like a dialog step on a thread-pool thread.
                    // Succeeded here only means it was dispatched; executeStep still refuses it
                    // when a step is running or the machine does not allow it.
                    ExecuteStepDelegate DispatchToExecuteStep = executeStep;
                    DispatchToExecuteStep.BeginInvoke(SetUpSteps.MovementStressTest, null, null);
                    currentResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
                    break;
                case MiscOptions.MillingWidthAdjusterConfig:
                    if ((m_Pritalio != null) && (m_Pritalio.ToolController != null))
                    {
                        currentResult = m_Pritalio.ToolController.MillingDepthAdjuster.ShowConfigDialog(m_MainDialog);
                    }
                    else
                    {
                        currentResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Failed;
                    }
                    break;

                case MiscOptions.Calib_Glasmaster:
                    // Calibration scenarios and the circle check each run in a fresh point
                    // measurement controller from startCalibScenario.
                    currentResult = startCalibScenario(PointMeasurementScenario.CreateGlasmasterScenario());

                    break;

                case MiscOptions.Calib_SpindleX:
                    currentResult = startCalibScenario(PointMeasurementScenario.CreateSpindleX());

                    break;

                case MiscOptions.MeasureCircleTest:
                    currentResult = startCalibScenario(PointMeasurementScenario.CreateCircleTestScenario(ScenarioMode.CIRCLETEST_CHECK));
                    break;

                case MiscOptions.Calib_SpindleY:
                    currentResult = startCalibScenario(PointMeasurementScenario.CreateSpindleY());

                    break;


                case MiscOptions.LoadFromStoredMachineFile:
                    currentResult = executeLoadMachineSettingsFile();
                    break;

                case MiscOptions.LoadCountersFromFile:
                    currentResult = executeLoadCountersFromFile();
                    break;
                case MiscOptions.TestDeleteOldestFiles:
                    string sourcePath = "TestDelete";
                    // Prefixes the TestDelete folder with the machine's path information before
                    // DeleteOldestFiles is called with 5 for it.
                    m_Pritalio.AddPathInformation(ref sourcePath);

                    PritalioUtility.DeleteOldestFiles(sourcePath, 5);
                    currentResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
                    break;
                case MiscOptions.CalibrationAdjustment:
                    currentResult = ExecuteCalibrationAdjustment(m_MainDialog);

                    break;
                default:
                    UIHelper.ShowServiceInfo(m_MainDialog, string.Format("Unknown Option: {0}", miscOptions));
                    currentResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Failed;
                    break;
            }
            m_MainDialog.GaldelioShowStatusText(string.Format("Executing {0} returned {1}", miscOptions, currentResult));
        }

        //------------------------------------------------------------------------
        public GALDELIO.Core.Client.IContracts.Enumerations.Result ExecuteCalibrationAdjustment(
            Form theParent)
        {
            // Creates the adjustment controller on the first call and reuses it afterwards. The
            // parent form comes from the caller, so this public entry point also serves callers
            // other than this dialog.
            if (m_CalibAdjustController == null)
            {
                m_CalibAdjustController = new CalibrationAdjustmentController(m_Pritalio);
            }

            return m_CalibAdjustController.ExecuteCalibrationAdjustment(theParent);
        }
        //------------------------------------------------------------------------
        private GALDELIO.Core.Client.IContracts.Enumerations.Result startCalibScenario(PointMeasurementScenario theScenario)
        {
            // A new controller is made on each call, and it is not tracked in
            // m_CurrentExecutedStep or m_LastUsedStepController, so stop clicks do not reach it.
            // The scenario's Z depth is overwritten with the current machine Z when a position is
            // available.
            PointMeasurementScenarioController myController = new PointMeasurementScenarioController(m_Pritalio);
            myController.Configuration = theScenario;

            if (m_Pritalio != null && m_Pritalio.Movement != null && m_Pritalio.Movement.CurrentPosition_mm != null)
            {
                myController.Configuration.ZDepth_mm = m_Pritalio.Movement.CurrentPosition_mm.Z;
            }

            myController.StartStep(m_MainDialog, Mode);
            // Returns Succeeded once StartStep was called, whatever the step later produces.
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
        }
        //------------------------------------------------------------------------
        private GALDELIO.Core.Client.IContracts.Enumerations.Result executeLoadCountersFromFile()
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result theResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;

            // strings would not be updated within this function because main window runs an other thread
            // for updating the strings update this function within thread of main window
            if (m_MainDialog != null && !m_MainDialog.IsDisposed && m_MainDialog.InvokeRequired)
            {
                // Runs this same method again on the dialog's thread and returns its result. If
                // the returned object is not a Result, the initial Succeeded is returned.
                object theObj = m_MainDialog.Invoke(new Func<GALDELIO.Core.Client.IContracts.Enumerations.Result>(executeLoadCountersFromFile));
                if (theObj is GALDELIO.Core.Client.IContracts.Enumerations.Result)
                {
                    theResult = (GALDELIO.Core.Client.IContracts.Enumerations.Result)theObj;
                }
                return theResult;
            }

            // The file dialog starts at the deepest existing folder among: the path information,
            // its SettingsFromMachine subfolder, then Counter_<short name>_<serial number> below
            // that. Example: short name AB and serial 123 look for <folder>\Counter_AB_123.
            OpenFileDialog aDialog = new OpenFileDialog();
            string infoFolder = string.Empty;
            m_Pritalio.AddPathInformation(ref infoFolder);
            string settingsFromMachineFolder = "SettingsFromMachine";
            if (System.IO.Directory.Exists(infoFolder + settingsFromMachineFolder))
            {
                infoFolder += settingsFromMachineFolder;
            }

            if (System.IO.Directory.Exists(string.Format("{0}\\Counter_{1}_{2}",  infoFolder, m_Pritalio.ShortMachineName , m_Pritalio.PritalioSettings.SerialNumber)))
            {
                infoFolder = string.Format("{0}\\Counter_{1}_{2}", infoFolder, m_Pritalio.ShortMachineName, m_Pritalio.PritalioSettings.SerialNumber);
            }

            if (System.IO.Directory.Exists(infoFolder))
            {
                aDialog.InitialDirectory = infoFolder;
            }
            DialogResult dialogResult = aDialog.ShowDialog(m_MainDialog);
            // Cancelling the file dialog and an empty file name both return Cancelled before any
            // reading.
            if (dialogResult != DialogResult.OK)
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.Cancelled;
            }

            string theFileName = aDialog.FileName;
            if (string.IsNullOrEmpty(theFileName))
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.Cancelled;
            }

            // Counters can only be loaded into FlashMemory_SMCU4. Any other flash type returns
            // Unknown before the file is opened.
            GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage.FlashMemory_SMCU4 aFlash = m_Pritalio.FlashMemory as GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage.FlashMemory_SMCU4;
            if (aFlash == null)
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.Unknown;
            }

            // Saved so the counter state can be put back if reading the executed steps afterwards
            // fails.
            string oldCounterState = aFlash.Counter.CurrentCounterState;

            System.IO.StreamReader stringReader = null;
            string xmlCounters;

            try
            {
                stringReader = new System.IO.StreamReader(theFileName);

                xmlCounters = stringReader.ReadToEnd();
                // An empty file returns ReadingFromStreamFailed before the counter state is
                // touched. The finally block still closes the reader.
                if (string.IsNullOrEmpty(xmlCounters))
                {
                    return GALDELIO.Core.Client.IContracts.Enumerations.Result.ReadingFromStreamFailed;
                }

                // The whole file content replaces the counter state as one string.
                aFlash.Counter.CurrentCounterState = xmlCounters;
            }
            catch (Exception exc)
            {
                // Open or read errors are shown as a service message and returned as
                // ReadingFromFileFailed, with the old counter state untouched.
                UIHelper.ServiceExceptionMessage(this, exc, "exception reading from {0}", theFileName);
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.ReadingFromFileFailed;
            }
            finally
            {
                if (stringReader != null)
                {
                    stringReader.Close();
                }
            }

            // The new counter state is kept only if reading the executed steps from flash then
            // succeeds. Otherwise the saved state is restored and that read's result is returned.
            Dictionary<GALDELIO.Machines.Pritalio.SetUpSteps, bool> executedStepsMemory;
            GALDELIO.Core.Client.IContracts.Enumerations.Result repairResult =
                m_Pritalio.FlashMemory.ReadExecutedSetUpSteps(out executedStepsMemory);

            if (repairResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
            {
                aFlash.Counter.CurrentCounterState = oldCounterState;
                return repairResult;
            }

            // Machine state and lifetime counter values are reloaded afterwards. Their results do
            // not change the Succeeded that is returned.
            GALDELIO.Core.Client.IContracts.Enumerations.Result settingsresult = m_Pritalio.RestoreState();
            GALDELIO.Core.Client.IContracts.Enumerations.Result result = m_Pritalio.LifeTimeCounter.ReadValues();


            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
        }

        //------------------------------------------------------------------------
        private GALDELIO.Core.Client.IContracts.Enumerations.Result executeLoadMachineSettingsFile()
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result theResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;

            // strings would not be updated within this function because main window runs an other thread
            // for updating the strings update this function within thread of main window
            if (m_MainDialog != null && !m_MainDialog.IsDisposed && m_MainDialog.InvokeRequired)
            {
                // Same marshalling as in executeLoadCountersFromFile, so the file dialog opens on
                // the dialog's thread.
                object theObj = m_MainDialog.Invoke(new Func<GALDELIO.Core.Client.IContracts.Enumerations.Result>(executeLoadMachineSettingsFile));
                if (theObj is GALDELIO.Core.Client.IContracts.Enumerations.Result)
                {
                    theResult = (GALDELIO.Core.Client.IContracts.Enumerations.Result)theObj;
                }
                return theResult;
            }

            // Starts at the path information, or at its SettingsFromMachine subfolder when that
            // exists. There is no per-machine counter folder here.
            OpenFileDialog aDialog = new OpenFileDialog();
            string infoFolder = string.Empty;
            m_Pritalio.AddPathInformation(ref infoFolder);
            string settingsFromMachineFolder = "SettingsFromMachine";
            if (System.IO.Directory.Exists(infoFolder + settingsFromMachineFolder))
            {
                infoFolder += settingsFromMachineFolder;
            }
            if (System.IO.Directory.Exists(infoFolder))
            {
                aDialog.InitialDirectory = infoFolder;
            }
            DialogResult dialogResult = aDialog.ShowDialog(m_MainDialog);
            if (dialogResult != DialogResult.OK)
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.Cancelled;
            }

            string theFileName = aDialog.FileName;
            if (string.IsNullOrEmpty(theFileName))
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.Cancelled;
            }

            System.IO.StreamReader stringReader = null;
            try
            {
                stringReader = new System.IO.StreamReader(theFileName);
                // The reader is opened before the flash type check. The finally block closes it on
                // every return path, including the Unknown return.
                GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage.FlashMemory_SMCU4 aFlash = m_Pritalio.FlashMemory as GALDELIO.Machines.Pritalio.Auxiliaries.FlashStorage.FlashMemory_SMCU4;
                if (aFlash == null)
                {
                    return GALDELIO.Core.Client.IContracts.Enumerations.Result.Unknown;
                }
                // The file stream is handed to the flash reader with UInt64.MinValue, which is 0,
                // as second argument. Its result is returned unchanged.
                theResult = aFlash.ReadSettingsFromStream(stringReader, UInt64.MinValue);
                return theResult;
            }
            catch (Exception exc)
            {
                UIHelper.ServiceExceptionMessage(this, exc, "exception reading from {0}", theFileName);
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.ReadingFromFileFailed;
            }
            finally
            {
                if (stringReader != null)
                {
                    stringReader.Close();
                }
            }
        } // EO executeLoadMachineSettingsFile
        //------------------------------------------------------------------------
        private void createAndShowSimpleToolExchange()
        {
            // Marshals itself onto the dialog's thread when needed, then builds the exchange
            // controller once and shows it in the current Mode.
            if ((m_MainDialog != null) && !m_MainDialog.IsDisposed &&
                m_MainDialog.InvokeRequired)
            {
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate invokeDelegate = createAndShowSimpleToolExchange;
                m_MainDialog.Invoke(invokeDelegate);
            }
            else
            {
                if (m_SimpleToolExchangeController == null)
                {
                    m_SimpleToolExchangeController = new DummyToolExchangeController(m_Pritalio.ToolController);
                }
                m_SimpleToolExchangeController.ShowDialog(m_MainDialog, Mode);
            }
        }

        //------------------------------------------------------------------------
        private void setMiscOptions()
        {
            // Runs on every updateView. It rebuilds the allowed list and keeps the user's
            // selection when it is still allowed; otherwise it selects the first allowed option.
            // With no allowed option the selection is left as it was.
            MiscOptions currentlySelected = m_MainDialog.SelectedMiscOption;
            List<MiscOptions> availableOptions = new List<MiscOptions>();
            foreach (MiscOptions option in Enum.GetValues(typeof(MiscOptions)))
            {
                if (isMiscOptionAllowed(option))
                {
                    availableOptions.Add(option);
                }
            }

            m_MainDialog.SetAvailableMiscOptions(availableOptions);
            if (availableOptions.Contains(currentlySelected))
            {
                m_MainDialog.SelectedMiscOption = currentlySelected;
            }
            else if (availableOptions.Count > 0)
            {
                m_MainDialog.SelectedMiscOption = availableOptions[0];
            }
        } // EO setMiscOptions

        //------------------------------------------------------------------------
        private bool isMiscOptionAllowed(MiscOptions theOption)
        {
            // Without a machine controller nothing is offered. Options not named in the switch are
            // allowed by default, while Unknown and the entries returning false are hidden.
            if (m_Pritalio == null)
            {
                return false;
            }


            switch (theOption)
            {
                case MiscOptions.SaveSettingsAsDefault:
                case MiscOptions.MovementStressTest:
                case MiscOptions.LoadDefaultSettings:
                case MiscOptions.UpdateAndShowTemperatures:
                    return true;
                case MiscOptions.DeleteSettingsInMachine:
                case MiscOptions.DeleteSetUpStepProgress:
                    // Options that write to or load into machine memory need memory support on the
                    // machine.
                    return m_Pritalio.SupportsWritingToMachineMemory;

                case MiscOptions.ShowCameraImage:
                case MiscOptions.MeasureTopographyProfile:
                    // Camera and dispenser options follow the heads available for this machine
                    // type.
                    return m_Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Camera);

                case MiscOptions.CleanDispenser:
                case MiscOptions.MeasureDispenserSizes:
                    return m_Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Dispenser);

                case MiscOptions.MillingWidthAdjusterConfig:
                    // The milling width adjuster configuration is offered only when the depth
                    // adjuster has a ramp.
                    return m_Pritalio.ToolController.MillingDepthAdjuster.HasAdjusterRamp;

                case MiscOptions.Calib_Glasmaster:
                case MiscOptions.Calib_SpindleX:
                case MiscOptions.Calib_SpindleY:
                    return false;
                    
                case MiscOptions.MeasureCircleTest:
                    // The circle check needs a default camera that is not NotAvailable.
                    return m_Pritalio.DefaultCameraAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable;

                case MiscOptions.LoadFromStoredMachineFile:
                case MiscOptions.LoadCountersFromFile:
                    return m_Pritalio.SupportsWritingToMachineMemory;

                case MiscOptions.TestDeleteOldestFiles:
                    return false;
                case MiscOptions.CalibrationAdjustment:
                    // Calibration adjustment needs a camera that is not NotAvailable and is hidden
                    // for the E33 machine type.
                    return m_Pritalio.DefaultCameraAvailability != GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.NotAvailable &&
                           m_Pritalio.MachineType != PritalioTypes.E33;
                case MiscOptions.Unknown:
                    return false;
                default:
                    return true;
            } // EO switch

        } // EO isMiscOptionAllowed

        //------------------------------------------------------------------------
        private void executeMiscOptions()
        {
            // Label-driven form of the misc options. The offered labels depend on memory support,
            // heads and the tool exchange type. The chosen label is matched case-insensitively
            // with StartsWith against each label in a fixed order, and the first match wins; an
            // unmatched label gives UnknownValue.
            string deleteSettings = "Delete Settings in machine";
            string deleteSetUpStepProgress = "Delete SetUpStepProgress?";
            string loadDefaultSettings = "Load Default Settings";
            string updateTemperatures = "Update and show temperatures";
            string measureTopography = "Measure Topography profile";
            string cleanDispenser = "Clean Dispenser";
            string measuresDispenserSizes = "Measure Dispenser Sizes";
            string moveMagazineUp = "Move magazine up";
            string moveMagazineDown = "Move magazine down";
            string moveExchangePositionUp = "Move Exchange Position Up";
            string moveExchangePositionDown = "Move Exchange Position Down";
            string openExchangePositionClamp = "Open Exchange Position Clamp";
            string closeExchangePositionClamp = "Close Exchange Position Clamp";
            string getToolBoxState = "Get Tool Box State";
            string getAuxClampState = "Get Aux Clamp State";
            string getExchangeClampState = "Get Exchange Clamp State";
            string openAuxClamp = "Open Aux Clamp";
            string closeAuxClamp = "Close Aux Clamp";
            string switchOnPneumatic = "Switch On Pneumatic";
            string switchOffPneumatic = "Switch Off Pneumatic";
            string getPneumaticState = "Get Pneumatic State";

            List<string> stringList = new List<string>();
            stringList.Add(updateTemperatures);
            stringList.Add(loadDefaultSettings);

            if (m_Pritalio.SupportsWritingToMachineMemory)
            {
                stringList.Add(deleteSettings);
                stringList.Add(deleteSetUpStepProgress);
            }

            if (m_Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Camera))
            {
                stringList.Add(measureTopography);
            }

            if (m_Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.Dispenser))
            {
                stringList.Add(cleanDispenser);
                stringList.Add(measuresDispenserSizes);
            }

            // Magazine, exchange-position clamp, aux clamp and pneumatic entries are offered only
            // when the tool exchange is a ToolExchangeWithAuxiliaryClamp. That is also the only
            // case in which toolExchWithAuxX below is not null.
            if (m_Pritalio.ToolController.ToolExchange is ToolExchangeWithAuxiliaryClamp)
            {
                stringList.Add(moveMagazineUp); 
                stringList.Add(moveMagazineDown);
                stringList.Add(moveExchangePositionUp);
                stringList.Add(moveExchangePositionDown);
                stringList.Add(openExchangePositionClamp);
                stringList.Add(closeExchangePositionClamp);
                stringList.Add(getToolBoxState);
                stringList.Add(getAuxClampState);
                stringList.Add(getExchangeClampState);
                stringList.Add(openAuxClamp);
                stringList.Add(closeAuxClamp);
                stringList.Add(switchOffPneumatic);
                stringList.Add(switchOnPneumatic);
                stringList.Add(getPneumaticState);
            }

            ToolExchangeWithAuxiliaryClamp toolExchWithAuxX = m_Pritalio.ToolController.ToolExchange as ToolExchangeWithAuxiliaryClamp;
            PickFromStringsDialog result
                = new PickFromStringsDialog("Misc Options",
                    "Please choose what you want to do and click OK to proceed",
                    stringList.ToArray());

            // Only OK with a non-empty selection runs anything. The result of the chosen action is
            // shown in the status line at the end.
            if (DialogResult.OK == result.ShowDialog(m_MainDialog))
            {
                string stringToExecute = result.SelectedString;
                if (string.IsNullOrEmpty(stringToExecute))
                {
                    return;
                }
                GALDELIO.Core.Client.IContracts.Enumerations.Result theResult;
                if (stringToExecute.ToLowerInvariant().StartsWith(updateTemperatures.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.LifeTimeCounter.ReadAndUpdateTemperatures();
                    if (theResult != GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Updating temperature values failed.");
                    }

                    m_Pritalio.LifeTimeCounter.ShowDialog(m_MainDialog, m_MainDialog);
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(deleteSettings.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.FlashMemory.DeleteSettingsInMachineMemory();
                    if (theResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Deleting settings in machine memory succeeded.");
                    }
                    else
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Deleting settings in machine memory failed. Return code: " + theResult);
                    }
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(deleteSetUpStepProgress.ToLowerInvariant()))
                {
                    Dictionary<SetUpSteps, bool> resetAllSetUpSteps = new Dictionary<SetUpSteps, bool>();
                    foreach (SetUpSteps step in Enum.GetValues(typeof(SetUpSteps)))
                    {
                        resetAllSetUpSteps[step] = false;
                    }
                    theResult = m_Pritalio.FlashMemory.WriteExecutedSetUpSteps(resetAllSetUpSteps);
                    if (theResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Re-setting progress in machine memory succeeded.");
                    }
                    else
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Re-setting progress in machine memory failed. Return code: " + theResult);
                    }
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(loadDefaultSettings.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.LoadDefaultSettings(true);
                    if (theResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Loading default values succeeded.");
                    }
                    else
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Loading default values failed. Return code: " + theResult);
                    }
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(measureTopography.ToLowerInvariant()))
                {
                    TopographyAlignmentWithAutoFocus measureDialog = new TopographyAlignmentWithAutoFocus(m_Pritalio);
                    measureDialog.ShowTestDialog(m_MainDialog, m_MainDialog);
                    theResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(cleanDispenser.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.Dispenser.CleanDispenser();
                    // Cleaning also writes its own status line before the common one at the end.
                    m_MainDialog.GaldelioShowStatusText(cleanDispenser + " returned " + theResult.ToString());
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(measuresDispenserSizes.ToLowerInvariant()))
                {
                    List<double> measuredValues = new List<double>();
                    theResult = m_Pritalio.Dispenser.CheckDispenseShotSize(out double aMeanValue, ref measuredValues);
                    string message = measuresDispenserSizes + " returned " + theResult.ToString();
                    message += Environment.NewLine;
                    message += "Mean Size (mm) " + aMeanValue;
                    message += Environment.NewLine;
                    message += " Number of measured points : " + measuredValues.Count;
                    foreach (double aValue in measuredValues)
                    {
                        double theValue = (double)aValue;
                        message += Environment.NewLine;
                        message += " Measured value (mm): " + theValue;
                    }
                    UIHelper.ShowServiceInfo(m_MainDialog, message);
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(moveMagazineUp.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.ToolBox.MoveUp();
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(moveMagazineDown.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.ToolBox.MoveDown();
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(moveExchangePositionUp.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.ToolBox.MoveUp();
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(moveExchangePositionDown.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.ToolBox.MoveDown();
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(openExchangePositionClamp.ToLowerInvariant()))
                {
                    theResult = toolExchWithAuxX.ExchangePositionClamp.Open();
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(closeExchangePositionClamp.ToLowerInvariant()))
                {
                    theResult = toolExchWithAuxX.ExchangePositionClamp.Close();
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(getAuxClampState.ToLowerInvariant()))
                {
                    // State reads show the state and the result together in an info box; the other
                    // actions only report their result in the status line.
                    theResult = toolExchWithAuxX.AuxiliaryClamp.ReadClampStateFromMachine(out ToolClampState theState);
                    UIHelper.ShowServiceInfo(m_MainDialog, string.Format("ReadClampStateFromMachine for AuxiliaryClamp returned state: {0}. Result: {1}", theState, theResult));
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(getExchangeClampState.ToLowerInvariant()))
                {
                    theResult = toolExchWithAuxX.ExchangePositionClamp.ReadClampStateFromMachine(out ToolClampState theState);
                    UIHelper.ShowServiceInfo(m_MainDialog, string.Format("ReadClampStateFromMachine for ExchangePositionClamp returned state: {0}. Result: {1}", theState, theResult));
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(getToolBoxState.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.ToolBox.GetToolBoxState(out ToolBoxState theState);
                    UIHelper.ShowServiceInfo(m_MainDialog, string.Format("GetToolBoxState returned state: {0}. Result: {1}", theState, theResult));
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(closeAuxClamp.ToLowerInvariant()))
                {
                    theResult = toolExchWithAuxX.AuxiliaryClamp.Close();
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(openAuxClamp.ToLowerInvariant()))
                {
                    theResult = toolExchWithAuxX.AuxiliaryClamp.Open();
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(getPneumaticState.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.ToolBox.GetPneumaticState(out GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState theState);
                    UIHelper.ShowServiceInfo(m_MainDialog, string.Format("GetPneumaticState returned state: {0}. Result: {1}", theState, theResult));
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(switchOnPneumatic.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.ToolBox.SetPneumaticState(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.csOn);
                }
                else if (stringToExecute.ToLowerInvariant().StartsWith(switchOffPneumatic.ToLowerInvariant()))
                {
                    theResult = m_Pritalio.ToolBox.SetPneumaticState(GALDELIO.Core.Client.IContracts.Enumerations.State.SwitchState.csOff);
                }
                else
                {
                    theResult = GALDELIO.Core.Client.IContracts.Enumerations.Result.UnknownValue;
                }

                m_MainDialog.GaldelioShowStatusText(string.Format("Executing {0} returned {1}", stringToExecute, theResult));
            }
        } // EO executeMiscOptions

        //------------------------------------------------------------------------
        private void BasicMachineCommandEventHandler(object sender, GALDELIO.Core.Utility.EventArgs.IdEventArgs e)
        {
            // Exceptions from the cast and from the command itself are both reported as an unknown
            // command id.
            try
            {
                BasicMachineCommands aBasicMachineCommand = (BasicMachineCommands)(e.ID);
                executeBasicMachineCommand(aBasicMachineCommand);
            }
            catch
            {
                UIHelper.ShowServiceInfo(m_MainDialog, "Unknown command id : " + e.ID.ToString());
            } // EO catch
        } // BasicMachineCommandEventHandler

        //------------------------------------------------------------------------
        private void executeBasicMachineCommand(BasicMachineCommands theCommand)
        {
            // result starts as Succeeded and is overwritten by the commands that return one.
            // Startup, ForceSwitchOff and ClearError leave it as Succeeded, and only a value other
            // than Succeeded shows the error status line.
            GALDELIO.Core.Client.IContracts.Enumerations.Result result = GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
            GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState aState;
            switch (theCommand)
            {
                case BasicMachineCommands.MoveUp:
                    // Up is a negative relative Z move by the dialog's Z step. A step of 0.5 mm
                    // gives MoveRelZ(-0.5), and MoveDown gives +0.5.
                    result = m_Pritalio.ZAxis.MoveRelZ(-(m_MainDialog.GaldelioMovementStepZ_mm));
                    break;
                case BasicMachineCommands.MoveDown:
                    result = m_Pritalio.ZAxis.MoveRelZ(m_MainDialog.GaldelioMovementStepZ_mm);
                    break;
                case BasicMachineCommands.MoveXMinus:
                    // XY jogs move one axis by the dialog's XY step and pass 0 for the other.
                    result = m_Pritalio.Movement.MoveRel(-(m_MainDialog.GaldelioMovementStepXY_mm), 0);
                    break;
                case BasicMachineCommands.MoveXPlus:
                    result = m_Pritalio.Movement.MoveRel(m_MainDialog.GaldelioMovementStepXY_mm, 0);
                    break;
                case BasicMachineCommands.MoveYMinus:
                    result = m_Pritalio.Movement.MoveRel(0, -(m_MainDialog.GaldelioMovementStepXY_mm));
                    break;
                case BasicMachineCommands.MoveYPlus:
                    result = m_Pritalio.Movement.MoveRel(0, m_MainDialog.GaldelioMovementStepXY_mm);
                    break;
                case BasicMachineCommands.SwitchConnectionState:
                    result = executeSwitchConnectionState();
                    break;
                case BasicMachineCommands.SetRotation:
                    result = m_Pritalio.SpindleMotor.SetRotation(m_MainDialog.GaldelioWantedRpm, false);
                    break;
                case BasicMachineCommands.SwitchPenState:
                    // Toggles from the expected pen state: Lower goes to Upper, and every other
                    // state goes to Lower.
                    if (m_Pritalio.Pen.ExpectedState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Lower)
                    {
                        result = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Upper);
                    }
                    else
                    {
                        result = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.Lower);
                    }
                    break;
                case BasicMachineCommands.SwitchVacuum:
                    // The state starts as AutomaticOff, so a failed status read counts as not on.
                    // Only a confirmed On state forces the vacuum off; every other case calls
                    // Switch.
                    aState = GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.AutomaticOff;
                    if ((m_Pritalio.VacuumCleaner.GetVacuumStatus(ref aState) == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                        && (aState == GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.On))
                    {
                        m_Pritalio.VacuumCleaner.ForceSwitchOff();
                    }
                    else
                    {
                        result = m_Pritalio.VacuumCleaner.Switch();
                    }
                    break;
                case BasicMachineCommands.Startup:
                    m_Pritalio.Startup.StartUp();
                    break;
                case BasicMachineCommands.ClearError:
                    // Clears exactly the last error code read from the machine. If reading it
                    // fails, nothing is cleared and nothing is shown.
                    int lastErrorCode = 0;
                    GALDELIO.Core.Client.IContracts.Enumerations.Result getErrorResult = m_Pritalio.GetLastError(ref lastErrorCode);
                    if (getErrorResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        GALDELIO.Core.Client.IContracts.Enumerations.Result clearErrorResult = m_Pritalio.ClearError(lastErrorCode);
                        m_MainDialog.GaldelioShowStatusText("Clear Error returned " + clearErrorResult.ToString() + ". Error code was: " + lastErrorCode.ToString());
                    }
                    break;
                default:
                    result = GALDELIO.Core.Client.IContracts.Enumerations.Result.OperationNotSupportedByMachine;
                    UIHelper.ShowServiceInfo(m_MainDialog, "Unknown command: " + theCommand.ToString());
                    break;
            } // EO switch theCommand
            if (result != GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
            {
                m_MainDialog.GaldelioShowStatusText("An error occured in basic machine operation " + theCommand.ToString() + ". Error code: " + result);
            }

            updateView();
        } // EO executeBasicMachineCommand

        //---------------------------------------------------------------------------
        private GALDELIO.Core.Client.IContracts.Enumerations.Result executeSwitchConnectionState()
        {
            // Succeeded steps are written before disconnecting, because
            // writeExecutedStepsToMachine needs a connected machine.
            if (m_Pritalio.IsConnected)
            {
                writeExecutedStepsToMachine();
                return m_Pritalio.Connection.DisconnectDevice();
            }
            // else everytime you connect remove all executed steps from the internal list
            m_ExecutedSteps = new Dictionary<SetUpSteps, bool>();
            GALDELIO.Core.Client.IContracts.Enumerations.Result result = m_Pritalio.Connection.ConnectDevice();
            // Reloaded after connecting so flash contents are included. If the machine is not
            // connected afterwards, only the settings file's succeeded entries are loaded.
            getExecutedStepsFromMachine();
            return result;
        } // EO executeSwitchConnectionState

        //------------------------------------------------------------------------
        private GALDELIO.Core.Client.IContracts.Enumerations.Result writeExecutedStepsToMachine()
        {
            // Merges locally succeeded steps into the flash copy. Only steps true here and not yet
            // true in flash are set, so no flash entry is turned back to false. Example: local
            // {A:true, B:false} and flash {A:false, C:true} give {A:true, C:true}, which is
            // written; if nothing changes, no write happens.
            if (!m_Pritalio.SupportsWritingToMachineMemory)
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.Unknown;
            }

            if ((m_Pritalio == null) || !m_Pritalio.IsConnected)
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.NotConnectedToMachine;
            }

            // An empty or missing map counts as success without reading flash.
            if ((m_ExecutedSteps == null) || (m_ExecutedSteps.Count == 0))
            {
                return GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
            }

            Dictionary<SetUpSteps, bool> existingExecutedSteps;
            GALDELIO.Core.Client.IContracts.Enumerations.Result result = m_Pritalio.FlashMemory.ReadExecutedSetUpSteps(out existingExecutedSteps);
            // When flash cannot be read, nothing is written and that read result is returned.
            if (result != GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
            {
                return result;
            }

            bool needsWritingToMachine = false;
            foreach (KeyValuePair<SetUpSteps, bool> stepExecutedPair in m_ExecutedSteps)
            {
                if (stepExecutedPair.Value)
                {
                    if (!existingExecutedSteps.ContainsKey(stepExecutedPair.Key) || !existingExecutedSteps[stepExecutedPair.Key])
                    {
                        existingExecutedSteps[stepExecutedPair.Key] = true;
                        needsWritingToMachine = true;
                    }
                }
            }

            if (needsWritingToMachine)
            {
                GALDELIO.Core.Client.IContracts.Enumerations.Result writingResult = m_Pritalio.FlashMemory.WriteExecutedSetUpSteps(existingExecutedSteps);
                // After a successful write the settings file's step list is emptied and saved, as
                // flash now holds those steps. A failed write leaves the settings list as it was.
                if (writingResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                {
                    m_Pritalio.PritalioSettings.ExecutedSetUpSteps = new List<SetUpStepController.StepValuePair>();
                    m_Pritalio.PritalioSettings.SaveSettings();
                }
                return writingResult;
            }

            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
        } // EO writeExecutedStepsToMachine

        //------------------------------------------------------------------------
        private void executeClampChange()
        {
            // Unknown is handled like Closed and opens the clamp. Any state other than Unknown,
            // Closed or Open is reported as intermediate and changes nothing. After an open or
            // close, the active tool's adjusted height is marked as not specified, even when the
            // clamp call failed.
            switch (m_Pritalio.Clamp.State)
            {
                case ToolClampState.Unknown:
                case ToolClampState.Closed:
                    GALDELIO.Core.Client.IContracts.Enumerations.Result resultOpen = m_Pritalio.Clamp.Open();
                    if (resultOpen != GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        m_MainDialog.GaldelioShowStatusText("Clamp.Open returned " + resultOpen.ToString());
                    }
                    m_Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false;
                    break;
                case ToolClampState.Open:
                    GALDELIO.Core.Client.IContracts.Enumerations.Result resultClose = m_Pritalio.Clamp.Close();
                    if (resultClose != GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                    {
                        m_MainDialog.GaldelioShowStatusText("Clamp.Close returned " + resultClose.ToString());
                    }
                    m_Pritalio.ToolController.ActiveToolAdjustedHeightSpecified = false;
                    break;
                default:
                    UIHelper.ShowServiceInfo(m_MainDialog, "Tool Clamp in intermediate state. Try again later.");
                    break;
            }
            updateView();
        }

        #region Showing and hiding of the dialog
        //------------------------------------------------------------------------
        private void updateView()
        {
            // Does nothing while no live dialog exists. Otherwise it pushes every readout and
            // rebuilds the misc options list through setMiscOptions.
            if ((m_MainDialog != null) && !m_MainDialog.IsDisposed)
            {
                m_MainDialog.GaldelioSetCurrentClampState(m_Pritalio.Clamp.State);
                // The correction indicator is on when movement correction is active or either
                // spindle calibration flag is set.
                m_MainDialog.GaldelioSetCorrectionActiveState(m_Pritalio.Movement.IsCorrectionActive || m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationX || m_Pritalio.PritalioSettings.Calibration.UseSpindleCalibrationY);
                m_MainDialog.GaldelioSetConnectionState(m_Pritalio.IsConnected);
                m_MainDialog.GaldelioSetCurrentPositionText(m_Pritalio.Movement.CurrentPosition_mm);
                m_MainDialog.GaldelioCurrentSerialNumber = m_Pritalio.PritalioSettings.SerialNumber;
                GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState aState = GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.AutomaticOff;
                // A failed vacuum status read is shown as vacuum off.
                if (m_Pritalio.VacuumCleaner.GetVacuumStatus(ref aState) != GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                {
                    m_MainDialog.GaldelioSetVacuumState(false);
                }
                else
                {
                    m_MainDialog.GaldelioSetVacuumState(aState == GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.On);
                }
                // The long division truncates to whole rpm: 1234.5 becomes 1234500 and then 1234.
                m_MainDialog.GaldelioSetCurrentRotationText((long)(1000 * m_Pritalio.SpindleMotor.CurrentMotorRotation) / 1000);
                m_MainDialog.GaldelioSetPenState(m_Pritalio.Pen.ExpectedState);
                m_MainDialog.SetMode(Mode);
                setMiscOptions();
            }
        } // EO updateView
        //------------------------------------------------------------------------
        private void StartStepEventHandler(object theSender, GALDELIO.Core.Utility.EventArgs.IdEventArgs theEventArgs)
        {
            // A step is started only when none is running. It runs on a thread-pool thread through
            // BeginInvoke, so the dialog thread stays free, for example for stop clicks.
            if (m_CurrentExecutedStep == SetUpSteps.Unknown)
            {
                SetUpSteps stepToExecute = SetUpSteps.Unknown;
                try
                {
                    stepToExecute = (SetUpSteps)(theEventArgs.ID);
                }
                catch
                {
                    UIHelper.ShowServiceInfo(m_MainDialog, "Step " + theEventArgs.ID + " unknown");
                }
                ExecuteStepDelegate DispatchToExecuteStep = executeStep;
                DispatchToExecuteStep.BeginInvoke(stepToExecute, null, null);
            }
            else
            {
                // A second start while a step runs is only answered with a status message.
                m_MainDialog.GaldelioShowStatusText("Please finish current step first.");
            }

        } // EO StartStepEventHandler

        //------------------------------------------------------------------------
        private void executeStep(SetUpSteps aStep)
        {
            try
            {
                // The running-step test is repeated here because this runs later on another
                // thread, and a step may have been started since the handler checked.
                if (m_CurrentExecutedStep != SetUpSteps.Unknown)
                {
                    updateView();
                    return;
                }
                // Cleared before the checks so a refused step does not leave the previous
                // controller for stopCurrentStep or executeStepDone.
                m_LastUsedStepController = null;

                // Steps missing from PossibleSetUpSteps or marked false there are refused with a
                // status message.
                if (!m_Pritalio.PossibleSetUpSteps.ContainsKey(aStep) || (!m_Pritalio.PossibleSetUpSteps[aStep]))
                {
                    if ((m_MainDialog != null) && !m_MainDialog.IsDisposed)
                    {
                        m_MainDialog.GaldelioShowStatusText(string.Format("Step {0} not allowed for this machine.",aStep));
                    }
                    return;
                }
                createStepController(aStep, out m_LastUsedStepController);
                // AdjustToolClamp has no controller and just toggles the clamp. Other steps
                // without a controller do nothing, and m_CurrentExecutedStep stays Unknown.
                if (m_LastUsedStepController == null)
                {
                    if (aStep == SetUpSteps.AdjustToolClamp)
                    {
                        executeClampChange();
                    }
                }
                else
                {
                    // The running marker is set before StartStep, so a StepDone raised from within
                    // StartStep can already clear it again.
                    m_CurrentExecutedStep = aStep;
                    m_LastUsedStepController.StartStep(m_MainDialog, Mode);
                }
                if (m_LastUsedStepController != null)
                {
                    m_MainDialog.GaldelioShowStatusText(string.Format("Started step: {0} ", aStep));
                }
                updateView();

            } // EO try
            catch (Exception exception)
            {
                // After an exception the marker is reset so another step can be started, and the
                // view is refreshed.
                string message = "An exception has occured starting the current step.";
                UIHelper.ServiceExceptionMessage(this, exception, message);
                m_CurrentExecutedStep = SetUpSteps.Unknown;
                updateView();
            } // EO catch

        } // EO executeStep

        //------------------------------------------------------------------------
        private void createStepController(SetUpSteps theStep, out SetUpStepController theStepController)
        {
            // TeachTableHeight and MovementStressTest controllers are cached and subscribe to
            // StepDone only once. SetMachineName, camera, tool holder, adjuster, backlash,
            // reference hole and WriteToMachine get a new controller with a new subscription on
            // each run. The point measurement and circle-test controllers come from their helper
            // methods.
            switch (theStep)
            {
                case SetUpSteps.AdjustToolClamp:
                    theStepController = null;
                    break;
                case SetUpSteps.SetMachineName:
                    theStepController = new SetMachineNameController(m_Pritalio);
                    theStepController.StepDone += Controller_StepDone;
                    break;
                case SetUpSteps.TeachTableHeight:
                    if (m_TeachTableHeightController == null)
                    {
                        m_TeachTableHeightController = new TeachTableHeightController(m_Pritalio);
                        m_TeachTableHeightController.StepDone += Controller_StepDone;
                    }
                    theStepController = m_TeachTableHeightController;
                    break;
                case SetUpSteps.SetUpCamera:
                    theStepController = new TeachCameraSettingsController(m_Pritalio);
                    theStepController.StepDone += Controller_StepDone;
                    break;
                case SetUpSteps.TeachToolHolderPositions:
                    theStepController = new TeachToolHolderPositionsController(m_Pritalio);
                    theStepController.StepDone += Controller_StepDone;
                    break;
                case SetUpSteps.CheckToolHolderPositions:
                    theStepController = new CheckToolHolderPositionsController(m_Pritalio);
                    theStepController.StepDone += Controller_StepDone;
                    break;
                case SetUpSteps.TeachMillingWidthAdjuster:
                    theStepController = new AutomatedAdjusterTeachingController(m_Pritalio);
                    theStepController.StepDone += Controller_StepDone;
                    break;
                case SetUpSteps.TeachBacklash:
                    // Each backlash run gets its own DeepCopy of the template configuration.
                    theStepController = new BacklashTestController(m_Pritalio, ConfigForBacklashTest.DeepCopy());
                    theStepController.StepDone += Controller_StepDone;
                    break;
                case SetUpSteps.DrillReferenceHole:
                    theStepController = new ReferenceHoleDrillingController(m_Pritalio);
                    theStepController.StepDone += Controller_StepDone;
                    break;
                case SetUpSteps.DrillCalibrationPattern:
                    theStepController = createDrillCalibrationController(theStep);
                    break;
                case SetUpSteps.CreateCalibrationFile:
                    theStepController = createControllerForCalibrationFile(theStep);
                    break;
                case SetUpSteps.ExecuteCircleTestDrilling:
                case SetUpSteps.ExecuteCircleTestMilling:
                    createCircleTestController(theStep, out theStepController);
                    break;
                case SetUpSteps.MovementStressTest:
                    if (m_MovementStressTestController == null)
                    {
                        m_MovementStressTestController = new MovementStressTestController(m_Pritalio);
                        m_MovementStressTestController.StepDone += Controller_StepDone;
                        // Lets the stress test issue common machine commands through the same
                        // handler the dialog uses.
                        m_MovementStressTestController.OperationCalled += MachineCommandEventHandler;
                    }
                    theStepController = m_MovementStressTestController;
                    break;
                case SetUpSteps.WriteToMachine:
                    // WriteToMachine needs machine memory support; otherwise a message is shown
                    // and null is returned, so executeStep starts nothing.
                    if (!m_Pritalio.SupportsWritingToMachineMemory)
                    {
                        UIHelper.ShowServiceInfo(m_MainDialog, "Not supported by Pritalio " + m_Pritalio.ShortMachineName);
                        theStepController = null;
                        break;
                    }
                    theStepController = new WriteToMachineStepController(m_Pritalio);
                    theStepController.StepDone += Controller_StepDone;
                    break;
                default:
                    theStepController = null;
                    break;
            } // EO switch theStep
        } // EO createStepController

        //------------------------------------------------------------------------
        private SetUpStepController createDrillCalibrationController(SetUpSteps theStep)
        {
            // Uses the shared controller with scenario and calibration creation read-only. It tags
            // the controller with this step so StepDone maps back to it, and opens tab 3.
            createPointMeasurementControllerIfNull();

            m_PointMeasurementController.IsScenarioReadOnly = true;
            m_PointMeasurementController.IsCreateCalibrationReadOnly = true;
            m_PointMeasurementController.StepOfController_set(theStep);
            m_PointMeasurementController.SetActiveTab(3);
            return m_PointMeasurementController;
        } // EO createDrillCalibrationController

        //------------------------------------------------------------------------
        private SetUpStepController createControllerForCalibrationFile(SetUpSteps theStep)
        {
            createPointMeasurementControllerIfNull();

            // Uses the same shared controller, but calibration creation stays editable and tab 4
            // is opened.
            m_PointMeasurementController.IsScenarioReadOnly = true;
            m_PointMeasurementController.IsCreateCalibrationReadOnly = false;
            // Only while movement correction is off, the output file becomes Calibration.dat under
            // the machine's path information. With correction on, the earlier output name is kept.
            if (!m_Pritalio.Movement.IsCorrectionActive)
            {
                string theFileName = "Calibration.dat";
                m_Pritalio.AddPathInformation(ref theFileName);
                m_PointMeasurementController.CreateCalibrationController.Configuration.OutputFileName = theFileName;
            }
            m_PointMeasurementController.RefreshCreateCalibrationPage();
            m_PointMeasurementController.StepOfController_set(theStep);
            // Reset so that a result left by an earlier drill calibration run on this shared
            // controller is not read as this step's result.
            m_PointMeasurementController.LastExecutionResult = SetUpStepController.ExecutionResult.Unknown;
            m_PointMeasurementController.SetActiveTab(4);
            return m_PointMeasurementController;
        } // EO createControllerForCalibrationFile

        //------------------------------------------------------------------------
        private void createPointMeasurementControllerIfNull()
        {
            if (m_PointMeasurementController == null)
            {
                m_PointMeasurementController = new PointMeasurementScenarioController(m_Pritalio);
                // The grid is chosen by runtime type: E33Pritalio gets the E33 grid, and every
                // other machine gets the Sxx3 grid.
                if (m_Pritalio is E33Pritalio)
                {
                    m_PointMeasurementController.Configuration = ConfigForDrillCalibration_E33.DeepCopy();
                }
                else
                {
                    m_PointMeasurementController.Configuration = ConfigForDrillCalibration_Sxx3.DeepCopy();
                }
                m_PointMeasurementController.StepDone += Controller_StepDone;
            } // EO if HasToBeCreated
        } // EO createPointMeasurementControllerIfNull

        //------------------------------------------------------------------------
        private void createCircleTestController(SetUpSteps theStep, out SetUpStepController theStepController)
        {
            // Only the two circle-test steps produce a controller; any other step returns null.
            if ((theStep != SetUpSteps.ExecuteCircleTestDrilling) && (theStep != SetUpSteps.ExecuteCircleTestMilling))
            {
                theStepController = null;
                return;
            }
            createPointMeasurementControllerIfNull();
            
            if (m_CircleTestController == null)
            {
                m_CircleTestController = new PointMeasurementScenarioController(m_Pritalio);
                m_CircleTestController.Configuration = ConfigForCircleTest.DeepCopy();
                m_CircleTestController.StepDone += Controller_StepDone; 
            }

            // Drilling and milling share one controller, and only its scenario mode differs
            // between the two steps.
            if (theStep == SetUpSteps.ExecuteCircleTestDrilling)
            {
                m_CircleTestController.Configuration.Mode = ScenarioMode.DRILL_HOLES_FOR_CIRCLE_TEST;
            }
            else
            {
                m_CircleTestController.Configuration.Mode = ScenarioMode.MILL_CIRCLES_FOR_CIRCLETEST;
            }
            m_CircleTestController.IsScenarioReadOnly = true;
            m_CircleTestController.IsCreateCalibrationReadOnly = true;
            m_CircleTestController.StepOfController_set(theStep);
            m_CircleTestController.SetActiveTab(3);
            theStepController = m_CircleTestController;
        } // EO createCircleTestController

        //------------------------------------------------------------------------
        private void Controller_StepDone(object theSender, EventArgs theEventArgs)
        {
            // The running marker is cleared only when the finishing controller's step is the one
            // marked as running, so a late StepDone from another controller does not free a
            // running step. The step is recorded and the view refreshed in either case.
            SetUpStepController aSender = theSender as SetUpStepController;
            if (aSender != null)
            {
                if (m_CurrentExecutedStep == aSender.StepOfController)
                {
                    m_CurrentExecutedStep = SetUpSteps.Unknown;
                }
                executeStepDone(aSender.StepOfController);
            }
            updateView();
        } // EO Controller_StepDone

        //------------------------------------------------------------------------
        private void executeStepDone(SetUpSteps theSetUpStep)
        {
            // Runs after each finished step: pause position after camera set-up, Z to minimum
            // after table height teaching, and a flash write-back after WriteToMachine.
            switch (theSetUpStep)
            {
                case SetUpSteps.SetUpCamera:
                    m_Pritalio.Movement.MoveToPause();
                    break;
                case SetUpSteps.TeachTableHeight:
                    executeCommonMachineCommand(CommonMachineCommands.MoveToZMin);
                    break;
                case SetUpSteps.WriteToMachine:
                    writeExecutedStepsToMachine();
                    break;
                case SetUpSteps.AdjustToolClamp:
                    break;
            } // EO switch theSetUpStep

            // The result comes from m_LastUsedStepController, the controller most recently started
            // by executeStep, not from the sender of StepDone.
            if (m_LastUsedStepController != null)
            {
                SetUpStepController.ExecutionResult result = m_LastUsedStepController.LastExecutionResult;

                // When the map is null it is rebuilt from the settings file, copying each stored
                // pair as it is.
                if (m_ExecutedSteps == null)
                {
                    m_ExecutedSteps = new Dictionary<SetUpSteps, bool>();
                    if (m_Pritalio.PritalioSettings.ExecutedSetUpSteps != null)
                    {
                        foreach (SetUpStepController.StepValuePair theDataPair in m_Pritalio.PritalioSettings.ExecutedSetUpSteps)
                        {
                            m_ExecutedSteps.Add(theDataPair.SetUpStep, theDataPair.ExecutionSucceeded);
                        }
                    }
                }

                // Success sets the step to true here and in the settings file's list, replacing an
                // existing entry or appending one, and then saves the settings. A failure records
                // false only when the step has no entry yet, so an earlier success is kept.
                if (result == SetUpStepController.ExecutionResult.Succeeded)
                {
                    m_ExecutedSteps[theSetUpStep] = true;
                    bool isFound = false;
                    if (m_Pritalio.PritalioSettings.ExecutedSetUpSteps == null)
                    {
                        m_Pritalio.PritalioSettings.ExecutedSetUpSteps = new List<SetUpStepController.StepValuePair>();
                    }
                    for (int i = 0; i < m_Pritalio.PritalioSettings.ExecutedSetUpSteps.Count && !isFound; i++)
                    {
                        if (m_Pritalio.PritalioSettings.ExecutedSetUpSteps[i].SetUpStep == theSetUpStep)
                        {
                            m_Pritalio.PritalioSettings.ExecutedSetUpSteps[i] = new SetUpStepController.StepValuePair(theSetUpStep, true);
                            isFound = true;
                        }
                    }
                    if (!isFound)
                    {
                        m_Pritalio.PritalioSettings.ExecutedSetUpSteps.Add(new SetUpStepController.StepValuePair(theSetUpStep, true));
                    }
                    m_Pritalio.PritalioSettings.SaveSettings();
                }
                else if (!m_ExecutedSteps.ContainsKey(theSetUpStep))
                {
                    m_ExecutedSteps[theSetUpStep] = false;
                }
            }
        }
        //--------------------------------------------------------
        public void HideDialog()
        {
            // Passes no form to invoke on. The hide branch of Show only touches a dialog that is
            // live and visible.
            Show(null, null, false);
        }

        //------------------------------------------------------------------------
        public void Show(IWin32Window theParent, bool isShown)
        {
            // Creates the dialog first when needed and then uses it as the form to invoke on.
            initDialog();
            Show(m_MainDialog, theParent, isShown);
        }

        //------------------------------------------------------------------------
        public void Show(Form theFormToInvoke, IWin32Window theParent, bool isShown)
        {
            if (isShown)
            {
                // The dialog is created through theFormToInvoke, on its thread when that form
                // requires invoking.
                GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(theFormToInvoke, () => initDialog());
                if ((m_MainDialog != null) && !m_MainDialog.IsDisposed)
                {
                    // Step availability is pushed only while the dialog is not yet visible. Each
                    // SetUpSteps value is enabled as PossibleSetUpSteps says, or disabled when
                    // absent.
                    if (!m_MainDialog.Visible)
                    {
                        foreach (SetUpSteps aStep in Enum.GetValues(typeof(SetUpSteps)))
                        {
                            if (m_Pritalio.PossibleSetUpSteps.ContainsKey(aStep))
                            {
                                m_MainDialog.GaldelioSetAvailabilityOfSetUpStep(aStep, m_Pritalio.PossibleSetUpSteps[aStep]);
                            }
                            else
                            {
                                m_MainDialog.GaldelioSetAvailabilityOfSetUpStep(aStep, false);
                            }
                        }
                        GALDELIO.Core.Utility.UI.ThreadSafeAccess.SafeShow(m_MainDialog, theParent);
                    }
                    // Under the SetUpTool host the dialog becomes the application main form. When
                    // the settings say a camera exists, a camera dialog owned by it is opened and
                    // made the camera view, with DoEvents and short sleeps between the steps.
                    if (m_Pritalio.Host == HostApplication.SetUpTool)
                    {
                        m_Pritalio.ApplicationMainForm = m_MainDialog;
                        m_MainDialog.Refresh();
                        Application.DoEvents();
                        Thread.Sleep(10); Application.DoEvents();
                        if (m_Pritalio.PritalioSettings.Camera.HasCamera == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.Yes)
                        {
                            CameraDialog cameraDialog = new CameraDialog();
                            cameraDialog.Show(m_MainDialog);
                            Application.DoEvents();
                            Thread.Sleep(10); Application.DoEvents();
                            m_Pritalio.Camera.CameraView = cameraDialog;
                            Thread.Sleep(10); Application.DoEvents();
                        }
                    }
                    // Removing before adding keeps exactly one subscription, even when Show is
                    // called many times.
                    m_Pritalio.EventsAndMessages.VacuumTimeExceeded -= m_VacuumTimeExceededHandler;
                    m_Pritalio.EventsAndMessages.VacuumTimeExceeded += m_VacuumTimeExceededHandler;
                    m_MainDialog.GaldelioShowStatusText("Started.");
                    addCurrentProgramVersion();

                }
                else
                {
                    // When no live dialog exists after creation, an error box is shown and the
                    // done event fires.
                    UIHelper.ShowServiceMessageBox(m_Pritalio.ApplicationMainForm, "Dialog not accessible", "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    fireSetUpControllerDone();
                }
                updateView();
                // The camera is shown on the dialog's thread, except for the CircuitPro and
                // BoardMaster hosts.
                if ((m_Pritalio.Host != HostApplication.CircuitPro) &&
                    (m_Pritalio.Host != HostApplication.BoardMaster))
                {
                    GALDELIO.Core.Utility.UI.ThreadSafeAccess.InvokeIfRequired(m_MainDialog, () => showCamera());
                }
                // Marks the set-up dialog as an active operation; fireSetUpControllerDone removes
                // the mark again.
                m_Pritalio.ActiveOperations.Add(ActiveOperation.MachineSetUpDialog);
            }
            else
            {
                if ((m_MainDialog != null) && !m_MainDialog.IsDisposed && m_MainDialog.Visible)
                {
                    // Hide is called through Invoke when the caller is not on the dialog's thread.
                    if (m_MainDialog.InvokeRequired)
                    {
                        GALDELIO.Core.Utility.UI.ThreadSafeAccess.ParameterlessVoidFunctionDelegate invokeDelegate = m_MainDialog.Hide;
                        m_MainDialog.Invoke(invokeDelegate);
                    }
                    else
                    {
                        m_MainDialog.Hide();
                    }
                }
            }
        } // EO Show

        //------------------------------------------------------------------------
        private void addCurrentProgramVersion()
        {
            #region Version and Machinetype
            // Each version query has its own try block, so a failure only replaces that line with
            // a could-not message and the remaining lines still appear.
            try
            {
                Assembly executingAssembly = Assembly.GetEntryAssembly();
                // GetEntryAssembly can return null, for example when the process was started from
                // unmanaged code; then no line is shown.
                if (executingAssembly != null)
                {
                    m_MainDialog.GaldelioShowStatusText(string.Format("Executing assembly: {0} Version: {1}",
                                        executingAssembly.GetName().Name,
                                        executingAssembly.GetName().Version.ToString()));
                }
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText("Could not get version of executing assembly.");
            }

            try
            {
                // The assembly that contains this class is reported as the component dll.
                Assembly callingAssembly = Assembly.GetAssembly(typeof(MachineSetUpController));
                if (callingAssembly != null)
                {
                    m_MainDialog.GaldelioShowStatusText(string.Format("Component dll: {0} Version: {1}",
                                        callingAssembly.GetName().Name,
                                        callingAssembly.GetName().Version.ToString()));
                }
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText("Could not get version of component dll.");
            }

            try
            {
                m_MainDialog.GaldelioShowStatusText(string.Format(" Firmware in machine: {0}", m_Pritalio.DeviceInfo.FirmwareVersion));
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText("Could not get firmware version.");
            }

            try
            {
                string fpgaVersion = string.Empty;
                GALDELIO.Core.Client.IContracts.Enumerations.Result getVersionNumberResult = m_Pritalio.DeviceInfo.GetFpgaVersionNumber(ref fpgaVersion);
                // A failed FPGA query still shows the result code together with whatever string
                // came back.
                if (getVersionNumberResult == GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded)
                {
                    m_MainDialog.GaldelioShowStatusText(string.Format("FPGA Version : {0}", fpgaVersion));
                }
                else
                {
                    m_MainDialog.GaldelioShowStatusText(string.Format("FPGA Version returned : {0}; {1}", getVersionNumberResult, fpgaVersion));
                }
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText("Could not get FPGA Version.");
            }

            try
            {
                string deviceDescription;
                // The description comes back through an out argument and is shown as given.
                m_Pritalio.DeviceInfo.getDeviceDescription(out deviceDescription);
                m_MainDialog.GaldelioShowStatusText(string.Format(" Machine device description: {0}", deviceDescription));
            }
            catch
            {
                m_MainDialog.GaldelioShowStatusText("Could not get machine device description.");
            }
            #endregion
        }

        //------------------------------------------------------------------------
        private void showCamera()
        {
            // Opens the machine's camera dialog with the set-up dialog as parent. Show calls this
            // through InvokeIfRequired, so it runs on the dialog's thread.
            m_Pritalio.Camera.ShowCameraDialog(m_MainDialog, true);
        }

        #endregion Showing and hiding of the dialog
        #endregion Public methods
    } // EO class MachineSetUpController
} // EO namespace
