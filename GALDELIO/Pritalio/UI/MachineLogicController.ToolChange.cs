/*
 * Builds and maintains the tool-holder view model and runs tool changes for this machine
 * controller. iniToolHolder fills myToolInHolder from the magazine spots, and
 * UpdateToolHolderSettings later moves the active mark to whichever spot the tool controller
 * reports. processToolChange picks a dispenser, laser, manual or magazine path from the tool class
 * type. It records its arguments so retryProcessToolChange can repeat a failed change. After a
 * successful magazine change it runs performToolFineAdjustment, and myWasLastToolChangeOK decides
 * whether the next magazine change reloads the magazine settings first.
 */
namespace GALDELIO.Pritalio.UI
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Runtime.CompilerServices;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.IContracts;
    using GALDELIO.Core.OCC.Common;
    using GALDELIO.Core.ParameterServer;
    using GALDELIO.Core.ToolLibrary;
    using GALDELIO.Core.Utility;
    using GALDELIO.CPro2DBase.Machines;
    using GALDELIO.CPro2DBase.Machines.Enumerations;
    using GALDELIO.Pritalio.Machines;
    using GALDELIO.Pritalio.Machines.ToolControlling;

    public partial class MachineLogicController : GALDELIO.CPro2DBase.UI.MachineLogicController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void iniToolHolder()
        {
            // The list is emptied before anything else, so it ends up empty whenever the machine,
            // tool controller or magazine is missing.
            myToolInHolder.Clear();

            if (myMachine != null)
            {
                if (this.Pritalio.ToolController != null && this.Pritalio.ToolController.ToolHolderMagazine != null)
                {
                    ToolHolderMagazine SpotsHolder = this.Pritalio.ToolController.ToolHolderMagazine;
                    if (SpotsHolder != null)
                    {
                        // Maps each tool class ID to its display colour; when two classes share an
                        // ID, the first one returned keeps its colour.
                        Dictionary<string, Color> dicToolColors = new Dictionary<string, Color>();
                        foreach (ToolClass aToolClass in Pritalio.ToolController.ToolLibrary.ToolDataHandler.GetAvailableToolClasses())
                        {
                            if (dicToolColors.ContainsKey(aToolClass.ClassID) == false)
                            {
                                dicToolColors[aToolClass.ClassID] = aToolClass.Color;
                            }
                        }

                        // Spots are numbered from 1, and the loop stops at the smaller of
                        // MaxToolPositions and Count. For example, with 10 positions and 8 spots
                        // it reads spots 1 to 8, so spot n always lands at list index n-1.
                        for (int iSpot = 1; iSpot <= SpotsHolder.MaxToolPositions && iSpot <= SpotsHolder.Count; iSpot++)
                        {
                            ToolHolderMagazineSpot toolHolderMagazineSpot = SpotsHolder[iSpot];
                            ToolOfToolHolder currentToolOfToolHolder = new ToolOfToolHolder();

                            // A spot whose class ID has no known class keeps Color.Empty as its
                            // mark.
                            currentToolOfToolHolder.ColorMark = Color.Empty;
                            if (dicToolColors.ContainsKey(toolHolderMagazineSpot.ToolType_ClassId))
                            {
                                currentToolOfToolHolder.ColorMark = dicToolColors[toolHolderMagazineSpot.ToolType_ClassId];
                            }

                            currentToolOfToolHolder.IsActiv = false;
                            // ActiveToolId is compared with the spot number, not with a list
                            // index.
                            if (iSpot == this.Pritalio.ToolController.ActiveToolId)
                            {
                                currentToolOfToolHolder.IsActiv = true;
                            }

                            currentToolOfToolHolder.IsFilled = true;
                            // A spot counts as empty when its class ID is null, empty or equal to
                            // the ToolController.EmptyToolHolder marker.
                            if (string.IsNullOrEmpty(toolHolderMagazineSpot.ToolType_ClassId) || toolHolderMagazineSpot.ToolType_ClassId == ToolController.EmptyToolHolder)
                            {
                                currentToolOfToolHolder.IsFilled = false;
                            }

                            currentToolOfToolHolder.Name = toolHolderMagazineSpot.ToolType_ClassId;
                            // X and Y come from the spot position and Z from Opt_ZPosition.
                            currentToolOfToolHolder.Position = new Point3D(toolHolderMagazineSpot.Position.X, toolHolderMagazineSpot.Position.Y, toolHolderMagazineSpot.Opt_ZPosition);

                            myToolInHolder.Add(currentToolOfToolHolder);
                        }
                    }
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private GALDELIO.Core.ToolLibrary.Material getMaterial(string theMaterialGUID)
        {
            // Looks up a material by its GUID in the tool library's data handler.
            return Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindMaterial(theMaterialGUID);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal void UpdateToolHolderSettings(int theOldSpot)
        {
            if (myToolInHolder != null)
            {
                if (myToolInHolder.Count > 0)
                {
                    // Spot numbers start at 1, so spot n is stored at index n-1; a value of 0 or
                    // less means there was no previous spot. The spot must not exceed the list
                    // count, or the indexer throws.
                    if (theOldSpot > 0)
                    {
                        ToolOfToolHolder toolOfOldToolHolder = myToolInHolder[theOldSpot - 1];
                        toolOfOldToolHolder.IsActiv = false;
                        myToolInHolder[theOldSpot - 1] = toolOfOldToolHolder;
                    }

                    // Each entry is read, changed and written back at the same index, so the flag
                    // change is kept in the list.
                    for (int iControlTool = 0; iControlTool < myToolInHolder.Count; iControlTool++)
                    {
                        ToolOfToolHolder currentToolOfToolHolder = myToolInHolder[iControlTool];
                        currentToolOfToolHolder.IsActiv = false;
                        myToolInHolder[iControlTool] = currentToolOfToolHolder;
                    }

                    int currentSpot = this.Pritalio.ToolController.ActiveToolId;
                    // If ActiveToolId is 3, index 2 is marked active. A value of 0 or less leaves
                    // every entry inactive.
                    if (currentSpot > 0)
                    {
                        ToolOfToolHolder toolOfCurrentToolHolder = myToolInHolder[currentSpot - 1];
                        toolOfCurrentToolHolder.IsActiv = true;
                        myToolInHolder[currentSpot - 1] = toolOfCurrentToolHolder;
                    }

                    UpdateToolInfo();
                }
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool isOKStatus(ToolChangeResult theStatus)
        {
            // Both successful outcomes count as OK, whether or not the tool actually changed.
            return theStatus == ToolChangeResult.OK_ToolWasChanged || theStatus == ToolChangeResult.OK_ToolWasNotChanged;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ToolChangeResult processToolChange(int theToolID, double theCycle, double theDepth)
        {
            // The arguments are stored before any check so that retryProcessToolChange can repeat
            // this exact request after a failure.
            myAbortedToolID = theToolID;
            myAbortedToolCycle = theCycle;
            myAbortedToolDepth = theDepth;

            ToolClass toolClass = Pritalio.ToolController.ToolLibrary.ToolDataHandler.FindToolClass(ProcessDatas.ToolModel.GetClassID(theToolID));
            if (toolClass == null)
            {
                // No class was found for the tool's class ID, so an error message is posted and
                // the change stops.
                UILogicController.MessageController.AddMessage(MSG_TYPE.ERROR, string.Format("", this));
                return ToolChangeResult.ERROR_Internal;
            }

            // The laser is switched off whenever the requested tool is not a laser tool.
            if (!GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsLaserTool(toolClass.Type))
            {
                if (this.Pritalio.PritalioLaser != null)
                {
                    this.Pritalio.PritalioLaser.EnableLaser(false, 0);
                }
            }

            ToolChangeResult toolChangeResult = ToolChangeResult.OK_ToolWasChanged;

            if (toolClass.Type == Core.Client.IContracts.Enumerations.Type.ToolType.Dispenser)
            {
                // ToolExchange stays in ActiveOperations only while the dispenser change runs.
                this.Pritalio.ActiveOperations.Add(ActiveOperation.ToolExchange);
                toolChangeResult = processDispenserToolChange(toolClass);
                this.Pritalio.ActiveOperations.Remove(ActiveOperation.ToolExchange);
                return toolChangeResult;
            }

            if (GALDELIO.Pritalio.Machines.Common.ToolTypeExtensions.IsLaserTool(toolClass.Type))
            {
                ManualMoveActive = false;
                toolChangeResult = processLaserToolChange(toolClass);
                // On the laser path only OK_ToolWasChanged counts as success, unlike the magazine
                // path below, which also accepts OK_ToolWasNotChanged.
                myWasLastToolChangeOK = toolChangeResult == ToolChangeResult.OK_ToolWasChanged;
                ManualMoveResetActivation();
                return toolChangeResult;
            }

            if (!this.Pritalio.HasAutoToolExchange)
            {
                this.Pritalio.ActiveOperations.Add(ActiveOperation.ToolExchange);
                // For a manual exchange, PositiveInfinity is passed as the depth instead of
                // theDepth.
                toolChangeResult = processMillDrillToolChange_Manual(toolClass, theToolID, theCycle, double.PositiveInfinity);
                this.Pritalio.ActiveOperations.Remove(ActiveOperation.ToolExchange);
                return toolChangeResult;
            }

            if (!myWasLastToolChangeOK)
            {
                // After a failed change the magazine settings are reloaded first.
                // BackgroundOperation is forced on for the reload and then restored to its earlier
                // value.
                bool previousBackgroundOperation = this.BackgroundOperation;
                this.BackgroundOperation = true;
                Result toolHolderInitResult = this.Pritalio.ToolController.LoadToolHolderMagazineSettings();
                this.BackgroundOperation = previousBackgroundOperation;
                if (toolHolderInitResult != Result.Ok)
                {
                    PritalioMessages.ErrToolChange(toolHolderInitResult);
                    return ToolChangeResult.ERROR_Internal;
                }
            }

            ManualMoveActive = false;
            // Manual moves are switched off during the magazine change and re-enabled by
            // ManualMoveResetActivation afterwards.
            toolChangeResult = processMillDrillToolChange_Magazine(toolClass, theToolID, theCycle, theDepth);
            myWasLastToolChangeOK = (toolChangeResult == ToolChangeResult.OK_ToolWasChanged || toolChangeResult == ToolChangeResult.OK_ToolWasNotChanged);
            ManualMoveResetActivation();

            if (!myWasLastToolChangeOK)
            {
                return toolChangeResult;
            }

            // Whatever BackgroundOperation was before the fine adjustment is restored after it. A
            // non-Ok result turns a successful change into ERROR_ToolChangeWasAborted.
            bool machineRemainsInBackgroundOperation = this.BackgroundOperation;
            Result toolFineAdjustmentResult = performToolFineAdjustment(toolClass, theToolID);
            if (toolFineAdjustmentResult != Result.Ok)
            {
                toolChangeResult = ToolChangeResult.ERROR_ToolChangeWasAborted;
            }

            this.BackgroundOperation = machineRemainsInBackgroundOperation;
            return toolChangeResult;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool shouldPerformToolFineAdjustment()
        {
            bool result = false;
            if (this.Pritalio != null)
            {
                // True only when the fine-adjustment feature exists and is both supported and
                // licensed.
                if (this.Pritalio.FeatureBook.ToolFineAdjustmentFeature != null && this.Pritalio.FeatureBook.ToolFineAdjustmentFeature.IsSupportedAndLicensed)
                {
                    result = true;
                }
            }

            return result;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private Result performToolFineAdjustment(ToolClass theToolClass, int theToolID)
        {
            // Returns Ok without adjusting in the marking-drills phase, when there is no depth
            // adjuster or tool sensor, or when the tool class is null.
            if (myCurrentPhase != null && myCurrentPhase.Technology == (int)GALDELIO.CPro2DBase.UI.PhaseID.MarkingDrills)
            {
                return Result.Ok;
            }

            if (this.Pritalio.ToolController.MillingDepthAdjuster == null || !this.Pritalio.ToolController.MillingDepthAdjuster.HasToolSensor)
            {
                return Result.Ok;
            }

            if (theToolClass == null)
            {
                return Result.Ok;
            }

            myIsCurrentlyPerformingFineAdjustment = true;
            // The last adjusted tool ID is cleared when a different tool arrives. If tool 4 was
            // adjusted and 4 is requested again, the adjustment is skipped. If 5 comes next, the
            // ID resets to -1, and a later return to 4 adjusts it again.
            if (theToolID != myLastFineAdjustedToolID)
            {
                myLastFineAdjustedToolID = -1;
            }

            if (shouldPerformToolFineAdjustment() && theToolID != myLastFineAdjustedToolID)
            {
                // Only plotting and V-shaped milling tools get the milling-width fine adjustment,
                // and the tool is remembered only if the check reports it was done.
                if (
                    theToolClass.ShapeAngle == Core.Client.IContracts.Enumerations.Type.ToolShapeType.MillingToolForPlotting ||
                    theToolClass.ShapeAngle == Core.Client.IContracts.Enumerations.Type.ToolShapeType.MillingToolV)
                {
                    bool fineAdjustmentDone = CheckMillingWidthToolFineAdjustment();
                    if (fineAdjustmentDone)
                    {
                        myLastFineAdjustedToolID = theToolID;
                    }
                }
            }

            myIsCurrentlyPerformingFineAdjustment = false;

            // Whatever happened above, the mill head is made active, switched in the pen-up state.
            if (this.Pritalio.Head.ActiveHead != HeadTypes.Mill)
            {
                switchHeadTypePenUp(HeadTypes.Mill);
            }

            return Result.Ok;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private bool retryProcessToolChange()
        {
            // If the last change succeeded, nothing is repeated; otherwise the stored tool ID,
            // cycle and depth are passed again, and both OK statuses count as success.
            return myWasLastToolChangeOK || isOKStatus(processToolChange(myAbortedToolID, myAbortedToolCycle, myAbortedToolDepth));
        }

        /// <summary>Whether the tool change runs as a background operation of the machine.</summary>
        internal bool BackgroundOperation { get; set; }

        /// <summary>Whether a tool change is in progress.</summary>
        internal bool IsToolChangeActive { get; set; }
    }
}
