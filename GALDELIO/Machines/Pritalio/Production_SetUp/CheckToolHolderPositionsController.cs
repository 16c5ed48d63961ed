/*
 * Runs a machine setup step that checks tool holder positions through a tool-exchange stress test
 * shown in a non-modal dialog. The stress test and its configuration are built once, on first call
 * from either executePreShowSteps or startStep. startStep reuses or recreates the dialog, resets
 * both test results, shows the dialog and pushes the current mode to it. Closing the dialog turns
 * the quick-check and full-test results into the step's result and fires the step-done event,
 * while StopStep only flags a running test to stop.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.UI.UserSupport;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Calibration;
using GALDELIO.Machines.Pritalio.IContracts;
using GALDELIO.Machines.Pritalio.ConsecutiveProductionCalibration;
using GALDELIO.Machines.Pritalio.UI;
using GALDELIO.Machines.Pritalio.ToolControlling;

namespace GALDELIO.Machines.Pritalio.Production_SetUp
{
    ///
    /// control step for calibration
    ///
    [System.Runtime.InteropServices.ComVisibleAttribute(false)]
    public class CheckToolHolderPositionsController : SetUpStepController
    {
        #region Constructor

        ///
        /// Initializes a new instance of the <see cref="T:GALDELIO.Machines.Pritalio.Production_SetUp.CheckToolHolderPositionsController"/> class.
        ///
        ///
        /// The pritalio.
        ///

        public CheckToolHolderPositionsController(GALDELIO.Machines.Pritalio.Machine.PritalioController thePritalio)
            : base(thePritalio)
        {
            m_Dialog = null;
            m_StressTest = null;
        }
        #endregion

        #region SetUpStepController abstract method implementation

        public override SetUpSteps StepOfController
        {
            get
            {
                return SetUpSteps.CheckToolHolderPositions;
            }
        }

        protected override void executePreShowSteps()
        {
            initStressTestConfiguration();
        }

        private void initStressTestConfiguration()
        {
            // The null check keeps a configuration the user already edited, so later calls never
            // reset it.
            if (m_StressTest == null && m_Pritalio != null)
            {
                m_StressTest = new ToolExchangeStressTest(m_Pritalio.ToolController);
                // Every tool takes part, with no milling and two in-and-out moves, repeated for
                // five runs.
                m_StressTest.Configuration.NumberOfRuns = 5;
                foreach (ToolExchangeStressTestOneTool aOneTool in m_StressTest.Configuration.StressTestToolInstructions)
                {
                    aOneTool.UseThisToolForTestRun = true;
                    aOneTool.MillOrDrillAfterPickingUp = false;
                    aOneTool.NumberOfMovingInAndOut = 2;
                }
            }
        }

        protected override void startStep(System.Windows.Forms.Form theParentForm)
        {
            try
            {
                // init test configuration
                initStressTestConfiguration();

                // check wether the dialog isn't there or already closed
                if (m_Dialog == null || m_Dialog.IsDisposed)
                {
                    // A dialog is created only when none exists or the previous one was disposed
                    // after closing, so the closed handler is attached once per dialog instance.
                    m_Dialog = new ToolExchangeStressTestDialog(m_StressTest, /*Modal?*/ false);
                    m_Dialog.FormClosed += new FormClosedEventHandler(Dialog_FormClosed);
                }

                // ok show the dialog
                if (m_StressTest != null)
                {
                    // Both results are cleared so that results from an earlier showing cannot
                    // decide the outcome when this dialog closes.
                    m_StressTest.ExecutionResultFullTests = SetUpStepController.ExecutionResult.Unknown;
                    m_StressTest.ExecutionResultQuickCheck = SetUpStepController.ExecutionResult.Unknown;
                }
                base.Show(theParentForm);

                // update view
                updateView();
            }
            catch (Exception ex)
            {
                m_Pritalio.EventsAndMessages.ShowException(m_Dialog, m_Dialog, ex, "Exception in Start Step.");
            }
        }

        private void updateView()
        {
            // check wether the dialog isn't there or already closed
            if (m_Dialog == null || m_Dialog.IsDisposed)
            {
                return;
            }
            m_Dialog.SetControllerMode(this.m_Mode);
        }

        /// <summary>
        /// Quick check Succeeded wins outright. Otherwise any Failed gives Failed, a successful
        /// full test gives Succeeded, and anything else gives Aborted, for example when both
        /// results are still Unknown because the dialog was closed without a test run.
        /// </summary>
        private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // determine lat execution result
            // quick test has priority
            if (m_StressTest.ExecutionResultQuickCheck == SetUpStepController.ExecutionResult.Succeeded)
            {
                m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
            }
            else
            {
                // probably one of the tests or both have failed, predominating this result
                if (m_StressTest.ExecutionResultFullTests == SetUpStepController.ExecutionResult.Failed ||
                    m_StressTest.ExecutionResultQuickCheck == SetUpStepController.ExecutionResult.Failed)
                {
                    m_LastExecutionResult = SetUpStepController.ExecutionResult.Failed;
                }
                else if (m_StressTest.ExecutionResultFullTests == SetUpStepController.ExecutionResult.Succeeded)
                {
                    m_LastExecutionResult = SetUpStepController.ExecutionResult.Succeeded;
                }
                else
                {
                    m_LastExecutionResult = SetUpStepController.ExecutionResult.Aborted;
                }
            }
            // fire done event
            this.fireStepDone();
        }

        protected override Form StepDialog
        {
            get
            {
                return m_Dialog;
            }
        }

        internal override Result StopStep()
        {
            if (m_StressTest != null && m_StressTest.IsCurrentlyExecuting)
            {
                // The flag only asks the running test to stop. The step reports EXECUTED whether
                // or not a test was running.
                m_StressTest.HasOperationBeenStopped = true;
            }
            // and with that the stop is processed for this step.
            return Result.EXECUTED;
        }
        #endregion

        protected ToolExchangeStressTestDialog m_Dialog;
        /// <summary>
        /// The same instance is handed to the dialog and read again by the closed handler, so
        /// results the dialog writes back are visible there.
        /// </summary>
        protected ToolExchangeStressTest m_StressTest;
    }
}
