/*
 * Provides the machine set-up dialog. It turns button clicks and key presses into integer-coded
 * commands, and it shows the machine state that a controller passes back. The constructor builds
 * four maps from designer buttons to step or command enums and attaches one shared click handler
 * per map. Each click therefore looks up its button and raises one of four events carrying that
 * enum value, and a separate button raises a stop event. The controller drives the view the other
 * way through the internal and public setters. These rewrite button labels, enable or disable
 * controls and fill text boxes, mostly through SetPropertyThreadSafe and ThreadSafeAccess. Step
 * labels are built from GaldelioGetStepNumber, so every rewrite of a step label shows the same
 * number.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Core.Client;
using DeviceError;
using GALDELIO.Core.UI.Common.CoreResources.Forms;
using GALDELIO.Core.Utility;
using GALDELIO.Core.Utility.EventArgs;
using GALDELIO.Core.Utility.UI;
using GALDELIO.Core.UI.Common.CoreResources;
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
                // Only the label changes. The button stays mapped to
                // BasicMachineCommands.SwitchConnectionState, so clicking it raises that basic
                // command whether or not the machine is connected.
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
            // A null position writes a placeholder and returns early, so the format call below
            // never reads X, Y or Z from a missing point.
            if (theCurrentPosition == null)
            {
                this.SetPropertyThreadSafe(() => this.textBoxCurrentPos.Text, @"No position!");
                return;
            }
            // For example, X 12.5, Y 3 and Z -1.2 give "The current position is X: 12.5, Y: 3,
            // Height: -1.2". string.Format uses the current culture, so the decimal separator may
            // differ.
            this.SetPropertyThreadSafe(() => this.textBoxCurrentPos.Text, string.Format("The current position is X: {0}, Y: {1}, Height: {2}", new object[] { theCurrentPosition.X, theCurrentPosition.Y, theCurrentPosition.Z }));
        }

        /// <summary>
        /// This method is responsible for displaying the current position of the machine
        /// </summary>
        /// <param name="theCurrentPosition">the current position</param>
        internal void GaldelioSetCurrentPositionText(Point3D theCurrentPosition, double theCurrentZ2)
        {
            // Same null rule as the single-height overload. The second tool height is shown only
            // when a position exists, because a null position returns before theCurrentZ2 is used.
            if (theCurrentPosition == null)
            {
                this.SetPropertyThreadSafe(() => this.textBoxCurrentPos.Text, @"No position!");
                return;
            }
            this.SetPropertyThreadSafe(() => this.textBoxCurrentPos.Text, string.Format("The current position is X: {0}, Y: {1}, Height: {2}, Tool2-Height: {3}", new object[] { theCurrentPosition.X, theCurrentPosition.Y, theCurrentPosition.Z, theCurrentZ2 }));
        }

        /// <summary>
        /// Shows the rotation as plain digits in the RPM box, with no unit or grouping.
        /// </summary>
        internal void GaldelioSetCurrentRotationText(long theRotation)
        {
            this.SetPropertyThreadSafe(() => this.textBoxRPM.Text, theRotation.ToString());
        }

        #endregion

        #region Events

        /// <summary>
        /// Maps keys to the same basic commands as the jog buttons. It runs on key release, so a
        /// held key produces one command rather than one per auto-repeat. e.Handled is set only for
        /// mapped keys, so every other key passes through unchanged.
        /// </summary>
        private void galdelioSettingUpMachineForm_KeyUp(object sender, KeyEventArgs e)
        {
            Keys pressedKey = e.KeyCode;
            switch (pressedKey)
            {
                // Move axes
                case Keys.NumPad2:
                    // NumPad2 and NumPad8 drive the vertical axis, while the arrow keys below
                    // drive X and Y.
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
                    // Keypad plus and minus step the XY increment input, and Page Up and Page Down
                    // step the Z increment input. These keys move no axis themselves; they only
                    // change the values read through GaldelioMovementStepXY_mm and
                    // GaldelioMovementStepZ_mm.
                    this.numericUpDownXYMovement.UpButton();
                    e.Handled = true;
                    break;
                case Keys.Subtract:
                    this.numericUpDownXYMovement.DownButton();
                    e.Handled = true;
                    break;
                case Keys.PageUp:
                    this.numericUpDownZMovement.UpButton();
                    e.Handled = true;
                    break;
                case Keys.PageDown:
                    this.numericUpDownZMovement.DownButton();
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
            // The setter is write-only and puts the serial number on the set-machine-name step
            // button. That button stays in m_StepButtons, so it still starts
            // SetUpSteps.SetMachineName when clicked.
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
                // The explicit decimal-to-long cast truncates toward zero, so an input of 1500.9
                // yields 1500.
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
                // Checks every entry rather than stopping at the first match, so any button mapped
                // to theStep receives the availability flag.
                if (this.m_StepButtons[aButton] == theStep)
                {
                    // Suggested button - highlight and enable
                    this.KeyUsage(aButton, isAvailable);
                }
            }

            // The clamp step also gates the separate clamp command button, so the clamp can be
            // operated only while that step is available.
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
            // A call from a worker thread re-enters this method on the UI thread through Invoke.
            // Invoke is synchronous, so the caller waits until the list is filled.
            if (this.comboBoxMiscOptions.InvokeRequired)
            {
                this.comboBoxMiscOptions.Invoke(new Action<List<MiscOptions>>(SetAvailableMiscOptions), theOptions);
                return;
            }
            // Clearing drops the current selection, so SelectedMiscOption returns Unknown until a
            // new item is chosen. A null list throws in the foreach after the clear, and an empty
            // list leaves the box empty.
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
                // Unknown is returned whenever nothing usable is selected.
                MiscOptions theMO = MiscOptions.Unknown;
                object selectedItem = null;

                // Invoke runs the delegate synchronously even when already on the UI thread, so
                // selectedItem is set before the type test below.
                this.comboBoxMiscOptions.Invoke(new Action(() => selectedItem = this.comboBoxMiscOptions.SelectedItem));

                // A null selection, or an item that is not a MiscOptions value, fails the is test
                // and falls through to Unknown.
                if (selectedItem is MiscOptions)
                    theMO = (MiscOptions)selectedItem;
                return theMO;
            }

            set
            {
                // The assignment is marshalled to the combo box's thread, just like the getter's
                // read.
                this.comboBoxMiscOptions.Invoke(new Action(() => this.comboBoxMiscOptions.SelectedItem = value));
            }
        }

        /// <summary>
        /// Switches between setup modes
        /// </summary>
        /// <param name="m_Mode">Chosen mode</param>
        internal void SetMode(SetUpControllerMode m_Mode)
        {
            // Only SetUpControllerMode.Advanced enables the misc-options button and combo box;
            // every other mode disables both.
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

            // Despite the variable name, the text goes to the button's Text, not to a tooltip.
            this.SetPropertyThreadSafe(() => this.buttonGoAdvanced.Text, toolTipText);
        }
        internal void GaldelioSetDispenserAvailable(bool theAvailable)
        {
            // The dispense button raises BasicMachineCommands.TestDispenser, so this flag decides
            // whether that test can be triggered.
            this.KeyUsage(this.buttonDispense, theAvailable);
        }
        internal void GaldelioSetZ2Available(bool theAvailable)
        {
            // The second-axis reference button and both axis switch buttons are toggled together.
            // buttonSwitchZ and buttonSwitchZ2 raise SwitchZAxis and SwitchZ2Axis, and
            // buttonReferenceZ2 raises CommonMachineCommands.ReferenceZ2.
            this.KeyUsage(this.buttonSwitchZ2, theAvailable);
            this.KeyUsage(this.buttonReferenceZ2, theAvailable);
            this.KeyUsage(this.buttonSwitchZ, theAvailable);
        }
        internal void GaldelioSetLaserAvailable(bool theAvailable)
        {
            // buttonLaserPanel is shared by this method and the two module-panel methods below.
            // Whichever of them runs last decides both the label and the enabled state, and a
            // click always raises ConfigurationCommands.LaserPanel whatever the label says.
            this.SetPropertyThreadSafe(() => this.buttonLaserPanel.Text, @"Laser Panel");
            this.KeyUsage(this.buttonLaserPanel, theAvailable);
        }
        internal void GaldelioSetMeasureAxisAvailable(bool theAvailable)
        {
            this.KeyUsage(this.buttonMeasureAxisSize, theAvailable);
        }
        internal void GaldelioSetH100Available(bool theAvailable)
        {
            // Relabels the same shared panel button, as described for GaldelioSetLaserAvailable.
            this.SetPropertyThreadSafe(() => this.buttonLaserPanel.Text, @"Mounting module");
            this.KeyUsage(this.buttonLaserPanel, theAvailable);
        }
        internal void GaldelioSetSX4Available(bool theAvailable)
        {
            this.SetPropertyThreadSafe(() => this.buttonLaserPanel.Text, @"Module Panel");
            this.KeyUsage(this.buttonLaserPanel, theAvailable);
        }
        internal void GaldelioSetPneumaticState(TripleState theState)
        {
            // Not_available disables the button and returns before any label is written, so the
            // text keeps whatever the previous call set.
            if (theState == TripleState.Not_available)
            {
                // Neither of the states is available - Either there is no sensor in the Hardware or connection is not up
                this.KeyUsage(this.buttonPneumatic, false);
                return;
            }

            // Any other state enables the button. Off gets its own label, and every remaining
            // state gets the "undefined" text.
            this.KeyUsage(this.buttonPneumatic, true);
            if (theState == TripleState.Off)
            {
                this.SetPropertyThreadSafe(() => this.buttonPneumatic.Text, @"Pneumatic: switched off");
            }
            else
            {
                this.SetPropertyThreadSafe(() => this.buttonPneumatic.Text, @"Pneumatic: undefined");
            }
        }
        internal void SetActiveZButton(bool theState)
        {
            // True marks the second axis switch with a green border and resets the first to the
            // system control colour; false does the opposite. The two buttons are therefore never
            // green at the same time.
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

            // One calibration type gets the loading-and-positioning text; every other type gets
            // the check/mark text. Either way the button still starts
            // SetUpSteps.DrillCalibrationPattern.
            if (theType == CalibrationType.Glasmaster)
            {
                msgText = @"2. Loading and positioning of the Glasmaster";
            }
            else
            {
                msgText = @"2. Check/mark points";
            }

            this.SetPropertyThreadSafe(() => this.buttonDrillCalibrationPattern.Text, msgText);

        }


        #region the dialog's construction, command buttons, events and state texts (ported from 033's SettingUpMachineForm, the older copy of this class)

        /// <summary>
        /// The keys are the designer buttons. Dictionary.Add throws on a duplicate or null key, so
        /// each button can appear only once per map and only after InitializeComponent has created
        /// it.
        /// </summary>
        private Dictionary<Button, SetUpSteps> m_StepButtons;
        private Dictionary<Button, CommonMachineCommands> m_MachineCommandButtons;
        private Dictionary<Button, BasicMachineCommands> m_BasicMachineCommandButtons;
        private Dictionary<Button, ConfigurationCommands> m_ConfigurationCommandsButtons;

        /// <summary>
        /// Each command event carries its enum value cast to int in IdEventArgs, so subscribers
        /// must cast the id back to the matching enum.
        /// </summary>
        public event EventHandler<IdEventArgs> GaldelioStartStepEvent;
        public event EventHandler<IdEventArgs> GaldelioCommonMachineCommandEvent;
        public event EventHandler<IdEventArgs> GaldelioBasicMachineCommandEvent;
        public event EventHandler<IdEventArgs> GaldelioConfigurationCommandEvent;
        public event EventHandler GaldelioStopStepEvent;

        internal static int GaldelioGetStepNumber(SetUpSteps theStep)
        {
            // Gives the numbers shown in step labels: AdjustToolClamp is 3, so its label reads
            // "Step 3: ...". CreateCalibrationFile is 10, and any other step returns 9999.
            switch (theStep)
            {
                case SetUpSteps.AdjustToolClamp:
                    return 3;
                case SetUpSteps.CreateCalibrationFile:
                    return 10;
                default:
                    return 9999; //prominent mistake ;-)
            }
        }

        public SettingUpMachineForm()
        {
            // InitializeComponent must run first because the init methods below use the designer
            // buttons as dictionary keys. A null button would make Dictionary.Add throw.
            InitializeComponent();
            galdelioInitStepButtons();
            galdelioInitMachineOperationButtons();
            galdelioInitBasicMachineCommandButtons();
            galdelioInitConfigurationCommandButtons();

            // Eleven step sizes, from 0.001 to 100, are used. The same list instance is handed to
            // both increment inputs, so a change to it would affect XY and Z alike.
            var aStepCollection = new List<double>();
            aStepCollection.Add(0.001);
            aStepCollection.Add(0.005);
            aStepCollection.Add(0.01);
            aStepCollection.Add(0.05);
            aStepCollection.Add(0.1);
            aStepCollection.Add(0.5);
            aStepCollection.Add(1);
            aStepCollection.Add(5);
            aStepCollection.Add(10);
            aStepCollection.Add(50);
            aStepCollection.Add(100);

            numericUpDownXYMovement.StepValues = aStepCollection;
            numericUpDownZMovement.StepValues = aStepCollection;

            // Sets the window icon from the shared icon resources.
            Icon = Icons.ModifyApplicationSettings;
        }

        private void galdelioInitConfigurationCommandButtons()
        {
            // Creates a new map each time, so a second call would leave the old handlers attached
            // and add another one per button, raising each command twice per click.
            m_ConfigurationCommandsButtons = new Dictionary<Button, ConfigurationCommands>();
            m_ConfigurationCommandsButtons.Add(buttonConfigurationShowSettings, ConfigurationCommands.ShowSettings);
            m_ConfigurationCommandsButtons.Add(buttonConfigurationSimpleToolExchange, ConfigurationCommands.ShowSimpleToolExchange);
            m_ConfigurationCommandsButtons.Add(buttonGoAdvanced, ConfigurationCommands.SwitchAdvanced);
            m_ConfigurationCommandsButtons.Add(buttonMiscOptions, ConfigurationCommands.MiscOptions);
            m_ConfigurationCommandsButtons.Add(buttonSwitchCorrection, ConfigurationCommands.SwitchOffCorrection);
            m_ConfigurationCommandsButtons.Add(buttonLaserPanel, ConfigurationCommands.LaserPanel);
            m_ConfigurationCommandsButtons.Add(buttonSwitchZ, ConfigurationCommands.SwitchZAxis);
            m_ConfigurationCommandsButtons.Add(buttonSwitchZ2, ConfigurationCommands.SwitchZ2Axis);
            // Handlers are attached only after the map is filled, so every button in it is wired
            // exactly once.
            galdelioConnectConfigurationCommandsToEvent();
        }

        private void galdelioConnectConfigurationCommandsToEvent()
        {
            foreach (Button aButton in m_ConfigurationCommandsButtons.Keys)
            {
                aButton.Click += GaldelioConfigurationCommandButton_Click;
            }
        }

        private void GaldelioConfigurationCommandButton_Click(object sender, EventArgs e)
        {
            // Senders that are not buttons are ignored silently. A button that is wired to this
            // handler but missing from the map shows a service message instead of raising an
            // event.
            if ((sender is Button))
            {
                if (m_ConfigurationCommandsButtons.ContainsKey(sender as Button))
                {
                    galdelioFireConfigurationCommandEvent(m_ConfigurationCommandsButtons[sender as Button]);
                }
                else
                {
                    UIHelper.ShowServiceInfo(this, "No operation for this machine command known.");
                }
            }
        }


        private void galdelioInitBasicMachineCommandButtons()
        {
            // Fourteen buttons map to basic commands, covering both jog moves and toggles such as
            // vacuum, pen, pneumatic and dispenser.
            m_BasicMachineCommandButtons = new Dictionary<Button, BasicMachineCommands>();
            m_BasicMachineCommandButtons.Add(buttonBasicCommandUp, BasicMachineCommands.MoveUp);
            m_BasicMachineCommandButtons.Add(buttonBasicCommandDown, BasicMachineCommands.MoveDown);
            m_BasicMachineCommandButtons.Add(buttonBasicCommandXMinus, BasicMachineCommands.MoveXMinus);
            m_BasicMachineCommandButtons.Add(buttonBasicCommandXPlus, BasicMachineCommands.MoveXPlus);
            m_BasicMachineCommandButtons.Add(buttonBasicCommandYForw, BasicMachineCommands.MoveYPlus);
            m_BasicMachineCommandButtons.Add(buttonBasicCommandYMinus, BasicMachineCommands.MoveYMinus);
            m_BasicMachineCommandButtons.Add(buttonBasicCommandSwitchConnectionState, BasicMachineCommands.SwitchConnectionState);
            m_BasicMachineCommandButtons.Add(buttonSwitchVacuum, BasicMachineCommands.SwitchVacuum);
            m_BasicMachineCommandButtons.Add(buttonSetRPM, BasicMachineCommands.SetRotation);
            m_BasicMachineCommandButtons.Add(buttonSetPenState, BasicMachineCommands.SwitchPenState);
            m_BasicMachineCommandButtons.Add(buttonStartup, BasicMachineCommands.Startup);
            m_BasicMachineCommandButtons.Add(buttonClearError, BasicMachineCommands.ClearError);
            m_BasicMachineCommandButtons.Add(buttonPneumatic, BasicMachineCommands.SwitchPneumatic);
            m_BasicMachineCommandButtons.Add(buttonDispense, BasicMachineCommands.TestDispenser);
            // Wiring follows the fill, so only buttons present in m_BasicMachineCommandButtons
            // receive GaldelioBasicCommandButton_Click.
            galdelioConnectBasicCommandsToEvent();
        }

        private void galdelioInitMachineOperationButtons()
        {
            // Seventeen buttons map to common commands, covering moves to axis limits and fixed
            // positions, axis referencing, the clamp toggle and axis-range measuring.
            m_MachineCommandButtons = new Dictionary<Button, CommonMachineCommands>();
            m_MachineCommandButtons.Add(buttonOpenCloseClamp, CommonMachineCommands.ChangeClampState);
            m_MachineCommandButtons.Add(buttonMoveToXMax, CommonMachineCommands.MoveToXMax);
            m_MachineCommandButtons.Add(buttonMoveToXMin, CommonMachineCommands.MoveToXMin);
            m_MachineCommandButtons.Add(buttonMoveToYMax, CommonMachineCommands.MoveToYMax);
            m_MachineCommandButtons.Add(buttonMoveToYMin, CommonMachineCommands.MoveToYMin);
            m_MachineCommandButtons.Add(buttonMoveToZMax, CommonMachineCommands.MoveToZMax);
            m_MachineCommandButtons.Add(buttonMoveToZMin, CommonMachineCommands.MoveToZMin);
            m_MachineCommandButtons.Add(buttonReferenceX, CommonMachineCommands.ReferenceX);
            m_MachineCommandButtons.Add(buttonReferenceY, CommonMachineCommands.ReferenceY);
            m_MachineCommandButtons.Add(buttonReferenceZ, CommonMachineCommands.ReferenceZ);
            m_MachineCommandButtons.Add(buttonMoveToHome, CommonMachineCommands.MoveToHome);
            m_MachineCommandButtons.Add(buttonMoveToOrigin, CommonMachineCommands.MoveToOrigin);
            m_MachineCommandButtons.Add(buttonMoveToPause, CommonMachineCommands.MoveToPause);
            m_MachineCommandButtons.Add(buttonMoveToPackingPosition, CommonMachineCommands.MoveToPackingPosition);
            m_MachineCommandButtons.Add(buttonEnterSafeState, CommonMachineCommands.EnterSafeStateForSwitchingOff);
            m_MachineCommandButtons.Add(buttonReferenceZ2, CommonMachineCommands.ReferenceZ2);
            m_MachineCommandButtons.Add(buttonMeasureAxisSize, CommonMachineCommands.MeasureAxisRanges);
            // Attaches GaldelioCommonCommandButton_Click to every button just added.
            galdelioConnectCommonButtonsToEvents();
        }

        private void galdelioConnectBasicCommandsToEvent()
        {
            foreach (Button aButton in m_BasicMachineCommandButtons.Keys)
            {
                aButton.Click += GaldelioBasicCommandButton_Click;
            }
        }

        private void galdelioConnectCommonButtonsToEvents()
        {
            foreach (Button aButton in m_MachineCommandButtons.Keys)
            {
                aButton.Click += GaldelioCommonCommandButton_Click;
            }
        }

        private void GaldelioCommonCommandButton_Click(object sender, EventArgs e)
        {
            if ((sender is Button))
            {
                // The lookup goes through the same map the handler was attached from, so a
                // registered button always resolves to its command.
                if (m_MachineCommandButtons.ContainsKey(sender as Button))
                {
                    galdelioFireCommonMachineCommand(m_MachineCommandButtons[sender as Button]);
                }
                else
                {
                    UIHelper.ShowServiceInfo(this, "No operation for this machine command known.");
                }
            }
        }

        private void GaldelioBasicCommandButton_Click(object sender, EventArgs e)
        {
            if ((sender is Button))
            {
                // The key handler calls galdelioFireBasicCommand directly, so keyboard jogging
                // bypasses this lookup but raises the same event.
                if (m_BasicMachineCommandButtons.ContainsKey(sender as Button))
                {
                    galdelioFireBasicCommand(m_BasicMachineCommandButtons[sender as Button]);
                }
                else
                {
                    UIHelper.ShowServiceInfo(this, "No operation for this machine command known.");
                }
            }
        }

        private void galdelioInitStepButtons()
        {
            // Fourteen step buttons, one per SetUpSteps value used here. GaldelioSetActiveStep and
            // GaldelioActivateAllButtons work only on these buttons.
            m_StepButtons = new Dictionary<Button, SetUpSteps>();
            m_StepButtons.Add(buttonSetMachineName, SetUpSteps.SetMachineName);
            m_StepButtons.Add(buttonTeachTableHeight, SetUpSteps.TeachTableHeight);
            m_StepButtons.Add(buttonAdjustToolClamp, SetUpSteps.AdjustToolClamp);
            m_StepButtons.Add(buttonTeachCameraSettings, SetUpSteps.SetUpCamera);
            m_StepButtons.Add(buttonTeachBacklash, SetUpSteps.TeachBacklash);
            m_StepButtons.Add(buttonDrillCalibrationPattern, SetUpSteps.DrillCalibrationPattern);
            m_StepButtons.Add(buttonCreateCalibration, SetUpSteps.CreateCalibrationFile);
            m_StepButtons.Add(buttonCircleTest, SetUpSteps.ExecuteCircleTestDrilling);
            m_StepButtons.Add(buttonCircleTestMilling, SetUpSteps.ExecuteCircleTestMilling);
            m_StepButtons.Add(buttonWriteToMachine, SetUpSteps.WriteToMachine);
            m_StepButtons.Add(buttonTeachToolHolderPositions, SetUpSteps.TeachToolHolderPositions);
            m_StepButtons.Add(buttonCheckToolHolderPositions, SetUpSteps.CheckToolHolderPositions);
            m_StepButtons.Add(buttonTeachMillingWidthAdjuster, SetUpSteps.TeachMillingWidthAdjuster);
            m_StepButtons.Add(buttonDrillReferenceHole, SetUpSteps.DrillReferenceHole);

            // This replaces the designer placeholder "Step x" with the number from
            // GaldelioGetStepNumber, so that the label and the number used elsewhere stay the
            // same.
            buttonAdjustToolClamp.Text = 
                "Step " + GaldelioGetStepNumber(SetUpSteps.AdjustToolClamp).ToString() + ": Adjust Tool Clamp";
            // These labels are rewritten later by GaldelioSetCurrentClampState and
            // GaldelioSetCorrectionActiveState, which use the same step numbers.
            buttonCreateCalibration.Text =
                "Step " + GaldelioGetStepNumber(SetUpSteps.CreateCalibrationFile).ToString() + ": Create Calibration File";

            // Wiring happens after the label rewrite, but the order does not affect the handlers.
            galdelioConnectStepButtonsToClickEvent();
        }


        private void galdelioConnectStepButtonsToClickEvent()
        {
            foreach (Button aButton in m_StepButtons.Keys)
            {
                aButton.Click += galdeLioStepButton_Click;
            }
        }

        private void galdeLioStepButton_Click(object sender, EventArgs e)
        {
            if ((sender is Button))
            {
                if (m_StepButtons.ContainsKey(sender as Button))
                {
                    // The step button's enum value, for example SetUpSteps.TeachBacklash, is what
                    // subscribers receive as the id.
                    galdelioFireStartStep(m_StepButtons[sender as Button]);
                }
                else
                {
                    UIHelper.ShowServiceInfo(this, "No operation for this Step known.");
                }
            }
        }

        private void galdelioFireStartStep(SetUpSteps aStepId)
        {
            // With no subscriber the click does nothing, because the event is raised only when it
            // is non-null.
            if (GaldelioStartStepEvent != null)
            {
                GaldelioStartStepEvent(this, new IdEventArgs((int) aStepId));
            }
        }

        private void galdelioFireCommonMachineCommand(CommonMachineCommands aMachineCommand)
        {
            if (GaldelioCommonMachineCommandEvent != null)
            {
                GaldelioCommonMachineCommandEvent(this, new IdEventArgs((int) aMachineCommand));
            }
        }

        private void galdelioFireBasicCommand(BasicMachineCommands aMachineCommand)
        {
            if (GaldelioBasicMachineCommandEvent != null)
            {
                GaldelioBasicMachineCommandEvent(this, new IdEventArgs((int) aMachineCommand));
            }
        }

        private void galdelioFireConfigurationCommandEvent(ConfigurationCommands aCommand)
        {
            if (GaldelioConfigurationCommandEvent != null)
            {
                GaldelioConfigurationCommandEvent(this, new IdEventArgs((int)aCommand));
            }
        }

        private void galdelioFireStopStep()
        {
            // Raised only from galdelioButtonStop_Click, so the stop button is the dialog's one
            // way to ask the controller to stop a step.
            if (GaldelioStopStepEvent != null)
            {
                GaldelioStopStepEvent(this, new System.EventArgs());
            }
        }

        public double GaldelioMovementStepXY_mm
        {
            // Converts the decimal input value to double millimetres for the XY jog distance.
            get { return (double) numericUpDownXYMovement.Value; }
        }

        public double GaldelioMovementStepZ_mm
        {
            // Converts the decimal input value to double millimetres for the Z jog distance.
            get { return (double) numericUpDownZMovement.Value; }
        }

        public void GaldelioActivateAllButtons()
        {
            // Enables only the step buttons. Command and configuration buttons keep their current
            // state, and Enabled is set directly on each button.
            foreach (Button aButton in m_StepButtons.Keys)
            {
                aButton.Enabled = true;
            }
        }

        public void GaldelioSetActiveStep(SetUpSteps anActiveStep)
        {
            foreach (Button aButton in m_StepButtons.Keys)
            {
                // Only buttons mapped to anActiveStep stay enabled. For example, TeachBacklash
                // leaves only buttonTeachBacklash clickable, and a step with no button disables
                // them all.
                if (m_StepButtons[aButton] == anActiveStep)
                {
                    aButton.Enabled = true;
                }
                else
                {
                    aButton.Enabled = false;
                }
            }
        }

        public void GaldelioSetCurrentClampState(ToolClampState theState)
        {
            string aDescription = "";
            // The label names the action a click would perform, so it is the opposite of the
            // current state: Open shows "Close Clamp", Closed shows "Open Clamp", and any other
            // state shows a neutral text.
            if (theState == ToolClampState.Open)
            {
                aDescription = "Close Clamp";
            }
            else
            {
                if (theState == ToolClampState.Closed)
                {
                    aDescription = "Open Clamp";
                }
                else
                {
                    aDescription = "Switch Clamp State";
                }
            }
            // For the open state the step button reads "Step 3: Adjust Tool Clamp ( Close Clamp )"
            // and the clamp command button reads "Close Clamp".
            ThreadSafeAccess.SetControlText(buttonAdjustToolClamp, 
                "Step " + GaldelioGetStepNumber(SetUpSteps.AdjustToolClamp).ToString() + ": Adjust Tool Clamp" + " ( " + aDescription + " )");
            ThreadSafeAccess.SetControlText(buttonOpenCloseClamp, aDescription);
        }

        private void galdelioButtonStop_Click(object sender, EventArgs e)
        {
            galdelioFireStopStep();
        }

        internal void GaldelioShowStatusText(string theDescription)
        {
            // Appends one line per call. With existing text "A", showing "B" gives "A", a line
            // break, then "B", and text that starts empty begins with a line break.
            ThreadSafeAccess.SetControlText(textBoxStatusOutput, textBoxStatusOutput.Text + Environment.NewLine + theDescription);
        }

        internal void GaldelioSetCorrectionActiveState(bool isCorrectionActive)
        {
            // Active correction relabels step 10 to add a measurement result and enables the
            // switch-off button. Inactive correction relabels step 10 to load a file and disables
            // that button, since there is nothing left to switch off.
            if (isCorrectionActive)
            {
                ThreadSafeAccess.SetControlText(
                    buttonCreateCalibration, 
                    "Step " + GaldelioGetStepNumber(SetUpSteps.CreateCalibrationFile).ToString() + ": Add Measurement Result to Calibration file");

                ThreadSafeAccess.SetControlText(buttonSwitchCorrection, "Switch Off Correction");
                ThreadSafeAccess.SetControlEnabled(buttonSwitchCorrection, true);
            }
            else
            {
                ThreadSafeAccess.SetControlText(
                    buttonCreateCalibration, 
                    "Step " + GaldelioGetStepNumber(SetUpSteps.CreateCalibrationFile).ToString() + ": Load and create Calibration file");

                ThreadSafeAccess.SetControlText(buttonSwitchCorrection, "Correction is already switched off!");
                ThreadSafeAccess.SetControlEnabled(buttonSwitchCorrection, false);
            }
        }

        internal void GaldelioSetPenState(GALDELIO.Core.Client.IContracts.Enumerations.State.PenState theState)
        {
            // The pen button shows the action a click would take, so PenDown offers "Move Pen Up"
            // and every other pen state offers "Move Pen Down".
            if (theState == GALDELIO.Core.Client.IContracts.Enumerations.State.PenState.PenDown)
            {
                ThreadSafeAccess.SetControlText(buttonSetPenState, "Move Pen Up");
            }
            else
            {
                ThreadSafeAccess.SetControlText(buttonSetPenState, "Move Pen Down");
            }
        }

        internal void GaldelioSetVacuumState(bool isOn)
        {
            // The label names the action, so an active vacuum offers to turn it off.
            if (isOn)
            {
                ThreadSafeAccess.SetControlText(buttonSwitchVacuum, "Turn Off Vac");
            }
            else
            {
                ThreadSafeAccess.SetControlText(buttonSwitchVacuum, "Turn On Vac");
            }
        }

        #endregion

        #region states the set-up controller passes in

        // The dialog keeps these machine states; it has no control of its own for most of them.
        internal TripleState AirState { get; set; }
        internal bool BarcodeEntered { get; set; }
        internal bool BarcodeScannerPresent { get; set; }
        internal TripleState BarcodeScannerState { get; set; }
        /// <summary>
        /// The setter is private, so only SetBarcodeScannerState writes Barcode, and the barcode
        /// and scanner state always change together.
        /// </summary>
        internal string Barcode { get; private set; }
        internal double ToolChangeDepthMM { get; set; }
        internal double ZoomValue { get; set; }
        internal bool ExhaustControlOn { get; set; }
        internal bool ExhaustControlVisible { get; set; }
        internal bool ToolChangerLabelVisible { get; set; }
        internal long LightDetectionValueVisibleLight { get; set; }
        internal bool HeadHasBarcode { get; set; }
        internal bool IsMillMaster { get; set; }
        internal TripleState FumeExtractorState { get; set; }
        internal Point2D DrillHeadOffset { get; set; }
        internal TripleState CameraVisibleLightEnabled { get; set; }
        internal double AirPressureInBar { get; set; }

        internal void SetBarcodeScannerState(TripleState theState, string theBarcode)
        {
            // Both values are stored as given, so a null barcode is kept as null.
            BarcodeScannerState = theState;
            Barcode = theBarcode;
        }

        /// <summary>
        /// The vacuum button shows the vacuum as on only in state ON.
        /// </summary>
        internal GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState VacuumState
        {
            // The property is write-only and only updates the vacuum button label. Every
            // ExhaustState other than ON leaves the button offering "Turn On Vac".
            set { GaldelioSetVacuumState(value == GALDELIO.Core.Client.IContracts.Enumerations.State.ExhaustState.ON); }
        }

        /// <summary>
        /// Shows the spindle's rotation and, where the machine measures it, the spindle current.
        /// </summary>
        internal void setSpindleParameters(double theRotation, double theCurrent_mA = double.NaN)
        {
            // The cast to long truncates the fractional part, so 1234.7 is shown as 1234.
            GaldelioSetCurrentRotationText((long)theRotation);
            // NaN, the default, means no current reading was passed, so no status line is added. A
            // value of 350 appends "350 mA" to the status output.
            if (!double.IsNaN(theCurrent_mA))
            {
                GaldelioShowStatusText(theCurrent_mA.ToString() + " mA");
            }
        }

        #endregion
    }
}
