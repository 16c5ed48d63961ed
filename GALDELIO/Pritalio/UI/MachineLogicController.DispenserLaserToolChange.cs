/*
 * Picks and applies tool-related machine steps: readjusting milling depth or working height for a
 * tool, and mounting dispenser or laser tools. readjustMillingDepth chooses between depth
 * adjustment and height adjustment from the tool type and the depth-limiter state, uses up the two
 * one-shot force flags, and may ask the operator with a yes/no dialog before raising Z. The
 * dispenser and laser changes find the first tool instance of a class in the tool library, or
 * create one, skip or re-activate when that class is already mounted, and otherwise exchange the
 * tool. The dispenser path also switches the head type and refreshes head availability.
 * ProcessLaserToolChange turns the laser outcome into a Result code.
 */
namespace GALDELIO.Pritalio.UI
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.Client.IContracts.Enumerations.State;
    using GALDELIO.Core.Client.IContracts.Enumerations.Type;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.CPro2DBase.Machines.Enumerations;

    /// <summary>
    /// Handles the management and sequencing of operations of the pritalio machine.
    /// </summary>
    public partial class MachineLogicController : CPro2DBase.UI.MachineLogicController
    {
        /// <summary>
        /// Compared with toolClass.Type cast to int; on a match with the depth limiter On, working
        /// height is adjusted instead of milling depth.
        /// </summary>
        private const int DepthLimiterToolTypeCode = 180;
        /// <summary>
        /// Returned by ProcessLaserToolChange for ERROR_Internal, ERROR_ToolChangeWasAborted or any
        /// other non-OK outcome.
        /// </summary>
        private const Result LaserToolChangeFailedResult = (Result)1910;

        /// <summary>
        /// Readjusts the milling depth or the working height for the given tool instance.
        /// </summary>
        /// <param name="theToolInstance">The actual tool instance.</param>
        /// <param name="theDepth">The requested depth.</param>
        /// <param name="theManualForceOperation">If true, the adjustment is forced.</param>
        /// <returns>An error code if the operation failed.</returns>
        private Result readjustMillingDepth(ToolInstance theToolInstance, double theDepth, bool theManualForceOperation)
        {
            Result result;
            Machines.ToolControlling.ToolController toolController;
            ToolClass toolClass;
            bool isDepthGiven;
            bool isDepthValid = true;
            bool adjustMillingDepth;
            bool adjustWorkingHeight;
            bool forceAdjustment;
            double millingDepth;

            // Either infinity means no depth was given; for example PositiveInfinity takes the
            // else branch, giving theDepth -1 and myProcessingZPos double.MaxValue.
            isDepthGiven = !double.IsInfinity(theDepth);
            if (isDepthGiven)
            {
                // With a tool sensor the requested depth is replaced, not offset: 2.1, or 5 when
                // the limiter state is On (Off or any other TripleState keeps 2.1).
                if (Pritalio.ToolController.MillingDepthAdjuster.HasToolSensor)
                {
                    theDepth = 2.1;
                    if (Pritalio.Pen.IsDepthLimiterMounted == TripleState.On)
                        theDepth = 5d;
                }

                // Stored before validation, so a negative depth is still written to
                // myProcessingZPos.
                myProcessingZPos = theDepth;
                // A negative depth only stops the working-height path further down; milling depth
                // adjustment still runs.
                isDepthValid = theDepth >= 0d;
            }
            else
            {
                // isDepthValid stays true here, so a working-height tool still reaches
                // AdjustAtDistance with -1.
                theDepth = -1d;
                myProcessingZPos = double.MaxValue;
            }

            toolController = Pritalio.ToolController;
            toolClass = theToolInstance.ToolClass;
            // A type can set both flags; the milling branch is tested first and always returns, so
            // milling wins.
            adjustMillingDepth = GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsMillingTool(toolClass.Type);
            adjustWorkingHeight = GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsDrillingTool(toolClass.Type);

            // Surface tools are moved to working height only when a depth was given.
            if (isDepthGiven && GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsSurfaceTool(toolClass.Type))
            {
                adjustMillingDepth = false;
                adjustWorkingHeight = true;
            }

            if ((int)toolClass.Type == DepthLimiterToolTypeCode && Pritalio.Pen.IsDepthLimiterMounted == TripleState.On)
            {
                adjustMillingDepth = false;
                adjustWorkingHeight = true;
            }

            // The force flags act once: they are merged here and cleared on the next step on every
            // path, early returns included. For example, ForceWorkingHeightAdjustment set with a
            // milling tool forces nothing and is still cleared.
            forceAdjustment = theManualForceOperation;
            forceAdjustment |= ForceWorkingHeightAdjustment && adjustWorkingHeight;
            forceAdjustment |= ForceMillingDepthAdjustment && adjustMillingDepth;
            ForceMillingDepthAdjustment = ForceWorkingHeightAdjustment = false;

            if (adjustMillingDepth)
            {
                // Needs a non-null CurrentToolTask. After the tool-use cycle passes the class
                // threshold, the step is added; for example 0.3 with step 0.05 gives 0.35.
                millingDepth = theToolInstance.CurrentToolTask.MaxPenetrationDepth;
                if (myToolInUseCycle > toolClass.ThresholdLifeCycle_AdjustmentIncrease)
                    millingDepth += toolClass.AdjustmentIncrease_Step;

                // With the limiter mounted and the pen down, no adjustment is done: No returns
                // Successfull without moving, and Yes raises Z to the pen-up height and returns
                // that move's result.
                if (Pritalio.IsConnected && Pritalio.Pen.IsDepthLimiterMounted == TripleState.On && Pritalio.Pen.CurrentState == PenState.Down)
                {
                    DialogResult dr = MessageBox.Show(Form.ActiveForm,
                        Properties.Resources.MessageBox_MillingToolIsMounted,
                        Properties.Resources.MessageBox_MillingToolIsMounted_Caption,
                        MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                    if (dr != DialogResult.Yes)
                        return Result.Successfull;

                    result = moveAbsZ2(Pritalio.Pen.PenUpHeight_mm, true);
                    double aZ_mm = 0d;
                    Pritalio.ZAxis.ReadMachinePosition(ref aZ_mm);
                    return result;
                }

                // theDepth is not used on this path; the depth comes only from the task and the
                // wear step.
                result = toolController.MillingDepthAdjuster.AdjustDepth(millingDepth, forceAdjustment);
                return result;
            }

            // No-op success for tools that need no height adjustment, for an offline machine, or
            // for a negative requested depth.
            if (!adjustWorkingHeight || !Pritalio.IsConnected || !isDepthValid)
                return Result.Successfull;

            // The same prompt as the milling branch, but shown only when the adjuster has no tool
            // sensor.
            if (Pritalio.IsConnected && Pritalio.Pen.IsDepthLimiterMounted == TripleState.On && Pritalio.Pen.CurrentState == PenState.Down
                && !Pritalio.ToolController.MillingDepthAdjuster.HasToolSensor)
            {
                DialogResult dr = MessageBox.Show(Form.ActiveForm,
                    Properties.Resources.MessageBox_WorkingHeightToolIsMounted,
                    Properties.Resources.MessageBox_WorkingHeightToolIsMounted_Caption,
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                if (dr != DialogResult.Yes)
                    return Result.Successfull;

                result = moveAbsZ2(Pritalio.Pen.PenUpHeight_mm, true);
                double aZ_mm = 0d;
                Pritalio.ZAxis.ReadMachinePosition(ref aZ_mm);
                return result;
            }

            // theDepth is the sensor value, the caller's depth, or -1 when none was given.
            result = toolController.MillingDepthAdjuster.AdjustAtDistance(theDepth, forceAdjustment);
            return result;
        }

        /// <summary>
        /// A null class means choose a dispenser class automatically from the tool library.
        /// </summary>
        private ToolChangeResult processDispenserToolChange(ToolClass theToolToUse)
        {
            ToolInstance toolInstance = null;
            List<ToolInstance> toolInstanceList = null;
            IEnumerable<ToolClass> filteredToolClasses;
            ToolInstance mountedToolInstance;

            if (theToolToUse == null)
            {
                filteredToolClasses = Pritalio.ToolLibrary.ToolDataHandler.GetFilteredToolClasses(new ToolClassFilter(ToolType.Dispenser));
                if (filteredToolClasses != null)
                {
                    // Takes the first dispenser class that already has instances, else the first
                    // class in the filter's order; a found list is kept for reuse below.
                    foreach (ToolClass current in filteredToolClasses)
                    {
                        // fall back to the first dispenser tool if none has an instance
                        if (theToolToUse == null)
                            theToolToUse = current;

                        toolInstanceList = Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByClass(current);
                        if (toolInstanceList != null && toolInstanceList.Count > 0)
                        {
                            theToolToUse = current;
                            break;
                        }
                    }
                }

                // Still null only when the filter returned null or no classes.
                if (theToolToUse == null)
                {
                    UILogicController.MessageController.AddMessage(MSG_TYPE.WARNING, Properties.Resources.Message_NoDispenserToolFound);
                    updateHeadAvailability();
                    return ToolChangeResult.ERROR_Internal;
                }
            }

            // When the same class is already active nothing is exchanged and OK_ToolWasNotChanged
            // is reported.
            mountedToolInstance = this.Pritalio.Dispenser.ActiveDispenseTool;
            if (mountedToolInstance != null && mountedToolInstance.ToolClass.ClassID == theToolToUse.ClassID)
            {
                updateHeadAvailability();
                return ToolChangeResult.OK_ToolWasNotChanged;
            }

            if (toolInstanceList == null)
                toolInstanceList = Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByClass(theToolToUse);

            // Reuses the first existing instance, else creates one; the result of
            // CreateToolInstance is not checked, but a null instance is caught below.
            if (toolInstanceList != null && toolInstanceList.Count >= 1)
                toolInstance = toolInstanceList[0];
            else
                Pritalio.ToolLibrary.ToolDataHandler.CreateToolInstance(theToolToUse, out toolInstance);

            // The head type switches only after a successful exchange; each return path calls
            // updateHeadAvailability first.
            if (toolInstance == null || this.Pritalio.Dispenser.ExchangeDispenseTool(toolInstance) != Result.Successfull)
            {
                updateHeadAvailability();
                return ToolChangeResult.ERROR_Internal;
            }

            this.switchHeadType(HeadTypes.DispenserHead);
            updateHeadAvailability();

            return ToolChangeResult.OK_ToolWasChanged;
        }

        private ToolChangeResult processLaserToolChange(ToolClass theToolToUse)
        {
            Result result = Result.Successfull;
            ToolInstance toolInstance = null;
            List<ToolInstance> toolInstanceList = null;
            ToolInstance mountedToolInstance;
            bool wasToolChangeInProgress;

            // Ends the laser change before any library lookup when the laser head isn't available
            // for the machine.
            if (!this.Pritalio.Head.IsHeadAvailableForMachine(HeadTypes.LaserHead))
                return ToolChangeResult.ERROR_ToolChangeWasAborted;

            toolInstanceList = Pritalio.ToolLibrary.ToolDataHandler.FindToolInstancesByClass(theToolToUse);

            if (toolInstanceList != null && toolInstanceList.Count >= 1)
                toolInstance = toolInstanceList[0];
            else
                result = Pritalio.ToolLibrary.ToolDataHandler.CreateToolInstance(theToolToUse, out toolInstance);

            mountedToolInstance = this.Pritalio.PritalioLaser.ActiveLaserTool;
            // A class that is already mounted still gets SetActiveLaserTool with the found or new
            // instance, a missing CurrentToolTask filled in, and OK_ToolWasChanged, not
            // OK_ToolWasNotChanged.
            if (mountedToolInstance != null && mountedToolInstance.ToolClass.ClassID == theToolToUse.ClassID)
            {
                result = this.Pritalio.PritalioLaser.SetActiveLaserTool(toolInstance);

                if (this.Pritalio.PritalioLaser.ActiveLaserTool.CurrentToolTask == null)
                    this.Pritalio.PritalioLaser.ActiveLaserTool.CurrentToolTask = toolInstance.CurrentToolTask;

                if (result != Result.Successfull)
                    return ToolChangeResult.ERROR_Internal;

                return ToolChangeResult.OK_ToolWasChanged;
            }

            if (toolInstance == null)
                return ToolChangeResult.ERROR_Internal;

            // IsToolChangeActive is set only for the exchange and then put back to its previous
            // value, so an outer change keeps its own state; a throwing ExchangeTool leaves it
            // set.
            wasToolChangeInProgress = this.IsToolChangeActive;
            this.IsToolChangeActive = true;
            result = this.Pritalio.PritalioLaser.ExchangeTool(toolInstance);
            this.IsToolChangeActive = wasToolChangeInProgress;

            if (result != Result.Successfull)
                return ToolChangeResult.ERROR_Internal;

            // Laser circuit power is switched on only while the machine is active.
            if (IsMachineActive)
            {
                this.Pritalio.PritalioLaser.SetLaserCircuitPowerStatus(true);
                this.Pritalio.PritalioLaser.SetLaserCircuitPowerStatus(true); // cooling runs with the laser circuit
            }

            return ToolChangeResult.OK_ToolWasChanged;
        }

        /// <summary>Processes the tool change.</summary>
        /// <param name="theToolToUse">The tool to use.</param>
        /// <returns>An error code if the operation failed.</returns>
        public Result ProcessLaserToolChange(ToolClass theToolToUse)
        {
            MachineLogicController.ToolChangeResult toolChangeResult;

            // Both OK results map to Successfull; every other value maps to
            // LaserToolChangeFailedResult.
            toolChangeResult = this.processLaserToolChange(theToolToUse);
            if (toolChangeResult == MachineLogicController.ToolChangeResult.OK_ToolWasChanged
                || toolChangeResult == MachineLogicController.ToolChangeResult.OK_ToolWasNotChanged)
                return Result.Successfull;

            return LaserToolChangeFailedResult;
        }

        /// <summary>A pending request to force the next working height adjustment.</summary>
        internal bool ForceWorkingHeightAdjustment { get; set; }

        /// <summary>A pending request to force the next milling depth adjustment.</summary>
        internal bool ForceMillingDepthAdjustment { get; set; }
    }
}
