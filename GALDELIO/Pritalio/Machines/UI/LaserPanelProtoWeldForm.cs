/*
 * A WinForms console panel that turns clicks and typed input into events for an outside listener
 * rather than acting on them itself. Five buttons are mapped through a dictionary to LPActions
 * values, which are raised as integer IDs on LPActionsCommandEvent. The free-text box and the
 * numeric box raise LPActionsSendCommandEvent with a string. The listener writes replies back
 * through PutTextToConsole and reads the checkbox through getLCCheckbox.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

using GALDELIO.Core.Utility.EventArgs;

namespace GALDELIO.Pritalio.Machines.UI
{
    public partial class LaserPanelProtoWeldForm : Form
    {
        /// <summary>
        /// Shared by both PutTextToConsole overloads and incremented before use, so the first
        /// console line is numbered 1.
        /// </summary>
        private long m_CommandCount;
        /// <summary>
        /// Keyed by the button instances from InitializeComponent, so initCommandButtons must run
        /// after it; adding the same button twice makes Add throw ArgumentException.
        /// </summary>
        private Dictionary<Button, LPActions> m_LPActionsCommandsButtons;

        public LaserPanelProtoWeldForm()
        {
            InitializeComponent();
            initCommandButtons();
        }

        #region LPActionsCommandsButtons list Region

        private void initCommandButtons()
        {
            m_LPActionsCommandsButtons = new Dictionary<Button, LPActions>();

            m_LPActionsCommandsButtons.Add(buttonGetLPStatus, LPActions.GetLaserPowerCircuitStatus);
            m_LPActionsCommandsButtons.Add(buttonEL, LPActions.EnableLaser);
            m_LPActionsCommandsButtons.Add(buttonEL1, LPActions.EnableLaserStationary);
            m_LPActionsCommandsButtons.Add(buttonMoveToSensor, LPActions.MoveToSensor);
            m_LPActionsCommandsButtons.Add(buttonDL, LPActions.DisableLaser);

            connectCommandsToEvent();
        }

        private void connectCommandsToEvent()
        {
            // Subscribes the shared handler once per key; calling this again would subscribe twice
            // and raise the event twice per click.
            foreach (Button theButton in m_LPActionsCommandsButtons.Keys)
                theButton.Click += LPActionsCommandsButtons_Click;
        }

        private void LPActionsCommandsButtons_Click(object sender, EventArgs e)
        {
            if (sender is Button)
            {
                // A button routed to this handler but absent from the map gets an info message
                // instead of an event.
                if (m_LPActionsCommandsButtons.ContainsKey(sender as Button))
                    fireLPActionsCommandEvent(m_LPActionsCommandsButtons[sender as Button]);
                else
                    UIHelper.ShowServiceInfo(this, "Button is not connected to any command!");
            }
        }
        #endregion

        #region LPActions enum
        /// <summary>
        /// Members go out as their integer positions, e.g. DisableLaser as 4, so reordering them
        /// changes what listeners receive.
        /// </summary>
        public enum LPActions
        {
            GetLaserPowerCircuitStatus,
            EnableLaser,
            EnableLaserStationary,
            MoveToSensor,
            DisableLaser,
            Close
        }
        #endregion LPActions enum


        #region LPActionsCommandEvent region
        public event EventHandler<IdEventArgs> LPActionsCommandEvent;

        private void fireLPActionsCommandEvent(LPActions aCommand)
        {
            // With no subscriber the command is silently dropped.
            if (LPActionsCommandEvent != null)
                LPActionsCommandEvent(this, new IdEventArgs((int)aCommand));
        }


        #endregion

        #region LPActionsSendCommand region
        /// <summary>
        /// Carries raw text to the listener; nothing here validates it, and an empty box is sent
        /// too.
        /// </summary>
        public event EventHandler<MsgEventArgs> LPActionsSendCommandEvent;

        private void fireLPActionsSendCommandEvent(string aMachineCommand)
        {
            if (LPActionsSendCommandEvent != null)
                LPActionsSendCommandEvent(this, new MsgEventArgs(aMachineCommand));
        }
        #endregion

        #region Consol methods
        public void PutTextToConsole(string theText)
        {
            // With the counter at 2, "abc" appends "3>>abc" and a newline.
            textBox1.AppendText((++m_CommandCount).ToString() + @">>" + theText + Environment.NewLine);
        }
        public void PutTextToConsole(string theText, System.Drawing.Color theColor)
        {
            // A zero-length selection at the end makes the colour apply to the text appended next.
            textBox1.SelectionStart = textBox1.TextLength;
            textBox1.SelectionLength = 0;
            textBox1.SelectionColor = theColor;
            PutTextToConsole(theText);
            // Restores the default colour so later uncoloured lines don't inherit it.
            textBox1.SelectionColor = textBox1.ForeColor;
            textBox1.SelectionStart = textBox1.Text.Length;
            textBox1.ScrollToCaret();
        }
        #endregion

        #region LaserChecker checkbox methods

        /// <summary>
        /// The listener must poll this; no event fires when the box changes.
        /// </summary>
        public bool getLCCheckbox()
        {
            return checkBoxLC.Checked;
        }
        #endregion

        #region Send text point for copy and poste data for debugging

        #region user command send box
        private void button1_Click(object sender, EventArgs e)
        {
            fireLPActionsSendCommandEvent(commandBox.Text);
            commandBox.Clear();
        }

        private void commandBox_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Enter arrives here as '\r'; the box is sent as typed and then cleared, as with
            // button1.
            if (e.KeyChar == '\r')
            {
                fireLPActionsSendCommandEvent(commandBox.Text);
                commandBox.Clear();
            }
        }

        #endregion

        #region send ackceleration command  Button
        private void button2_Click(object sender, EventArgs e)
        {
            string theCommand = string.Empty;
            try
            {
                // Commas become dots so "12,5" and "12.5" parse alike under the invariant culture;
                // the value is multiplied by 1000, so "12,5" becomes "$son,12500,0\n".
                theCommand = "$son," + (double.Parse(textBox2.Text.Replace(',', '.'),
                      System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture)
                      * 1000.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",0" + '\n';
            }
            catch
            {
                // Empty or non-numeric input ends here: the box is cleared and nothing is sent.
                MessageBox.Show("Unable to parse number! Please use the format: xx.xx");
                textBox2.Clear();
                return;
            }
            fireLPActionsSendCommandEvent(theCommand);
            textBox2.Clear();
        }
        //Key handling method for Textbox2
        private void textBox2_KeyPress(object sender, KeyPressEventArgs e)
        {
            if (e.KeyChar == '\r')
            {
                string theCommand = string.Empty;
                try
                {
                    // Duplicates the command built in button2_Click; both must change together if
                    // the format changes.
                    theCommand = "$son," + (double.Parse(textBox2.Text.Replace(',', '.'),
                          System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.InvariantCulture)
                          * 1000.0).ToString(System.Globalization.CultureInfo.InvariantCulture) + ",0" + '\n';
                }
                catch
                {
                    MessageBox.Show("Unable to parse number! Please use the format xx.xx");
                    textBox2.Clear();
                    return;
                }
                fireLPActionsSendCommandEvent(theCommand);
                textBox2.Clear();
            }

        }
        #endregion

        #endregion

    }
}
