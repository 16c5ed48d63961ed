/*
 * Runs the first-start teaching of tool holder positions for the connected Pritalio machine.
 * CheckAndRunFirstStartup checks the machine and asks the user to confirm. It then starts a
 * TeachToolHolderPositionsController in automatic mode and returns at once, while the controller's
 * StepDone event later calls onFinishedTeaching to clean up. The fields are filled by
 * CheckAndRunFirstStartup and read by the handler, so that method must run first.
 * OperationNewDocument.WaitOnOther stays true for the whole run.
 */
using System;
using System.Windows.Forms;

using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.StateControlling.Initializing;
using CoreResources = GALDELIO.Core.UI.Common.CoreResources;

namespace GALDELIO.Pritalio.UI
{
    public class MachineFirstStartup
    {
        private MachineLogicController myMachine;
        private Machines.Machine.PritalioController myPritalio;
        /// <summary>
        /// Set only while a teaching run is in progress; State reports Active exactly when this is
        /// non-null.
        /// </summary>
        private TeachToolHolderPositionsController myController;
        /// <summary>
        /// The Ctor.
        /// </summary>
        public MachineFirstStartup()
        {
        }

        /// <summary>
        /// Active while the first-start teaching runs.
        /// </summary>
        public GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState State
        {
            get { return myController != null ? GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Active : GALDELIO.Core.Client.IContracts.Enumerations.State.OptionState.Available; }
        }

        /// <summary>
        /// Whether the connected machine still is at its first start.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                MachineLogicController aMachine = UILogicController.InstanceRP.MachineControllerPritalio;
                // The type test also rejects a null Pritalio, so Startup is only read on a
                // PritalioController.
                return aMachine != null && aMachine.Pritalio is Machines.Machine.PritalioController && aMachine.Pritalio.Startup.FirstMachineStartup;
            }
        }

        public Result CheckAndRunFirstStartup()
        {
            // The assignments inside the condition fill the fields as a side effect, and
            // short-circuiting means each check runs only if the earlier ones passed. Any failed
            // check falls through to Success, so "nothing to teach" is not an error.
            if ((myMachine = UILogicController.InstanceRP.MachineControllerPritalio) != null && myMachine.Pritalio != null && (myPritalio = myMachine.Pritalio) != null && myPritalio.IsConnected && myPritalio.Camera != null && myPritalio.Startup.FirstMachineStartup)
            {
                if (teachToolHolderNeeded())
                {
                    // Choosing Cancel skips teaching and still ends in Success.
                    if (CoreResources.Forms.CProMessageBox.ShowDialog(TranslationController.tr(Strings.ToolPositionNotValid, this), TranslationController.tr(Strings.ToolPositionNotValidHeadline, this), TranslationController.tr(Strings.Ok), TranslationController.tr(Strings.Cancel), MessageBoxIcon.Exclamation) == DialogResult.OK)
                    {
                        // Returns as soon as teaching has started; the outcome is handled later in
                        // onFinishedTeaching.
                        return doTeachToolHolder();
                    }
                }
            }
            return Result.Success;
        }

        /// <summary>
        /// Checks whether the tool holder positions have to be taught for this machine
        /// </summary>
        private bool teachToolHolderNeeded()
        {
            // For example, ProtoLaser_R3 with auto tool exchange but a camera setting other than
            // Yes gives false, and any unlisted type needs no teaching.
            switch (myPritalio.MachineType)
            {
                case PritalioTypes.BoardMaster:
                case PritalioTypes.ProtoLaser_S:
                    return true;
                case PritalioTypes.ProtoLaser_R3:
                    return myPritalio.HasAutoToolExchange && myPritalio.PritalioSettings.Camera.HasCamera == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.Yes;
                case PritalioTypes.ProtoLaser_U3:
                    return myPritalio.PritalioSettings.Camera.HasCamera == GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState.Yes;
                default:
                    return false;
            }
        }

        private Result doTeachToolHolder()
        {
            // The handler is attached before the start call, so the controller's StepDone reaches
            // onFinishedTeaching.
            myController = new TeachToolHolderPositionsController(myPritalio);
            myController.StepDone += onFinishedTeaching;
            // Stays true until onFinishedTeaching resets it, whatever the teaching result.
            OperationNewDocument.WaitOnOther = true;
            myController.StartSetpCpro((Form)UILogicController.MainFrame, SetUpControllerMode.Automatically);
            return Result.Success;
        }

        private void onFinishedTeaching(object theSender, EventArgs theArgs)
        {
            // Only a Succeeded result can lead to the machine-memory prompt; every other result
            // goes straight to cleanup.
            switch (myController.LastExecutionResult)
            {
                case SetUpStepController.ExecutionResult.Succeeded:
                    if (myPritalio.SupportsWritingToMachineMemory)
                    {
                        if (CoreResources.Forms.CProMessageBox.ShowDialogOn((Control)UILogicController.MainFrame, TranslationController.tr("KeepInMachinesMemory", "GALDELIO.Pritalio.UI.OperationTeachToolHolder"), TranslationController.tr("KeepInMachinesMemoryHeadline", "GALDELIO.Pritalio.UI.OperationTeachToolHolder"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                        {
                            myPritalio.FlashMemory.WriteSettingsToMachineMemory();
                        }
                    }
                    break;
                default:
                    break;
            }
            // Cleanup runs for every result. Clearing myController switches State back to
            // Available.
            myController.Stop();
            myController = null;
            // Removes the camera overlay left from teaching and refreshes the tool holder view so
            // it shows the new positions.
            myPritalio.Camera.ClearOverlay();
            myMachine.UpdateToolHolderView();
            OperationNewDocument.WaitOnOther = false;
        }
    }
}
