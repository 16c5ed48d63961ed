/*
 * Setup step that writes the controller's current settings into the machine's flash memory once
 * the user confirms, then reports the outcome in a message box. It has no dialog, so Show does
 * nothing for it. All of its work happens in startStep, which ends by calling fireStepDone on
 * every path.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Drawing.Printing;
using System.Runtime.InteropServices;

using GALDELIO.Core.Client.IContracts.Enumerations;

using GALDELIO.CPro2DBase.Machines.Enumerations;

using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Auxiliaries.FlashStorage;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.Pritalio.Machines.UI;
using GALDELIO.Core.Utility.UI;
using EventHandler = System.EventHandler;
using Task = System.Threading.Tasks.Task;
using GALDELIO.Core;
using System.Runtime.CompilerServices;

namespace GALDELIO.Pritalio.Machines.Production_SetUp
{
    [ComVisible(false)]
    public class WriteToMachineStepController : SetUpStepController
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public WriteToMachineStepController(PritalioController thePritalio) : base(thePritalio)
        {
        }
        public override SetUpSteps StepOfController
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return GALDELIO.Pritalio.Machines.Calibration.SetUpSteps.WriteToMachine; }
        }

        /// <summary>
        /// Stopping is not acted on here; the step answers Pending every time.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal override GALDELIO.Core.Client.IContracts.Enumerations.Result StopStep()
        {
            return GALDELIO.Core.Client.IContracts.Enumerations.Result.Pending;
        }
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void executePreShowSteps()
        {
        }

        /// <summary>
        /// Returning null makes the base Show return at once.
        /// </summary>
        protected override Form StepDialog
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return null; }
        }

        /// <summary>
        /// The CPro start path does nothing for this step, so it neither sets a result nor raises
        /// StepDone.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startStepCpro(Form theParentForm)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        protected override void startStep(Form theParentForm)
        {
            GALDELIO.Core.Client.IContracts.Enumerations.Result aCommunicationResult = new GALDELIO.Core.Client.IContracts.Enumerations.Result();

            // Aborted is set first so that declining the question leaves Aborted as the result.
            m_LastExecutionResult = ExecutionResult.Aborted;

            // Button2 (No) is the default button, so pressing Enter answers No; any answer other
            // than No goes on to write.
            if (DialogResult.No != UIHelper.ShowServiceMessageBox(theParentForm, theParentForm, Properties.Resources.Message_WriteToMachine_UserQuestion, Properties.Resources.Header_WriteToMachine, MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2))
            {
                // The call returns its Result directly, so the outcome message appears only after
                // the write has finished.
                aCommunicationResult = m_Pritalio.FlashMemory.WriteSettingsToMachineMemory();

                switch (aCommunicationResult)
                {
                    case GALDELIO.Core.Client.IContracts.Enumerations.Result.OK:
                        // give feedback
                        UIHelper.ShowServiceInfo(theParentForm, Properties.Resources.Message_MachineParameters_WriteToFlash_Success);
                        m_LastExecutionResult = ExecutionResult.Succeeded;
                        break;
                    // Any result other than OK counts as Failed, and the result value is
                    // added to the message.
                    default:
                        UIHelper.ShowServiceInfo(theParentForm, Properties.Resources.Message_MachineParameters_WriteToFlash_Success + "Error: " + aCommunicationResult);
                        m_LastExecutionResult = ExecutionResult.Failed;
                        break;
                }
            }

            // Reached on Yes and No alike, so StepDone fires and the SetUp operation is cleared
            // even when the user declines.
            fireStepDone();
        }
    }
}
