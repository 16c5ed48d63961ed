namespace GALDELIO.Pritalio.Machines.UI
{
    using System;
    using System.Windows.Forms;

    using GALDELIO.Core.UI.Common.CoreResources.Forms;

    [System.Runtime.InteropServices.ComVisible(false)]
    public partial class FormActiveToolSetting : FormBase
    {
        #region constructors and destructor

        /// <summary>
        /// Initializes a new instance of the <see cref="FormActiveToolSetting"/> class.
        /// </summary>
        public FormActiveToolSetting()
        {
            this.InitializeComponent();
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the active tool.
        /// </summary>
        /// <value>
        /// The active tool. Value -1 means none tool, Value -2 means other, a value of 0 or more means Tool No, value -3 means no selection.
        /// </value>
        public int ActiveTool
        {
            get
            {
                if (this.radioButtonNone.Checked) return -1;
                else if (this.radioButtonToolHolder.Checked) return (int)this.numericUpDownActiveTool.Value;
                else if (this.radioButtonOther.Checked) return -2;
                
                // This is returned when no button is checked, for example before ActiveTool has
                // been set.
                return -3;
            }

            set
            {
                // Only -2 and -1 have their own cases. Every other value falls to the tool changer
                // branch.
                switch (value)
                {
                    case -2:
                        {
                            this.radioButtonOther.Checked = true;
                            break;
                        }
                    case -1:
                        {
                            this.radioButtonNone.Checked = true;
                            break;
                        }

                    default:
                        {
                            // Checking this button clears the other radio buttons in the same
                            // group box.
                            this.radioButtonToolHolder.Checked = true;
                            if (value < 0)
                            {
                                // Any other negative value, such as -3, lands here. It selects the
                                // tool changer option and shows -1, which is the designer's
                                // Minimum.
                                this.numericUpDownActiveTool.Value = -1;
                            }
                            else
                            {
                                // Widen the range before assigning Value, because NumericUpDown
                                // throws ArgumentOutOfRangeException for a value outside
                                // Minimum..Maximum. The range only grows: passing 25 raises
                                // Maximum from 20 to 26, and a later 3 leaves it at 26.
                                this.numericUpDownActiveTool.Maximum = Math.Max(this.numericUpDownActiveTool.Maximum, (value + 1));
                                // Minimum starts at -1 in the designer, so value - 1 is never
                                // lower for a non-negative value and Minimum stays at -1.
                                this.numericUpDownActiveTool.Minimum = Math.Min(this.numericUpDownActiveTool.Minimum, (value - 1));
                                this.numericUpDownActiveTool.Value = (decimal)value;
                            }

                            break;
                        }
                }
            }
        }

        #endregion

        #region events

        /// <summary>
        /// Handles the Click event of the buttonOK control.
        /// </summary>
        /// <param name="theSender">The source of the event.</param>
        /// <param name="theEventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonOK_Click(object theSender, EventArgs theEventArgs)
        {
            // OK and Cancel both set DialogResult before closing so that ShowDialog returns the
            // operator's choice.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Handles the Click event of the buttonCancel control.
        /// </summary>
        /// <param name="theSender">The source of the event.</param>
        /// <param name="theEventArgs">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void buttonCancel_Click(object theSender, EventArgs theEventArgs)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        #endregion
    }
}
