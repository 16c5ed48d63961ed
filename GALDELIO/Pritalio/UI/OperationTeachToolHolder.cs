/*
 * Runs the tool-holder teaching sequence as an operation. Starting it checks the machine
 * connection and the camera setting, then creates a TeachToolHolderPositionsController, subscribes
 * to its StepDone event and starts it in TeachMovements mode. When StepDone fires, the operation
 * commits; commit can save the taught position to machine memory and then refreshes the tool
 * holder view. Stop and abort drop the controller and reset the static active flag that IsActive
 * exposes, but only stop clears the camera overlay.
 */
using System;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Core.UI;
using GALDELIO.Core.UI.Common;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.UI.View3D;
using GALDELIO.Core.Utility;
using GALDELIO.CPro2DBase.Machines;
using GALDELIO.CPro2DBase.Machines.Controller;
using GALDELIO.CPro2DBase.Machines.Enumerations;
using GALDELIO.CPro2DBase.UI;
using GALDELIO.Pritalio.Machines;
using GALDELIO.Pritalio.Machines.Calibration;
using GALDELIO.Pritalio.Machines.Machine;
using GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;

namespace GALDELIO.Pritalio.UI
{
    // ReSharper disable once IdentifierTypo
    internal class OperationTeachToolHolder : OperationController
    {
		/// <summary>
		/// Registers with the base class under the TeachToolHolder operation ID; no controller
		/// exists until startOperation creates one.
		/// </summary>
		public OperationTeachToolHolder () : base ((int)OperationID.TeachToolHolder)
		{
			myController = null;
		}
        #region Fields

        private TeachToolHolderPositionsController myController;
        /// <summary>
        /// This flag is static, so it is shared by all instances; it becomes true just before a
        /// controller starts and false in both stopOperation and abortOperation.
        /// </summary>
        private static bool myIsActive;

        /// <summary>
        /// Get if the operation is currently active
        /// </summary>
        public static bool IsActive
        {
            get
            {
                return myIsActive;
            }
        }

        #endregion Fields

        #region Controller Events

        /// <summary>
        /// A step of the setup has ended.
        /// </summary>
        private void Controller_StepDone(object sender, EventArgs e)
        {
            // Every StepDone commits the whole operation; commitOperation then checks
            // LastExecutionResult to decide whether to offer saving.
            Commit();
        }

        #endregion Controller Events

        #region private Methods

        /// <summary>
        /// clear the camera overlay
        /// </summary>
        private void clearCameraOverlay()
        {
            // A null controller skips clearing the overlay.
            PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            // If the machine has no camera object, clearing the overlay is skipped as well.
            if ((pritalioController != null) &&
                (pritalioController.Camera != null))
            {
                pritalioController.Camera.ClearOverlay();
            }
        }

        #endregion private Methods

        #region Operation Methods

        /// <summary>
        /// Called to determine if this operation is valid for execution when another operation
        /// is currently active. (Special cases for CCD-Overlay)
        /// </summary>
        /// <param name="theOtherOperationID">the ID of the other, active operation</param>
        /// <returns>True if is valid and can be executed</returns>
        public override bool IsValid(int theOtherOperationID)
        {
            // Camera operations may stay active alongside this one; any other active operation
            // falls back to the base class rule.
            if (OperationCamera.IsCameraOperation(theOtherOperationID))
            {
                return true;
            }

            return (base.IsValid(theOtherOperationID));
        }

        /// <summary>
        /// Starting the operation
        /// </summary>
        protected override void startOperation()
        {
            // Returns before any controller is created, so no StepDone handler is attached in this
            // case.
            if (!UILogicController.InstanceRP.MachineControllerPritalio.IsMachineConnected)
            {
                CProMessageBox.ShowWarningOn(GALDELIO.Core.UI.UILogicController.MainFrame,
                             TranslationController.tr("Could not connect to PritaLio", "GALDELIO.Pritalio.UI.MachineMessages"),
                             TranslationController.tr("Please connect the machine by clicking or tapping on the  PritaLio symbol on the left side next to this window."));
                Abort();
                return;
            }

            // Any HasCamera value other than False, including the undetermined third state, shows
            // the error dialog and commits at once without creating a new controller.
            if (UILogicController.InstanceRP.MachineControllerPritalio.Pritalio.PritalioSettings.Camera.HasCamera !=
                 Core.Client.IContracts.Enumerations.State.TripleState.False)
            {
                CProMessageBox.ShowDialogOn(GALDELIO.Core.UI.UILogicController.MainFrame, 
                    TranslationController.tr("This function is deactivated until our camera software is more robust.", this), 
                    TranslationController.tr("We are sorry for the inconvenience.", this), 
                    MessageBoxButtons.OK, 
                    MessageBoxIcon.Error);
                Commit();
                return;
            }

            myController = new TeachToolHolderPositionsController(UILogicController.InstanceRP.MachineControllerPritalio.Pritalio);
            // The handler is attached before StartSetpCpro so that a step ending during the start
            // is still received.
            myController.StepDone += Controller_StepDone;
            myIsActive = true;
            myController.StartSetpCpro(GALDELIO.Core.UI.UILogicController.MainFrame, SetUpControllerMode.TeachMovements);
        }

        /// <summary>
        /// Stopping the operation
        /// </summary>
        protected override void stopOperation()
        {
            if (myController != null)
            {
                myController.Stop();
                // Dropping the reference means a later startOperation builds a fresh controller
                // rather than reusing this one.
                myController = null;
            }
            myIsActive = false;
            clearCameraOverlay();
        }

        /// <summary>
        /// Abort the operation
        /// </summary>
        protected override void abortOperation()
        {
            if (myController != null)
            {
                myController.Stop();
            }
            // Unlike stopOperation, aborting leaves the camera overlay as it is.
            myController = null;
            myIsActive = false;
        }

        /// <summary>
        /// Commit the Operation
        /// </summary>
        protected override void commitOperation()
        {
            // Saving is offered only after a controller reports Succeeded; a null controller or
            // any other result skips straight to the view refresh.
            if ((myController != null) &&
                (myController.LastExecutionResult == SetUpStepController.ExecutionResult.Succeeded))
            {
                PritalioController pritalioController = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
                // Because of the short-circuit, the question dialog appears only on machines that
                // support writing to machine memory, and the write happens only on Yes.
                if ((pritalioController.SupportsWritingToMachineMemory) &&
                    (CProMessageBox.ShowDialogOn(GALDELIO.Core.UI.UILogicController.MainFrame,
                                                     TranslationController.tr("Save current position in the \"Teach\" memory?", this),
                                                     TranslationController.tr("This position can be re-used by other Operations like Path Editing, Manual Move or Offset Determination.", this),
                                                     MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes))
                {
                    pritalioController.FlashMemory.WriteSettingsToMachineMemory();
                }
            }
            // Runs on every commit, including when nothing was saved or no controller was created.
            UILogicController.InstanceRP.MachineControllerPritalio.UpdateToolHolderView();
        }

        /// <summary>
        /// Resume the Operation
        /// </summary>
        protected override void resumeOperation()
        {
        }

        /// <summary>
        /// Suspend the Operation
        /// </summary>
        protected override void suspendOperation()
        {
        }

        #endregion Operation Methods
    }
}
