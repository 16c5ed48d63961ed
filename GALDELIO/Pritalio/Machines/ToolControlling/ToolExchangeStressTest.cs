/*
 * Runs tool-exchange stress tests on a machine reached through a ToolController. There are three
 * runs: a quick check that plunges the Z axis twice at each enabled magazine holder, a
 * single-holder variant of it, and a full test that repeats tool exchanges for a configured number
 * of rounds. The constructor builds one instruction per defined holder from the magazine, and the
 * Execute methods walk those instructions through checkOneHolder or, in the full test,
 * exchangeToolAndMoveInAndOut and makeMillOrDrillOperation. All runs share the result, counter and
 * stop-flag fields, and each run clears the stop flag when it starts, so HasOperationBeenStopped
 * must be set during a run to end it. Configurations are saved and loaded as XML through file
 * dialogs.
 */
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Utility;
using GALDELIO.Pritalio.Machines.Auxiliaries.PenController;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolClampControllers;
using GALDELIO.Pritalio.Machines.Auxiliaries.LifeTimeCounting;
using static GALDELIO.Pritalio.Machines.Calibration.SetUpStepController;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.StateControlling.Messages;
using GALDELIO.Pritalio.Machines.UI;
using System;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using StepExecutionResult = GALDELIO.Pritalio.Machines.Calibration.SetUpStepController.ExecutionResult;

namespace GALDELIO.Pritalio.Machines.ToolControlling
{
	/// <summary>
	/// State is kept between runs: progress counters, results and the mill and drill cursor
	/// positions live in fields, so StateChanged subscribers can read them through the properties
	/// while a run is underway.
	/// </summary>
	public class ToolExchangeStressTest
	{
		/// <summary>
		/// LoadConfiguration replaces this object as a whole, which drops the list the constructor
		/// built; this is why ExecuteTests re-checks each ToolId against the magazine.
		/// </summary>
		private ToolExchangeStressTestConfiguration m_Configuration;
		private ToolController m_Controller;

		/// <summary>
		/// Counts a round only when a full pass over the instructions ended with OK and no stop.
		/// </summary>
		private int m_ExecutedRounds;
		/// <summary>
		/// Total in-and-out cycles of the current run; every Execute method resets it at its start.
		/// </summary>
		private int m_TotalExecutedInAndOutMovements;
		/// <summary>
		/// Per-tool cycle count, reset each time a holder is checked or a tool is picked up.
		/// </summary>
		private int m_CounterInAndOutMovementsForCurrentTool;

		/// <summary>
		/// Each Execute method clears this to false at its start, and nothing in this class sets it
		/// true; a caller does that through HasOperationBeenStopped, and the loops poll it between
		/// movements.
		/// </summary>
		private bool m_HasOperationBeenStopped;
		private bool m_IsCurrentlyExecuting;

		/// <summary>
		/// Next start point for a milling line and for a drill hole. Both reset to the area
		/// minimums when ExecuteTests starts, then advance across rounds.
		/// </summary>
		private Point2D m_CurrentPositionMill;
		private Point2D m_CurrentPositionDrill;

		/// <summary>
		/// Shared result of the last step of whichever run is active; the Execute methods return
		/// it, with ExecuteTests mapping a stop to OK.
		/// </summary>
		private Result m_ExecutionResult;

		/// <summary>
		/// Summaries of the last quick check and the last full test: Unknown until the first run,
		/// then Aborted, Succeeded or Failed, mapped from m_ExecutionResult.
		/// </summary>
		private ExecutionResult m_ExecutionResultQuickCheck;
		private ExecutionResult m_ExecutionResultFullTests;
		/// <summary>
		/// Null when no log location is configured; generateLog and checkLogFileState replace it.
		/// </summary>
		private LogFile m_Log;

		public ToolExchangeStressTestConfiguration Configuration
		{
			get { return m_Configuration; }
			set { m_Configuration = value; }
		}

		public ToolController Controller
		{
			get { return m_Controller; }
			set { m_Controller = value; }
		}

		public int ExecutedRounds
		{
			get { return m_ExecutedRounds; }
			set { m_ExecutedRounds = value; }
		}

		public int TotalExecutedInAndOutMovements
		{
			get { return m_TotalExecutedInAndOutMovements; }
			set { m_TotalExecutedInAndOutMovements = value; }
		}

		public int CounterInAndOutMovementsForCurrentTool
		{
			get { return m_CounterInAndOutMovementsForCurrentTool; }
			set { m_CounterInAndOutMovementsForCurrentTool = value; }
		}

		public bool HasOperationBeenStopped
		{
			get { return m_HasOperationBeenStopped; }
			set { m_HasOperationBeenStopped = value; }
		}

		public bool IsCurrentlyExecuting
		{
			get { return m_IsCurrentlyExecuting; }
			set { m_IsCurrentlyExecuting = value; }
		}

		public Result ExecutionResult
		{
			get { return m_ExecutionResult; }
			set { m_ExecutionResult = value; }
		}

		public ExecutionResult ExecutionResultQuickCheck
		{
			get { return m_ExecutionResultQuickCheck; }
			set { m_ExecutionResultQuickCheck = value; }
		}

		public ExecutionResult ExecutionResultFullTests
		{
			get { return m_ExecutionResultFullTests; }
			set { m_ExecutionResultFullTests = value; }
		}

		public event EventHandler StateChanged;

		/// <summary>
		/// Raised after exchanges, after each in-and-out cycle, after each finished round and at
		/// the end of ExecuteTests, so subscribers can reread the public counters.
		/// </summary>
		private void fireStateChanged()
		{
			if (StateChanged != null)
				StateChanged(this, new EventArgs());
		}

		/// <summary>
		/// Builds one instruction per magazine position. Holders are numbered from 1, so list index
		/// i maps to holder i + 1. An existing configuration entry at that index is reused, and the
		/// list is only padded when it is shorter.
		/// </summary>
		public ToolExchangeStressTest(ToolController theController)
		{
			m_Configuration = new ToolExchangeStressTestConfiguration();
			m_Log = null;
			m_Controller = theController;

			for(int i = 0; i < m_Controller.ToolHolderMagazine.LastDefinedPos; i++)
			{
				if(m_Configuration.StressTestToolInstructions.Count <= i)
				{
					m_Configuration.StressTestToolInstructions.Add(new ToolExchangeStressTestOneTool());
				}

				ToolExchangeStressTestOneTool aCurrentInstruction = m_Configuration.StressTestToolInstructions[i];

				aCurrentInstruction.NameOfTool = m_Controller.ToolHolderMagazine[i + 1].Tool;
				aCurrentInstruction.ToolId = i + 1;

				// Empty holders keep their entry so indices stay aligned with holder numbers, but
				// they get no test flag or tool type here.
				if(string.IsNullOrEmpty(aCurrentInstruction.NameOfTool))
				{
					continue;
				}

				aCurrentInstruction.UseThisToolForTestRun = true;

				// Classifies by lowercase substring, and the first match wins: a name containing
				// both "drill0" and "adjust" becomes DRILLING because that test comes first.
				if(aCurrentInstruction.NameOfTool.ToLowerInvariant().Contains("drill0"))
				{
					aCurrentInstruction.ToolType = PritalioToolType.DRILLING;
				}
				else if(aCurrentInstruction.NameOfTool.ToLowerInvariant().Contains("marktool"))
				{
					aCurrentInstruction.ToolType = PritalioToolType.CONTOURROUTER;
				}
				else if(aCurrentInstruction.NameOfTool.ToLowerInvariant().Contains("e_ws"))
				{
					aCurrentInstruction.ToolType = PritalioToolType.MILLING;
				}
				else if(aCurrentInstruction.NameOfTool.ToLowerInvariant().Contains("adjust"))
				{
					aCurrentInstruction.ToolType = PritalioToolType.MILLING;
				}
				else
				{
					aCurrentInstruction.ToolType = PritalioToolType.UNKNOWN;
				}
			}

			m_IsCurrentlyExecuting = false;
			m_HasOperationBeenStopped = false;

			m_ExecutedRounds = 0;
			m_TotalExecutedInAndOutMovements = 0;
			m_CounterInAndOutMovementsForCurrentTool = 0;

			m_CurrentPositionDrill = new Point2D();
			m_CurrentPositionMill = new Point2D();

			m_ExecutionResult = Result.OK;

			m_ExecutionResultQuickCheck = StepExecutionResult.Unknown;
			m_ExecutionResultFullTests = StepExecutionResult.Unknown;
		}

		/// <summary>
		/// Exercises one holder without picking up a tool: it removes any tool, opens the clamp,
		/// moves Z to 0, moves over the holder, then plunges and retracts twice. It returns the
		/// first non-OK result. When only the stop flag ended it, it returns the unchanged
		/// m_ExecutionResult, so callers must check the flag themselves.
		/// </summary>
		private Result checkOneHolder(int theHolderID)
		{
			// Valid holder IDs run from 1 to LastDefinedPos inclusive.
			if (theHolderID <= 0 || theHolderID > m_Controller.ToolHolderMagazine.LastDefinedPos)
			{
				return Result.OutOfRange;
			}

			if (m_HasOperationBeenStopped)
			{
				return Result.PritalioIsInInvalidState;
			}

			Machine2D aMachine = (Machine2D) m_Controller.Pritalio;
			PritalioController aPritalio = m_Controller.Pritalio;

			m_ExecutionResult = m_Controller.RemoveTool();
			if (m_ExecutionResult != Result.OK || m_HasOperationBeenStopped)
			{
				return m_ExecutionResult;
			}

			m_ExecutionResult = aPritalio.Clamp.Open();
			if (m_ExecutionResult != Result.OK || m_HasOperationBeenStopped)
			{
				return m_ExecutionResult;
			}

			// Z returns to 0 before the XY travel move and after each plunge.
			m_ExecutionResult = aMachine.ZAxis.MoveAbsZ(0.0);
			if (m_ExecutionResult != Result.OK || m_HasOperationBeenStopped)
			{
				return m_ExecutionResult;
			}

			m_ExecutionResult = aMachine.Movement.MoveAbs(m_Controller.ToolHolderMagazine[theHolderID].Position);
			if (m_ExecutionResult != Result.OK || m_HasOperationBeenStopped)
			{
				return m_ExecutionResult;
			}

			m_CounterInAndOutMovementsForCurrentTool = 0;

			// Runs two cycles per holder; each cycle raises both counters only after its retract
			// succeeded.
			while (m_CounterInAndOutMovementsForCurrentTool < 2)
			{
				// The plunge target is 1 mm past the change height, capped at the maximum change
				// height. For example, change height 30.0 with maximum 30.5 gives 30.5, while
				// maximum 32.0 gives 31.0.
				m_ExecutionResult = aMachine.ZAxis.MoveAbsZ(Math.Min(aPritalio.PritalioSettings.ToolMagazineChangeHeight_mm + 1.0, aPritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm));
				if (m_ExecutionResult != Result.OK || m_HasOperationBeenStopped)
				{
					return m_ExecutionResult;
				}

				m_ExecutionResult = aMachine.ZAxis.MoveAbsZ(0.0);
				if (m_ExecutionResult != Result.OK || m_HasOperationBeenStopped)
				{
					return m_ExecutionResult;
				}

				m_TotalExecutedInAndOutMovements++;
				m_CounterInAndOutMovementsForCurrentTool++;
			}

			return Result.OK;
		}

		/// <summary>
		/// Runs checkOneHolder for one holder in Test processing mode. Unlike ExecuteQuickCheck, it
		/// leaves ExecutionResultQuickCheck untouched, and its finally block clears
		/// IsCurrentlyExecuting even when a call throws.
		/// </summary>
		public Result ExecuteCheckOneHolder(int theHolderId)
		{
			m_IsCurrentlyExecuting = true;

			m_HasOperationBeenStopped = false;

			try
			{
				((Machine2D) m_Controller.Pritalio).ProcessingMode = ProcessingMode.Test;

				m_ExecutionResult = Result.OK;

				// ExecutedRounds is reset here although this run never counts rounds.
				m_ExecutedRounds = 0;
				m_TotalExecutedInAndOutMovements = 0;

				m_ExecutionResult = checkOneHolder(theHolderId);

				// A stop that arrives after the last movement still makes the result
				// PritalioIsInInvalidState.
				if (m_ExecutionResult == Result.OK && m_HasOperationBeenStopped)
				{
					m_ExecutionResult = Result.PritalioIsInInvalidState;
				}
			}
			finally
			{
				m_IsCurrentlyExecuting = false;
			}

			return m_ExecutionResult;
		}

		/// <summary>
		/// Applies checkOneHolder to every instruction marked for the test run, in list order, and
		/// stops at the first non-OK result or stop request.
		/// </summary>
		public Result ExecuteQuickCheck()
		{
			m_IsCurrentlyExecuting = true;

			m_HasOperationBeenStopped = false;

			try
			{
				((Machine2D) m_Controller.Pritalio).ProcessingMode = ProcessingMode.Test;

				m_ExecutionResult = Result.OK;

				m_ExecutedRounds = 0;
				m_TotalExecutedInAndOutMovements = 0;

				for(int i = 0; i < m_Configuration.StressTestToolInstructions.Count; i++)
				{
					// Catches a stop that arrived while disabled entries were being skipped or
					// after the previous holder finished.
					if(m_HasOperationBeenStopped || m_ExecutionResult != Result.OK)
					{
						break;
					}

					ToolExchangeStressTestOneTool aCurrentInstruction = m_Configuration.StressTestToolInstructions[i];

					if (!aCurrentInstruction.UseThisToolForTestRun)
					{
						continue;
					}

					// This is the ToolId the constructor set (index + 1) or whatever a loaded
					// configuration holds. checkOneHolder rejects IDs outside the magazine with
					// OutOfRange, which ends the quick check.
					int myHolderID = aCurrentInstruction.ToolId;

					m_ExecutionResult = checkOneHolder(myHolderID);
					if (m_ExecutionResult != Result.OK)
					{
						break;
					}

					// A stop during a holder's last movement can leave the result OK; turning it
					// into PritalioIsInInvalidState makes the summary Aborted.
					if (m_HasOperationBeenStopped)
					{
						m_ExecutionResult = Result.PritalioIsInInvalidState;
						break;
					}
				}
			}
			finally
			{
				// The summary mapping sits in finally, so it also runs when an exception leaves
				// the loop.
				m_IsCurrentlyExecuting = false;

				if (m_ExecutionResult == Result.PritalioIsInInvalidState)
				{
					m_ExecutionResultQuickCheck = StepExecutionResult.Aborted;
				}
				else if(m_ExecutionResult == Result.OK)
				{
					m_ExecutionResultQuickCheck = StepExecutionResult.Succeeded;
				}
				else
				{
					m_ExecutionResultQuickCheck = StepExecutionResult.Failed;
				}
			}

			return m_ExecutionResult;
		}

		/// <summary>
		/// Repeats NumberOfRuns rounds over the enabled instructions: it exchanges each tool,
		/// optionally adjusts it, and mills or drills with it. It ends with spindle and vacuum off,
		/// updates ExecutionResultFullTests and saves the machine settings.
		/// </summary>
		public Result ExecuteTests()
		{
			m_IsCurrentlyExecuting = true;

			m_HasOperationBeenStopped = false;

			// Creates a new timestamped log for each run when a location is configured.
			generateLog();

			writeToLog("------------------------------------------------");
			writeToLog("Tool exchange stress test has been started");
			writeToLog("------------------------------------------------");

			Machine2D aMachine = (Machine2D) m_Controller.Pritalio;
			PritalioController aPritalio = m_Controller.Pritalio;

			aMachine.ProcessingMode = ProcessingMode.Test;

			m_ExecutionResult = Result.OK;

			m_ExecutedRounds = 0;
			m_CounterInAndOutMovementsForCurrentTool = 0;
			m_TotalExecutedInAndOutMovements = 0;

			// Both material cursors restart at the minimum corner of their area on every run.
			m_CurrentPositionMill = new Point2D(m_Configuration.MillingArea.XMin, m_Configuration.MillingArea.YMin);
			m_CurrentPositionDrill = new Point2D(m_Configuration.DrillingArea.XMin, m_Configuration.DrillingArea.YMin);

			// The round loop ends on the first failure, on a stop request, or after NumberOfRuns
			// rounds. A NumberOfRuns of 0 or less goes straight to the shutdown steps.
			while (m_ExecutedRounds < m_Configuration.NumberOfRuns && m_ExecutionResult == Result.OK && !m_HasOperationBeenStopped)
			{
				writeToLog($"round = {m_ExecutedRounds + 1}");
				writeToLog($"clamp cycles = {aPritalio.PritalioSettings.LifeTimeData.ClampCycles}");

				for (int i = 0; i < m_Configuration.StressTestToolInstructions.Count; i++)
				{
					// Reopens the log before each instruction if it has reported an exception.
					checkLogFileState();

					ToolExchangeStressTestOneTool aCurrentInstruction = m_Configuration.StressTestToolInstructions[i];

					if (!aCurrentInstruction.UseThisToolForTestRun)
					{
						continue;
					}

					int myHolderID = aCurrentInstruction.ToolId;

					// Entries from a loaded configuration may point past the magazine; they are
					// skipped rather than ending the run.
					if (myHolderID <= 0 || myHolderID > m_Controller.ToolHolderMagazine.LastDefinedPos)
					{
						writeToLog($"holder {myHolderID} is not defined and will be skipped");
						continue;
					}

					if (m_HasOperationBeenStopped)
					{
						break;
					}

					// Side exchangers take the branch below, which drives pickup and in-and-out
					// cycles directly; other exchangers go through ExchangeTool or a
					// ToolExchangeNeeded event.
					if (m_Controller.ToolExchange is ToolExchangeFromSide)
					{
						Result aExchangeResult = Result.OK;

						// On a Pcb host with zero in-and-out cycles, no pickup happens here and
						// aExchangeResult stays OK; otherwise the tool is picked up and cycled.
						if (aCurrentInstruction.NumberOfMovingInAndOut > 0 || aMachine.Host != HostApplication.Pcb)
						{
							aExchangeResult = exchangeToolAndMoveInAndOut(aCurrentInstruction);
						}

						fireStateChanged();

						// Without a dummy tool pattern, the ToolExchangeNeeded event is fired for
						// the holder; with a pattern, a DummyTools instance is built for the
						// loaded tool.
						if (aCurrentInstruction.ToolTypePattern == DummyTools.DummyToolTypes.Unknown)
						{
							aPritalio.EventsAndMessages.fireToolExchangeNeeded(this, myHolderID, aCurrentInstruction.MakeMillingWidthAdjustment);
						}
						else
						{
							DummyTools aDummyTool = new DummyTools(aCurrentInstruction.ToolTypePattern, aPritalio);

							// The dummy tool is installed only when the pickup succeeded; a sync
							// failure is only passed to writeToLog and does not end the run.
							if (aExchangeResult == Result.OK)
							{
								m_Controller.CurrentlyLoadedTool = aDummyTool;

								Result aSyncResult = m_Controller.SyncToolParameters();
								if (aSyncResult != Result.OK)
								{
									writeToLog($"sync of tool parameters returned {aSyncResult} for holder {myHolderID}");
								}

								if (aCurrentInstruction.MakeMillingWidthAdjustment || aCurrentInstruction.WantedMillingWidth_um > 0.0)
								{
									// Long tools get a depth adjustment. WantedMillingWidth_um is
									// passed unchanged as the depth, and a value of 0 or less asks
									// the controller for the tool type's default depth.
									if (aDummyTool.PritalioToolType.IsLongTool())
									{
										double aDepth = aCurrentInstruction.WantedMillingWidth_um;

										if (aDepth <= 0.0)
										{
											aExchangeResult = m_Controller.GetDefaultAdjustingDepth(aDummyTool.PritalioToolType, out aDepth);
										}

										// A failed default-depth lookup overwrites
										// aExchangeResult, so further down it counts as a failed
										// exchange and ends the run.
										if (aExchangeResult != Result.OK)
										{
											writeToLog("no default adjusting depth available");
										}
										else
										{
											Result aAdjustResult = m_Controller.MillingDepthAdjuster.AdjustDepth(aDepth);
											if (aAdjustResult != Result.OK)
											{
												writeToLog($"depth adjustment returned {aAdjustResult} for holder {myHolderID}, wanted = {aCurrentInstruction.WantedMillingWidth_um}");
											}
										}
									}
									else
									{
										// Other tools get a width adjustment in mm; for example,
										// 250 um becomes 0.25 mm. With no wanted width, a milling
										// tool falls back to its current parameter-set diameter,
										// and any other tool gets no adjustment.
										double aWidth_mm = 0.001 * aCurrentInstruction.WantedMillingWidth_um;

										if (aWidth_mm <= 0.0 && aDummyTool.PritalioToolType.IsMillingTool())
										{
											aWidth_mm = aDummyTool.CurrentToolTask.CurrentParameterSet.Diameter;
										}

										if (aWidth_mm > 0.0)
										{
											Result aAdjustResult = m_Controller.MillingDepthAdjuster.AdjustWidth(aWidth_mm, aDummyTool.ToolClass.ShapeAngle, true);
											if (aAdjustResult != Result.OK)
											{
												writeToLog($"width adjustment returned {aAdjustResult} for holder {myHolderID}, width = {aWidth_mm} mm");
											}
										}
									}
								}
							}
						}

						fireStateChanged();

						writeToLog($"in and out movements: tool = {m_CounterInAndOutMovementsForCurrentTool}, total = {m_TotalExecutedInAndOutMovements}");

						if (aExchangeResult != Result.OK)
						{
							writeToLog($"tool exchange for holder {myHolderID} has failed");
							m_ExecutionResult = aExchangeResult;
							break;
						}

						// After a successful exchange, the controller must report this holder as
						// active, or the run ends with ExecutionError. On a Pcb host where no
						// pickup ran, the tool must therefore already be active.
						if (aCurrentInstruction.ToolId > 0 && m_Controller.ActiveToolId != aCurrentInstruction.ToolId)
						{
							m_ExecutionResult = Result.ExecutionError;
							writeToLog($"tool of holder {myHolderID} is not the active tool");
							break;
						}

						writeToLog($"tool exchange for holder {myHolderID} has been executed");
					}
					else
					{
						Result aExchangeResult;

						if (aMachine.Host != HostApplication.Pcb)
						{
							aExchangeResult = m_Controller.ExchangeTool(myHolderID, aCurrentInstruction.ToolType);
						}
						else
						{
							// On a Pcb host, the tool is removed and then ToolExchangeNeeded is
							// fired. Success is judged only from controller state afterwards: this
							// holder must be active, and if an adjustment was requested, the
							// adjusted height must differ from 0 by more than 0.001.
							m_Controller.RemoveTool();

							aPritalio.EventsAndMessages.fireToolExchangeNeeded(this, myHolderID, aCurrentInstruction.MakeMillingWidthAdjustment);

							if (m_Controller.ActiveToolId == myHolderID && (!aCurrentInstruction.MakeMillingWidthAdjustment || Math.Abs(m_Controller.ActiveToolAdjustedHeight) > 0.001))
							{
								aExchangeResult = Result.OK;
							}
							else
							{
								writeToLog("the requested tool has not been inserted");
								aExchangeResult = Result.ExecutionError;
							}
						}

						fireStateChanged();

						if (aExchangeResult != Result.OK)
						{
							writeToLog($"tool exchange for holder {myHolderID} has failed");
							m_ExecutionResult = aExchangeResult;
							break;
						}

						writeToLog($"tool exchange for holder {myHolderID} has been executed");
					}

					// Runs after either exchange path; a failure ends both the round and the run.
					if (aCurrentInstruction.MillOrDrillAfterPickingUp)
					{
						Result aOperationResult = makeMillOrDrillOperation(aCurrentInstruction);

						if (aOperationResult != Result.OK)
						{
							writeToLog($"mill or drill operation with holder {myHolderID} has failed");
							m_ExecutionResult = aOperationResult;
							break;
						}

						writeToLog("mill or drill operation has been executed");
					}
				}

				// A partial round, ended by a failure or a stop, is not counted.
				if (m_ExecutionResult == Result.OK && !m_HasOperationBeenStopped)
				{
					m_ExecutedRounds++;

					fireStateChanged();
				}
			}

			// Spindle and vacuum are switched off after every run, whatever the result.
			aPritalio.SpindleMotor.SetRotation(0);
			aMachine.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);

			// A stop request overrides any other result, including a failure that ended the loop.
			if (m_HasOperationBeenStopped)
			{
				writeToLog("Test will been stopped");
				m_ExecutionResult = Result.PritalioIsInInvalidState;
			}

			if(m_ExecutionResult == Result.PritalioIsInInvalidState)
			{
				m_ExecutionResultFullTests = StepExecutionResult.Aborted;
			}
			else if (m_ExecutionResult == Result.OK)
			{
				m_ExecutionResultFullTests = StepExecutionResult.Succeeded;
			}
			else
			{
				m_ExecutionResultFullTests = StepExecutionResult.Failed;
			}

			writeToLog($"rounds: wanted = {m_Configuration.NumberOfRuns}, executed = {m_ExecutedRounds}, result = {m_ExecutionResult}");
			writeToLog($"clamp cycles = {aPritalio.PritalioSettings.LifeTimeData.ClampCycles}");

			m_IsCurrentlyExecuting = false;

			writeToLog("------------------------------------------------");
			writeToLog("Tool exchange stress test has been finished");
			writeToLog("------------------------------------------------");

			fireStateChanged();

			// Persists the machine settings, which include the lifetime data whose clamp cycle
			// count is reported before and after the run.
			aPritalio.PritalioSettings.SaveSettings();

			// A stopped run reports OK to the caller, while ExecutionResult and
			// ExecutionResultFullTests still show Aborted.
			if (m_ExecutionResult == Result.PritalioIsInInvalidState)
			{
				return Result.OK;
			}

			return m_ExecutionResult;
		}

		/// <summary>
		/// Chooses the operation from the pen's current tool type, not from the instruction's
		/// ToolType.
		/// </summary>
		private Result makeMillOrDrillOperation(ToolExchangeStressTestOneTool theCurrentInstruction)
		{
			if (!theCurrentInstruction.MillOrDrillAfterPickingUp)
			{
				return Result.OK;
			}

			Pen aPen = m_Controller.Pritalio.Pen;

			// Milling tools are used only when a width adjustment was requested, so in the milling
			// branch below MakeMillingWidthAdjustment is always true.
			if (aPen.CurrentToolType.IsMillingTool() && !theCurrentInstruction.MakeMillingWidthAdjustment)
			{
				writeToLog("Milling tool without width adjustment, no operation");
				return Result.OK;
			}

			PritalioToolType aToolType = aPen.CurrentToolType;

			if (aToolType.IsDrillingTool())
			{
				// Reference-hole drills are skipped with OK.
				if (aToolType == PritalioToolType.REFHOLEDRILLING)
				{
					return Result.OK;
				}

				return makeDrill();
			}

			if (aToolType.IsMillingTool())
			{
				// An adjusted height within 0.001 of 0 counts as not adjusted, and milling then
				// fails with ExecutionError.
				if (Math.Abs(m_Controller.ActiveToolAdjustedHeight) < 0.001)
				{
					writeToLog("No real width adjustment, because no adjusted tool is loaded");
					return Result.ExecutionError;
				}

				return makeMill();
			}

			writeToLog("No mill or drill operation for this tool type");
			return Result.OK;
		}

		/// <summary>
		/// Mills one horizontal line of MillingLineLength_mm from the mill cursor, then advances
		/// the cursor across the area row by row.
		/// </summary>
		private Result makeMill()
		{
			Result aResult;

			Machine2D aMachine = (Machine2D) m_Controller.Pritalio;
			PritalioController aPritalio = m_Controller.Pritalio;

			// Rejects settings where no line fits: the length must be positive and fit the area
			// width, and the area height must be at least one line distance. It returns OK, so the
			// test continues without milling.
			if (m_Configuration.MillingLineLength_mm <= 0.0
				|| m_Configuration.MillingArea.YMax - m_Configuration.MillingArea.YMin < m_Configuration.MillingLineDistance_mm
				|| m_Configuration.MillingArea.XMax - m_Configuration.MillingArea.XMin < m_Configuration.MillingLineLength_mm)
			{
				writeToLog("Milling area or milling line settings are invalid, no milling");
				return Result.OK;
			}

			// Once the cursor has left the area, a service message box asks for new material. The
			// mill cursor restarts either way, and only OK also restarts the drill cursor.
			if (!m_Configuration.MillingArea.IsInside(m_CurrentPositionMill))
			{
				DialogResult aDialogResult = UIHelper.ShowServiceMessageBox(aPritalio.InvokableForm, aPritalio.ApplicationMainForm, "The milling area is used up. Please insert new material.", "Tool exchange stress test", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

				m_CurrentPositionMill.X = m_Configuration.MillingArea.XMin;
				m_CurrentPositionMill.Y = m_Configuration.MillingArea.YMin;

				if (aDialogResult == DialogResult.OK)
				{
					m_CurrentPositionDrill.X = m_Configuration.DrillingArea.XMin;
					m_CurrentPositionDrill.Y = m_Configuration.DrillingArea.YMin;
				}
			}

			aMachine.VacuumCleaner.SetVacuumStatus(ExhaustState.On);

			aResult = aPritalio.Milling.MillLine(m_CurrentPositionMill, new Point2D(m_CurrentPositionMill.X + m_Configuration.MillingLineLength_mm, m_CurrentPositionMill.Y), m_Configuration.MotorRotationForMillingAndDrilling_rpm);

			// The cursor advances even if MillLine failed. For example, XMin 0, XMax 100, length
			// 20 and distance 5 give starts at 0, 25, 50 and 75. From 75 the next start is 100,
			// whose line would end at 120, outside the area, so the cursor wraps to XMin and Y
			// grows by 5.
			m_CurrentPositionMill.X += m_Configuration.MillingLineLength_mm;
			m_CurrentPositionMill.X += m_Configuration.MillingLineDistance_mm;

			if (!m_Configuration.MillingArea.IsInside(m_CurrentPositionMill)
				|| !m_Configuration.MillingArea.IsInside(new Point2D(m_CurrentPositionMill.X + m_Configuration.MillingLineLength_mm, m_CurrentPositionMill.Y)))
			{
				// Once Y has passed the area, the next call finds the cursor outside and prompts
				// for material.
				m_CurrentPositionMill.X = m_Configuration.MillingArea.XMin;
				m_CurrentPositionMill.Y += m_Configuration.MillingLineDistance_mm;
			}

			aMachine.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);

			return aResult;
		}

		/// <summary>
		/// Drills one hole at the drill cursor and steps it along X, wrapping to a new row. It
		/// works like makeMill, except that the dialog's OK also restarts the mill cursor.
		/// </summary>
		private Result makeDrill()
		{
			Result aResult;

			Machine2D aMachine = (Machine2D) m_Controller.Pritalio;
			PritalioController aPritalio = m_Controller.Pritalio;

			// The point distance must be positive and fit both the width and the height of the
			// area; otherwise OK is returned without drilling.
			if (m_Configuration.DrillingPointDistance_mm <= 0.0
				|| m_Configuration.DrillingArea.YMax - m_Configuration.DrillingArea.YMin < m_Configuration.DrillingPointDistance_mm
				|| m_Configuration.DrillingArea.XMax - m_Configuration.DrillingArea.XMin < m_Configuration.DrillingPointDistance_mm)
			{
				writeToLog("Drilling area or drilling point settings are invalid, no drilling");
				return Result.OK;
			}

			if (!m_Configuration.DrillingArea.IsInside(m_CurrentPositionDrill))
			{
				DialogResult aDialogResult = UIHelper.ShowServiceMessageBox(aPritalio.InvokableForm, aPritalio.ApplicationMainForm, "The drilling area is used up. Please insert new material.", "Tool exchange stress test", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);

				m_CurrentPositionDrill.X = m_Configuration.DrillingArea.XMin;
				m_CurrentPositionDrill.Y = m_Configuration.DrillingArea.YMin;

				if (aDialogResult == DialogResult.OK)
				{
					m_CurrentPositionMill.X = m_Configuration.MillingArea.XMin;
					m_CurrentPositionMill.Y = m_Configuration.MillingArea.YMin;
				}
			}

			aMachine.VacuumCleaner.SetVacuumStatus(ExhaustState.On);

			aResult = aPritalio.Drilling.Drill(m_CurrentPositionDrill, m_Configuration.MotorRotationForMillingAndDrilling_rpm);

			// For example, XMin 0, XMax 10 and distance 4 drill at x 0, 4 and 8. The step to 12
			// leaves the area, so X returns to 0 and Y grows by 4; whether a point exactly on the
			// edge counts is up to IsInside.
			m_CurrentPositionDrill.X += m_Configuration.DrillingPointDistance_mm;

			if (!m_Configuration.DrillingArea.IsInside(m_CurrentPositionDrill))
			{
				m_CurrentPositionDrill.X = m_Configuration.DrillingArea.XMin;
				m_CurrentPositionDrill.Y += m_Configuration.DrillingPointDistance_mm;
			}

			aMachine.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);

			return aResult;
		}

		/// <summary>
		/// Picks up the instruction's tool through the side exchanger and keeps the controller's
		/// active tool, angle and pen type in line with the outcome. It then runs the in-and-out
		/// cycles and moves Z to 0.
		/// </summary>
		private Result exchangeToolAndMoveInAndOut(ToolExchangeStressTestOneTool theCurrentInstruction)
		{
			ToolExchangeFromSide aSideToolExchanger = m_Controller.ToolExchange as ToolExchangeFromSide;

			if (aSideToolExchanger == null)
			{
				return Result.NotSupported;
			}

			int aToolId = theCurrentInstruction.ToolId;
			PritalioToolType aToolType = theCurrentInstruction.ToolType;

			PritalioController aPritalio = m_Controller.Pritalio;

			// A negative ActiveToolId means no tool. Any loaded tool is removed first, and a
			// failed removal ends with ExecutionError.
			if (m_Controller.ActiveToolId >= 0)
			{
				Result aRemoveResult = m_Controller.RemoveTool();

				if (aRemoveResult != Result.OK)
				{
					writeToLog("Can not remove the active tool");
					return Result.ExecutionError;
				}
			}

			m_CounterInAndOutMovementsForCurrentTool = 0;

			fireStateChanged();

			// The pickup height offset changes the shared change-height setting only while
			// executePickUp runs, and offsets within 0.001 of 0 are ignored. The finally block
			// restores the saved value even if the pickup throws, so SaveSettings does not store
			// the offset. For example, change height 30.0 with offset -0.4 picks up at 29.6.
			bool myHeightHasBeenChanged = false;
			double mySavedChangeHeight = aPritalio.PritalioSettings.ToolMagazineChangeHeight_mm;

			Result aResult = Result.ExecutionError;

			try
			{
				if (Math.Abs(theCurrentInstruction.PickUpHeightOffset_mm) > 0.001)
				{
					myHeightHasBeenChanged = true;
					aPritalio.PritalioSettings.ToolMagazineChangeHeight_mm += theCurrentInstruction.PickUpHeightOffset_mm;
				}

				aResult = aSideToolExchanger.executePickUp(aToolId, aToolType, false);
			}
			finally
			{
				if (myHeightHasBeenChanged)
				{
					aPritalio.PritalioSettings.ToolMagazineChangeHeight_mm = mySavedChangeHeight;
				}
			}

			// After a failed pickup, the controller is set to no tool (ID -1, angle cast from -1),
			// the clamp is closed and the pen type is set to NONE.
			if (aResult != Result.OK)
			{
				m_Controller.ActiveToolId = -1;
				m_Controller.CurrentToolAngle = (ToolShapeType)(-1);

				aPritalio.Clamp.Close();

				if (aPritalio.Pen != null)
				{
					aPritalio.Pen.CurrentToolType = PritalioToolType.NONE;
				}

				writeToLog($"Pick up of tool {aToolId} has failed");
				return aResult;
			}

			m_Controller.ActiveToolId = aToolId;

			if (aPritalio.Pen != null)
			{
				aPritalio.Pen.CurrentToolType = aToolType;
			}

			writeToLog($"Tool {aToolId} has been picked up");

			// The active tool is recorded before the cycles, so a failure during them leaves it
			// set.
			aResult = moveInAndOut(theCurrentInstruction);

			if (aResult != Result.OK)
			{
				writeToLog("Moving in and out has failed");
				return aResult;
			}

			aResult = ((Machine2D) m_Controller.Pritalio).ZAxis.MoveAbsZ(0.0);

			if (aResult != Result.OK)
			{
				writeToLog("Can not move z axis to top");
			}

			return aResult;
		}

		/// <summary>
		/// Repeats NumberOfMovingInAndOut cycles, each moving to the holder position and then to
		/// that position offset by the exchanger's RelativeStepMoveDown X and Y values; zero or
		/// fewer cycles do nothing. A stop request ends the loop with OK, so callers must check the
		/// flag.
		/// </summary>
		private Result moveInAndOut(ToolExchangeStressTestOneTool theCurrentInstruction)
		{
			Result aResult = Result.OK;
			int aToolId = theCurrentInstruction.ToolId;

			Machine2D aMachine = (Machine2D) m_Controller.Pritalio;

			for (int i = 1; i <= theCurrentInstruction.NumberOfMovingInAndOut; i++)
			{
				if (m_HasOperationBeenStopped)
				{
					break;
				}

				// The exchange state is set to InMagazineWithClampClosed and handed to
				// SaveRestoreConfig before entering the holder, and set back to SAFE only after
				// leaving it. A failed move returns with the first state still set.
				m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
				m_Controller.ToolExchange.SaveRestoreConfig();

				Point2D aHolderPosition = m_Controller.ToolHolderMagazine[aToolId].Position;

				Result aMoveResult = aMachine.Movement.MoveAbs(aHolderPosition.X, aHolderPosition.Y, false);

				if (aMoveResult != Result.OK)
				{
					writeToLog("Can not move into the holder");
					return aMoveResult;
				}

				writeToLog("MiddleWay reached");

				// This cast cannot be null here, because the only caller,
				// exchangeToolAndMoveInAndOut, already checked the exchanger type.
				ToolExchangeFromSide aSideToolExchanger = m_Controller.ToolExchange as ToolExchangeFromSide;

				aMoveResult = aMachine.Movement.MoveAbs(aHolderPosition.X + aSideToolExchanger.RelativeStepMoveDownX_mm, aHolderPosition.Y + aSideToolExchanger.RelativeStepMoveDownY_mm, false);

				if (aMoveResult != Result.OK)
				{
					writeToLog("Can not move out of the holder");
					return aMoveResult;
				}

				writeToLog("Moved out of the holder");

				m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
				m_Controller.ToolExchange.SaveRestoreConfig();

				// The counters move only after a complete cycle, so they count finished cycles.
				m_CounterInAndOutMovementsForCurrentTool++;
				m_TotalExecutedInAndOutMovements++;

				fireStateChanged();
			}

			return aResult;
		}

		protected void writeToLog(string theMessage)
		{
		}

		/// <summary>
		/// Writes the current configuration as XML to a file the user picks, overwriting any
		/// existing file. Cancelling or an empty name returns OK with nothing written, and any
		/// exception returns HardwareDisabled.
		/// </summary>
		public Result SaveConfiguration()
		{
			SaveFileDialog aSaveFileDialog = new SaveFileDialog();

			DialogResult aResult = aSaveFileDialog.ShowDialog();

			if (aResult != DialogResult.OK)
			{
				return Result.OK;
			}

			if (string.IsNullOrEmpty(aSaveFileDialog.FileName) == true)
			{
				return Result.OK;
			}

			// The stream is closed in finally, after either return.
			FileStream MyFileStream = null;
			try
			{
				XmlSerializer aSerializer = new XmlSerializer(typeof(ToolExchangeStressTestConfiguration));
				MyFileStream = new FileStream(aSaveFileDialog.FileName, FileMode.Create);

				aSerializer.Serialize(MyFileStream, m_Configuration);
				return Result.OK;
			}
			catch
			{
				return Result.HardwareDisabled;
			}
			finally
			{
				if (MyFileStream != null)
				{
					MyFileStream.Close();
				}
			}
		}

		/// <summary>
		/// Replaces the configuration with one read from a user-chosen XML file; the constructor's
		/// holder-derived names are not merged back in. Cancel or an empty name returns OK, and any
		/// read or parse exception returns HardwareDisabled and keeps the old configuration.
		/// </summary>
		public Result LoadConfiguration()
		{
			OpenFileDialog myOpenFileDialog = new OpenFileDialog();

			DialogResult aResult = myOpenFileDialog.ShowDialog();
			if (aResult != DialogResult.OK)
			{
				return Result.OK;
			}

			if (string.IsNullOrEmpty(myOpenFileDialog.FileName) == true)
			{
				return Result.OK;
			}

			FileStream aFileStream = null;
			try
			{
				XmlSerializer aSerializer = new XmlSerializer(typeof(ToolExchangeStressTestConfiguration));
				aFileStream = new FileStream(myOpenFileDialog.FileName, FileMode.Open);

				m_Configuration = aSerializer.Deserialize(aFileStream) as ToolExchangeStressTestConfiguration;

				return Result.OK;
			}
			catch
			{
				return Result.HardwareDisabled;
			}
			finally
			{
				if (aFileStream != null)
				{
					aFileStream.Close();
				}
			}
		}

		/// <summary>
		/// Opens a new log for a run and disposes any previous one; with no LogFileLocation,
		/// logging is off.
		/// </summary>
		private void generateLog()
		{
			if (string.IsNullOrEmpty(m_Configuration.LogFileLocation))
			{
				m_Log = null;
				return;
			}

			if (m_Log != null)
			{
				m_Log.Dispose();
			}

			// AddPathInformation may fill thePath; if it stays empty, the single-argument LogFile
			// constructor is used.
			string thePath = String.Empty;

			((Machine2D) m_Controller.Pritalio).AddPathInformation(ref thePath);

			// Appends the time of day to the location: location "stress" at 14:05:09 gives
			// "stress_140509_ToolAccuaracyStress.log".
			string aFullPath = $"{m_Configuration.LogFileLocation}_{DateTime.Now.Hour.ToString("00")}{DateTime.Now.Minute.ToString("00")}{DateTime.Now.Second.ToString("00")}_ToolAccuaracyStress.log";

			if (string.IsNullOrEmpty(thePath))
			{
				m_Log = new LogFile(aFullPath);
			}
			else
			{
				m_Log = new LogFile(aFullPath, thePath);
			}
		}

		/// <summary>
		/// Recreates the log when the current one reports an exception; generateLog builds a new
		/// timestamped name for it.
		/// </summary>
		private void checkLogFileState()
		{
			if(m_Log == null)
			{
				return;
			}

			if(!m_Log.HasExceptionOccured)
			{
				return;
			}

			m_Log.Dispose();
			m_Log = null;

			generateLog();
		}
	}
}
