/*
 * Shows a window of fixed laser command buttons, a free-text machine command box and a read-only
 * log, and passes the operator's choices to whoever subscribes to its two events. The constructor
 * builds the controls, fills a button-to-action table, and hooks every button in that table to one
 * shared click handler. That handler looks up the action and raises LPActionsCommandEvent with the
 * action's integer value. Typed commands go out through LPActionsSendCommandEvent instead, on
 * Enter or on the Send button. The owner writes results back with PutTextToConsole and reads the
 * gate checkbox through getLCCheckbox.
 */
#region Using directives

using GALDELIO.Core.Utility.EventArgs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GALDELIO.Pritalio.Machines.Properties;

#endregion

namespace GALDELIO.Pritalio.Machines.UI
{
	#region Class LaserPanelForm
	/// <summary>
	/// A for to control to simple laser commands. Usually for going to a service menu of the machine.
	/// </summary>
	public class LaserPanelForm : Form
  {
    #region Enum LPActions

    /// <summary>
    /// Laser power actions which can be triggered by the command buttons.
    /// </summary>
    public enum LPActions
    {
      /// <summary>
      /// Subscribers receive these values only as integers inside IdEventArgs, so each explicit
      /// number is part of the contract with them, and renumbering changes which action a listener
      /// sees.
      /// </summary>
      GetLaserPowerCircuitStatus = 0,
      LaserPowerCalibration = 1,
      EnableDiode = 2,
      DisableDiode = 3,
      EnableLaser = 4,
      EnableLaserStationary = 5,
      DisableLaserGate = 6,
      EnableLaserPowerCircuit = 7,
      DisableLaserPowerCircuit = 8,
      RunLaserWarmup = 9,
      GetLaserStatus = 10,
      Close = 11,
    }

    #endregion

    #region Fields

    /// <summary>
    /// Running line number for the log, shared by both PutTextToConsole overloads and
    /// pre-incremented on each write, so the first line shown is numbered 1.
    /// </summary>
    private long m_CommandCount;
    /// <summary>
    /// Maps each fixed command button to the action it raises; it is filled once by
    /// initCommandButtons and read by the shared click handler.
    /// </summary>
    private Dictionary<Button, LPActions> m_LPActionsCommandsButtons;

    private IContainer components = null;
    private RichTextBox textBox1;
    private Button buttonGetLPStatus;
    private Button buttonLaserPower;
    private Button buttonStatus;
    private Button buttonEL;
    private Button buttonLDO0;
    private Button buttonLDO1;
    private Button buttonLP0;
    private Button buttonLP1;
    private Button buttonWarmup;
    private Button buttonDL;
    private Button buttonEL1;
    private TextBox commandBox;
    private Button button1;
    private Label label1;
    private CheckBox checkBoxLC;

    #endregion

    #region Constructor

    /// <summary>
    /// Constructor.
    /// </summary>
    public LaserPanelForm()
		{
			// Must run first, because the button fields stay null until the designer code creates
			// them, and adding a null key to the dictionary would throw.
			InitializeComponent();
			initCommandButtons();
		}

    #endregion

    #region initCommandButtons

    /// <summary>
    /// Add all kind of commands to the button dictionary.
    /// </summary>
    private void initCommandButtons()
    {
      // Each button may appear only once, since Dictionary.Add throws on a duplicate key; a new
      // button needs both an entry here and a member in LPActions.
      m_LPActionsCommandsButtons = new Dictionary<Button, LPActions>();
      m_LPActionsCommandsButtons.Add(buttonGetLPStatus, LPActions.GetLaserPowerCircuitStatus);
      m_LPActionsCommandsButtons.Add(buttonLP1, LPActions.EnableLaserPowerCircuit);
      m_LPActionsCommandsButtons.Add(buttonLP0, LPActions.DisableLaserPowerCircuit);
      m_LPActionsCommandsButtons.Add(buttonLDO1, LPActions.EnableDiode);
      m_LPActionsCommandsButtons.Add(buttonLDO0, LPActions.DisableDiode);
      m_LPActionsCommandsButtons.Add(buttonEL, LPActions.EnableLaser);
      m_LPActionsCommandsButtons.Add(buttonEL1, LPActions.EnableLaserStationary);
      m_LPActionsCommandsButtons.Add(buttonDL, LPActions.DisableLaserGate);
      m_LPActionsCommandsButtons.Add(buttonLaserPower, LPActions.LaserPowerCalibration);
      m_LPActionsCommandsButtons.Add(buttonWarmup, LPActions.RunLaserWarmup);
			m_LPActionsCommandsButtons.Add(buttonStatus, LPActions.GetLaserStatus);
			// Handlers are attached only to buttons already in the table, so this call has to stay
			// after the last Add; calling it a second time would attach the handler twice and
			// raise each action twice per click.
			connectCommandsToEvent();
    }

    #endregion

    #region connectCommandsToEvent

    /// <summary>
    /// Connects all of the command buttons to a single event.
    /// Expects a previous initialisation of the buttons to button - command translation table
    /// </summary>
    private void connectCommandsToEvent()
    {
      foreach (Button ThisButton in m_LPActionsCommandsButtons.Keys)
      {
				ThisButton.Click += LPActionsCommandsButtons_Click;
      }
    }

    #endregion

    #region LPActionsCommandsButtons_Click

    /// <summary>
    /// If a laser power command button was clicked, this method look into m_LPActionsCommandsButtons, to find the specific
    /// laser power action.
    /// </summary>
    /// <param name="sender">object</param>
    /// <param name="e">EventArgs</param>
    private void LPActionsCommandsButtons_Click(object sender, EventArgs e)
    {
      if (sender is Button)
      {
        // A click from a button that is not in the table shows a service message instead of
        // raising an event.
        if (m_LPActionsCommandsButtons.ContainsKey(sender as Button))
          fireLPActionsCommandEvent(m_LPActionsCommandsButtons[sender as Button]);
        else
          UIHelper.ShowServiceInfo(this, Resources.MSG_UNKNOWN_ACTION);
      }
    }

    #endregion

    #region LPActionsCommandEvent

    /// <summary>
    /// Event property for LPActionsCommandEvent
    /// </summary>
    [Description("This event is fired if a command button was clicked")]
    public event EventHandler<IdEventArgs> LPActionsCommandEvent;

    #endregion

    #region fireLPActionsCommandEvent

    /// <summary>
    /// Fires the LPActionsCommandEvent. 
    /// </summary>
    /// <param name="aCommand">LPActions</param>
    private void fireLPActionsCommandEvent(LPActions aCommand)
    {
      // With no subscribers nothing happens; for example, a click on buttonWarmup maps to
      // RunLaserWarmup and arrives here as IdEventArgs carrying 9.
      if (LPActionsCommandEvent != null)
        LPActionsCommandEvent(this, new IdEventArgs((int)aCommand));
    }

    #endregion

    #region LPActionsSendCommandEvent

    /// <summary>
    /// Event property for LPActionsSendCommandEvent
    /// </summary>
    [Description("This event is fired if a command button was clicked")]
    public event EventHandler<MsgEventArgs> LPActionsSendCommandEvent;

    #endregion

    #region fireLPActionsSendCommandEvent

    /// <summary>
    /// Fires the LPActionsSendCommandEvent. 
    /// </summary>
    /// <param name="aMachineCommand">string</param>
    private void fireLPActionsSendCommandEvent(string aMachineCommand)
    {
      // The typed text is forwarded exactly as entered, including an empty string, with no parsing
      // at this point.
      if (LPActionsSendCommandEvent != null)
        LPActionsSendCommandEvent(this, new MsgEventArgs(aMachineCommand));
    }

    #endregion

    #region PutTextToConsole

    /// <summary>
    /// Writes into console.
    /// </summary>
    /// <param name="theText"></param>
    public void PutTextToConsole(string theText)
    {
      // Each write produces one numbered line, so a third write of "ready" appends "3: ready"
      // followed by a newline.
      textBox1.AppendText(++m_CommandCount + ": " + theText + Environment.NewLine);
    }

    #endregion

    #region PutTextToConsole

    /// <summary>
    /// Writes into console.
    /// </summary>
    /// <param name="theText"></param>
    /// <param name="theColor"></param>
    public void PutTextToConsole(string theText, Color theColor)
    {
      // Placing a zero-length selection at the end makes the text appended next take
      // SelectionColor.
      textBox1.SelectionStart = textBox1.TextLength;
      textBox1.SelectionLength = 0;
      textBox1.SelectionColor = theColor;
      PutTextToConsole(theText);
      // The default colour is restored so later plain writes are not coloured, and the caret then
      // moves to the end so ScrollToCaret brings the newest line into view.
      textBox1.SelectionColor = textBox1.ForeColor;
      textBox1.SelectionStart = textBox1.Text.Length;
      textBox1.ScrollToCaret();
    }

    #endregion

    #region getLCCheckbox

    /// <summary>
    /// Get the state of the laser gate close checkbox
    /// </summary>
    [Description("Get the state of the laser gate close checkbox")]
    public bool getLCCheckbox()
    {
      // The checkbox state is not carried by either event, so a listener that needs it must call
      // this method.
      return checkBoxLC.Checked;
    }

    #endregion

		private void button1_Click(object sender, EventArgs e)
		{
			fireLPActionsSendCommandEvent(commandBox.Text);
			// Clearing only after raising the event means handlers receive the full text and the
			// box is then empty for the next command.
			commandBox.Clear();
		}

		private void commandBox_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Keys.Enter has the value 13, the carriage return character, so pressing Enter sends
			// the line the same way the Send button does.
			if (e.KeyChar == (char)Keys.Enter)
			{
				fireLPActionsSendCommandEvent(commandBox.Text);
				commandBox.Clear();
			}
		}

    #region Dispose

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
    protected override void Dispose(bool disposing)
    {
      // The component container is released only on an explicit Dispose call, not when disposing
      // is false.
      if (disposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support.
    /// </summary>
    private void InitializeComponent()
    {
      this.textBox1 = new System.Windows.Forms.RichTextBox();
      this.buttonGetLPStatus = new System.Windows.Forms.Button();
      this.buttonLaserPower = new System.Windows.Forms.Button();
      this.buttonStatus = new System.Windows.Forms.Button();
      this.buttonEL = new System.Windows.Forms.Button();
      this.buttonLDO0 = new System.Windows.Forms.Button();
      this.buttonLDO1 = new System.Windows.Forms.Button();
      this.buttonLP0 = new System.Windows.Forms.Button();
      this.buttonLP1 = new System.Windows.Forms.Button();
      this.buttonWarmup = new System.Windows.Forms.Button();
      this.buttonDL = new System.Windows.Forms.Button();
      this.buttonEL1 = new System.Windows.Forms.Button();
      this.commandBox = new System.Windows.Forms.TextBox();
      this.button1 = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.checkBoxLC = new System.Windows.Forms.CheckBox();
      this.SuspendLayout();
      // 
      // textBox1
      // 
      this.textBox1.BackColor = System.Drawing.SystemColors.Window;
      this.textBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.textBox1.Location = new System.Drawing.Point(13, 129);
      this.textBox1.Name = "textBox1";
      this.textBox1.ReadOnly = true;
      this.textBox1.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
      this.textBox1.Size = new System.Drawing.Size(561, 184);
      this.textBox1.TabIndex = 0;
      this.textBox1.Text = "";
      // 
      // buttonGetLPStatus
      // 
      this.buttonGetLPStatus.Location = new System.Drawing.Point(12, 12);
      this.buttonGetLPStatus.Name = "buttonGetLPStatus";
      this.buttonGetLPStatus.Size = new System.Drawing.Size(184, 23);
      this.buttonGetLPStatus.TabIndex = 1;
      this.buttonGetLPStatus.Text = "Get laser power circuit status";
      this.buttonGetLPStatus.UseVisualStyleBackColor = true;
      // 
      // buttonLaserPower
      // 
      this.buttonLaserPower.Location = new System.Drawing.Point(13, 42);
      this.buttonLaserPower.Name = "buttonLaserPower";
      this.buttonLaserPower.Size = new System.Drawing.Size(183, 23);
      this.buttonLaserPower.TabIndex = 2;
      this.buttonLaserPower.Text = "Laser power calibration";
      this.buttonLaserPower.UseVisualStyleBackColor = true;
      // 
      // buttonStatus
      // 
      this.buttonStatus.Location = new System.Drawing.Point(391, 71);
      this.buttonStatus.Name = "buttonStatus";
      this.buttonStatus.Size = new System.Drawing.Size(183, 23);
      this.buttonStatus.TabIndex = 3;
      this.buttonStatus.Text = "Get laser status";
      this.buttonStatus.UseVisualStyleBackColor = true;
      // 
      // buttonEL
      // 
      this.buttonEL.Location = new System.Drawing.Point(202, 100);
      this.buttonEL.Name = "buttonEL";
      this.buttonEL.Size = new System.Drawing.Size(183, 23);
      this.buttonEL.TabIndex = 4;
      this.buttonEL.Text = "Enable laser";
      this.buttonEL.UseVisualStyleBackColor = true;
      // 
      // buttonLDO0
      // 
      this.buttonLDO0.Location = new System.Drawing.Point(202, 71);
      this.buttonLDO0.Name = "buttonLDO0";
      this.buttonLDO0.Size = new System.Drawing.Size(183, 23);
      this.buttonLDO0.TabIndex = 5;
      this.buttonLDO0.Text = "Disable diode";
      this.buttonLDO0.UseVisualStyleBackColor = true;
      // 
      // buttonLDO1
      // 
      this.buttonLDO1.Location = new System.Drawing.Point(202, 42);
      this.buttonLDO1.Name = "buttonLDO1";
      this.buttonLDO1.Size = new System.Drawing.Size(183, 23);
      this.buttonLDO1.TabIndex = 6;
      this.buttonLDO1.Text = "Enable diode";
      this.buttonLDO1.UseVisualStyleBackColor = true;
      // 
      // buttonLP0
      // 
      this.buttonLP0.Location = new System.Drawing.Point(202, 12);
      this.buttonLP0.Name = "buttonLP0";
      this.buttonLP0.Size = new System.Drawing.Size(183, 23);
      this.buttonLP0.TabIndex = 7;
      this.buttonLP0.Text = "Disable laser power circuit";
      this.buttonLP0.UseVisualStyleBackColor = true;
      // 
      // buttonLP1
      // 
      this.buttonLP1.Location = new System.Drawing.Point(12, 100);
      this.buttonLP1.Name = "buttonLP1";
      this.buttonLP1.Size = new System.Drawing.Size(184, 23);
      this.buttonLP1.TabIndex = 8;
      this.buttonLP1.Text = "Enable laser power circuit";
      this.buttonLP1.UseVisualStyleBackColor = true;
      // 
      // buttonWarmup
      // 
      this.buttonWarmup.Location = new System.Drawing.Point(13, 71);
      this.buttonWarmup.Name = "buttonWarmup";
      this.buttonWarmup.Size = new System.Drawing.Size(183, 23);
      this.buttonWarmup.TabIndex = 9;
      this.buttonWarmup.Text = "Run laser warmup";
      this.buttonWarmup.UseVisualStyleBackColor = true;
      // 
      // buttonDL
      // 
      this.buttonDL.Location = new System.Drawing.Point(391, 41);
      this.buttonDL.Name = "buttonDL";
      this.buttonDL.Size = new System.Drawing.Size(183, 23);
      this.buttonDL.TabIndex = 10;
      this.buttonDL.Text = "Disable laser gate";
      this.buttonDL.UseVisualStyleBackColor = true;
      // 
      // buttonEL1
      // 
      this.buttonEL1.Location = new System.Drawing.Point(391, 12);
      this.buttonEL1.Name = "buttonEL1";
      this.buttonEL1.Size = new System.Drawing.Size(183, 23);
      this.buttonEL1.TabIndex = 11;
      this.buttonEL1.TabStop = false;
      this.buttonEL1.Text = "Enable laser stationary";
      this.buttonEL1.UseVisualStyleBackColor = true;
      // 
      // commandBox
      // 
      this.commandBox.AcceptsReturn = true;
      this.commandBox.Location = new System.Drawing.Point(202, 338);
      this.commandBox.Name = "commandBox";
      this.commandBox.Size = new System.Drawing.Size(183, 20);
      this.commandBox.TabIndex = 12;
      this.commandBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.commandBox_KeyPress);
      // 
      // button1
      // 
      this.button1.Location = new System.Drawing.Point(391, 335);
      this.button1.Name = "button1";
      this.button1.Size = new System.Drawing.Size(183, 23);
      this.button1.TabIndex = 13;
      this.button1.Text = "Send";
      this.button1.UseVisualStyleBackColor = true;
      this.button1.Click += new System.EventHandler(this.button1_Click);
      // 
      // label1
      // 
      this.label1.AutoSize = true;
      this.label1.Location = new System.Drawing.Point(101, 341);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(95, 13);
      this.label1.TabIndex = 14;
      this.label1.Text = "Machine command";
      // 
      // checkBoxLC
      // 
      this.checkBoxLC.AutoSize = true;
      this.checkBoxLC.Location = new System.Drawing.Point(29, 319);
      this.checkBoxLC.Name = "checkBoxLC";
      this.checkBoxLC.Size = new System.Drawing.Size(92, 17);
      this.checkBoxLC.TabIndex = 15;
      this.checkBoxLC.Text = "Close laser gate";
      this.checkBoxLC.UseVisualStyleBackColor = true;
      // 
      // LaserPanelForm
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(586, 370);
      this.Controls.Add(this.checkBoxLC);
      this.Controls.Add(this.label1);
      this.Controls.Add(this.button1);
      this.Controls.Add(this.commandBox);
      this.Controls.Add(this.buttonEL1);
      this.Controls.Add(this.buttonDL);
      this.Controls.Add(this.buttonWarmup);
      this.Controls.Add(this.buttonLP1);
      this.Controls.Add(this.buttonLP0);
      this.Controls.Add(this.buttonLDO1);
      this.Controls.Add(this.buttonLDO0);
      this.Controls.Add(this.buttonEL);
      this.Controls.Add(this.buttonStatus);
      this.Controls.Add(this.buttonLaserPower);
      this.Controls.Add(this.buttonGetLPStatus);
      this.Controls.Add(this.textBox1);
      this.Name = "LaserPanelForm";
      this.Text = "Laser Panel";
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
	}
	#endregion
}
