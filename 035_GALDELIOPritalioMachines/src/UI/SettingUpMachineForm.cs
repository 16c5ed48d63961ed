using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using DeviceError;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using GALDELIO.Core.Client.IContracts.Enumerations;
using GALDELIO.Pritalio.Machines.Calibration;
using TripleState = GALDELIO.Core.Client.IContracts.Enumerations.State.TripleState;

namespace GALDELIO.Pritalio.Machines.UI
{
    /// <summary>
    /// This view is responsible for the setting up of the machine.
    /// </summary>
    public partial class SettingUpMachineForm : FormBase
    {
        #region Methods

        /// <summary>
        /// This method enables or disables the connection button
        /// </summary>
        /// <param name="isConnected">true if machine is connected, false otherwise</param>
        internal void GaldelioSetConnectionState(bool isConnected)
        {
            // If we are not connected, display a message "please click to connect
            if (!isConnected)
            {
                // The button caption doubles as the prompt to reconnect.
                this.SetPropertyThreadSafe(() => this.buttonBasicCommandSwitchConnectionState.Text, "Could not connect to the machine! Click here to connect!");
            }
            else
            {
                // Normale Anzeige
                this.SetPropertyThreadSafe(() => this.buttonBasicCommandSwitchConnectionState.Text, @"Connected!");
            }
        }

        /// <summary>
        /// This method is responsible for displaying the current position of the machine
        /// </summary>
        /// <param name="theCurrentPosition">the current position</param>
        internal void GaldelioSetCurrentPositionText(Point3D theCurrentPosition)
        {
            // A null position shows a placeholder instead of coordinates.
            if (theCurrentPosition == null)
            {
                this.SetPropertyThreadSafe(() => this.textBoxCurrentPos.Text, @"No position!");
                return;
            }
            this.SetPropertyThreadSafe(() => this.textBoxCurrentPos.Text, string.Format("The current position is X: {0}, Y: {1}, Height: {2}", new object[] { "current_position", theCurrentPosition.X, theCurrentPosition.Y, theCurrentPosition.Z }));
        }

        /// <summary>
        /// This method is responsible for displaying the current position of the machine
        /// </summary>
        /// <param name="theCurrentPosition">the current position</param>
        internal void GaldelioSetCurrentPositionText(Point3D theCurrentPosition, double theCurrentZ2)
        {
            if (theCurrentPosition == null)
            {
                this.SetPropertyThreadSafe(() => this.textBoxCurrentPos.Text, @"No position!");
                return;
            }
            // This overload also shows the height of the second tool head.
            this.SetPropertyThreadSafe(() => this.textBoxCurrentPos.Text, string.Format("The current position is X: {0}, Y: {1}, Height: {2}, Tool2-Height: {3}", new object[] { "current_position", theCurrentPosition.X, theCurrentPosition.Y, theCurrentPosition.Z, theCurrentZ2 }));
        }

        internal void GaldelioSetCurrentRotationText(long theRotation)
        {
            // The value is written unformatted through the thread-safe setter, so it may be called
            // from non-UI threads.
            this.textBoxRPM.SetPropertyThreadSafe(() => this.textBoxRPM.Text, theRotation.ToString());
        }

        #endregion

        #region Events

        /// <summary>
        /// Handled on KeyUp, so each key release sends one jog command. Keys not listed fall
        /// through unhandled.
        /// </summary>
        private void galdelioSettingUpMachineForm_KeyUp(object sender, KeyEventArgs e)
        {
            Keys pressedKey = e.KeyCode;
            switch (pressedKey)
            {
                // Move axes
                case Keys.NumPad2:
                    this.galdelioFireBasicCommand(BasicMachineCommands.MoveDown);
                    e.Handled = true;
                    break;
                case Keys.NumPad8:
                    this.galdelioFireBasicCommand(BasicMachineCommands.MoveUp);
                    e.Handled = true;
                    break;
                case Keys.Left:
                    this.galdelioFireBasicCommand(BasicMachineCommands.MoveXMinus);
                    e.Handled = true;
                    break;
                case Keys.Right:
                    this.galdelioFireBasicCommand(BasicMachineCommands.MoveXPlus);
                    e.Handled = true;
                    break;
                case Keys.Down:
                    this.galdelioFireBasicCommand(BasicMachineCommands.MoveYMinus);
                    e.Handled = true;
                    break;
                case Keys.Up:
                    this.galdelioFireBasicCommand(BasicMachineCommands.MoveYPlus);
                    e.Handled = true;
                    break;
                case Keys.Add:
                    // NumericUpDown.StepUp adds the control's Increment and stops at Maximum, so
                    // repeated presses cannot exceed the range. StepDown likewise stops at
                    // Minimum.
                    this.numericUpDownXYMovement.StepUp();
                    e.Handled = true;
                    break;
                case Keys.Subtract:
                    this.numericUpDownXYMovement.StepDown();
                    e.Handled = true;
                    break;
                case Keys.PageUp:
                    // Page keys change the Z step size, while plus and minus change the XY step
                    // size.
                    this.numericUpDownZMovement.StepUp();
                    e.Handled = true;
                    break;
                case Keys.PageDown:
                    this.numericUpDownZMovement.StepDown();
                    e.Handled = true;
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// The serial number which is currently set.
        /// </summary>
        public string GaldelioCurrentSerialNumber
        {
            // Write-only. It only updates the button caption with the serial number.
            set { this.SetPropertyThreadSafe(() => this.buttonSetMachineName.Text, "Current Serialnumber: " + value); }
        }
        #endregion

        /// <summary>
        /// Gets the user input about the speed of the grinding unit
        /// </summary>
        public long GaldelioWantedRpm
        {
            get
            {
                // The cast drops the decimal fraction, e.g. 1500.7 becomes 1500.
                return (long)this.numericUpDownRotation.Value;
            }
        }

        /// <summary>
        /// Invokes the change of active calibration steps
        /// </summary>
        public void GaldelioSetAvailabilityOfSetUpStep(SetUpSteps theStep, bool isAvailable)
        {
            // Process buttons for setup steps
            foreach (var aButton in this.m_StepButtons.Keys)
            {
                // Every button mapped to the step is updated, so several buttons may share one
                // setup step.
                if (this.m_StepButtons[aButton] == theStep)
                {
                    // Suggested button - highlight and enable
                    this.KeyUsage(aButton, isAvailable);
                }
            }

            // The clamp-state command button follows the availability of the AdjustToolClamp step.
            if (theStep == SetUpSteps.AdjustToolClamp)
            {
                // Handle button for clamp state
                foreach (var aButton in this.m_MachineCommandButtons.Keys)
                {
                    if (this.m_MachineCommandButtons[aButton] == CommonMachineCommands.ChangeClampState)
                    {
                        this.KeyUsage(aButton, isAvailable);
                    }
                }
            }
        }

        public void SetAvailableMiscOptions(List<MiscOptions> theOptions)
        {
            if (this.comboBoxMiscOptions.InvokeRequired)
            {
                // Calls from other threads are re-posted to the UI thread with the same list and
                // then return, so the Items collection is only changed on the thread that owns the
                // combo box.
                this.comboBoxMiscOptions.Invoke(new Action<List<MiscOptions>>(SetAvailableMiscOptions), theOptions);
                return;
            }
            // Clearing first means each call replaces the list instead of appending to it.
            // Duplicate entries in theOptions are added as they are, and an empty list leaves the
            // combo box empty.
            this.comboBoxMiscOptions.Items.Clear();

            foreach (var anOption in theOptions)
            {
                this.comboBoxMiscOptions.Items.Add(anOption);
            }
        }

        public MiscOptions SelectedMiscOption
        {
            get
            {
                MiscOptions theMO = MiscOptions.Unknown;
                object selectedItem = null;

                // Control.Invoke blocks until the UI thread has read the selection, so the
                // captured local is filled before the check below. If nothing is selected, or the
                // item is not a MiscOptions, the getter returns MiscOptions.Unknown.
                this.comboBoxMiscOptions.Invoke(new Action(() => selectedItem = this.comboBoxMiscOptions.SelectedItem));

                if (selectedItem is MiscOptions)
                    theMO = (MiscOptions)selectedItem;
                return theMO;
            }

            set
            {
                // The assignment runs on the UI thread. The caller waits until it has been
                // applied.
                this.comboBoxMiscOptions.Invoke(new Action(() => this.comboBoxMiscOptions.SelectedItem = value));
            }
        }

        /// <summary>
        /// Switches between setup modes
        /// </summary>
        /// <param name="m_Mode">Chosen mode</param>
        internal void SetMode(SetUpControllerMode m_Mode)
        {
            // Any mode other than Advanced is treated as basic and disables the misc options
            // controls.
            bool isAdvanced = m_Mode == SetUpControllerMode.Advanced;

            KeyUsage(this.buttonMiscOptions, isAdvanced);
            KeyUsage(this.comboBoxMiscOptions, isAdvanced);

            string toolTipText;
            if (isAdvanced == false)
            {
                toolTipText = "Advanced Setup";
            }
            else
            {
                toolTipText = "Advanced Setup (not available after mounting Glasmaster)";
            }

            this.SetPropertyThreadSafe(() => this.buttonGoAdvanced.Text, toolTipText);
        }
        internal void GaldelioSetDispenserAvailable(bool theAvailable)
        {
            this.KeyUsage(this.buttonDispense, theAvailable);
        }
        internal void GaldelioSetZ2Available(bool theAvailable)
        {
            this.KeyUsage(this.buttonSwitchZ2, theAvailable);
            this.KeyUsage(this.buttonReferenceZ2, theAvailable);
            this.KeyUsage(this.buttonSwitchZ, theAvailable);
        }
        internal void GaldelioSetLaserAvailable(bool theAvailable)
        {
            // The Laser, H100 and SX4 setters all share this one button. Whichever setter runs
            // last decides its caption and whether it is enabled.
            this.buttonLaserPanel.SetPropertyThreadSafe(() => this.buttonLaserPanel.Text, @"Laser Panel");
            this.KeyUsage(this.buttonLaserPanel, theAvailable);
        }
        internal void GaldelioSetMeasureAxisAvailable(bool theAvailable)
        {
            this.KeyUsage(this.buttonMeasureAxisSize, theAvailable);
        }
        internal void GaldelioSetH100Available(bool theAvailable)
        {
            // Same button as the laser panel, labelled for the mounting module.
            this.buttonLaserPanel.SetPropertyThreadSafe(() => this.buttonLaserPanel.Text, @"Mounting module");
            this.KeyUsage(this.buttonLaserPanel, theAvailable);
        }
        internal void GaldelioSetSX4Available(bool theAvailable)
        {
            // Same button as the laser panel, labelled for the module panel.
            this.buttonLaserPanel.SetPropertyThreadSafe(() => this.buttonLaserPanel.Text, @"Module Panel");
            this.KeyUsage(this.buttonLaserPanel, theAvailable);
        }
        internal void GaldelioSetPneumaticState(TripleState theState)
        {
            // Not_available disables the button and leaves its caption unchanged.
            if (theState == TripleState.Not_available)
            {
                // Neither of the states is available - Either there is no sensor in the Hardware or connection is not up
                this.KeyUsage(this.buttonPneumatic, false);
                return;
            }

            this.KeyUsage(this.buttonPneumatic, true);
            // Every state other than Off and Not_available shows the "undefined" caption.
            if (theState == TripleState.Off)
            {
                this.buttonPneumatic.SetPropertyThreadSafe(() => this.buttonPneumatic.Text, @"Pneumatic: switched off");
            }
            else
            {
                this.buttonPneumatic.SetPropertyThreadSafe(() => this.buttonPneumatic.Text, @"Pneumatic: undefined");
            }
        }
        /// <summary>
        /// theState true marks Z2 as the active tool head. The green border sits on exactly one of
        /// the two buttons, and the other gets the default control colour.
        /// </summary>
        internal void SetActiveZButton(bool theState)
        {
            if (theState)
            {
                this.buttonSwitchZ.FlatAppearance.BorderColor = SystemColors.Control;
                this.buttonSwitchZ2.FlatAppearance.BorderColor = Color.Green;
            }
            else
            {
                this.buttonSwitchZ.FlatAppearance.BorderColor = Color.Green;
                this.buttonSwitchZ2.FlatAppearance.BorderColor = SystemColors.Control;
            }
        }

        internal void GaldelioSetCalibrationType(CalibrationType theType)
        {
            string msgText;

            // Only the Glasmaster calibration changes the caption of the second step. Every other
            // type uses the check/mark text.
            if (theType == CalibrationType.Glasmaster)
            {
                msgText = @"2. Loading and positioning of the Glasmaster";
            }
            else
            {
                msgText = @"2. Check/mark points";
            }

            this.buttonDrillCalibrationPattern.SetPropertyThreadSafe(() => this.buttonDrillCalibrationPattern.Text, msgText);

        }
    }
}
