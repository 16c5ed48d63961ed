/*
 * A debug dialog that echoes typed commands into a history list, newest first, and adds a reply
 * line for some of them. Text from the input box reaches SendCommand through the send button or
 * the Enter key. SendCommand picks a branch by the command's prefix, and every branch writes
 * through ListBoxAdd, which also clears the input box. Two buttons flip integer flags held on the
 * form. The static constructor builds the shared regex before any instance can call SendCommand.
 */
using GALDELIO.Core.CAAManager;
using GALDELIO.Core.OCC.Common;
using GALDELIO.Core.UI.Common.CoreResources;
using GALDELIO.Core.UI.Common.CoreResources.Controls;
using System;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace GALDELIO.Pritalio.UI
{
    /// <summary>
    /// The instance constructor calls InitializeComponent, which builds the controls and wires each
    /// handler below, so renaming a handler means changing its wiring there too.
    /// </summary>
    public class FormSMCUIVDEBUGCommand : Form
    {
        /// <summary>
        /// InitializeComponent never assigns this field, so it stays null and the check in Dispose
        /// skips it.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private CProTextBox cProTextInput;
        private CProButton cProButton1;
        private CProListBox cProListBox1;
        private Button button5;
        private Label label1;
        private Label labelSpindelOn;
        private Label labelSpindelOff;
        private Button buttonSealAir;
        private Button buttonAirCush;
        private Button buttonCalibOven;
        private Button buttonLCLDO0;
        private Button buttonLaserCalib;
        /// <summary>
        /// The field initializer runs before the constructor body.
        /// </summary>
        private MachineLogicController myMachine = UILogicController.InstanceRP.MachineControllerPritalio;
        /// <summary>
        /// This is shared by all instances and matches any single non-digit character, so replacing
        /// matches with an empty string keeps only the digits: "m0 1a2" becomes "012".
        /// </summary>
        private static Regex digitsOnly;
        /// <summary>
        /// This starts at 0 by default and only buttonSealAir_Click changes it.
        /// </summary>
        private int mySealAir;
        /// <summary>
        /// This starts at 0 by default and only buttonAirCush_Click changes it.
        /// </summary>
        private int myAirCush;

        /// <summary>
        /// Components are released only when disposing is true, and the base call then disposes the
        /// child controls held in Controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout is suspended while sizes and positions are set, so it is applied once at the end.
        /// The tab order puts the input box first (0) and the send button second (1).
        /// </summary>
        private void InitializeComponent()
        {
            this.cProListBox1 = new CProListBox();
            this.button5 = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.labelSpindelOn = new System.Windows.Forms.Label();
            this.labelSpindelOff = new System.Windows.Forms.Label();
            this.buttonSealAir = new System.Windows.Forms.Button();
            this.buttonAirCush = new System.Windows.Forms.Button();
            this.buttonCalibOven = new System.Windows.Forms.Button();
            this.buttonLCLDO0 = new System.Windows.Forms.Button();
            this.buttonLaserCalib = new System.Windows.Forms.Button();
            this.cProTextInput = new CProTextBox();
            this.cProButton1 = new CProButton();
            this.SuspendLayout();
            //
            // cProListBox1
            //
            this.cProListBox1.BackColor = System.Drawing.Color.White;
            this.cProListBox1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.cProListBox1.Location = new System.Drawing.Point(13, 13);
            this.cProListBox1.Name = "cProListBox1";
            this.cProListBox1.Size = new System.Drawing.Size(457, 184);
            this.cProListBox1.TabIndex = 2;
            this.cProListBox1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
            this.cProListBox1.FormattingEnabled = true;
            this.cProListBox1.ItemHeight = 15;
            this.cProListBox1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold);
            this.cProListBox1.LocKey = "";
            //
            // button5
            //
            this.button5.Location = new System.Drawing.Point(475, 174);
            this.button5.Name = "button5";
            this.button5.Size = new System.Drawing.Size(75, 23);
            this.button5.TabIndex = 8;
            this.button5.Text = "Okay";
            this.button5.UseVisualStyleBackColor = true;
            this.button5.Click += new System.EventHandler(this.button5_Click);
            //
            // label1
            //
            this.label1.Location = new System.Drawing.Point(557, 18);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(0, 13);
            this.label1.TabIndex = 9;
            this.label1.AutoSize = true;
            //
            // labelSpindelOn
            //
            this.labelSpindelOn.Location = new System.Drawing.Point(557, 77);
            this.labelSpindelOn.Name = "labelSpindelOn";
            this.labelSpindelOn.Size = new System.Drawing.Size(0, 13);
            this.labelSpindelOn.TabIndex = 10;
            this.labelSpindelOn.AutoSize = true;
            //
            // labelSpindelOff
            //
            this.labelSpindelOff.Location = new System.Drawing.Point(557, 107);
            this.labelSpindelOff.Name = "labelSpindelOff";
            this.labelSpindelOff.Size = new System.Drawing.Size(0, 13);
            this.labelSpindelOff.TabIndex = 11;
            this.labelSpindelOff.AutoSize = true;
            //
            // buttonSealAir
            //
            this.buttonSealAir.Location = new System.Drawing.Point(475, 12);
            this.buttonSealAir.Name = "buttonSealAir";
            this.buttonSealAir.Size = new System.Drawing.Size(75, 23);
            this.buttonSealAir.TabIndex = 12;
            this.buttonSealAir.Text = "Seal Air";
            this.buttonSealAir.UseVisualStyleBackColor = true;
            this.buttonSealAir.Click += new System.EventHandler(this.buttonSealAir_Click);
            //
            // buttonAirCush
            //
            this.buttonAirCush.Location = new System.Drawing.Point(475, 41);
            this.buttonAirCush.Name = "buttonAirCush";
            this.buttonAirCush.Size = new System.Drawing.Size(75, 23);
            this.buttonAirCush.TabIndex = 13;
            this.buttonAirCush.Text = "AirCush";
            this.buttonAirCush.UseVisualStyleBackColor = true;
            this.buttonAirCush.Click += new System.EventHandler(this.buttonAirCush_Click);
            //
            // buttonCalibOven
            //
            this.buttonCalibOven.Location = new System.Drawing.Point(477, 145);
            this.buttonCalibOven.Name = "buttonCalibOven";
            this.buttonCalibOven.Size = new System.Drawing.Size(75, 23);
            this.buttonCalibOven.TabIndex = 14;
            this.buttonCalibOven.Text = "CalibOven";
            this.buttonCalibOven.UseVisualStyleBackColor = true;
            this.buttonCalibOven.Click += new System.EventHandler(this.buttonCalibOven_Click);
            //
            // buttonLCLDO0
            //
            this.buttonLCLDO0.Location = new System.Drawing.Point(477, 71);
            this.buttonLCLDO0.Name = "buttonLCLDO0";
            this.buttonLCLDO0.Size = new System.Drawing.Size(75, 23);
            this.buttonLCLDO0.TabIndex = 15;
            this.buttonLCLDO0.Text = "Pulsed";
            this.buttonLCLDO0.UseVisualStyleBackColor = true;
            this.buttonLCLDO0.Click += new System.EventHandler(this.buttonLCLDO0_Click);
            //
            // buttonLaserCalib
            //
            this.buttonLaserCalib.Location = new System.Drawing.Point(477, 107);
            this.buttonLaserCalib.Name = "buttonLaserCalib";
            this.buttonLaserCalib.Size = new System.Drawing.Size(75, 23);
            this.buttonLaserCalib.TabIndex = 16;
            this.buttonLaserCalib.Text = "LaserCalib";
            this.buttonLaserCalib.UseVisualStyleBackColor = true;
            this.buttonLaserCalib.Click += new System.EventHandler(this.buttonLaserCalib_Click);
            //
            // cProTextInput
            //
            this.cProTextInput.BackColor = System.Drawing.Color.White;
            this.cProTextInput.Location = new System.Drawing.Point(13, 210);
            this.cProTextInput.Name = "cProTextInput";
            this.cProTextInput.Size = new System.Drawing.Size(371, 23);
            this.cProTextInput.TabIndex = 0;
            this.cProTextInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProTextInput.ForeColor = System.Drawing.Color.Black;
            this.cProTextInput.KeyDown += new KeyEventHandler(this.tb_KeyDown);
            this.cProTextInput.LocKey = "";
            //
            // cProButton1
            //
            this.cProButton1.BackColor = System.Drawing.Color.Transparent;
            this.cProButton1.Location = new System.Drawing.Point(390, 210);
            this.cProButton1.Name = "cProButton1";
            this.cProButton1.Size = new System.Drawing.Size(80, 23);
            this.cProButton1.TabIndex = 1;
            this.cProButton1.SizePolicy = GALDELIO.Core.UI.Common.CoreResources.Controls.CProButtonStdWidth.None;
            this.cProButton1.VisualTheme = GALDELIO.Core.UI.Common.CoreResources.StyleTheme.LightBlue;
            this.cProButton1.Click += new System.EventHandler(this.cProButton1_Click);
            this.cProButton1.IsLocalizable = true;
            this.cProButton1.GradientTop = System.Drawing.Color.FromArgb(222, 222, 222);
            this.cProButton1.FillColor = System.Drawing.Color.White;
            this.cProButton1.DisableForeColor = System.Drawing.Color.FromArgb(204, 204, 204);
            this.cProButton1.GradientBottom = System.Drawing.Color.FromArgb(165, 165, 165);
            this.cProButton1.LocKey = "";
            this.cProButton1.Text = "";
            this.cProButton1.UseVisualStyleBackColor = false;
            this.cProButton1.PrimaryButton = false;
            this.cProButton1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.cProButton1.ForeColor = System.Drawing.Color.Black;
            this.cProButton1.theTextRendering = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;
            //
            // FormSMCUIVDEBUGCommand
            //
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 237);
            this.Controls.Add(this.buttonLaserCalib);
            this.Controls.Add(this.buttonLCLDO0);
            this.Controls.Add(this.buttonCalibOven);
            this.Controls.Add(this.buttonAirCush);
            this.Controls.Add(this.buttonSealAir);
            this.Controls.Add(this.labelSpindelOff);
            this.Controls.Add(this.labelSpindelOn);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.button5);
            this.Controls.Add(this.cProListBox1);
            this.Controls.Add(this.cProButton1);
            this.Controls.Add(this.cProTextInput);
            this.Name = "FormSMCUIVDEBUGCommand";
            this.Text = "CNC Command";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        public FormSMCUIVDEBUGCommand()
        {
            // This must run first, because the label fields are null until it creates them and the
            // assignments below would throw.
            InitializeComponent();
            // The labels start empty; AutoSize keeps their width at zero until text is set.
            this.labelSpindelOn.Text = "";
            this.labelSpindelOff.Text = "";

        }

        //#######################################################################
        private void tb_KeyDown(object sender, KeyEventArgs e)
        {

            // Enter goes through the same path as the button, so both obey the empty-input rule.
            if (e.KeyCode == Keys.Return)
            {
                // The key arguments are passed on as plain event arguments, and the click handler
                // does not read them.
                cProButton1_Click(sender, e);
            }
        }

        //#######################################################################
        private void cProButton1_Click(object sender, EventArgs e)
        {
            // Empty input is ignored, so pressing Enter on a blank box adds nothing to the
            // history.
            if (cProTextInput.Text != string.Empty)
                SendCommand(cProTextInput.Text);
        }

        //#######################################################################
        public void ListBoxAdd(string theText)
        {
            // Index 0 keeps the newest entry on top. Every call also empties the input box,
            // including calls for replies.
            cProListBox1.Items.Insert(0, theText);
            cProTextInput.Clear();
        }

        //#######################################################################
        private void SendCommand(string myCommand)
        {
            string myAnswer = "";

            // Prefix checks are ordinal and case-sensitive, and "m0" is tested first. "M56" needs
            // an upper-case M, while the others need lower case.
            if (myCommand.StartsWith("m0"))
            {
                ListBoxAdd("> " + myCommand);
                // Every non-digit is stripped, so "m012" becomes "012"; only the digit count
                // decides whether a reply could be added.
                myCommand = digitsOnly.Replace(myCommand, "");
                // For input "m0", stripping leaves "0", so the length check passes and only the
                // reply value decides whether a line is added.
                if (myCommand.Length > 0 && myAnswer != String.Empty)
                {
                    ListBoxAdd(myAnswer);
                }
            }
            else if (myCommand.StartsWith("M56")
                || myCommand.StartsWith("m57")
                || myCommand.StartsWith("m73")
                || myCommand.StartsWith("SFM ")
                || myCommand.StartsWith("CFM"))
            {
                // "SFM 5" matches here because the prefix includes the space, while "SFM5" falls
                // through to the last branch.
                ListBoxAdd("> " + myCommand);
                // The reply starts empty, so every known prefix in this group is answered with
                // "ERR".
                if (myAnswer == String.Empty)
                {
                    myAnswer = "ERR";
                }
                ListBoxAdd(myAnswer);
            }
            else
            {
                // Text that matches no prefix is only echoed and gets no reply line.
                ListBoxAdd("> " + myCommand);
            }

        }

        //#######################################################################
        private void button5_Click(object sender, EventArgs e)
        {
        }

        //#######################################################################
        private void buttonSealAir_Click(object sender, EventArgs e)
        {
            // This toggles between 0 and 1 and starts at 0. Any other value becomes 1.
            if (mySealAir == 1)
                mySealAir = 0;
            else
                mySealAir = 1;

        }

        //#######################################################################
        private void buttonAirCush_Click(object sender, EventArgs e)
        {
            // This follows the same toggle rule as the seal-air flag and starts at 0.
            if (myAirCush == 1)
                myAirCush = 0;
            else
                myAirCush = 1;

        }
        //#######################################################################
        private void buttonCalibOven_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// This handler is wired to the button whose text is "Pulsed".
        /// </summary>
        private void buttonLCLDO0_Click(object sender, EventArgs e)
        {

        }
        //#######################################################################
        private void buttonLaserCalib_Click(object sender, EventArgs e)
        {

        }
        //#######################################################################

        static FormSMCUIVDEBUGCommand()
        {
            // The static constructor runs before any instance exists, so SendCommand always finds
            // the regex set.
            digitsOnly = new Regex(@"[^\d]");
        }

    }
}
