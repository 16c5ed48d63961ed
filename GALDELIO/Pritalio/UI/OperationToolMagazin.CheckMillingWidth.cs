/*
 * Drives the tool pick path and the milling width check for the tool magazine operation.
 * Activating a spot leads to pickToolFromMagazine, which resolves the spot's class and instance
 * through GetIToolFromSpot. It then either makes the class the machine's active tool or hands the
 * spot to pickTool. Afterwards it copies pick availability, width-check visibility and the active
 * tool id into formToolMagazin. CheckMillingWidth starts the cross milling width adjust operation
 * only after its start, dialog and cover gates pass. onStarted and updateView keep the form's
 * width-check flags in step with the controller's milling depth adjuster.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using GALDELIO.Core.IContracts;
using GALDELIO.Core.Client;
using GALDELIO.Core.Device.SyreDex;
using GALDELIO.Core.ToolLibrary;

using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.CPro2DBase;
using GALDELIO.CPro2DBase.OCC.Algo;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.MillingDepthAdjusting;
using GALDELIO.Pritalio.Machines.Auxiliaries.ToolBoxControlling;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;

using GALDELIO.Core.Utility.Maths;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.Utility.EventArgs;

using GALDELIO.Core.Client.IContracts.Enumerations.Type;
using GALDELIO.Core.Client.IContracts.Enumerations.Mode;


namespace GALDELIO.Pritalio.UI
{
    public partial class OperationToolMagazin : OperationController, IParameterizable
    {
        #region public methods

        /// <summary>
        /// Gives the machine controller's active tool id, or -1 when no controller is attached yet.
        /// </summary>
        public int GetToolIndex()
        {
            if (machineController == null)
            {
                return -1;
            }

            return machineController.ActiveToolId;
        }

        #endregion

        #region private methods

        protected override void onStarted()
        {
            // Availability depends only on whether the logic controller has a cross milling width
            // adjust operation registered, and it is written to the form before base start-up
            // runs.
            formToolMagazin.CheckMillingWidthAvailable = isMillingWidthOperationAvailable();
            base.onStarted();
        }

        private bool isMillingWidthOperationAvailable()
        {
            return MachineLogicController.GetOperation(Operation_ID.OperationCrossMillingWidthAdjust) != null;
        }

        private void onCheckMillingWidthCalled(object theSender, EventArgs theArgs)
        {
            // The task comes from the active depth process mode's filter applied to the milling
            // depth adjuster. It may be null, which selects the generic not-allowed result below.
            ToolTask theTask = GALDELIOToolLibrary.According(machineController.ActiveDepthProcessMode.toolTaskFilter(machineController.MillingDepthAdjuster));
            ToolType toolType = machineController.ActiveToolType;
            if (!OperationMeasureMillingWidth.IsToolTypeAllowed(theTask, toolType))
            {
                Result theResult;
                // A null task has no operation name to show, so the generic result is used;
                // otherwise the error names the task's operation.
                if (theTask == null)
                {
                    theResult = Result.ToolNotAllowedForOperation;
                }
                else
                {
                    theResult = Result.ToolOfClass_NotAllowedForOperation(theTask.OperationDisplayName);
                }
                MachineLogicController.ErrAdjustMillingWidth(theResult);
                return;
            }

            ToolExchange theExchange = machineController.ToolExchange as ToolExchange;
            // An exchange still in progress blocks the check, and the tool box is set back to Idle
            // after the error is raised. If the exchange is not a ToolExchange, the cast gives
            // null and this check is skipped.
            if ( theExchange != null && theExchange.IsCurrentlyExchanging )
            {
                MachineLogicController.Err(Result.PreviousExchangeActionNotFinished);
                machineController.ToolBox.SetToolBoxState(ToolBoxState.Idle);
                return;
            }

            return;
        }

        /// <summary>
        /// Returns the first non-Ok result from CanSafeUIStart or CheckEmptyDialogWindow unchanged,
        /// and starts the operation only when every gate passes.
        /// </summary>
        public Result CheckMillingWidth()
        {
            Result theResult = Result.Ok;

            OperationMeasureMillingWidth theOp = getOperation(Operation_ID.OperationCrossMillingWidthAdjust);

            theResult = theOp.CanSafeUIStart();

            if (!theResult.IsOk())
            {
                return theResult;
            }

            theResult = theOp.CheckEmptyDialogWindow();
            if (!theResult.IsOk())
            {
                return theResult;
            }

            // With the cover open the user is asked to close it. OK maps to Result.Ok and Cancel
            // to Result.Undefined, and in both cases the method returns without starting the
            // operation.
            if (machineController.Cover.IsOpen())
            {
                return CoreResources.Forms.CProMessageBox.ShowDialog(CoreResources.Strings.ClosingCover, CoreResources.Strings.Warning, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.OK
                    ? Result.Ok
                    : Result.Undefined;
            }

            theOp.ShowDialogButtons = "";
            theOp.Start();
            theOp.ShowDialogButtons = "";

            return theResult;
        }

        /// <summary>
        /// Returns the resulting active tool id. It returns -1 when the magazine is null, or when
        /// setting the active tool fails, in which case the long result text is shown in an
        /// information box.
        /// </summary>
        private int pickToolFromMagazine(int theSpotNumber, ToolHolderMagazine toolHolderMagazine)
        {
            if (toolHolderMagazine == null) return -1;

            // set active tool state to tool from clicked spot
            IToolClass toolClass = GALDELIOToolLibrary.FindByGuid(toolHolderMagazine.Spots[theSpotNumber].Tool);
            
            // A spot without a valid instance goes through SetActiveCircuitProTool with just the
            // class, which is null for an empty spot. A spot with a valid instance goes through
            // pickTool with the spot number.
            IToolInstance toolInstance = GetIToolFromSpot(theSpotNumber, machineController, toolHolderMagazine, GALDELIOToolLibrary);

            if (!ToolInstance.IsValid(toolInstance))
            {
                
                Result result = machineController.SetActiveCircuitProTool(toolClass);

                if (!result.IsOk())
                {
                    string message = TranslationController.format(CoreResources.Strings.ActionFailed_1, result.ToStringLong());
                    CoreResources.Forms.CProMessageBox.ShowInformationOn(formToolMagazin,
                        message,
                        CoreResources.Strings.Information);

                    return -1;
                }
            }
            else
            {
                pickTool(theSpotNumber);
            }

            // After either branch the form is refreshed from the controller. Width-check
            // visibility is updated only when an adjuster exists, and it needs both a ramp and
            // width support.
            formToolMagazin.ToolPickEnabled = machineController.ToolPickEnabled;
            if (machineController.MillingDepthAdjuster != null)
            {
                formToolMagazin.CheckMillingWidthVisible = machineController.MillingDepthAdjuster.HasAdjusterRamp && machineController.MillingDepthAdjuster.SupportsWidthAdjustment;
            }
            formToolMagazin.ActiveToolId = machineController.ActiveToolId;

            return machineController.ActiveToolId;
        }

        /// <summary>
        /// Looks up the tool class by the spot's tool id, then the instance by the spot's instance
        /// id. An empty spot gives a null class here, so callers get a null instance for empty
        /// spots.
        /// </summary>
        internal static IToolInstance GetIToolFromSpot(int theSpotNumber, PritalioController theMachineController, ToolHolderMagazine theToolHolderMagazine, GALDELIOToolLibrary theToolLibrary)
        {
            string theToolGUID = (theToolHolderMagazine.Spots[theSpotNumber]).Tool;
            string theToolInstanceGUID = (theToolHolderMagazine.Spots[theSpotNumber]).ToolInstance_GUID;

            return GALDELIOToolLibrary.FindByGuid(theToolGUID)?.FindInstanceByGuid(theToolInstanceGUID);
        }

        /// <summary>
        /// Does nothing until both the controller and the form exist. It then mirrors the active
        /// tool id, the width-check visibility and the magazine's lifetime values into the form.
        /// </summary>
        private void updateView()
        {
            if (machineController == null) return;
            if (formToolMagazin == null) return;

            formToolMagazin.ActiveToolId = machineController.ActiveToolId;
            if (machineController.MillingDepthAdjuster != null)
            {
                formToolMagazin.CheckMillingWidthVisible = machineController.MillingDepthAdjuster.HasAdjusterRamp && machineController.MillingDepthAdjuster.SupportsWidthAdjustment;
            }

            formToolMagazin.UpdateLifeTime(machineController.ToolHolderMagazine);
        }

        /// <summary>
        /// you can call this function if the tool magazin is in the toolview to get the lifetime displayed
        /// don't care about which measureing way is used. If no measured lifetime exists, the estimated one is displayed
        /// </summary>
        public void GetLifeTime()
        {
            // Only spot 0 is read. For example, a cross milling tool there is found by class id,
            // tool GUID and the present material class, then by instance GUID; any other tool type
            // passes a null instance for spot 0.
            int TOOLSPOT = 0;
            ToolType[] theTools = { ToolType.CrossMilling, ToolType.CrossMillingBenchmark };

            IToolHolderMagazineSpot theSpot = machineController.ToolHolderMagazine.Spots[TOOLSPOT];
            IToolInstance instance;
            if (theTools.Contains(theSpot.ToolType_ClassId))
            {
                instance = GALDELIOToolLibrary.Find(theSpot.ToolType_ClassId, theSpot.Tool, machineController.PresentMaterialClassId).FindInstanceByGuid(theSpot.ToolInstance_GUID);
            }
            else
            {
                instance = null;
            }
            formToolMagazin.UpdateLifeTime(TOOLSPOT, instance);
        }

        #endregion

        #region private members

        /// <summary>
        /// Tool holder slot indices recorded by toolHolderActivationEvent and read by the
        /// selection, new-tool and lifetime-reset handlers. The list is null until the first
        /// activation.
        /// </summary>
        private List<int> toolHolders = null;
        internal Boolean pickingToolsWithAuxiliaryClamp = false;
        internal Boolean dropingToolsWithAuxiliaryClamp = false;

        #endregion
    }
}
