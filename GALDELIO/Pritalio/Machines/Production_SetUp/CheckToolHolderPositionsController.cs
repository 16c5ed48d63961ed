using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines;
using DeviceError;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Pritalio.Machines.ToolControlling;

namespace GALDELIO.Pritalio.Machines.Production_SetUp
{
	#region Check toolholder position controller

	/// <summary>
	/// This class controls the functionality of the set up step "Check positions of tool holder".
	/// </summary>
	[ComVisible(false)]
	public class CheckToolHolderPositionsController
		:SetUpStepController
	{
		#region Data members

		protected ToolExchangeStressTestDialog m_Dialog = null;
		protected ToolExchangeStressTest m_StressTest = null;

		#endregion

		public CheckToolHolderPositionsController(PritalioController thePritalio)
			: base(thePritalio)
		{
		}

		#region Public Properties

		/// <summary>
		/// Returns the set up step that this instance represents.
		/// </summary>
		public override SetUpSteps StepOfController
		{
			get { return SetUpSteps.CheckToolHolderPositions; }
		}

		#endregion

		#region Control Methods

		protected override void executePreShowSteps()
		{
			initStressTestConfiguration();
		}

		private void initStressTestConfiguration()
		{
			// Called from both the pre-show steps and startStep, so the test and its five runs are
			// set up only once.
			if (null != m_StressTest)
			 { return; } // The stress test has already been prepared
			// Without a machine no test is made and m_StressTest stays null, so later
			// code checks for null.
			if (null == m_Pritalio)
			 { return; }
			m_StressTest = new ToolExchangeStressTest(m_Pritalio.ToolController);
			m_StressTest.Configuration.NumberOfRuns = 5;		// Run this test 5 times.
			// Prepare tools for the stress test that shall run
			foreach (ToolExchangeStressTestOneTool oneCurrentToolInStressTest in m_StressTest.Configuration.StressTestToolInstructions)
			{
				// Each tool is exchanged and moved in and out twice per run without milling or
				// drilling.
				oneCurrentToolInStressTest.UseThisToolForTestRun = true;
				oneCurrentToolInStressTest.MillOrDrillAfterPickingUp = false;
				oneCurrentToolInStressTest.NumberOfMovingInAndOut = 2;
			}
		}

		protected override void startStepCpro(Form theParentForm)
		{
			// Nothing to do here, no CPro file required.
			return;
		}
		/// <summary>
		/// Executes the step. This method ensures that the dialog is shown.
		/// </summary>
		/// <param name="theParentForm"></param>
		protected override void startStep(Form theParentForm)
		{
			try
			{
				initStressTestConfiguration();
				// A closed dialog is disposed, so a new one is made and hooked to the close
				// handler; an existing open dialog keeps its single handler.
				if (null == m_Dialog || m_Dialog.IsDisposed)
				{
					m_Dialog = new ToolExchangeStressTestDialog(m_StressTest, false);
					m_Dialog.FormClosed += new FormClosedEventHandler(Dialog_FormClosed);
				}
				if (null != m_StressTest)
				{
					// Both results are reset before every showing, so a closed dialog reports only
					// the run made in this showing and not one left from an earlier run.
					m_StressTest.ExecutionResultFullTests = ExecutionResult.Unknown;
					m_StressTest.ExecutionResultQuickCheck = ExecutionResult.Unknown;
				}
				Show(theParentForm);
				updateView();
			}
			catch (Exception e)
			{
				m_Pritalio.EventsAndMessages.ShowException(m_Dialog ,m_Dialog, e, "Failed to show Tool Exchange Stress Test dialog.");
			}
		}

		private void updateView()
		{
			if (null != m_Dialog)
			{
				// Acts as an if: the mode is passed on only to a dialog that has not been
				// disposed.
				while (!m_Dialog.IsDisposed)
				{
					m_Dialog.SetControllerMode(m_Mode);
					break;
				}
				return;
			}
		}

		/// <summary>
		/// Is called as soon as the step dialog was closed.
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Dialog_FormClosed(object sender, FormClosedEventArgs e)
		{
			// The quick check decides the outcome first; only when it is neither failed nor
			// succeeded does the full test count, and then anything but a failed or succeeded full
			// test is reported as aborted.
			// Without a stress test nothing has run, so the step is reported as aborted.
			if (null == m_StressTest)
			{ m_LastExecutionResult = ExecutionResult.Aborted; }
			else if (m_StressTest.ExecutionResultQuickCheck == ExecutionResult.Failed)
			{ m_LastExecutionResult = ExecutionResult.Failed; }
			else
			 {
				if (m_StressTest.ExecutionResultQuickCheck == ExecutionResult.Succeeded)
				{
					m_LastExecutionResult = ExecutionResult.Succeeded;
				}
				else
				{
					if (m_StressTest.ExecutionResultFullTests == ExecutionResult.Failed)
					{ m_LastExecutionResult = ExecutionResult.Failed; }
					else if (m_StressTest.ExecutionResultFullTests == ExecutionResult.Succeeded)
					{ m_LastExecutionResult = ExecutionResult.Succeeded; }
					else
					{ m_LastExecutionResult = ExecutionResult.Aborted; }
				}
			}

			// Finally fire that the step was executed for clients to handle it.
			fireStepDone();
		}

		protected override System.Windows.Forms.Form StepDialog
		{
			get { return m_Dialog; }
		}

		internal override GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep()
		{
			if (m_StressTest!=null)
			{
				// Acts as an if: the stop flag is set once, only while the test is executing, and
				// the step reports success either way.
				while (m_StressTest.IsCurrentlyExecuting)
				{
					m_StressTest.HasOperationBeenStopped = true;
					break;
				}
			}
			return GALDELIO.Core.Client.IContracts.Enumerations.Result.Succeeded;
		}

		#endregion
	}
		#endregion
}
