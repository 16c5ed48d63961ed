/*
 * Opens the tool-handling operation for the connected machine. It routes to one of four views: a
 * laser tool combo box, a modal manual-exchange dialog, the multi-spot magazine form, or a modal
 * list of required tools. Forms are kept in fields and reused across calls. The magazine form is
 * rebuilt only when it is missing, disposed or sized for another spot count. The manual-exchange
 * dialog relies on two handlers: one blocks confirmation of an invalid tool, and one swaps in a
 * zero-lifetime copy of the current tool.
 */
using GALDELIO.Core.ClientUI;
using GALDELIO.Core.IContracts;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.ToolLibrary;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CommonViews;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Communication;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Common;
using GALDELIO.Pritalio.Machines.ToolControlling;
using GALDELIO.Pritalio.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
    public partial class OperationToolMagazin : OperationController, IParameterizable
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startOperation()
        {
            MachineLogicController machCon;
            ToolController toolController;
            ToolInstance tarToolInstance;
            int index, selectedIndex;
            List<ToolClass> availableToolClasses;
            List<ToolInstance> availableToolsInGeneral;

            // Without a connection, machine or tool controller there is nothing to show, so a
            // warning is logged and the operation is aborted before any hardware call.
            machCon = (MachineLogicController)UILogicController.InstanceRP.MachineLogic;
            if (!machCon.IsConnected || machCon.Machine == null || machCon.Machine.MachineToolController == null)
            {
                LoggingService.Instance.Write(MSG_TYPE.Warning, CoreResources.MachineProcessToolsEmpty);
                abortOperation();
                return;
            }

            // Every later branch starts from this state: messages cleared, aspirator off and
            // spindle relay off.
            UILogicController.InstanceRP.MainView.ClearMessages();
            machCon.Machine.AspiratorController.SetState(false, false);
            machCon.SetSpindleIORelay(false);
            if (machCon.Machine.IsInitialized)
            {
                StatusMessages.Show(1051, 1003202);
            }
            else
            {
                StatusMessages.Remove(1051);
            }

            // A laser head or either laser machine type takes this path even if a magazine is
            // configured, so the magazine checks below are never reached for laser machines.
            if (machCon.Machine.ToolHead.HeadType == HeadTypes.Laser
                || machCon.MachineType == PritalioTypes.LaserPlotter
                || machCon.MachineType == PritalioTypes.LaserStructurer)
            {
                // The combo form is created and registered as the operation view only once. Later
                // calls just clear its items so the list is rebuilt from allMachineLaserTools.
                if (myFormLaserTools == null)
                {
                    myFormLaserTools = new ControlMessageWithComboBox();
                    myFormLaserTools.Message = LanguageHelper.GetText("LaserToolSelection", this);
                    setOperationView(myFormLaserTools);
                }
                else
                {
                    myFormLaserTools.Items.Clear();
                }

                toolController = (ToolController)machCon.Machine.MachineToolController;
                tarToolInstance = (ToolInstance)toolController.SelectedTool;
                index = 0;
                selectedIndex = 0;
                // The index of the tool equal to the controller's selected tool is remembered. For
                // example, with tools A, B, C and B selected, selectedIndex ends at 1. If nothing
                // matches, the first entry stays selected.
                foreach (ToolInstance tool in allMachineLaserTools)
                {
                    myFormLaserTools.Items.Add(tool.Name);
                    if (tool == tarToolInstance)
                    {
                        selectedIndex = index;
                    }
                    index++;
                }
                // The selection is only set when at least one item exists, so an empty tool list
                // leaves the combo without a selection.
                if (myFormLaserTools.Items.Count > 0)
                {
                    myFormLaserTools.SelectedIndex = selectedIndex;
                }
                showOperationView();
                myUserInfo = null;
                return;
            }

            // Manual exchange is used when there is no magazine, the spot count is negative or the
            // exchange type is manual. A magazine with 0 or 1 spots and automatic exchange falls
            // through to the later branches.
            if (machCon.Machine.MachineToolController.Magazine == null
                || machCon.Machine.MachineToolController.Magazine.NumberOfSpots < 0
                || machCon.Machine.ToolExchangeType == ToolExchangeType.Manual)
            {
                machCon.Machine.MachineToolController.LoadTools();
                machCon.PrepareManualToolExchange();
                if (myManualForm == null)
                {
                    myManualForm = new FormManualToolExchange();
                    myManualForm.ResetActualTool += onResetCurrentTool;
                }
                // The reset flag is cleared for each new dialog; onResetCurrentTool sets it when
                // the user resets the tool.
                myIsToolResetted = false;
                myManualForm.ToolsAvailable = allMachineTools;
                myManualForm.ActualTool = machCon.Machine.MachineToolController.SelectedTool;
                myManualForm.ToolExchangeConfirmed += onManualToolExchangeConfirmed;
                // The exchange runs only on OK. The milling-width handler is attached just for the
                // duration of toolExchange and detached right after. operationFinished runs
                // whatever the dialog result.
                if (myManualForm.ShowDialog(UIHelper.MainForm) == DialogResult.OK)
                {
                    machCon.MeasureMillingWidth += onMeasureMillingWidth;
                    toolExchange(resetAndGetActualToolInstance());
                    machCon.MeasureMillingWidth -= onMeasureMillingWidth;
                }
                operationFinished();
                return;
            }

            // More than one spot opens the magazine form; exactly 0 or 1 spot shows only the
            // required-tools dialog.
            if (machCon.Machine.MachineToolController.Magazine.NumberOfSpots > 1)
            {
                machCon.Machine.MachineToolController.LoadTools();
                // The form works on a deep copy, so edits in the view do not touch the
                // controller's magazine object directly.
                myMagazine = new ToolHolderMagazine();
                ToolHolderMagazine.DeepCopy((ToolHolderMagazine)machCon.Machine.MachineToolController.Magazine, out myMagazine);
                machCon.PrepareToolMagazine();
                myCheckMillingWidthMonitor = null;
                // The form is constructed with the spot count, so a changed count forces a new
                // form. Event handlers are attached only to a new form, so reusing it does not
                // subscribe them twice.
                if (myFormToolMagazin == null
                    || myFormToolMagazin.IsDisposed
                    || machCon.Machine.MachineToolController.Magazine.NumberOfSpots != myNumberOfSpots)
                {
                    myNumberOfSpots = machCon.Machine.MachineToolController.Magazine.NumberOfSpots;
                    myFormToolMagazin = new FormToolMagazin(UIHelper.MainForm, myNumberOfSpots);
                    myFormToolMagazin.PickTool += onPickTool;
                    myFormToolMagazin.ReplaceToolInHolder += onReplaceToolInHolder;
                    myFormToolMagazin.CheckMillingWidthCalled += onCheckMillingWidthCalled;
                    myFormToolMagazin.ResetLifetimeCalled += onResetLifetimeCalled;
                    myFormToolMagazin.DiscardToolCalled += onDiscardToolCalled;
                    myFormToolMagazin.DropToolCalled += onDropToolCalled;
                    myFormToolMagazin.SelectedToolChanged += myFormToolMagazin_SelectionChanged;
                    myFormToolMagazin.CheckedToolsChanged += myFormToolMagazin_CheckedChanged;
                    myFormToolMagazin.NewToolRequested += onNewToolRequested;
                    setOperationView(myFormToolMagazin);
                }

                myFormToolMagazin.MagazineType = machCon.Machine.MachineParameters.ToolMagazine.Type;
                myFormToolMagazin.ToolsNeeded = getMechanicalToolsOfProcess();
                myFormToolMagazin.ToolsNeededAmount = ((MachineProcessTools)UILogicController.InstanceRP.ProcessTools).AmountOfTools;
                // The available tool lists are replaced only when getAvailableTools succeeds;
                // otherwise a reused form keeps its previous lists.
                if (getAvailableTools(out availableToolClasses, out availableToolsInGeneral))
                {
                    myFormToolMagazin.AvailableTools = availableToolsInGeneral;
                    myFormToolMagazin.AvailableToolClasses = availableToolClasses;
                }
                myFormToolMagazin.Magazine = myMagazine;
                updateView();
                ((CommunicationController)machCon.Machine.CommunicationController).CoverStateChanged += onCoverStateChanged;
                myFormToolMagazin.LoadTools(myUserInfo);
                showOperationView();
                myUserInfo = null;
            }
            else
            {
                // The required-tools dialog is recreated when the spot count changed. It is shown
                // modally, and the operation then finishes at once.
                if (myFormToolsRequired == null
                    || machCon.Machine.MachineToolController.Magazine.NumberOfSpots != myNumberOfSpots)
                {
                    myNumberOfSpots = machCon.Machine.MachineToolController.Magazine.NumberOfSpots;
                    myFormToolsRequired = new FormToolsRequired();
                }
                myFormToolsRequired.ToolsNeeded = getMechanicalToolsOfProcess();
                myFormToolsRequired.ToolsNeededAmount = ((MachineProcessTools)UILogicController.InstanceRP.ProcessTools).AmountOfTools;
                myFormToolsRequired.ShowDialog(UIHelper.MainForm);
                operationFinished();
            }
        }

        /// <summary>
        /// Collects the tools that GetProcessingToolsForToolpaths(null) returns for the process and
        /// keeps the non-laser ones in the dictionary's value order. The result feeds the
        /// ToolsNeeded lists of both the magazine and the required-tools forms.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private IList<ToolDescriptorObject> getMechanicalToolsOfProcess()
        {
            IList<ToolDescriptorObject> ts = new List<ToolDescriptorObject>();
            foreach (ToolDescriptorObject toolDesc in UILogicController.InstanceRP.ProcessTools.GetProcessingToolsForToolpaths(null).Values.ToList())
            {
                if (toolDesc.TypeOfTool.IsLaserTool() == false)
                    ts.Add(toolDesc);
            }
            return ts;
        }

        /// <summary>
        /// A skipped tool change may always be confirmed. Otherwise confirmation is cancelled while
        /// the dialog's actual tool is invalid.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onManualToolExchangeConfirmed(object theSender, CancelEventArgs theArgs)
        {
            if (myManualForm != null && !myManualForm.IsToolChangeSkipped)
            {
                theArgs.Cancel = !myManualForm.ActualTool.IsValid;
            }
        }

        /// <summary>
        /// Builds a fresh instance with the selected tool's name, class and parameters but
        /// UsedLifetime 0, and hands it to the dialog. The controller's selected instance itself is
        /// not changed here. With no selected tool, neither the dialog nor the flag changes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void onResetCurrentTool(object theSender, EventArgs theArgs)
        {
            ToolController toolContr;
            ToolInstance currentToolInstance, defaultInstance;
            toolContr = (ToolController)((MachineLogicController)UILogicController.InstanceRP.MachineLogic).Machine.MachineToolController;
            currentToolInstance = (ToolInstance)toolContr.SelectedTool;
            if (currentToolInstance == null)
            {
                return;
            }

            defaultInstance = new ToolInstance();
            defaultInstance.Name = currentToolInstance.Name;
            defaultInstance.ToolClass = currentToolInstance.ToolClass;
            defaultInstance.ApplyParameters(currentToolInstance);
            defaultInstance.UsedLifetime = 0.0;
            myManualForm.ActualTool = defaultInstance;
            myIsToolResetted = true;
        }
    }
}
