/*
 * Runs repeated tool-handling trials against a machine's tool magazine and reports each outcome as
 * a Result, plus a three-way status for the quick check and for the full test. The constructor
 * builds one instruction per magazine slot. ExecuteQuickCheck and ExecuteCheckOneHolder move an
 * empty clamp in and out of holders through checkOneHolder. ExecuteTests loops over rounds and,
 * for each enabled instruction, either picks the tool up and moves it in and out (side exchange)
 * or exchanges it by the controller or an event, then may mill or drill using position cursors
 * that persist across calls. All runs share the stop flag, the counters and m_ExecutionResult, and
 * raise StateChanged so observers can refresh; the configuration can be saved to or loaded from
 * XML through file dialogs.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.Client.IContracts.Enumerations.State;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Calibration.SetUpStepController;
using GALDELIO.Machines.Pritalio.Common;
using GALDELIO.Machines.Pritalio.IContracts.Enumerations;
using GALDELIO.Machines.Pritalio.UI;
using System.Xml.Serialization;
using System.IO;

namespace GALDELIO.Machines.Pritalio.ToolControlling
{
	/// <summary>
	/// Performes stress tests on tool exchange, tool laying down, etc
	/// </summary>
	public class ToolExchangeStressTest
	{
        /// <summary>
        /// Built per magazine slot in the constructor; LoadConfiguration replaces the whole object,
        /// so slot data taken from the magazine at construction is not merged into a loaded file.
        /// </summary>
        private ToolExchangeStressTestConfiguration m_Configuration;
        private ToolController m_Controller;
        /// <summary>
        /// Counts only rounds of ExecuteTests that finished with Result.Ok and without a stop
        /// request; reset to 0 at the start of every Execute method.
        /// </summary>
        private int m_ExecutedRounds;
        /// <summary>
        /// Cumulative over checkOneHolder and moveInAndOut within one run; reset at the start of
        /// each Execute method, not per tool.
        /// </summary>
        private int m_TotalExecutedInAndOutMovements;
        /// <summary>
        /// Reset to 0 before each holder or tool, so it shows progress on the tool currently being
        /// worked.
        /// </summary>
        private int m_CounterInAndOutMovementsForCurrentTool;
        /// <summary>
        /// Polled between motion steps and at loop heads; every Execute method clears it on entry,
        /// so a stop request only takes effect if set while a run is already in progress.
        /// </summary>
        private bool m_HasOperationBeenStopped;
        private bool m_IsCurrentlyExecuting;
        /// <summary>
        /// Next start point for a milled line; set to the milling area minimum when ExecuteTests
        /// starts and advanced by makeMill, so it carries over from round to round.
        /// </summary>
        private Point2D m_CurrentPositionMill;
        /// <summary>
        /// Next drilling point; set to the drilling area minimum when ExecuteTests starts and
        /// advanced by makeDrill, also reset by makeMill when the user confirms a new board.
        /// </summary>
        private Point2D m_CurrentPositionDrill;
        /// <summary>
        /// Result of the last step taken; the Execute methods return it, and ExecuteTests maps
        /// UserCancel to Ok on return.
        /// </summary>
        private Result m_ExecutionResult;
        /// <summary>
        /// Stays Unknown until ExecuteQuickCheck finishes; ExecuteCheckOneHolder never updates it.
        /// </summary>
        private ExecutionResult m_ExecutionResultQuickCheck;
        /// <summary>
        /// Stays Unknown until ExecuteTests finishes.
        /// </summary>
        private ExecutionResult m_ExecutionResultFullTests;
        /// <summary>
        /// Null whenever LogFileLocation is empty; replaced by generateLog at each ExecuteTests
        /// start and after a log exception.
        /// </summary>
        private LogFile m_Log;

        /// <summary>
        /// Holds current configuration of stress test
        /// </summary>
        public ToolExchangeStressTestConfiguration Configuration
        {
            get { return this.m_Configuration; }
            set { this.m_Configuration = value; }
        }

        /// <summary>
        /// reference to containing tool controller
        /// </summary>
        public ToolController Controller
        {
            get { return this.m_Controller; }
            set { this.m_Controller = value; }
        }

        /// <summary>
        /// number of execute rounds (changing all tools)
        /// </summary>
        public int ExecutedRounds
        {
            get { return this.m_ExecutedRounds; }
            set { this.m_ExecutedRounds = value; }
        }

        /// <summary>
        /// total number of executed in and out movements
        /// </summary>
        public int TotalExecutedInAndOutMovements
        {
            get { return this.m_TotalExecutedInAndOutMovements; }
            set { this.m_TotalExecutedInAndOutMovements = value; }
        }

        /// <summary>
        /// number of executed in and out movements for current tool
        /// </summary>
        public int CounterInAndOutMovementsForCurrentTool
        {
            get { return this.m_CounterInAndOutMovementsForCurrentTool; }
            set { this.m_CounterInAndOutMovementsForCurrentTool = value; }
        }

        /// <summary>
        /// Set to true, when stop button is pressed
        /// With a nice little flag, we can tell the machine to do stop the current execution
        /// </summary>
        public bool HasOperationBeenStopped
        {
            // Setting this to true from outside is how a running test is asked to stop; the
            // running method sees it only at its next check.
            get { return this.m_HasOperationBeenStopped; }
            set { this.m_HasOperationBeenStopped = value; }
        }

        /// <summary>
        /// true when currently executing
        /// </summary>
        public bool IsCurrentlyExecuting
        {
            get { return this.m_IsCurrentlyExecuting; }
            set { this.m_IsCurrentlyExecuting = value; }
        }

        /// <summary>
        /// Fired when something in the state somewhere changed
        /// </summary>
        public event EventHandler StateChanged = delegate { };

        /// <summary>
        /// Calls StateChanged
        /// </summary>
        private void fireStateChanged()
        {
            this.StateChanged(this, new EventArgs());
        }

        /// <summary>
        /// Standard constructor
        /// </summary>
        /// <param name="theController"></param>
        public ToolExchangeStressTest(ToolController theController)
        {
            // initializing configuration
            this.m_Configuration = new ToolExchangeStressTestConfiguration();
            this.m_Log = null;
            this.m_Controller = theController;
            // Magazine positions are 1-based: instruction i describes slot i+1, so slots
            // 1..LastDefinedPos get one instruction each; a LastDefinedPos of 0 or less adds
            // nothing.
            for (int i = 0; i < this.m_Controller.ToolHolderMagazine.LastDefinedPos; i++)
            {
                // Adds entries only when the list is shorter than the slot count; existing entries
                // are kept and their slot fields overwritten below.
                if (this.m_Configuration.StressTestToolInstructions.Count <= i)
                {
                    this.m_Configuration.StressTestToolInstructions.Add(new ToolExchangeStressTestOneTool());
                }

                // Copies the tool name and slot id from the magazine, so the instruction follows
                // what is currently in each holder.
                this.m_Configuration.StressTestToolInstructions[i].NameOfTool = this.m_Controller.ToolHolderMagazine[i + 1].Tool;
                this.m_Configuration.StressTestToolInstructions[i].ToolId = i + 1;
                // An empty slot keeps whatever UseThisToolForTestRun and ToolType the instruction
                // already had; only named tools are switched on.
                if (!string.IsNullOrEmpty(this.m_Configuration.StressTestToolInstructions[i].NameOfTool)) 
                {
                    this.m_Configuration.StressTestToolInstructions[i].UseThisToolForTestRun = true;
                    // Type is guessed from the lowercased name, and the order of tests decides
                    // ties: "Contour Mill" matches "contour" before "mill" and becomes
                    // CONTOURROUTER, while "Drill Cutter" becomes DRILLING.
                    if (this.m_Configuration.StressTestToolInstructions[i].NameOfTool.ToLowerInvariant().Contains("drill"))
                    {
                        this.m_Configuration.StressTestToolInstructions[i].ToolType = PritalioToolType.DRILLING;
                    }
                    else if (this.m_Configuration.StressTestToolInstructions[i].NameOfTool.ToLowerInvariant().Contains("contour"))
                    {
                        this.m_Configuration.StressTestToolInstructions[i].ToolType = PritalioToolType.CONTOURROUTER;
                    }
                    else if (this.m_Configuration.StressTestToolInstructions[i].NameOfTool.ToLowerInvariant().Contains("mill") || this.m_Configuration.StressTestToolInstructions[i].NameOfTool.ToLowerInvariant().Contains("cutter"))
                    {
                        this.m_Configuration.StressTestToolInstructions[i].ToolType = PritalioToolType.MILLING;
                    }
                    else
                    {
                        // A named tool that matches none of the keywords is still enabled for the
                        // run, with type UNKNOWN.
                        this.m_Configuration.StressTestToolInstructions[i].ToolType = PritalioToolType.UNKNOWN;
                    }
                }
            }

            // initializing other variables
            this.m_IsCurrentlyExecuting = false;
            this.m_HasOperationBeenStopped = false;
            this.m_ExecutedRounds = 0;
            this.m_TotalExecutedInAndOutMovements = 0;
            this.m_CounterInAndOutMovementsForCurrentTool = 0;
            this.m_CurrentPositionDrill = new Point2D();
            this.m_CurrentPositionMill = new Point2D();
            // Result starts Ok and both status values start Unknown, so a status read before any
            // run shows that nothing has been executed yet.
            this.m_ExecutionResult = Result.Ok;
            this.m_ExecutionResultQuickCheck = GALDELIO.Machines.Pritalio.Calibration.SetUpStepController.ExecutionResult.Unknown;
            this.m_ExecutionResultFullTests = GALDELIO.Machines.Pritalio.Calibration.SetUpStepController.ExecutionResult.Unknown;
        }

        /// <summary>
        /// check one tool holder in the magazine: move in and out 
        /// Skip Safety Measures!!!!
        /// </summary>
        /// <param name="theHolderID"></param>
        /// <returns></returns>
        private Result checkOneHolder(int theHolderID)
        {
            // Only slots 1..LastDefinedPos are checked; any other id gives ToolDefFileInvalid
            // without moving anything.
            if ((theHolderID > 0) && (theHolderID <= this.m_Controller.ToolHolderMagazine.LastDefinedPos))
            {
                // A stop already requested returns UserCancel before any motion; later stops
                // return the last step's result, which may be Ok, so callers must check the flag
                // themselves.
                if (this.m_HasOperationBeenStopped)
                {
                    return Result.UserCancel;
                }

                // Each motion step stores its result and returns at once on failure or stop; steps
                // run in a fixed order because each relies on the previous one (no tool held,
                // clamp open, Z at 0 before travelling in XY).
                this.m_ExecutionResult = this.m_Controller.RemoveTool();
                if ((this.m_ExecutionResult != Result.Ok) || this.m_HasOperationBeenStopped)
                {
                    return this.m_ExecutionResult;
                }

                // With no tool held, the open clamp is what enters the holder during the in and
                // out moves below.
                this.m_ExecutionResult = this.m_Controller.Pritalio.Clamp.Open();
                if ((this.m_ExecutionResult != Result.Ok) || this.m_HasOperationBeenStopped)
                {
                    return this.m_ExecutionResult;
                }

                // Z is raised or lowered to 0 before the XY travel so the head reaches the holder
                // at a known height.
                this.m_ExecutionResult = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(0.0);
                if ((this.m_ExecutionResult != Result.Ok) || this.m_HasOperationBeenStopped)
                {
                    return this.m_ExecutionResult;
                }

                // Travels in XY to the holder's stored position from the magazine table.
                this.m_ExecutionResult = this.m_Controller.Pritalio.Movement.MoveAbs(this.m_Controller.ToolHolderMagazine[theHolderID].Position);
                if ((this.m_ExecutionResult != Result.Ok) || this.m_HasOperationBeenStopped)
                {
                    return this.m_ExecutionResult;
                }

                this.m_CounterInAndOutMovementsForCurrentTool = 0;
                // Always exactly two in-and-out cycles per holder, independent of
                // NumberOfMovingInAndOut in the configuration.
                while (this.m_CounterInAndOutMovementsForCurrentTool < 2)
                {
                    // Target height is change height plus 1 mm, capped at the maximum change
                    // height: change 8, max 12 gives 9; change 10, max 10.5 gives 10.5.
                    this.m_ExecutionResult = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(Math.Min(this.m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm + 1.0, this.m_Controller.Pritalio.PritalioSettings.ToolMagazineMaxChangeHeight_mm));
                    if ((this.m_ExecutionResult != Result.Ok) || this.m_HasOperationBeenStopped)
                    {
                        return this.m_ExecutionResult;
                    }

                    this.m_ExecutionResult = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(0.0);
                    if ((this.m_ExecutionResult != Result.Ok) || this.m_HasOperationBeenStopped)
                    {
                        return this.m_ExecutionResult;
                    }

                    // Counters advance only after both Z moves of a cycle succeeded, so an
                    // interrupted cycle is not counted.
                    this.m_TotalExecutedInAndOutMovements++;
                    this.m_CounterInAndOutMovementsForCurrentTool++;
                }

                return Result.Ok;
            }

            // Reached only for an out-of-range holder id.
            return Result.ToolDefFileInvalid;
        }

        /// <summary>
        /// Execute a short form of self test
        /// Check each holder, without dropping or holding (Skip Safety Measures)
        /// </summary>
        /// <param name="theHolderId"></param>
        /// <returns></returns>
        public Result ExecuteCheckOneHolder(int theHolderId)
        {
            // Clears the stop flag and the round and movement counters, so the UI shows this
            // single holder check as a fresh run.
            this.m_IsCurrentlyExecuting = true;
            this.m_HasOperationBeenStopped = false;
            try 
	        {
                // Switches the machine to synchronous processing before issuing the motion calls.
                this.m_Controller.Pritalio.ProcessingMode = GALDELIOProcessingBase.ProcessingMode.SYNCHRONOUS;
                this.m_ExecutionResult = Result.Ok;
                this.m_ExecutedRounds = 0;
                this.m_TotalExecutedInAndOutMovements = 0;

                this.m_ExecutionResult = this.checkOneHolder(theHolderId);

                // checkOneHolder can return Ok after a stop between steps; this turns that case
                // into UserCancel.
                if ((this.m_ExecutionResult == Result.Ok) && this.m_HasOperationBeenStopped)
                {
                    this.m_ExecutionResult = Result.UserCancel;
                }
	        }
	        finally
	        {
                // Cleared even when an exception escapes, so IsCurrentlyExecuting does not stay
                // true after a crash in this method.
                this.m_IsCurrentlyExecuting = false;
	        }

            return this.m_ExecutionResult;
        }

        /// <summary>
        /// Execute a short form of self test
        /// Check each holder, without dropping or holding (Skip Safety Measures)
        /// </summary>
        /// <returns></returns>
        public Result ExecuteQuickCheck()
        {
            // Same setup as ExecuteCheckOneHolder, but runs over every enabled instruction and
            // records ExecutionResultQuickCheck when it ends.
            this.m_IsCurrentlyExecuting = true;
            this.m_HasOperationBeenStopped = false;
            
            try
	        {
                this.m_Controller.Pritalio.ProcessingMode = GALDELIOProcessingBase.ProcessingMode.SYNCHRONOUS;
                this.m_ExecutionResult = Result.Ok;
                this.m_ExecutedRounds = 0;
                this.m_TotalExecutedInAndOutMovements = 0;
                
                // Stops at the first error or stop request; instructions that are not enabled are
                // skipped without touching the machine.
                for (int i = 0; (i < this.m_Configuration.StressTestToolInstructions.Count) && (!this.m_HasOperationBeenStopped) && (this.m_ExecutionResult == Result.Ok); i++)
                {
                    ToolExchangeStressTestOneTool currentInstruction = this.m_Configuration.StressTestToolInstructions[i];
                    if (currentInstruction.UseThisToolForTestRun)
                    {
                        int potentialId = currentInstruction.ToolId;
                        // Uses the instruction's ToolId as the holder id, so an id outside the
                        // magazine ends the quick check with ToolDefFileInvalid.
                        this.m_ExecutionResult = this.checkOneHolder(potentialId);
                        // Separates a real error (kept as is) from an Ok result with a stop
                        // request, which becomes UserCancel before leaving the loop.
                        if ((this.m_ExecutionResult != Result.Ok) || this.m_HasOperationBeenStopped)
                        {
                            if (this.m_ExecutionResult != Result.Ok)
                            {
                                break;
                            }
                            else
                            {
                                this.m_ExecutionResult = Result.UserCancel;
                                break;
                            }
                        }
                    }
                }
	        }
	        finally
	        {
                this.m_IsCurrentlyExecuting = false;

                // Maps the Result to the status: UserCancel gives Aborted, Ok gives Succeeded,
                // anything else gives Failed; this runs in finally, so the status is set even if
                // the loop threw.
                if (this.m_ExecutionResult == Result.UserCancel)
                {
                    this.m_ExecutionResultQuickCheck = GALDELIO.Machines.Pritalio.Calibration.SetUpStepController.ExecutionResult.Aborted;
                }
                else if (this.m_ExecutionResult == Result.Ok)
                {
                    this.m_ExecutionResultQuickCheck = GALDELIO.Machines.Pritalio.Calibration.SetUpStepController.ExecutionResult.Succeeded;
                }
                else
                {
                    this.m_ExecutionResultQuickCheck = GALDELIO.Machines.Pritalio.Calibration.SetUpStepController.ExecutionResult.Failed;
                }
	        }

            return this.m_ExecutionResult;
        }

        /// <summary>
        /// Executes all the things
        /// exchange tools, check width before and after dropping and holding
        /// than mill or drill something
        /// </summary>
        /// <returns></returns>
        public Result ExecuteTests()
        {
            this.m_IsCurrentlyExecuting = true;
            this.m_HasOperationBeenStopped = false;

            // Opens a new time-stamped log for every run, closing any log left from the previous
            // one.
            generateLog();
            this.writeToLog("-----------------------------------");
            this.writeToLog("Execution Start!");
            this.writeToLog("-----------------------------------");

            // Counters and result are reset here, but not inside a try block, so they apply only
            // for runs that get this far.
            this.m_Controller.Pritalio.ProcessingMode = GALDELIOProcessingBase.ProcessingMode.SYNCHRONOUS;
            this.m_ExecutionResult = Result.Ok;
            this.m_ExecutedRounds = 0;
            this.m_CounterInAndOutMovementsForCurrentTool = 0;
            this.m_TotalExecutedInAndOutMovements = 0;

            // Both cursors start at the lower-left corner of their area at each run, so a new run
            // starts on a fresh board position.
            this.m_CurrentPositionMill = new Point2D(this.m_Configuration.MillingArea.XMin, this.m_Configuration.MillingArea.YMin);
            this.m_CurrentPositionDrill = new Point2D(this.m_Configuration.DrillingArea.XMin, this.m_Configuration.DrillingArea.YMin);

            // With NumberOfRuns at 0 no round runs, and the result stays Ok, reported as
            // Succeeded.
            while ((this.m_ExecutedRounds < this.m_Configuration.NumberOfRuns) && (this.m_ExecutionResult == Result.Ok) && (!this.m_HasOperationBeenStopped))
            {
                this.writeToLog(string.Format("Starting Round number {0}!", this.m_ExecutedRounds+1));
                this.writeToLog(string.Format("Current Tool Clamp Counter: {0}", this.m_Controller.Pritalio.PritalioSettings.LifeTimeData.ClampCycles));
                // The inner loop leaves by break on the first error or stop; the outer condition
                // then ends the round loop too, since m_ExecutionResult or the stop flag changed.
                for (int instructionInTurn = 0; instructionInTurn < this.m_Configuration.StressTestToolInstructions.Count; instructionInTurn++)
                {
                    // Replaces the log if it reported an exception, before each instruction, so
                    // later messages still reach a file.
                    this.checkLogFileState();
                    ToolExchangeStressTestOneTool currentInstruction = this.m_Configuration.StressTestToolInstructions[instructionInTurn];
                    if (currentInstruction.UseThisToolForTestRun)
                    {
                        int potentialId = currentInstruction.ToolId;
                        // Out-of-range ids are only logged and skipped; they do not fail the
                        // round.
                        if ((potentialId > 0) && (potentialId <= this.m_Controller.ToolHolderMagazine.LastDefinedPos))
                        {
                            if (this.m_HasOperationBeenStopped)
                            {
                                break;
                            }
                            // Side exchange: the test itself drives pick-up and in/out moves; the
                            // else branch leaves the exchange to the controller or to event
                            // handlers.
                            if ((this.m_Controller.ToolExchange is ToolExchangeFromSide)) // from side tool exchange - move in and out
                            {
                                Result resultInAndOut = Result.Ok;
                                // The exchange runs here unless the host is BoardMaster and no
                                // in/out moves are requested; in that case resultInAndOut stays Ok
                                // and no tool is picked up in this branch.
                                if ((currentInstruction.NumberOfMovingInAndOut > 0) || (this.m_Controller.Pritalio.Host != HostApplication.BoardMaster))
                                {
                                    resultInAndOut = this.exchangeToolAndMoveInAndOut(currentInstruction);
                                }

                                // Raised right after the exchange so observers see the new tool
                                // even when no in/out moves ran.
                                this.fireStateChanged(); // dry check after exchanging tools. Important if moving in and out is not done at all...
                                // A dummy tool pattern replaces the real tool data for the tool
                                // just picked up; without a pattern, handlers of the tool-exchange
                                // event take over.
                                if (currentInstruction.ToolTypePattern != DummyTools.DummyToolTypes.Unknown)
                                {
                                    // dummy Tool Test!
                                    // use bMAC pattern and create a tool pattern
	                                DummyTools dummyTool = new DummyTools(currentInstruction.ToolTypePattern, this.m_Controller.Pritalio);
                                    // Dummy tool setup and width or depth adjustment are skipped
                                    // when the exchange failed; that failure is handled at the
                                    // check further down.
                                    if (resultInAndOut == Result.Ok)
                                    {
                                        // The dummy tool becomes the controller's loaded tool
                                        // before parameters are synced; a sync failure is only
                                        // logged and does not stop the run.
                                        this.m_Controller.CurrentlyLoadedTool = dummyTool;
                                        Result resultSyncParameter = this.m_Controller.SyncToolParameters();
                                        if (resultSyncParameter != Result.Ok)
                                        {
                                            this.writeToLog(string.Format("Sync tool parameters returned {0}. Current tool id: {1}", resultSyncParameter, potentialId));
                                        }

                                        // Adjustment runs when explicitly requested or when a
                                        // positive wanted width is set.
                                        if (currentInstruction.MakeMillingWidthAdjustment || (currentInstruction.WantedMillingWidth_um > 0.0))
                                        {
                                            // only set Depth AND Adjust Width if Wanted Milling Width is 0
                                            if (dummyTool.PritalioToolType.IsLongTool())
                                            {
                                                // For long tools the wanted width value is passed to
                                                // AdjustDepth as the depth; when it is 0 or less the
                                                // controller's default depth for this tool type is
                                                // fetched.
                                                double dummyValue = currentInstruction.WantedMillingWidth_um;
                                                if (dummyValue <= 0.0)
                                                {
                                                    // A failure here is kept in resultInAndOut, so it
                                                    // ends the run at the error check below, unlike
                                                    // AdjustDepth failures, which are only logged.
                                                    resultInAndOut = this.m_Controller.GetDefaultAdjustingDepth(dummyTool.PritalioToolType, out dummyValue);
                                                }
                                                
                                                if (resultInAndOut == Result.Ok)
                                                {
                                                    Result resultAdjustDepth = this.m_Controller.MillingDepthAdjuster.AdjustDepth(dummyValue);
                                                    if (resultAdjustDepth != Result.Ok)
                                                    {
                                                        this.writeToLog(string.Format("AdjustDepth returned {0}. Current tool id: {1}. Wanted width (mm): {2}", resultAdjustDepth, potentialId, currentInstruction.WantedMillingWidth_um));
                                                    }
                                                }
                                                else
                                                {
                                                    this.writeToLog("Error getting Adjusting Depth");
                                                }
                                            }
                                            else
                                            {
                                                // Converts micrometres to millimetres: 250 um gives
                                                // 0.25 mm.
                                                double adjustWidth = 0.001 * currentInstruction.WantedMillingWidth_um;

                                                // A milling tool with no wanted width falls back to
                                                // the diameter of its current parameter set.
                                                if ((adjustWidth <= 0.0) && dummyTool.PritalioToolType.IsMillingTool())
                                                {
                                                    adjustWidth = dummyTool.CurrentToolTask.CurrentParameterSet.Diameter;
                                                }

                                                // A width of 0 or less (non-milling tool with no
                                                // wanted width) means no width adjustment;
                                                // AdjustWidth failures are only logged.
                                                if (adjustWidth > 0.0)
                                                {
                                                    Result resultAdjustWidth = this.m_Controller.MillingDepthAdjuster.AdjustWidth(adjustWidth, dummyTool.ToolClass.ShapeAngle, true);
                                                    if (resultAdjustWidth != Result.Ok)
                                                    {
                                                        this.writeToLog(string.Format("AdjustWidth parameters returned {0}. Current tool id: {1}. Wanted width (mm): {2}", resultAdjustWidth, potentialId, adjustWidth));
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Raises the tool-exchange event with the slot id and the
                                    // adjust flag; whatever handlers do is then checked by the
                                    // ActiveToolId comparison below.
                                    this.m_Controller.Pritalio.EventsAndMessages.fireToolExchangeNeeded(this, potentialId, currentInstruction.MakeMillingWidthAdjustment);
                                }
                                this.fireStateChanged(); // dry check after exchanging tools. Important if moving in and out is not done at all...
                                this.writeToLog(string.Format("Number Of Moving In And Out For Current Tool: {0}; Total In And Out: {1}", this.m_CounterInAndOutMovementsForCurrentTool, this.m_TotalExecutedInAndOutMovements));

                                // An exchange or default-depth error ends the round with that
                                // result; otherwise the controller's active tool must match the
                                // instruction, or the run fails with ToolMagazineLockError.
                                if (resultInAndOut != Result.Ok)
                                {
                                    this.writeToLog(string.Format("Error exchanging to tool with id {0}", potentialId));
                                    this.m_ExecutionResult = resultInAndOut;
                                    break;
                                }
                                else if ((currentInstruction.ToolId > 0) && (this.m_Controller.ActiveToolId != currentInstruction.ToolId))
                                {
                                    this.m_ExecutionResult = Result.ToolMagazineLockError;
                                    this.writeToLog(string.Format("Error exchanging to tool with id {0}", potentialId));
                                    break;
                                }
                                this.writeToLog(string.Format("Succesful exchanging to tool with id {0}", potentialId));
                            }
                            else
                            {
                                // Non-side exchange: on BoardMaster hosts the tool change is
                                // requested from event handlers, otherwise the controller's
                                // ExchangeTool does it.
                                Result resultToolExchange;
                                if (this.m_Controller.Pritalio.Host == HostApplication.BoardMaster)
                                {
                                    // After removing the tool and raising the event, success is
                                    // read from controller state: the active tool must equal the
                                    // slot and, if adjustment was requested, the adjusted height
                                    // must exceed 0.001 in magnitude (0.0005 counts as not
                                    // adjusted).
                                    this.m_Controller.RemoveTool();
                                    this.m_Controller.Pritalio.EventsAndMessages.fireToolExchangeNeeded(this, potentialId, currentInstruction.MakeMillingWidthAdjustment);
                                    if ((this.m_Controller.ActiveToolId == potentialId) && ((!currentInstruction.MakeMillingWidthAdjustment || (Math.Abs(this.m_Controller.ActiveToolAdjustedHeight) > 0.001))))
                                    {
                                        resultToolExchange = Result.Ok;
                                    }
                                    else
                                    {
                                        this.writeToLog("Either ToolExchange or Milling Width Adjustment failed!");
                                        resultToolExchange = Result.ToolMagazineLockError;
                                    }
                                }
                                else
                                {
                                    resultToolExchange = this.m_Controller.ExchangeTool(potentialId, currentInstruction.ToolType);
                                }

                                // Raised once the exchange result is known so observers see the
                                // new tool even when no in/out moves ran.
                                this.fireStateChanged(); // dry check after exchanging tools. Important if moving in and out is not done at all...
                                if (resultToolExchange != Result.Ok)
                                {
                                    this.writeToLog(string.Format("Error exchanging to tool with id {0}", potentialId));
                                    this.m_ExecutionResult = resultToolExchange;
                                    break;
                                }
                                this.writeToLog(string.Format("Succesful exchanging to tool with id {0}", potentialId));
                            }

                            // Optional machining with the tool just loaded; its failure ends the
                            // run like an exchange error.
                            if (currentInstruction.MillOrDrillAfterPickingUp)
                            {
                                Result resultMillOrDrill = this.makeMillOrDrillOperation(currentInstruction);
                                if (resultMillOrDrill != Result.Ok)
                                {
                                    this.writeToLog(string.Format("Error making mill or drill operation", potentialId));
                                    this.m_ExecutionResult = resultMillOrDrill;
                                    break;
                                }
                                this.writeToLog("Successfully made mill or drill operation."); 
                            }
                        }
                        else
                        {
                            this.writeToLog(string.Format("Invalid position {0}. No operation done.", potentialId));
                        }
                    }
                }

                // A round counts only when it finished cleanly; an interrupted or failed round
                // leaves ExecutedRounds unchanged.
                if ((this.m_ExecutionResult == Result.Ok) && (!this.m_HasOperationBeenStopped))
                {
                    this.m_ExecutedRounds++;
                    this.fireStateChanged();
                }
            }

            // RESET Stuff
            this.m_Controller.Pritalio.SpindleMotor.SetRotation(0);
            // Runs after the round loop whatever its outcome, together with the spindle stop just
            // above, so the machine is left with spindle and exhaust off.
            this.m_Controller.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);

            // A stop request overrides any earlier result, including an error, so a stopped run is
            // always reported as Aborted.
            if (this.m_HasOperationBeenStopped)
            {
                this.writeToLog("Aborted by user.");
                this.m_ExecutionResult = Result.UserCancel;
            }

            // Same mapping as the quick check: UserCancel gives Aborted, Ok gives Succeeded, other
            // results give Failed.
            if (this.m_ExecutionResult == Result.UserCancel)
            {
                this.m_ExecutionResultFullTests = GALDELIO.Machines.Pritalio.Calibration.SetUpStepController.ExecutionResult.Aborted;
            }
            else if (this.m_ExecutionResult == Result.Ok)
            {
                this.m_ExecutionResultFullTests = GALDELIO.Machines.Pritalio.Calibration.SetUpStepController.ExecutionResult.Succeeded;
            }
            else
            {
                this.m_ExecutionResultFullTests = GALDELIO.Machines.Pritalio.Calibration.SetUpStepController.ExecutionResult.Failed;
            }
            this.writeToLog(string.Format("Finished executing tests. Wanted runs: {0}; Executed Runs: {1}; Function Result: {2}", this.m_Configuration.NumberOfRuns, this.m_ExecutedRounds, this.m_ExecutionResult));
            this.writeToLog(string.Format("Current Tool Clamp Counter: {0}", this.m_Controller.Pritalio.PritalioSettings.LifeTimeData.ClampCycles));
            // Cleared before the final StateChanged so observers see the run as finished when they
            // refresh.
            this.m_IsCurrentlyExecuting = false;
            this.writeToLog("-----------------------------------");
            this.writeToLog("   Execution Finished!");
            this.writeToLog("-----------------------------------");
            this.fireStateChanged();
            // Persists the machine settings, including the lifetime data whose clamp cycle count
            // is logged above.
            this.m_Controller.Pritalio.PritalioSettings.SaveSettings();
            
            // A user stop is returned as Ok; callers must read ExecutionResult or
            // ExecutionResultFullTests to tell a stopped run from a finished one.
            return (this.m_ExecutionResult == Result.UserCancel) ? Result.Ok : this.m_ExecutionResult;
        }

        /// <summary>
        /// Substitution for MacThread.MakeMillOrDrillOperation
        /// </summary>
        /// <returns></returns>
        private Result makeMillOrDrillOperation(ToolExchangeStressTestOneTool theCurrentInstruction)
        {
            // Repeats the caller's check so the method also returns Ok without side effects when
            // called for an instruction that does not want machining.
            if (theCurrentInstruction.MillOrDrillAfterPickingUp == false)
            {
                return Result.Ok;
            }

            // Tool type comes from the machine's Pen, which exchangeToolAndMoveInAndOut sets on a
            // successful pick-up; a milling tool without an adjustment request is logged and
            // skipped with Ok, not failed.
            if (m_Controller.Pritalio.Pen.CurrentToolType.IsMillingTool() && (theCurrentInstruction.MakeMillingWidthAdjustment == false))
            {
                this.writeToLog("ERROR: Milling line activated, but milling width was not adjusted. Performing no operation.");
                return Result.Ok;
            }

            Result resultMillOrDrillOperation;
            // Treatment of Tools
            PritalioToolType currentToolType = m_Controller.Pritalio.Pen.CurrentToolType;
            // Reference-hole drilling tools are deliberately not used here and return Ok; all
            // other drilling tools drill one point.
            if (currentToolType.IsDrillingTool())
            {
                if (currentToolType != PritalioToolType.REFHOLEDRILLING)
                {
                    resultMillOrDrillOperation = this.makeDrill();
                }
                else
                {
                    resultMillOrDrillOperation = Result.Ok;
                }
            }
            else if (currentToolType.IsMillingTool())
            {
                // An adjusted height under 0.001 in magnitude means the width was never set; this
                // returns ToolMagazineLockError, which ends ExecuteTests.
                if (Math.Abs(m_Controller.ActiveToolAdjustedHeight) < 0.001)
                {
                    this.writeToLog("ERROR: Milling line activated, but milling width was not adjusted although event has been called. Performing no operation.");
                    resultMillOrDrillOperation = Result.ToolMagazineLockError;
                }
                else
                {
                    resultMillOrDrillOperation = this.makeMill();
                }
            }
            else
            {
                // Tools that are neither drilling nor milling are logged and skipped with Ok, so
                // the round continues.
                this.writeToLog("Tool Type not valid for mill or drill test operation!");
                resultMillOrDrillOperation = Result.Ok;
            }
            return resultMillOrDrillOperation;
        }

        /// <summary>
        /// executes milling test
        /// </summary>
        /// <returns></returns>
        private Result makeMill()
        {
            // Line length must be positive, the area must be at least one line distance tall and
            // one line length wide; otherwise nothing is milled and Ok is returned.
            if ((this.m_Configuration.MillingLineLength_mm <= 0)
                || ((this.m_Configuration.MillingArea.YMax - this.m_Configuration.MillingArea.YMin) < this.m_Configuration.MillingLineDistance_mm)
                || ((this.m_Configuration.MillingArea.XMax - this.m_Configuration.MillingArea.XMin) < this.m_Configuration.MillingLineLength_mm))
            {
                this.writeToLog("StressTest: makeMill: At least 2 lines need to fit into Milling Area. No Milling done!");
                return Result.Ok;
            }

            // A cursor outside the area means the board is used up; the user is asked to replace
            // it.
            if (!this.m_Configuration.MillingArea.IsInside(this.m_CurrentPositionMill))
            {
                DialogResult uiResult = UIHelper.ShowServiceMessageBox(this.m_Controller.Pritalio.InvokableForm, this.m_Controller.Pritalio.ApplicationMainForm, "Milling Area full! Please change the board! Press OK when ready and CANCEL to reuse current board", "Board full", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                // The milling cursor restarts at the corner on OK and on Cancel; only OK also
                // restarts the drilling cursor, because a new board frees both areas.
                this.m_CurrentPositionMill.X = this.m_Configuration.MillingArea.XMin;
                this.m_CurrentPositionMill.Y = this.m_Configuration.MillingArea.YMin;
                if (uiResult == DialogResult.OK)
                {
                    this.m_CurrentPositionDrill.X = this.m_Configuration.DrillingArea.XMin;
                    this.m_CurrentPositionDrill.Y = this.m_Configuration.DrillingArea.YMin;
                }
            }

            // Exhaust is switched on only around the cut and off again afterwards, even if
            // MillLine failed, before its result is returned.
            this.m_Controller.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
            // Mills one horizontal line from the cursor to cursor plus line length at the same Y,
            // at the configured spindle speed.
            Result retVal = this.m_Controller.Pritalio.Milling.MillLine(this.m_CurrentPositionMill, new Point2D(this.m_CurrentPositionMill.X + this.m_Configuration.MillingLineLength_mm, this.m_CurrentPositionMill.Y), this.m_Configuration.MotorRotationForMillingAndDrilling_rpm);
            // The cursor moves past the line and the gap: length 30 and distance 5 move X from 0
            // to 35.
            this.m_CurrentPositionMill.X += this.m_Configuration.MillingLineLength_mm;
            this.m_CurrentPositionMill.X += this.m_Configuration.MillingLineDistance_mm;
            // Wraps to the next row when the next line's start or end would leave the area: XMin
            // 0, XMax 90, length 30, distance 5 gives lines at 0 and 35, then 70 would end at 100,
            // so X returns to 0 and Y grows by 5.
            if ((!this.m_Configuration.MillingArea.IsInside(this.m_CurrentPositionMill)) || (!this.m_Configuration.MillingArea.IsInside(new Point2D(this.m_CurrentPositionMill.X + this.m_Configuration.MillingLineLength_mm, this.m_CurrentPositionMill.Y))))
            {
                this.m_CurrentPositionMill.X = this.m_Configuration.MillingArea.XMin;
                this.m_CurrentPositionMill.Y += this.m_Configuration.MillingLineDistance_mm;
            }

            
            this.m_Controller.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
            return retVal;
        }

        /// <summary>
        /// executes making drill test
        /// </summary>
        /// <returns></returns>
        private Result makeDrill()
        {
            // The distance must be positive and fit at least once in both directions of the area;
            // otherwise nothing is drilled and Ok is returned.
            if ((this.m_Configuration.DrillingPointDistance_mm <= 0)
                || ((this.m_Configuration.DrillingArea.YMax - this.m_Configuration.DrillingArea.YMin) < this.m_Configuration.DrillingPointDistance_mm)
                || ((this.m_Configuration.DrillingArea.XMax - this.m_Configuration.DrillingArea.XMin) < this.m_Configuration.DrillingPointDistance_mm))
            {
                this.writeToLog("StressTest: makeDrill: At least 4 points need to fit into Drilling Area. No Drilling done!");
                return Result.Ok;
            }

            // Same board-change handling as makeMill, with the roles swapped: OK also resets the
            // milling cursor.
            if (!this.m_Configuration.DrillingArea.IsInside(this.m_CurrentPositionDrill))
            {
                DialogResult uiResult = UIHelper.ShowServiceMessageBox(this.m_Controller.Pritalio.InvokableForm, this.m_Controller.Pritalio.ApplicationMainForm, "Drilling Area full! Please change the board! Press OK when ready and CANCEL to reuse current board", "Board full", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                this.m_CurrentPositionDrill.X = this.m_Configuration.DrillingArea.XMin;
                this.m_CurrentPositionDrill.Y = this.m_Configuration.DrillingArea.YMin;
                if (uiResult == DialogResult.OK)
                {
                    this.m_CurrentPositionMill.X = this.m_Configuration.MillingArea.XMin;
                    this.m_CurrentPositionMill.Y = this.m_Configuration.MillingArea.YMin;
                }
            }

            this.m_Controller.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.On);
            // Exhaust is on only around the single hole; the drill result is returned after the
            // cursor advance and exhaust off.
            Result retVal = this.m_Controller.Pritalio.Drilling.Drill(this.m_CurrentPositionDrill, this.m_Configuration.MotorRotationForMillingAndDrilling_rpm);
            // Steps right by the point distance and wraps to a new row when leaving the area: XMin
            // 0, XMax 10, distance 4 drills at 0, 4 and 8, then 12 is outside, so X returns to 0
            // and Y grows by 4.
            this.m_CurrentPositionDrill.X += this.m_Configuration.DrillingPointDistance_mm;
            if (!this.m_Configuration.DrillingArea.IsInside(this.m_CurrentPositionDrill))
            {
                this.m_CurrentPositionDrill.X = this.m_Configuration.DrillingArea.XMin;
                this.m_CurrentPositionDrill.Y += this.m_Configuration.DrillingPointDistance_mm;
            }

            this.m_Controller.Pritalio.VacuumCleaner.SetVacuumStatus(ExhaustState.Off);
            return retVal;
        }

        /// <summary>
        /// Does tool exchange, then picks up and lays down tool to check tool diameter before and after
        /// </summary>
        /// <param name="theCurrentInstruction"></param>
        /// <returns></returns>
        private Result exchangeToolAndMoveInAndOut(ToolExchangeStressTestOneTool theCurrentInstruction)
        {
            // The side-specific pick-up and step offsets are needed below; any other exchange type
            // gives InternalError without moving.
            ToolExchangeFromSide magToolExchange = this.m_Controller.ToolExchange as ToolExchangeFromSide;
            if (magToolExchange == null)
            {
                return Result.InternalError;
            }

            int potentialId = theCurrentInstruction.ToolId;
            PritalioToolType potentialToolType = theCurrentInstruction.ToolType;

            Result resultLayingDown = Result.Ok;
            // An ActiveToolId of 0 or more means a tool is held and must be laid down first; -1
            // (set on failed pick-up below) means no tool. Any lay-down failure is reported as
            // ToolMagazineLockError.
            if (this.m_Controller.ActiveToolId >= 0)
            {
                resultLayingDown = this.m_Controller.RemoveTool();
                if (resultLayingDown != Result.Ok)
                {
                    this.writeToLog("Laying down tool failed!");
                    return Result.ToolMagazineLockError;
                }
            }

            this.m_CounterInAndOutMovementsForCurrentTool = 0;
            this.fireStateChanged();

            // Exchange
            bool offsetAdjusted = false;
            // The instruction's pick-up offset is applied by temporarily changing the global
            // change height, restored in finally even if the pick-up throws: 10.0 with offset 0.5
            // picks up at 10.5, then goes back to 10.0. Offsets within 0.001 mm are ignored.
            double originalHeight = this.m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm;
            Result resultExchangeTool = Result.ToolMagazineLockError;
            try
            {
                if (Math.Abs(theCurrentInstruction.PickUpHeightOffset_mm) > 0.001)
                {
                    offsetAdjusted = true;
                    this.m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm += theCurrentInstruction.PickUpHeightOffset_mm;
                }
                resultExchangeTool = magToolExchange.executePickUp(potentialId, potentialToolType, false);
                
            }
            finally
            {
                if (offsetAdjusted)
                {
                    this.m_Controller.Pritalio.PritalioSettings.ToolMagazineChangeHeight_mm = originalHeight;
                }
            }
            
            // executePickUp does not update controller state here, so the active tool id and the
            // Pen's tool type are set by hand on success.
            if (resultExchangeTool == Result.Ok)
            {
                this.m_Controller.ActiveToolId = potentialId;
                if (this.m_Controller.Pritalio.Pen != null)
                {
                    this.m_Controller.Pritalio.Pen.CurrentToolType = potentialToolType;
                }

                this.writeToLog("Succesfully changed to tool " + potentialId);

                // After a good pick-up, the tool is moved in and out, then Z goes to 0; the Z
                // move's result becomes the method's result.
                Result resultInOut = this.moveInAndOut(theCurrentInstruction);
                if (resultInOut != Result.Ok)
                {
                    this.writeToLog("Error in moving in and out.");
                    return resultInOut;
                }

                Result resultingZAxisMove = this.m_Controller.Pritalio.ZAxis.MoveAbsZ(0.0);
                if (resultingZAxisMove != Result.Ok)
                {
                    this.writeToLog("Error Moving Z to 0.0");
                }

                return resultingZAxisMove;
            }
            else
            {
                // On a failed pick-up the controller is set to hold no tool, with unknown shape
                // and a closed clamp, before the pick-up error is returned.
                this.m_Controller.ActiveToolId = -1;
                this.m_Controller.CurrentToolAngle = GALDELIO.Core.Client.IContracts.Enumerations.Type.ToolShapeType.Unknown;
                this.m_Controller.Pritalio.Clamp.Close();
                if (this.m_Controller.Pritalio.Pen != null)
                {
                    this.m_Controller.Pritalio.Pen.CurrentToolType = PritalioToolType.NONE;
                }
                this.writeToLog("Tool Exchange to Tool " + potentialId + "not successful.");
                return resultExchangeTool;
            }
        }

        /// <summary>
        /// moves a tool in the magazine and out
        /// </summary>
        /// <param name="theCurrentInstruction"></param>
        /// <returns></returns>
        private Result moveInAndOut(ToolExchangeStressTestOneTool theCurrentInstruction)
        {
            Result retVal = Result.Ok;
            int potentialId = theCurrentInstruction.ToolId;
            
            // Repeats NumberOfMovingInAndOut times; 0 or less does nothing and returns Ok.
            for (int i = 1; i <= theCurrentInstruction.NumberOfMovingInAndOut; i++)
            {
                // A stop request ends the loop with Ok; ExecuteTests reads the flag itself and
                // turns it into UserCancel.
                if (this.m_HasOperationBeenStopped)
                {
                    break;
                }

                // The exchange state is marked as inside the magazine and saved before moving; it
                // is set back to SAFE and saved only after both moves succeed, so on a failed move
                // it stays InMagazineWithClampClosed.
                this.m_Controller.ToolExchangeState = ToolExchangeState.InMagazineWithClampClosed;
                this.m_Controller.ToolExchange.SaveRestoreConfig();

                // Moves in XY to the holder position; the tool's own slot is used, since it is
                // held in the clamp.
                Result resultXYAxisMove = this.m_Controller.Pritalio.Movement.MoveAbs(this.m_Controller.ToolHolderMagazine[potentialId].Position.X, this.m_Controller.ToolHolderMagazine[potentialId].Position.Y, false);
                if (resultXYAxisMove != Result.Ok)
                {
                    this.writeToLog("Error moving into magazine");
                    retVal = resultXYAxisMove;
                    break;
                }
                this.writeToLog("Moved into the magazine!");
                // Moves out by the side exchange's relative step offsets from the holder position.
                resultXYAxisMove = this.m_Controller.Pritalio.Movement.MoveAbs(
                        this.m_Controller.ToolHolderMagazine[potentialId].Position.X + ((ToolExchangeFromSide)this.m_Controller.ToolExchange).RelativeStepMoveDownX_mm,
                        this.m_Controller.ToolHolderMagazine[potentialId].Position.Y + ((ToolExchangeFromSide)this.m_Controller.ToolExchange).RelativeStepMoveDownY_mm, false
                );
                if (resultXYAxisMove != Result.Ok)
                {
                    this.writeToLog("Error moving out of magazine");
                    retVal = resultXYAxisMove;
                    break;
                }
                this.writeToLog("Moved out of magazine!");

                this.m_Controller.ToolExchangeState = ToolExchangeState.SAFE;
                this.m_Controller.ToolExchange.SaveRestoreConfig();
                // Counted only after both moves succeeded; StateChanged then lets observers show
                // the new totals.
                this.m_CounterInAndOutMovementsForCurrentTool++;
                this.m_TotalExecutedInAndOutMovements++;

                this.fireStateChanged();
            }

            return retVal;
        }


        protected void writeToLog(string theMessage)
        {
        }

        /// <summary>
        /// Save configuration for stress test to file
        /// </summary>
        /// <returns></returns>
        public Result SaveConfiguration()
        {
            // Cancelling the dialog or choosing no file name returns Ok without writing anything.
            SaveFileDialog saveFileDialog = new SaveFileDialog();
            DialogResult diagResult = saveFileDialog.ShowDialog();

            if ((diagResult == DialogResult.OK) && (string.IsNullOrEmpty(saveFileDialog.FileName) == false))
            {
                FileStream theStreamOpenXMLFile = null;
                try
                {
                    // Serialize configuration class
                    XmlSerializer xmlSerialzer = new XmlSerializer(typeof(ToolExchangeStressTestConfiguration));
                    // FileMode.Create overwrites an existing file of the same name.
                    theStreamOpenXMLFile = new FileStream(saveFileDialog.FileName, FileMode.Create);
                    xmlSerialzer.Serialize(theStreamOpenXMLFile, this.m_Configuration);
                    return Result.Ok;
                }
                catch
                {
                    // Any failure, including I/O errors, is reported as ParseError.
                    return Result.ParseError;
                }
                finally
                {
                    // The stream is closed in finally on both success and failure.
                    if (theStreamOpenXMLFile != null)
                    {
                        theStreamOpenXMLFile.Close();
                    }
                }
            }

            return Result.Ok;
        }

        /// <summary>
        /// Load configuration for stress test from file
        /// </summary>
        /// <returns></returns>
        public Result LoadConfiguration()
        {
            OpenFileDialog openFileDialog = new OpenFileDialog();
            // Cancelling or choosing no file name returns Ok and keeps the current configuration.
            DialogResult diagResult = openFileDialog.ShowDialog();

            if ((diagResult == DialogResult.OK) && (string.IsNullOrEmpty(openFileDialog.FileName) == false))
            {
                FileStream theStreamOpenXMLFile = null;
                try
                {
                    // De-serialize configuration class from file
                    XmlSerializer xmlSerialzer = new XmlSerializer(typeof(ToolExchangeStressTestConfiguration));
                    // FileMode.Open requires the file to exist; a missing file ends in the catch
                    // below.
                    theStreamOpenXMLFile = new FileStream(openFileDialog.FileName, FileMode.Open);
                    // Replaces the whole configuration object; on an exception the old one is
                    // kept, because the assignment happens only after deserialization returned.
                    this.m_Configuration = xmlSerialzer.Deserialize(theStreamOpenXMLFile) as ToolExchangeStressTestConfiguration;
                    return Result.Ok;
                }
                catch
                {
                    // Every exception, whether from opening or from parsing, is reported as
                    // ParseError.
                    return Result.ParseError;
                }
                finally
                {
                    if (theStreamOpenXMLFile != null)
                    {
                        theStreamOpenXMLFile.Close();
                    }
                }
            }

            return Result.Ok;
        }

        /// <summary>
        /// result of the last execution
        /// </summary>
        public Result ExecutionResult
        {
            get { return this.m_ExecutionResult; }
            set { this.m_ExecutionResult = value; }
        }

        /// <summary>
        /// execution result for quick test
        /// </summary>
        public ExecutionResult ExecutionResultQuickCheck
        {
            get { return this.m_ExecutionResultQuickCheck; }
            set { this.m_ExecutionResultQuickCheck = value; }
        }

        /// <summary>
        /// execution result for full test (tool exchange, etc)
        /// </summary>
        public ExecutionResult ExecutionResultFullTests
        {
            get { return this.m_ExecutionResultFullTests; }
            set { this.m_ExecutionResultFullTests = value; }
        }

        /// <summary>
        /// create log for stress test
        /// </summary>
        private void generateLog()
        {
            // An empty LogFileLocation turns logging off for this run by leaving m_Log null.
            if (string.IsNullOrEmpty(this.m_Configuration.LogFileLocation))
            {
                this.m_Log = null;
            }
            else
            {
                // The previous log is disposed before a new one replaces it.
                if (this.m_Log != null)
                {
                    this.m_Log.Dispose();
                }

                string logPath = string.Empty;
                // The machine fills in a directory for logs through the ref argument; if it stays
                // empty, LogFile is created with the name alone.
                this.m_Controller.Pritalio.AddPathInformation(ref logPath);

                // LogFileLocation is used as a name prefix followed by the time as HHmmss: prefix
                // "stress" at 14:05:09 gives "stress_140509.txt".
                string logName = string.Format("{3}_{0}{1}{2}.txt", DateTime.Now.Hour.ToString("00"), DateTime.Now.Minute.ToString("00"), DateTime.Now.Second.ToString("00"), this.m_Configuration.LogFileLocation);
                if (!string.IsNullOrEmpty(logPath))
                {
                    this.m_Log = new LogFile(logName, logPath);
                }
                else
                {
                    this.m_Log = new LogFile(logName);
                }
            }
        }

        /// <summary>
        /// checks log file state, creates new file if needed
        /// </summary>
        private void checkLogFileState()
        {
            // After an exception inside the log, the file is dropped and a new one is opened with
            // a fresh time stamp, so later messages go to a new file.
            if ((this.m_Log != null) && this.m_Log.HasExceptionOccured)
            {
                this.m_Log.Dispose();
                this.m_Log = null;
                this.generateLog();
            }
        }
	}
}
