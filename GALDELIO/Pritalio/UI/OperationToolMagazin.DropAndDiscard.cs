/*
 * Handles two tool-magazine operations: dropping the tool the machine currently holds, and
 * discarding tools from chosen magazine spots. The drop handler checks that the machine is ready
 * and asks the user to confirm. On machines that exchange tools through an auxiliary clamp, the
 * user also picks a location. It then calls the tool controller's drop with the magazine
 * information popups suppressed, and refreshes the view. The discard routine takes loosely typed
 * arguments and clears each listed spot. If a spot holds the spindle tool, it unloads that tool
 * first. It unmounts each instance from the tool library and saves the library once at the end.
 */
using System;
using System.Collections.Generic;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.ClientUtilities.LayoutManager;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.UI.Validators;
using SdForm = SandDock.SandDockManager;
using System.Windows.Forms;
using GALDELIO.Core.Client.IContracts.Types;
using GALDELIO.Pritalio.Plugin.Base;

namespace GALDELIO.Pritalio.UI
{
    public partial class OperationToolMagazin : OperationController, IParameterizable
    {
        private void onDropToolCalled(object sender, EventArgs e)
        {
            MachineLogicController myControl = (MachineLogicController)FormControllerClient.Current.MachineControl;

            // Without a connection, machine or tool controller, nothing is dropped: a warning is
            // logged and the operation is ended.
            if (!myControl.IsConnected || myControl.Machine == null || myControl.Machine.ToolController == null)
            {
                ClientLogger.Instance.Log(MSG_TYPE.Warning, Strings.MachineNotReady);
                EndOperation();
                return;
            }

            // A negative spot index is clamped to the first spot before dropping, so -1 becomes 0.
            if (myControl.Machine.ToolController.CurrentSpotIndex < 0)
                myControl.Machine.ToolController.CurrentSpotIndex = 0;

            Result result;
            if (myControl.Machine.ToolExchangeType == ToolExchangeType.AuxiliaryClamp)
            {
                List<ToolExchangeWithAuxiliaryClamp.ToolLocation> tools = new List<ToolExchangeWithAuxiliaryClamp.ToolLocation>();
                tools.Add(ToolExchangeWithAuxiliaryClamp.ToolLocation.Spindle);
                tools.Add(ToolExchangeWithAuxiliaryClamp.ToolLocation.AuxiliaryClamp);
                tools.Add(ToolExchangeWithAuxiliaryClamp.ToolLocation.BothWithoutToolData);

                // The dialog offers three choices: spindle, auxiliary clamp, or both without tool
                // data. Cancelling leaves without dropping anything.
                var form = new FormSafeToolDrop(tools, -1);
                form.Name = "formSafeToolDrop";
                form.Icon = Images.ApplicationIcon;
                if (form.ShowDialog() == DialogResult.Cancel)
                    return;

                // The caller's suppression flag is saved and restored around the drop, so popups
                // are silenced only for this call.
                var suppress = myControl.SuppressFormToolMagazinInformation;
                myControl.SuppressFormToolMagazinInformation = true;
                result = myControl.Machine.ToolController.DropTool(form.SelectedLocation);
                myControl.SuppressFormToolMagazinInformation = suppress;
            }
            else
            {
                // Answering No to the warning returns before any drop happens.
                if (Legacy.CommonDialogService.MessageBox(myFormToolMagazin, Strings.ReplaceToolsMagazinFunctionAborted, Strings.ReplaceToolsMagazinFunctionAbortedCaption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                    return;

                var suppress = myControl.SuppressFormToolMagazinInformation;
                myControl.SuppressFormToolMagazinInformation = true;
                result = myControl.Machine.ToolController.DropTool();
                myControl.SuppressFormToolMagazinInformation = suppress;
            }

            // An automatically mounted magazine is moved back to the middle position whatever the
            // drop result was.
            if (myFormToolMagazin != null && myFormToolMagazin.IsAutomaticMagazinMounted)
                moveToolBox(ToolBoxState.MagazinePositionMiddle);

            // An expired application-data lifetime counts as success here, so the form is rebound
            // to the machine tools and magazine just as for Ok.
            if (result == Result.Ok || result == Result.ApplicationDataLifetimeExpired)
            {
                myFormToolMagazin.AvailableTools = allMachineTools;
                myFormToolMagazin.Magazine = myMagazine;
                updateView();
            }
            else
            {
                Legacy.CommonDialogService.MessageBox(myFormToolMagazin, Strings.ReplaceToolsFunctionAborted, Strings.ReplaceToolsFunctionAbortedCaption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// Expects an int[] of spot indices, a ToolHolderMagazine and an optional Action&lt;int,
        /// object&gt;. A null or empty spot list, or a null magazine, yields InvalidParameter.
        /// </summary>
        static Result discardTools(object theParent, object theSpotsToReset, object theMagazine, object theMagazineOperation)
        {
            if (theSpotsToReset == null || ((Array)theSpotsToReset).Length < 1 || theMagazine == null)
                return Result.InvalidParameter;

            GALDELIOToolLibrary toolLibrary = FormControllerClient.Current.ToolLibrary;
            var p = (PritalioController)FormControllerClient.Current.MachineControl.Machine;
            foreach (var indexMount in (int[])theSpotsToReset)
            {
                var mountSpot = (ToolHolderMagazineSpot)((ToolHolderMagazine)theMagazine)[indexMount];
                // Usage is reset before the validity check, so a spot whose tool is invalid still
                // ends with usage 0 before it is skipped.
                mountSpot.Usage = 0;
                var toolInstance = (ToolInstance)toolLibrary.ToolInstances.GetToolByID(mountSpot.ToolHolder);
                if (!toolInstance.IsValid)
                    continue;

                // A spot holding the spindle's current tool must first be emptied. The callback
                // runs with -1 and the magazine; without a callback, UnloadTool runs instead. Any
                // non-Ok unload result is returned at once, before the library is saved.
                if (p.ToolController.CurrentTool.IsValid && p.ToolController.CurrentTool.Equals(toolInstance))
                {
                    if (theMagazineOperation != null)
                    {
                        ((Action<int, object>)theMagazineOperation)(-1, theMagazine);
                    }
                    else
                    {
                        var result = p.ToolController.UnloadTool();
                        if (result != Result.Ok)
                            return result;
                    }
                }

                FormControllerClient.Current.MachineControl.UpdateToolState();
                // One information message is shown per discarded spot, naming its index.
                Legacy.CommonDialogService.ShowInformation(theParent, Strings.DiscardToolCaption, string.Format(Strings.DiscardToolMessage, indexMount));
                toolLibrary.ToolInstances.UnMountToolInstance(toolInstance);
                // Every holder field of the spot is set to the empty holder marker, and wear and
                // usage are zeroed.
                mountSpot.ToolHolder = ToolController.EmptyToolHolder;
                mountSpot.Wear = 0;
                mountSpot.Usage = 0;
                mountSpot.TentativeToolHolder = ToolController.EmptyToolHolder;
                mountSpot.OriginalToolHolder = ToolController.EmptyToolHolder;
            }
            // Saved once after all spots are processed.
            toolLibrary.ToolInstances.Save();
            return Result.Ok;
        }
    }
}
