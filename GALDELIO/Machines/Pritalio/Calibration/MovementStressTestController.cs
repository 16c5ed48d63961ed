using System;
using System.Collections.Generic;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.Machine;
using GALDELIO.Machines.Pritalio.UI;
using System.Windows.Forms;

namespace GALDELIO.Machines.Pritalio.Calibration
{
    using Common = GALDELIO.Core.Client.IContracts.Enumerations;

    /// <summary>
    /// The Controller for the movement stress test
    /// </summary>
    class MovementStressTestController : SetUpStepController
    {
        #region Properties
        /// <summary>
        /// the step this controller runs in
        /// </summary>
        public override SetUpSteps StepOfController
        {
            get
            {
                return SetUpSteps.MovementStressTest;
            }
        }


        #endregion
        #region Variables

        #region RunVariables
        /// <summary>
        /// The number of rounds the Stress test has alreay executed
        /// </summary>
        private int m_ExecutedRounds;
        /// <summary>
        /// The zero based index of where the currently executed operation is in the list of operations
        /// </summary>
        private int m_OperationInCurrentRound;
        /// <summary>
        /// hold's the result for the Execution e.g. if all is Result.OK, until some error skews up the whole thing
        /// then the error will be remembered here
        /// </summary>
        private Common.Result m_FunctionResult;
        #endregion
        #region Dialog / UI
        /// <summary>
        /// The Dialog which is shown to the user while executing the test
        /// </summary>
        private MovementStressTestDialog m_Dialog;
        /// <summary>
        /// Variable to transfer the settings for the test from the UI to the control
        /// Warning, assigning this attribute with a new Config object will cause the variables
        /// to lose its UI connection, so better don't do this ;-)
        /// </summary>
        private MovementStressTestConfig m_Config;
        /// <summary>
        /// Boolean which is used to have the operation be aborted by the user
        /// </summary>
        private bool m_HasOperationBeenStopped;
        /// <summary>
        /// Boolean which shows the state of the executed operation
        /// </summary>
        private bool m_IsCurrentlyExecuting;
        /// <summary>
        /// Lock guarding the access to the dialog
        /// </summary>
        private object m_DialogLock;
        #endregion
        #endregion
        #region Events
        /// <summary>
        /// Raised when an operation of the stress test is to be executed
        /// </summary>
        public event EventHandler<GALDELIO.Core.Utility.EventArgs.IdEventArgs> OperationCalled;
        #endregion
        #region Getter / Setter
        /// <summary>
        /// Getter / Setter for the configuration options used in the Stress test
        /// </summary>
        public MovementStressTestConfig Config
        {
            // The dialog is bound to this object in updateView, so replacing it through the setter
            // changes what the dialog edits on the next update.
            get { return m_Config; }
            set { m_Config = value; }
        }
        /// <summary>
        /// whether the User has demanded the operation to stop
        /// </summary>
        public bool HasOperationBeenStopped
        {
            get { return m_HasOperationBeenStopped; }
            set { m_HasOperationBeenStopped = value; }
        }

        /// <summary>
        /// if the operation is currently being executed
        /// </summary>
        public bool IsCurrentlyExecuting
        {
            get { return m_IsCurrentlyExecuting; }
            set { m_IsCurrentlyExecuting = value; }
        }
        #endregion

        #region controller methods
        /// <summary>
        /// Method starting the stress test step
        /// </summary>
        /// <param name="theParentForm">the form which is currently shown to the user, used to center popups</param>
        protected override void startStep(Form theParentForm)
        {
            //if there is no milling polygon, inform the user and use an empty one
            if (m_Config.MillingPolygon == null)
            {
                // A missing polygon is reported but not fatal; an empty list makes the milling
                // test stop later with its "not enough points" message.
                UIHelper.ShowServiceInfo(m_Dialog, "Something went wrong");
                //do it nevertheless...
                m_Config.MillingPolygon = new List<SimplePoint2D>();
            }

            //show the dialog (nonmodal)
            this.Show(theParentForm);
        }

        /// <summary>
        /// The dialog of this step, created if needed
        /// </summary>
        protected override System.Windows.Forms.Form StepDialog
        {
            get 
            {
                createDialog();
                return m_Dialog;
            }
        }

        /// <summary>
        /// creates the dialog if it does not exist or has been disposed
        /// </summary>
        private void createDialog()
        {
            //create dialog
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                m_Dialog = new MovementStressTestDialog();

                m_Dialog.StartStopClicked += new EventHandler<EventArgs>(Dialog_StartStopClicked);
                m_Dialog.FormClosing += new FormClosingEventHandler(Dialog_FormClosing);
            }
        }

        /// <summary>
        /// Handles the dialog's Form Closing event, stops a running test and finishes the step
        /// </summary>
        /// <param name="theSender">the object triggering the event</param>
        /// <param name="theEventArgs">the arguments of the event</param>
        private void Dialog_FormClosing(object theSender, FormClosingEventArgs theEventArgs)
        {
            // Requests a stop and waits up to 20 x 200 ms = 4 s for the background run to finish.
            // This blocks the UI thread; the step is then reported done whether or not the run has
            // ended.
            for (int i = 20; m_IsCurrentlyExecuting && i > 0; --i)
            {
                m_HasOperationBeenStopped = true;
                System.Threading.Thread.Sleep(200);
            }
         

            //The dialog is being closed, notify that the step is done
            fireStepDone();
        }
        /// <summary>
        /// Executes before the dialog is shown
        /// </summary>
        protected override void executePreShowSteps()
        {
            createDialog();
            updateView();
        }

        /// <summary>
        /// Fires the OperationCalled Event
        /// </summary>
        /// <param name="theCommand">the command to be transfered in the event args</param>
        private void fireOperationCalled(CommonMachineCommands theCommand)
        {
            if (OperationCalled != null)
            {
                OperationCalled(this, new GALDELIO.Core.Utility.EventArgs.IdEventArgs((int)theCommand));
            }
        }
        /// <summary>
        /// Updates the Dialog
        /// </summary>
        private void updateView()
        {
            #region Thread Safe Dialog Access
            // The background run and the UI thread both call this method, so the dialog is
            // accessed under the lock; a missing or disposed dialog is skipped.
            lock (m_DialogLock)
            {
                if (m_Dialog == null || m_Dialog.IsDisposed)
                {
                    return;
                }

                m_Dialog.Config = m_Config;

                String statusText;
                if (m_IsCurrentlyExecuting)
                {
                    statusText = "Execution running." + Environment.NewLine;
                    statusText += String.Format("Current round: {0} Operation: {1}{2}", m_ExecutedRounds, m_OperationInCurrentRound, Environment.NewLine);
                    if (m_Config.Instructions.Count > 0)
                    {
                        // Worked example with 3 instructions: operation 2 shows instruction 1 as
                        // the last one, and operation 0 in round 1 wraps to instruction 2. Nothing
                        // is shown before the first operation of round 0.
                        if (m_ExecutedRounds >= 1 || m_OperationInCurrentRound >= 1)
                        {
                            //always show last operation, so add -1 if needed (when operation is 0 and rounds >0) or set to last op
                            int index = m_OperationInCurrentRound - 1;
                            if (index < 0 || index > m_Config.Instructions.Count - 1)
                            {
                                index = m_Config.Instructions.Count - 1;
                            }
                            statusText += String.Format("Last Operation: {0}{1}", m_Config.Instructions[index], Environment.NewLine);
                        }
                    }
                    if (m_Config.Instructions.Count > 0)
                    {
                        // The next index is clamped to 0..Count-1, so a stale counter can never
                        // index past the list.
                        statusText += String.Format("Next Operation: {0}{1}", m_Config.Instructions[Math.Min(m_Config.Instructions.Count - 1, Math.Max(0, m_OperationInCurrentRound))], Environment.NewLine);
                    }
                }
                else
                {
                    statusText = "Execution not running." + Environment.NewLine;
                    statusText += String.Format("Last Execution ended in round: {0} Operation: {1}{2}", m_ExecutedRounds, m_OperationInCurrentRound, Environment.NewLine);
                }

                if (m_HasOperationBeenStopped)
                {
                    statusText += "Operation has been aborted.";
                }
                else
                {
                    statusText += "Operation has not been aborted.";
                }

                m_Dialog.StatusText = statusText;
                m_Dialog.CurrentlyExecuting = m_IsCurrentlyExecuting;
            }
            #endregion
        }

        /// <summary>
        /// Dialog has been requested to start / stop
        /// </summary>
        /// <param name="sender">sender of the event</param>
        /// <param name="e">event arguments</param>
        private void Dialog_StartStopClicked(object sender, EventArgs e)
        {
            if (m_IsCurrentlyExecuting)
            {
                // A running test is only flagged to stop; the loops check this flag between
                // operations, so the current move still finishes.
                m_HasOperationBeenStopped = true;
            }
            else
            {
                //start another thread doing the operations
                UIHelper.ParameterlessResultFunctionDelegate execution = new UIHelper.ParameterlessResultFunctionDelegate(RunScenario);
                // The scenario runs on a thread-pool thread through the delegate's BeginInvoke,
                // keeping the dialog responsive. The result is never collected with EndInvoke.
                execution.BeginInvoke(null, null);
            }
            updateView();
        }
        /// <summary>
        /// Stops the step
        /// </summary>
        /// <returns></returns>
        internal override Common.Result StopStep()
        {
            if (m_IsCurrentlyExecuting)
            {
                m_HasOperationBeenStopped = true;
            }
            return Common.Result.OK;
        }
        #endregion

        #region c'tor / d'tor

        /// <summary>
        /// Constructor
        /// </summary>
        public MovementStressTestController(PritalioController thePritalio)
            : base(thePritalio)
        {
            m_DialogLock = new object();
            m_Config = new MovementStressTestConfig();
            m_Dialog = null;
            this.initStatusVariables();
        }
        #endregion
        /// <summary>
        /// initialize all variables which are used to show the status / result of the ongoing/last operation
        /// will be a method which is called before execution of a new scenario
        /// </summary>
        private void initStatusVariables()
        {
            m_ExecutedRounds = 0;
            m_FunctionResult = Common.Result.OK;
            m_HasOperationBeenStopped = false;
            m_IsCurrentlyExecuting = false;
            m_OperationInCurrentRound = 0;
        }

        #region test operations methods
        /// <summary>
        /// Executes the Scenario with the current Config
        /// Note: The Config must already been initialized
        /// </summary>
        /// <returns>the result of the execution</returns>
        public Common.Result RunScenario()
        {
            // The processing mode is saved because both test loops switch it, and it must be
            // restored afterwards.
            ProcessingMode oldMode = m_Pritalio.ProcessingMode;

            if (m_IsCurrentlyExecuting)
            {
                // A second concurrent start only records EXECUTION_BLOCKED. The shared cleanup
                // below still resets m_IsCurrentlyExecuting and the processing mode for the run
                // already in progress.
                m_FunctionResult = Common.Result.EXECUTION_BLOCKED;
            }
            else
            {
                //reset vars for new execution
                initStatusVariables();

                //execute
                m_IsCurrentlyExecuting = true;
                // The running state is published before the camera and machine calls, so the
                // dialog shows the test as running.
                updateView();
                if (m_Config.SwitchOffCamera)
                {
                    m_Pritalio.Camera.CloseCamera();
                }
                switch (m_Config.StressTestType)
                {
                    case MovementStressTestConfig.MovementStressTestType.Movement:
                        executeMovementStressTest();
                        break;
                    case MovementStressTestConfig.MovementStressTestType.Milling:
                        executeMillingStressTest();
                        break;
                    default:
                        GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, "Stress Test Type unknown.");
                        break;
                }

                updateView();
                m_Pritalio.ProcessingMode = oldMode;
                m_IsCurrentlyExecuting = false;
                if (m_Config.SwitchOffCamera)
                {
                    // The camera is reopened only when this run closed it.
                    m_Pritalio.Camera.ShowCameraDialog(m_Pritalio.ApplicationMainForm, true);
                }
            }
            // The state is restored again on both paths, so the EXECUTION_BLOCKED path also ends
            // with the mode restored and the running flag cleared.
            updateView();
            m_Pritalio.ProcessingMode = oldMode;
            m_IsCurrentlyExecuting = false;
            updateView();
            return m_FunctionResult;
        }

        /// <summary>
        /// Executes the Stress test in Milling Mode
        /// </summary>
        private void executeMillingStressTest()
        {
            // The test spins the spindle and lowers the pen, so a milling tool is required.
            // Without one the test ends here with m_FunctionResult still OK.
            if (!m_Pritalio.Pen.CurrentToolType.IsMillingTool())
            {
                GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, "No milling tool loaded");
                return;
            }

            // At least two points are needed to mill a path between them.
            if (m_Config.MillingPolygon == null || m_Config.MillingPolygon.Count < 2)
            {
                GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, "Not enough points for milling polygon defined.");
                return;
            }

            //ZAxis Up
            m_FunctionResult = m_Pritalio.ZAxis.MoveAbsZ(0);
            if (m_FunctionResult != Common.Result.OK)
            {
                string message = String.Format("MoveAbsZ at start returned {0}", m_FunctionResult);
                m_HasOperationBeenStopped = true;
                GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, message);
                return;
            }

            //Drive To Start
            m_FunctionResult = m_Pritalio.Movement.MoveAbs((GALDELIO.Core.Utility.Point2D)m_Config.MillingPolygon[0]);
            if (m_FunctionResult != Common.Result.OK)
            {
                string message = String.Format("Move to start returned {0}", m_FunctionResult);
                m_HasOperationBeenStopped = true;
                GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, message);
                return;
            }
            m_FunctionResult = m_Pritalio.SpindleMotor.SetRotation(m_Pritalio.PritalioSettings.DefaultRotationForCurrentTool_rpm);
            if (m_FunctionResult != Common.Result.OK)
            {
                string message = String.Format("Switching on motor returned {0}", m_FunctionResult);
                m_HasOperationBeenStopped = true;
                GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, message);
                return;
            }
            m_FunctionResult = m_Pritalio.VacuumCleaner.SetVacuumStatus(GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.ON);
            // NOT_SUPPORTED is accepted so machines without a vacuum cleaner can still run the
            // test.
            if (m_FunctionResult != Common.Result.OK && m_FunctionResult != Common.Result.NOT_SUPPORTED)
            {
                string message = String.Format("Switching on Vacuum returned {0}", m_FunctionResult);
                m_HasOperationBeenStopped = true;
                GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, message);
                return;
            }
            m_FunctionResult = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.DOWN);
            if (m_FunctionResult != Common.Result.OK)
            {
                string message = String.Format("Pen Down returned {0}", m_FunctionResult);
                m_HasOperationBeenStopped = true;
                GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, message);
                return;
            }
            try
            {
                //execute
                m_ExecutedRounds = 0;
                m_HasOperationBeenStopped = false;
                m_FunctionResult = Common.Result.OK;
                while (m_ExecutedRounds < m_Config.NumberOfRounds && (!m_HasOperationBeenStopped) && m_FunctionResult == Common.Result.OK)
                {
                    updateView();
                    m_OperationInCurrentRound = 0;
                    while (true)
                    {
                        updateView();
                        // Moves are queued asynchronously for continuous motion; errors may
                        // therefore only appear at the wait in the finally block.
                        m_Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;
                        GALDELIO.Core.Utility.Point2D currentOp = m_Config.MillingPolygon[m_OperationInCurrentRound];
                        // A null point is reported and skipped, and the round goes on with the
                        // next point.
                        if (currentOp != null)
                        {
                            m_FunctionResult = m_Pritalio.Movement.MoveAbs(currentOp);
                            if (m_FunctionResult != Common.Result.OK)
                            {
                                String message = String.Format("Error in round {0} Operation {1}, Moving to pos {2} returned {3}", m_ExecutedRounds, m_OperationInCurrentRound, m_Config.MillingPolygon[m_OperationInCurrentRound], m_FunctionResult);
                                m_HasOperationBeenStopped = true;
                                GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, message);
                            }
                        }
                        else
                        {
                            GALDELIO.Machines.Pritalio.UI.UIHelper.ShowServiceInfo(m_Dialog, "Current Operation null.");
                        }

                        // One round visits every polygon point once, from index 0 to Count-1; the
                        // next round starts again at point 0.
                        if (m_OperationInCurrentRound >= m_Config.MillingPolygon.Count - 1 || m_HasOperationBeenStopped)
                        {
                            break;
                        }
                        else
                        {
                            m_OperationInCurrentRound++;
                        }
                    }
                    if (m_HasOperationBeenStopped || m_FunctionResult != Common.Result.OK) break;
                    ++m_ExecutedRounds;
                }
            }
            finally
            {
                // All queued asynchronous moves must finish before the pen is raised and the
                // spindle switched off. Each later call overwrites m_FunctionResult, so the result
                // of the last Z move is what is returned.
                m_FunctionResult = MotionIOConstants.ConvertMotionIOReturnValue(m_Pritalio.MotionIO.WaitExecutionFinished(int.MaxValue));
                updateView();
                m_FunctionResult = m_Pritalio.Pen.SetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.UP);
                m_FunctionResult = m_Pritalio.SpindleMotor.SwitchOff(false, true);
                m_FunctionResult = m_Pritalio.ZAxis.MoveAbsZ(0);
            }
        }

        /// <summary>
        /// Executes the Stress test in Movement only mode
        /// </summary>
        private void executeMovementStressTest()
        {
            while (m_ExecutedRounds < m_Config.NumberOfRounds && (!m_HasOperationBeenStopped) && m_FunctionResult == Common.Result.OK && m_Config.Instructions.Count > 0)
            {
                m_OperationInCurrentRound = 0;
                while (true)
                {
                    // Only the last instruction of a round runs synchronously, so each round's
                    // queued moves complete before the next round begins.
                    if (m_OperationInCurrentRound >= m_Config.Instructions.Count - 1)
                    {
                        m_Pritalio.ProcessingMode = ProcessingMode.SYNCHRONOUS;
                    }
                    else
                    {
                        m_Pritalio.ProcessingMode = ProcessingMode.ASYNCHRONOUS;
                    }
                    // An instruction with value 0 is skipped but still counts as an operation.
                    if (m_Config.Instructions[m_OperationInCurrentRound] != 0)
                    {
                        fireOperationCalled(m_Config.Instructions[m_OperationInCurrentRound]);
                    }
                    updateView();

                    if (m_OperationInCurrentRound >= m_Config.Instructions.Count - 1 || m_HasOperationBeenStopped)
                    {
                        break;
                    }
                    else
                    {
                        m_OperationInCurrentRound++;
                    }
                }
                if (m_HasOperationBeenStopped) break;
                // Nothing in this loop sets m_FunctionResult, so it stays at the OK set by
                // initStatusVariables unless an OperationCalled handler changes it elsewhere.
                if (m_FunctionResult != Common.Result.OK) return;
                ++m_ExecutedRounds;
            }
        }
        #endregion
    }
}
