/*
 * Lets the user choose which camera lens is installed, then writes that choice into the machine
 * settings. When the operation starts, it fetches the machine controller and opens a selection
 * form. The form offers only the lenses that fit the current machine type, with the stored lens
 * preselected. Confirming saves the lens, the camera type and, for one lens, a calibration factor,
 * and resets the stored tool-sensor Z positions. The user may also copy the settings to machine
 * memory. Cancelling or closing the form just closes it. Both paths call Commit(), and the commit
 * and stop overrides detach the form's event handlers.
 */
namespace GALDELIO.Pritalio.UI {
    using global::GALDELIO.CPro2DBase.Machines.Auxiliaries.Camera;
    using global::GALDELIO.Pritalio.Machines;
    using global::GALDELIO.Pritalio.Machines.Machine;
    using System;
    using System.Windows.Forms;
    using GALDELIO.Core.Client.IContracts.Enumerations;
    using GALDELIO.Core.UI.Common;
    using GALDELIO.Core.UI.Common.CoreResources.Forms;
    using GALDELIO.Core.Utility;
    using GALDELIO.Pritalio.Machines.SettingsManagement;

    //*****************************************************************************
    /// <summary>
    /// Operation that lets the user select the camera lens installed in the machine.
    /// </summary>
    //*****************************************************************************
    public partial class OperationSelectCameraType : OperationController {
        /// <summary>
        /// Machine controller fetched in startOperation, not in the constructor, so each start of
        /// the operation reads the controller that is current at that moment.
        /// </summary>
        private PritalioController m_Pritalio;
        /// <summary>
        /// Form created anew on every start. connectEvents, disconnectEvents and all handlers use
        /// this field, so it must be set before any of them runs.
        /// </summary>
        private FormSelectCameraType m_Form;

        /// <summary>
        /// Constructor
        /// </summary>
        public OperationSelectCameraType() : base((int)GALDELIO.CPro2DBase.UI.OperationID2DBase.SelectCameraType) {
        }

        #region Methods.

        //*****************************************************************************
        /// <summary>
        /// Starts the operation.
        /// </summary>
        //*****************************************************************************
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void startOperation() {
            // Must come before the switch below, which reads MachineType and PritalioSettings from
            // this reference.
            this.m_Pritalio = UILogicController.InstanceRP.MachineControllerPritalio.Pritalio;
            // Handlers are attached right after construction so no button press on this form can
            // go unhandled.
            m_Form = new FormSelectCameraType();

            //Create events handler.
            this.connectEvents();

            // offer the lenses that fit the current machine.
            switch (this.m_Pritalio.MachineType) {
                // These four machine types share one lens list: two zoom lenses and the normal
                // lens. The switch has no default branch, so for any other machine type no lens is
                // offered, none is preselected, and the form is still shown.
                case PritalioTypes.S103:
                case PritalioTypes.S63I:
                case PritalioTypes.S104:
                case PritalioTypes.D103:
                    this.m_Form.SetCameraAvailable(CameraLensType.Zoom_M60C35100_Type);
                    this.m_Form.SetCameraAvailable(CameraLensType.Normal_M10C10000_Type);
                    this.m_Form.SetCameraAvailable(CameraLensType.NewZoom_M60C50100_Type);
                    // Preselects the lens stored in the settings, so confirming without a change
                    // writes the same lens back.
                    this.m_Form.SetSelectedCamera(
                        this.m_Pritalio.PritalioSettings.Camera.LensType);
                break;
                // This machine type gets the two zoom lenses but not the normal M10C10000 lens.
                case PritalioTypes.C200:
                    this.m_Form.SetCameraAvailable(CameraLensType.Zoom_M60C35100_Type);
                    this.m_Form.SetCameraAvailable(CameraLensType.NewZoom_M60C50100_Type);
                    this.m_Form.SetSelectedCamera(
                        this.m_Pritalio.PritalioSettings.Camera.LensType);
                break;
            }

            // The form is shown modeless, so the result arrives later through the OK, Cancel or
            // close handlers rather than from this call.
            m_Form.Show();
        }

        //*****************************************************************************
        /// <summary>
        /// Connects the events handlers.
        /// </summary>
        //*****************************************************************************
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void connectEvents() {
            this.m_Form.OKPressed += this.onOKPressed;
            this.m_Form.CancelPressed += this.onCancelPressed;
            // The form's close button is routed to the cancel handler, so closing the window
            // behaves exactly like Cancel.
            this.m_Form.CloserPressed += this.onCancelPressed;
        }

        //*****************************************************************************
        /// <summary>
        /// Disconnect the events handler
        /// </summary>
        //*****************************************************************************
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void disconnectEvents() {
            // Must detach exactly the three handlers attached in connectEvents, including the
            // close-button mapping. Otherwise this operation keeps receiving events from its form.
            this.m_Form.OKPressed -= this.onOKPressed;
            this.m_Form.CancelPressed -= this.onCancelPressed;
            this.m_Form.CloserPressed -= this.onCancelPressed;
        }

        //*****************************************************************************
        /// <summary>
        /// Reacts on the OK button event.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the event arguments.</param>
        //*****************************************************************************
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onOKPressed(object sender, EventArgs e) {
            // nothing selected.
            if (m_Form.GetSelectedCamera() == default(CameraLensType)) {
                // With no lens selected (the enum's default value), the handler returns without
                // closing the form or committing, so the operation stays open.
                return;
            }

            // Reads the selection from the form again instead of keeping it in a local. The stored
            // lens and the type check below each make their own call.
            this.m_Pritalio.PritalioSettings.Camera.LensType =
                this.m_Form.GetSelectedCamera();

            // Only the NewZoom lens switches the camera type to UheyeX87. It also sets a fixed
            // scale of 0.0035 mm per pixel on both axes; for example, 1000 px then corresponds to
            // 3.5 mm. Every other lens sets the Standard type and leaves these calibration factors
            // unchanged.
            if (m_Form.GetSelectedCamera() == CameraLensType.NewZoom_M60C50100_Type) {
                this.m_Pritalio.PritalioSettings.Camera.
                    Type = CameraType.UheyeX87;
                this.m_Pritalio.PritalioSettings.Camera.
                    Calibration_B3M35025.FactorX_mm_px = 0.0035;
                this.m_Pritalio.PritalioSettings.Camera.
                    Calibration_B3M35025.FactorY_mm_px = 0.0035;
            } else {
                this.m_Pritalio.PritalioSettings.Camera.
                    Type = CameraType.Standard;
            }

            // The depth-sensor settings can be absent, so that position is reset only when they
            // exist. The tool-exchange position below is reset without a null check.
            if (this.m_Pritalio.PritalioSettings.ToolDepthSensor != null) {
                this.m_Pritalio.PritalioSettings.ToolDepthSensor.LSCZPosition_mm = -1;
            }
            // Both Z positions are set to -1 on every confirmed selection, even when the lens
            // chosen is the one already stored.
            this.m_Pritalio.PritalioSettings.ToolExchangeSettings.LSCZPosition_mm = -1;
            // Settings are saved before the user is asked about machine memory, so answering No
            // still keeps the new lens in the saved settings.
            this.m_Pritalio.PritalioSettings.SaveSettings();

            var msg = TranslationController.tr(
                "CameraLensType_Changed_Message", this);
            var caption = TranslationController.tr(
                "CameraLensType_Changed_Caption", this);
            // Only a Yes answer copies the settings into the machine's memory. No leaves the
            // machine memory as it was.
            if (DialogResult.Yes == CProMessageBox.ShowDialog(
                    msg, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question)) {
                this.m_Pritalio.FlashMemory.WriteSettingsToMachineMemory();
            }

            // The form is closed before Commit, and that is the same order the cancel handler
            // uses.
            m_Form.Close();
            
            //Commit settings.
            Commit();
        }
        
        //*****************************************************************************
        /// <summary>
        /// Reacts to the cancel button event.
        /// </summary>
        /// <param name="sender">the sender.</param>
        /// <param name="e">the event arguments.</param>
        //*****************************************************************************
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void onCancelPressed(object sender, EventArgs e) {
            // Cancel and the close button store nothing. The form is closed and the operation
            // committed, so the settings keep their previous lens.
            m_Form.Close();
            Commit();
        }
        #endregion Methods.

        #region Event handling.

        //*****************************************************************************
        /// <summary>
        /// Aborts the operation.
        /// </summary>
        //*****************************************************************************
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void abortOperation() {
        }

        //*****************************************************************************
        /// <summary>
        /// Commits the operation.
        /// </summary>
        //*****************************************************************************
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void commitOperation() {
            //Disconnect events.
            this.disconnectEvents();
        }

        //*****************************************************************************
        /// <summary>
        /// Stops the operation.
        /// </summary>
        //*****************************************************************************
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void stopOperation() {
            //Disconnect events.
            this.disconnectEvents();
        }

        //*****************************************************************************
        /// <summary>
        /// Resumes the operation.
        /// </summary>
        //*****************************************************************************
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void resumeOperation() {
        }

        //*****************************************************************************
        /// <summary>
        /// Suspends the operation.
        /// </summary>
        //*****************************************************************************
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected override void suspendOperation() {
        }

        #endregion Event handling.
    }
}
