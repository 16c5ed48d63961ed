using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.SettingsManagement;
using GALDELIO.Pritalio.Machines.UI;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using IdEventArgs = GALDELIO.Core.Utility.EventArgs.IdEventArgs;

namespace GALDELIO.Pritalio.Machines.Calibration
{
    /// <summary>
    /// Stress test controller class
    /// </summary>
    [CLSCompliant(false)]
    internal class MovementStressTestController : SetUpStepController
    {
        public MovementStressTestController(GALDELIO.Pritalio.Machines.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
        }

        #region Members

        //DialogClass
        private MovementStressTestDialog m_Dialog;

        //configuration for the test
        private MovementStressTestConfig m_Config;

        //number of rounds executed by test
        private int m_ExecutedRounds;

        //current operation execuated in current round
        private int m_OperationInCurrentRound;

        //function result of test
        private Result m_FunctionResult;

        // true if test was stopped by user 
        private bool m_HasOperationBeenStopped = false;

        // true if function is not allowed to close dialog
        private bool m_IsCurrentlyExecuting = false;

        // lock for updating the dialog
        private object m_DialogLock = new object();

        //event for updating intern machine dialog to call operations
        public event EventHandler<IdEventArgs> OperationCalled;

        #endregion

        #region Properties

        public override SetUpSteps StepOfController
        {
            get
            {
                return SetUpSteps.MovementStressTest;
            }
        }

        public MovementStressTestConfig Config
        {
            get
            {
                return this.m_Config;
            }

            set
            {
                this.m_Config = value;
            }
        }

        public bool HasOperationBeenStopped
        {
            get
            {
                return this.m_HasOperationBeenStopped;
            }

            set
            {
                this.m_HasOperationBeenStopped = value;
            }
        }

        public bool IsCurrentlyExecuting
        {
            get
            {
                return this.m_IsCurrentlyExecuting;
            }

            set
            {
                this.m_IsCurrentlyExecuting = value;
            }
        }
        #endregion

        #region startStepCpro

        protected override void startStepCpro(Form theParentForm)
        {
        }
        #endregion

        #region startStep

        protected override void startStep(Form theParentForm)
        {
            // Create a new Array, if none is present.
            if (this.m_Config.MillingPolygon == null)
            {
                UIHelper.ShowServiceInfo(this.m_Dialog, Messages.MsgUseDefaultPolygon);
                // An empty polygon is stored so that the dialog can edit it. The milling test
                // still refuses to run with fewer than two points.
                this.m_Config.MillingPolygon = new List<SimplePoint2D>();
            }
            this.Show(theParentForm);
        }
        #endregion

        #region Dialog

        protected override Form StepDialog
        {
            get
            {
                // The dialog is created again on each access if it was closed and disposed.
                this.createDialog();
                return this.m_Dialog;
            }
        }

        /// <summary>
        /// Method to create the dialog
        /// </summary>
        private void createDialog()
        {
            // The event handlers are attached only when a new dialog is created, so they are never
            // attached twice.
            if (this.m_Dialog == null || this.m_Dialog.IsDisposed)
            {
                this.m_Dialog = new MovementStressTestDialog();
                this.m_Dialog.StartStopClicked += this.Dialog_StartStopClicked;
                this.m_Dialog.FormClosing += this.Dialog_FormClosing;
            }
        }

        /// <summary>
        /// Method for closing the dialog window
        /// </summary>
        /// <param name="theSender">Sender</param>
        /// <param name="theEventArgs">Handled event</param>
        private void Dialog_FormClosing(object theSender, FormClosingEventArgs theEventArgs)
        {
            //Stopping currently executing operation
            int timeout = 20;
            // The loop waits at most 20 × 200 ms = 4 s for the test thread to see the stop flag.
            // Closing continues after that even if the test is still running.
            while (this.m_IsCurrentlyExecuting && timeout > 0)
            {
                this.m_HasOperationBeenStopped = true;
                System.Threading.Thread.Sleep(200);
                timeout--;
            }
            // fires step done, so that controller will automatically proceed with next step
            this.fireStepDone();
        }

        /// <summary>
        /// Row for executing pre show step. (Gets called within show() function).
        /// </summary>
        protected override void executePreShowSteps()
        {
            //core call to create dialog
            createDialog();

            //Update dialog with data from config
            updateView();
        }
        #endregion Dialog

        #region updateView

        /// <summary>
        /// Used by internal machine dialog to execute a operation
        /// </summary>
        /// <param name="theCommand">machine command to execute</param>
        private void fireOperationCalled(CommonMachineCommands theCommand)
        {
            // The handler runs on the test thread, not the UI thread.
            if (this.OperationCalled != null)
            {
                this.OperationCalled(this, new IdEventArgs(((int)theCommand)));
            }
        }

        /// <summary>
        /// Updates the dialog with the current status of the test
        /// </summary>
        private void updateView()
        {
            // The view is updated both from the background test thread and from the UI thread. The
            // lock keeps the status text and flags of one update together.
            lock (m_DialogLock)
            {
                if (this.m_Dialog == null || this.m_Dialog.IsDisposed)
                {
                    return;
                }

                this.m_Dialog.Config = this.m_Config;

                string outputInfo;
                if (this.m_IsCurrentlyExecuting)
                {
                    outputInfo = Messages.StressTestInitializationString + Environment.NewLine;
                    outputInfo += string.Format(
                        Messages.CurrentlyRunning,
                        this.m_ExecutedRounds,
                        this.m_OperationInCurrentRound,
                        Environment.NewLine);
                    // Only show something, if the list is not empty.
                    if (this.m_Config.Instructions.Count > 0)
                    {
                        // The previous step is shown only once at least one instruction has run.
                        // Round 0, operation 0 has no predecessor.
                        if (this.m_ExecutedRounds >= 1 || this.m_OperationInCurrentRound >= 1)
                        {
                            // previous instruction, the last one of the list at the start of a round
                            int previousInstruction = this.m_OperationInCurrentRound - 1;
                            if (previousInstruction < 0 || previousInstruction > this.m_Config.Instructions.Count - 1)
                            {
                                previousInstruction = this.m_Config.Instructions.Count - 1;
                            }
                            outputInfo += string.Format(
                                Messages.PreviousStep,
                                this.m_Config.Instructions[previousInstruction],
                                Environment.NewLine);
                        }
                        outputInfo += string.Format(
                            Messages.NextInstruction, 
                            this.m_Config.Instructions[Math.Min(this.m_Config.Instructions.Count - 1, Math.Max(0, this.m_OperationInCurrentRound))], 
                            Environment.NewLine);
                    }
                }
                else
                {
                    outputInfo = Messages.StressTestIdleString + Environment.NewLine;
                    outputInfo += string.Format(
                        Messages.LastExecutedStep,
                        this.m_ExecutedRounds,
                        this.m_OperationInCurrentRound,
                        Environment.NewLine);
                }

                if (this.m_HasOperationBeenStopped)
                {
                    outputInfo += Messages.StatusStopped;
                }
                else
                {
                    outputInfo += Messages.StatusRunning;
                }

                m_Dialog.StatusText = outputInfo;
                m_Dialog.CurrentlyExecuting = this.m_IsCurrentlyExecuting;
            }
        }
        #endregion updateView

        #region Button Events

        /// <summary>
        /// Start stop buttton to start or stop the execution
        /// </summary>
        /// <param name="sender">Sender</param>
        /// <param name="e">Event</param>
        private void Dialog_StartStopClicked(object sender, EventArgs e)
        {
            if (this.m_IsCurrentlyExecuting)
            {
                // This only sets the flag. Each loop checks it between instructions or polygon
                // points, so the current step still finishes.
                this.m_HasOperationBeenStopped = true;
                this.updateView();
            }
            else
            {
                // The test runs on a thread-pool thread through a delegate BeginInvoke, so the
                // dialog stays responsive. The callback calls EndInvoke only to observe an
                // exception; the returned Result is not read here.
                Func<Result> execute = new Func<Result>(this.RunScenario);
                execute.BeginInvoke(theAsyncResult =>
                {
                    try
                    {
                        execute.EndInvoke(theAsyncResult);
                    }
                    catch (Exception ex)
                    {
                        this.m_IsCurrentlyExecuting = false;
                        this.updateView();
                        UIHelper.ShowServiceInfo(this.m_Dialog, ex.Message);
                    }
                }, null);
                // At this point the background thread may not have set m_IsCurrentlyExecuting yet.
                // The view can therefore still show the idle state.
                this.updateView();
            }
        }
        #endregion Button Events

        #region protected

        /// <summary>
        /// Method to stop the currently executed movement stress test
        /// </summary>
        /// <returns>result from stopping the currently running stress test</returns>
        internal override Result StopStep()
        {
            // A stop requested while nothing is running is ignored. Otherwise the flag would carry
            // over, but initStatusVariables clears it at the next start anyway.
            if (m_IsCurrentlyExecuting)
            {
                m_HasOperationBeenStopped = true;
            }
            return Result.OK;
        }

        #endregion
        
        #region StressTest_Methods

        /// <summary>
        /// Initializes status variables for the stress test to default values
        /// </summary>
        private void initStatusVariables()
        {
            this.m_FunctionResult = Result.OK;
            this.m_HasOperationBeenStopped = false;
            this.m_IsCurrentlyExecuting = false;
            this.m_ExecutedRounds = 0;
            this.m_OperationInCurrentRound = 0;
        }

        /// <summary>
        /// This method runs the currently selected stress test
        /// </summary>
        /// <returns>true, if stress test was completed without errors</returns>
        public Result RunScenario()
        {
            ProcessingMode previousProcessingMode = this.Pritalio.ProcessingMode;

            // A second call during a run returns Busy. It still falls through to the common
            // cleanup below, which resets the mode and the executing flag.
            if (this.m_IsCurrentlyExecuting)
            {
                this.m_FunctionResult = Result.Busy;
            }
            else
            {
                // Counters and the stop flag are reset before the executing flag is set. The
                // dialog therefore never shows running state with stale counts.
                this.initStatusVariables();
                this.m_IsCurrentlyExecuting = true;
                this.updateView();

                if (this.m_Config.SwitchOffCamera)
                {
                    this.Pritalio.Camera.CloseCamera();
                }
                MovementStressTestConfig.MovementStressTestType type = this.m_Config.StressTestType;

                switch (type)
                {
                    case MovementStressTestConfig.MovementStressTestType.Movement:
                        {
                            executeMovementStressTest();
                            break;
                        }
                    case MovementStressTestConfig.MovementStressTestType.Milling:
                        {
                            executeMillingStressTest();
                            break;
                        }
                    default:
                        {
                            UIHelper.ShowServiceInfo(this.m_Dialog, Messages.StressTestPostInitializationString);
                            break;
                        }
                }

                this.updateView();
                // The processing mode is restored even if the test ended early. Both tests leave
                // the machine in Manual or Automatic mode.
                this.Pritalio.ProcessingMode = previousProcessingMode;
                this.m_IsCurrentlyExecuting = false;

                if (this.m_Config.SwitchOffCamera)
                {
                    // The camera is reopened only if it was closed for this run.
                    this.Pritalio.Camera.ShowCameraDialog(this.Pritalio.MainApplicationForm, true);
                }
            }

            // The same mode restore and flag reset are repeated here, so the Busy path also ends
            // in this state.
            this.updateView();
            this.Pritalio.ProcessingMode = previousProcessingMode;
            this.m_IsCurrentlyExecuting = false;
            this.updateView();
            return this.m_FunctionResult;
        }

        /// <summary>
        /// This method runs the Movement Stress Test, moves the Drill along a specified instruction-set
        /// </summary>
        private void executeMovementStressTest()
        {
            // m_FunctionResult is never changed inside this loop, so only the round count and the
            // stop flag can end the test. An empty Instructions list runs nothing.
            if (this.m_Config.Instructions.Count == 0)
            {
                return;
            }
            while (this.m_ExecutedRounds < m_Config.NumberOfRounds && (!this.m_HasOperationBeenStopped) && (this.m_FunctionResult == Result.OK))
            {
                this.m_OperationInCurrentRound = 0;

                // Operations may be repeated
                while (true)
                {
                    // the last instruction of a round is executed in automatic mode, all others in manual mode
                    if (this.m_OperationInCurrentRound < this.m_Config.Instructions.Count - 1)
                    {
                        this.Pritalio.ProcessingMode = ProcessingMode.Manual;
                    }
                    else
                    {
                        this.Pritalio.ProcessingMode = ProcessingMode.Automatic;
                    }

                    // Undefined entries are skipped, but they still use up their place in the
                    // round and still refresh the view.
                    if (this.m_Config.Instructions[this.m_OperationInCurrentRound] != CommonMachineCommands.Unknown)
                    {
                        this.fireOperationCalled(this.m_Config.Instructions[this.m_OperationInCurrentRound]);
                    }
                    this.updateView();

                    // stop loop at the end of the round or as soon as the stress test is terminated
                    if ((this.m_OperationInCurrentRound >= this.m_Config.Instructions.Count - 1) || (this.m_HasOperationBeenStopped))
                    {
                        break;
                    }
                    this.m_OperationInCurrentRound++;
                }

                if ((this.m_FunctionResult != Result.OK) || (this.m_HasOperationBeenStopped))
                {
                    break;
                }
                this.m_ExecutedRounds++;
            }
        }

        /// <summary>
        /// This method runs the Milling Stress Test, milling with the selected tool along a specified polygon
        /// </summary>
        private void executeMillingStressTest()
        {
            // Only a milling tool may be used
            if (!ToolTypeExtensions.IsMillingTool(this.Pritalio.Pen.CurrentToolType))
            {
                UIHelper.ShowServiceInfo(this.m_Dialog, Messages.MsgNoMillingTool);
                return;
            }

            // At least two points are needed to move along a path. A list with one point would
            // only be the start position.
            if (this.m_Config.MillingPolygon == null || this.m_Config.MillingPolygon.Count < 2)
            {
                UIHelper.ShowServiceInfo(this.m_Dialog, Messages.MsgNoPolySettings);
                return;
            }

            // Moves Z-Axis to save height
            this.m_FunctionResult = this.Pritalio.ZAxis.MoveAbsZ(0.0);
            if (this.m_FunctionResult != Result.OK)
            {
                string ZAxisFailed = string.Format(Messages.MillPolyResultError, this.m_FunctionResult);
                this.m_HasOperationBeenStopped = true;
                UIHelper.ShowServiceInfo(this.m_Dialog, ZAxisFailed);
                return;
            }

            // Moves to initial position (first point in polygon)
            this.m_FunctionResult = this.Pritalio.Movement.MoveAbs(this.m_Config.MillingPolygon[0]);
            if (this.m_FunctionResult != Result.OK)
            {
                string StartPositionFailed = string.Format(Messages.StartPos, this.m_FunctionResult);
                this.m_HasOperationBeenStopped = true;
                UIHelper.ShowServiceInfo(this.m_Dialog, StartPositionFailed);
                return;
            }

            // Starts Spindle motor
            long rotation = this.Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm;
            this.m_FunctionResult = this.Pritalio.SpindleMotor.SetRotation(rotation);
            if (this.m_FunctionResult != Result.OK)
            {
                string StartSpindleMotorFailed = string.Format(Messages.SpindleMotorStartError, this.m_FunctionResult);
                this.m_HasOperationBeenStopped = true;
                UIHelper.ShowServiceInfo(this.m_Dialog, StartSpindleMotorFailed);
                return;
            }

            // Switches on the vacuum - an aborted request does not stop the test
            this.m_FunctionResult = this.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
            // An Aborted vacuum request is accepted and the test continues. Any other failure
            // stops the test.
            if (this.m_FunctionResult != Result.OK && this.m_FunctionResult != Result.Aborted)
            {
                string VacuumFailed = string.Format(Messages.VacuumStartError, this.m_FunctionResult);
                this.m_HasOperationBeenStopped = true;
                this.Pritalio.SpindleMotor.SwitchOff(false, true);
                UIHelper.ShowServiceInfo(this.m_Dialog, VacuumFailed);
                return;
            }

            // Opens Pen at the start position
            this.m_FunctionResult = this.Pritalio.Pen.SetPenState(PenState.Down);
            if (this.m_FunctionResult != Result.OK)
            {
                string PenOpenFailed = string.Format(Messages.PenOpenFailed, this.m_FunctionResult);
                this.m_HasOperationBeenStopped = true;
                this.Pritalio.SpindleMotor.SwitchOff(false, true);
                UIHelper.ShowServiceInfo(this.m_Dialog, PenOpenFailed);
                return;
            }

            // From this point the spindle runs and the pen is down. The finally block below must
            // always return the machine to a safe state.
            try
            {
                this.m_ExecutedRounds = 0;
                this.m_HasOperationBeenStopped = false;
                // The result is reset because the vacuum step may have left Aborted here, which
                // would otherwise prevent the loop from starting.
                this.m_FunctionResult = Result.OK;

                // main loop for executing test
                while (this.m_ExecutedRounds < this.m_Config.NumberOfRounds && (!this.m_HasOperationBeenStopped) && (this.m_FunctionResult == Result.OK))
                {
                    this.updateView();
                    this.m_OperationInCurrentRound = 0;

                    while (true)
                    {
                        this.updateView();
                        this.Pritalio.ProcessingMode = ProcessingMode.Manual;

                        // Each round visits every polygon point in order from index 0. The first
                        // point was already reached before the loop starts, so each round begins
                        // by moving to the point where the previous round ended.
                        Point2D newPosition = this.m_Config.MillingPolygon[this.m_OperationInCurrentRound];
                        if (newPosition != null)
                        {
                            this.m_FunctionResult = this.Pritalio.Movement.MoveAbs(newPosition);
                            if (this.m_FunctionResult != Result.OK)
                            {
                                string MillingFailedMessage = string.Format(
                                    Messages.MillingCurrentlyNavigating,
                                    this.m_ExecutedRounds,
                                    this.m_OperationInCurrentRound,
                                    this.m_Config.MillingPolygon[this.m_OperationInCurrentRound],
                                    this.m_FunctionResult);
                                this.m_HasOperationBeenStopped = true;
                                UIHelper.ShowServiceInfo(this.m_Dialog, MillingFailedMessage);
                            }
                        }
                        else
                        {
                            // A null point is reported and skipped, and the round continues with
                            // the next point.
                            UIHelper.ShowServiceInfo(this.m_Dialog, Messages.MillingDetectedZeroPosition);
                        }

                        if ((this.m_OperationInCurrentRound >= this.m_Config.MillingPolygon.Count - 1) || (this.m_HasOperationBeenStopped))
                        {
                            break;
                        }
                        this.m_OperationInCurrentRound++;
                    }

                    if ((this.m_HasOperationBeenStopped) || (this.m_FunctionResult != Result.OK))
                    {
                        break;
                    }
                    this.m_ExecutedRounds++;
                }
            }
            finally
            {
                // Terminate the milling test: synchronize the machine, lift the pen, switch off spindle and vacuum and move Z to save height
                this.m_FunctionResult = this.Pritalio.SynchronizeMachine();
                this.updateView();

                this.m_FunctionResult = this.Pritalio.Pen.SetPenState(PenState.Up);
                // The spindle is switched off only after the pen is up.
                this.m_FunctionResult = this.Pritalio.SpindleMotor.SwitchOff(false, true);
                this.m_FunctionResult = this.Pritalio.ZAxis.MoveAbsZ(0.0);
            }
        }
        #endregion
    }
}
